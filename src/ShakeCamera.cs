/*
 * Jitters the local position for shakeTime seconds around the pose recorded in Start, then
 * restores it. Requests only set ShakeStart, and Update starts ProcessShake unless one is running,
 * so a request during a shake only changes the power used for the rest of it; DoShake starts a
 * shake directly, without that check.
 */
using UnityEngine;
using System.Collections;

public class ShakeCamera : MonoBehaviour {
	
	public static ShakeCamera _myShakeCam;

	public float shakePower;
	public float shakeTime;

	float saveShakeTime;
	
	Vector3 OriginalPos;
	Vector3 OriginalAngles;
	
	public bool Shaking = false;

	public bool ShakeStart = false;

	void Awake () {
		// Stores the inspector duration so StartShakeWithTime affects one shake; ProcessShake
		// restores it at the end.
		saveShakeTime = shakeTime;
		_myShakeCam = GetComponent<ShakeCamera>();

	}

	void Start () {
		OriginalPos = transform.localPosition;
		OriginalAngles = transform.transform.eulerAngles;
	}

	public void StartShake (float Power) {
		shakePower = Power;
		ShakeStart = true;
	}

	public void StartShakeWithTime (float Power, float Time) {
		shakePower = Power;
		ShakeStart = true;
		shakeTime = Time;
	}

	public void StartShake (float Power, Vector3 Position) {
		Vector3 _ScreenPos = Camera.main.WorldToViewportPoint(Position);

		// Shakes only when the world position is strictly inside the main camera's viewport.
		if (_ScreenPos.x > 0 && _ScreenPos.x < 1 && _ScreenPos.y > 0 && _ScreenPos.y < 1) {
			shakePower = Power;
			ShakeStart = true;
		}
	}

	public void DoShake () {
		StartCoroutine("ProcessShake");
	}
	
	public void Update() {
		if (ShakeStart == true) {
			ShakeStart = false;
			if (Shaking == false) {
				StartCoroutine("ProcessShake");
			}
		}
	}
	
	IEnumerator ProcessShake() {
		Shaking = true;
		
		float _time = 0.0f;

		while (_time <= shakeTime) {
			// The random offset is divided by the power, so larger values shake less: a power of
			// 10 moves at most 0.1 units.
			transform.localPosition = OriginalPos + Random.insideUnitSphere / shakePower;
			_time += Time.deltaTime;
			yield return null;
		}

		yield return null;
		transform.localPosition = OriginalPos;
		transform.eulerAngles = OriginalAngles;

		Shaking = false;
		shakeTime = saveShakeTime;
	}

}
