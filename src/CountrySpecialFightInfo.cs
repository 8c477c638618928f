/*
 * One special-fight table row. GetAiInfo wraps its id, name and hero lists in a new AiInfo; the
 * lists are shared by reference, not copied.
 */
using System.Collections.Generic;

//国战特殊战斗表
public class CountrySpecialFightInfo
{
    public int id;
    public int type;
    public int diff;
    public string name;
    public string name2;
    public string des;
    public string win;
    public List<HeroIDLV> teamlist = new List<HeroIDLV>();
    public List<HeroIDLV> specialherolist = new List<HeroIDLV>();
    public List<Reward> rewardList = new List<Reward>();

    //按自己的阵容做一个AI
    public AiInfo GetAiInfo()
    {
        AiInfo ai = new AiInfo();
        ai.id = id;
        ai.name = name;
        ai.teamlist = teamlist;
        ai.specialherolist = specialherolist;
        return ai;
    }
}
