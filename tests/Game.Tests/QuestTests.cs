using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// J25 deliveries, J26 daily quest, J27 achievements, J28 books, J29 mailbox.
public class QuestTests
{
    static GameRun Lobby()
    {
        GameRun game = new GameRun();
        game.Run("wait 9", "tap TitleMgr GuestLogin", "wait 5");
        return game;
    }

    static string Label(string path)
    {
        return UnityHost.Find(path).GetComponent<UILabel>().text;
    }

    static int Cash { get { return (int)UserMgr.Singleton._Cash; } }

    static DeliveryData[] Deliveries { get { return UserMgr.Singleton._MyDeliveryData._DeliveryList.ToArray(); } }

    static int Mail(string itemCode)
    {
        return UserMgr.Singleton._MessageList.Where(m => m._ItemData._ItemCode == itemCode).Sum(m => (int)m._Count);
    }

    [Fact]
    public void J25_AcceptADeliveryAndEnterItsStage()
    {
        using (GameRun game = Lobby())
        {
            game.Run("tap LobbyBtn ShowMasterDetailBoard LobbyBtn", "tap LobbyBtn ShowQuestBoard", "wait 1");
            Assert.Equal(MyUtil.GetConfigDB()._MaxDeliveryCount, UnityHost.Find("DeliveryBoard_UI(Clone)/_QuestListGrid").transform.childCount);
            DeliveryData first = Deliveries[0];
            Assert.Equal(first._RewardCoin.ToString("n0"), Label("DeliverySlot(Clone)/_RewardCoinLabel"));

            game.Run("tap DeliverySlot(Clone) TouchSlot", "tap DetailDeliveryPageUI(Clone) TouchAccept", "wait 1");
            Assert.True(first._Accept);
            game.Run("tap StartDeliveryUI(Clone) TouchGotoDelivery", "wait 1",
                     "tap EquipPotionUI(Clone) AutoEquipHpPotion", "tap EquipPotionUI(Clone) StartStory", "wait 1",
                     "tap " + first._StageCode + " TouchBtn");
            Assert.Equal(StageMode.Delivery, MainSceneMgr._StageData._StageMode);
            Assert.Same(first, MainSceneMgr._StageData._DeliveryData);
            Assert.Equal("NextMap", UnityHost.CurrentScene);
            game.Run("wait 0.05");
            Assert.Equal("MainScene", UnityHost.CurrentScene);
        }
    }

    [Fact]
    public void J29_MailFromTheTestPanelMovesIntoTheInventory()
    {
        using (GameRun game = Lobby())
        {
            game.Run("tap CustomData/_CheatUI ShowGetItemUI", "wait 1", "tap TestGetItemUI(Clone) MakeItem", "tap TestGetItemUI(Clone) DestroyUI");
            Assert.Equal(1, Mail("Item_000001"));
            int before = MyUtil.GetItemCountFromInventory("Item_000001");

            game.Run("tap MainBtn ShowMyMessageUI", "wait 1");
            Assert.False(game.Shows("MessageUI(Clone)/UI/NoMessage"));
            game.Run("tap MessageSlot(Clone) TouchGetBtn");
            Assert.Equal(before + 1, MyUtil.GetItemCountFromInventory("Item_000001"));
            Assert.Empty(UserMgr.Singleton._MessageList);
            Assert.True(game.Shows("MessageUI(Clone)/UI/NoMessage"));
        }
    }

    [Fact]
    public void J29_AFullInventoryKeepsTheRestOfTheMail()
    {
        using (GameRun game = Lobby())
        {
            game.Run("tap CustomData/_CheatUI ShowGetItemUI", "wait 1", "tap TestGetItemUI(Clone) ChangeItemType", "wait 1",
                     "tap TestGetItemUI(Clone) MakeManyItem", "tap TestGetItemUI(Clone) DestroyUI");
            Assert.Equal(100, Mail("Weapon_000001"));
            int free = MyUtil.GetInventoryEmptySlot();

            game.Run("tap MainBtn ShowMyMessageUI", "wait 1", "tap MessageUI(Clone) AllGetMessage");
            Assert.Equal(0, MyUtil.GetInventoryEmptySlot());
            Assert.Equal(100 - free, Mail("Weapon_000001"));
            Assert.Equal("The inventory is full.", Label("Alert_UI(Clone)/_TextLabel"));
        }
    }
}
