/*
 * Holds the special hero row that GameManager reads as index 0. Attack is att + attLv × (lv − 1) +
 * attStep × (step − 1).
 */
using System.Collections.Generic;

//大能命星表
public class SpecialHeroInfo
{
    public int id;
    //每阶的名字
    public List<string> name = new List<string>();
    public int att;
    public int attLv;
    public int attStep;
    //每阶的攻击目标数
    public List<int> attNum = new List<int>();
    public float attackcd;
    //每级升级价格
    public List<int> lvUpPrice = new List<int>();
    public int unlockPrice;
    //10级、20级升阶材料
    public int materialID10;
    public int materialNum10;
    public int materialID20;
    public int materialNum20;
}
