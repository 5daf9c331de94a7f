/*
 * Counts down each second to the next delivery-list reset, using saved start time plus configured
 * hours minus server time. At zero it resets and saves the list and raises _CheckReset for
 * DeliveryBoardUI.
 */
using UnityEngine;
using System.Collections;
using System;

public class DeliveryTimerMgr : MonoBehaviour {

	public static DeliveryTimerMgr Singleton;

	public TimeSpan _LateTime;
	public string _CurrentLateTime;

	public bool _CheckReset;

	void Awake(){
		Singleton = this;
	}
	void Start () {
		StartCoroutine("ShowLateTime");
	}
	IEnumerator ShowLateTime(){

		int _ResetTime = MyUtil.GetConfigDB()._Delivery_Reset_Time;

		while(true){
			yield return new WaitForSeconds(1f);

			DateTime _StartTime = DateTime.Parse(UserMgr.Singleton._MyDeliveryData._StartTime);
			DateTime _ResetTimeDate = _StartTime.AddHours(_ResetTime);

			// Start 10:00 with a 24-hour reset gives 10:00 the next day; at 09:30 that day,
			// 00:30:00 remains.
			_LateTime = _ResetTimeDate - MyServerTime._CurrentTime;
			_CurrentLateTime = _LateTime.ToString() ;

			if(_LateTime <= TimeSpan.Zero){
				_CheckReset = true;
				MyUtil.ResetDeliveryList();
				UserMgr.Singleton.SaveUserData();
			}
		}
	}
}
