/*
 * Checks the guide pages: the typing effect, the skill page that pauses the battle, resuming from
 * a saved step, quitting from the guide and the one-time country mission guide. BootAtGuidePage
 * boots without a prepared save so the first guide runs. It then waits until the current page can
 * be continued, so later Return presses are taken by the guide.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using Xunit;

public class GuideTests
{
    static Guide01 BootAtGuidePage(System.Action<SaveData> prepare = null)
    {
        GameHost.Boot(prepare);
        Guide01 guide = Guide01.GetInstance();
        // A page counts as ready only when it exists, is marked canDo and shows its continue
        // button. The wait is at most 60 s.
        Assert.True(GameHost.RunUntil(() => guide.current != null && guide.current.canDo && guide.current.gcom.GetChild("ContinueBtn").visible, 60));
        return guide;
    }

    [Fact]
    public void TyperTypesColourTagAndNewLineOverTimeThenCallsBack()
    {
        GuideCom page = BootAtGuidePage().current;
        GTextField title = page.gcom.GetChild("title").asTextField;
        int called = 0;
        // The C# text holds a backslash-n pair, and the typing turns it into a real newline. The
        // colour tag stays whole while the characters inside it appear one at a time.
        page.AddTypingEffect(new GuideTextInfo { guideText = "[color=#FF0000]黄巾[/color]来\\n战", pos = 0, heroID = 101 }, () => called++);
        Assert.False(page.gcom.GetChild("ContinueBtn").visible);
        List<string> shown = new List<string>();
        // One entry is recorded each time the title changes, to capture the steps of the typing.
        Assert.True(GameHost.RunUntil(() =>
        {
            if (shown.Count == 0 || shown[shown.Count - 1] != title.text)
            {
                shown.Add(title.text);
            }
            return called > 0;
        }, 5));
        // The extra half second checks that the callback runs only once.
        GameHost.Step(0.5f);
        Assert.Equal(1, called);
        Assert.Contains("[color=#FF0000]黄[/color]", shown);
        Assert.Contains("[color=#FF0000]黄巾[/color]来\n", shown);
        Assert.Equal("[color=#FF0000]黄巾[/color]来\n战", title.text);
        Assert.True(shown.Count >= 5);
        Assert.True(page.canDo);
        Assert.True(page.gcom.GetChild("ContinueBtn").visible);

        //打完一句接着打下一句
        page.AddTypingEffect(new GuideTextInfo { guideText = "一", pos = 0, heroID = 101 }, () =>
            page.AddTypingEffect(new GuideTextInfo { guideText = "二", pos = 0, heroID = 101 }, () => called++));
        Assert.True(GameHost.RunUntil(() => called == 2, 3));
        Assert.Equal("二", title.text);

        //没有文字框的引导页：不打字，可以继续
        GComponent c = UIPackage.CreateObject("Lib", "guidePage").asCom;
        c.RemoveChild(c.GetChild("title"));
        GRoot.inst.AddChild(c);
        GuideCom untitled = new GuideCom();
        untitled.Init(c);
        // A page without a title field and with null info skips typing and can be continued at
        // once.
        untitled.AddTypingEffect(null);
        Assert.True(untitled.canDo);
    }

    [Fact]
    public void GuideBattleGoesPageByPageDigsHoleAtSkillAndSavesEachStep()
    {
        Guide01 guide = BootAtGuidePage();
        GuideCom page0 = guide.current;
        Assert.Equal(guide.guideTextList[0].guideText, page0.gcom.GetChild("title").text);
        Assert.Equal(BattleProgress.READY, BattleManager.GetInstance().battleprogress);

        GameHost.Press(KeyCode.Return);
        // Return on the first page closes it and saves step 1 before the next page appears.
        Assert.Null(page0.transform);
        Assert.Equal(1, SaveData.Load().account.guidestep[0]);

        Assert.True(GameHost.RunUntil(() => guide.current != page0, 60));
        GuideCom page1 = guide.current;
        GObject hole = page1.gcom.GetChild("mask").asCom.GetChild("graph");
        GObject drag = page1.gcom.GetChild("drag");
        // The skill page pauses the game by setting timeScale to 0, and it cannot continue until
        // its typing ends.
        Assert.Equal(0, Time.timeScale);
        Assert.False(page1.canDo);
        Assert.False(drag.visible);
        // The button whose sp bar is full is the skill the page points at.
        SkillBtn btn = BattlePanel.GetInstance().skillbtnlist.Find(b => b.gcom.GetChild("sp").asProgress.value >= 100);
        Vector3 pos = btn.gcom.TransformPoint(Vector2.zero, page1.gcom);
        Assert.Equal(pos, hole.position);
        // The hole and the continue button lie exactly over the skill button and have its width,
        // so pressing Return there casts the skill.
        Assert.Equal(pos, page1.gcom.GetChild("ContinueBtn").position);
        Assert.Equal(btn.gcom.width, page1.gcom.GetChild("ContinueBtn").width);
        // The hand sits at the top centre of the button, converted into the drag component's
        // coordinates.
        Assert.Equal((Vector3)btn.gcom.TransformPoint(new Vector2(btn.gcom.width / 2f, 0), drag), drag.asCom.GetChild("hand").position);

        Assert.True(GameHost.RunUntil(() => page1.canDo && drag.visible && page1.gcom.GetChild("ContinueBtn").visible, 5));
        Assert.Equal(guide.guideTextList[1].guideText, page1.gcom.GetChild("title").text);
        GameHost.Press(KeyCode.Return);
        Assert.Equal(2, SaveData.Load().account.guidestep[0]);
        // Continuing casts the skill: skillOver is set, time runs again and sp drops below 100.
        Assert.True(guide.skillOver);
        Assert.NotEqual(0, Time.timeScale);
        Assert.True(btn.gcom.GetChild("sp").asProgress.value < 100);
    }

    [Fact]
    public void GuideResumesAtTheSavedStep()
    {
        Guide01 guide = BootAtGuidePage(save =>
        {
            // The guide is not finished and step 1 is saved, so the guide opens directly on the
            // second text with the game already paused.
            save.account.guide[0] = 0;
            save.account.guidestep[0] = 1;
        });
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(guide.guideTextList[1].guideText, guide.current.gcom.GetChild("title").text);
        Assert.False(guide.current.gcom.parent.GetChildAt(0).visible);
    }

    [Fact]
    public void CloseAsksToQuitTheGame()
    {
        BootAtGuidePage();
        // Escape opens the quit notice and takes control away from the guide.
        GameHost.Press(KeyCode.Escape);
        Assert.NotNull(NoticePanel.GetInstance().transform);
        Assert.False(UIControlG.IsOnGuideControl);

        // Return on the notice's first selection closes it without quitting and gives control back
        // to the guide.
        GameHost.Press(KeyCode.Return);
        Assert.Null(NoticePanel.GetInstance().transform);
        Assert.True(UIControlG.IsOnGuideControl);
        Assert.False(Application.quitRequested);

        GameHost.Press(KeyCode.Escape);
        // Moving left first makes Return choose quitting.
        GameHost.Press(KeyCode.LeftArrow);
        GameHost.Press(KeyCode.Return);
        Assert.True(Application.quitRequested);
    }

    // 打赢UnlockLevel[1]后第一次打开国家任务：说明，指着第一个任务派出(只剩10秒)，完成后最后一页，关掉后不再引导
    [Fact]
    public void CountryGuideSendsTheFirstMissionForTenSecondsOnce()
    {
        GameHost.Boot(save => { });
        // A star on UnlockLevel[1] before the mission panel opens is what triggers the country
        // guide.
        GameManager.savedata.GetLevelSave(GameManager.GetInstance().UnlockLevel[1]).star = 1;
        MainMenu.GetInstance().gcom.GetChild("countryBtn").onClick.Call();
        CountryPanel.GetInstance().gcom.GetChild("missionBtn").onClick.Call();
        GuideCountry guide = GuideCountry.GetInstance();
        MissionIcon icon = CountryMissionPanel.GetInstance().iconlist[0];
        // The first mission shows a 10-second time during the guide.
        Assert.Equal("10秒钟", icon.gcom.GetChild("timetext").text);
        for (int page = 0; page < 3; page++)
        {
            Assert.True(GameHost.RunUntil(() => guide.current.transform != null && guide.current.canDo && guide.current.gcom.GetChild("ContinueBtn").visible, 5));
            Assert.Equal(guide.guideTextList[page].guideText, guide.current.gcom.GetChild("title").text);
            // guidestep[2] equals the index of the page being shown, so each page is saved as it
            // opens.
            Assert.Equal(page, SaveData.Load().account.guidestep[2]);
            if (page == 1)
            {
                Assert.Equal((Vector3)icon.gcom.TransformPoint(Vector2.zero, guide.current.gcom), guide.current.gcom.GetChild("mask").asCom.GetChild("graph").position);
            }
            GameHost.Press(KeyCode.Return);
            if (page == 1)
            {
                // Continuing on page 1 sends the mission. The countdown reads 10 or 9 depending on
                // the frames that have passed.
                Assert.Equal(1, icon.save.state);
                Assert.Matches("00:00:(09|10)", icon.gcom.GetChild("bar").asCom.GetChild("text").text);
                GameHost.Step(1);
                Assert.Null(guide.current.transform);
                // Moving beginTime back 10 s finishes the mission without waiting for it.
                icon.save.beginTime = icon.save.beginTime.AddSeconds(-10);
            }
        }
        Assert.True(guide.guideOver);
        Assert.False(UIControlG.IsOnGuideControl);
        Assert.Equal(1, SaveData.Load().account.guide[2]);
        Assert.Equal(2, SaveData.Load().countrymissionlist[0].state);

        CountryMissionPanel.GetInstance().Show(false);
        // Closing and reopening the mission panel must not show the guide again.
        CountryPanel.GetInstance().gcom.GetChild("missionBtn").onClick.Call();
        Assert.Null(guide.transform);
    }
}
