/*
 * One daily task table row: type and condition value, activity value, lv, name, note and rewards.
 */
using System.Collections.Generic;

//每日任务表
public class DailyTaskInfo
{
    public int id;
    public DailyTaskType type;
    public int condition;
    //行动力
    public int active;
    public int lv;
    public string name;
    public string note;
    public List<Reward> rewardlist = new List<Reward>();
}
