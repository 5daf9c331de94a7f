using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Small helpers used all over the game: prefab creation, scene loads, range strings ("a~b"),
/// probability rolls, shuffles and text formats.
/// </summary>
public static class SimpleScript
{
    public static GameObject MakeObjectWithParent(string Path)
    {
        return UnityEngine.Object.Instantiate<GameObject>(Resources.Load(Path) as GameObject);
    }

    /// <summary>
    /// Creates a prefab from Resources under Parent. By default it keeps the prefab's local
    /// position, rotation and scale under the parent, as UI needs.
    /// </summary>
    public static GameObject MakeObjectWithParent(string Path, GameObject Parent, bool WorldPositionStays = false)
    {
        return MakeObjectWithParent(Resources.Load(Path) as GameObject, Parent, WorldPositionStays);
    }

    public static GameObject MakeObjectWithParent(string Path, GameObject Parent, int Option)
    {
        return MakeObjectWithParent(Path, Parent);
    }

    public static GameObject MakeObjectWithParent(string Path, Vector3 Position)
    {
        GameObject _Obj = MakeObjectWithParent(Path);
        _Obj.transform.position = Position;
        return _Obj;
    }

    public static GameObject MakeObjectWithParent(GameObject Prefab, GameObject Parent, bool WorldPositionStays = false)
    {
        // Made first and parented after, so its Awake runs before it is under Parent.
        GameObject _Obj = UnityEngine.Object.Instantiate<GameObject>(Prefab);
        _Obj.transform.parent = Parent.transform;
        if (!WorldPositionStays)
        {
            _Obj.transform.localPosition = Prefab.transform.localPosition;
            _Obj.transform.localEulerAngles = Prefab.transform.localEulerAngles;
            _Obj.transform.localScale = Prefab.transform.localScale;
        }
        return _Obj;
    }

    public static int ConvertInt(float Value)
    {
        return (int)Value;
    }

    public static bool FindString(this string Source, string Find)
    {
        return Source.Contains(Find);
    }

    public static bool FindList<T>(this List<T> List, T Value)
    {
        return List.Contains(Value);
    }

    public static void LoadScene(string SceneName)
    {
        SceneManager.LoadScene(SceneName);
    }

    /// <summary>
    /// Shows the loading screen, then loads the scene asynchronously. The load runs on UserMgr,
    /// which survives scene loads.
    /// </summary>
    public static void LoadSceneWithLoading(string SceneName)
    {
        MakeObjectWithParent("UI/Lobby/LoadingUI", MyUtil.GetMainUI());
        UserMgr.Singleton.StartCoroutine(LoadSceneAsync(SceneName));
    }

    static IEnumerator LoadSceneAsync(string SceneName)
    {
        yield return Application.LoadLevelAsync(SceneName);
    }

    /// <summary>
    /// Splits "a~b" (spaces ignored) into its two ends; a single "a" gives a and a.
    /// </summary>
    static string[] SplitRange(string Range)
    {
        string[] _Split = Range.Replace(" ", string.Empty).Split('~');
        return new string[] { _Split[0], _Split[_Split.Length - 1] };
    }

    /// <summary>
    /// A random whole number from "a~b", both ends included: "1~2" gives 1 or 2.
    /// </summary>
    public static int RangeConvertToInt(string Range)
    {
        string[] _Split = SplitRange(Range);
        int _Min = int.Parse(_Split[0], CultureInfo.InvariantCulture);
        int _Max = int.Parse(_Split[1], CultureInfo.InvariantCulture);
        return UnityEngine.Random.Range(_Min, _Max + 1);
    }

    public static float RangeConvertToValue(string Range)
    {
        string[] _Split = SplitRange(Range);
        float _Min = float.Parse(_Split[0], CultureInfo.InvariantCulture);
        float _Max = float.Parse(_Split[1], CultureInfo.InvariantCulture);
        return UnityEngine.Random.Range(_Min, _Max);
    }

    /// <summary>
    /// The point of "a~b" at Point (0 to 1): 0 gives a, 1 gives b.
    /// </summary>
    public static float RangeConvertToValue(string Range, float Point)
    {
        string[] _Split = SplitRange(Range);
        float _Min = float.Parse(_Split[0], CultureInfo.InvariantCulture);
        float _Max = float.Parse(_Split[1], CultureInfo.InvariantCulture);
        return _Min + (_Max - _Min) * Point;
    }

    /// <summary>
    /// Where Value lies between Min and Max, from 0 to 1. No spread (Min == Max) gives 1.
    /// </summary>
    public static float GetPointFromRangeStr(int Min, int Max, int Value)
    {
        if (Max == Min)
            return 1f;
        float _Point = (Value - Min) / (float)(Max - Min);
        return Math.Max(0f, Math.Min(1f, _Point));
    }

    public static void AllHideChildren(Transform Parent)
    {
        for (int i = 0; i < Parent.childCount; i++)
        {
            Parent.GetChild(i).gameObject.SetActive(false);
        }
    }

    public static void ShuffleList<T>(List<T> List)
    {
        for (int i = List.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T _Tmp = List[i];
            List[i] = List[j];
            List[j] = _Tmp;
        }
    }

    public static void ShuffleArray<T>(T[] Array)
    {
        for (int i = Array.Length - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T _Tmp = Array[i];
            Array[i] = Array[j];
            Array[j] = _Tmp;
        }
    }

    public static bool CheckProbability(int Percent)
    {
        return CheckProbability((float)Percent);
    }

    public static bool CheckProbability(float Percent)
    {
        if (Percent <= 0)
            return false;
        if (Percent >= 100)
            return true;
        return UnityEngine.Random.Range(0f, 100f) < Percent;
    }

    public static EventDelegate.Parameter MakeNguiParameter(UnityEngine.Object Value, Type ExpectedType)
    {
        EventDelegate.Parameter _Parameter = new EventDelegate.Parameter();
        _Parameter.obj = Value;
        _Parameter.expectedType = ExpectedType;
        return _Parameter;
    }

    /// <summary>
    /// Draws Count codes, each on its own, with the weight of the same index. Weights need not
    /// add up to 100.
    /// </summary>
    public static List<string> MyGachaSystem(List<string> CodeList, List<float> ProbabilityList, int Count)
    {
        List<string> _Result = new List<string>();
        int _Length = Math.Min(CodeList.Count, ProbabilityList.Count);
        float _Sum = 0f;
        for (int i = 0; i < _Length; i++)
        {
            _Sum += ProbabilityList[i];
        }
        for (int c = 0; c < Count; c++)
        {
            float _Roll = UnityEngine.Random.Range(0f, _Sum);
            int _Index = _Length - 1;
            for (int i = 0; i < _Length; i++)
            {
                _Roll -= ProbabilityList[i];
                if (_Roll < 0f)
                {
                    _Index = i;
                    break;
                }
            }
            _Result.Add(CodeList[_Index]);
        }
        return _Result;
    }

    /// <summary>
    /// Seconds as a clock: "mm:ss", or "h:mm:ss" from one hour on.
    /// </summary>
    public static string ConvertToTime(long Seconds)
    {
        Seconds = Math.Max(Seconds, 0);
        long _Hour = Seconds / 3600;
        long _Min = Seconds % 3600 / 60;
        long _Sec = Seconds % 60;
        if (_Hour > 0)
            return _Hour + ":" + _Min.ToString("00") + ":" + _Sec.ToString("00");
        return _Min.ToString("00") + ":" + _Sec.ToString("00");
    }

    public static string ConvertDateTimeToString(DateTime Date, string CountryCode)
    {
        switch (CountryCode)
        {
            case "usd":
                return Date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            case "jpy":
                return Date.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
            default:
                return Date.ToString("yyyy.MM.dd", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// False when the text holds a character the servers use as a separator or that breaks
    /// their requests: @ $ # &amp; ' " \ | &lt; &gt;, control characters and emoji.
    /// </summary>
    public static bool CheckWebVertionString(string Text)
    {
        for (int i = 0; i < Text.Length; i++)
        {
            char c = Text[i];
            if ("@$#&'\"\\|<>".IndexOf(c) >= 0 || char.IsControl(c) || char.IsSurrogate(c))
                return false;
        }
        return true;
    }

    public static string GetUniqueID()
    {
        return DateTime.UtcNow.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + Guid.NewGuid().ToString("N");
    }

    public static string GetRandomCode(int Length)
    {
        const string _Chars = "ABCDEFGHJKMNPQRSTUVWXYZ23456789";
        StringBuilder _Code = new StringBuilder();
        for (int i = 0; i < Length; i++)
        {
            _Code.Append(_Chars[UnityEngine.Random.Range(0, _Chars.Length)]);
        }
        return _Code.ToString();
    }

    public static float GetDistance(Transform A, Transform B)
    {
        return Vector3.Distance(A.position, B.position);
    }

    public static void SendEmail()
    {
        string _Subject = "[Support] " + (string)UserMgr.Singleton._Nick;
        string _Body = "UniqueID: " + (string)UserMgr.Singleton._UniqueId + "\nNick: " + (string)UserMgr.Singleton._Nick + "\n\n";
        Application.OpenURL("mailto:support@game-server.example?subject=" + Uri.EscapeDataString(_Subject) + "&body=" + Uri.EscapeDataString(_Body));
    }
}
