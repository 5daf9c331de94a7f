/*
 * Plays a player character's active skill as a coroutine named after _SkillType, started once the
 * owning Unit is found. ChainAttack, AtkSpeedUp and OneShot each set the Player's _SkillOn and
 * _AtkStop, play ShowStartEffect, do their work, then clear the flags and deactivate this object.
 * ShowStartEffect is a short slow-motion intro with a colour flash and reduced move speed. Move
 * speed and ATK are saved to fields while changed, so that CheckDie, polled in FixedUpdate, can
 * restore them and the time scale if the unit dies mid-skill. League stages use a divisor of 5
 * instead of 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CharSkill : MyClass {
	public CharSkillType _SkillType;
	public Color CharColor;
	
	Unit _MyUnit;
	Transform _MyBody; 
	Transform _Collider;
	Hit _Hit;
	GameObject _StartEffect;
	GameObject _EndEffect;

	Transform _Skill;
	
	int _IncSkillLv;
	
	bool _MoveSpeedChanged;
	float _SavedMoveSpeed;
	bool _ATKChanged;
	int _SavedATK;
	
	float _CurrentTimeScale;
	float _ChangeTimeScale;

	/// <summary>
	/// Slow-motion factor: timeScale is divided by this during intros, so 1 becomes 0.01, or 0.2 in
	/// League.
	/// </summary>
	float _SlowDivisor = 100f;

	void Awake() {
		// SetTimeScale changes Time.timeScale only while the game speed still equals this value
		// captured in Awake.
		_CurrentTimeScale = Time.timeScale;
		_StartEffect = _transform.FindChild("StartEffect").gameObject;
		_EndEffect = _transform.FindChild("EndEffect").gameObject;
		
		_Collider = _transform.FindChild("Collider");
		_Skill = _transform.FindChild("Skill");
	}

	void Start() {
		if (MainSceneMgr._StageData._StageMode == StageMode.League) {
			_SlowDivisor = 5f;
		}
		SetUnit();
		// The enum value's name must match a coroutine method in this class, or nothing runs.
		StartCoroutine(_SkillType.ToString());
	}
	
	void SetUnit() {
		_MyUnit = GetComponentInParent<Unit>();
		_MyBody = _MyUnit.transform;
		
		_IncSkillLv = _MyUnit._CharData._PassiveData._IncSkillLv;
	}
	
	IEnumerator ChainAttack() {
		((Player)_MyUnit)._SkillOn = true;
		((Player)_MyUnit)._AtkStop = true;
		((Player)_MyUnit)._HitObj.gameObject.SetActive (false);
		((Player)_MyUnit).HideEquipItem ();
		MainSceneMgr.Singleton.SetBGDark();	
		yield return StartCoroutine("ShowStartEffect");
		// About 1/12 of a second.
		yield return new WaitForSeconds (0.083333336f);

		int _MonsterCount = 0;
		List<Vector3> _PosList = new List<Vector3>();
		
		// Targets are snapshotted first: every monster outside League; in League, only players of
		// another type with HP above 0.
		if (MainSceneMgr._StageData._StageMode != StageMode.League) {
			_MonsterCount = MainSceneMgr.Singleton._MonsterList.Count;
			for (int i = 0; i < _MonsterCount; i++) {
				Transform _CurrentTransform = MainSceneMgr.Singleton._MonsterList[i];
				_PosList.Add(_CurrentTransform.position);
			}
		}
		else {
			_MonsterCount = MainSceneMgr.Singleton._PlayerList.Count;
			for (int i = 0; i < _MonsterCount; i++) {
				Player _CurrentPlayer = MainSceneMgr.Singleton._PlayerList[i];
				if ((int)_CurrentPlayer._CharData._HP > 0 && _MyUnit._Type != _CurrentPlayer._Type) {
					Transform _CurrentTransform = MainSceneMgr.Singleton._PlayerList[i]._transform;
					_PosList.Add(_CurrentTransform.position);
				}
			}

		}



		for (int i = 0; i < _PosList.Count; i++) {
			// One strike element is spawned at each saved position, with a random 0.01 to 0.5
			// second gap between spawns.
			GameObject _SkillObj = SimpleScript.MakeObjectWithParent("Skill/CharSkill/Char_Skill_03_1" ,_PosList[i]);
			
			CharSkillElement _Element = _SkillObj.GetComponent<CharSkillElement>();
			_Element.SetMyUnit(_MyUnit);
			_Element.SetMultyDamage(MyUtil.GetSkillValueWithIncSkillLv(CharSkillType.ChainAttack, _IncSkillLv));
			yield return new WaitForSeconds(Random.Range(0.01f, 0.5f));
		}
		
		((Player)_MyUnit)._AtkStop = false;
		((Player)_MyUnit).UnHideEquipItem ();
		((Player)_MyUnit)._SkillOn = false;
		gameObject.SetActive (false);
		
	}

	IEnumerator AtkSpeedUp() {
		_Collider.gameObject.SetActive(false);
		((Player)_MyUnit)._SkillOn = true;
		MainSceneMgr.Singleton.SetBGDark();
		float _ATKSpeed = ((Player)_MyUnit)._ATKSpeed;	
		int _SaveATK = _MyUnit._CharData._PassiveData._ATK;

		// The collider is enabled briefly because GetComponentInChildren skips inactive objects by
		// default.
		_Collider.gameObject.SetActive(true);
		_Hit = GetComponentInChildren<Hit>();
		_Collider.gameObject.SetActive(false);
		
		((Player)_MyUnit)._AtkStop = true;
		yield return StartCoroutine("ShowStartEffect");
		
		_MyUnit.HideUnit();
		_Collider.gameObject.SetActive(true);
		StartCoroutine("SetATKSpeedHit");
		
		_Skill.gameObject.SetActive(true);
		// ATK is saved to a field before it is lowered so that CheckDie can restore it if the unit
		// dies during the skill.
		_SavedATK = _SaveATK;
		_ATKChanged = true;
		((Player)_MyUnit)._CharData._PassiveData._ATK = (int)(_SaveATK * 0.8f);
		
		yield return new WaitForSeconds (MyUtil.GetSkillValueWithIncSkillLv (CharSkillType.AtkSpeedUp, _IncSkillLv));
		_MyUnit.UnHideUnit();
		
		StopCoroutine("SetATKSpeedHit");
		_Collider.gameObject.SetActive(false);
		_MyUnit.SetCharColor(Color.black);
		
		_Skill.gameObject.SetActive(false);
		
		((Player)_MyUnit)._CharData._PassiveData._ATK = _SaveATK;
		_ATKChanged = false;
		
		yield return StartCoroutine("StartEndEffect");
		((Player)_MyUnit)._SkillOn = false;
		((Player)_MyUnit)._AtkStop = false;
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Toggles the hit object on for 0.1 seconds and off for 0.1 seconds, about five hits per
	/// second, calling ChangeUnitID before each activation. It runs until AtkSpeedUp stops it.
	/// </summary>
	IEnumerator SetATKSpeedHit() {
		GameObject _HitObj = _Hit.gameObject;
		while (true) {
			_HitObj.SetActive(true);
			_MyUnit.ChangeUnitID();
			yield return new WaitForSeconds(0.1f);
			_HitObj.SetActive(false);
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	IEnumerator OneShot() {
		((Player)_MyUnit)._SkillOn = true;
		((Player)_MyUnit)._AtkStop = true;
		((Player)_MyUnit)._HitObj.gameObject.SetActive (false);
		MainSceneMgr.Singleton.SetBGDark();
		_Collider.gameObject.SetActive(true);
		_Hit = GetComponentInChildren<Hit>();
		_Collider.gameObject.SetActive(false);
		
		if (_Hit == null) {
			yield break;
		}
		_Hit.SetMyUnit(_MyUnit);
		_Hit.SetMultyDamage(MyUtil.GetSkillValueWithIncSkillLv (CharSkillType.OneShot, _IncSkillLv));
		((Player)_MyUnit)._AtkStop = true;
		((Player)_MyUnit).HideEquipItem ();
		
		yield return StartCoroutine("ShowStartEffect");
		
		_Skill.gameObject.SetActive(true);
		yield return new WaitForSeconds (0.083333336f);
		
		ShakeCamera._myShakeCam.StartShake(3, _transform.position);
		
		// ChangeUnitID is called just before the collider is enabled, the same order
		// SetATKSpeedHit uses.
		_MyUnit.ChangeUnitID();
		_Collider.gameObject.SetActive(true);		
		
		yield return new WaitForSeconds (0.1f);
		
		// Slows time to 1/_SlowDivisor for a wait that is also divided by _SlowDivisor, so the pause
		// lasts about 0.25 real seconds.
		SetTimeScale(_CurrentTimeScale / _SlowDivisor);
		yield return new WaitForSeconds(0.25f / _SlowDivisor);
		SetTimeScale(MainSceneMgr._GameSpeed);
		
		// After this wait the hit collider is disabled again, so it stays active for 0.1 seconds
		// plus the slow-motion pause plus about 1/6 of a second.
		yield return new WaitForSeconds (0.16666667f);
		_Collider.gameObject.SetActive(false);
		((Player)_MyUnit)._AtkStop = false;
		((Player)_MyUnit).UnHideEquipItem ();
		yield return StartCoroutine("StartEndEffect");
		((Player)_MyUnit)._SkillOn = false;
		((Player)_MyUnit)._AtkStop = false;
		gameObject.SetActive (false);
	}
	
	/// <summary>
	/// For example, if game speed has changed to 2 while the Awake value is 1, calls are ignored
	/// and Time.timeScale is left alone.
	/// </summary>
	void SetTimeScale(float Scale) {
		if (MainSceneMgr._GameSpeed == _CurrentTimeScale) {
			Time.timeScale = Scale;
		}
	}

	IEnumerator StartEndEffect() {
		_EndEffect.SetActive (true);
		yield return new WaitForSeconds (1f);
	}

	IEnumerator ShowStartEffect() {
		_StartEffect.SetActive (true);
		Animator _StartEffectAnimator = _StartEffect.GetComponent<Animator> ();
		// Waiting 0.5 divided by the divisor at the reduced scale lasts about 0.5 real seconds.
		// With 100 that is 0.005 scaled seconds at timeScale 0.01.
		SetTimeScale(_CurrentTimeScale / _SlowDivisor);

		StartCoroutine("SetCharColor");

		if (_StartEffectAnimator != null) {
			_StartEffectAnimator.speed = _StartEffectAnimator.speed * _SlowDivisor;
		}

		float _MoveSpeed = _MyUnit._CharData._PassiveData._MoveSpeed;
		_SavedMoveSpeed = _MoveSpeed;
		_MoveSpeedChanged = true;
		// Move speed is cut to a fifth for the intro, for example 5 to 1, and the original is
		// saved for CheckDie.
		_MyUnit._CharData._PassiveData._MoveSpeed = _MoveSpeed / 5f;

		// Animator speed is multiplied by _SlowDivisor so the effect plays at normal pace while time
		// is slowed.
		yield return new WaitForSeconds (0.5f / _SlowDivisor);


		if (_StartEffectAnimator != null) {
			_StartEffectAnimator.speed = 1;
		}

		// Ends the colour flash loop, restores game speed and resets the tint to black.
		StopCoroutine("SetCharColor");
		SetTimeScale(MainSceneMgr._GameSpeed);
	
		_MyUnit.SetCharColor(Color.black);

		_MyUnit._CharData._PassiveData._MoveSpeed = _MoveSpeed;
		_MoveSpeedChanged = false;
	}

	IEnumerator SetCharColor() {
		while (true) {
			_MyUnit.SetCharColor(CharColor);
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	void FixedUpdate() {
		SetColliderAngle();
		CheckDie();
	}
	
	/// <summary>
	/// When the unit dies mid-skill, this resets the tint and time scale, restores any saved move
	/// speed or ATK, clears the skill flags and deactivates this object.
	/// </summary>
	void CheckDie() {
		if (_MyUnit == null) {
			return;
		}
		
		if (_MyUnit._IsDie) {
			_MyUnit.SetCharColor(Color.black);
			SetTimeScale(MainSceneMgr._GameSpeed);
			if (_MoveSpeedChanged) {
				_MyUnit._CharData._PassiveData._MoveSpeed = _SavedMoveSpeed;
				_MoveSpeedChanged = false;
			}
			if (_ATKChanged) {
				_MyUnit._CharData._PassiveData._ATK = _SavedATK;
				_ATKChanged = false;
			}
			((Player)_MyUnit)._SkillOn = false;
			((Player)_MyUnit)._AtkStop = false;
			gameObject.SetActive (false);
		}
	}

	void SetColliderAngle() {
		// A body yaw in (0, 180] mirrors the skill on x and turns the collider 180 on z. A yaw of
		// 0 or above 180 uses the unflipped setup. The collider's yaw is set to minus this
		// object's yaw.
		if (_MyBody.eulerAngles.y <= 180 && _MyBody.eulerAngles.y != 0)  {
			_Collider.localEulerAngles = new Vector3(0, -_transform.eulerAngles.y, 180);
			_Skill.localScale = new Vector3(-1, 1, 1);
		}
		else {
			_Collider.localEulerAngles = new Vector3(0, -_transform.eulerAngles.y, 0);
			_Skill.localScale = new Vector3(1, 1, 1);
		}	
	}
}
