/*
 * Drives the key focus controller with simulated key presses and checks which button has focus and
 * which panel's control takes keys. Each test boots a fresh game with GameHost.Boot and opens
 * panels through their click handlers. Keys then go in through GameHost.Press. Results are read
 * from the control's nowBtn and from the static UIControlG.NowShowControlUITV, which names the
 * control currently receiving input. The grid test uses the shop's six icons, the fallback test
 * rebuilds that table by hand, and the guide test shows that another control's focus stays put
 * while the guide holds the keys.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RemoteTests
{
    [Fact]
    public void KeysMoveTheFocusOverTheShopGridEnterClicksAndBackCloses()
    {
        GameHost.Boot(save => { });
        MainMenu.GetInstance().gcom.GetChild("shopBtn").onClick.Call();
        ShopPanel shop = ShopPanel.GetInstance();
        ControlUITVG control = shop.control;
        List<TVBtnG> btns = control.buttons;
        //3x2: 0 1 2 / 3 4 5，焦点从0开始，1藏起来
        Assert.Equal(6, btns.Count);
        Assert.Same(control, UIControlG.NowShowControlUITV);
        Assert.Same(btns[0], control.nowBtn);
        // Hiding icon 1's component makes its button unselectable, so the next RightArrow from
        // button 0 skips over it and lands on button 2.
        shop.iconlist[1].gcom.visible = false;

        GameHost.Press(KeyCode.RightArrow);
        Assert.Same(btns[2], control.nowBtn);
        GameHost.Press(KeyCode.RightArrow);
        // Button 2 ends the three-wide row, so another RightArrow leaves focus where it is instead
        // of wrapping to the next row.
        Assert.Same(btns[2], control.nowBtn);
        //下一行只有第0列能选时下移到它
        shop.iconlist[4].gcom.visible = false;
        shop.iconlist[5].gcom.visible = false;
        // Straight below button 2 is hidden, so DownArrow falls back to the only selectable cell
        // in that row, column 0, which is button 3.
        GameHost.Press(KeyCode.DownArrow);
        Assert.Same(btns[3], control.nowBtn);
        shop.iconlist[4].gcom.visible = true;
        shop.iconlist[5].gcom.visible = true;
        // UpArrow from button 3 returns to button 0, then RightArrow skips hidden button 1 again;
        // this puts focus back on button 2 for the downward check.
        GameHost.Press(KeyCode.UpArrow);
        GameHost.Press(KeyCode.RightArrow);
        Assert.Same(btns[2], control.nowBtn);
        GameHost.Press(KeyCode.DownArrow);
        Assert.Same(btns[5], control.nowBtn);
        GameHost.Press(KeyCode.LeftArrow);
        Assert.Same(btns[4], control.nowBtn);
        // ischoose follows focus, so the newly focused button is marked and the one just left is
        // cleared.
        Assert.True(btns[4].ischoose);
        Assert.False(btns[5].ischoose);
        //指定左移到第1个按钮
        btns[4].AppointLeftBtn = 1;
        // The appointed target overrides the grid neighbour; a value of 1 sends focus to btns[0],
        // so the value counts buttons from 1.
        GameHost.Press(KeyCode.LeftArrow);
        Assert.Same(btns[0], control.nowBtn);

        // Return clicks the focused button; the notice it opens takes over key input from the
        // shop.
        GameHost.Press(KeyCode.Return);
        NoticePanel notice = NoticePanel.GetInstance();
        Assert.NotNull(notice.transform);
        Assert.Same(notice.control, UIControlG.NowShowControlUITV);
        //返回键按取消：提示框关掉，按键回到商城
        GameHost.Press(KeyCode.Escape);
        // The first Escape closes only the notice, and focus returns to the shop's control rather
        // than the menu.
        Assert.Null(notice.transform);
        Assert.Same(control, UIControlG.NowShowControlUITV);
        // A second Escape closes the shop itself and hands keys back to the main menu's control.
        GameHost.Press(KeyCode.Escape);
        Assert.Null(shop.transform);
        Assert.Same(MainMenu.GetInstance().control, UIControlG.NowShowControlUITV);
    }

    //起点格子空着、面板没有返回键时，方向键照样移动焦点
    [Fact]
    public void KeysMoveWithAnEmptyStartCellOrWithoutABackButton()
    {
        GameHost.Boot(save => { });
        MainMenu.GetInstance().gcom.GetChild("shopBtn").onClick.Call();
        ControlUITVG control = ShopPanel.GetInstance().control;
        List<TVBtnG> btns = control.buttons;
        // The rebuilt table has a null first entry, so no button starts focused and the first
        // press must find a start cell by itself.
        control.refreshButtonsTable(new List<TVBtnG> { null, btns[1], btns[2] }, 3, 3, 0, 0, 0);
        Assert.Null(control.nowBtn);
        GameHost.Press(KeyCode.RightArrow);
        Assert.Same(btns[1], control.nowBtn);
        // Marking the focused button IsAnyKey and removing the panel's back button must not stop
        // RightArrow from moving on to btns[2].
        btns[1].IsAnyKey = true;
        control.backBtn = null;
        GameHost.Step(0.2f);
        GameHost.Press(KeyCode.RightArrow);
        Assert.Same(btns[2], control.nowBtn);
    }

    [Fact]
    public void DuringTheGuideOnlyTheGuideControlTakesKeys()
    {
        GameHost.Boot();
        Guide01 guide = Guide01.GetInstance();
        // The limit argument bounds the wait; the condition holds once the guide control owns the
        // keys and its current page accepts input.
        Assert.True(GameHost.RunUntil(() => UIControlG.IsOnGuideControl && guide.current.canDo, 30));
        GameHost.Press(KeyCode.Return);
        //第2页：技能攒满，引导指着技能按钮，战斗界面的焦点不动
        Assert.True(GameHost.RunUntil(() => UIControlG.IsOnGuideControl && guide.current.canDo, 60));
        ControlUITVG battle = BattlePanel.GetInstance().control;
        TVBtnG focused = battle.nowBtn;
        Assert.Same(battle, UIControlG.NowShowControlUITV);

        // The battle control is still the shown control, yet a RightArrow while the guide holds
        // the keys leaves its focus unchanged.
        GameHost.Press(KeyCode.RightArrow);
        Assert.Same(focused, battle.nowBtn);
        // Return on the guide page moves it to index 2 and releases guide control; only after that
        // does the same arrow move battle focus.
        GameHost.Press(KeyCode.Return);
        Assert.Equal(2, guide.pageindex);
        Assert.False(UIControlG.IsOnGuideControl);
        GameHost.Press(KeyCode.RightArrow);
        Assert.NotSame(focused, battle.nowBtn);
    }
}
