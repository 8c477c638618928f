/*
 * Runs whole battles through GameHost and checks the save that each battle writes. Boot levels
 * every hero, and a fight starts either from the level detail panel or inside one Update callback.
 * Finish then waits for the given result panel, confirms it with Return and requires the battle
 * panel to be gone. Assertions reload the save from disk with SaveData.Load, so they check what
 * was written rather than in-memory state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests
{
    static void Boot(int lv, Action<SaveData> more = null)
    {
        GameHost.Boot(save =>
        {
            // Levels are set before `more` runs, so a `more` callback can still override single
            // heroes.
            save.herolist.ForEach(h => h.lv = lv);
            more?.Invoke(save);
        });
    }

    //战斗像按钮点击一样在一帧里开始(预加载的特效在帧尾销毁，不会先跑FixedUpdate)
    static void InFrame(Action start)
    {
        MonoComponent m = new GameObject("start").AddComponent<MonoComponent>();
        m.OnUpdate = () =>
        {
            // OnUpdate is cleared before start() runs, so the battle starts once even though later
            // frames keep calling Update.
            m.OnUpdate = null;
            start();
        };
        // A single FrameTime step is enough to run the queued Update once.
        GameHost.Step(GameHost.FrameTime);
    }

    //跑到结算界面，按确定回主界面
    static void Finish(GPanel result)
    {
        // The limit of 150 s is game time: RunUntil advances frames of 0.02 s and does not wait in
        // real time.
        Assert.True(GameHost.RunUntil(() => result.transform != null, 150));
        GameHost.Press(KeyCode.Return);
        Assert.True(GameHost.RunUntil(() => MainMenu.GetInstance().transform != null, 5));
        // A null transform here means the battle panel was closed when the game went back to the
        // main menu.
        Assert.Null(BattlePanel.GetInstance().transform);
    }

    static List<HeroIDLV> Enemies(int lv, List<int> add)
    {
        List<HeroIDLV> list = new List<HeroIDLV>();
        // These are six fixed enemy ids at one level. Every entry gets the same `add` list
        // instance, not a copy.
        foreach (int id in new[] { 210, 201, 203, 202, 204, 209 })
        {
            HeroIDLV h = new HeroIDLV(id, lv, 0);
            h.additionList = add;
            list.Add(h);
        }
        return list;
    }

    //关卡详情的出战按钮开战
    static void Fight(int id)
    {
        // Refresh fills the detail panel with the level's static info and its save entry, and then
        // Return starts the fight.
        LevelDetailPanel.GetInstance().Refresh(GameManager.localdata.GetLevelInfo(id), GameManager.savedata.GetLevelSave(id), OpenType.Normal);
        GameHost.Press(KeyCode.Return);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(5)]
    [InlineData(1001)]
    public void LevelWinSavesRewardsStarsAndChallenge(int id)
    {
        Boot(30);
        Fight(id);
        LevelInfo level = GameManager.localdata.GetLevelInfo(id);
        // Big or daily levels end on the panel with stars, and the other levels end on the no-star
        // panel.
        Finish(level.isBig || level.isDaily ? BattleWinPanel.GetInstance() : BattleWinNoStarPanel.GetInstance());
        SaveData save = SaveData.Load();
        Assert.True(save.account.coin + save.account.diamond > 10200);
        Assert.Equal(3, save.GetLevelSave(id).star);
        Assert.Equal(1, save.GetLevelSave(id).challengeTimes);
        // Only a win on level 1 moves NewLevelID on, here from 1 to 2. Winning 5 or 1001 leaves it
        // at 1.
        Assert.Equal(id == 1 ? 2 : 1, save.NewLevelID);
        // Only the id above 1000 adds an entry to challengediffonce.
        Assert.Equal(id > 1000 ? 1 : 0, save.dailytaskprogress.challengediffonce.Count);
    }

    // 打赢UnlockLevel[0]：大能命星的上阵位开启
    [Fact]
    public void WinningTheUnlockLevelOpensTheSpecialHeroSlots()
    {
        Boot(30);
        Fight(GameManager.GetInstance().UnlockLevel[0]);
        Finish(BattleWinNoStarPanel.GetInstance());
        Assert.Equal(1, SaveData.Load().account.guide[1]);
        MainMenu.GetInstance().gcom.GetChild("teamBtn").onClick.Call();
        // Index 6 of the team button list is the slot that the win unlocks. Its "lock" controller
        // must be at index 2.
        Assert.Equal(2, TeamPanel.GetInstance().teambtnlist[6].GetControllerIndex("lock"));
    }

    [Fact]
    public void LevelLoseLeavesTheLevelUncleared()
    {
        // Heroes at level 1 against level 10 lose, and the unchanged 10000 coins show that no
        // reward was paid.
        Boot(1);
        Fight(10);
        Finish(BattleLosePanel.GetInstance());
        Assert.Equal(BackMainType.LEVELLOSE, MainMenu.GetInstance().backtype);
        SaveData save = SaveData.Load();
        Assert.Equal(0, save.GetLevelSave(10).star);
        Assert.Equal(10000, save.account.coin);
    }

    [Theory]
    [InlineData(30, 1, true)]
    [InlineData(1, 3, false)]
    public void ArenaCountsFightsAndVictories(int lv, int ai, bool win)
    {
        Boot(lv);
        InFrame(() => BattleManager.GetInstance().StartBattle(GameManager.localdata.GetAiInfo(ai)));
        // arenafight is written as the battle starts, before any result, so it is 1 in both cases.
        Assert.Equal(1, SaveData.Load().dailytaskprogress.arenafight);
        Finish(win ? AIWinPanel.GetInstance() : AILosePanel.GetInstance());
        Assert.Equal(win ? 1 : 0, SaveData.Load().dailytaskprogress.arenavictory);
    }

    [Fact]
    public void CountryWinsSaveTheirResults()
    {
        CountryFightRecordSave record = new CountryFightRecordSave();
        record.id = 1;
        record.aiID = 4;
        record.robbedCoin = 500;
        Boot(30, save => save.countryfightrecordlist.Add(record));
        InFrame(() => BattleManager.GetInstance().StartBattle(GameManager.savedata.GetCountryFightSave(1).GetAiInfo(), 1));
        Finish(BattleWinCountryPanel.GetInstance());
        // The third argument `true` starts the fight from the robbery record, which is the
        // beat-back path.
        InFrame(() => BattleManager.GetInstance().StartBattle(GameManager.savedata.GetCountryFightRecordSave(1).GetAiInfo(), 1, true));
        Finish(BattleWinCountryPanel.GetInstance());
        InFrame(() => BattleManager.GetInstance().StartBattle(GameManager.localdata.GetCountrySpecialFightInfo(1), 1));
        // The des text is read before Finish, because Finish confirms and closes this panel.
        Assert.True(GameHost.RunUntil(() => BattleWinNoStarPanel.GetInstance().transform != null, 150));
        Assert.Equal("黄巾残部已被击败", BattleWinNoStarPanel.GetInstance().gcom.GetChild("des").text);
        Finish(BattleWinNoStarPanel.GetInstance());
        SaveData s = SaveData.Load();
        Assert.Equal(1, s.GetCountryFightSave(1).bad);
        Assert.Equal(1, s.GetCountryFightRecordSave(1).recordType);
        Assert.Equal(1, s.GetCountrySpecialFightSave(1).bad);
        // Only the two fights that end on BattleWinCountryPanel raise countryvictory. The special
        // fight does not.
        Assert.Equal(2, s.dailytaskprogress.countryvictory);
        Assert.Equal(10000 + 300 + 500 + 1000, s.account.coin);
        Assert.Equal(10, s.account.power);
        Assert.Equal(1, s.GetChestSave(4).count);
        // Country fights must not create level save entries.
        Assert.Empty(s.levellist);
    }

    [Fact]
    public void TestBattleWinCountsAsArenaVictory()
    {
        Boot(30);
        // A test battle ends on the arena win panel and so counts as an arena victory.
        InFrame(() => BattleManager.GetInstance().StartBattleTest(Enemies(1, new List<int>())));
        Finish(AIWinPanel.GetInstance());
        Assert.Equal(1, SaveData.Load().dailytaskprogress.arenavictory);
    }

    [Fact]
    public void TimeOutAfter120SecondsLoses()
    {
        //敌人血和防御极高、没有攻击：谁也打不死谁
        Boot(100);
        // The same list is given as additionList to every enemy.
        List<int> add = new List<int> { 100000000, -10000, 100000000, 100000000 };
        InFrame(() => BattleManager.GetInstance().StartBattleTest(Enemies(100, add)));
        // The wait is for FIGHTING so that the 120 s clock is measured from the start of fighting
        // and not from loading.
        Assert.True(GameHost.RunUntil(() => BattleManager.GetInstance().battleprogress == BattleProgress.FIGHTING, 30));
        // These two waits bracket the limit: there is no lose panel within 119 s, but one appears
        // in the next 5 s.
        Assert.False(GameHost.RunUntil(() => AILosePanel.GetInstance().transform != null, 119));
        Assert.True(GameHost.RunUntil(() => AILosePanel.GetInstance().transform != null, 5));
        Assert.True(BattlePanel.GetInstance().gcom.GetChild("timeover").visible);
        // Hero 102 is still found, so the loss came from the timer and not from the team dying.
        Assert.NotNull(BattleManager.GetInstance().GetHeroByID(102));
        Finish(AILosePanel.GetInstance());
    }
}
