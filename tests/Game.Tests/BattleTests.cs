using System;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Stage select, battle, stage clear, game over and time over, sweep, loop play, story and locks.
public class BattleTests
{
    // Title, guest login, the world map with the potions put on.
    static void ToWorldMap(GameRun game)
    {
        game.Run("wait 9", "tap TitleMgr GuestLogin", "wait 5",
            "tap LobbyBtn ShowMasterDetailBoard LobbyBtn", "tap LobbyBtn ShowWorldMapUI", "wait 1",
            "tap EquipPotionUI(Clone) AutoEquipHpPotion", "tap EquipPotionUI(Clone) StartStory", "wait 1");
    }

    // Plays by hand as a player who watches the screen: steers with the arrow keys toward the
    // nearest monster (or the open portal) and drinks a potion under half HP, until done.
    static void Fight(GameRun game, Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 1f / 3)
        {
            MainSceneMgr m = MainSceneMgr.Singleton;
            if (m != null && m._MyChar != null)
            {
                Unit me = m._MyChar.GetComponent<Unit>();
                if ((int)me._CharData._HP < me._CharData._PassiveData._MaxHP / 2 && me._CharData._Equip_Potion.Count > 0 && game.Shows("MainUIMgr/_UseItemMgr"))
                    game.Run("tap MainUIMgr/_UseItemMgr UsePotion 0");
            }
            for (int k = 0; k < 10; k++)
            {
                string key = Arrow();
                game.Run(key == null ? "wait 0.03" : "key " + key);
            }
        }
    }

    static string Arrow()
    {
        MainSceneMgr m = MainSceneMgr.Singleton;
        if (m == null || m._MyChar == null)
            return null;
        Vector3 me = m._MyChar.position, to = me;
        float best = float.MaxValue;
        if ((bool)m._MapClear && !(bool)m._BossClear)
            to = m.GetFinishPotal().position;
        else
            foreach (Transform t in m._MonsterList)
                if (t != null && !t.GetComponent<Unit>()._IsDie && (t.position - me).magnitude < best)
                {
                    best = (t.position - me).magnitude;
                    to = t.position;
                }
        Vector3 v = to - me;
        if (v.magnitude < 0.3f)
            return null;
        if (Math.Abs(v.x) > Math.Abs(v.z))
            return v.x > 0 ? "275" : "276";
        return v.z > 0 ? "273" : "274";
    }

    static int Count(string itemCode)
    {
        return MyUtil.GetItemCountFromInventory(itemCode);
    }

    [Fact]
    public void AFirstStagePlayedFromTheLobbyIsClearedAndPaid()
    {
        using (GameRun game = new GameRun())
        {
            ToWorldMap(game);
            Assert.False(game.Shows("Stage_1_1_1/_Lock"));
            Assert.True(game.Shows("Stage_1_2_1/_Lock"));
            CharData me = MyUtil.GetCurrentCharData();
            int potions = me._Equip_Potion.Count;
            long coin = UserMgr.Singleton._Coin;

            game.Run("tap Stage_1_1_1 TouchBtn", "wait 3");
            Assert.Equal("MainScene", UnityHost.CurrentScene);
            Assert.Equal("Stage_1_1_1", (string)MainSceneMgr._StageData._StageCodeList[0]);
            Assert.Equal(2, MainSceneMgr.Singleton._MonsterList.Count);

            Fight(game, () => game.Shows("StageClearUI(Clone)"), 300);
            Assert.True(game.Shows("StageClearUI(Clone)"));
            Assert.Equal(1, MainSceneMgr._StageData._CurrentIndex);
            Assert.True(me._Equip_Potion.Count < potions);
            Assert.True(UserMgr.Singleton._Coin >= coin + 100);
            Assert.Equal(20, (int)me._Exp);
            Assert.Equal(1, Count("Item_000020"));
            Assert.True(UserMgr.Singleton._OpenStageList.Contains("Stage_1_2_1"));
            Assert.Equal("Stage_1_2_1", (string)UserMgr.Singleton._NewStageCode);
            Assert.True(game.Shows("StageClearRewardUI(Clone)"));
            Assert.Contains(UserMgr.Singleton._MessageList, x => x._ItemData._ItemCode == "Item_000031");

            game.Run("tap StageClearUI(Clone) GotoLobby", "wait 3");
            Assert.Equal("LobbyScene", UnityHost.CurrentScene);
            Assert.Empty(MainSceneMgr._StageData._StageCodeList);
        }
    }
}
