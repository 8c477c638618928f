/*
 * Checks both start paths. A new save plays through the guide battle by pressing Return until the
 * main menu appears, and the first guide flag is then stored as 1. A prepared save goes straight
 * to the main menu, and rewards and coin spending made afterwards are written to the stored save.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewSavePlaysTheGuideBattleThenTheMainMenu()
    {
        GameHost.Boot();
        Assert.Equal(0, GameManager.savedata.account.guide[0]);
        bool done = GameHost.RunUntil(() =>
        {
            if (MainMenu.GetInstance().transform != null)
            {
                return true;
            }
            // Each round presses Return and steps half a second to move the guide pages and battle
            // along; the loop stops when the menu shows or the limit of 120 runs out.
            Engine.PressKey(KeyCode.Return);
            GameHost.Step(0.5f);
            return false;
        }, 120);
        Assert.True(done);
        Assert.Equal(1, GameManager.savedata.account.guide[0]);
        Assert.Equal(1, SaveData.Load().account.guide[0]);
    }

    [Fact]
    public void LaterStartShowsTheMainMenuAndTheSaveKeepsWhatTheGameChanged()
    {
        GameHost.Boot(save => save.account.coin = 12345);
        Assert.NotNull(MainMenu.GetInstance().transform);
        Assert.Equal(12345, GameManager.savedata.account.coin);

        // 新武将进存档，已有的武将变成碎片(橙色合成数30)，花铜钱都写档
        GameManager.GetInstance().ToGetReward(new List<Reward> { new Reward(RewardType.Hero, 201, 1), new Reward(RewardType.Hero, 101, 1) }, true);
        // The call both checks and spends: the stored coins fall from 12345 to 12000, so money
        // type 1 is the coin total.
        Assert.True(GameManager.GetInstance().IsMoneyEnough(1, 345));
        SaveData loaded = SaveData.Load();
        Assert.NotNull(loaded.GetHeroSave(201));
        Assert.Equal(30, loaded.GetHeroSave(101).piece);
        Assert.Equal(12000, loaded.account.coin);
    }
}
