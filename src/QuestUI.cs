/*
 * Daily quest panel. Start shows the quest view, or a done view once the completed count reaches
 * the configured daily limit; the done view counts down and destroys the panel at the server end
 * time. The quest view shows the reward, title and progress, and enables the claim button when the
 * goal is met. Paying cash forces the goal, and a finished rewarded ad resets the quest. Claiming
 * grants exp and the reward item, resets the quest, raises the completed count, saves and closes
 * the panel.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class QuestUI : MyClass
{
	public GameObject _UI;

	public GameObject _DoneUI;

	public ObscuredInt _CashDoneCost;

	public UILabel _TitleLabel;

	public UILabel _RewardExpLabel;

	public UILabel _RewardCountLabel;

	public GameObject _RewardCodeObj;

	public UILabel _CurrentValueLabel;

	public UILabel _PercentLabel;

	public UIProgressBar _Progress;

	public GameObject _DoneBtn;

	public GameObject _CashDoneBtn;

	public UILabel _CashCostLabel;

	public UILabel _LateTime;

	public void TouchFull()
	{
		UserMgr.Singleton._MyQuestData._CurrentValue = UserMgr.Singleton._MyQuestData._Goal;
	}

	private void Start()
	{
		this.CheckQuestDone();
		this.ShowCashCost();
		this.ShowInfo();
		this.CheckGoal();
	}

	public void TouchReload()
	{
		// The overlay is named so that HandleShowResult can find and destroy it by name whatever
		// the ad result.
		GameObject _Loading = SimpleScript.MakeObjectWithParent("UI/Lobby/UnityAdsLoading", MyUtil.GetMainUI(), false);
		_Loading.name = "UnityAdsLoading";
		ShowOptions showOptions = new ShowOptions();
		showOptions.resultCallback = new Action<ShowResult>(this.HandleShowResult);
		Advertisement.Show("rewardedVideo", showOptions);
	}

	private void HandleShowResult(ShowResult result)
	{
		// Only a finished ad resets the quest; any other result just removes the overlay and
		// saves.
		if (result == ShowResult.Finished)
		{
			MyUtil.ResetQuest();
			SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_01", MyUtil.GetMainUI(), false);
			MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "Reset_Quest_01", new object[0]);
			SA.Analytics.Google.Manager.Client.SendEventHit("Ads", "UnityAds", string.Empty, 1, false);
		}
		Transform _Loading = MyUtil.GetMainUI().transform.FindChild("UnityAdsLoading");
		if (_Loading != null)
		{
			GameObject.Destroy(_Loading.gameObject);
		}
		UserMgr.Singleton.SaveUserData();
	}

	private void CheckQuestDone()
	{
		this._UI.SetActive(true);
		this._DoneUI.SetActive(false);
		if ((int)UserMgr.Singleton._MyQuestData._CompleteQuestCount >= MyUtil.GetConfigDB()._DailyQuestCount)
		{
			this._UI.SetActive(false);
			this._DoneUI.SetActive(true);
			UserMgr.Singleton._MyQuestData._CurrentValue = 0;
			base.StartCoroutine("ShowLateTime");
		}
	}

	private void ShowCashCost()
	{
		this._CashCostLabel.text = this._CashDoneCost.ToString("n0");
	}

	private void OnDoneBtn()
	{
		this._DoneBtn.GetComponent<UISprite>().alpha = 1f;
		this._DoneBtn.GetComponent<UIButton>().enabled = true;
	}

	private void HideCashDoneBtn()
	{
		this._CashDoneBtn.GetComponent<UISprite>().alpha = 0.2f;
		this._CashDoneBtn.GetComponent<UIButton>().enabled = false;
	}

	public void TouchCashDone()
	{
		// When SubCash returns false nothing changes; otherwise the goal is forced met and the
		// normal claim path grants the reward.
		if (!UserMgr.Singleton.SubCash((int)this._CashDoneCost))
		{
			return;
		}
		UserMgr.Singleton._MyQuestData._CurrentValue = UserMgr.Singleton._MyQuestData._Goal;
		this.TouchGetRewardBtn();
	}

	public void TouchGetRewardBtn()
	{
		MyQuestData myQuestData = UserMgr.Singleton._MyQuestData;
		// Claiming before the goal is met does nothing.
		if ((int)myQuestData._CurrentValue >= (int)myQuestData._Goal)
		{
			// AddExp returning true brings up the level-up popup.
			if (UserMgr.Singleton.AddExp((int)myQuestData._RewardExp))
			{
				SimpleScript.MakeObjectWithParent("UI/LevelUp_UI", MyUtil.GetMainUI(), false);
			}
			UserMgr.Singleton.AddItemToMessage((string)myQuestData._RewardItemCode, (int)myQuestData._RewardCount);
			MyAudioMgr.instance.PlaySound("GetItem");
			// ResetQuest installs a new MyQuestData, so myQuestData still holds the finished quest
			// and the alert names the reward just given.
			MyUtil.ResetQuest();
			SimpleScript.MakeObjectWithParent("Effect/LobbyScene/WhiteEffect_01", MyUtil.GetMainUI(), false);
			string itemName = MyUtil.GetItemName((string)myQuestData._RewardItemCode);
			MyUtil.ShowAlertWithLocalizeKey(AlertType.AutoHide, "Get_Item_03", new object[]
			{
				itemName
			});
			// The count is raised on the new quest data installed by ResetQuest, then saved, and
			// the panel destroys itself.
			UserMgr.Singleton._MyQuestData._CompleteQuestCount += 1;
			UserMgr.Singleton.SaveUserData();
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void CheckGoal()
	{
		MyQuestData myQuestData = UserMgr.Singleton._MyQuestData;
		// A met goal enables the claim button and dims and disables the cash button, so no cash
		// can be spent on it.
		if ((int)myQuestData._CurrentValue >= (int)myQuestData._Goal)
		{
			this.OnDoneBtn();
			this.HideCashDoneBtn();
		}
	}

	private void ShowInfo()
	{
		MyQuestData myQuestData = UserMgr.Singleton._MyQuestData;
		// The current value is clamped to the goal and written back, e.g. 12 of 10 becomes 10,
		// shown as "(10/10)" and "100.0%".
		myQuestData._CurrentValue = Math.Min((int)myQuestData._CurrentValue, (int)myQuestData._Goal);
		this._RewardExpLabel.text = "+" + myQuestData._RewardExp.ToString("n0");
		this._RewardCountLabel.text = "x" + myQuestData._RewardCount.ToString("n0");
		string _CurrentText = myQuestData._CurrentValue.ToString("n0");
		string _GoalText = myQuestData._Goal.ToString("n0");
		this._CurrentValueLabel.text = "(" + _CurrentText + "/" + _GoalText + ")";
		this._Progress.value = (float)(int)myQuestData._CurrentValue / (float)(int)myQuestData._Goal;
		// This view uses one decimal, e.g. 3 of 9 gives "33.3%".
		this._PercentLabel.text = (this._Progress.value * 100f).ToString("0.0") + "%";
		this._TitleLabel.text = this.GetQuestTitle(myQuestData);
		GameObject _IconPos = this._RewardCodeObj.transform.FindChild("ItemIcon").gameObject;
		GameObject _Icon = SimpleScript.MakeObjectWithParent("Item/ItemIcon", _IconPos, false);
		_Icon.GetComponent<ItemIcon>().SetItemIconWithItemCode(MyItemIconType.Sprite, (string)myQuestData._RewardItemCode);
		this._RewardCodeObj.transform.FindChild("ItemName").GetComponent<UILabel>().text = MyUtil.GetItemName((string)myQuestData._RewardItemCode);
	}

	private string GetQuestTitle(MyQuestData MyQuestData)
	{
		string result = string.Empty;
		// The kill quest is the only title that takes a monster name argument.
		if (MyQuestData._QuestCode == MyQuestCode.Kill)
		{
			result = MyUtil.GetLocalizeTextWithKey("Quest/" + MyQuestData._QuestCode, new object[]
			{
				MyUtil.GetMonsterNameWithPrefabName((string)MyQuestData._DetailCode)
			});
		}
		else
		{
			result = MyUtil.GetLocalizeTextWithKey("Quest/" + MyQuestData._QuestCode, new object[0]);
		}
		return result;
	}

	private IEnumerator ShowLateTime()
	{
		for (;;)
		{
			// The remaining time is recomputed every frame and shown in TimeSpan's default
			// hh:mm:ss form, with a day part when over a day; once it reaches zero the panel
			// destroys itself.
			TimeSpan _L_Time = MyServerTime._EndTime - MyServerTime._CurrentTime;
			this._LateTime.text = _L_Time.ToString();
			if (_L_Time <= TimeSpan.Zero)
			{
				GameObject.Destroy(base.gameObject);
				break;
			}
			yield return null;
		}
		yield break;
	}
}
