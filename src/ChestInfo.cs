/*
 * Holds one parsed chest table row; quality, chestType and country come from table integers by the
 * enums' numbering.
 */
using System.Collections.Generic;

//宝箱表
public class ChestInfo
{
    public int id;
    public string name;
    public Quality quality;
    public ChestType chestType;
    public string des;
    public string desDetail;
    public string icon;
    public Country country;
    //数量范围：最少，最多
    public List<int> count = new List<int>();
    //装备宝箱、装备碎片宝箱里的装备ID
    public List<int> equip = new List<int>();
}
