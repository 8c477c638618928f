/*
 * Loads LocalData through a booted game and checks its lookups against the shipped tables. Boot
 * sets guide[1] to 1 before loading, which the tip test depends on. One test uses reflection to
 * require every IList field of LocalData to be non-empty, and it passes the field name as the
 * failure message.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

public class TablesTests
{
    static LocalData Boot()
    {
        GameHost.Boot(save => save.account.guide[1] = 1);
        return GameManager.localdata;
    }

    [Fact]
    public void EveryTableLoadsFromTheShippedFile()
    {
        LocalData data = Boot();
        // Only public fields whose type implements IList are checked, so adding a new list table
        // to LocalData brings it under this test.
        foreach (FieldInfo f in typeof(LocalData).GetFields().Where(f => typeof(IList).IsAssignableFrom(f.FieldType)))
        {
            Assert.True(((IList)f.GetValue(data)).Count > 0, f.Name);
        }
    }

    [Fact]
    public void LevelLookupsAnswerFromTheTables()
    {
        LocalData data = Boot();
        // GetNextLevel returns two numbers; from 3 and 5 they advance to 4 and 6, while from 10
        // the first stays 10.
        Assert.Equal(new[] { 4, 1 }, data.GetNextLevel(3));
        Assert.Equal(new[] { 6, 2 }, data.GetNextLevel(5));
        Assert.Equal(new[] { 10, 2 }, data.GetNextLevel(10));

        // 没打过(0星)的关卡每个奖励都给；装备碎片按品质换成一件该品质的装备
        var rewards = data.GetLevelReward(3);
        // The rewards come in table order; the coin amount is drawn from 200 to 400, so only its
        // range is checked.
        Assert.Equal(new[] { RewardType.Coin, RewardType.Material, RewardType.EquipPiece }, rewards.Select(r => r.type));
        Assert.InRange(rewards[0].count, 200, 400);
        Assert.Equal(3, rewards[1].id);
        Assert.Equal(Quality.Blue, data.GetEquipInfo(rewards[2].id).quality);
    }

    [Fact]
    public void ItemLookupsAnswerFromTheTables()
    {
        LocalData data = Boot();
        Assert.Equal(new[] { 201, 209 }, data.GetHeroInfoByQuaAndCountry(Quality.Orange, Country.Shu).Select(h => h.id));
        Assert.Equal(5, data.GetChest(ChestType.EquipPiece, Quality.Purple, Country.All).id);
        Assert.Equal(3, data.GetMysteryItemInfo(RewardType.HeroPiece, Quality.Orange, 0).id);

        var guide = data.GetGuideText(0);
        Assert.Equal(2, guide.Count);
        Assert.Equal(402, guide[0].heroID);
        Assert.StartsWith("主公", guide[0].guideText);

        // 引导1完成：1xx的提示也能出，2xx的不能；五条出完才重来
        LoadingPanel.GetInstance().loadingTipIndex.Clear();
        // Clearing the shown-tip index first means six calls yield five distinct tips, the sixth
        // repeating one after the pool is spent.
        var tips = Enumerable.Range(0, 6).Select(i => data.GetTips()).ToList();
        Assert.Equal(5, tips.Distinct().Count());
        Assert.Contains("开启加速可以更快地完成战斗。", tips);
        Assert.DoesNotContain("派遣武将完成国家任务可以提升国家等级。", tips);
    }

    [Fact]
    public void UnknownLevelIsLoggedAndNull()
    {
        LocalData data = Boot();
        // Console output is captured to read the message for the unknown id 99; the finally block
        // restores stdout even when the assertion throws.
        StringWriter log = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(log);
        try
        {
            Assert.Null(data.GetLevelInfo(99));
        }
        finally
        {
            Console.SetOut(stdout);
        }
        Assert.Contains("关卡ID为99", log.ToString());
    }
}
