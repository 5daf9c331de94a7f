/*
 * Fetches the current date and weekday from a web server, then keeps a local copy of that time
 * ticking forward and checks whether the daily reset is due. Start waits for the request coroutine
 * to finish before calling CheckEndTime, so the reset check runs after the fetch has either filled
 * the shared time or failed. The static fields share the time with other classes. _isDone is false
 * until a fetch succeeds. On failure the error object is shown and scaled game time is frozen.
 */
using UnityEngine;
using System;
using System.Collections;

public class MyServerTime : MonoBehaviour
{
    public GameObject   _DoneUI;
    public GameObject   _LockLoadingUI;     // 화면 잠금
    public GameObject   _LoadingUI;         // 안 잠금

    /// <summary>
    /// Cleared in both Awake and Start, so other code reads false until this instance's fetch has
    /// succeeded.
    /// </summary>
    public static bool     _isDone        = false;
    public static DateTime _EndTime;
    public static DateTime _CurrentTime;
    public static int      _DayOfTheWeek;

    /// <summary>
    /// These serialized copies only mirror the time values so they can be seen in the inspector.
    /// </summary>
    [SerializeField] string _CurrentTimeStr;
    [SerializeField] string _EndTimeStr;
    [SerializeField] int    _DayOfTheWeekCode;
    bool    _isLockScreen;

    public UISprite         _LockSprite;

    public void SetLockScreen()
    {
        _isLockScreen = true;
    }
    
    public GameObject _Err;

    void Awake()
    {
        _isDone = false;
    }

	IEnumerator Start () 
    {
        _isDone = false;
        yield return StartCoroutine("GetCurrentTime");
        CheckEndTime();
	}


    public void SetTransparentLock()
    {
        _LockSprite.alpha = 0.01f;
    }
    

    IEnumerator GetCurrentTime()
    {
        _isDone             = false;

        bool _UseLockUI     = false;
        // A default DateTime has DayOfYear 1. So until CheckEndTime has set _EndTime, and also
        // when the end date falls on January 1, the screen-locking loading UI is used.
        if (_isLockScreen || _EndTime.DayOfYear == 1)
            _UseLockUI = true;

        if (_UseLockUI)
            _LockLoadingUI.SetActive(true);
        else
            _LoadingUI.SetActive(true);

        WWWForm _wwwform = new WWWForm();
        _wwwform.AddField("file", "GET_TIME_" + MyUtil.GetCountryCode() + ".php");
        WWW _www         = new WWW("https://timeserver.example/IB/GET_PHP.php?123", _wwwform);

        yield return _www;
        if (_www.error == null)
        {
            // The response text is split at '@': part 0 is parsed as the date-time and part 1 as
            // the weekday number. A missing part or unparsable text throws here.
            _CurrentTime       = DateTime.Parse(_www.text.Split('@')[0]);
            _DayOfTheWeek      = int.Parse(_www.text.Split('@')[1]);

            if (_UseLockUI)
                _LockLoadingUI.SetActive(false);
            else
            {
                _LoadingUI.SetActive(false);
                _DoneUI.SetActive(true);
            }

            _isDone            = true;
            // The local clock only starts ticking after a successful fetch.
            StartCoroutine("SetCurrentTime");
        }
        else
        {
            _Err.SetActive(true);
            // With timeScale at 0, scaled game time stops while the error object is shown.
            Time.timeScale = 0f;
        }
    }


    void CheckEndTime()
    {
        // The daily reset check only happens while a LobbyMainUI singleton exists.
        if (LobbyMainUI.Singleton == null)
            return;

        if (UserMgr.Singleton._StartTime.Equals(string.Empty))
        {
            // On a first run, today's date is stored as the day the current period started.
            UserMgr.Singleton._StartTime = DateTime.Parse(_CurrentTime.ToShortDateString()).ToShortDateString();
        }
        
        _EndTime    = DateTime.Parse(UserMgr.Singleton._StartTime).AddDays(1);
        _EndTimeStr = _EndTime.ToShortDateString();

        // Example: a start of March 10 gives an end of March 11 00:00. A current time of March 11
        // 00:00:05 makes the gap negative, so the daily contents reset.
        TimeSpan _GapTime = _EndTime - _CurrentTime;
        if (_GapTime <= TimeSpan.Zero)
        {
            // Today's date at midnight becomes the new start, so the next reset falls on the
            // following midnight; it is set first so the reset's save keeps it.
            UserMgr.Singleton._StartTime = DateTime.Parse(_CurrentTime.ToShortDateString()).ToString();
            UserMgr.Singleton.ResetDailyContents();
        }
    }


    public IEnumerator SetCurrentTime()
    {
        while (true)
        {
            _CurrentTime        = _CurrentTime.AddSeconds(1);
            _CurrentTimeStr     = _CurrentTime.ToString();
            _DayOfTheWeekCode   = _DayOfTheWeek;
            // WaitForSeconds uses scaled time, so this clock also stops while Time.timeScale is 0.
            yield return new WaitForSeconds(1f);
        }
    }
}
