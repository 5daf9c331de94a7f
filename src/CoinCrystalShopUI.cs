/*
 * Runs a shop screen with two tabs, coins and crystals, and SetShopType chooses which tab Start
 * shows first. A coin slot asks for confirmation in a system alert. Once confirmed, GetCoin spends
 * cash equal to the slot's Cost label and adds the coin amount from its Value and Bonus labels.
 * Any other slot is passed by name to MyBillling for an in-app purchase.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

public class CoinCrystalShopUI : MonoBehaviour
{
	public GameObject _CoinBtn;
	public GameObject _CashBtn;
	public GameObject _CoinList;
	public GameObject _CashList;
	private GameObject _SelectObject;
	public GameObject _SelectCrystal;
	public GameObject _SelectCoin;
	public string _Type = string.Empty;

	public void SetShopType(string sender)
	{
		this._Type = sender;
	}

	private void Start()
	{
		this.ShowList();
	}

	private void ShowList()
	{
		// Any type other than "Coin", including the empty default, opens the crystal list.
		if (this._Type.Equals("Coin"))
		{
			this.ShowCoinList();
		}
		else
		{
			this.ShowCrystalList();
		}
	}

	public void ShowCoinList()
	{
		MyAudioMgr.instance.PlaySound("Touch_01");
		this._SelectCoin.SetActive(true);
		this._SelectCrystal.SetActive(false);
		// The tab of the list being shown is dimmed to half alpha and its Lock child enabled,
		// while the other tab is restored to full alpha.
		this._CoinBtn.GetComponent<UIWidget>().alpha = 0.5f;
		this._CoinBtn.transform.FindChild("Lock").gameObject.SetActive(true);
		this._CashBtn.GetComponent<UIWidget>().alpha = 1f;
		this._CashBtn.transform.FindChild("Lock").gameObject.SetActive(false);
		this._CoinList.SetActive(true);
		this._CashList.SetActive(false);
	}

	public void ShowCrystalList()
	{
		MyAudioMgr.instance.PlaySound("Touch_01");
		this._SelectCoin.SetActive(false);
		this._SelectCrystal.SetActive(true);
		this._CoinBtn.GetComponent<UIWidget>().alpha = 1f;
		this._CoinBtn.transform.FindChild("Lock").gameObject.SetActive(false);
		this._CashBtn.GetComponent<UIWidget>().alpha = 0.5f;
		this._CashBtn.transform.FindChild("Lock").gameObject.SetActive(true);
		this._CoinList.SetActive(false);
		this._CashList.SetActive(true);
	}

	public void TouchSlot(GameObject sender)
	{
		if (sender.name.IndexOf("Coin") != -1)
		{
			// The slot is stored so that GetCoin, run later from the alert's DoneMethod event,
			// knows which slot was confirmed.
			this._SelectObject = sender;
			GameObject alert = SimpleScript.MakeObjectWithParent("UI/SystemAlert_UI", MyUtil.GetMainUI());
			string title = MyUtil.GetLocalizeTextWithKey("구입 확인");
			string coinText = this.GetCoinValue(this._SelectObject).ToString("n0");
			string message = MyUtil.GetLocalizeTextWithKey("BuyCoin_02", new string[]
			{
				coinText
			});
			alert.GetComponent<SystemAlertUI>().SetSystemAlert(title, message);
			SystemAlertUI.DoneMethod += new SystemAlertUI.SystemAlertEventHandler(this.GetCoin);
		}
		else
		{
			MyBillling.Singleton.purchase(sender.name);
		}
	}

	private ObscuredInt GetCoinValue(GameObject Slot)
	{
		int baseCoins = this.ConvertValue(Slot.transform.FindChild("Value").gameObject);
		int bonusCoins = this.ConvertValue(Slot.transform.FindChild("Bonus").gameObject);
		// Example: a Value of "1,000" and a Bonus of "+200" give 1200.
		return baseCoins + bonusCoins;
	}

	private int ConvertValue(GameObject sender)
	{
		string labelText = sender.GetComponent<UILabel>().text;
		// Strips thousands separators, plus signs and spaces before int.Parse, which throws on any
		// other non-digit text.
		labelText = labelText.Replace(",", string.Empty);
		labelText = labelText.Replace("+", string.Empty);
		labelText = labelText.Replace(" ", string.Empty);
		return int.Parse(labelText);
	}

	private void GetCoin()
	{
		string costText = this._SelectObject.transform.FindChild("Cost").GetComponent<UILabel>().text;
		costText = costText.Replace(",", string.Empty);
		costText = costText.Replace("+", string.Empty);
		costText = costText.Replace(" ", string.Empty);
		int cost = int.Parse(costText);
		// CheckCash shows the red NoCash alert itself, and returning here means no cash is spent
		// and no coins are added.
		if (!this.CheckCash(cost))
		{
			return;
		}
		UserMgr.Singleton.SubCash(cost);
		UserMgr.Singleton.AddCoin(this.GetCoinValue(this._SelectObject));
		MyUtil.ShowAlertWithLocalizeKey("BuyCoin_01", new string[0]);
		UserMgr.Singleton.SaveUserData();
	}

	private bool CheckCash(int Cost)
	{
		// Example: with 50 cash, a cost of 100 fails and nothing is spent.
		if ((long)UserMgr.Singleton._Cash >= (long)Cost)
		{
			return true;
		}
		MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoCash_01", new string[0]);
		return false;
	}
}
