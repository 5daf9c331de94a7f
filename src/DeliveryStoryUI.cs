/*
 * Plays a delivery's dialogue scene over a near-frozen game and hands control back when the script
 * runs out. Awake saves the time scale and drops it to 0.00001, and Start speeds the listed
 * animators up so they still move. Start then reads the story code and both portraits from
 * MainSceneMgr's current stage data, which DetailDeliveryPageUI stores there. Each StartTalk call
 * shows the next localized line until none is found; DestroyUI then restores the saved time scale
 * and, for boss-only deliveries, starts the handover.
 */
using UnityEngine;
using System.Collections;

public class DeliveryStoryUI : MonoBehaviour {

    public GameObject _MyCharObj;
    private UISprite _MyCharSprite;
    public UILabel _MyCharNameLabel;
    public UISprite _MyCharSprite_InfoUI;

    public GameObject _HeroObj;
    private UISprite _HeroSprite;
    public UILabel _HeroNameLabel;


    public Animator[] _AnimatorList;
    private float _SavedTimeScale;

    public UILabel _TextLabel;

    public GameObject _Target_L;
    public GameObject _Target_R;

    private string _StoryCode;
	private int _Index;

    public GameObject _InfoUI;
    public GameObject _TalkUI;

    void Awake() {

        _MyCharSprite = _MyCharObj.transform.FindChild("Char").GetComponent<UISprite>();
        _HeroSprite = _HeroObj.transform.FindChild("Char").GetComponent<UISprite>();

        _SavedTimeScale = Time.timeScale;
        Time.timeScale = 0.00001f;
    }

    IEnumerator Start () {
		
        SetAniSpeed();
        SetStoryCode();
        SetCharSprite();


		_TalkUI.SetActive(false);
		// Waits one frame with the talk panel off before showing the intro panel.
		yield return null;

        _InfoUI.SetActive(true);
    }

    public void StartTalk() {

		MyAudioMgr.instance.PlaySound("Page_01");
        _InfoUI.SetActive(false);
        _TalkUI.SetActive(true);

        string _Code = "DeliveryStory/";
		_Index ++;
		// Keys count up from 01: with story code X the first call reads DeliveryStory/X_01, the
		// next X_02.
		string _StoryKey = _StoryCode + "_" + _Index.ToString("00");

        string _Text = I2.Loc.ScriptLocalization.Get(_Code + _StoryKey);
		
		// A missing line ends the scene.
		if(_Text.Equals(string.Empty)){
			DestroyUI();
		}
		else{
			// Entries are stored as speaker/line, so part 0 is L or R and part 1 is the text
			// shown.
			SetText(_Text.Split('/')[1] , _Text.Split('/')[0]);
		}		
    }

    void SetStoryCode() {

        _StoryCode = MainSceneMgr._StageData._DeliveryData._StoryCode;
    }
    void SetText(string Text , string Target) {
        
        string _Colored = Text;
		_Colored = _Colored.Replace("(", "[9f9f9f]("); //회색으로 바꿔주기
        // Gray lasts only to the closing bracket, where [-] returns to the black set for the whole
        // line.
        _Colored = _Colored.Replace(")", ")[-]");

        _TextLabel.text = "[000000]" + _Colored;

        SetTalkTarget(Target);
    }
    void SetTalkTarget(string sender) {

        // Both markers are cleared first, so a speaker other than L or R shows neither.
        _Target_L.SetActive(false);
        _Target_R.SetActive(false);

        if (sender.Equals("L")) {
            _Target_L.SetActive(true);
            // Switching the speaker's object off and on replays whatever runs on enable, such as
            // its animation.
            _MyCharObj.SetActive(false);
            _MyCharObj.SetActive(true);
        }
        else if(sender.Equals("R")){
            _Target_R.SetActive(true);
            _HeroObj.SetActive(false);
            _HeroObj.SetActive(true);
        }
    }

    void SetAniSpeed() {

        int _Count = _AnimatorList.Length;
        for (int i = 0; i < _Count; i++) {
            // 0.00001 × 100000 = 1, so these animators keep about their set speed under the frozen
            // time scale.
            _AnimatorList[i].speed *= 100000f;
        }
    } 

    void SetCharSprite() {

        CharData _CharData = MyUtil.GetCurrentCharData();

        _MyCharSprite.spriteName = _CharData._Skin[_CharData._CurrentSkinIndex];
        _MyCharNameLabel.text = MyUtil.GetLocalizeTextWithKey(_CharData._Name);
        _MyCharSprite_InfoUI.spriteName = _MyCharSprite.spriteName;

        // Only the first hero and the first hero name are shown.
        _HeroSprite.spriteName = MainSceneMgr._StageData._DeliveryData._HeroList[0];
        string _Code = "HeroNameList/"+ MainSceneMgr._StageData._DeliveryData._HeroName[0];
        _HeroNameLabel.text = MyUtil.GetLocalizeTextWithKey(_Code);
    }

    void DestroyUI() {

        Time.timeScale = _SavedTimeScale;
        // The object is hidden rather than destroyed.
        gameObject.SetActive(false);

        DeliveryType _Type = MainSceneMgr._StageData._DeliveryData._DeliveryType;

        // Only this delivery type starts the handover, stops the player's attacks and hides their
        // equipment.
        if(_Type == DeliveryType.Boss_JustDelivery){
            MainSceneMgr.Singleton.StartDeliveryToHero();
            Player _Player = MainSceneMgr.Singleton._MyChar.GetComponent<Player>();
			_Player._AtkStop = true;
            _Player.HideEquipItem();
        }
    }
}
