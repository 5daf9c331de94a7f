/*
 * Starts the game from the title screen with new GameRun instances, sometimes preparing files in
 * the server directory first, and checks where guest login and the version check lead.
 */
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class TitleTests
{
    [Fact]
    public void GuestLoginMakesTheFirstProfileAndAsksForANickname()
    {
        string dir;
        // Only the text before the '$' in the notice file ends up in PlayerPrefs as Notice_Text
        // after login.
        using (GameRun game = new GameRun(null, server => File.WriteAllText(Path.Combine(server, "Notice_usd.txt"), "Welcome$2026-12-01")))
        {
            dir = game.DataDir;
            game.Run("wait 9");
            Assert.True(game.Shows("TitleMgr/_SelectLogin"));
            // Before any login, no login type is stored.
            Assert.Equal("", PlayerPrefs.GetString("LoginType"));

            game.Run("tap TitleMgr GuestLogin", "wait 5");
            Assert.Equal("Guest", PlayerPrefs.GetString("LoginType"));
            Assert.Equal("Welcome", PlayerPrefs.GetString("Notice_Text"));
            Assert.Equal("LobbyScene", UnityHost.CurrentScene);
            Assert.Equal("Char_01", (string)UserMgr.Singleton._CharList[0]._CharBaseCode);
            Assert.True(UserMgr.Singleton._OpenStageList.Contains("Stage_1_1_1"));
            Assert.NotEqual("", (string)UserMgr.Singleton._UniqueId);
            Assert.True(game.Shows("SetNickUI(Clone)"));
        }
        // A second run on the same data directory finds the stored profile and offers the lobby
        // button instead of the login choice.
        using (GameRun game = new GameRun(dir))
        {
            game.Run("wait 9");
            Assert.True(game.Shows("TitleMgr/_GotoLobbyBtn"));
            Assert.False(game.Shows("TitleMgr/_SelectLogin"));
        }
    }

    [Fact]
    public void ANewerServerVersionStopsAtTheUpdatePrompt()
    {
        using (GameRun game = new GameRun(null, server =>
        {
            Directory.CreateDirectory(Path.Combine(server, "IB"));
            // A server version of 2.0 makes Login() stop at the update prompt, so the title scene
            // stays loaded.
            File.WriteAllText(Path.Combine(server, "IB", "Check_Ver.txt"), "2.0");
        }))
        {
            game.Login();
            Assert.True(game.Shows("TitleMgr/_CheckVerUI"));
            Assert.Equal("TitleScene", UnityHost.CurrentScene);
        }
    }
}
