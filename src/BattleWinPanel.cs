/*
 * Singleton panel for a stage win with stars. Refresh saves the result through SaveLevel when type
 * is 0, then opens the panel, sets the "star" controller to the star count and lists the rewards.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡胜利(有星级)：星数和奖励
/// </summary>
public class BattleWinPanel : BattleResultPanel
{
    private static BattleWinPanel instance;
    public static BattleWinPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new BattleWinPanel();
        }
        return instance;
    }

    /// <summary>
    /// type：0关卡结算；star：1-3星；processList：奖励进存档的结果；rewardlist：显示的奖励
    /// </summary>
    public void Refresh(int type, int star, List<RewardProcess> processList, List<Reward> rewardlist)
    {
        // Any type other than 0 only displays the result and saves nothing.
        if (type == 0)
        {
            SaveLevel(star);
        }
        Open("battle", "BattleWinPanel");
        SetControllerState("star", star);
        ShowRewards(rewardlist);
        Debug.Log("战斗胜利：" + star + "星");
    }
}
