/*
 * Detail page for one delivery entry, filled by SetDeliveryData from the slot that opened it.
 * TouchAccept marks the entry accepted and saves, so the next DeliveryBoardUI opens its cancel
 * screen instead of the board. ShowWorldMapUI puts the entry into a new delivery-mode StageData in
 * MainSceneMgr, where DeliveryStoryUI later reads it, and opens potion equipping. Both close the
 * board and this page.
 */
using UnityEngine;

public class DetailDeliveryPageUI : MonoBehaviour {

	DeliveryData _DeliveryData;

	public GameObject _ThemeObj;
	public Transform _LevelList;
	public GameObject _HeroList;
	public GameObject _HeroShadowList;

	public UILabel _TextLabel;
	public UILabel _StageNameLabel;
	public UILabel _RewardCoinLabel;
	public UILabel _RewardKeyLabel;
	
	void Start () {
	}

	public void SetDeliveryData(DeliveryData DeliveryData){

		_DeliveryData = DeliveryData;
		ShowHeroSprite();
		ShowReward();
		ShowLevel();
		ShowStage();
	}
	void ShowStage(){

		SimpleScript.AllHideChildren(_ThemeObj.transform);
		// Hides all theme children and shows the one named by the theme code.
		_ThemeObj.transform.FindChild(_DeliveryData._ThemeCode.ToString()).gameObject.SetActive(true);
		_StageNameLabel.text = MyUtil.GetStageName(_DeliveryData._StageCode);
	}
	void ShowLevel(){

		SimpleScript.AllHideChildren(_LevelList);
		
		for(int i = 0 ; i<_DeliveryData._Level ; i++){
			_LevelList.GetChild(i).gameObject.SetActive(true);
		}
	}
	public void ShowWorldMapUI(){

		StageData _StageData = MyUtil.GetNewStageData(_DeliveryData._StageCode);
		_StageData._StageMode = StageMode.Delivery;
		_StageData._DeliveryData = _DeliveryData;

		// The stage data is stored in the static MainSceneMgr field, which the delivery scene
		// reads.
		MainSceneMgr._StageData = _StageData;

		GameObject _EquipPotionUI = SimpleScript.MakeObjectWithParent("UI/Lobby/StageListUI/EquipPotionUI" , LobbyMainUI.Singleton._MainUI);
		_EquipPotionUI.GetComponent<EquipPotionUI>().SetStageMode(StageMode.Delivery);

		Destroy(LobbyMainUI.Singleton._MainUI.GetComponentInChildren<DeliveryBoardUI>().gameObject);
		Destroy(gameObject);
	}

	public void TouchAccept(){

		_DeliveryData._Accept = true;
		UserMgr.Singleton.SaveUserData();

		SimpleScript.MakeObjectWithParent("UI/Lobby/DeliveryBoard/StartDeliveryUI" , MyUtil.GetMainUI());

		// Takes the second underscore-separated part of the stage code, so a_b_c gives b.
		StageListUI._ThemeCode = _DeliveryData._StageCode.Split('_')[1];

		Destroy(MyUtil.GetMainUI().GetComponentInChildren<DeliveryBoardUI>().gameObject);
		Destroy(gameObject);
	}

	void ShowHeroSprite(){

		for(int i=0 ; i<_DeliveryData._HeroList.Count ; i++){

			// Child i of each list shows hero i; children past the hero count keep their prefab
			// state.
			_HeroList.transform.GetChild(i).gameObject.SetActive(true);
			_HeroList.transform.GetChild(i).GetComponentInChildren<UISprite>().spriteName = _DeliveryData._HeroList[i];
			_HeroShadowList.transform.GetChild(i).gameObject.SetActive(true);
		}
		_HeroList.GetComponent<UIGrid>().Reposition();
	}
	void ShowReward(){
		_RewardCoinLabel.text = _DeliveryData._RewardCoin.ToString("n0");
		_RewardKeyLabel.text = _DeliveryData._RewardKey.ToString("n0");
	}
}
