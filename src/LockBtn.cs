/*
 * Lock overlay for a stage gate or a blacksmith-level gate. On Start it hides the lock UI once the
 * condition holds; if MyUtil.AddEventCode accepts the lock ID, it also shows a tutorial alert,
 * turns on the effect and saves. Touching a gate that is still locked shows a red alert naming the
 * requirement. The obscured fields keep the lock ID and code scrambled in memory.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class LockBtn : MonoBehaviour
{

    public ObscuredString _UniqueLockID;
    public LockType _LockType;
    public ObscuredString _UnlockCode;

    GameObject _UI;
    GameObject _Effect;

    /// <summary>
    /// Child objects "UI" and "Effect" are looked up by name; a missing "Effect" child throws at
    /// _Effect.SetActive(false).
    /// </summary>
    void Awake()
    {
        Transform UITransform = transform.FindChild("UI");
        Transform EffectTransform = transform.FindChild("Effect");
        if (UITransform != null)
        {
            _UI = UITransform.gameObject;
        }
        if (EffectTransform != null)
        {
            _Effect = EffectTransform.gameObject;
        }
        _Effect.SetActive(false);
    }

    void Start()
    {
        CheckUnlock();
        // Unlock mode overrides whatever CheckUnlock did and hides both the UI and the effect.
        if (CustomData._UnLockMode)
        {
            _UI.SetActive(false);
            _Effect.SetActive(false);
        }
    }


    void CheckUnlock()
    {
        if (_LockType == LockType.Stage)
        {
            if (SimpleScript.FindList(UserMgr.Singleton._OpenStageList, _UnlockCode))
            {
                _UI.SetActive(false);
                SetEventCode();
            }

        }
        else if (_LockType == LockType.BlackSmithLv)
        {
            // For this type the unlock code must be a plain integer level, otherwise int.Parse
            // throws.
            int BlackSmithLv = int.Parse(_UnlockCode);
            if ((int)UserMgr.Singleton._MyBlackSmith._Level >= BlackSmithLv)
            {
                _UI.SetActive(false);
                SetEventCode();   
            }


        }
    }

	void SetEventCode()
	{
        // The alert, the effect and the save happen only when MyUtil.AddEventCode returns true for
        // this ID.
        if (MyUtil.AddEventCode(_UniqueLockID))
		{
            MyUtil.ShowAlertWithLocalizeKey("TutorialEvent/" + (string)_UniqueLockID);
			_Effect.SetActive (true);
			UserMgr.Singleton.SaveUserData ();
		}
		
	}

    public void TouchLock()
    {
        if (_LockType == LockType.Stage)
        {
            if (!SimpleScript.FindList(UserMgr.Singleton._OpenStageList, _UnlockCode))
            {
                // Parts 1 and 2 of the code, split on '_', name the stage, and the alert shows the
                // stage before it.
                int FirstNum = int.Parse(((string)_UnlockCode).Split('_')[1]);
                int SecondNum = int.Parse(((string)_UnlockCode).Split('_')[2]);
                // Example: parts 5 and 3 give "5-2"; parts 5 and 1 roll back to 4 and 11, giving
                // "4-10".
                if (SecondNum == 1)
                {
                    FirstNum -= 1;
                    SecondNum = 11;
                }

                string StageString = FirstNum.ToString() + "-" + (SecondNum - 1).ToString();
                MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_11", StageString);
                return;
            }

        }
        else if (_LockType == LockType.BlackSmithLv)
        {
            int BlackSmithLv = int.Parse(_UnlockCode);
            if ((int)UserMgr.Singleton._MyBlackSmith._Level < BlackSmithLv)
            {
                MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_17", BlackSmithLv.ToString("n0"));
                return;
            }

           


        }
    }
}
