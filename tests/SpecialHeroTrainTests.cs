/*
 * Covers the special hero panel (unlock, level up, step up) and the training panel (slot unlock,
 * countdown, finish, hero choice and a training arrow). Small helpers wrap the shared navigation:
 * Click runs a click handler then advances time, Card maps a 1-based id to its UI, and OpenSpecial
 * and OpenTrain boot with save changes and open their panel. Outcomes are checked in the live UI
 * and also in SaveData.Load, which reads the stored save. That second check shows a change was
 * written to storage, not just held in GameManager.savedata.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using Xunit;

public class SpecialHeroTrainTests
{
    /// <summary>
    /// Each click is followed by a 0.1 second step, so work the handler schedules has run before
    /// the test asserts on it.
    /// </summary>
    static void Click(GObject obj)
    {
        obj.onClick.Call();
        GameHost.Step(0.1f);
    }

    /// <summary>
    /// Hero ids count from 1 while uilist counts from 0, so Card(1) is uilist[0].
    /// </summary>
    static SpecialHeroUI Card(int id)
    {
        return SpecialHeroPanel.GetInstance().uilist[id - 1];
    }

    static void OpenSpecial(Action<SaveData> prepare)
    {
        GameHost.Boot(prepare);
        Click(MainMenu.GetInstance().gcom.GetChild("specialBtn"));
    }

    /// <summary>
    /// Reads the notice's text child; tests call it after a refused action to see which message was
    /// shown.
    /// </summary>
    static string Notice()
    {
        return NoticePanel.GetInstance().gcom.GetChild("text").text;
    }

    // 解锁：第一个要100元宝(确认后扣)，元宝不够不解锁，第二个免费
    [Fact]
    public void UnlockIsPaidFromDiamondsAndRefusedWhenShort()
    {
        // With 150 diamonds, card 1 costs 100 after confirming, leaving 50; that is too few for
        // card 3, while card 2 shows as free.
        OpenSpecial(save => save.account.diamond = 150);
        Assert.Equal("免费", Card(2).priceText.text);
        Click(Card(1).gcom.GetChild("buttonBg"));
        Click(NoticePanel.GetInstance().gcom.GetChild("yesBtn"));
        Assert.NotNull(UnlockHeroPanel.GetInstance().transform);
        Assert.Equal(1, Card(1).GetControllerIndex("c1"));
        Click(Card(3).gcom.GetChild("buttonBg"));
        Click(NoticePanel.GetInstance().gcom.GetChild("yesBtn"));
        // Card 2 is clicked with no yes click after it, yet it ends up unlocked, so a free unlock
        // needs no confirmation.
        Click(Card(2).gcom.GetChild("buttonBg"));
        // The stored save must show 50 diamonds and heroes 1 and 2 but not 3, proving both the
        // spend and the refusal were persisted.
        SaveData saved = SaveData.Load();
        Assert.Equal(50, saved.account.diamond);
        Assert.NotNull(saved.GetSpecialHeroSave(1));
        Assert.NotNull(saved.GetSpecialHeroSave(2));
        Assert.Null(saved.GetSpecialHeroSave(3));
        Assert.Equal(0, Card(3).GetControllerIndex("c1"));
    }

    // 升级扣铜钱、记每日任务、动画数到新战力；铜钱不够或30级不升
    [Fact]
    public void LevelUpTakesCoinsAndIsRefusedWhenShortOrAt30()
    {
        OpenSpecial(save =>
        {
            save.account.coin = 1000;
            save.AddSpecialHero(1);
            save.AddSpecialHero(2);
            save.GetSpecialHeroSave(2).lv = 30;
        });
        // Level 30 is the cap, so the click shows the max-level notice and the card's c1 shows
        // index 3.
        Click(Card(2).gcom.GetChild("buttonBg"));
        Assert.Equal("已升至满级！", Notice());
        Assert.Equal(3, Card(2).GetControllerIndex("c1"));

        // A level-up from 1 hides backBtn while the power count runs; after 3 seconds it is back,
        // power reads 110, and the next price of 600 shows red because 1000 - 500 leaves 500.
        Click(Card(1).gcom.GetChild("buttonBg"));
        Assert.False(SpecialHeroPanel.GetInstance().gcom.GetChild("backBtn").visible);
        GameHost.Step(3);
        Assert.True(SpecialHeroPanel.GetInstance().gcom.GetChild("backBtn").visible);
        Assert.Equal("110", Card(1).powerText.text);
        Assert.Equal("[color=#FF0000]600[/color]", Card(1).priceText.text);
        // This second level-up is refused for lack of coins, so the stored level stays 2, coins
        // stay 500 and the daily counter records one level-up.
        Click(Card(1).gcom.GetChild("buttonBg"));
        SaveData saved = SaveData.Load();
        Assert.Equal(2, saved.GetSpecialHeroSave(1).lv);
        Assert.Equal(30, saved.GetSpecialHeroSave(2).lv);
        Assert.Equal(500, saved.account.coin);
        Assert.Equal(1, saved.dailytaskprogress.specialherouplvtimes);
    }

    // 10级升阶要5个命星石：不够时不升，够了扣材料升到2阶
    [Fact]
    public void StepUpNeedsTheMaterial()
    {
        // At level 10 with 4 of material 22, the card shows c1 index 2 with no red point, and the
        // first step click is refused, leaving step 1.
        OpenSpecial(save =>
        {
            save.AddSpecialHero(1);
            save.GetSpecialHeroSave(1).lv = 10;
            save.AddMaterial(22, 4);
        });
        Assert.Equal(2, Card(1).GetControllerIndex("c1"));
        Assert.Equal(0, Card(1).GetControllerIndex("redpoint"));
        Click(Card(1).gcom.GetChild("buttonBg"));
        GObject stepBtn = SpecialHeroStepPanel.GetInstance().gcom.GetChild("stepBtn");
        Click(stepBtn);
        Assert.Equal(1, GameManager.savedata.GetSpecialHeroSave(1).step);
        // The added fifth unit makes 5, so the next click spends all of them (count 0), reaches
        // step 2, closes the step panel and sets c1 back to 1.
        GameManager.savedata.AddMaterial(22, 1);
        Click(stepBtn);
        Assert.Null(SpecialHeroStepPanel.GetInstance().transform);
        SaveData saved = SaveData.Load();
        Assert.Equal(2, saved.GetSpecialHeroSave(1).step);
        Assert.Equal(0, saved.GetMaterialSave(22).count);
        Assert.Equal(1, Card(1).GetControllerIndex("c1"));
    }

    /// <summary>
    /// guide[0] is set to 4 before the caller's prepare runs, so a test can still override it; the
    /// returned list is the training slot UI in slot order.
    /// </summary>
    static List<TrainPosUI> OpenTrain(Action<SaveData> prepare)
    {
        GameHost.Boot(save =>
        {
            save.account.guide[0] = 4;
            prepare(save);
        });
        Click(MainMenu.GetInstance().gcom.GetChild("trainBtn"));
        return TrainPanel.GetInstance().posuilist;
    }

    // 时间到了的训练位显示结束，没到的倒计时；结束训练武将升到目标等级，位置空出来
    [Fact]
    public void TrainingSlotCountsDownThenIsDone()
    {
        List<TrainPosUI> pos = OpenTrain(save =>
        {
            save.AddTrainSave(1);
            save.AddTrainSave(2);
            save.SetTrainHero(1, 102, 5);
            save.SetTrainHero(2, 103, 5);
            // Slot 1 started 21 minutes ago and slot 2 starts now; the pattern below accepts
            // 00:19:5x or 00:20:00, allowing for seconds that pass during boot.
            save.GetTrainSave(1).traintime = DateTime.Now.AddMinutes(-21).ToString();
        });
        Assert.Equal(3, pos[0].GetControllerIndex("c1"));
        Assert.Equal("训练结束", pos[0].gcom.GetChild("time").text);
        Assert.Equal(1, pos[0].GetControllerIndex("redpoint"));
        Assert.Equal(2, pos[1].GetControllerIndex("c1"));
        Assert.Matches("^00:(19:5\\d|20:00)$", pos[1].gcom.GetChild("time").text);

        // n14 opens the detail of a finished slot; finishBtn raises hero 102 to level 5, clears
        // heroid to 0 and returns the slot to c1 index 1.
        Click(pos[0].gcom.GetChild("n14"));
        Click(TrainDetailPanel.GetInstance().gcom.GetChild("finishBtn"));
        SaveData saved = SaveData.Load();
        Assert.Equal(5, saved.GetHeroSave(102).lv);
        Assert.Equal(0, saved.GetTrainSave(1).heroid);
        Assert.Equal(1, pos[0].GetControllerIndex("c1"));
    }

    // 第一个训练位免费解锁，选武将训练存下目标等级；第二个位置元宝不够不解锁
    [Fact]
    public void HeroPutToTrainingSavesItsTargetLevel()
    {
        // With 50 diamonds, slot 1 unlocks free after yes, while slot 2 is refused with the
        // diamond notice and stays at c1 index 0.
        List<TrainPosUI> pos = OpenTrain(save => save.account.diamond = 50);
        Click(pos[0].gcom.GetChild("n14"));
        Click(NoticePanel.GetInstance().gcom.GetChild("yesBtn"));
        Click(pos[1].gcom.GetChild("n14"));
        Click(NoticePanel.GetInstance().gcom.GetChild("yesBtn"));
        Assert.Equal("元宝不足！", Notice());
        Assert.Equal(0, pos[1].GetControllerIndex("c1"));

        // The now-empty slot 1 hides the train panel and opens the chooser; picking its first icon
        // stores hero 102 with a target level of 5 or 6, so the test takes a range.
        Click(pos[0].gcom.GetChild("n14"));
        Assert.False(TrainPanel.GetInstance().gcom.visible);
        Click(ChooseHeroPanel.GetInstance().iconlist[0].gcom);
        TrainSave saved = SaveData.Load().GetTrainSave(1);
        Assert.Equal(102, saved.heroid);
        Assert.InRange(saved.targetlv, 5, 6);
        Assert.Null(SaveData.Load().GetTrainSave(2));
        Assert.Equal(2, pos[0].GetControllerIndex("c1"));
        Assert.StartsWith("夏侯惇 Lv.1 → Lv.", TrainDetailPanel.GetInstance().gcom.GetChild("heroName").text);
    }

    // 训练场上张辽的弓兵射箭：箭飞到左边190像素处，淡出后销毁
    [Fact]
    public void BowSoldierArrowReachesItsTarget()
    {
        // Hero 107 trains in slot 1; the poll below scans the detail panel's children until the
        // first TrainWeapon appears, giving up after the limit of 6.
        List<TrainPosUI> pos = OpenTrain(save =>
        {
            save.AddTrainSave(1);
            save.SetTrainHero(1, 107, 5);
        });
        Click(pos[0].gcom.GetChild("n14"));
        GComponent ground = TrainDetailPanel.GetInstance().gcom;
        TrainWeapon arrow = null;
        GameHost.RunUntil(() =>
        {
            foreach (GObject c in ground.GetChildren())
            {
                arrow = arrow ?? c.displayObject.gameObject.GetComponentInChildren<TrainWeapon>();
            }
            return arrow != null;
        }, 6);
        Assert.Equal(WeaponType.BOW, arrow.type);
        Vector3 start = arrow.gobj.position;
        // The bow's target is fixed 190 pixels left of where the arrow starts, with the same x
        // reference as its start position.
        Assert.Equal(start.x - 190, arrow.targetpos.x);
        // The arrow must come within 10 units of its target inside the limit of 1; two seconds
        // later it has faded below full alpha, then it must be disposed.
        Assert.True(GameHost.RunUntil(() => Vector3.Distance(arrow.gobj.position, arrow.targetpos) <= 10, 1));
        GameHost.Step(2);
        Assert.True(arrow.GetComponentInChildren<SpriteRenderer>().color.a < 1);
        Assert.True(GameHost.RunUntil(() => arrow.gobj.isDisposed, 5));
    }
}
