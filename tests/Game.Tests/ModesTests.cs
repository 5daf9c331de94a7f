using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// J41 dungeon tower, J42 league PvP, J43 dice mini game.
public class ModesTests
{
    static GameRun Lobby(Action<string> server = null)
    {
        UserMgr._MaxCharLv = 0;
        MiniGameMgr._GetCash = 0;
        GameRun game = new GameRun(null, server);
        game.Run("wait 9", "tap TitleMgr GuestLogin", "wait 5");
        return game;
    }

    static string Server(GameRun game, string file)
    {
        string path = Path.Combine(game.DataDir, "Server", file);
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }

    static int Count(string item) { return MyUtil.GetItemCountFromInventory(item); }

    const string OpenDice = "tap PotalUI(Clone) TouchMiniGameBtn";

    [Fact]
    public void J43_DiceGamePaysEachWinAndKeepsTheBestScore()
    {
        using (GameRun game = Lobby())
        {
            long coin = (long)UserMgr.Singleton._Coin, cash = (long)UserMgr.Singleton._Cash;
            int keys = Count("Item_000510"), stones = Count("Item_000020"), pieces = Count("Item_000031");
            game.Run("tap LobbyBtn ShowPotalUI", "wait 1", OpenDice, "wait 1", "tap MinigameList(Clone) TouchDiceGame", "wait 3");
            DiceGameUI dice = UnityHost.Find("DiceGameUI").GetComponent<DiceGameUI>();
            for (int i = 0; i < 40 && !game.Shows("DiceGameUI/_GameOverUI"); i++)
                game.Run("tap DiceGameUI TouchBtn DiceGameUI/UI/" + (dice._EnemyDiceValue <= 10 ? "Up" : "Down"), "wait 3");
            Assert.True(game.Shows("DiceGameUI/_GameOverUI"));
            int points = int.Parse(UnityHost.Find("DiceGameUI/_PointLabel").GetComponent<UILabel>().text);
            Assert.True(points > 0);
            // Each win pays its first reward slot: 100 coin, 1 cash, 1 ticket, 1 stone or 1 piece.
            Assert.Equal(points, (int)((long)UserMgr.Singleton._Coin - coin) / 100 + (int)((long)UserMgr.Singleton._Cash - cash)
                + Count("Item_000510") - keys + Count("Item_000020") - stones + Count("Item_000031") - pieces);
            Assert.Equal(points, PlayerPrefs.GetInt("DiceGameBest"));
            Assert.Contains("\"Point\":" + points, Server(game, "IB/TXT/DiceGame_Player.txt"));

            game.Run("tap DiceGameUI TouchTryAgain", "wait 3");
            Assert.False(game.Shows("DiceGameUI/_GameOverUI"));
            Assert.Equal(points.ToString("n0"), UnityHost.Find("DiceGameUI/_LocalBestLabel").GetComponent<UILabel>().text);
            game.Run("tap DiceGameUI GotoLobby", "wait 3");
            Assert.Equal("LobbyScene", UnityHost.CurrentScene);
        }
    }

    [Fact]
    public void J43_AfterThreeCashRewardsNoSlotOffersCash()
    {
        using (GameRun game = Lobby())
        {
            MiniGameMgr._GetCash = 3;
            game.Run("tap LobbyBtn ShowPotalUI", "wait 1", OpenDice, "wait 1", "tap MinigameList(Clone) TouchDiceGame", "wait 3");
            Transform list = UnityHost.Find("DiceGameUI/_RewardList").transform;
            Assert.Equal(10, list.childCount);
            for (int i = 0; i < list.childCount; i++)
                Assert.False(list.GetChild(i).FindChild("Item/Cash").gameObject.activeSelf);
        }
    }
}
