/*
 * Shows a tutorial hint once per tutorial code, optionally waiting for another code to be recorded
 * first. The hint ends either through its destroy button or when a main UI child whose name
 * contains a given text appears; finishing records the code and saves user data. A code that is
 * already recorded, or the hide-tutorial mode, ends it during Start.
 */
using UnityEngine;
using System.Collections;

public class TutorialScript : MonoBehaviour {

    private GameObject _DestroyBtn;

    public UILabel _TextLabel;

    public string _TutorialCode;

    [Header("튜토리얼이 시작하는 조건 튜토리얼 코드")]
    public string _StartConditionTutorialCode;

    private GameObject _UI;
    private bool _DestroyOK;

    [Header("튜토리얼이 종료 되는 조건의 타입")]
    public TutorialEndCondition _EndConditionType;
    [Header("튜토리얼이 종료되는 조건 (UI 이름)")]
    public string _EndConditionCode;

    /*
     * As a consequence, Awake is always called before any Start functions. 
     * This allows you to order initialization of scripts.
     * Note that Start might not be called on the same frame as Awake if the associated GameObject is not 
     * active at the start of the game.
     * Can't be a coroutine.
     */
    void Awake()
    {
        // Resolves the child objects and hides the hint, so it stays hidden until Start decides to
        // show it.
        _DestroyBtn = transform.FindChild("UI/Here/DestroyBtn").gameObject;
        _UI = transform.FindChild("UI").gameObject;
        _UI.SetActive(false);

        if (_DestroyBtn != null)
        {
            // Only the DestroyBtn end type keeps its button visible.
            if(_EndConditionType == TutorialEndCondition.DestroyBtn)
            {
                _DestroyBtn.SetActive(true);
            }
            else
            {
                _DestroyBtn.SetActive(false);
            }
        }
    }

    void Start()
    {
        StartCoroutine("SetDestroyOK");

        // A false result means this tutorial's code is not yet recorded, so the hint may still be
        // shown.
        if (CheckTutorialCode() == false)
        {
            if(_StartConditionTutorialCode.Equals(string.Empty))
            {
                ShowUI();
            }
            else
            {
                StartCoroutine("CheckStartCondition");
            }
        }
        else
        {
            EndTutorial();
        }

        if(CustomData._HideTutorialMode == true)
        {
            EndTutorial();
        }
    }

    void EndTutorial()
    {
        // Stops the start, end and delay coroutines, so ending before SetDestroyOK finishes leaves
        // _DestroyOK false.
        StopAllCoroutines();
        _UI.SetActive(false);
        enabled = false;
    }

    IEnumerator CheckStartCondition()
    {
        while(true)
        {
            // Checks once per frame until the start code is recorded.
            yield return null;

            if(MyUtil.CheckEventCode(_StartConditionTutorialCode) == true)
            {
                ShowUI();
                break;
            }
        }
    }

    IEnumerator CheckEndCondition()
    {
        if(_EndConditionType == TutorialEndCondition.DestroyBtn)
        {     
            yield break;
        }
        else if(_EndConditionType == TutorialEndCondition.CheckUI)
        {
            Transform _MainUI = null;

            while(true)
            {
                // First waits frame by frame until MyUtil.GetMainUI returns an object.
                if(_MainUI == null)
                {
                    GameObject _TempMainUI = MyUtil.GetMainUI();

                    if(_TempMainUI != null)
                    {
                        _MainUI = _TempMainUI.transform;
                    }
                }
                else
                {
                    break;
                }
                yield return null;
            }

            while(true)
            {
                yield return new WaitForSeconds(0.1f);
                int _Count = _MainUI.childCount;

                for(int i=0; i<_Count; ++i)
                {
                    Transform _Child = _MainUI.GetChild(i);

                    // This is a substring match, so a code Shop also matches a child named
                    // ShopPopup.
                    if(_Child.name.IndexOf(_EndConditionCode) != -1)
                    {
                        // If DestroyUI returns early because _DestroyOK is still false, polling
                        // continues; otherwise EndTutorial stops this coroutine.
                        DestroyUI();
                        break;
                    }
                }
            }
        }
    }

    IEnumerator SetDestroyOK()
    {
        if(_EndConditionType == TutorialEndCondition.DestroyBtn)
        {
            _DestroyOK = true;
            yield break;
        }

        // For other end types, matches during the first half second are ignored.
        yield return new WaitForSeconds(0.5f);
        _DestroyOK = true;
    }

    public void DestroyUI()
    {
        if(_DestroyOK == false)
        {
            return;
        }

        SetDone();
        EndTutorial();
    }

    protected void OnDestroy()
    {
        // A CheckUI hint that is still showing when destroyed counts as done.
        if(_EndConditionType == TutorialEndCondition.CheckUI && _UI.activeSelf == true)
        {
            SetDone();
        }
    }

    void ShowUI()
    {
        // The colour prefix sets the label text to black.
        _TextLabel.text = "[000000]" + MyUtil.GetLocalizeTextWithKey("TutorialEvent/" + _TutorialCode);
        _UI.SetActive(true);
        StartCoroutine("CheckEndCondition");
    }

    bool CheckTutorialCode()
    {
        return MyUtil.CheckEventCode(_TutorialCode);
    }

    void SetDone()
    {
        MyUtil.AddEventCode(_TutorialCode);
        UserMgr.Singleton.SaveUserData();
    }
}
