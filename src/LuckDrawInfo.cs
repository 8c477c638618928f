/*
 * Holds one draw-table row: the rewards offered at a given level.
 */
using System.Collections.Generic;

//抽奖表
public class LuckDrawInfo
{
    public int id;
    public int lv;
    public List<Reward> rewardlist = new List<Reward>();
}
