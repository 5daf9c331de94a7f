/*
 * Shows one offer in the list and handles the install check for it. CPI.ShowAppList calls
 * SetCPIData right after instantiating the slot, so Awake has already cached the child labels and
 * icon texture. CheckApp asks the native utility whether the package is installed.
 * OnPackageCheckResult gets the answer and either reports the install to CPI, grants cash and
 * removes the whole offer UI, or shows a failure alert.
 */
using UnityEngine;
using DG.Tweening;

public class CPI_Slot : MonoBehaviour
{
    public string _RewardValue;
    private UILabel _TitleLabel;
    private UILabel _RewardLabel;
    private DownloadTexture DownloadTex;

    private CPIData myCPIData;
    private string DownloadURL = string.Empty;
    protected void Awake()
    {
        DownloadTex = transform.FindChild("Icon/TEX").GetComponent<DownloadTexture>();
        _TitleLabel = transform.FindChild("Title").GetComponent<UILabel>();
        _RewardLabel = transform.FindChild("Reward").GetComponent<UILabel>();
        
    }
    public void SetCPIData(CPIData data)
    {
        ShowReward();
        myCPIData = data;
        _TitleLabel.text = data.AppName;
        DownloadTex.url = data.Icon;
        DownloadURL = "market://details?id=" + data.Package;
    }
    void ShowReward()
    {
        _RewardLabel.text = _RewardValue;
    }
    public void CheckApp()
    {
        // Removing the handler before adding it keeps a single subscription when CheckApp is
        // pressed more than once.
        AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResult;
        AndroidNativeUtility.OnPackageCheckResult += OnPackageCheckResult;
        SA.Common.Pattern.Singleton<AndroidNativeUtility>.Instance.CheckIsPackageInstalled(myCPIData.Package);
    }
    void OnPackageCheckResult(AN_PackageCheckResult res)
    {
        // The event is static and shared by every slot, so each slot ignores results for other
        // packages and stays subscribed until its own result arrives.
        if (res.packageName != myCPIData.Package)
            return;
        if (res.IsSucceeded)
        {
            //성공했을때.?
            CPI.Instance.InstallApp(res.packageName);


            UserMgr.Singleton.AddCash(SimpleScript.RangeConvertToInt("1~2"));
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Normal, "Toc_Alert_01");
			Destroy(this.GetComponentInParent<CPI>().gameObject);
        }
        else
        {
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Normal,  "Toc_Alert_02");
            //실패했을때.?
        }
      
        AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResult;
    }
    
   

    public void DownLoadGame()
    {
        if (DownloadURL != string.Empty)
        {
            Application.OpenURL(DownloadURL);
        }
        
        
    }
    
}
