//技能表
public class SkillInfo
{
    public int id;
    public string name;
    public string icon;
    public string des;
    public string desDetail;
    public DamageType damagetype;
    //伤害、回复为攻击的百分比
    public int damagevalue;
    public TargetType targetype;
    public float targetvalue;
    public BuffType bufftype;
    public int buffvalue;
    public float bufftime;
    public UseType usetype;
    public int usevalue;
    //"0" 为没有
    public string hitfx;
    public string weapon;

    public SkillInfo()
    {
    }

    /// <summary>
    /// Copies each of the sixteen fields one by one. Any field added to the class must also be
    /// copied here, or copies will carry its default value.
    /// </summary>
    public SkillInfo(SkillInfo other)
    {
        id = other.id;
        name = other.name;
        icon = other.icon;
        des = other.des;
        desDetail = other.desDetail;
        damagetype = other.damagetype;
        damagevalue = other.damagevalue;
        targetype = other.targetype;
        targetvalue = other.targetvalue;
        bufftype = other.bufftype;
        buffvalue = other.buffvalue;
        bufftime = other.bufftime;
        usetype = other.usetype;
        usevalue = other.usevalue;
        hitfx = other.hitfx;
        weapon = other.weapon;
    }

    //对目标有利的buff
    public bool IsGoodBuff()
    {
        // Lists the buff types that help their target. Any type not listed, including NULL and the
        // lowering and damage-over-time types named in GetBuffName, counts as harmful.
        switch (bufftype)
        {
            case BuffType.HPUP:
            case BuffType.ATTUP:
            case BuffType.DEFUP:
            case BuffType.DEF2UP:
            case BuffType.SHIELD:
            case BuffType.GOD:
            case BuffType.INGOREDODGE:
            case BuffType.DMGUP:
            case BuffType.ATTSPEEDUP:
            case BuffType.CRITALUP:
            case BuffType.CRITALDMGUP:
            case BuffType.DODGEUP:
            case BuffType.SP:
            case BuffType.MORETARGER:
            case BuffType.STUNPER:
            case BuffType.ATTLOSEHP:
            case BuffType.CLEARDEBUFF:
                return true;
        }
        return false;
    }

    //目标是整支部队（武将和他的兵）
    public bool IsTeamTarget()
    {
        // Team targets cover the whole unit; every TargetType not listed here returns false.
        switch (targetype)
        {
            case TargetType.SELFTEAM:
            case TargetType.TARGETTEAM:
            case TargetType.RANDSELFTEAM:
            case TargetType.RANDENEMYTEAM:
            case TargetType.FRONTTEAM:
            case TargetType.BACKTEAM:
            case TargetType.ROW:
            case TargetType.LOWHPTEAM:
            case TargetType.RANDSELFTEAMBYSELF:
                return true;
        }
        return false;
    }

    //加buff的音效，战斗中才有
    public string GetBuffSound(BattleProgress progress)
    {
        // Outside the FIGHTING stage, or for a skill with no buff, the empty string is returned.
        // Otherwise IsGoodBuff picks the sound; for example, a POISON skill during a fight gives
        // buff_bad.
        if (progress != BattleProgress.FIGHTING || bufftype == BuffType.NULL)
        {
            return string.Empty;
        }
        if (IsGoodBuff())
        {
            return "buff_good";
        }
        return "buff_bad";
    }

    public string GetBuffName()
    {
        // Maps each buff type to its display name. NULL and any type not listed give the empty
        // string.
        switch (bufftype)
        {
            case BuffType.HPUP:
                return "生命提升";
            case BuffType.ATTUP:
                return "攻击提升";
            case BuffType.DEFUP:
                return "物防提升";
            case BuffType.DEF2UP:
                return "法防提升";
            case BuffType.SHIELD:
                return "护盾";
            case BuffType.GOD:
                return "无敌";
            case BuffType.INGOREDODGE:
                return "必中";
            case BuffType.DMGUP:
                return "伤害提升";
            case BuffType.ATTSPEEDUP:
                return "攻速提升";
            case BuffType.CRITALUP:
                return "暴击提升";
            case BuffType.CRITALDMGUP:
                return "暴伤提升";
            case BuffType.DODGEUP:
                return "闪避提升";
            case BuffType.SP:
                return "怒气提升";
            case BuffType.MORETARGER:
                return "目标增加";
            case BuffType.STUNPER:
                return "击晕提升";
            case BuffType.ATTLOSEHP:
                return "重击";
            case BuffType.ATTDOWN:
                return "攻击降低";
            case BuffType.DEFDOWN:
                return "物防降低";
            case BuffType.DEF2DOWN:
                return "法防降低";
            case BuffType.LOSEHPUP:
                return "易伤";
            case BuffType.ATTSPEEDDOWN:
                return "攻速降低";
            case BuffType.RECOVERDOWN:
                return "治疗降低";
            case BuffType.POISON:
                return "中毒";
            case BuffType.MISS:
                return "致盲";
            case BuffType.STUN:
                return "眩晕";
            case BuffType.BURN:
                return "灼烧";
            case BuffType.CLEARDEBUFF:
                return "净化";
            case BuffType.LOSEHP:
                return "重创";
        }
        return string.Empty;
    }
}
