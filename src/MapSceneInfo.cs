/*
 * Holds one map row with its levels both as objects and as IDs; isNight is stored as an integer.
 */
using System.Collections.Generic;

//地图表（主线地图和每日副本）
public class MapSceneInfo
{
    public int id;
    public string name;
    public int isNight;
    public string note;
    public int usePower;
    public List<LevelInfo> LevelList = new List<LevelInfo>();
    public List<int> LevelIds = new List<int>();
    //三个星级宝箱的奖励
    public List<List<Reward>> rewardlist = new List<List<Reward>>();
}
