/*
 * Shows another player's profile from a ServerPlayer record: SetServerPlayer stores the record
 * first, then builds the character model, the level, nickname and passive panel, the equipment
 * icons and the play time, all read from that stored record. Null entries in the equipment list
 * are skipped both when dressing the model and when drawing icons.
 */
using UnityEngine;

public class AnotherPlayerUI : MonoBehaviour {
	
	public ServerPlayer		_PlayerData;
	
	public UILabel			_LvLabel;
	
	public UILabel			_NickLabel;
	
	public GameObject		_CharPos;
	
	public GameObject		_PassivePos;
	
	public GameObject[]		_EquipItemPos;
	
	public UILabel			_PlayTimeLabel;
	
	void Start () {
	}
	
	public void SetServerPlayer(ServerPlayer PlayerData) {
		_PlayerData = PlayerData;
		MakePlayer();
		ShowInfo();
		ShowPlayTime();
	}
	
	//플레이 타임
	void ShowPlayTime() {
		if (_PlayerData._PlayTime == null || _PlayerData._PlayTime.Equals(string.Empty)) {
			return;	
		}
		// _PlayTime holds total minutes as text; for example "135" gives 2 hours and 15 minutes,
		// and "n0" adds group separators to large hour counts.
		long TotalMin = long.Parse(_PlayerData._PlayTime);
		long Hour = TotalMin / 60;
		long Min = TotalMin % 60;
		string HourText = MyUtil.GetLocalizeTextWithKey("Hour_01");
		string MinText = MyUtil.GetLocalizeTextWithKey("Min_01");
		_PlayTimeLabel.text = Hour.ToString("n0") + HourText + " " + Min.ToString() + MinText;
	}
		
	
	void MakePlayer() {
		GameObject Char = SimpleScript.MakeObjectWithParent("Character/MyChar/" + _PlayerData.SkinCode, _CharPos);
		Player MyPlayer = Char.GetComponent<Player>();
		MyPlayer.SetJustSprite();
		// Negative x scale mirrors the model horizontally; the -90 degree rotation set below lasts
		// only while passive data and equipment are applied, since position and rotation are both
		// reset to zero at the end.
		Char.transform.localScale = new Vector3(-1, 1, 1);
		CharData NewCharData = new CharData();
		NewCharData._PassiveData = _PlayerData.Passive.GetEncryption();
		MyPlayer.SetCharDataWithCharType(NewCharData, MyCharType.Player);
		Char.transform.localEulerAngles = new Vector3(-90, 0, 0);
		for (int i=0; i<_PlayerData.EquipItemData.Count; i++) {
			if (_PlayerData.EquipItemData[i] == null) {
				continue;	
			}
			MyPlayer.SetCustomEquipment(_PlayerData.EquipItemData[i].ItemCode);
		}
		Char.transform.localPosition	= Vector3.zero;
		Char.transform.localEulerAngles = Vector3.zero;
	}
	
	//인벤 세팅
	void ShowInfo() {
		_LvLabel.text = "Lv." + _PlayerData.Lv;
		_NickLabel.text = _PlayerData.Nick;
		GameObject PassiveUI = SimpleScript.MakeObjectWithParent("UI/Lobby/MyCharUI/CharPassiveUI", _PassivePos);
		CharData PassiveData = new CharData();
		PassiveData._Level = _PlayerData.Lv;
		PassiveData._PassiveData = _PlayerData.Passive.GetEncryption();
		PassiveUI.GetComponent<CharPassiveUI>().SetCharData(PassiveData);
		//장비현황
		ShowEquipmentItem();
	}
	
	void ShowEquipmentItem() {
		int Count = _PlayerData.EquipItemData.Count;
		for (int i=0; i<Count; i++) {
			if (_PlayerData.EquipItemData[i] == null) {
				continue;	
			}
			string ItemCode = _PlayerData.EquipItemData[i].ItemCode;
			ItemData NewItemData = MyUtil.MakeNewItemData(ItemCode);
			NewItemData._EnchantCount = _PlayerData.EquipItemData[i].EnchantCount;
			int CrystalCount = _PlayerData.EquipItemData[i].CrystalList.Count;
			for (int j=0; j<CrystalCount; j++) {
				AdditivePassive Crystal = new AdditivePassive();
				Crystal._ItemCode = _PlayerData.EquipItemData[i].CrystalList[j];
				// Each crystal code goes into the additive passive slot with the same index as its
				// place in CrystalList.
				NewItemData._AdditivePassive[j] = Crystal;
			}
			MyItemType Type = MyUtil.GetItemTypeWithItemCode(ItemCode);
			GameObject Pos = null;
			// Item type picks the display slot: weapon goes to position 0, shield to 1, accessory
			// to 2, and the first label under that slot then shows the item name.
			if (Type == MyItemType.Weapon) {
				Pos = _EquipItemPos[0];
			} else if (Type == MyItemType.Shield) {
				Pos = _EquipItemPos[1];
			} else if (Type == MyItemType.Accessori) {
				Pos = _EquipItemPos[2];
			}
			GameObject NewItem = SimpleScript.MakeObjectWithParent("Item/ItemIcon", Pos);
			ItemIcon PosItemIcon = NewItem.GetComponent<ItemIcon>();
			PosItemIcon.SetItemIconWithItemData(MyItemIconType.Sprite, NewItemData);
			Pos.GetComponentInChildren<UILabel>().text = MyUtil.GetItemName(NewItemData);
		}
	}
	
}
