/*
 * One row of the country level table: experience to level up, coin and power storage caps and
 * speeds, icons and rewards.
 */
using System.Collections.Generic;

//国家等级表
public class CountryMineInfo
{
    public int id;
    public int upExp;
    public int coinMaxMemory;
    public int coinSpeed;
    public int powerMaxMemory;
    public int powerSpeed;
    public string coinIcon;
    public string powerIcon;
    public int countryIcon;
    public int countryFightIcon;
    public List<Reward> rewardList = new List<Reward>();
}
