/*
 * Runs a boss's attack loop by spawning action prefabs. Start first looks up the boss row by the
 * owning Monster's _MobCode and builds one weighted code list for the full-HP phase and one for
 * the half-HP phase. It then starts StartAction, which on each cycle picks a random code for the
 * current HP percentage, instantiates "Skill/BossSkill/<code>" under the unit, and waits the
 * cooldown plus that action's total duration. While _UseAciton is true the loop idles one frame at
 * a time. When the unit dies, every action it spawned is deactivated and the loop ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Google2u;

public class BossActionMgr : MonoBehaviour {
	public bool _UseAciton;
	Unit _MyUnit;
	Boss_DbRow _BossDB;
	float _ActionCoolTime;
	List<GameObject> _ActionList = new List<GameObject> ();

	List<string> _Action100List;
	List<string> _Action50List;

	void Awake() {
		// Awake resolves the owning Unit so that Start can cast it to Monster for the DB lookup.
		_MyUnit = GetComponentInParent<Unit> ();
	}

	void Start() {
		SetBossDB ();
		SetAllActionCodeList ();

		StartCoroutine ("StartAction");
	}

	void SetBossDB() {
		_BossDB = G2U._Boss_DB.GetRow (((Monster)_MyUnit)._MobCode);
	}

	IEnumerator StartAction() {
		while (true) {
			if (_MyUnit._IsDie) {
				for (int i = 0; i < _ActionList.Count; i++) {
					_ActionList[i].SetActive(false);
				}
				yield break;
			}
			if (_UseAciton) {
				yield return null;
				continue;
			}

			// HP is truncated to an integer percentage. For example, 450 of 1000 max HP gives 45,
			// which selects the half-HP list.
			int _HPPercent = (int)((float)(int)_MyUnit._CharData._HP / (float)MyUtil.GetMaxHP(_MyUnit._CharData) * 100f);

			List<string> _ActionCodeList = GetActionCodeList(_HPPercent);
			string _ActionCode = _ActionCodeList [Random.Range (0, _ActionCodeList.Count)];

			Transform _ActionObj = SimpleScript.MakeObjectWithParent ("Skill/BossSkill/" + _ActionCode).transform;

			// Spawned actions are tracked so that they can all be deactivated when the boss dies.
			_ActionList.Add (_ActionObj.gameObject);

			_ActionObj.parent = _MyUnit._transform;

			float _ActionDuration = GetActionDuration(_ActionObj.GetComponent<BossAction>());

			float _CoolTime = SimpleScript.RangeConvertToValue(_BossDB._Action_Cool_Time);

			// The next pick waits for the cooldown plus the action's length. For example, a
			// cooldown of 3 and a duration of 4.5 gives 7.5 seconds.
			yield return new WaitForSeconds( _CoolTime + _ActionDuration );
		}
	}

	/// <summary>
	/// Adds _FinishDelay and _Duration for every entry except SafeMode ones. For example, entries
	/// (1 + 0.5) and a SafeMode (2 + 0) total 1.5.
	/// </summary>
	float GetActionDuration(BossAction BossSkill) {
		float _Duration = 0;
		for (int i = 0, _Count = BossSkill._BossActionList.Length; i < _Count; i++) {
			if (BossSkill._BossActionList[i]._ActionType == BossActionType.SafeMode) {
				continue;
			}
			_Duration = _Duration + BossSkill._BossActionList[i]._FinishDelay;
			_Duration = _Duration + BossSkill._BossActionList[i]._Duration;
		}

		return _Duration;
	}

	List<string> GetActionCodeList(int HPPercent) {
		List<string> _CodeList = null;
		if (HPPercent <= 100) {
			_CodeList = _Action100List;
		}

		// This check runs after the 100 check, so at 50% or below the half-HP list replaces the
		// full-HP one. A percentage above 100 matches neither branch and returns null.
		if (HPPercent <= 50) {
			_CodeList = _Action50List;
		}

		return _CodeList;
	}

	void SetAllActionCodeList() {
		// A non-empty custom list is used unshuffled, as the same list, for both phases.
		if (CustomData._BossActionList.Count != 0) {
			_Action100List = CustomData._BossActionList;
			_Action50List = CustomData._BossActionList;
		}
		else {
			_Action100List = GetActionCodeList (_BossDB._HP_100_Action, _BossDB._HP_100_Probability);
			SimpleScript.ShuffleList (_Action100List);
			
			_Action50List = GetActionCodeList (_BossDB._HP_50_Action, _BossDB._HP_50_Probability);
			SimpleScript.ShuffleList (_Action50List);
		}
	}

	/// <summary>
	/// Expands weights into repeated entries. For example, actions [A, B] with weights [2, 3] give
	/// A, A, B, B, B, so B is picked 3 times in 5. A weight of 0 adds nothing, and ActionList needs
	/// at least as many entries as ProbabilityList.
	/// </summary>
	List<string> GetActionCodeList(List<string> ActionList, List<int> ProbabilityList) {
		List<string> _ActionCodeList = new List<string>();
		
		for (int i = 0; i < ProbabilityList.Count; i++) {
			for (int p = 0; p < ProbabilityList[i]; p++) {
				_ActionCodeList.Add(ActionList[i]);
			}
		}
		
		return _ActionCodeList;
	}
}
