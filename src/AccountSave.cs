/*
 * Plain save records with no behaviour: AccountSave holds account progress, lineup and currencies,
 * and DailyTaskProgressSave holds the counters that restart each day. Both guide arrays have ten
 * entries, the rank starts at 1, and everything else starts at the type default.
 */
using System.Collections.Generic;

/// <summary>
/// 账号存档：引导进度、阵容、钱、段位
/// </summary>
public class AccountSave
{
    public string AccountID = string.Empty;
    //各个引导是否完成，guide[0]为新手战斗引导
    public int[] guide = new int[10];
    //各个引导进行到的步骤
    public int[] guidestep = new int[10];
    //上阵武将，6个位置，0为空
    public List<int> teamlist = new List<int>();
    /// <summary>
    /// A new account starts at rank 1, not 0.
    /// </summary>
    public int rank = 1;
    public int coin;
    public int diamond;
    //国家能量
    public int power;
    //累计充值(元)
    public int paycount;
    //存档的日期，到了新的一天挑战次数和每日任务重新开始
    public System.DateTime day;
}

/// <summary>
/// 每日任务进度
/// </summary>
public class DailyTaskProgressSave
{
    public int arenafight;
    public int arenavictory;
    public int countryvictory;
    //每个难度的日常关卡挑战次数
    public List<int> challengediffonce = new List<int>();
    public int specialherouplvtimes;
}
