/*
 * Scene controller for the blacksmith screen. It exposes itself through Singleton, adjusts the
 * main button and refreshes the top info on start, and eases the background camera back to its
 * origin. It also shows random talk lines when the NPC or the pot is touched.
 */
using UnityEngine;

public class BlackSmithUI : MonoBehaviour
{
    public static BlackSmithUI Singleton = null;

	public GameObject _MainUI;
    public GameObject _BGCam;

    public TalkUI _NpcTalk;
    public TalkUI _PotTalk;

    public GameObject _MainBtn;

    void Awake()
    {
        Singleton = this;
    }

    void Start()
    {
        SetMainBtn();

        if (UserMgr.Singleton != null) {
            UserMgr.Singleton.LoadTopInfo();
        }

        MyUtil.CheckServerTime(false, true);

        MyAudioMgr.instance.PlayMusic("BlackSmith_01");
    }

    void SetMainBtn()
    {
        if (MyUtil.CheckNoAdMob()) {
            // The main button moves to y = 20 only when MyUtil.CheckNoAdMob returns true.
            _MainBtn.transform.localPosition = new Vector3(0, 20f, 0f);
        }
    }

    public void ResetPositionBGCam()
    {
        Vector3 _Pos = _BGCam.transform.localPosition;
        TweenPosition _TweenPos = _BGCam.GetComponent<TweenPosition>();
        // The tween starts from the camera's current position, so it eases back to zero without
        // jumping.
        _TweenPos.from = _Pos;
        _TweenPos.to = Vector3.zero;
        _TweenPos.ResetToBeginning();
        _TweenPos.PlayForward();
    }

    public void NpcTalkStart(string Key)
    {
        _NpcTalk.SetText(MyUtil.GetLocalizeTextWithKey(Key));
    }

    public void TouchPot()
    {
        // Integer Random.Range(0, 9) gives 0 to 8, so the keys range from "Pot_Touch_Talk_01" to
        // "_09".
        string _KeyText = "Pot_Touch_Talk_" + (Random.Range(0, 9) + 1).ToString("00");
        _PotTalk.SetText(MyUtil.GetLocalizeTextWithKey(_KeyText));
    }

    public void TouchBlackSmith()
    {
        // Picks one of three lines, "_01" to "_03".
        string _KeyText = "BlackSmith_Touch_Talk_" + (Random.Range(0, 3) + 1).ToString("00");
        NpcTalkStart(_KeyText);
    }
}
