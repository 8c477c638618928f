/*
 * Describes an AI lineup and measures it. GetBestHero scans the non-empty team slots for the
 * highest fight power and returns that hero's table info from localdata. GetFightPower passes both
 * lists to HeroIDLV's team formula.
 */
using System.Collections.Generic;

//竞技场、国战的AI阵容
public class AiInfo
{
    public int id;
    public string name;
    public int rank;
    public int countryLv;
    public List<HeroIDLV> teamlist = new List<HeroIDLV>();
    public List<HeroIDLV> specialherolist = new List<HeroIDLV>();

    //阵容里战力最高的武将
    public HeroInfo GetBestHero()
    {
        HeroIDLV best = null;
        // Starting below zero lets a hero with power 0 still be picked. Because the test is
        // strictly greater, a tie keeps the earlier slot.
        int bestpower = -1;
        for (int i = 0; i < teamlist.Count; i++)
        {
            if (teamlist[i].id == 0)
            {
                continue;
            }
            int power = teamlist[i].GetFightPower();
            if (power > bestpower)
            {
                bestpower = power;
                best = teamlist[i];
            }
        }
        return GameManager.localdata.GetHeroInfo(best.id);
    }

    public int GetFightPower()
    {
        return HeroIDLV.GetTeamFightPower(teamlist, specialherolist);
    }
}
