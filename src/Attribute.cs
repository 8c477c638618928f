/*
 * Holds one combatant's battle stats and the buffs acting on them. Init either takes raw values or
 * derives them from the hero table: base plus per-level growth, a star-stage multiplier, stage or
 * AI bonuses, then talents. After that it sorts skills into lists by trigger. The getters apply
 * private percentage modifiers to attack, both defences and the attack interval. AddBuff applies a
 * buff and returns a closure that undoes it; GetRecoverBuff builds the same closure without
 * applying anything. Each closure undoes exactly one application, so running it twice reverses the
 * buff twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗属性：血、攻、防、移速、攻击间隔，各种几率，技能，buff的加减
/// </summary>
public class Attribute
{
    public int hp;
    public int maxhp;
    public int att;
    public int def;
    public int def2;
    public float speed;
    public float attackcd;
    //能量，满100放大招
    public float sp;
    public int lv = 1;
    public int star;
    //一次攻击的目标数(大能命星)
    public int attnum;
    public int fightpower;

    //命中率(百分比)
    public int attsuccess = 100;
    //闪避率
    public int DodgePer;
    //暴击率
    public int CritalPer;
    //暴击伤害加成
    public int CritalDmgPer;
    //最终伤害加成
    public int FinalDmgPer;
    //受到伤害加成
    public int LoseHpPer;
    //受到治疗加成
    public int RecoverPer;
    //能量获得加成
    public int SpPer;
    //攻击眩晕几率
    public int StunPer;
    //普攻额外扣对方最大生命的百分比
    public int AttackLoseHpPer;

    public bool god;
    public bool Stun;
    public bool ingoreDodge;
    //本场输出
    public int dps;
    //本场击杀
    public int defeat;

    //buff的百分比加成
    private int attPer;
    private int defPer;
    private int def2Per;
    /// <summary>
    /// attSpeedPer does not change attackcd itself; it only appears as a divisor in GetAttCD.
    /// </summary>
    private int attSpeedPer;

    //全部技能，0是大招
    public List<SkillInfo> skillist = new List<SkillInfo>();
    public List<CDSkill> cdskilllist = new List<CDSkill>();
    public List<SwitchSkill> switchskillist = new List<SwitchSkill>();
    //强化别的技能的技能
    public List<SkillInfo> targetskillList = new List<SkillInfo>();

    /// <summary>
    /// 直接给数值(士兵、大能命星)
    /// </summary>
    public void Init(int hp, int att, int def, int def2, float speed, float attackcd)
    {
        // hp and maxhp are set together, so the fighter starts at full health. Buff modifiers,
        // talents and skill lists are left as they are.
        this.hp = hp;
        this.maxhp = hp;
        this.att = att;
        this.def = def;
        this.def2 = def2;
        this.speed = speed;
        this.attackcd = attackcd;
    }

    /// <summary>
    /// 自己的武将：等级、星级来自存档
    /// </summary>
    public void Init(Hero hero, HeroInfo info)
    {
        // The empty additions list means no stage or AI bonus applies. Level and star come from
        // the hero's save entry.
        HeroSave save = GameManager.savedata.GetHeroSave(info.id);
        Init(hero, info, save.lv, save.star, new List<int>());
    }

    /// <summary>
    /// 按表算：基础值，每级成长，星级倍数，关卡/AI的四项万分比加成(血、攻、物防、法防)，天赋，技能
    /// </summary>
    public void Init(Hero hero, HeroInfo info, int lv, int star, List<int> additions)
    {
        this.lv = lv;
        this.star = star;
        speed = info.speed;
        attackcd = info.attackcd;

        //每级加固定值，星级(阶段)是万分比倍数，再乘关卡/AI的万分比加成(同HeroInfo.GetFightPower)
        int step = Mathf.Clamp(star, 0, info.stephp.Count - 1);
        float[] values = new float[4];
        // Example: hp 1000, lvhp 50, lv 3 and stephp[step] 12000 give (1000 + 100) * 12000 *
        // 0.0001 = 1320.
        values[0] = (info.hp + info.lvhp * (lv - 1)) * info.stephp[step] * 0.0001f;
        values[1] = (info.att + info.lvatt * (lv - 1)) * info.stepatt[step] * 0.0001f;
        values[2] = (info.def + info.lvdef * (lv - 1)) * info.stepdef[step] * 0.0001f;
        values[3] = (info.def2 + info.lvdef2 * (lv - 1)) * info.stepdef2[step] * 0.0001f;
        // additions may hold fewer than four entries, and any missing stat keeps a multiplier of
        // 1. Entries after the fourth are ignored. Continuing the example, additions[0] = 5000
        // turns 1320 into 1320 * 1.5 = 1980.
        for (int i = 0; i < additions.Count && i < values.Length; i++)
        {
            values[i] *= 1 + additions[i] * 0.0001f;
        }

        //天赋：固定值先加，万分比再乘
        float[] adds = new float[4];
        float[] pers = new float[4];
        // Talent ids of 0 or below are empty slots. Crit and dodge talents are added onto the
        // existing rates, so calling Init again on the same object adds them again. Talent types
        // without a case are ignored.
        for (int i = 0; i < info.talentlist.Count; i++)
        {
            if (info.talentlist[i] <= 0)
            {
                continue;
            }
            TalentInfo talent = GameManager.localdata.GetTalentInfo(info.talentlist[i]);
            switch (talent.type)
            {
                case AddType.HP:
                    adds[0] += talent.value;
                    break;
                case AddType.ATT:
                    adds[1] += talent.value;
                    break;
                case AddType.DEF:
                    adds[2] += talent.value;
                    break;
                case AddType.DEF2:
                    adds[3] += talent.value;
                    break;
                case AddType.HPPER:
                    pers[0] += talent.value;
                    break;
                case AddType.ATTPER:
                    pers[1] += talent.value;
                    break;
                case AddType.DEFPER:
                    pers[2] += talent.value;
                    break;
                case AddType.DEF2PER:
                    pers[3] += talent.value;
                    break;
                case AddType.CRITAL:
                    CritalPer += talent.value;
                    break;
                case AddType.DODGE:
                    DodgePer += talent.value;
                    break;
            }
        }
        for (int i = 0; i < values.Length; i++)
        {
            // Flat talent values are added before the percentage, so the percentage also scales
            // them. Continuing the example, +20 HP and HPPER 1000 give (1980 + 20) * 1.1 = 2200.
            values[i] = (values[i] + adds[i]) * (1 + pers[i] * 0.0001f);
        }
        // The cast truncates toward zero, and hp starts equal to maxhp.
        hp = maxhp = (int)values[0];
        att = (int)values[1];
        def = (int)values[2];
        def2 = (int)values[3];
        // fightpower comes from the table formula with the same lv, star and additions, not from
        // the stats just computed here.
        fightpower = info.GetFightPower(lv, star, additions);

        //技能：0是大招，其余按使用时机分到各个列表
        for (int i = 0; i < info.skilllist.Count; i++)
        {
            if (info.skilllist[i] <= 0)
            {
                continue;
            }
            SkillInfo skill = GameManager.localdata.GetSkillInfo(info.skilllist[i]);
            skillist.Add(skill);
            if (i == 0)
            {
                continue;
            }
            switch (skill.usetype)
            {
                case UseType.CD:
                    CDSkill cd = new CDSkill();
                    cd.skillinfo = skill;
                    // A cooldown skill's counter starts at its usevalue.
                    cd.timecounting = skill.usevalue;
                    cdskilllist.Add(cd);
                    break;
                case UseType.SELFHPLOW:
                case UseType.TARGETHPLOW:
                case UseType.TARGETHPHIGH:
                    //界面上算战力时没有角色
                    if (hero != null)
                    {
                        switchskillist.Add(new SwitchSkill(hero, skill));
                    }
                    break;
                case UseType.TARGETSKILL:
                    targetskillList.Add(skill);
                    break;
            }
        }
    }

    public float GetHpPercent()
    {
        // A dead or overkilled fighter reports 0 instead of a negative value. For example, hp 250
        // and maxhp 1000 give 25.
        if (hp <= 0)
        {
            return 0;
        }
        return hp * 100f / maxhp;
    }

    public float GetSpPercent()
    {
        // sp itself can rise past 100; only the reported value is capped.
        return sp > 100 ? 100 : sp;
    }

    public float GetAtt()
    {
        // Example: att 200 with attPer 30 gives 260. attPer -100 gives 0.
        return att * (100 + attPer) * 0.01f;
    }

    public float GetDef()
    {
        return def * (100 + defPer) * 0.01f;
    }

    public float GetDef2()
    {
        return def2 * (100 + def2Per) * 0.01f;
    }

    public float GetAttCD()
    {
        // A positive attSpeedPer shortens the interval. With attackcd 1.0, attSpeedPer 25 gives
        // 0.8 and attSpeedPer -50 gives 2.0.
        return attackcd * 100f / (100 + attSpeedPer);
    }

    /// <summary>
    /// 加上buff，返回去掉这个buff的回调
    /// </summary>
    public Action AddBuff(BuffType type, int value)
    {
        switch (type)
        {
            case BuffType.HPUP:
                // Max HP rises by value percent, and current hp rises by the same amount, so
                // damage already taken stays the same. Example: maxhp 1000, hp 600 and value 20
                // give maxhp 1200 and hp 800.
                int newmax = maxhp * (100 + value) / 100;
                hp += newmax - maxhp;
                maxhp = newmax;
                break;
            case BuffType.ATTUP:
                attPer += value;
                break;
            case BuffType.ATTDOWN:
                attPer -= value;
                break;
            case BuffType.DEFUP:
                defPer += value;
                break;
            case BuffType.DEFDOWN:
                defPer -= value;
                break;
            case BuffType.DEF2UP:
                def2Per += value;
                break;
            case BuffType.DEF2DOWN:
                def2Per -= value;
                break;
            case BuffType.ATTSPEEDUP:
                attSpeedPer += value;
                break;
            case BuffType.ATTSPEEDDOWN:
                attSpeedPer -= value;
                break;
            case BuffType.SHIELD:
                // A shield is a negative bonus to damage taken, the exact reverse of LOSEHPUP.
                LoseHpPer -= value;
                break;
            case BuffType.LOSEHPUP:
                LoseHpPer += value;
                break;
            case BuffType.GOD:
                // GOD, INGOREDODGE and STUN are plain flags, not counters. Removing one of two
                // overlapping buffs of the same type clears the flag.
                god = true;
                break;
            case BuffType.INGOREDODGE:
                ingoreDodge = true;
                break;
            case BuffType.DMGUP:
                FinalDmgPer += value;
                break;
            case BuffType.CRITALUP:
                CritalPer += value;
                break;
            case BuffType.CRITALDMGUP:
                CritalDmgPer += value;
                break;
            case BuffType.DODGEUP:
                DodgePer += value;
                break;
            case BuffType.SP:
                SpPer += value;
                break;
            case BuffType.STUNPER:
                StunPer += value;
                break;
            case BuffType.ATTLOSEHP:
                AttackLoseHpPer += value;
                break;
            case BuffType.RECOVERDOWN:
                RecoverPer -= value;
                break;
            case BuffType.MISS:
                attsuccess -= value;
                break;
            case BuffType.STUN:
                Stun = true;
                break;
        }
        // The undo closure is built from the same type and value, so applying and then undoing a
        // buff leaves the numeric fields where they were. Types with no case get an empty closure.
        return GetRecoverBuff(type, value);
    }

    /// <summary>
    /// 去掉这个buff的回调(不加buff)
    /// </summary>
    public Action GetRecoverBuff(BuffType type, int value)
    {
        switch (type)
        {
            case BuffType.HPUP:
                return () =>
                {
                    // This reverses the HPUP formula: 1200 * 100 / 120 = 1000. Current hp is only
                    // cut down to the new maximum, so hp 800 stays 800.
                    maxhp = maxhp * 100 / (100 + value);
                    if (hp > maxhp)
                    {
                        hp = maxhp;
                    }
                };
            case BuffType.ATTUP:
                return () => { attPer -= value; };
            case BuffType.ATTDOWN:
                return () => { attPer += value; };
            case BuffType.DEFUP:
                return () => { defPer -= value; };
            case BuffType.DEFDOWN:
                return () => { defPer += value; };
            case BuffType.DEF2UP:
                return () => { def2Per -= value; };
            case BuffType.DEF2DOWN:
                return () => { def2Per += value; };
            case BuffType.ATTSPEEDUP:
                return () => { attSpeedPer -= value; };
            case BuffType.ATTSPEEDDOWN:
                return () => { attSpeedPer += value; };
            case BuffType.SHIELD:
                return () => { LoseHpPer += value; };
            case BuffType.LOSEHPUP:
                return () => { LoseHpPer -= value; };
            case BuffType.GOD:
                return () => { god = false; };
            case BuffType.INGOREDODGE:
                return () => { ingoreDodge = false; };
            case BuffType.DMGUP:
                return () => { FinalDmgPer -= value; };
            case BuffType.CRITALUP:
                return () => { CritalPer -= value; };
            case BuffType.CRITALDMGUP:
                return () => { CritalDmgPer -= value; };
            case BuffType.DODGEUP:
                return () => { DodgePer -= value; };
            case BuffType.SP:
                return () => { SpPer -= value; };
            case BuffType.STUNPER:
                return () => { StunPer -= value; };
            case BuffType.ATTLOSEHP:
                return () => { AttackLoseHpPer -= value; };
            case BuffType.RECOVERDOWN:
                return () => { RecoverPer += value; };
            case BuffType.MISS:
                return () => { attsuccess += value; };
            case BuffType.STUN:
                return () => { Stun = false; };
        }
        //中毒、灼烧等没有属性变化
        return () => { };
    }
}
