/*
 * Handles one ChainAttack strike. Awake finds the Hit and disables it, CharSkill passes the owner
 * and damage multiplier through to it, and Start tilts and stretches the effect. Start then waits
 * _OnHitDuration, shakes the camera and enables the Hit for 0.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharSkillElement : MonoBehaviour {
	Hit _Hit;
	public float _OnHitDuration;
	Transform _Effect;

	void Awake() {
		_Hit = GetComponentInChildren<Hit>();
		_Hit._gameObject.SetActive(false);
		_Effect = transform.FindChild("Effect");
	}
	
	IEnumerator Start() {
		_Effect.localEulerAngles = new Vector3 (-45f, 0, 0);
		_Effect.localScale = new Vector3 (1f, 1f, 1.5f);

		yield return new WaitForSeconds(_OnHitDuration);
		_Hit._gameObject.SetActive(true);
		ShakeCamera._myShakeCam.StartShake(3);
		yield return new WaitForSeconds(0.1f);
		_Hit._gameObject.SetActive(false);
	}
	
	public void SetMyUnit(Unit MyUnit) {
		_Hit.SetMyUnit(MyUnit);
	}
	
	public void SetMultyDamage(float Multy) {
		_Hit.SetMultyDamage(Multy);
	}
}
