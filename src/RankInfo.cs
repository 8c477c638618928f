/*
 * Plain data: one rank's name, icon, shop discount and reward list.
 */
using System.Collections.Generic;

//竞技场段位表
public class RankInfo
{
    public int id;
    public string name;
    //商店折扣（百分比）
    public int discount;
    public string icon;
    public List<Reward> rewardList = new List<Reward>();
}
