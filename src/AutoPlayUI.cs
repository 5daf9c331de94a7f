/*
 * Shows the result screen after an auto-played stage and applies its rewards. SetStageCode is the
 * entry point: it removes one fixed item, grants stage experience, fills the experience and BP
 * panels, refreshes the stage list and saves. Coins and level-up rewards come from coroutines that
 * wait one second first, so their labels fill in after the rest of the screen. BP is kept as the
 * inventory item "Item_000020", which ShowGetBP adds to and ShowCurrentMakeItemInfo reads back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class AutoPlayUI : MonoBehaviour {

	/// <summary>
	/// Set by SetStageCode and read by every display method and coroutine here, so SetStageCode
	/// must run before them.
	/// </summary>
	StageData _StageData;

	public GameObject _LevelUpObj;

	public UILabel _LevelLabel;
	public UILabel _RewardExpLabel;
	public UILabel _ExpPercentLabel;
	public UIProgressBar _ExpProgressBar;

	public GameObject _RewardUI;
	public UILabel _GetBPLabel;
	public UIProgressBar _BPProgressBar;
	public UILabel _BPProgressValue;
	public UILabel _CurrentBP;
	public GameObject _MakeItemInfo;
	public UILabel _GetCoinLabel;

	public GameObject _MaxBPEffect;

	// Use this for initialization
	void Start () 
	{
		// 카메라 흔들리게 하고
		UICamera.mainCamera.GetComponent< ShakeCamera>().StartShakeWithTime( 0.1f, 1f);
	}

	public void SetStageCode( string StageCode)
	{
		UserMgr.Singleton.RemoveItem( "Item_000510");

		_StageData = MyUtil.GetNewStageData( StageCode);
		// AddExp returns true when the gain causes a level up; only then is the level-up panel
		// shown and the reward coroutine started.
		if( UserMgr.Singleton.AddExp( _StageData._RewardExp))
		{
			_LevelUpObj.SetActive( true);
			StartCoroutine( "GetReward");
		}

		ShowCharInfo();
		StartCoroutine( "GetCoin");
		// ShowGetBP must run before ShowCurrentMakeItemInfo so the progress bar counts the BP just
		// granted.
		ShowGetBP();
		ShowCurrentMakeItemInfo();

		ReloadStageList();
		CheckMakeItem.Singleton.CheckMakeItemAlert();
		UserMgr.Singleton.SaveUserData();
	}

	IEnumerator GetCoin()
	{
		yield return new WaitForSeconds( 1f);

		int _GetCoin = 0;

		// Sums the reward coins of every monster in both waves of each stage code listed in the
		// stage data.
		int _StageCount = _StageData._StageCodeList.Count;
		for( int i = 0; i < _StageCount; i++)
		{
			string StageCode = _StageData._StageCodeList[i];

			List< string> _Wave1 = G2U._Stage_DB.GetRow( StageCode)._Wave1_Mob_List; 
			List< string> _Wave2 = G2U._Stage_DB.GetRow( StageCode)._Wave2_Mob_List; 

			for( int j = 0; j < _Wave1.Count; j++)
			{
				// Only the text before the first '@' is used as the monster key; an entry without
				// '@' is used whole.
				_GetCoin += G2U._Monster_DB.GetRow( _Wave1[j].Split( '@')[0])._Reward_Coin;
			}
			for( int j = 0; j < _Wave2.Count; j++)
			{
				_GetCoin += G2U._Monster_DB.GetRow( _Wave2[j].Split( '@')[0])._Reward_Coin;
			}
		}

		// Pays a random 50–100% of the sum, and the cast truncates, so 200 coins at a factor of
		// 0.73 gives 146.
		_GetCoin = (int)(_GetCoin * UnityEngine.Random.Range( 0.5f, 1.0f));

		_GetCoinLabel.text = _GetCoin.ToString( "n0");
		UserMgr.Singleton.AddCoin( _GetCoin);
	}

	void ShowCharInfo()
	{
		CharData _CurrentCharData = MyUtil.GetCurrentCharData();

		_LevelLabel.text = "LV." + _CurrentCharData._Level;
		_RewardExpLabel.text = _StageData._RewardExp.ToString( "n0");

		float _MaxExp = MyUtil.GetCurrentMaxExp();
		// The int experience is divided by the float maximum, giving a fraction: 250 of 1000 gives
		// 0.25.
		_ExpProgressBar.value = (int)_CurrentCharData._Exp / _MaxExp;
		// Truncates to a whole percent before formatting, so a value of 0.256 shows as "25.0%".
		_ExpPercentLabel.text = (Math.Truncate( _ExpProgressBar.value * 100)).ToString( "0.0") + "%";
	}

	IEnumerator GetReward()
	{
		yield return new WaitForSeconds( 1f);
		_RewardUI.SetActive( true);

		// 레벨업 보상을 확인하여 추가된 레벨에 대한 보상을 준다.
		string _CharDBCode = MyUtil.GetCurrentCharDBCode();
		int _CurrentLv = MyUtil.GetCurrentCharData()._Level;
		// Rebuilds the DB key from the first two '_' parts plus "_Lv" and the previous level. A
		// key "X_Y_Z" at level 4 gives "X_Y_Lv3", so only the reward of the level just left is
		// paid.
		_CharDBCode = _CharDBCode.Split( '_')[0] + "_" + _CharDBCode.Split( '_')[1] + "_Lv" + (_CurrentLv - 1).ToString();

		int _Reward_Coin = G2U._Char_DB.GetRow( _CharDBCode)._LevelUpReward_Coin;
		// A zero reward hides its label instead of showing 0; AddCoin still runs with the value.
		if( _Reward_Coin != 0)
		{
			_RewardUI.transform.FindChild( "Widget/Coin").GetComponent< UILabel>().text = _Reward_Coin.ToString("n0");
		}
		else
		{
			_RewardUI.transform.FindChild( "Widget/Coin").gameObject.SetActive( false);
		}
		UserMgr.Singleton.AddCoin( _Reward_Coin);

		int _Reward_Cash = G2U._Char_DB.GetRow( _CharDBCode)._LevelUpReward_Cash;
		if( _Reward_Cash != 0)
		{
			_RewardUI.transform.FindChild( "Widget/Cash").GetComponent< UILabel>().text = _Reward_Cash.ToString("n0");
		}
		else
		{
			_RewardUI.transform.FindChild( "Widget/Cash").gameObject.SetActive( false);
		}
		UserMgr.Singleton.AddCash( _Reward_Cash);
	}

	void ReloadStageList()
	{
		StageListUI _StageListUI = MyUtil.GetMainUI().GetComponentInChildren< StageListUI>();
		if( _StageListUI != null)
		{
			_StageListUI.ReloadStageLevel();
			_StageListUI.ReloadAutoPlayKey();
		}
	}

	void ShowGetBP()
	{
		int _BP = (int)_StageData._Reward_BP;
		UserMgr.Singleton.AddItemToInventory( "Item_000020", _BP);

		_GetBPLabel.text = _BP.ToString("n0");
	}

	void ShowCurrentMakeItemInfo()
	{
		int _BP = MyUtil.GetItemCountFromInventory( "Item_000020");
		int _MaxBP = (int)UserMgr.Singleton._MakeItemData._MaxBP;

		_BPProgressBar.value = (float)_BP / (float)_MaxBP;
		_BPProgressValue.text = string.Format( "{0}%", ( _BPProgressBar.value * 100f).ToString( "n0"));
		_CurrentBP.text = string.Format( "({0} / {1})", _BP.ToString("n0"), _MaxBP.ToString("n0"));
	
		// 꽉찼다면 이펙트 효과!
		if( _BPProgressBar.value >= 1f)
		{
			_MaxBPEffect.SetActive( true);
		}
	}
}
