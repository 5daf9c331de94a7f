/*
 * Drives the confirmation screen for destroying one inventory item. SetUniqueID must be called
 * first. It looks the item up by unique ID and fills the source slot, a random talk line, the
 * reward slot and the info label. It also stores the piece code and count that DestroyItemStart
 * needs later. DestroyItemStart removes the item, spawns the destroy effect under the main UI with
 * the source slot, piece code and count, reports the quest and destroys this screen. ShowInfoUI
 * hands the same item code to the reward preview panel.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DestroyItemUI : MonoBehaviour 
{
	private ItemData _ItemData; 
	public GameObject _SourceItemSlot; 
	public GameObject _StoneItemSlot; 
	private ObscuredInt _StoneCount; 
	public UILabel _StoneCountLabel;
	public UILabel _ItemTalkLabel; 
	public GameObject _InfoUI; 
	private ObscuredInt _UniqueID; 
	public UILabel _InfoLabel;
	private string _PieceCode = string.Empty; 

	void Start() 
	{
	}

	public void SetUniqueID( int UniqueID ) 
	{ 
		_UniqueID = UniqueID; 
		_ItemData = MyUtil.GetItemDataWithUniqueID(_UniqueID); 
		ShowItemSlot(); 
		ShowTalk(); 
		ShowStoneSlot();

        string destroyGetItem = G2U._Item_DB.GetRow(_ItemData._ItemCode)._DestroyGetItem; 
		_InfoLabel.text = MyUtil.GetLocalizeTextWithKey("Destroy_Info_01",MyUtil.GetItemName(destroyGetItem)); 
	}

	void ShowTalk() 
	{ 
		// Random.Range with ints excludes the upper bound, so 0 to 4 plus 1 gives a key suffix
		// from 1 to 5.
		int talkIndex = UnityEngine.Random.Range(0,5) +1; 
		string key = "Destroy_Talk_" + talkIndex.ToString();
		_ItemTalkLabel.text = MyUtil.GetLocalizeTextWithKey(key); 
	}

	void ShowItemSlot() 
	{ 
		GameObject Slot = _SourceItemSlot.transform.FindChild("Slot").gameObject; 
		NGUITools.DestroyChildren(Slot.transform); 
		UILabel nameLabel = _SourceItemSlot.transform.FindChild("Name").GetComponent<UILabel>(); 

		GameObject IconObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", Slot); 
		IconObj.GetComponent<ItemIcon>().SetItemIconWithItemData(MyItemIconType.Sprite,_ItemData); 
		nameLabel.text = MyUtil.GetItemName(_ItemData); 
		IconObj.GetComponent<ItemIcon>().HideBuffSprite(); 
	}

	void ShowStoneSlot() 
	{ 
		ObscuredInt level = _ItemData._Level; 
		// The piece count is indexed by item level minus one, so level 1 reads entry 0. The level
		// must be at least 1 and no more than the list's length.
		_StoneCount = MyUtil.GetConfigDB()._Destroy_Get_Piece[(int)level-1]; 
		_StoneCountLabel.text = _StoneCount.ToString("n0");	
		_PieceCode = G2U._Item_DB.GetRow(_ItemData._ItemCode)._DestroyGetItem;

		GameObject Slot = _StoneItemSlot.transform.FindChild("Slot").gameObject; 
		NGUITools.DestroyChildren(Slot.transform); 

		GameObject IconObj = SimpleScript.MakeObjectWithParent("Item/ItemIcon", Slot); 
		IconObj.GetComponent<ItemIcon>().SetItemIconWithItemCode(MyItemIconType.Sprite,_PieceCode); 

		UILabel nameLabel = _StoneItemSlot.transform.FindChild("Name").GetComponent<UILabel>(); 
		nameLabel.text = MyUtil.GetItemName(_PieceCode); 
	}

	public void DestroyItemStart() 
	{ 
		MyUtil.DestroyItem((int)_UniqueID); 
		GameObject Slot = _SourceItemSlot.transform.FindChild("Slot").gameObject;
		GameObject DestroyEffectObj = SimpleScript.MakeObjectWithParent("UI/Lobby/MyInventoryUI/DestroyEffectUI",MyUtil.GetMainUI()); 
		// The piece code and count passed here are the ones ShowStoneSlot stored, so SetUniqueID
		// must have run.
		DestroyEffectObj.GetComponent<DestroyEffectUI>().SetItemData(Slot,_PieceCode,_StoneCount); 
		MyUtil.CheckQuestCode(MyQuestCode.Item_Destroy_01); 
		// Unity's Destroy takes effect at the end of the frame, so the calls above still run
		// against this screen.
		Destroy(gameObject); 
	}

	public void ShowInfoUI()
	{ 
		_InfoUI.GetComponent<DestroyItemInfoUI>().SetItemCode(_ItemData._ItemCode); 
		_InfoUI.SetActive(true); 
	}
}
