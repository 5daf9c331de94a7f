/*
 * Shows the result of a level-up when the UI starts and grants its rewards. ShowLevelUI writes the
 * before and after levels, shows any passive gained at the new level, and adds coin and cash read
 * from the previous level's character DB row, doubled while event code "package_8" is active.
 * ShowAddStat compares HP and passive stats between the previous-level and current-level rows and
 * adds one grid slot for each stat that rose. Both methods assume the current character data
 * already holds the new level and derive the previous level by subtracting one. Because Start runs
 * once per instance, each spawned LevelUpUI grants the rewards once.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class LevelUpUI : MonoBehaviour {
    
    /// <summary>
    /// Needs children "Before", "After", "Coin", "Cash" and "PassiveInfo"; each is looked up by
    /// name and used without a null check.
    /// </summary>
    public GameObject _LevelUpInfo;
    /// <summary>
    /// Receives one AddStat_Slot per increased stat; existing children are not cleared.
    /// </summary>
    public GameObject _AddStatGrid;

	// Use this for initialization
	void Start () {

		// Level labels, passive info and reward grants come first, then the stat increases.
		ShowLevelUI ();
		ShowAddStat ();

	}

	/// <summary>
	/// Destroys the whole GameObject this component is on, not just the component.
	/// </summary>
	public void DestroyUI () {
		Destroy(this.gameObject);
	}

	void ShowLevelUI () {

        int CurrentLevel = (int)MyUtil.GetCurrentCharData()._Level;

		ShowGetPassiveInfo ();

	
		// With the character at level 5 the labels read "Lv.4" and "Lv.5".
		_LevelUpInfo.transform.FindChild ("Before").GetComponent<UILabel> ().text = "Lv." + (CurrentLevel - 1).ToString ();
		_LevelUpInfo.transform.FindChild ("After").GetComponent<UILabel> ().text = "Lv." + CurrentLevel.ToString ();


		string DBLevelUpCode = MyUtil.GetCurrentCharDBCode ();
		// The previous-level code keeps the first two '_' parts of the current code and appends
		// "Lv" plus the previous level: "X_Y_…" at level 5 becomes "X_Y_Lv4". Anything after the
		// second underscore is dropped, and the code needs at least two parts.
		DBLevelUpCode = DBLevelUpCode.Split ('_') [0] + "_" + DBLevelUpCode.Split ('_') [1] + "_" + "Lv" + (CurrentLevel - 1).ToString();

		// Rewards come from the previous level's row, i.e. the row the character just left.
		ObscuredInt Coin = G2U._Char_DB.GetRow(DBLevelUpCode)._LevelUpReward_Coin;
		// The event check runs separately for coin and for cash, so both are doubled when it is
		// active.
		if (MyUtil.CheckEventCode ("package_8")) {
			Coin *= 2;
		}
		_LevelUpInfo.transform.FindChild("Coin").GetComponent<UILabel>().text = Coin.ToString("n0");
		// The amount shown on the label and the amount granted are the same value, taken after any
		// doubling.
		UserMgr.Singleton.AddCoin (Coin);


		ObscuredInt Cash = G2U._Char_DB.GetRow(DBLevelUpCode)._LevelUpReward_Cash;
		if (MyUtil.CheckEventCode ("package_8")) {
			Cash *= 2;
		}
		_LevelUpInfo.transform.FindChild("Cash").GetComponent<UILabel>().text = Cash.ToString("n0");
		UserMgr.Singleton.AddCash (Cash);
	}

	/// <summary>
	/// The gained passive is read from the current level's row; an empty _GetPassive_Type means
	/// nothing was gained, so nothing is shown and no alert appears.
	/// </summary>
	void ShowGetPassiveInfo () {

		string Code = MyUtil.GetCurrentCharDBCode ();
		Google2u.Char_DbRow Row = G2U._Char_DB.GetRow (Code);
		if (Row._GetPassive_Type.Equals (string.Empty) == false) {
			Transform Info = _LevelUpInfo.transform.FindChild ("PassiveInfo");
			// Clearing PassiveInfo first leaves exactly one PassiveInfoSlot under it.
			NGUITools.DestroyChildren (Info);
			GameObject PassiveInfo = SimpleScript.MakeObjectWithParent ("UI/Lobby/Shop/PassiveInfoSlot", Info.gameObject);
			PassiveInfo.GetComponent<PassiveInfo> ().SetPassiveType (Row._GetPassive_Type);
			PassiveInfo.GetComponent<PassiveInfo> ().SetValue (Row._GetPassive_Value);
			MyUtil.ShowAlertWithLocalizeKey (AlertType.AutoHide, "GetPassiveSkill");
		}
	}


	void ShowAddStat () {
		string CurrentDBCode;
		CurrentDBCode = MyUtil.GetCurrentCharDBCode ();

		int CurrentLevel = (int)MyUtil.GetCurrentCharData()._Level;

		string DBLevelUpCode;
		DBLevelUpCode = MyUtil.GetCurrentCharDBCode ();
		DBLevelUpCode = DBLevelUpCode.Split ('_') [0] + "_" + DBLevelUpCode.Split ('_') [1] + "_" + "Lv" + (CurrentLevel - 1).ToString();

		// Both passives come from DB rows, so Diff is the per-level gain from Passive's
		// subtraction operator; only positive fields get a slot, and unchanged or lower stats are
		// left out.
		Passive DBLevelUpPassive = MyUtil.GetCharPassiveDB (DBLevelUpCode);
		Passive CurrentDBPassive = MyUtil.GetCharPassiveDB (CurrentDBCode);
		Passive Diff = CurrentDBPassive - DBLevelUpPassive;

		// Passive final values are taken from the live character data, while the final HP comes
		// from the current DB row.
		CharData Data = MyUtil.GetCurrentCharData ();

		//HP
		int FinalHP = G2U._Char_DB.GetRow (CurrentDBCode)._MaxHP;	
		int BeforeHP = G2U._Char_DB.GetRow (DBLevelUpCode)._MaxHP;	
		if(FinalHP - BeforeHP > 0)	{
			GameObject HP = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot" , _AddStatGrid);
			HP.transform.FindChild("Value").GetComponent<UILabel>().text = (FinalHP - BeforeHP).ToString("n0");
			HP.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName( PassiveType.HP);
			HP.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = FinalHP.ToString("n0");
		}

		// Every stat block below follows the same pattern: the gain in "Value", the localized stat
		// name in "Name", and the character's current value in "Value/FinalValue".
		if(Diff._Penetration > 0) {
			GameObject Penetration = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot", _AddStatGrid);
			Penetration.transform.FindChild("Value").GetComponent<UILabel>().text = Diff._Penetration.ToString("n0");
			Penetration.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName(PassiveType.Penetration);
			Penetration.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = Data._PassiveData._Penetration.ToString("n0");
		}
		if(Diff._IncSkillLv > 0) {
			GameObject IncSkillLv = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot", _AddStatGrid);
			IncSkillLv.transform.FindChild("Value").GetComponent<UILabel>().text = Diff._IncSkillLv.ToString("n0");
			IncSkillLv.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName(PassiveType.IncSkillLv);
			IncSkillLv.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = Data._PassiveData._IncSkillLv.ToString("n0");
		}
		if(Diff._IncMoveSpeed > 0) {
			GameObject IncMoveSpeed = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot", _AddStatGrid);
			IncMoveSpeed.transform.FindChild("Value").GetComponent<UILabel>().text = Diff._IncMoveSpeed.ToString("n0");
			IncMoveSpeed.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName(PassiveType.IncMoveSpeed);
			IncMoveSpeed.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = Data._PassiveData._IncMoveSpeed.ToString("n0");
		}
		if(Diff._Miss > 0) {
			GameObject Miss = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot", _AddStatGrid);
			Miss.transform.FindChild("Value").GetComponent<UILabel>().text = Diff._Miss.ToString("n0");
			Miss.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName(PassiveType.Miss);
			Miss.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = Data._PassiveData._Miss.ToString("n0");
		}
		if(Diff._IncDEF > 0) {
			GameObject IncDEF = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot", _AddStatGrid);
			IncDEF.transform.FindChild("Value").GetComponent<UILabel>().text = Diff._IncDEF.ToString("n0");
			IncDEF.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName(PassiveType.IncDEF);
			IncDEF.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = Data._PassiveData._IncDEF.ToString("n0");
		}
		if(Diff._IncCRIDamage > 0) {
			GameObject IncCRIDamage = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot", _AddStatGrid);
			IncCRIDamage.transform.FindChild("Value").GetComponent<UILabel>().text = Diff._IncCRIDamage.ToString("n0");
			IncCRIDamage.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName(PassiveType.IncCRIDamage);
			IncCRIDamage.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = Data._PassiveData._IncCRIDamage.ToString("n0");
		}

		if(Diff._IncCoin > 0) {
			GameObject IncCoin = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot", _AddStatGrid);
			IncCoin.transform.FindChild("Value").GetComponent<UILabel>().text = Diff._IncCoin.ToString("n0");
			IncCoin.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName(PassiveType.IncCoin);
			IncCoin.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = Data._PassiveData._IncCoin.ToString("n0");
		}
		if(Diff._ATKSpeed > 0) {
			GameObject ATKSpeed = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot", _AddStatGrid);
			ATKSpeed.transform.FindChild("Value").GetComponent<UILabel>().text = Diff._ATKSpeed.ToString("n0");
			ATKSpeed.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName(PassiveType.ATKSpeed);
			ATKSpeed.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = Data._PassiveData._ATKSpeed.ToString("n0");
		}
		if(Diff._IncATK > 0) {
			GameObject IncATK = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot", _AddStatGrid);
			IncATK.transform.FindChild("Value").GetComponent<UILabel>().text = Diff._IncATK.ToString("n0");
			IncATK.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName(PassiveType.IncATK);
			IncATK.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = Data._PassiveData._IncATK.ToString("n0");
		}
		if(Diff._DoubleDamage > 0) {
			GameObject DoubleDamage = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot", _AddStatGrid);
			DoubleDamage.transform.FindChild("Value").GetComponent<UILabel>().text = Diff._DoubleDamage.ToString("n0");
			DoubleDamage.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName(PassiveType.DoubleDamage);
			DoubleDamage.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = Data._PassiveData._DoubleDamage.ToString("n0");
		}
		if(Diff._DecBulletDamage > 0) {
			GameObject DecBulletDamage = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot", _AddStatGrid);
			DecBulletDamage.transform.FindChild("Value").GetComponent<UILabel>().text = Diff._DecBulletDamage.ToString("n0");
			DecBulletDamage.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName(PassiveType.DecBulletDamage);
			DecBulletDamage.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = Data._PassiveData._DecBulletDamage.ToString("n0");
		}
		if(Diff._BossAddDamage > 0) {
			GameObject BossAddDamage = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot" , _AddStatGrid);
			BossAddDamage.transform.FindChild("Value").GetComponent<UILabel>().text = Diff._BossAddDamage.ToString("n0");
			BossAddDamage.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName(PassiveType.BossAddDamage);
			BossAddDamage.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = Data._PassiveData._BossAddDamage.ToString("n0");
		}
		if(Diff._CRI > 0) {
			GameObject CRI = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot", _AddStatGrid);
			CRI.transform.FindChild("Value").GetComponent<UILabel>().text = Diff._CRI.ToString("n0");
			CRI.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName(PassiveType.CRI);
			CRI.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = Data._PassiveData._CRI.ToString("n0");
		}
		if(Diff._DEF > 0) {
			GameObject DEF = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot", _AddStatGrid);
			DEF.transform.FindChild("Value").GetComponent<UILabel>().text = Diff._DEF.ToString("n0");
			DEF.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName(PassiveType.DEF);
			DEF.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = Data._PassiveData._DEF.ToString("n0");
		} 
		if(Diff._ATK > 0) {
			GameObject ATK = SimpleScript.MakeObjectWithParent("UI/Lobby/AddStat_Slot", _AddStatGrid);
			ATK.transform.FindChild("Value").GetComponent<UILabel>().text = Diff._ATK.ToString("n0");
			ATK.transform.FindChild("Name").GetComponent<UILabel>().text = MyUtil.GetPassiveName(PassiveType.ATK);
			ATK.transform.FindChild("Value/FinalValue").GetComponent<UILabel>().text = Data._PassiveData._ATK.ToString("n0");
		}

		// Called once after every slot exists, so the grid lays out all new slots together.
		_AddStatGrid.GetComponent<UIGrid> ().Reposition ();
	}
}
