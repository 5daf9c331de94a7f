/*
 * Shows the season's league result and pays out the ranking reward. Start fills in the icon and
 * win/loss statistics, then runs CheckRank. CheckRank fetches the score held at the 100th place. A
 * player who reaches it goes on to CheckTopRank, which pages through the top 100 to find their
 * exact rank for GetBigReward. Everyone else gets GetSmallReward. Every path that ends with a
 * reward or with a failed search calls ResetLeagueData, but a network error in CheckTopRank only
 * hides the loading UI.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class FinishLeagueUI : MonoBehaviour {

    public UISprite _LeagueIcon;
    public UILabel _LeagueRank;
    public UILabel _RankPointLabel;

    public UILabel _WinCountLabel;
    public UILabel _LoseCountLabel;
    public UILabel _PercentLabel;

    /// <summary>
    /// Amounts held in obscured ints, like the reward values passed to ShowRewardInfo.
    /// </summary>
    ObscuredInt _RewardCash;
    ObscuredInt _RewardKey;

    public GameObject _LoadingUI;
    public UILabel _RewardCrystalLabel;
    public UILabel _RewardGoldKeylLabel;

	// Use this for initialization
	void Start () {

        // ShowInfo reads league data before CheckRank can reset it.
        ShowInfo();
        StartCoroutine("CheckRank");
	}

    void ShowInfo() {
        // The level picks the row, e.g. level 3 reads row "League_Lv3".
        string LeagueDataKey = "League_Lv" + UserMgr.Singleton._MyLeagueData._Lv.ToString();

        _LeagueIcon.spriteName = G2U._League_DB.GetRow(LeagueDataKey)._IconSprite;
        _LeagueIcon.MakePixelPerfect();

        int WinCount = (int)UserMgr.Singleton._MyLeagueData._WinCount;
        _WinCountLabel.text = WinCount.ToString("n0");

        int LoseCount = (int)UserMgr.Singleton._MyLeagueData._LoseCount;
        _LoseCountLabel.text = LoseCount.ToString("n0");

        // With no games, 0/0 gives NaN, which is shown as 0. Example: 3 wins and 1 loss give 0.75,
        // shown as "75.0%".
        float WinPercent = (float)WinCount / (float)(WinCount + LoseCount);
        if(float.IsNaN( WinPercent)) {
            WinPercent = 0f;
        }
        _PercentLabel.text = (WinPercent * 100).ToString("0.0") + "%";
        _RankPointLabel.text = MyUtil.GetLeagueRankPoint().ToString("n0");
    }

    void ResetLeagueData() {
        MyUtil.ResetMyLeagueData();
        UserMgr.Singleton.SaveUserData();
    }

    IEnumerator CheckRank() {
        // 서버에 올라간 Top League Info 를 얻어 온다..
        _LoadingUI.SetActive(true);

        // Stays 0 if the request fails or the reply is empty. Any positive score then passes the
        // threshold check below.
        int LastRankPoint = 0;
        string Url = "https://game-server.example/IB/Get_PVP_Rank_01.php";
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("countryCode", MyUtil.GetCountryCode());
        // Asks for a single entry at index 99. Its rank point becomes the threshold the player's
        // score must reach.
        wwwForm.AddField("startIndex", 99);
        wwwForm.AddField("getRankCount", 1);

        WWW www = new WWW(Url, wwwForm);
        yield return www;

        if (www.error == null) {
            string resultStr = www.text;
            resultStr = resultStr.Trim();
            if (resultStr.Equals(string.Empty)) {
                LastRankPoint = 0;
            } else {
                LastRankPoint = ConvertRankPoint(resultStr);
            }
        }

        // 체크..
        // 우선 전국 100 등에 들지 못한 사람은 작은 보상만...
        int MyPoint = MyUtil.GetLeagueRankPoint();

        // A score of 0 or less never qualifies, even when the threshold is also 0.
        if (MyPoint > 0 && MyPoint >= LastRankPoint) {
            // Top 100을 갱신했는지 체크해본다..
            StartCoroutine("CheckTopRank");
        } else {
            GetSmallReward();
        }

    }

    /// <summary>
    /// Reads the top 100 in CheckCount pages of 100/5 = 20 entries each, at start indices 0, 20,
    /// 40, 60 and 80. It stops at the first entry whose id matches the player's and whose RankPoint
    /// is positive.
    /// </summary>
    IEnumerator CheckTopRank() {
        bool Check = false;

        int CheckCount = 5;
        for(int i=0;i<CheckCount;i++) {
            string Url = "https://game-server.example/IB/Get_PVP_Rank_01.php";
            WWWForm wwwForm = new WWWForm();
            wwwForm.AddField("countryCode", MyUtil.GetCountryCode());
            wwwForm.AddField("startIndex", i * (100 / CheckCount));
            wwwForm.AddField("getRankCount", 100 / CheckCount);

            WWW www = new WWW(Url, wwwForm);
            yield return www;

            // On a network error it stops silently: no reward, no alert, and league data is left
            // unreset.
            if (www.error != null) {
                _LoadingUI.SetActive(false);
                yield break;
            }

            if (www.error == null) {
                string resultStr = www.text;
                resultStr = resultStr.Trim();
                if (resultStr.Equals(string.Empty)) {
                    continue;
                }
                string[] RankEntries = resultStr.Split('@');
                for (int j = 0; j < RankEntries.Length; j++) {
                    // Each '@'-separated entry is "id$compressed JSON". The JSON part is unzipped
                    // and parsed into a ServerPlayer.
                    string ZippedPlayer = RankEntries[j].Split('$')[1];
                    string PlayerJson = Zipper.UnzipString(ZippedPlayer);
                    ServerPlayer mServerPlayer = JsonFx.Json.JsonReader.Deserialize<ServerPlayer>(PlayerJson);

                    string TargetUniqueId = RankEntries[j].Split('$')[0].Trim();
                    if (mServerPlayer.RankPoint > 0 && UserMgr.Singleton._UniqueId == TargetUniqueId) {
                        // The rank is 1-based across pages. Example: page i=2, entry j=3 gives
                        // 2*20 + 1 + 3 = 44.
                        int MyRank = ((i * (100 / CheckCount)) + 1) + j;

                        GetBigReward(MyRank);
                        i = int.MaxValue;
                        j = int.MaxValue;
                        Check = true;
                        // yield break ends the coroutine here, so Check is never read on this
                        // path.
                        yield break;
                    }
                }
            }
        }

        // The player passed the threshold but was not found in any page. They get an alert and a
        // reset, with no reward.
        if (!Check) {
            _LoadingUI.SetActive(false);
            MyUtil.ShowAlertWithLocalizeKey(AlertType.Red, "Rank_04");
            ResetLeagueData();
        }

    }

    /// <summary>
    /// Finds the first Rank_NN row whose inclusive _RankRange holds Rank. It pays that row's
    /// _Reward, where [0] is crystals and [1] is gold keys.
    /// </summary>
    void GetBigReward(int Rank) {
        _LeagueRank.text = MyUtil.GetLocalizeTextWithKey("Rank_01", Rank.ToString());

        int RankCount = GetRankDBCount();
        for (int i = 0; i < RankCount; i++) {
            string Code = "Rank_" + (i+1).ToString("00");
            int min = G2U._League_DB.GetRow(Code)._RankRange[0];
            int max = G2U._League_DB.GetRow(Code)._RankRange[1];
            if(min <= Rank && Rank <= max) {
                ObscuredInt RewardCash = G2U._League_DB.GetRow(Code)._Reward[0];
                ObscuredInt RewardKey = G2U._League_DB.GetRow(Code)._Reward[1];
                ShowRewardInfo(RewardCash, RewardKey);
                break;
            }
        }
    }

    /// <summary>
    /// Pays the reward from the last Rank_NN row. Example: with rows Rank_01 to Rank_05 it uses
    /// Rank_05.
    /// </summary>
    void GetSmallReward() {
        _LeagueRank.text = MyUtil.GetLocalizeTextWithKey("Rank_03", "100");

        string Code = "Rank_" + GetRankDBCount().ToString("00");
        ObscuredInt RewardCash = G2U._League_DB.GetRow(Code)._Reward[0];
        ObscuredInt RewardKey = G2U._League_DB.GetRow(Code)._Reward[1];
        ShowRewardInfo(RewardCash, RewardKey);
    }

    /// <summary>
    /// Also grants the reward. Crystals go straight to cash, and gold keys are sent as item
    /// Item_000501 through the message box. Then league data is reset and saved.
    /// </summary>
    void ShowRewardInfo(ObscuredInt Crystal, ObscuredInt GoldKey) {

        _LoadingUI.SetActive(false);
        _RewardCrystalLabel.text = Crystal.ToString("n0");
        _RewardGoldKeylLabel.text = GoldKey.ToString("n0");

        UserMgr.Singleton.AddCash(Crystal);
        UserMgr.Singleton.AddItemToMessage("Item_000501", GoldKey);
        ResetLeagueData();
    }

    /// <summary>
    /// Counts consecutive Rank_NN rows, starting at Rank_01. Example: if Rank_01 to Rank_05 exist
    /// and Rank_06 is null, the count reaches 6 and is decremented to 5.
    /// </summary>
    int GetRankDBCount() {
        int Count = 0;
        for(int i=1;;i++) {
            Count++;
            if(G2U._League_DB.GetRow("Rank_" + (i).ToString("00")) == null) {
                Count--;
                break;
            }
        }
        return Count;
    }

    /// <summary>
    /// Returns the highest RankPoint among the entries. It returns 0 if no entry's point is at
    /// least 0.
    /// </summary>
    int ConvertRankPoint(string sender) {
        int LastRankPoint = 0;
        string[] RankEntries = sender.Split('@');
        for (int i = 0; i < RankEntries.Length; i++) {
            string ZippedPlayer = RankEntries[i].Split('$')[1];
            string PlayerJson = Zipper.UnzipString(ZippedPlayer);
            ServerPlayer mServerPlayer = JsonFx.Json.JsonReader.Deserialize<ServerPlayer>(PlayerJson);
            mServerPlayer._UniqueID =  RankEntries[i].Split('$')[0].Trim();

            if (LastRankPoint <= mServerPlayer.RankPoint) {
                LastRankPoint = mServerPlayer.RankPoint;
            }
        }

        return LastRankPoint;
    }

    /// <summary>
    /// Removes the whole result popup.
    /// </summary>
    public void DestoryUI() {
        Destroy(gameObject);
    }

}
