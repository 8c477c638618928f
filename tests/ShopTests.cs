/*
 * Checks the shop screens reached from the main menu: the rank shop's icon states, price text and
 * detail opening, and the luck draw's card flip, reward timing and bomb ending. Save values are
 * set inside the Boot callback so the panels read them when they are built. Key input is checked
 * through UIControlG.CanResponseKeyControlUITV, which these tests expect to be false while a card
 * is turning and true again once it finishes.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void RankShopIconShowsTheDiscountAndOpensTheDetailOnlyWhenItCanBuy()
    {
        GameHost.Boot(save =>
        {
            save.account.rank = 3;
            // Item 0 is marked unbuyable, so its c1 controller shows index 1 and a click on it
            // opens no detail panel.
            save.rankshoplist[0].canbuy = false;
            save.rankshoplist[1].count = 2;
        });
        MainMenu.GetInstance().gcom.GetChild("rankShopBtn").onClick.Call();
        ItemShopIcon sold = RankShopPanel.GetInstance().iconlist[0];
        ItemShopIcon icon = RankShopPanel.GetInstance().iconlist[1];
        Assert.Equal(1, sold.GetControllerIndex("c1"));
        sold.gcom.onClick.Call();
        Assert.Null(RankShopDetailPanel.GetInstance().transform);

        // 材料3，单价100铜钱，2个，黄金段位9折
        Assert.Equal("200", icon.gcom.GetChild("priceBefore").text);
        Assert.Equal("180", icon.gcom.GetChild("price").text);
        Assert.Equal(1, icon.GetControllerIndex("c3"));
        Assert.Equal(1, icon.GetControllerIndex("c2"));
        Assert.Equal(0, icon.GetControllerIndex("c1"));
        // Focus starts on icon 0, so one RightArrow reaches icon 1, and Return opens its detail,
        // which carries shop id 2 and the same discounted price.
        GameHost.Press(KeyCode.RightArrow);
        GameHost.Press(KeyCode.Return);
        RankShopDetailPanel detail = RankShopDetailPanel.GetInstance();
        Assert.NotNull(detail.transform);
        Assert.Equal(2, detail.shopid);
        Assert.Equal("180", detail.gcom.GetChild("price").text);
        Assert.Equal(RewardType.Material, detail.reward.type);
    }

    [Fact]
    public void LuckCardFlipsToItsFaceThenGrantsTheReward()
    {
        GameHost.Boot(save => { save.account.rank = 1; });
        MainMenu.GetInstance().gcom.GetChild("luckBtn").onClick.Call();
        LuckBox box = LuckDrawPanel.GetInstance().boxlist[0];
        int diamond = GameManager.savedata.account.diamond;
        // Return opens the first box straight away, but keys are blocked and no diamonds are paid
        // until the flip completes.
        GameHost.Press(KeyCode.Return);
        Assert.True(box.isOpen && !box.isBad);
        Assert.False(UIControlG.CanResponseKeyControlUITV);
        Assert.Equal(diamond, GameManager.savedata.account.diamond);
        // After one second the flip has ended: the back ("pai") is hidden, the face shown, keys
        // return and 10 diamonds are added.
        GameHost.Step(1);
        Assert.False(box.gcom.GetChild("pai").visible);
        Assert.True(box.gcom.GetChild("face").visible);
        Assert.True(UIControlG.CanResponseKeyControlUITV);
        Assert.Equal(diamond + 10, GameManager.savedata.account.diamond);

        //翻牌中途直接设成翻开：翻牌做完，按键恢复
        Card card = new Card();
        // A Card is built over box 2's component; DoOpen(true) starts a turn and blocks keys, and
        // setting opened directly must end the turn and restore input.
        card.Init(LuckDrawPanel.GetInstance().boxlist[2].gcom);
        card.DoOpen(true);
        Assert.False(UIControlG.CanResponseKeyControlUITV);
        card.opened = true;
        Assert.False(card.isOnTurn);
        Assert.True(UIControlG.CanResponseKeyControlUITV);
    }

    [Fact]
    public void BombCardExplodesThenShowsAllCards()
    {
        GameHost.Boot(save => { save.account.rank = 1; });
        MainMenu.GetInstance().gcom.GetChild("luckBtn").onClick.Call();
        LuckDrawPanel panel = LuckDrawPanel.GetInstance();
        // Box 1 is the bomb here; 1.5 seconds later box 8 is still closed, and after another 1.5
        // seconds the tip shows and every box is open with its back hidden.
        panel.boxlist[1].onclick();
        Assert.True(panel.boxlist[1].isBad);
        GameHost.Step(1.5f);
        Assert.False(panel.boxlist[8].isOpen);
        GameHost.Step(1.5f);
        Assert.True(panel.bg.visible);
        Assert.Equal("下次再来挑战吧！", panel.TipsText.text);
        Assert.All(panel.boxlist, b => Assert.True(b.isOpen));
        Assert.False(panel.boxlist[8].gcom.GetChild("pai").visible);
    }
}
