/*
 * Shows one delivery entry as a board slot. SetDeliveryData stores the entry and turns on its
 * theme icon, difficulty pips, reward labels and done mark. A tap on an unfinished slot opens the
 * detail page for the same entry.
 */
using UnityEngine;

public class DeliverySlot : MyClass {

	public DeliveryData _DeliveryData;
	public Transform _ThemeList;
	public Transform _LevelList;
	public UILabel _RewardKeyLabel;
	public UILabel _RewardCoinLabel;

	public GameObject _DoneIcon;
	public GameObject _Button;

	public void SetDeliveryData(DeliveryData DeliveryData){
		
		_DeliveryData = DeliveryData;
		ShowThemeSprite();
		ShowLevel();
		ShowReward();
		CheckDone();
	}
	void CheckDone(){

		if(_DeliveryData._Clear){
			_DoneIcon.SetActive(true);
		}
	}
	void ShowThemeSprite(){

		int _Index = _DeliveryData._ThemeCode;
		// Activates the child named after the theme code, so code 3 shows child "3"; other
		// children keep their prefab state.
		_ThemeList.FindChild(_Index.ToString()).gameObject.SetActive(true);
	}
	void ShowLevel(){

		// Hides every pip, then shows the first _Level children: level 3 lights children 0, 1 and
		// 2.
		SimpleScript.AllHideChildren(_LevelList);

		for(int i = 0 ; i<_DeliveryData._Level ; i++){
			_LevelList.GetChild(i).gameObject.SetActive(true);
		}
	}
	void SetHeroNameList(){

		int _Count = MyUtil.GetHeroNameDBCount();
		for(int i=0 ; i<_DeliveryData._HeroList.Count ; i++){

			bool _Match = false;
			// Integer Random.Range excludes its upper bound, so the number runs from 1 to the name
			// count.
			string _HeroCode = "Hero_Name_" + (UnityEngine.Random.Range(0 , _Count) +1).ToString();

			for(int index = 0 ; index<_DeliveryData._HeroName.Count ; index++){
				if(_DeliveryData._HeroName[index].Equals(_HeroCode)){
					_Match = true;
					// On a duplicate, i is stepped back so this hero draws again; the list gains
					// one distinct name per hero.
					i--;
					break;
				}
			}

			if(!_Match){
				_DeliveryData._HeroName.Add(_HeroCode);
			}
		}
	}
	void ShowReward(){

		_RewardKeyLabel.text = _DeliveryData._RewardKey.ToString("n0");
		_RewardCoinLabel.text = _DeliveryData._RewardCoin.ToString("n0");
	}
	public void TouchSlot(){

		// Cleared entries ignore taps.
		if(_DeliveryData._Clear){
			return;
		}
      GameObject _DetailUI = SimpleScript.MakeObjectWithParent("UI/Lobby/DeliveryBoard/DetailDeliveryPageUI",
      LobbyMainUI.Singleton._MainUI);
      _DetailUI.GetComponent<DetailDeliveryPageUI>().SetDeliveryData(_DeliveryData);
	}	
	
}
