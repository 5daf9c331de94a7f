/*
 * Builds the lobby's delivery board from the user's saved delivery list and rebuilds it whenever
 * that data changes. On start it first hands off to the cancel screen if an entry is already
 * accepted. It then shows the reload price, consumes a pending reset flag raised by
 * DeliveryTimerMgr, fills the slot grid and starts a once-a-second countdown. Claiming the
 * completion reward, a paid reload and a timed reset each spawn a fresh board prefab and destroy
 * this one rather than updating it in place.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class DeliveryBoardUI : MyClass {

	public GameObject _QuestListGrid;
	public UILabel _LateTimeLabel;
	public GameObject _UI;

	/// <summary>
	/// Price of a manual list reload: set by ShowResetCost, charged by ReloadDelivery and kept as
	/// an obscured int from the anti-cheat library.
	/// </summary>
	ObscuredInt _ResetCost;
	public UILabel _CostLabel;
	public GameObject _ReloadEffectObj;
	public GameObject _AcceptUI;

	/// <summary>
	/// Destroy only takes effect at the end of the frame, so when CheckAccept hands off to the
	/// cancel screen the later steps still run on this board.
	/// </summary>
	void Start () {
	
		CheckAccept();
		ShowResetCost();
		CheckResetList();
		ShowDeliveryList();
		StartCoroutine("CheckResetTime");
	}
	void ShowResetCost(){

		// Base price plus a per-reset step times the reloads already made this cycle: with config
		// values 100, 50 and 300 and a reset count of 3, this gives 100 + 150 = 250.
		_ResetCost = MyUtil.GetConfigDB()._Reset_Delivery_Value[0] + (int)(UserMgr.Singleton._MyDeliveryData._ResetCount *
		                                                                   MyUtil.GetConfigDB()._Reset_Delivery_Value[1]);
		// Caps the price at the third config value, so a reset count of 5 (350) is charged 300.
		_ResetCost = System.Math.Min((int)_ResetCost , MyUtil.GetConfigDB()._Reset_Delivery_Value[2]);
		_CostLabel.text = _ResetCost.ToString("n0");
	}

	void CheckResetList(){

		// The flag is cleared before rebuilding, so the new board does not see it and rebuild
		// again.
		if(DeliveryTimerMgr.Singleton._CheckReset){
			DeliveryTimerMgr.Singleton._CheckReset = false;

			MyUtil.ShowAlertWithLocalizeKey("NewDeliveryList_01");

			SimpleScript.MakeObjectWithParent("UI/Lobby/DeliveryBoard/DeliveryBoard_UI",MyUtil.GetMainUI());
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Only the first accepted entry found is passed to the cancel screen.
	/// </summary>
	void CheckAccept(){

		int _Count = UserMgr.Singleton._MyDeliveryData._DeliveryList.Count;
		for(int i=0 ; i<_Count ; i++){

			DeliveryData _DeliveryData = UserMgr.Singleton._MyDeliveryData._DeliveryList[i];
			if(_DeliveryData._Accept){

				GameObject _CancelUI = SimpleScript.MakeObjectWithParent("UI/Lobby/DeliveryBoard/CancelDeliveryUI",
				                                                         MyUtil.GetMainUI());
				_CancelUI.GetComponent<CancelDeliveryUI>().SetDeliveryData(_DeliveryData);
				Destroy(gameObject);
				break;
			}
		}
	}

	/// <summary>
	/// Runs until the board is destroyed, refreshing the countdown label and polling for a timed
	/// reset once per second.
	/// </summary>
	IEnumerator CheckResetTime(){

		while(true){
			_LateTimeLabel.text = DeliveryTimerMgr.Singleton._LateTime.ToString();
			CheckResetList();
			yield return new WaitForSeconds(1f);
		}
	}

	void ShowDeliveryList(){

		int _Count = UserMgr.Singleton._MyDeliveryData._DeliveryList.Count;
		// The claim button appears until the completion reward has been taken, whether or not
		// every entry is cleared yet.
		if(!UserMgr.Singleton._MyDeliveryData._isDoneReward){
			
			GameObject _CompleteBtn = SimpleScript.MakeObjectWithParent("UI/Lobby/DeliveryBoard/DeliveryCompleteReward", _QuestListGrid.transform.parent.gameObject);
			GameObject _Btn = _CompleteBtn.transform.FindChild("Btn").gameObject;

			int _Reward = (int)UserMgr.Singleton._MyDeliveryData._RewardCash;
			_CompleteBtn.transform.FindChild("Reward").GetComponent<UILabel>().text = _Reward.ToString("n0");

			EventDelegate _DelegateEvent = new EventDelegate(this, "TouchCompleteBtn");
			EventDelegate.Add(_Btn.GetComponent<UIButton>().onClick , _DelegateEvent);

			// The button takes the grid's old position, and the grid is moved to local y 190 so
			// the slots sit at a fixed offset from it.
			_CompleteBtn.transform.position = _QuestListGrid.transform.transform.position;

			Vector3 _TempPos = _QuestListGrid.transform.localPosition;
			_TempPos.y = 190f;
			_QuestListGrid.transform.localPosition = _TempPos;
			_CompleteBtn.name = "DeliveryCompleteReward";
		}

		// One slot prefab per saved entry, in list order.
		for(int i=0 ; i<_Count ; i++){

			GameObject _Slot = SimpleScript.MakeObjectWithParent("UI/Lobby/DeliveryBoard/DeliverySlot", _QuestListGrid);
			_Slot.GetComponent<DeliverySlot>().SetDeliveryData(UserMgr.Singleton._MyDeliveryData._DeliveryList[i]);
		}

		// Reposition runs once after all slots exist, so the grid lays them out together.
		_QuestListGrid.GetComponent<UIGrid>().Reposition();
	}

	public void TouchCompleteBtn(){

		// The tap is refused unless every entry is cleared.
		bool _AllClear = CheckAllClear();
		if(!_AllClear){
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red , "Delivery_Alert_01");
			return;
		}

		MyUtil.ShowAlertWithLocalizeKey("Delivery_Alert_02");

		UserMgr.Singleton.AddCash((int)UserMgr.Singleton._MyDeliveryData._RewardCash);
		// Setting _isDoneReward before saving and rebuilding keeps the new board from showing the
		// claim button again.
		UserMgr.Singleton._MyDeliveryData._isDoneReward = true;
		UserMgr.Singleton.SaveUserData();

		SimpleScript.MakeObjectWithParent("UI/Lobby/DeliveryBoard/DeliveryBoard_UI",MyUtil.GetMainUI());
		Destroy(gameObject);
	}

	/// <summary>
	/// Returns true only for a non-empty list in which every entry is cleared; an empty list
	/// returns false.
	/// </summary>
	bool CheckAllClear(){

		bool _Rt = false;

		int _Count = UserMgr.Singleton._MyDeliveryData._DeliveryList.Count;
		for(int i=0 ; i<_Count ; i++){

			DeliveryData _Data = UserMgr.Singleton._MyDeliveryData._DeliveryList[i];
			if(!_Data._Clear){
				_Rt = false;
				break;
			}

			_Rt = true;
		}

		return _Rt;
	}

	public void ReloadDelivery(){

		// When SubCash returns false, nothing is reset or counted.
		if(!UserMgr.Singleton.SubCash(_ResetCost)){
			return;
		}
		MyUtil.ResetDeliveryList();
		// Counting the reload after the reset raises the price the rebuilt board shows.
		UserMgr.Singleton._MyDeliveryData._ResetCount+=1;

		MyUtil.ShowAlertWithLocalizeKey("Alert_01");

		UserMgr.Singleton.SaveUserData();
		SimpleScript.MakeObjectWithParent("UI/Lobby/DeliveryBoard/DeliveryBoard_UI",MyUtil.GetMainUI());
		Destroy(gameObject);
	}
}
