/*
 * Singleton panel for a win without a star display. For stage battles, Refresh still saves stage
 * progress with a star count that BattleManager derives from remaining hp. It then opens the
 * panel, clears the description and lists the rewards. SetDes fills in the description afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 胜利(不评星)：奖励和一句说明
/// </summary>
public class BattleWinNoStarPanel : BattleResultPanel
{
    private static BattleWinNoStarPanel instance;
    public static BattleWinNoStarPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new BattleWinNoStarPanel();
        }
        return instance;
    }

    public void Refresh(List<RewardProcess> processList, List<Reward> rewardlist)
    {
        if (BattleManager.GetInstance().battletype == BattleType.LEVEL)
        {
            // The stage result is written to the save before the panel opens.
            SaveLevel(BattleManager.GetInstance().GetStarByHp());
        }
        Open("battle", "BattleWinNoStarPanel");
        // Each Refresh blanks the description, so SetDes must be called after Refresh for its text
        // to show.
        gcom.GetChild("des").text = string.Empty;
        ShowRewards(rewardlist);
        Debug.Log("战斗胜利");
    }

    public void SetDes(string des)
    {
        gcom.GetChild("des").text = des;
    }
}
