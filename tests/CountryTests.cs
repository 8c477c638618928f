/*
 * Drives country features and the main menu by calling click handlers directly, stepping frames,
 * then checking panel text, controller indices and the saved file. The tests cover quick-get from
 * the rank-up material panel, mission sending, finishing and countdowns, new-day resets, the
 * new-day robbery and its beat-back, city display and the running hero on the main menu. Each test
 * boots its own prepared save, and several change GameManager.savedata in memory between clicks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FairyGUI;
using UnityEngine;
using Xunit;

public class CountryTests
{
    static void Click(GObject obj)
    {
        // onClick.Call fires the handler without any pointer input. Stepping 0.1 s, about five
        // frames, then lets the panels that were opened update.
        obj.onClick.Call();
        GameHost.Step(0.1f);
    }

    // 升阶界面点材料 -> 快速获得：掉这种材料的关卡，前一关没星时锁着，次数用完不能打
    [Fact]
    public void QuickGetLevelOpensTheDetailOnlyWhenUnlockedAndLeft()
    {
        GameHost.Boot(save =>
        {
            // Special hero 1 at level 10 with two of material 22 reaches the material item that is
            // asserted as "X2".
            save.AddSpecialHero(1);
            save.GetSpecialHeroSave(1).lv = 10;
            save.AddMaterial(22, 2);
        });
        Click(MainMenu.GetInstance().gcom.GetChild("specialBtn"));
        Click(SpecialHeroPanel.GetInstance().uilist[0].gcom.GetChild("buttonBg"));
        GObject material = SpecialHeroStepPanel.GetInstance().materialitem.gcom;
        Click(material);
        QuickGetPanel quick = QuickGetPanel.GetInstance();
        Assert.Equal("命星石 X2", quick.gcom.GetChild("material").asCom.GetChild("title").text);
        Assert.Equal("第一章", quick.levellist[0].gcom.GetChild("mapText").text);
        // Level 4 has no star yet, so the first dropping level is locked. Only a notice appears
        // and no detail panel.
        Click(quick.levellist[0].gcom);
        Assert.Equal("关卡未解锁！", NoticePanel.GetInstance().gcom.GetChild("text").text);
        Assert.Null(LevelDetailPanel.GetInstance().transform);

        // A star on level 4 unlocks level 5. challengeTimes counts the fights already used, and
        // with 3 of 3 used level 5 is refused.
        GameManager.savedata.GetLevelSave(4).star = 1;
        GameManager.savedata.GetLevelSave(5).challengeTimes = 3;
        // Quick-get is opened again before each level click so that it reflects the save that was
        // just changed.
        Click(material);
        Click(quick.levellist[0].gcom);
        Assert.Equal("今日挑战次数已用完！", NoticePanel.GetInstance().gcom.GetChild("text").text);

        // With 2 fights used, one is left and the level detail opens.
        GameManager.savedata.GetLevelSave(5).challengeTimes = 2;
        Click(material);
        Click(quick.levellist[0].gcom);
        Assert.Equal(5, LevelDetailPanel.GetInstance().levelinfo.id);
        // Opening the detail hides quick-get, and Escape on the detail brings quick-get back
        // instead of closing both.
        Assert.False(quick.gcom.visible);
        GameHost.Press(KeyCode.Escape);
        Assert.Null(LevelDetailPanel.GetInstance().transform);
        Assert.True(quick.gcom.visible);

        //表里没有的材料：照样打开，没有关卡掉落
        quick.Show(99);
        Assert.Equal("暂时没有关卡掉落这种材料", quick.gcom.GetChild("tips").text);
    }

    [Fact]
    public void RunningMissionCompletesInTheSaveWhenItsTimeHasPassed()
    {
        GameHost.Boot(save =>
        {
            foreach (CountryMissionSave m in save.countrymissionlist)
            {
                // Every mission is put into the running state (1) with hero 101, starting now.
                m.state = 1;
                m.heroIdList.Add(101);
                m.beginTime = DateTime.Now;
            }
            CountryMissionSave done = save.countrymissionlist[0];
            // The first mission is moved back by its full needTime in minutes plus one second. For
            // example, with a needTime of 30 it began 30 min 1 s ago, so it is already due.
            done.beginTime = DateTime.Now.AddMinutes(-done.GetInfo().needTime).AddSeconds(-1);
        });
        Click(MainMenu.GetInstance().gcom.GetChild("countryBtn"));
        Click(CountryPanel.GetInstance().gcom.GetChild("missionBtn"));
        List<MissionIcon> icons = CountryMissionPanel.GetInstance().iconlist;
        // Controller c1 shows 2 for a finished mission and 1 for a running one, and a running one
        // shows an hh:mm:ss countdown.
        Assert.Equal(2, icons[0].GetControllerIndex("c1"));
        Assert.Contains("已完成", icons[0].gcom.GetChild("bar").asCom.GetChild("text").text);
        Assert.Equal(1, icons[1].GetControllerIndex("c1"));
        Assert.Matches(@"\d\d:\d\d:\d\d", icons[1].gcom.GetChild("bar").asCom.GetChild("text").text);
        SaveData saved = SaveData.Load();
        // Opening the panel writes the finished state to disk, while the second mission stays
        // running.
        Assert.Equal(2, saved.countrymissionlist[0].state);
        Assert.Equal(1, saved.countrymissionlist[1].state);
    }

    // 新的一天：关卡次数(快速获得列表上)和每日任务清零；同一天的存档不变，也没有人来抢
    [Fact]
    public void NewDayResetsChallengesAndDailyCounters()
    {
        GameHost.Boot(save =>
        {
            save.GetLevelSave(4).star = 1;
            save.GetLevelSave(5).challengeTimes = 3;
            save.dailytaskprogress.arenavictory = 2;
            // Setting the account day to yesterday makes the boot handle a new day.
            save.account.day = DateTime.Today.AddDays(-1);
            save.AddSpecialHero(1);
            save.GetSpecialHeroSave(1).lv = 10;
        });
        Click(MainMenu.GetInstance().gcom.GetChild("specialBtn"));
        Click(SpecialHeroPanel.GetInstance().uilist[0].gcom.GetChild("buttonBg"));
        Click(SpecialHeroStepPanel.GetInstance().materialitem.gcom);
        // Level 5 had 3 fights used on the old day, yet the list shows 3 of 3 left because the
        // count was reset.
        Assert.Equal("剩余次数：3/3", QuickGetPanel.GetInstance().levellist[0].gcom.GetChild("challengeTimes").text);
        SaveData saved = SaveData.Load();
        Assert.Equal(0, saved.dailytaskprogress.arenavictory);
        // The day is moved to today so the reset does not run again.
        Assert.Equal(DateTime.Today, saved.account.day);

        // A second Boot writes a fresh save. These values are then kept, and no robbery record is
        // made.
        GameHost.Boot(save =>
        {
            save.GetLevelSave(5).challengeTimes = 3;
            save.dailytaskprogress.arenavictory = 2;
        });
        saved = SaveData.Load();
        Assert.Equal(3, saved.GetLevelSave(5).challengeTimes);
        Assert.Equal(2, saved.dailytaskprogress.arenavictory);
        Assert.Empty(saved.countryfightrecordlist);
    }

    // 新的一天一座城池来抢(最多抢光)：战报里有这一条，反击打赢拿回被抢的铜钱和能量
    [Fact]
    public void NewDayRobberyShowsInHistoryAndBeatBackPaysItBack()
    {
        GameHost.Boot(save =>
        {
            save.account.day = DateTime.Today.AddDays(-1);
            // Power is 5 so that the robbery can take all of it. Heroes at level 30 are there to
            // win the beat-back.
            save.account.power = 5;
            save.herolist.ForEach(h => h.lv = 30);
        });
        // Single requires exactly one robbery record after the new day.
        CountryFightRecordSave record = SaveData.Load().countryfightrecordlist.Single();
        CountryFightSave city = GameManager.savedata.countryfightlist.Find(c => c.aiID == record.aiID);
        // The robbed coins equal the first reward count of the mine info at the robbing city's
        // level.
        Assert.Equal(GameManager.localdata.GetCountryMineInfo(city.lv).rewardList[0].count, record.robbedCoin);
        Assert.Equal(5, record.robbedPower);
        // Both losses are applied to the in-memory account at once: coins go down by robbedCoin
        // and power drops to 0.
        Assert.Equal(10000 - record.robbedCoin, GameManager.savedata.account.coin);
        Assert.Equal(0, GameManager.savedata.account.power);

        Click(MainMenu.GetInstance().gcom.GetChild("countryBtn"));
        Click(CountryPanel.GetInstance().gcom.GetChild("historyBtn"));
        FightRecordItem item = CountryHistoryPanel.GetInstance().itemlist.Single();
        Assert.Equal(record.GetAiInfo().name, item.gcom.GetChild("nametext").text);
        // Clicking the history entry starts the beat-back fight directly.
        Click(item.gcom);
        Assert.True(GameHost.RunUntil(() => BattleWinCountryPanel.GetInstance().transform != null, 150));
        SaveData saved = SaveData.Load();
        // Winning restores the coins to 10000 and the power to 5, and marks the record with
        // recordType 1.
        Assert.Equal(10000, saved.account.coin);
        Assert.Equal(5, saved.account.power);
        Assert.Equal(1, saved.countryfightrecordlist[0].recordType);
    }

    // 派任务只派符合条件(兵种)的空闲武将，不够时提示且不派
    [Fact]
    public void MissionSendsOnlyHeroesThatMeetItsConditions()
    {
        GameHost.Boot(save =>
        {
            // infoID 3 sets the mission whose condition text is asserted below.
            save.countrymissionlist[0].infoID = 3;
            foreach (int id in new[] { 201, 203, 209, 202 })
            {
                // Hero 202 is added at level 1 and the others at level 50.
                save.AddHero(id).lv = id == 202 ? 1 : 50;
            }
        });
        Click(MainMenu.GetInstance().gcom.GetChild("countryBtn"));
        Click(CountryPanel.GetInstance().gcom.GetChild("missionBtn"));
        MissionIcon icon = CountryMissionPanel.GetInstance().iconlist[0];
        Assert.Equal("需要3名 弓兵 武将", icon.gcom.GetChild("conditiontext").text);
        Click(icon.gcom);
        // When too few heroes meet the condition, the notice is shown and the mission stays in
        // state 0.
        Assert.Equal("空闲的武将不够3个！", NoticePanel.GetInstance().gcom.GetChild("text").text);
        Assert.Equal(0, SaveData.Load().countrymissionlist[0].state);

        GameManager.savedata.AddHero(303);
        Click(icon.gcom);
        CountryMissionSave sent = SaveData.Load().countrymissionlist[0];
        Assert.Equal(1, sent.state);
        // The ids are sorted so that the assertion does not depend on the order in which heroes
        // were picked. Hero 202 is picked despite its level 1.
        Assert.Equal(new[] { 107, 202, 303 }, sent.heroIdList.OrderBy(id => id));
    }

    // 完成的任务点一下：奖励进存档一次，换成同难度的可接任务
    [Fact]
    public void FinishedMissionPaysOnceAndIsReplaced()
    {
        GameHost.Boot(save =>
        {
            save.countrymissionlist[0].infoID = 1;
            // State 2 marks the mission as finished and waiting to be collected.
            save.countrymissionlist[0].state = 2;
            save.countrymissionlist[0].heroIdList.Add(101);
        });
        int coin = GameManager.savedata.account.coin;
        Click(MainMenu.GetInstance().gcom.GetChild("countryBtn"));
        Click(CountryPanel.GetInstance().gcom.GetChild("missionBtn"));
        MissionIcon icon = CountryMissionPanel.GetInstance().iconlist[0];
        Click(icon.gcom);
        Assert.Equal("铜钱", ShowAllRewardManager.GetInstance().itemlist[0].reward.GetName());
        SaveData saved = SaveData.Load();
        // The 500 coins reach the save on the first click, and the slot turns into a new mission
        // in state 0 with the same difficulty 1.
        Assert.Equal(coin + 500, saved.account.coin);
        Assert.Equal(0, saved.countrymissionlist[0].state);
        Assert.Equal(1, saved.countrymissionlist[0].GetInfo().difficulty);
        Assert.Equal(0, icon.GetControllerIndex("c1"));

        Click(icon.gcom);
        // A second click on the new mission must not pay again.
        Assert.Equal(coin + 500, SaveData.Load().account.coin);
    }

    // 城池按存档显示(被打过的烽火乱扰，打败的特殊城池不见了)；焦点到特殊城池上它的人开始说话
    [Fact]
    public void CitiesShowTheirSaveAndTheWatchedSpecialCityTalks()
    {
        GameHost.Boot(save =>
        {
            // The first ordinary city is marked as beaten, and so is the second special city.
            save.countryfightlist[0].bad = 1;
            save.countryspecialfightlist[1].bad = 1;
        });
        Click(MainMenu.GetInstance().gcom.GetChild("countryBtn"));
        Click(CountryPanel.GetInstance().gcom.GetChild("fightBtn"));
        List<CityBase> cities = CountryFightPanel.GetInstance().citylist;
        // The beaten city shows c1 index 1 both on itself and on its map point, and an untouched
        // city shows 0.
        Assert.Equal(1, cities[0].GetControllerIndex("c1"));
        Assert.Equal(1, cities[0].point.asCom.GetController("c1").selectedIndex);
        Assert.Equal(cities[0].fightsave.GetAiInfo().name, cities[0].gcom.GetChild("nametext").text);
        Assert.Equal(0, cities[1].GetControllerIndex("c1"));
        Assert.True(cities[3].gcom.visible);
        // The test treats cities[3] and cities[4] as the two special cities, so the beaten second
        // one is hidden.
        Assert.False(cities[4].gcom.visible);

        GObject talk = cities[3].gcom.GetChild("talk1");
        Assert.False(talk.visible);
        // Three presses of RightArrow move the focus along to cities[3].
        for (int i = 0; i < 3; i++)
        {
            GameHost.Press(KeyCode.RightArrow);
        }
        Assert.True(CountryFightPanel.GetInstance().isWatching);
        Assert.True(talk.visible);
        // Watching the first special city clears its isNew flag in the save.
        Assert.False(GameManager.savedata.countryspecialfightlist[0].isNew);
    }

    // 主界面跑过去的主将：过了x=200喊一声，泡泡4秒后销毁，跑到1400停下
    [Fact]
    public void MainMenuRunnerShoutsAndReachesItsTarget()
    {
        // An empty prepare callback still writes a guide-finished save, so the game opens on the
        // main menu.
        GameHost.Boot(save => { });
        MainHero runner = MainMenu.GetInstance().mainherolist[1];
        GComponent menu = MainMenu.GetInstance().gcom;
        // The bubble is found by its text among the menu's direct children, because it has no
        // fixed name.
        Func<GObject> bubble = () => menu.GetChildren().FirstOrDefault(c => c.text == "我们的口号是什么?");
        Assert.True(GameHost.RunUntil(() => bubble() != null, 10));
        GObject talk = bubble();
        // At 3.8 s the bubble still exists and at 4.1 s it is gone, which brackets the 4 s
        // lifetime.
        GameHost.Step(3.8f);
        Assert.False(talk.isDisposed);
        GameHost.Step(0.3f);
        Assert.True(talk.isDisposed);
        Assert.True(GameHost.RunUntil(() => runner.gcom.x > 1399, 20));
        GameHost.Step(1);
        // After one more second the runner's x has stayed within 1399 to 1401, so it stopped at
        // 1400 instead of overshooting.
        Assert.InRange(runner.gcom.x, 1399, 1401);
    }
}
