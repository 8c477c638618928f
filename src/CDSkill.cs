/*
 * Tracks one skill's cooldown: Update counts the timer down, and CanUse restarts it at usevalue
 * once it reaches zero.
 */
using UnityEngine;
using System;

//冷却技能
[Serializable]
public class CDSkill{
    public SkillInfo skillinfo;
    public float timecounting;
    public void Update(float deltatime)
    {
        timecounting -= deltatime;
    }

    public bool CanUse()
    {
        if(timecounting <= 0)
        {
            timecounting = skillinfo.usevalue;
            return true;
        }
        return false;
    }
}
