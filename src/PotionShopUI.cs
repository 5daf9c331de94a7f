/*
 * Potion shop in which each child of _ItemList is named by an item code and gets an icon and name
 * in Start. Touching one calls ShowItemInfo, which fills the info popup and stores the item code
 * and price. TouchBuyBtn then uses those to take coins and add one item to the inventory.
 */
using UnityEngine;

public class PotionShopUI : MonoBehaviour {

	public GameObject _InfoUI;
	public GameObject _ItemDetailPanel;
	GameObject _Info_ItemPos;
	UILabel _Info_ItemName;
	UILabel _Info_CurrentLabel;
	int _BuyPrice;
	string _ItemCode;

	public GameObject _ItemList;
	UILabel _PriceLabel;

	void Awake()
	{
		// Found in Awake, before Start hides _InfoUI.
		_PriceLabel = _InfoUI.transform.FindChild( "Price").GetComponent< UILabel>();
	}
	// Use this for initialization
	void Start () 
	{ 
		SetDetailUI();
		_InfoUI.SetActive( false);
		ShowItemList();
	}

	void SetDetailUI()
	{
		GameObject Panel = SimpleScript.MakeObjectWithParent( "UI/Lobby/ItemDetailInfo", _ItemDetailPanel);
		Panel.GetComponent< ItemDetailInfo>().HideItemIcon();
	}

	public void ShowTOCUI()
	{
		SimpleScript.MakeObjectWithParent( "UI/TOC/TOC_UI", MyUtil.GetMainUI());
	}

	// 아이템 목록을 보여준다.
	void ShowItemList()
	{
		int ItemCount = _ItemList.transform.childCount;
		for( int i = 0; i < ItemCount; i++)
		{
			Transform _Item = _ItemList.transform.GetChild( i);

			GameObject ItemIcon = SimpleScript.MakeObjectWithParent( "Item/ItemIcon", _Item.FindChild( "ItemPos").gameObject);
			ItemIcon.GetComponent< ItemIcon>().SetItemIconWithItemCode( MyItemIconType.Sprite, _Item.name);
			_Item.FindChild( "ItemName").GetComponent< UILabel>().text = MyUtil.GetItemName( _Item.name);
		}
	}

	// 선택한 아이템의 정보를 보여준다.
	public void ShowItemInfo( GameObject sender)
	{
		// 팝업이 켜져있다면 껐다켜서 애니메이팅을 해준다.
		_InfoUI.SetActive( false);
		_InfoUI.SetActive( true);

		_ItemCode = sender.name;

		// 아이템 이미지
		if( _Info_ItemPos == null)
		{
			// The popup's child lookups are cached on first use.
			_Info_ItemPos = _InfoUI.transform.FindChild( "ItemPos").gameObject;
		}

		// Old icons are cleared so repeated selections don't stack icons.
		NGUITools.DestroyChildren( _Info_ItemPos.transform);
		GameObject ItemIcon = SimpleScript.MakeObjectWithParent( "Item/ItemIcon", _Info_ItemPos);
		ItemIcon.GetComponent< ItemIcon>().SetItemIconWithItemCode( MyItemIconType.Sprite, _ItemCode);

		// 제목
		if( _Info_ItemName == null)
		{
			_Info_ItemName = _InfoUI.transform.FindChild( "ItemName").GetComponent< UILabel>();
		}
		_Info_ItemName.text = MyUtil.GetItemName( _ItemCode);
		
		// 텍스트.
		ItemData MyItemData = MyUtil.MakeNewItemData( _ItemCode);
		// GetComponentInChildren skips inactive objects by default, so this finds the detail view
		// only because _InfoUI was activated above.
		_InfoUI.GetComponentInChildren< ItemDetailInfo>().SetItemData( MyItemData);

		// 가격.
		_BuyPrice = G2U._Item_DB.GetRow( _ItemCode)._BuyPrice;
		_PriceLabel.text = _BuyPrice.ToString("n0");

		// 현재 소지수량
		if( _Info_CurrentLabel == null)
		{
			_Info_CurrentLabel = _InfoUI.transform.FindChild( "Current").GetComponent< UILabel>();
		}
		ShowCurrentItemCount();

		MyAudioMgr.instance.PlaySound( "Touch_01");
	}

	void ShowCurrentItemCount()
	{
		int _Count = MyUtil.GetItemCountFromInventory( _ItemCode);
		_Info_CurrentLabel.text = MyUtil.GetLocalizeTextWithKey( "HaveItemCount", _Count.ToString("n0"));
	}

	public void TouchBuyBtn()
	{
		// A price of -1 formats as "-1", so such items cannot be bought.
		if( _PriceLabel.text.Equals( "-1"))
		{
			return;
		}

		// 코인이 있다면! 코인을 차감한 후, 아이템을 추가한다.
		if( UserMgr.Singleton.SubCoin( _BuyPrice))
		{
			ItemData _AddItemData = UserMgr.Singleton.AddItemToInventory( _ItemCode, 1);
			
			// A null result means the item was not added; the coins taken are given back.
			if( _AddItemData != null)
			{
				MyUtil.ShowAlertWithLocalizeKey( AlertType.AutoHide, "BuyAlert_01");
				SimpleScript.MakeObjectWithParent( "Effect/LobbyScene/WhiteEffect_02", MyUtil.GetMainUI());
				ShowCurrentItemCount();
				MyUtil.CheckQuestCode( MyQuestCode.Buy_Item_01);
				UserMgr.Singleton.SaveUserData();
				MyAudioMgr.instance.PlaySound( "GetCoin");
			}
			else
			{
				// The refund goes straight to _Coin, so LoadTopInfo is called to redraw the shown
				// totals.
				UserMgr.Singleton._Coin += _BuyPrice;
				UserMgr.Singleton.LoadTopInfo();
				MyUtil.ShowAlertWithLocalizeKey( AlertType.Red, "BuyAlert_02");
			}
		}
	}
}
