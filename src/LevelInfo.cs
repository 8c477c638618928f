/*
 * Holds one row of the level table, for both main and daily levels, with the enemy team and its
 * fight power.
 */
using System.Collections.Generic;

//关卡表（主线关卡和每日副本关卡）
public class LevelInfo
{
    public int id;
    //界面上展示的武将ID
    public int bestHero;
    public string name;
    public string des;
    public bool isBig;
    public bool isDaily;
    public bool lookLeft;
    public HardLevel hardLevel;
    public int mapID;
    public List<HeroIDLV> teamlist = new List<HeroIDLV>();
    public List<HeroIDLV> specialherolist = new List<HeroIDLV>();
    public List<RewardChance> rewardChanceList = new List<RewardChance>();

    //展示的武将：阵容里的 bestHero，没有就是第一个
    public HeroIDLV GetShowHero()
    {
        HeroIDLV first = null;
        // Skips empty slots (id 0) and returns the bestHero entry if it is there, otherwise the
        // first non-empty one, or null. Team [0, 3, 7] with bestHero 7 returns 7; with bestHero 9
        // it returns 3.
        for (int i = 0; i < teamlist.Count; i++)
        {
            if (teamlist[i].id == 0)
            {
                continue;
            }
            if (teamlist[i].id == bestHero)
            {
                return teamlist[i];
            }
            if (first == null)
            {
                first = teamlist[i];
            }
        }
        return first;
    }

    public int GetFightPower()
    {
        return HeroIDLV.GetTeamFightPower(teamlist, specialherolist);
    }
}
