/*
 * Holds one row of the fate table: the heroes and equipment it links, and the bonuses it grants.
 */
using System.Collections.Generic;

//缘分表
public class FateInfo
{
    public int id;
    public string name;
    public string des;
    public List<int> herolist = new List<int>();
    public int equip;
    public List<AddType> addtypelist = new List<AddType>();
    public List<int> addlist = new List<int>();
}
