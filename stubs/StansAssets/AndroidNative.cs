// Stand-in for Stan's Assets Android Native popups and package check: popups are logged, every package answers not installed.
using System;
using UnityEngine;

public class AndroidMessage
{
    public static AndroidMessage Create(string title, string message)
    {
        Debug.Log("[Android popup] " + title + ": " + message);
        return new AndroidMessage();
    }
}

public class AN_PackageCheckResult : SA.Common.Models.Result
{
    public AN_PackageCheckResult(string packageName, bool installed) : base(installed)
    {
        this.packageName = packageName;
    }

    public string packageName { get; private set; }
}

public class AndroidNativeUtility : SA.Common.Pattern.Singleton<AndroidNativeUtility>
{
    public static event Action<AN_PackageCheckResult> OnPackageCheckResult;

    public void CheckIsPackageInstalled(string packageName)
    {
        Debug.Log("[Android] package check: " + packageName + " not installed");
        // The result event fires inside this call. The library answers later, from the Android
        // side.
        if (OnPackageCheckResult != null)
            OnPackageCheckResult(new AN_PackageCheckResult(packageName, false));
    }
}
