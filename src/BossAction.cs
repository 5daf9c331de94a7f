/*
 * Plays a boss's scripted action list once, in order, as a coroutine started in Start, then
 * deactivates its own GameObject. Each entry does one of these: moves the unit toward the player
 * or to a random map point through iTween (optionally with a jump), pauses movement and attacks
 * (groggy or wait), enables safe mode, or launches a skill on the unit. After most entries it
 * waits Duration plus FinishDelay. Wait and StartGroggy save _Go and _AtkStop and restore them
 * afterward. Jump and BodyColliderAni both drive _Collider, so Jump stops the animation before
 * raising the collider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossAction : MyClass{
	public MyBossActionList[] _BossActionList;
	Transform _BodyObj;
	Transform _CustomObj;
	Transform _Collider;
	Transform _BodyCollider;
	Unit _MyUnit;
	List<Transform> _PositionList;
	void Start(){
		_MyUnit = GetComponentInParent<Unit>();
		_BodyObj = _MyUnit._transform.FindChild("Body/Char");
		_CustomObj = _MyUnit._transform.FindChild("Custom/Obj");
		_Collider = _MyUnit._Collider;
		_BodyCollider = _Collider.GetComponentInChildren<BodyCollider>().transform;
		// Random Goto targets come from the map's MonsterMaker positions, and an empty list would
		// leave Random.Range with nothing to pick.
		_PositionList = MainSceneMgr.Singleton._Map.GetComponentInChildren<MonsterMaker>()._PositionList;
		StartCoroutine("StartAction");
	}

	IEnumerator StartAction(){

		int _Count = _BossActionList.Length;
		for(int i = 0; i < _Count; ++i){
			BossActionType _Type = _BossActionList[i]._ActionType;

			//플레이어에게 이동
			if(_Type == BossActionType.GotoPlayer){
				if(_MyUnit._Target != null){
					MyActionData _AD;
					_AD._Height = 0f;
					// Moves to the target's position shifted by the body collider's local offset.
					// MoveToPosition uses only x and z.
					_AD._Position = _MyUnit._Target._transform.position - _BodyCollider.localPosition;
					_AD._Time = _BossActionList[i]._Duration;
					MoveToPosition(_AD);

					//점프.
					if(_BossActionList[i]._Jump){
						MyActionData _Jump;
						_Jump._Height = 5;
						_Jump._Position = Vector3.zero;
						_Jump._Time = _BossActionList[i]._Duration;
						StopCoroutine("Jump");
						// The jump is awaited while the horizontal tween runs for the same
						// duration, so the arc and the move play together.
						yield return StartCoroutine("Jump", _Jump);
					}
				}
			}
			//Map에 지정된 자리로 이동
			else if(_Type == BossActionType.Goto){
				if(_MyUnit._Target != null){
					MyActionData _AD;
					_AD._Height = 0f;
					_AD._Position = _PositionList[Random.Range(0, _PositionList.Count)].position;
					_AD._Time = _BossActionList[i]._Duration;
					MoveToPosition(_AD);
				
					//점프.
					if(_BossActionList[i]._Jump){
						MyActionData _Jump;
						_Jump._Height = 5;
						_Jump._Position = Vector3.zero;
						_Jump._Time = _BossActionList[i]._Duration;
						StopCoroutine("Jump");
						yield return StartCoroutine("Jump", _Jump);
					}
				}
			}
			//그로기 0.1초 기달 후 그로기
			else if(_Type == BossActionType.Groggy){
				yield return new WaitForSeconds(0.1f);
				// After the groggy coroutine finishes, the wait at the end of the loop adds
				// Duration plus FinishDelay on top. A 2-second entry pauses about 0.1 + 2 + 2
				// seconds plus the delay.
				yield return StartCoroutine("StartGroggy", _BossActionList[i]._Duration);
			}
			//기다림
			else if(_Type == BossActionType.Wait){
				yield return new WaitForSeconds(0.1f);
				yield return StartCoroutine("Wait", _BossActionList[i]._Duration);
			}
			//보호모드
			else if(_Type == BossActionType.SafeMode){
				yield return new WaitForSeconds(0.1f);
				((Monster)_MyUnit).StartSafeMode(_BossActionList[i]._Duration);
				// Duration is zeroed after use, so a second run of this list would pass zero.
				_BossActionList[i]._Duration = 0;
				// Skips the end-of-loop wait, so the next entry starts 0.1 seconds later.
				continue;
			}
			//보스스킬 0.1초 기달 후 스킬 스타트
			else{
				if(_MyUnit._Target != null){
					MyAudioMgr.instance.PlaySound("MobSkill_01");
					MyBossSkillData _Data;
					_Data._SkillCode = _BossActionList[i]._SkillCode;
					_Data._MultyDamage = _BossActionList[i]._MultyDamage;
					// Runs on the unit and is not awaited. Duration is then cleared, so only
					// FinishDelay is waited.
					_MyUnit.StartCoroutine("StartBossSkill", _Data);
					_BossActionList[i]._Duration = 0;
				}
			}

			// Entries skipped because there is no target still wait their full Duration plus
			// FinishDelay.
			yield return new WaitForSeconds(_BossActionList[i]._Duration + _BossActionList[i]._FinishDelay);
		}

		gameObject.SetActive(false);
	}
	
	IEnumerator Wait(float WaitTime){
		
		// The previous flags are saved so that a pause restores them rather than forcing them on.
		bool _SaveGOValue = _MyUnit._Go;
		bool _SaveAtkStop =((Monster)_MyUnit)._AtkStop;
		_MyUnit._Go = false;
		((Monster)_MyUnit)._AtkStop = true;
		
		yield return new WaitForSeconds(WaitTime);
		_MyUnit._Go = _SaveGOValue;
		((Monster)_MyUnit)._AtkStop = _SaveAtkStop;
	}

	IEnumerator StartGroggy(float GroggyTime){
		
		bool _SaveGOValue = _MyUnit._Go;
		bool _SaveAtkStop =((Monster)_MyUnit)._AtkStop;
		_MyUnit._Go = false;
		((Monster)_MyUnit)._AtkStop = true;
		// The effect is reparented to the unit root so it follows the boss, and it is despawned
		// when the groggy time ends.
		Transform _GroggyEffect = _MyUnit.ShowBodyEffectWithGameObject("Effect/MainScene/Groggy_01", true);
		_GroggyEffect.parent = _MyUnit._transform;
		yield return new WaitForSeconds(GroggyTime);
		_MyUnit._Go = _SaveGOValue;
		((Monster)_MyUnit)._AtkStop = _SaveAtkStop;
		_MyUnit.DespwanTransform(_GroggyEffect);
	}

	void MoveToPosition(MyActionData ActionData){
		Hashtable _AnimArgs = new Hashtable();
		_AnimArgs.Add("x", ActionData._Position.x);
		_AnimArgs.Add("z", ActionData._Position.z);
		_AnimArgs.Add("easeType", iTween.EaseType.easeOutQuad);
		_AnimArgs.Add("time", ActionData._Time);
		// Only x and z are given, so iTween leaves the height alone.
		iTween.MoveTo(_MyUnit._gameObject, _AnimArgs);
	}

	
	IEnumerator Jump(MyActionData ActionData){


		((Monster)_MyUnit)._AtkStop = true;
		StopCoroutine("BodyColliderAni");
		// The collider scale is reset and the collider lifted to y=10 for the whole jump, then
		// lowered at the end.
		_Collider.localScale = Vector3.one;
		_Collider.localPosition = new Vector3(0, 10, 0);
		_BodyObj.localPosition = new Vector3(0, 10, 0);
		if(_CustomObj != null)
			_CustomObj.localPosition = new Vector3(0, 10, 0);
		
		Hashtable _Up = new Hashtable();
		_Up.Add("z", ActionData._Height);
		_Up.Add("easeType", iTween.EaseType.easeOutCubic);
		_Up.Add("time", ActionData._Time/2);
		// Goes up by Height over half the time, then down by the same amount. With Height 5 and
		// Time 2, that is 5 units up in 1 second and 5 down in 1 second.
		iTween.MoveBy(_BodyObj.gameObject, _Up);
		if(_CustomObj != null)
			iTween.MoveBy(_CustomObj.gameObject, _Up);

		_MyUnit.ShowBodyEffectWithGameObject("Effect/MainScene/BossJumpEffect_01", false);
		yield return new WaitForSeconds(ActionData._Time/2);
		Hashtable _Down = new Hashtable();
		_Down.Add("z", -ActionData._Height);
		_Down.Add("easeType", iTween.EaseType.easeInCubic);
		_Down.Add("time", ActionData._Time/2);
		iTween.MoveBy(_BodyObj.gameObject, _Down);
		if(_CustomObj != null)
			iTween.MoveBy(_CustomObj.gameObject, _Down);

		yield return new WaitForSeconds(ActionData._Time/2);
		StartCoroutine("BodyColliderAni");
		_BodyObj.localPosition = Vector3.zero;
		if(_CustomObj != null)
			_CustomObj.localPosition = Vector3.zero;
		
		_MyUnit.ShowBodyEffectWithGameObject("Effect/MainScene/BossJumpEffect_02", false);
		// The landing shakes the camera and allows attacks again.
		ShakeCamera._myShakeCam.StartShake(3f);

		((Monster)_MyUnit)._AtkStop = false;

		_Collider.localPosition = new Vector3(0, 0, 0);
	}

	IEnumerator BodyColliderAni(){
		float _Scale =0.02f;
		// The scale goes 0.02, 0.12, ... 0.92 over ten steps. 1.02 then ends the loop, and the
		// scale snaps to exactly 1.
		while(_Scale <= 1f){
			_Collider.localScale = Vector3.one*_Scale;
			_Scale += 0.1f;
			yield return new WaitForSeconds(0.01f);
		}
		_Collider.localScale = Vector3.one;
	}
}
