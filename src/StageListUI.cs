/*
 * Builds the stage selection list for a theme, with Normal/Hard switching, an infinity slot on
 * normal themes, and toggles for auto-play key use and story viewing. Start takes the theme from
 * the static _ThemeCode when it is non-empty, otherwise from the user's last opened stage, builds
 * the list and then clears _ThemeCode. Theme codes are integers where 1000 and above mean hard
 * mode. ShowStageList rebuilds the slots, records which slot to center on and starts SetCenter; an
 * open infinity slot also triggers a download of a compressed JSON record whose character is shown
 * beside the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using JsonFx.Json;
using UnityEngine.UI;

/// <summary>
/// Filled from downloaded data in ShowThemeBestChar; only _CharPrefabCode and _EquipItemCode are
/// read there, and the whole record is handed to the infinity slot.
/// </summary>
public class MyThemeBestCharData
{
	public string _Nick;
	public int _PotalNum;
	public string _CharPrefabCode;
	public float _UniquePoint;
	public List<string> _EquipItemCode = new List<string>();
}

public class StageListUI : MonoBehaviour 
{
	/// <summary>
	/// Static, so a value set before this panel opens picks the theme in Start; Start resets it to
	/// empty afterwards, so later opens fall back to the last opened stage.
	/// </summary>
	public static string _ThemeCode = string.Empty;

    /// <summary>
    /// Normal and hard versions of a theme differ by 1000, e.g. 3 and 1003.
    /// </summary>
    public int _CurrentThemeCode;

	public bool _UseAutoPlayKey;
	public GameObject _SelectLevelObj;
	public GameObject _StageList;
	public UILabel _AutoPlayKey;
	public GameObject _AutoPlayKeyCheckObj;
	public GameObject _AutoPlayKeyHere;
	private UICenterOnChild _CenterChild;
	private GameObject _LastOpenStage;
	private GameObject _DeliveryStage;
	public GameObject _KeyEffect;
	public GameObject _ViewStoryCheckObj;
	public bool _CheckViewStory;
	public GameObject _ThemeBestCharPos;
	public GameObject _HardMode;

	public Transform[] _LvBtn;
	/// <summary>
	/// Holds "Normal" or "Hard" so TouchThemeLevelBtn can ignore a press on the current level.
	/// </summary>
	string _CurrentLevel = string.Empty;

	void Awake()
	{
		_CenterChild = _StageList.GetComponentInChildren<UICenterOnChild>();
	}
	
	void Start()
	{
		ShowAutoPlayKey();
		ReloadAutoPlayKey();

		if(_ThemeCode.Equals( string.Empty ) )
		{
			_ThemeCode = GetLastThemeCode();
		}
		ShowStageList(_ThemeCode);
        
		ShowViewStoryIcon();

		ShowHere();

        _ThemeCode = string.Empty;
	}

	/// <summary>
	/// Precondition: the open stage list is non-empty and its last code has at least two underscore
	/// parts. Example: "Stage_3_5_1" gives "3".
	/// </summary>
	string GetLastThemeCode()
	{
		string LastOpenStageCode = (string)UserMgr.Singleton._OpenStageList[UserMgr.Singleton._OpenStageList.Count-1];
		string[] ArrStageCode = LastOpenStageCode.Split('_');
		return ArrStageCode[1];
	}

	public void ShowMonsterBookUI()
	{
		SimpleScript.MakeObjectWithParent("UI/Lobby/MonsterBookUI", MyUtil.GetMainUI() );
		
	}

	void ShowHere()
	{
		// A positive count of this item shows the pointer and effect.
		int KeyCount = MyUtil.GetItemCountFromInventory("Item_000510");
		if(KeyCount > 0)
		{
			_AutoPlayKeyHere.SetActive(true);
			_KeyEffect.SetActive(true);
		}
		else
		{
			_AutoPlayKeyHere.SetActive(false);
		}
	}

    public void TouchViewStory()
    {
		_CheckViewStory = !_CheckViewStory;
		ShowViewStoryIcon();
    }

	void ShowViewStoryIcon()
	{
		_ViewStoryCheckObj.SetActive(_CheckViewStory);
	}

    /// <summary>
    /// Turning the key off always works; turning it on needs at least one of the item in inventory,
    /// or a red alert is shown and the flag stays off.
    /// </summary>
    public void TouchAutoPlayKey()
	{
		if(_UseAutoPlayKey)
		{
			_UseAutoPlayKey = false;
			ShowAutoPlayKey();
			ShowHere();
		}
		else
		{
			int ItemCount = MyUtil.GetItemCountFromInventory("Item_000510");
			if(ItemCount <= 0)
			{
				MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "UseAutoPlayKey_03");
				return;
			}
			
			if(_UseAutoPlayKey == false)
			{
				_UseAutoPlayKey = true;
				_AutoPlayKeyHere.SetActive(false);
				ShowAutoPlayKey();
				MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "UseAutoPlayKey_01");
			}
		}
        
	}

	void ShowAutoPlayKey()
	{
		_AutoPlayKeyCheckObj.SetActive(_UseAutoPlayKey);
	}

	public void ReloadAutoPlayKey()
	{
		int KeyCount = MyUtil.GetItemCountFromInventory("Item_000510");
		// "n0" formats with group separators and no decimals, e.g. 1234 becomes "x1,234" under an
		// English culture.
		_AutoPlayKey.text = "x" + KeyCount.ToString("n0");
	}

	public void TouchThemeBtn(GameObject sender)
	{
		ShowStageList(sender.name);
	}

	public void ReloadStageLevel()
	{
		for (int i = 0, n = _StageList.transform.childCount; i < n; i++) 
		{
			StageSlot StageSlot = _StageList.transform.GetChild(i).GetComponent<StageSlot>();
			StageSlot.ShowStageLevel();
		}
	}

	/// <summary>
	/// Normal maps the code into 0–999 with % 1000 and Hard adds 1000, so 3 becomes 1003 and 1003
	/// becomes 3.
	/// </summary>
	public void TouchThemeLevelBtn(GameObject Sender)
	{
		if(Sender.name.Equals("Normal"))
		{
			if( _CurrentLevel.Equals(Sender.name ) )
			{
				return;
			}
			ShowStageList( (_CurrentThemeCode % 1000).ToString() );	
			
		}
		else if(Sender.name.Equals("Hard"))
		{
			if( _CurrentLevel.Equals(Sender.name ) )
			{
				return;
			}
			ShowStageList( (_CurrentThemeCode + 1000).ToString() );
		}		
	}

	void SetLevelBtn(string sender)
	{
		if(sender.Equals("Normal"))
		{
			_SelectLevelObj.transform.position = _LvBtn[0].position;
		}
		else if(sender.Equals("Hard"))
		{
			_SelectLevelObj.transform.position = _LvBtn[1].position;
		}

	}

	void ShowStageList(string ThemeCode)
	{
        // Throws a FormatException if the theme code is not a number.
        _CurrentThemeCode = int.Parse(ThemeCode);
        // 노멀,하드 모드 변경 체크 버튼
        bool IsHardTheme = false;
        if (_CurrentThemeCode >= 1000)
        {
			_CurrentLevel = "Hard";
			_HardMode.SetActive(true);
			IsHardTheme = true;
			

			SetLevelBtn("Hard");
        }
        else
        {
			_CurrentLevel = "Normal";
			_HardMode.SetActive(false);

			SetLevelBtn("Normal");
        }

		_LastOpenStage = null;
		_DeliveryStage = null;
		
		NGUITools.DestroyChildren(_StageList.transform);

		int StageCount = GetStageCount(ThemeCode);
		for (int i = 0; i < StageCount; i++) 
		{
			GameObject StageSlotObj = SimpleScript.MakeObjectWithParent("UI/Lobby/StageListUI/StageSlot", _StageList.gameObject);
			StageSlot StageSlot = StageSlotObj.GetComponent<StageSlot>();
			
			// Codes follow "Stage_<theme>_<n>_1" for n from 1, matching GetStageCount's lookup.
			string StageCode = "Stage_"+ThemeCode+"_"+(i+1)+"_1";
			StageSlotObj.name = StageCode;
			StageSlot.SetStageCode(StageCode);
			StageSlot.ShowStageLevel();
			
			if(StageSlot._isOpen)
			{
				// Each open slot overwrites the previous one, so the last open slot in list order
				// wins.
				_LastOpenStage = StageSlotObj;
			}

			if(StageSlot._isDeliveryStage)
			{
				_DeliveryStage = StageSlotObj;				
			}
		}

		// 마지막 오픈 구역 없다면 첫 스테이지 고정
		if(_LastOpenStage == null)
		{
			// With no open slot, the second child becomes the centering target.
			_LastOpenStage = _StageList.transform.GetChild(1).gameObject;
		}
		else
		{
			if(_LastOpenStage.transform.GetSiblingIndex() >= 1)
			{
				// The target moves one slot back, e.g. a last open slot at index 4 gives index 3.
				_LastOpenStage = _StageList.transform.GetChild(_LastOpenStage.transform.GetSiblingIndex()-1).gameObject;							
			}
		}


		// 인피니티 적용
		if(int.Parse( ThemeCode ) < 1000)
		{
			GameObject StageSlotObj = SimpleScript.MakeObjectWithParent("UI/Lobby/StageListUI/StageSlot", _StageList.gameObject);
			StageSlotObj.name = ThemeCode;
			StageSlot StageSlot = StageSlotObj.GetComponent<StageSlot>();
			
			string StageCode = "Stage_"+ThemeCode+"_0"+"_1";
			StageSlotObj.name = StageCode;
			StageSlot.SetStageCode(StageCode);
			StageSlot.SetInfinityMode(StageCode);
			
			if(StageSlot._isOpen)
			{
				StartCoroutine( ShowThemeBestChar( StageSlotObj ) );
				_LastOpenStage = StageSlotObj;
			}
		}

		// The grid is laid out and the scroll reset before SetCenter, which waits one more frame
		// before centering.
		_StageList.GetComponent<UIGrid>().Reposition();
		_StageList.GetComponentInParent<UIScrollView>().ResetPosition();
		StartCoroutine("SetCenter");				
	}

	/// <summary>
	/// Takes the theme from the slot name, downloads that theme's record for the user's country,
	/// then trims, unzips and deserializes it. A download error or a null result leaves the display
	/// unchanged; otherwise the previous character is replaced, the listed equipment is applied and
	/// the data is passed to the slot.
	/// </summary>
	IEnumerator ShowThemeBestChar(GameObject Slot)
	{
		string[] ArrStageCode = Slot.name.Split('_');
		string ThemeCode = ArrStageCode[1];

        string _url =
				"https://gamedata.example/IB/TXT/Theme_" + ThemeCode + "_BestChar_" + MyUtil.GetCountryCode() + ".txt";
			WWW _www = new WWW(_url);

			yield return _www;

			if(_www.error == null)
			{
				string _ZippedData = _www.text.Trim();
				MyThemeBestCharData MyData = JsonReader.Deserialize<MyThemeBestCharData>( Zipper.UnzipString(_ZippedData) );
				if(MyData == null)
					yield break;

				NGUITools.DestroyChildren(_ThemeBestCharPos.transform);
				GameObject Obj = SimpleScript.MakeObjectWithParent("Character/MyChar/" + MyData._CharPrefabCode, _ThemeBestCharPos );
				Player Player = Obj.GetComponent<Player>();
				Player.SetJustSprite();

				if(MyData._EquipItemCode != null)
				{
					for (int i = 0; i < MyData._EquipItemCode.Count; i++) 
					{
						Player.SetCustomEquipment( MyData._EquipItemCode[i] );
					}
				}

				Slot.GetComponent<StageSlot>().SetInifinityCharData(MyData);

			}
	}

	/// <summary>
	/// Enables the centering component only for this pass and disables it again at the end. A
	/// delivery stage, when present, overrides the last open target: its own slot if its index is
	/// at least 1, otherwise the second child.
	/// </summary>
	IEnumerator SetCenter()
	{
		_CenterChild.enabled = true;
		
		yield return null;
		
		if( _LastOpenStage != null && _LastOpenStage.transform.GetSiblingIndex() >= 1)
		{
			_CenterChild.CenterOn(_LastOpenStage.transform);	
		}
		
		// 전체 스테이지 완료 넘어가는 스테이지가 있다면 그곳이 우선
		if(_DeliveryStage != null)	
		{
			if(_DeliveryStage.transform.GetSiblingIndex() >= 1)
			{
				_CenterChild.CenterOn(_DeliveryStage.transform);	
			}
			else
			{
				_CenterChild.CenterOn( _StageList.transform.GetChild(1) );	
				
			}
		}
		
		_CenterChild.enabled = false;
		
	}

	/// <summary>
	/// Probes the stage table with increasing stage numbers until a row is missing. Example: rows
	/// for 1, 2 and 3 exist and 4 does not, so the loop stops at 4 and returns 3; it returns 0 when
	/// stage 1 is missing.
	/// </summary>
	int GetStageCount(string ThemeCode)
	{
		int StageCount = 1;

		while(true)
		{
			string StageCode = "Stage_"+ThemeCode+"_"+StageCount+"_1";
			if( G2U._Stage_DB.GetRow(StageCode) == null)
				break;

			StageCount++;
		}

		return StageCount-1;
	}
}
