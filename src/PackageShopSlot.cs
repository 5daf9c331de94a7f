/*
 * One product slot of the package shop, configured by its serialized fields and by its GameObject
 * name. That name serves as the package code, localization key and billing product id. Start
 * builds the title, price, reward list and done or progress state. TouchBuy sends a paid slot to
 * billing, or grants a free or no-purchase slot through GetItem. GetItem hands out each reward,
 * records the package in the user's event code list, reruns CheckDone and asks the parent
 * PackageShopUI to refresh the free slots, which registered themselves with it in AddFreeSlot.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class PackageShopSlot : MonoBehaviour {

	/// <summary>
	/// Set by CheckDone when the package is already owned; it blocks both TouchBuy and GetItem.
	/// </summary>
	bool _isDone = false;
	Transform _Done;

	/// <summary>
	/// Each entry is "Name" or "Name(count)". The text is split at '(' and the ')' is dropped, so
	/// "Coin(500)" gives "Coin" and 500.
	/// </summary>
	public ObscuredString[] _RewardList;
	Transform _RewardGrid;

	public ObscuredString _FakePrice; // 이전 가격.
	public ObscuredString _Price;

	// 1회만 구매 가능한지
	[Header("한번만 구매 가능.")]
	public ObscuredBool _OnlyOneBuy;

	[Header("무료 슬롯일때, 구매 해야할 갯수.")]
	public ObscuredInt _FreeNeedPackageCount;
	Transform _TitleObj;

	/// <summary>
	/// Stays true until CheckDone has run in Start, so touches before the slot is set up are
	/// ignored.
	/// </summary>
	bool _Wait = true;

	protected void Awake()
	{
		_RewardGrid = transform.FindChild("Grid");
		_Done = transform.FindChild("PackageDone");
		_TitleObj = transform.FindChild("Title");
	}

	void Start () {
		ShowTitle();
		AddFreeSlot();
		ShowPrice();
		ShowRewardList();
		CheckDone();
		CheckBuyCount();
	}

	void ShowTitle()
	{
		if( _TitleObj == null)
		{
			return;
		}

		_TitleObj.GetComponent< UILabel>().text = MyUtil.GetLocalizeTextWithKey( gameObject.name); 
	}

	void AddFreeSlot()
	{
		// Zero means a paid slot; any other value marks a free slot that unlocks after that many
		// purchases.
		if( _FreeNeedPackageCount == 0)
		{
			return;
		}

		transform.GetComponentInParent< PackageShopUI>()._FreeSlotList.Add( this);
	}

	void ShowPrice()
	{
		// A slot with no price leaves its price labels unchanged.
		if( _Price.Equals( string.Empty))
		{
			return;
		}

		transform.FindChild( "Info/Price").GetComponent< UILabel>().text = _Price + "$";
		transform.FindChild( "Info/FakePrice").GetComponent< UILabel>().text = _FakePrice + "$";
	}

	// 구매한 횟수 체크
	public void CheckBuyCount()
	{
		if( _FreeNeedPackageCount == 0)
		{
			return;
		}

		UIProgressBar ProgressBar = transform.FindChild( "Progress").GetComponent< UIProgressBar>();
		UILabel ValueLabel_01 = transform.FindChild( "Value_1").GetComponent< UILabel>();
		UILabel ValueLabel_02 = transform.FindChild( "Value_2").GetComponent< UILabel>();

		int CurrentBuyCount = (int)UserMgr.Singleton._BuyPackageCount;
		// Clamps the count to the target, so 7 purchases against a target of 5 show "100%" and "(
		// 5 / 5 )".
		if( CurrentBuyCount >= _FreeNeedPackageCount)
		{
			CurrentBuyCount = _FreeNeedPackageCount;
		}

		ProgressBar.value = (float)CurrentBuyCount / (float)_FreeNeedPackageCount;
		ValueLabel_01.text = ( ProgressBar.value * 100f).ToString( "0") + "%";
		ValueLabel_02.text = "( " + CurrentBuyCount.ToString() + " / " + _FreeNeedPackageCount.ToString() + " )";
	}


	// 이미 구매를 한 패키지인지 체크하는 함수.
	void CheckDone()
	{
		string PackageName = this.gameObject.name;

		// 월간 상점	
		if( SimpleScript.FindString( PackageName, "month"))
		{
			string HaveText = CheckMonthPackage( PackageName);
			if( !HaveText.Equals( string.Empty))
			{
				_Done.gameObject.SetActive( true);
				_Done.transform.FindChild( "EndDate").GetComponent< UILabel>().text = HaveText;
				_isDone = true;
			}
		}

		// 변신 이벤트 상점
		else if( MyUtil.CheckEventCode( PackageName))
		{
			_Done.gameObject.SetActive( true);
			_isDone = true;
		}

		_Wait = false;
	}

	string CheckMonthPackage( string PackageCode)
	{
		string RtnText = string.Empty;

		int _EventListCount = UserMgr.Singleton._EventCodeList.Count;
		for( int i = 0; i < _EventListCount; i++)
		{
			// (월간 상점 코드가 맞다면)
			if( SimpleScript.FindString( UserMgr.Singleton._EventCodeList[i], PackageCode))
			{
				string MonthCode = UserMgr.Singleton._EventCodeList[i];
				// GetItem writes the entry as "code,start,end,rewards...", so field 2 is the end
				// date; an end 12 days after the server time yields 12.
				string EndDateString = MonthCode.Split(',')[2];
				DateTime EndDate = DateTime.Parse( EndDateString);
				int Days = EndDate.Subtract( MyServerTime._CurrentTime).Days;

				RtnText = MyUtil.GetLocalizeTextWithKey( "MonthPackage_01", Days.ToString());
				break;
			}
		}

		return RtnText;
	}

	// 아이템에 어떤것이 들어가 있는지 슬롯을 만들어서 보여준다.
	void ShowRewardList()
	{
		for( int i = 0; i < _RewardList.Length; i++)
		{
			string[] RewardParts = ((string)_RewardList[i]).Split( '(');

			string DataType = RewardParts[0];
			int Value = 0;
			// Value is 1 for a bare name and 0 otherwise, until a branch below parses the count.
			if( RewardParts.Length == 1)
			{
				Value = 1;
			}

			GameObject RewardSlot = SimpleScript.MakeObjectWithParent( "UI/Lobby/Shop/PackageRewardSlot", _RewardGrid.gameObject);
			GameObject IconObj = RewardSlot.transform.FindChild( "Icon").gameObject;
			SimpleScript.AllHideChildren( IconObj.transform);

			// 텍스트만 출력하는 아이템이라면?
			if( SimpleScript.FindString( DataType, "Text"))
			{
				IconObj.SetActive( false);
				// A text reward shows the localized string whose key is inside the parentheses.
				RewardSlot.transform.FindChild( "Info").GetComponent< UILabel>().text = MyUtil.GetLocalizeTextWithKey( RewardParts[1].Replace( ")", string.Empty));
			}

			// 장비아이템이라면?
			else if( SimpleScript.FindString( DataType, "Item") || SimpleScript.FindString( DataType, "Weapon") || SimpleScript.FindString( DataType, "Shield"))
			{
				// Equipment rewards always need a "(count)" part, otherwise RewardParts[1] throws.
				Value = int.Parse( RewardParts[1].Replace( ")", string.Empty));
				GameObject ItemIconObj = IconObj.transform.FindChild( "ItemIcon").gameObject;

				GameObject ItemIcon = SimpleScript.MakeObjectWithParent( "Item/ItemIcon", ItemIconObj);
				ItemIcon _ItemIcon = ItemIcon.GetComponent< ItemIcon>();
				// The data type string itself is the item code used to build the icon.
				ItemData MyItemData = MyUtil.MakeNewItemData( DataType);
				_ItemIcon.SetItemIconWithItemData( MyItemIconType.Sprite, MyItemData);
				_ItemIcon.HideItemBackGround();
				_ItemIcon.HideUnique();

				ItemIconObj.SetActive( true);

				string TextItemName = MyUtil.GetItemName( MyItemData._ItemCode);
				string FinalText = MyUtil.GetLocalizeTextWithKey( "PackageReward_ItemCode", TextItemName, Value.ToString( "n0"));

				RewardSlot.transform.FindChild( "Info").GetComponent< UILabel>().text = FinalText;
			}
			else
			{
				// 응용해서 보여줄 프리팹.
				IconObj.transform.FindChild( DataType).gameObject.SetActive( true);
				// Other types switch on the icon child named after the type, and use
				// "PackageReward_" plus the type as the text key.
				string ResourceCode = "PackageReward_" + DataType;

				// 캐릭터라면 다른방식으로.
				if( DataType.Equals( "Char"))
				{
					// For characters the part in parentheses is a character code: the sprite is
					// that code plus "_0", and the text uses the localized "Name_" entry.
					IconObj.transform.FindChild( DataType).GetComponent< UISprite>().spriteName = RewardParts[1].Replace( ")", string.Empty) + "_0";
					RewardSlot.transform.FindChild( "Info").GetComponent< UILabel>().text = MyUtil.GetLocalizeTextWithKey( ResourceCode, MyUtil.GetLocalizeTextWithKey( "Name_" + RewardParts[1].Replace( ")", string.Empty)));
				}

				else
				{
					if( RewardParts.Length != 1)
					{
						Value = int.Parse( RewardParts[1].Replace( ")", string.Empty));
					}

					RewardSlot.transform.FindChild( "Info").GetComponent< UILabel>().text = MyUtil.GetLocalizeTextWithKey( ResourceCode, Value.ToString( "n0"));
				}
			}
		}
	}

	public void TouchBuy()
	{
		if( _Wait)
		{
			return;
		}

		if( _isDone)
		{
			return;
		}

		// 무료라면.
		if( _FreeNeedPackageCount != 0)
		{
			// A free slot is granted only after enough purchases; otherwise an error alert is
			// shown.
			if( UserMgr.Singleton._BuyPackageCount >= _FreeNeedPackageCount)
			{
				GetItem();
			}
			else
			{
				MyUtil.ShowAlertWithLocalizeKey( AlertType.Red, "Err_Package_01");
			}
		}
		else if( CustomData._NoPurchase == false)
		{
			// Paid slots go to billing with the object name as product id; this method grants
			// nothing itself.
			MyBillling.Singleton.purchase( gameObject.name);
		}
		else
		{
			// With purchases switched off in CustomData, rewards are granted directly.
			GetItem();
		}
	}

	public void GetItem()
	{
		string PackageCode = this.gameObject.name;

		// 이전에 구매한 것이라면?
		if( _isDone)
		{
			return;
		}

		// 1회만 구매 가능한 패키지라면, 이벤트 코드 리스트에 이 패키지 코드를 추가한다.
		if( _OnlyOneBuy)
		{
			// The bare package name is stored in the saved event code list to record the one-time
			// purchase.
			UserMgr.Singleton._EventCodeList.Add( PackageCode);
		}

		// 아이템 획득 했다고 알려준다.
		MyUtil.ShowAlertWithLocalizeKey( "PackageAlert_01");

		// 월간 상점이라면?
		if( SimpleScript.FindString( PackageCode, "month_package"))
		{
			string StartDate = MyServerTime._CurrentTime.ToShortDateString();
			string EndDate = MyServerTime._CurrentTime.AddDays(30).ToShortDateString();
			// Records "code,start,end" plus every non-text reward; CheckMonthPackage later reads
			// the end date from this entry.
			string MonthCode = PackageCode + "," + StartDate + "," + EndDate;

			for( int i = 0; i < _RewardList.Length; i++)
			{
				string RewardCode = _RewardList[i];

				// 텍스트가 있다면 넘어간다.
				if( SimpleScript.FindString( RewardCode, "Text"))
				{
					continue;
				}

				MonthCode += "," + RewardCode;
			}

			UserMgr.Singleton._EventCodeList.Add( MonthCode);
			SimpleScript.MakeObjectWithParent( ( "UI/Lobby/MonthPackageUI"), MyUtil.GetMainUI());
		}

		// 일반 상점
		else
		{
			// 보유항목 목록을 본다.
			for( int j = 0; j < _RewardList.Length; j++)
			{
				// 펫이라면 펫 이벤트 코드를 지워준다.
				if( _RewardList[j].Equals( "REDGON"))
				{
					for( int i = 0; i < UserMgr.Singleton._EventCodeList.Count; i++)
					{
						string EventCode = (string)UserMgr.Singleton._EventCodeList[i];

						if( SimpleScript.FindString( EventCode, "pet_Free"))
						{
							// Only the first entry containing "pet_Free" is removed before the pet
							// is made.
							UserMgr.Singleton._EventCodeList.RemoveAt( i);
							break;
						}
					}

					PetMgr.Singleton.MakePet();
				}
				else if( _RewardList[j].Equals( "SPEEDUP"))
				{
					// SPEEDUP grants nothing here.
					continue;
				}
				else if( _RewardList[j].Equals( "VIP_1"))
				{
					// 보유중인 캐릭터들이 지금까지 달성한 레벨의 레벨업 보상을 지급한다.
					ObscuredInt CharCount = UserMgr.Singleton._CharList.Count;

					for( int i = 0; i < CharCount; i++)
					{
						CharData _Char = UserMgr.Singleton._CharList[i];
						if( _Char._Level > 1)
						{
							// Pays the level-up rewards of every level already passed, so a level
							// 4 character gets rows Lv1, Lv2 and Lv3.
							for( int k = 0; k < _Char._Level - 1; k++)
							{
								string CharCode = _Char.GetCharDBCode();
								CharCode = CharCode.Split( '_')[0] + "_" + CharCode.Split( '_')[1] + "_Lv" + (k+1).ToString();
								ObscuredInt RewardCash = G2U._Char_DB.GetRow( CharCode)._LevelUpReward_Cash;
								ObscuredInt RewardCoin = G2U._Char_DB.GetRow( CharCode)._LevelUpReward_Coin;

								UserMgr.Singleton.AddCoin( RewardCoin);
								UserMgr.Singleton.AddCash( RewardCash);
							}
						}
					}
				}

				// 그 외에는 아이템을 추가한다.
				else
				{
					// "Cash(300)" becomes "Cash(300" and then splits into "Cash" and "300".
					string RewardCode = ((string)_RewardList[j]).Replace( ")", string.Empty);
					string[] RewardList = RewardCode.Split( '('); // RewardList[0] = 항목, RewardList[1] = 개수.

					if( RewardList[0].Equals( "Cash"))
					{
						// Cash, Coin and items require a "(count)" part; a bare name throws on
						// RewardList[1].
						UserMgr.Singleton.AddCash( int.Parse( RewardList[1]));
					}
					else if( RewardList[0].Equals( "Coin"))
					{
						UserMgr.Singleton.AddCoin( int.Parse( RewardList[1]));
					}
					// 캐릭터라면
					else if( RewardList[0].Equals( "Char"))
					{
						// The character code is taken from inside the parentheses.
						MyUtil.AddNewChar( RewardList[1]);
					}
					else
					{
						// 텍스트 따위라면 넘어간다.
						if( RewardList[0].Equals( "Text"))
						{
							continue;
						}

						string ItemCode = RewardList[0];
						ItemData _ItemData = MyUtil.MakeNewItemData( ItemCode); 
						// Items go through AddItemToMessage with the parsed count, not into the
						// inventory directly.
						UserMgr.Singleton.AddItemToMessage( _ItemData, int.Parse( RewardList[1]));
					}
				}
			}
		}

		// Rerun so the slot shows as done right away for month and event packages.
		CheckDone();

		// 무료슬롯이 아니라면 모두 카운팅.
		if( _OnlyOneBuy && _FreeNeedPackageCount == 0)
		{
			// Only one-time paid packages count towards the free slots' targets.
			UserMgr.Singleton._BuyPackageCount += 1;
		}

		// Redraws every registered free slot's progress with the new count, then saves.
		transform.GetComponentInParent< PackageShopUI>().ReloadFreeSlot();
		UserMgr.Singleton.SaveUserData();
	}
}
