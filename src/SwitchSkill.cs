/*
 * Switches a skill's buff on while a numeric condition holds and off when it stops holding,
 * running each transition once per change.
 */
using System;
using UnityEngine;

public class SwitchSkill {
    private Role role;
    public SkillInfo skillinfo;
    private Action switchonAct;
    private Action switchoffAct;
    public bool Active = false;

    public SwitchSkill(Role r, SkillInfo skill)
    {
        role = r;
        skillinfo = skill;
        //初始化技能回调
        switchonAct = () =>
        {
            BattlePanel.GetInstance().UseSkill2(role, skill);
            role.attribute.AddBuff(skill.bufftype, skillinfo.buffvalue);
        };
        // The off action is fetched once, at construction, from GetRecoverBuff for the same buff
        // type and value.
        switchoffAct = r.attribute.GetRecoverBuff(skill.bufftype, skill.buffvalue);
    }

    //检查技能触发条件，满足则激活技能
    public void Check(int value)
    {
        // SELFHPLOW and TARGETHPLOW trigger when value is below usevalue, and TARGETHPHIGH when
        // value is at or above it. Any other usetype leaves triggered false, which switches off an
        // active skill. For example, with usevalue 30 and SELFHPLOW, a value of 25 turns the skill
        // on.
        bool triggered = false;
        switch(skillinfo.usetype)
        {
            case UseType.SELFHPLOW:
            case UseType.TARGETHPLOW:
                triggered = (value < skillinfo.usevalue);
                break;
            case UseType.TARGETHPHIGH:
                triggered = (value >= skillinfo.usevalue);
                break;
        }
        if(triggered)
        {
            if (!Active)
            {
                switchonAct();
                Active = true;
            }
        }
        else
        {
            if (Active)
            {
                switchoffAct();
                Active = false;
            }
        }
    }
}
