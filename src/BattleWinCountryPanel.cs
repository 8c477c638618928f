/*
 * Singleton panel for a country-war win. Open loads the panel, shows the defeated opponent's name,
 * sets controller c1 to 1 for a counterattack or 0 for an attack, and lists the rewards. No stage
 * progress is saved here.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 国战胜利：打败的对手名字、是攻城还是反击，奖励
/// </summary>
public class BattleWinCountryPanel : BattleResultPanel
{
    private static BattleWinCountryPanel instance;
    public static BattleWinCountryPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new BattleWinCountryPanel();
        }
        return instance;
    }

    public void Open(List<Reward> rewardlist, string name, bool beatback)
    {
        Open("battle", "BattleWinCountryPanel");
        gcom.GetChild("name").text = name;
        SetControllerState("c1", beatback ? 1 : 0);
        ShowRewards(rewardlist);
        Debug.Log("国战胜利：" + name);
    }
}
