using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules every job rests on: the save format, ranges and draws, the tables' look-ups.
public class RulesTests
{
    [Fact]
    public void ARangeGivesBothEndsAndADrawFollowsItsWeights()
    {
        using (new GameRun())
        {
            HashSet<int> seen = new HashSet<int>();
            for (int i = 0; i < 200; i++)
                seen.Add(SimpleScript.RangeConvertToInt("1~3"));
            Assert.Equal(new HashSet<int> { 1, 2, 3 }, seen);
            Assert.Equal(7.5f, SimpleScript.RangeConvertToValue("5~10", 0.5f));
            Assert.All(SimpleScript.MyGachaSystem(new List<string> { "A", "B" }, new List<float> { 0f, 1f }, 20), code => Assert.Equal("B", code));
        }
    }

    [Fact]
    public void TheSavedProfileLoadsBackWithItsEnumNames()
    {
        using (GameRun game = GameRun.Lobby())
        {
            UserMgr.Singleton.SaveUserData();
            string json = GameRun.Saved();
            Assert.Contains("\"_CountryCode\":\"usd\"", json);
            Assert.Contains("\"" + UserMgr.Singleton._MyQuestData._QuestCode + "\"", json);
            UserMgr.Singleton._CharList.Clear();
            UserMgr.Singleton.SetUserDataFromString(json);
            Assert.Equal("Char_01", (string)UserMgr.Singleton._CharList[0]._CharBaseCode);
            Assert.Equal(json, UserMgr.Singleton.GetUserDataString());
        }
    }

    [Fact]
    public void TablesAnswerNullForAnUnknownRowAndParseTheirCells()
    {
        using (GameRun game = GameRun.Lobby())
        {
            Assert.Null(G2U._Item_DB.GetRow("Item_999999"));
            Assert.Null(G2U._Stage_DB.GetRow("Stage_9_9_1"));
            Assert.Equal(MyItemType.Weapon.ToString(), G2U._Item_DB.GetRow("Weapon_000001")._Type.ToString());
            Assert.Equal(12, G2U._Achievement_DB.Rows.Count);
            Assert.NotNull(G2U._Delivery_DB.GetRow("Delivery_Lv_5"));
        }
    }
}
