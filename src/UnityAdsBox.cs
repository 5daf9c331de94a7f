/*
 * Rewarded-ad box. A coroutine shows the time left against UserMgr's ad timer; when that runs out
 * with an ad ready, the effect lights, and TouchBox requires it before showing the ad. The result
 * callback grants a gacha item after a finished view. It then resets the shared timer, saves and
 * restarts the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SA.Common.Pattern;
using UnityEngine.Advertisements;

public class UnityAdsBox : MonoBehaviour
{
    public GameObject _OnEffect;
    public UILabel _TimeLabel;

    void Start()
    {
        StartCoroutine("ShowUnityAdsTime");

    }

    public void TouchBox()
    {
        if (!_OnEffect.activeSelf)
        {
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Err_UnityAds_01");
            return;
        }
		if (!Advertisement.IsReady ())
		{

			MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "NoAds_01");
			return;
		}	
        GameObject LoadingObj = SimpleScript.MakeObjectWithParent("UI/Lobby/UnityAdsLoading", MyUtil.GetMainUI());
        // The fixed name lets HandleShowResult find and destroy this overlay.
        LoadingObj.name = "UnityAdsLoading";
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    IEnumerator ShowUnityAdsTime()
    {
        int _MaxTime = 0;

        // Before any ad result the wait is _UnityAdsTime[0]; after one, [1] applies.
        if (UserMgr.Singleton._GetUnityAdsReward == false)
        {
            _MaxTime = MyUtil.GetConfigDB()._UnityAdsTime[0];
        }
        else
        {
            _MaxTime = MyUtil.GetConfigDB()._UnityAdsTime[1];
        }
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            _TimeLabel.text = SimpleScript.ConvertToTime(_MaxTime - (int)UserMgr.Singleton._UnityAdsTime);
            // Polls every 0.5 s. Once the elapsed time reaches the limit, it lights the effect if
            // an ad is ready or clears the label if not, and stops either way.
            if (_MaxTime <= (int)UserMgr.Singleton._UnityAdsTime)
            {
                if (!Advertisement.IsReady())
                {
                    _TimeLabel.text = string.Empty;
                }
                else
                {
                    _OnEffect.SetActive(true);
                }
                break;
            }
        }
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            GetRandomItem();

            SA.Analytics.Google.Manager.Client.SendEventHit("Ads", "UnityAds", string.Empty, 1, false);
        }
        // Every result, finished or not, reaches these lines: the achievement, the overlay
        // removal, the timer reset, the save and a new countdown.
        SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("ACHIEVEMENT_ID_PLACEHOLDER");

        var LoadingObj = MyUtil.GetMainUI().transform.FindChild("UnityAdsLoading");
        if (LoadingObj != null)
        {
            Destroy(LoadingObj.gameObject);
        }
        UserMgr.Singleton._GetUnityAdsReward = true;
        UserMgr.Singleton._UnityAdsTime = 0;
        UserMgr.Singleton.SaveUserData();
        _OnEffect.SetActive(false);
        StartCoroutine("ShowUnityAdsTime");
    }

    void GetRandomItem()
    {
        List<string> GachaResult = MyUtil.RunMyGacha("UnityAdsBox_01", 1);

        // A result like "Item_A(3)" splits into the name "Item_A" and the count text "3", which
        // goes to RangeConvertToInt.
        string OnlyItemName = GachaResult[0].Split('(')[0];
        int ItemCount = SimpleScript.RangeConvertToInt(GachaResult[0].Split('(')[1].Replace(")", string.Empty));

        ItemData TargetItemData =  UserMgr.Singleton.AddItemToMessage(OnlyItemName, ItemCount);

		MyUtil.ShowAlertWithLocalizeKey(AlertType.Normal, "Get_Item_02", MyUtil.GetItemName(TargetItemData));
    }
}
