/*
 * Base class for battle result panels. Init wires the OK button and a damage-statistics button
 * into two-column remote navigation, with OK also acting as back. Subclasses open their panel,
 * list rewards with ShowRewards and, for stage wins, record progress with SaveLevel. Closing
 * disposes the panel, restores the time scale, ends the battle through BattleManager, unloads the
 * scene and shows MainMenu once unloading has finished.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 战斗结算界面的基类：显示奖励，确定按钮结束战斗、卸载场景、回主界面
/// </summary>
public class BattleResultPanel : GPanel
{
    public override void Init(GComponent c)
    {
        base.Init(c);
        GObject okBtn = gcom.GetChild("okBtn");
        okBtn.onClick.Add(Close);
        //伤害统计：这场战斗每个武将的伤害(HeroDamageUI)
        List<TVBtnG> btns = new List<TVBtnG>();
        btns.Add(UIManager.GetInstance().AddTvBtnG(okBtn));
        btns.Add(AddButton("dpsBtn", () => DpsPanel.GetInstance().Show(true)));
        SetControl(btns, 2, okBtn);
    }

    /// <summary>
    /// 奖励格子放进list
    /// </summary>
    protected void ShowRewards(List<Reward> rewardlist)
    {
        GComponent listcom = gcom.GetChild("list").asCom;
        for (int i = 0; i < rewardlist.Count; i++)
        {
            GComponent itemcom = UIPackage.CreateObject("Lib", "RewardItem").asCom;
            listcom.AddChild(itemcom);
            // Rewards sit in one row 120 units apart, with no wrapping.
            itemcom.SetPosition(i * 120, 0, 0);
            RewardItem item = new RewardItem();
            item.Init(itemcom);
            item.Refresh(rewardlist[i], 2);
        }
    }

    /// <summary>
    /// 关卡胜利：关卡存档留下更好的星数，今天多挑战一次，写档
    /// </summary>
    protected void SaveLevel(int star)
    {
        LevelSave save = GameManager.savedata.GetLevelSave(BattleManager.GetInstance().currentlevel.id);
        // Only the best star count is kept, but every win adds a challenge. A stage saved with 2
        // stars that is won with 3 becomes 3; won with 1, it stays 2.
        save.star = Mathf.Max(save.star, star);
        save.challengeTimes++;
        //打赢UnlockLevel[0]：大能命星的上阵位开启
        if (save.id == GameManager.GetInstance().UnlockLevel[0] && GameManager.savedata.account.guide[1] == 0)
        {
            // Because the flag must still be 0, this unlock happens only the first time.
            GameManager.savedata.account.guide[1] = 1;
        }
        GameManager.savedata.Save();
    }

    private void Close()
    {
        Dispose();
        // Normal time is restored before the battle ends, so the menu does not keep whatever speed
        // the battle left.
        Time.timeScale = 1;
        BattleManager.GetInstance().EndBattle();
        // MainMenu opens only in the unload callback, after the battle scene is gone.
        LoadingPanel.GetInstance().UnloadScene(() =>
        {
            MainMenu.GetInstance().Show(true);
        });
    }
}
