/*
 * Describes one lineup slot by hero id, level, star and additions, and sums a lineup's power from
 * hero table data plus GameManager's special hero formula.
 */
using System.Collections.Generic;

//阵容里的一个武将：ID、等级、星级、加成（生命、攻击、物防、法防的万分比）
public class HeroIDLV
{
    public int id;
    public int lv;
    public int star;
    public List<int> additionList = new List<int>();

    /// <summary>
    /// Leaves id, lv and star at 0 and additionList empty.
    /// </summary>
    public HeroIDLV()
    {
    }

    public HeroIDLV(int _id, int _lv, int _star)
    {
        id = _id;
        lv = _lv;
        star = _star;
    }

    public int GetFightPower()
    {
        return GameManager.localdata.GetHeroInfo(id).GetFightPower(lv, star, additionList);
    }

    //整个阵容的战力：武将（ID为0的空位不算）加上大能命星（星级为0的不算）
    public static int GetTeamFightPower(List<HeroIDLV> teamlist, List<HeroIDLV> specialherolist)
    {
        int power = 0;
        for (int i = 0; i < teamlist.Count; i++)
        {
            if (teamlist[i].id != 0)
            {
                power += teamlist[i].GetFightPower();
            }
        }
        for (int i = 0; i < specialherolist.Count; i++)
        {
            // In the special list, star holds the stage and is passed as step to GetSpecialPower.
            if (specialherolist[i].star > 0)
            {
                power += GameManager.GetInstance().GetSpecialPower(specialherolist[i].lv, specialherolist[i].star);
            }
        }
        return power;
    }
}
