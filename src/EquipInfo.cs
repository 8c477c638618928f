/*
 * Holds one row of the equipment table: identity, quality, country, display text, and lists of
 * bonuses, growth values and upgrade materials.
 */
using System.Collections.Generic;

//装备表
public class EquipInfo
{
    public int id;
    public string name;
    public Quality quality;
    public Country country;
    public List<AddType> addTypes = new List<AddType>();
    public List<int> addValue = new List<int>();
    public List<int> lvValue = new List<int>();
    public List<int> starValue = new List<int>();
    public string icon;
    public string des;
    public List<int> meterialID = new List<int>();
    public List<int> meterialNum = new List<int>();
}
