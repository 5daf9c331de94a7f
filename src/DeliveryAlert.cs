/*
 * Half a second after start, shows the alert if the delivery reset time has passed by server time;
 * an empty start time skips the check.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class DeliveryAlert : MonoBehaviour {

	public GameObject _Alert;
	
	void Start () {
		StartCoroutine("CheckResetDeliveryTime");
	}
	
	IEnumerator CheckResetDeliveryTime() {
		if (UserMgr.Singleton._MyDeliveryData._StartTime.Equals((ObscuredString)string.Empty)) {
			yield break;	
		}
		yield return new WaitForSeconds(0.5f);
		int _ResetTime = MyUtil.GetConfigDB()._Delivery_Reset_Time;
		System.DateTime _StartTime = System.DateTime.Parse(UserMgr.Singleton._MyDeliveryData._StartTime);
		// For example, a start of 10:00 with a 6-hour reset gives 16:00; at a server time of 16:00
		// or later the span is zero or negative.
		System.TimeSpan _LateTime = (_StartTime.AddHours(_ResetTime) - MyServerTime._CurrentTime);
		if (_LateTime <= System.TimeSpan.Zero) {
			_Alert.SetActive(true);
		}
	}
}
