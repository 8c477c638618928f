/*
 * Holds one row of the fixed-equipment table: one bonus type with its base value, per-level and
 * per-step lists, materials, and per-step names and icons.
 */
using System.Collections.Generic;

//固有装备表
public class FixedEquip
{
    public int id;
    public AddType addtype;
    public int add;
    public List<int> addLv = new List<int>();
    public List<int> addStep = new List<int>();
    public List<int> materialID = new List<int>();
    public List<int> materialCount = new List<int>();
    //每阶的名字和图标
    public List<string> name = new List<string>();
    public List<string> icon = new List<string>();
}
