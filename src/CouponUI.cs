/*
 * Runs the coupon entry screen. It joins the input labels into a code, refuses codes already
 * recorded on this device, and posts the code to the server. It then reads the '$'-separated reply
 * to show an error, who used the code, or the rewards. Rewards are granted, listed as slots and
 * saved.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CouponUI : MonoBehaviour {
	
	public Transform 			_ValueGrid;	//입력창
	
	public GameObject 			_ResultUI;	//쿠폰 확인
	
	GameObject					_ResultGrid;
	
	public GameObject 			_NoUI_A;	//자신이 입력했을때
	
	List<UILabel>				_LabelList = new List<UILabel>();
	
	
	/// <summary>
	/// Caches one label per grid child in child order, so the code is later built in that same
	/// order.
	/// </summary>
	void Awake() {
		//입력창 셋팅
		for (int i=0; i<_ValueGrid.GetChildCount(); i++) {
			_LabelList.Add(_ValueGrid.GetChild(i).GetComponentInChildren<UILabel>());
		}
	}
	
	public void HideResultUI() {
		_ResultUI.SetActive(false);
	}
	
	//확인버튼 터치
	public void TouchDone() {
		string CouponCode = GetCouponCode();
		//우선 사용했는지 체크
		if (MyUtil.CheckEventCode("Coupon_" + CouponCode)) {
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_Coupon_03");
			return;	
		}
		// The coroutine is started by name, which allows passing only this one argument.
		StartCoroutine("CheckCoupon", CouponCode);
	}
	
	//올바른 쿠폰인지
	IEnumerator CheckCoupon(string CouponCode) {
		GameObject _LoadingUI = ShowLoading();
		string _Url = "https://chat.example/IB/Get_Coupon_01.php";
		WWWForm _WwwForm = new WWWForm();
		_WwwForm.AddField("countryCode", MyUtil.GetCountryCode());
		_WwwForm.AddField("nick", UserMgr.Singleton._Nick);
		_WwwForm.AddField("code", CouponCode);
		WWW _Www = new WWW(_Url, _WwwForm);
		yield return _Www;
		// The loading object is removed before any branch, so it also disappears on network
		// errors.
		GameObject.Destroy(_LoadingUI);
		if (_Www.error != null) {
			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "No_Nick_02");
		} else {
			string WWWText = _Www.text;
			WWWText = WWWText.Trim();
			if (WWWText.Equals("none")) {
				MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_Coupon_01");
			} else {
				// The reply fields are a flag, the reward list, a nick and a start time. For
				// example, "0$Coin(100)" grants at once, while a non-"0" flag checks the nick and
				// then the time.
				string[] SepText = WWWText.Split(new char[] {'$'});
				string RewardCode = SepText[1];
				if (SepText[0].Equals("0")) {
					ShowResultUI(CouponCode, RewardCode);	
				} else {
					string Nick = SepText[2];
					// A non-empty nick means the code was already claimed, and the panel marks
					// whether it was this player.
					if (Nick.Equals(string.Empty) == false) {
						_NoUI_A.SetActive(true);
						_NoUI_A.transform.FindChild("UI/Nick").GetComponent<UILabel>().text = Nick;
						if (Nick.Equals(UserMgr.Singleton._Nick)) {
							_NoUI_A.transform.FindChild("UI/You").gameObject.SetActive(true);
						} else {
							_NoUI_A.transform.FindChild("UI/Another").gameObject.SetActive(true);
						}
					} else {
						System.DateTime _StartTime = System.DateTime.Parse(SepText[3]);
						// Today's date at midnight is compared with the parsed time, so the code
						// still works on the start day itself.
						if (MyServerTime._CurrentTime.Date > _StartTime) {
							MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_Coupon_02");
						} else {
							ShowResultUI(CouponCode, RewardCode);	
						}
					}
				}
			}
		}
	}
	
	//로딩 보여주기
	GameObject ShowLoading() {
		return SimpleScript.MakeObjectWithParent("UI/Lobby/LoadingUI", MyUtil.GetMainUI());
	}
	
	public void TouchDestroyUI() {
		Destroy(gameObject);
	}
	
	//입력된 쿠폰코드
	string GetCouponCode() {
		string CouponCode = string.Empty;
		// For example, labels "AB" and "12" give "AB12".
		for (int i=0; i<_LabelList.Count; i++) {
			CouponCode += _LabelList[i].text;
		}
		return CouponCode;
	}
	
	//사용됬다고 ui보여주기
	void ShowResultUI(string CouponCode, string RewardCode) {
		// The code is recorded before rewards are granted, which blocks reuse through the check in
		// TouchDone.
		MyUtil.AddEventCode("Coupon_" + CouponCode);
		_ResultUI.SetActive(true);
		_ResultGrid = _ResultUI.transform.FindChild("UI/List/Grid").gameObject;
		NGUITools.DestroyChildren(_ResultGrid.transform);
		// For example, "Cash(50),Coin(1000)" becomes "Cash(50" and "Coin(1000", and each part
		// splits into a name and a count at '('.
		RewardCode = RewardCode.Replace(")", string.Empty);
		string[] TempSep = RewardCode.Split(new char[] {','});
		for (int i=0; i<TempSep.Length; i++) {
			string RewardName = TempSep[i].Split(new char[] {'('})[0];
			int Count = int.Parse(TempSep[i].Split(new char[] {'('})[1]);
			if (RewardName.Equals("Cash")) {
				UserMgr.Singleton.AddCash(Count);
				ShowSlot(RewardName, Count);
			} else if (RewardName.Equals("Coin")) {
				UserMgr.Singleton.AddCoin(Count);
				ShowSlot(RewardName, Count);
			} else {
				ItemData CouponItemData = MyUtil.MakeNewItemData(RewardName, MyUtil.GetMakeItemNormalRange());
				UserMgr.Singleton.AddItemToMessage(CouponItemData, Count);
				ShowSlot(CouponItemData, Count);
			}
		}
		// Saving once after the loop stores all granted rewards together.
		UserMgr.Singleton.SaveUserData();
	}
	
	/// <summary>
	/// The slot prefab must have children named after the reward and after the reward plus "Count".
	/// The "n0" format adds group separators.
	/// </summary>
	void ShowSlot(string sender, int Count) {
		GameObject NewSlot = SimpleScript.MakeObjectWithParent("UI/Lobby/CouponSlot", _ResultGrid);
		NewSlot.transform.FindChild(sender).gameObject.SetActive(true);
		NewSlot.transform.FindChild(sender + "Count").gameObject.SetActive(true);
		NewSlot.transform.FindChild(sender + "Count").GetComponent<UILabel>().text = Count.ToString("n0");
	}
	
	void ShowSlot(ItemData sender, int Count) {
		GameObject NewSlot = SimpleScript.MakeObjectWithParent("UI/Lobby/CouponSlot", _ResultGrid);
		GameObject NewItem = SimpleScript.MakeObjectWithParent("Item/ItemIcon", NewSlot.transform.FindChild("ItemPos").gameObject);
		ItemIcon PosItemIcon = NewItem.GetComponent<ItemIcon>();
		PosItemIcon.SetItemIconWithItemData(MyItemIconType.SpriteWithCount, sender, Count);
		PosItemIcon.HideBuffSprite();
	}
}
