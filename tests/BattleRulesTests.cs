using System.Collections.Generic;
using System.Linq;
using FairyGUI;
using UnityEngine;
using Xunit;

public class BattleRulesTests
{
    BattleManager bm;
    Hero me;
    Hero foe;

    //关卡3开打(101 为 3 级 1 星)，停在开战那一帧：之后不走帧就不会有别的伤害
    void Fight()
    {
        foreach (System.Type t in typeof(GameManager).Assembly.GetTypes())
        {
            foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
            {
                if (f.FieldType == t && t.TypeInitializer == null)
                {
                    f.SetValue(null, null);
                }
            }
        }
        GameHost.Boot(save =>
        {
            save.account.guide[3] = 1;
            save.GetHeroSave(101).lv = 3;
            save.GetHeroSave(101).star = 1;
        });
        bm = BattleManager.GetInstance();
        MonoComponent m = new GameObject("start").AddComponent<MonoComponent>();
        m.OnUpdate = () =>
        {
            m.OnUpdate = null;
            bm.StartBattle(GameManager.localdata.GetLevelInfo(3));
        };
        Assert.True(GameHost.RunUntil(() => bm.battleprogress == BattleProgress.FIGHTING, 30));
        me = bm.GetHeroByID(101);
        foe = Find(403);
        me.attribute.CritalPer = 0;
    }

    Hero Find(int id)
    {
        return bm.GetDpsHeroList().First(h => h.info.id == id);
    }

    int Hit(SkillInfo skill)
    {
        foe.attribute.hp = foe.attribute.maxhp;
        foe.loseHp(me, skill);
        return foe.attribute.maxhp - foe.attribute.hp;
    }

    //不走帧，buff按每帧的时间走过seconds秒
    static void Pass(Role r, float seconds)
    {
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            r.CheckBuffState();
        }
    }

    static SkillInfo Skill(int id)
    {
        return GameManager.localdata.GetSkillInfo(id);
    }

    [Fact]
    public void StatsComeFromTableLevelStarAndTalents()
    {
        Fight();
        //(1800+60*2)*1.2 再加天赋生命10%；(150+5*2)*1.2 再加天赋攻击20
        Assert.Equal(2534, me.attribute.maxhp);
        Assert.Equal(212, me.attribute.att);
        //敌将3级0星：1200+60*2 再加天赋生命200
        Assert.Equal(1520, foe.attribute.hp);
        Assert.Equal(66, foe.attribute.def);
        Assert.Equal(44, foe.attribute.def2);
        Assert.Equal(3, me.soldierlist.Count);
    }

    [Fact]
    public void HitsFollowDefenceMissDodgeCritAndGod()
    {
        Fight();
        Attribute a = me.attribute;
        Attribute f = foe.attribute;
        float att = a.GetAtt();
        float normal = att * att / (att + f.def);
        float skill = att * att / (att + f.def2) * 2;
        Assert.Equal((int)normal, Hit(null));
        Assert.Equal((int)skill, Hit(Skill(1)));
        //重创：另扣最大生命5%
        Assert.Equal((int)(f.maxhp * 0.05f) + (int)(skill / 2), Hit(Skill(24)));
        a.attsuccess = 0;
        Assert.Equal(0, Hit(null));
        Assert.Equal((int)skill, Hit(Skill(1)));
        a.ingoreDodge = true;
        Assert.Equal((int)normal, Hit(null));
        a.ingoreDodge = false;
        a.attsuccess = 100;
        f.DodgePer = 100;
        Assert.Equal(0, Hit(null));
        Assert.Equal((int)skill, Hit(Skill(1)));
        f.DodgePer = 0;
        a.CritalPer = 100;
        a.CritalDmgPer = 50;
        Assert.Equal((int)(normal * 2), Hit(null));
        a.CritalPer = 0;
        a.StunPer = 100;
        Hit(null);
        Assert.True(f.Stun);
        f.god = true;
        Assert.Equal(0, Hit(Skill(1)));
    }

    [Fact]
    public void BuffsActAndWearOff()
    {
        Fight();
        Attribute f = foe.attribute;
        int normal = Hit(null);
        bm.AddBuf(me, BuffType.STUN, 0, 2, foe);
        Assert.True(f.Stun);
        Pass(foe, 1.9f);
        Assert.True(f.Stun);
        Pass(foe, 0.2f);
        Assert.False(f.Stun);
        Assert.Empty(foe.battlebufflist);
        foreach (BuffType type in new[] { BuffType.POISON, BuffType.BURN })
        {
            f.hp = f.maxhp;
            bm.AddBuf(me, type, 10, 5, foe);
            Pass(foe, 2.1f);
            Assert.Equal(f.maxhp - f.maxhp / 10, f.hp);
            Pass(foe, 5);
            Assert.Equal(f.maxhp - f.maxhp / 10 * 2, f.hp);
            Assert.Empty(foe.battlebufflist);
        }
        bm.AddBuf(me, BuffType.SHIELD, 30, 3, foe);
        Assert.InRange(Hit(null), normal * 0.7f - 1, normal * 0.7f + 1);
        bm.AddBuf(me, BuffType.GOD, 0, 3, foe);
        Assert.Equal(0, Hit(Skill(1)));
        Pass(foe, 3.1f);
        Assert.Equal(normal, Hit(null));
        bm.AddBuf(me, BuffType.LOSEHPUP, 50, 3, foe);
        Assert.InRange(Hit(null), normal * 1.5f - 1, normal * 1.5f + 1);
        //净化只去掉坏的
        float att = f.GetAtt();
        bm.AddBuf(me, BuffType.ATTDOWN, 50, 9, foe);
        bm.AddBuf(me, BuffType.ATTUP, 20, 9, foe);
        bm.AddBuf(me, BuffType.STUN, 0, 9, foe);
        bm.AddBuf(me, BuffType.BURN, 10, 9, foe);
        Assert.Equal(att * 0.7f, f.GetAtt(), 1);
        bm.AddBuf(foe, BuffType.CLEARDEBUFF, 0, 0, foe);
        Assert.False(f.Stun);
        Assert.Equal(att * 1.2f, f.GetAtt(), 1);
        Assert.Equal(BuffType.ATTUP, Assert.Single(foe.battlebufflist).bufftype);
        Assert.Equal(normal, Hit(null));
        float cd = me.attribute.GetAttCD();
        bm.AddBuf(me, BuffType.ATTSPEEDUP, 100, 2, me);
        Assert.Equal(cd / 2, me.attribute.GetAttCD(), 3);
        Pass(me, 2.1f);
        Assert.Equal(cd, me.attribute.GetAttCD(), 3);
    }

    [Fact]
    public void CdSwitchAndDeadSkills()
    {
        Fight();
        Attribute a = me.attribute;
        //背水：血量低于30%时物防+30%，回血后撤掉
        float def = a.GetDef();
        a.hp = a.maxhp / 5;
        me.CheckSwitchSkill();
        Assert.Equal(def + a.def * 0.3f, a.GetDef(), 1);
        a.hp = a.maxhp;
        me.CheckSwitchSkill();
        Assert.Equal(def, a.GetDef(), 1);
        //不屈：阵亡时无敌3秒并以100血复活，只一次
        a.hp = 1;
        me.loseHp(foe, Skill(1));
        Assert.False(me.dead);
        Assert.Equal(100, a.hp);
        Assert.True(a.god);
        Assert.DoesNotContain(a.skillist, s => s.usetype == UseType.DEAD);
        Pass(me, 3.1f);
        Assert.False(a.god);
        a.hp = 1;
        me.loseHp(foe, Skill(1));
        Assert.True(me.dead);
        //连斩：每8秒一次
        CDSkill cd = Find(102).attribute.cdskilllist[0];
        Assert.Equal(21, cd.skillinfo.id);
        GameHost.Step(7.7f);
        Assert.InRange(cd.timecounting, 0.01f, 0.5f);
        GameHost.Step(0.6f);
        Assert.InRange(cd.timecounting, 7, 8);
    }

    [Fact]
    public void TargetTypesAndStarsFollowTheFormation()
    {
        Fight();
        List<int> Leaders(DamageType d, TargetType t, float v)
        {
            return bm.GetTarget(me, d, t, v).Select(r => r.GetLeader().info.id).Distinct().OrderBy(i => i).ToList();
        }
        Assert.Equal(new List<int> { 210, 304, 403 }, Leaders(DamageType.DAMAGE, TargetType.FRONTTEAM, 9));
        Assert.Equal(new List<int> { 601 }, Leaders(DamageType.DAMAGE, TargetType.BACKTEAM, 9));
        Assert.Equal(new List<int> { 304 }, Leaders(DamageType.DAMAGE, TargetType.ROW, 0.5f));
        Assert.Equal(new List<int> { 102, 103, 105, 107, 109 }, Leaders(DamageType.BUFF, TargetType.SAMECOUNTRYHERO, 0));
        Assert.Equal(4, bm.GetTarget(me, DamageType.BUFF, TargetType.SELFTEAM, 1).Count);
        Assert.Equal(2, bm.GetTarget(me, DamageType.DAMAGE, TargetType.RANDENEMYHERO, 2).Count(r => r.IsHero()));
        Find(109).attribute.hp = 10;
        Assert.Equal(new List<int> { 109 }, Leaders(DamageType.RECOVER, TargetType.LOWHPTEAM, 1));
        Assert.Equal(3, bm.GetStarByHp());
        List<Role> own = bm.GetTarget(me, DamageType.RECOVER, TargetType.RANDSELFTEAM, 6);
        foreach (float part in new[] { 0.4f, 0.2f })
        {
            own.ForEach(r => r.attribute.hp = (int)(r.attribute.maxhp * part));
            Assert.Equal(part > 0.3f ? 2 : 1, bm.GetStarByHp());
        }
    }

    [Fact]
    public void ButtonsToggleSpeedAndAutoAndUseSkills()
    {
        Fight();
        BattlePanel panel = BattlePanel.GetInstance();
        GObject speed = panel.gcom.GetChild("speedBtn");
        GObject auto = panel.gcom.GetChild("autoBtn");
        speed.onClick.Call();
        Assert.Equal(1.5f, Time.timeScale);
        Assert.Equal(1, speed.asCom.GetController("c1").selectedIndex);
        speed.onClick.Call();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, speed.asCom.GetController("c1").selectedIndex);
        if (bm.auto)
        {
            auto.onClick.Call();
        }
        Assert.Equal(0, auto.asCom.GetController("c1").selectedIndex);
        //技能按钮：没攒满不放，满了点一下放大招
        SkillBtn btn = panel.skillbtnlist[1];
        me.attribute.sp = 50;
        btn.gcom.onClick.Call();
        Assert.Equal(50, me.attribute.sp);
        me.attribute.sp = 100;
        GameHost.Step(0.02f);
        Assert.Equal(100, btn.gcom.GetChild("sp").asProgress.value);
        btn.gcom.onClick.Call();
        Assert.Equal(0, me.attribute.sp);
        Assert.Same(me.attribute.skillist[0], me.currentskill);
        Assert.Contains(me, panel.superlist);
        //不自动时攒满了也不放，打开自动就放，打到对面全灭
        Hero other = Find(102);
        Assert.True(GameHost.RunUntil(() => other.attribute.sp >= 120, 40));
        auto.onClick.Call();
        Assert.True(bm.auto);
        Assert.Equal(1, auto.asCom.GetController("c1").selectedIndex);
        Assert.True(GameHost.RunUntil(() => other.attribute.sp < 100, 10));
        Assert.True(GameHost.RunUntil(() => bm.battleprogress != BattleProgress.FIGHTING, 110));
        Assert.Equal(BattleProgress.WIN, bm.battleprogress);
        Assert.True(bm.GetDpsHeroList().Where(h => h.teamtype == TeamType.ENEMY).All(h => h.GetAllDead()));
    }

    [Fact]
    public void GiveUpStopsTheFightAndLoses()
    {
        Fight();
        GameHost.Step(3);
        //遥控器：确定键按下焦点所在的第一个技能按钮，返回键是放弃，提示框里左移到确定
        bm.auto = false;
        Hero first = Find(102);
        first.attribute.sp = 100;
        GameHost.Press(KeyCode.Return);
        Assert.Equal(0, first.attribute.sp);
        GameHost.Press(KeyCode.Escape);
        Assert.Equal(BattleProgress.FIGHTING, bm.battleprogress);
        GameHost.Press(KeyCode.LeftArrow);
        GameHost.Press(KeyCode.Return);
        Assert.Equal(BattleProgress.LOSE, bm.battleprogress);
        int hp = foe.GetAllHp();
        GameHost.Step(3);
        Assert.Equal(hp, foe.GetAllHp());
        Assert.NotNull(BattleLosePanel.GetInstance().transform);
        GameHost.Press(KeyCode.Return);
        Assert.True(GameHost.RunUntil(() => MainMenu.GetInstance().transform != null, 5));
        Assert.Null(BattlePanel.GetInstance().transform);
    }
}
