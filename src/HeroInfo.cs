/*
 * Holds one row of the hero table and computes fight power from it. GetFightPower clamps the star
 * into the step lists and sums four stats from GetValue. Each stat is the base plus per-level
 * growth, scaled by the step's ratio in parts per ten thousand and then by an optional addition.
 */
using System;
using System.Collections.Generic;

//武将表
public class HeroInfo
{
    public int id;
    public Country country;
    public Quality quality;
    public FightType fighttype;
    public string icon;
    public string name;
    public Gender gender;
    public int hp;
    public int att;
    public int def;
    public int def2;
    public float speed;
    //每级增加
    public int lvhp;
    public int lvatt;
    public int lvdef;
    public int lvdef2;
    //不同阶段（星级）的数值万分比
    public List<int> stephp = new List<int>();
    public List<int> stepatt = new List<int>();
    public List<int> stepdef = new List<int>();
    public List<int> stepdef2 = new List<int>();
    public int soldierid;
    public int soldiercount;
    public string weapon;
    public float attackcd;
    public List<int> fixedequiplist = new List<int>();
    public List<int> fatelist = new List<int>();
    public List<int> skilllist = new List<int>();
    public List<int> talentlist = new List<int>();
    public string sound;
    public string skillsound;
    public float skillSkeleton;
    public bool canuse;

    //战力：某等级、星级、加成（生命、攻击、物防、法防的万分比）下四项属性之和
    public int GetFightPower(int lv, int star, List<int> additions)
    {
        // Clamps star into the range of stephp: star 7 with five steps uses step 4, and star -1
        // uses step 0.
        int step = Math.Min(Math.Max(star, 0), stephp.Count - 1);
        int power = 0;
        power += GetValue(hp, lvhp, stephp[step], lv, additions, 0);
        power += GetValue(att, lvatt, stepatt[step], lv, additions, 1);
        power += GetValue(def, lvdef, stepdef[step], lv, additions, 2);
        power += GetValue(def2, lvdef2, stepdef2[step], lv, additions, 3);
        return power;
    }

    private int GetValue(int basevalue, int lvvalue, int stepper, int lv, List<int> additions, int index)
    {
        // Example: base 100, growth 10, lv 5 and step 12000 give (100+40)*12000/10000 = 168; an
        // addition of 500 makes 176.4, which truncates to 176.
        float value = (basevalue + lvvalue * (lv - 1)) * stepper / 10000f;
        // A missing or short additions list leaves that stat unscaled.
        if (additions != null && additions.Count > index)
        {
            value = value * (10000 + additions[index]) / 10000f;
        }
        return (int)value;
    }
}
