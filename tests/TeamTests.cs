/*
 * Tests how heroes are listed and shown in the team-related screens: team slots, the hero
 * chooser's sort orders for team, training and country mission, the dictionary, and the damage
 * report. Each test edits the save's hero, team and mission lists in Boot and then opens the
 * screen through its click handler. Order turns the chooser's icons into save ids in display order
 * so they can be compared with fixed id arrays.
 */
using System.Collections.Generic;
using System.Linq;
using FairyGUI;
using UnityEngine;
using Xunit;

public class TeamTests
{
    static int[] Order(List<HeroIcon> icons)
    {
        return icons.Select(i => i.herosave.id).ToArray();
    }

    [Fact]
    public void TeamBtnShowsTheSavedHeroAndItsSoldiersAndLocksSpecialSlots()
    {
        // Team slot 1 is set to 0, which leaves it empty with the red point on.
        GameHost.Boot(save => { save.account.teamlist[1] = 0; save.account.guide[0] = 5; });
        MainMenu.GetInstance().gcom.GetChild("teamBtn").onClick.Call();
        TeamPanel panel = TeamPanel.GetInstance();
        TeamBtn hero = panel.teambtnlist[0];
        Assert.Equal(102, hero.heroid);
        Assert.Equal("夏侯惇", hero.gcom.GetChild("heroName").text);
        Assert.Equal(1, hero.GetControllerIndex("c1"));
        Assert.Equal((int)Quality.Purple, hero.GetControllerIndex("c2"));
        int soldiers = GameManager.localdata.GetHeroInfo(102).soldiercount;
        // The number of visible soldier children s1 to s4 must equal the soldier count in the
        // hero's table row.
        Assert.Equal(soldiers, new[] { "s1", "s2", "s3", "s4" }.Count(s => hero.gcom.GetChild(s).visible));
        Assert.Equal(1, panel.GetControllerIndex("attr"));
        Assert.Equal("夏侯惇 Lv.1", panel.gcom.GetChild("heroName").text);

        TeamBtn empty = panel.teambtnlist[1];
        Assert.Equal(0, empty.GetControllerIndex("c1"));
        Assert.Equal(1, empty.GetControllerIndex("redpoint"));

        // Slot 6 is locked here, holds no hero, and clicking it opens no special hero panel.
        TeamBtn special = panel.teambtnlist[6];
        Assert.Equal(1, special.GetControllerIndex("lock"));
        Assert.Equal(0, special.heroid);
        special.gcom.onClick.Call();
        Assert.Null(SpecialHeroPanel.GetInstance().transform);
    }

    [Fact]
    public void TeamSlotChoosesFromSortedHeroesThenSavesTheTeam()
    {
        GameHost.Boot(save =>
        {
            // Slot 5 is emptied, and hero 203 is put on a running country mission, so it is listed
            // last in both chooser orders.
            save.account.teamlist[5] = 0;
            save.herolist.Add(new HeroSave(304, 1, 0));
            save.herolist.Add(new HeroSave(203, 1, 0));
            save.herolist.Add(new HeroSave(201, 1, 0));
            save.countrymissionlist[0].state = 1;
            save.countrymissionlist[0].heroIdList = new List<int> { 203 };
        });
        MainMenu.GetInstance().gcom.GetChild("teamBtn").onClick.Call();
        TeamPanel panel = TeamPanel.GetInstance();
        ChooseHeroPanel choose = ChooseHeroPanel.GetInstance();

        // 空位(HeroComparerTeam)：没上阵的按品质、ID在前，上阵的按位置，国家任务中的最后
        panel.teambtnlist[5].gcom.onClick.Call();
        // Picking 203, the hero on the mission, leaves the chooser open; picking the first icon,
        // 201, closes it and saves 201 into slot 5.
        Assert.Equal(new[] { 201, 109, 304, 102, 101, 103, 107, 105, 203 }, Order(choose.iconlist));
        choose.iconlist[8].gcom.onClick.Call();
        Assert.NotNull(choose.transform);
        choose.iconlist[0].gcom.onClick.Call();
        Assert.Null(choose.transform);
        Assert.Equal(201, panel.teambtnlist[5].heroid);
        Assert.Equal(201, SaveData.Load().account.teamlist[5]);

        // 有人的位置(HeroComparerTeamAlreadyHave)：上阵的在前；选了上阵的就互换位置
        panel.teambtnlist[0].gcom.onClick.Call();
        // Slot 0 holds 102; choosing icon 1, team member 101, swaps them, so 101 moves to slot 0
        // and 102 to slot 1.
        Assert.Equal(new[] { 102, 101, 103, 107, 105, 201, 109, 304, 203 }, Order(choose.iconlist));
        choose.iconlist[1].gcom.onClick.Call();
        Assert.Equal(new[] { 101, 102, 103, 107, 105, 201 }, SaveData.Load().account.teamlist);
        Assert.Equal("曹操", panel.teambtnlist[0].gcom.GetChild("heroName").text);
    }

    [Fact]
    public void TrainingAndCountryMissionOrderTheirHeroes()
    {
        GameHost.Boot(save =>
        {
            // Hero 202 at level 100 replaces herolist[5] and takes team slot 5; hero 203 at the
            // same level is not on the team and is listed last.
            save.herolist[5] = new HeroSave(202, 100, 0);
            save.account.teamlist[5] = 202;
            save.herolist.Add(new HeroSave(109, 1, 0));
            save.herolist.Add(new HeroSave(210, 1, 0));
            save.herolist.Add(new HeroSave(304, 50, 0));
            save.herolist.Add(new HeroSave(203, 100, 0));
            save.herolist.Add(new HeroSave(201, 30, 0));
            save.trainlist.Add(new TrainSave { id = 1 });
            save.countrymissionlist[2].infoID = 5;
        });
        // 训练(HeroComparerTrain)：上阵的按位置，其余按品质、等级、ID，满级的最后
        MainMenu.GetInstance().gcom.GetChild("trainBtn").onClick.Call();
        // Slot 0 is opened through n14 to bring up the chooser in its training order.
        TrainPanel.GetInstance().posuilist[0].gcom.GetChild("n14").onClick.Call();
        Assert.Equal(new[] { 102, 101, 103, 107, 105, 202, 201, 109, 304, 210, 203 }, Order(ChooseHeroPanel.GetInstance().iconlist));
        ChooseHeroPanel.GetInstance().gcom.GetChild("backBtn").onClick.Call();
        TrainPanel.GetInstance().Show(false);

        // 国家任务(HeroComparerMissionSend，紫色蜀国3人)：紫色的武将里没上阵的、本阵营的在前，按战力
        MainMenu.GetInstance().gcom.GetChild("countryBtn").onClick.Call();
        // Mission 2 has infoID 5; clicking its icon fills heroIdList automatically, and the test
        // compares the three ids picked and their order.
        CountryPanel.GetInstance().gcom.GetChild("missionBtn").onClick.Call();
        CountryMissionPanel.GetInstance().iconlist[2].onclick();
        Assert.Equal(new List<int> { 203, 109, 202 }, GameManager.savedata.countrymissionlist[2].heroIdList);
    }
    [Fact]
    public void DictionaryButtonChoosesAndOpensTheHerosEntry()
    {
        GameHost.Boot(save => { });
        MainMenu.GetInstance().gcom.GetChild("dicBtn").onClick.Call();
        DicPanel panel = DicPanel.GetInstance();
        DicHeroBtn owned = panel.btnlist[1];
        // Entry 1 shows c3 index 0 while hero 201 shows index 1; one RightArrow from 0 sets
        // chooseIndex 1, and Return opens that hero's detail.
        Assert.Equal(0, owned.GetControllerIndex("c3"));
        Assert.Equal(1, panel.btnlist.Single(b => b.heroinfo.id == 201).GetControllerIndex("c3"));
        Assert.DoesNotContain(panel.btnlist, b => !b.heroinfo.canuse);
        GameHost.Press(KeyCode.RightArrow);
        Assert.Equal(1, panel.chooseIndex);
        Assert.Equal(owned.heroinfo.name, panel.gcom.GetChild("heroName").text);
        GameHost.Press(KeyCode.Return);
        DicDetailPanel detail = DicDetailPanel.GetInstance();
        Assert.Equal(owned.heroinfo.name, detail.gcom.GetChild("heroName").text);
        Assert.Equal("猛将", detail.gcom.GetChild("heroType").text);
        Assert.Equal(owned.heroinfo.name + "，三国时期的著名人物。", detail.gcom.GetChild("des").text);
    }

    [Fact]
    public void DamageReportRowsBarAgainstTheTopDamage()
    {
        GameHost.Boot(save => { });
        MainMenu.GetInstance().gcom.GetChild("levelBtn").onClick.Call();
        LevelDetailPanel.GetInstance().gcom.GetChild("fightBtn").onClick.Call();
        // The battle runs on its own until the no-star win panel appears, bounded by the limit of
        // 200.
        Assert.True(GameHost.RunUntil(() => BattleWinNoStarPanel.GetInstance().transform != null, 200));
        List<Hero> heroes = BattleManager.GetInstance().GetDpsHeroList();
        BattleWinNoStarPanel.GetInstance().gcom.GetChild("dpsBtn").onClick.Call();
        List<HeroDamageUI> rows = DpsPanel.GetInstance().rowlist;
        Assert.Equal(heroes.Count, rows.Count);
        for (int i = 0; i < rows.Count; i++)
        {
            GProgressBar bar = rows[i].gcom.GetChild("slider").asProgress;
            Assert.Equal(heroes[i].info.name, rows[i].gcom.text);
            // Each bar is scaled against the first hero in the list: a hero with 50 dps against a
            // first hero with 200 shows 25, and c1 is 0 for own heroes and 1 for the others.
            Assert.Equal(100f * heroes[i].attribute.dps / heroes[0].attribute.dps, bar.value, 3);
            Assert.Equal(heroes[i].teamtype == TeamType.SELF ? 0 : 1, bar.GetController("c1").selectedIndex);
        }
        Assert.Contains(heroes, h => h.teamtype != TeamType.SELF);
    }
}
