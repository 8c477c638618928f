/*
 * Singleton in-battle HUD. Init wires the six skill buttons, the speed, auto and give-up buttons,
 * and a per-frame update that ticks every skill button. The battle flow then drives it through
 * HideBattleUI, SetEnemy, RefreshPKInfo, StartBattle and the Refresh methods. Floating text is
 * placed at battle positions converted to UI coordinates and disposes itself when its transition
 * ends. UseSkill tracks running ultimates in superlist and tells BattleManager when the first one
 * starts and when the last one ends.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 战斗界面：时间、双方血量、星级、敌方信息、技能按钮、加速/自动/放弃按钮，飘字，血条挂在gcom上
/// </summary>
public class BattlePanel : GPanel
{
    private static BattlePanel instance;
    public static BattlePanel GetInstance()
    {
        if (instance == null)
        {
            instance = new BattlePanel();
        }
        return instance;
    }

    //正在放的大招
    public List<Role> superlist = new List<Role>();
    //玩家上次放大招的时间，自动施法要等两秒
    public float lastuseskillTime;
    public List<SkillBtn> skillbtnlist = new List<SkillBtn>();
    //加速、自动按钮解锁了才显示
    private bool showSpeedAndAuto;
    //开战前隐藏的战斗UI
    private string[] battleUINames = new string[] { "time", "selfhp", "enemyhp", "star", "skill1", "skill2", "skill3", "skill4", "skill5", "skill6", "giveupBtn" };

    public override void Show(bool b)
    {
        if (b)
        {
            Open("battle", "BattlePanel");
        }
        else
        {
            // superlist is cleared before disposing, and Init clears it again, so a pending
            // ultimate cannot carry into the next battle.
            superlist.Clear();
            Dispose();
        }
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        superlist.Clear();
        lastuseskillTime = 0;
        // guide[3] is read once per Init. ShowSpeedAndAuto can switch the buttons on later in the
        // same battle.
        showSpeedAndAuto = GameManager.savedata.account.guide[3] > 0;
        skillbtnlist.Clear();
        // List index i-1 belongs to component skill{i}, and StartBattle pairs that index with the
        // same team slot.
        for (int i = 1; i <= 6; i++)
        {
            SkillBtn btn = new SkillBtn();
            btn.Init(gcom.GetChild("skill" + i).asCom);
            skillbtnlist.Add(btn);
        }
        gcom.GetChild("speedBtn").onClick.Add(() =>
        {
            BattleManager.GetInstance().ChangeSpeed();
        });
        gcom.GetChild("autoBtn").onClick.Add(() =>
        {
            BattleManager.GetInstance().ChangeAuto();
        });
        gcom.GetChild("giveupBtn").onClick.Add(OnGiveUp);
        gcom.GetChild("timeover").visible = false;
        // Making giveupBtn the back button means the remote's back key opens the give-up
        // confirmation.
        control = gameObject.AddComponent<ControlUITVG>();
        control.backBtn = UIManager.GetInstance().AddTvBtnG(gcom.GetChild("giveupBtn"));
        // The panel is not a MonoBehaviour, so a MonoComponent on its object supplies the
        // per-frame Update.
        MonoComponent mono = gameObject.AddComponent<MonoComponent>();
        mono.OnUpdate = Update;
    }

    private void Update()
    {
        for (int i = 0; i < skillbtnlist.Count; i++)
        {
            skillbtnlist[i].Update();
        }
    }

    /// <summary>
    /// 开战前隐藏战斗UI，开战时显示
    /// </summary>
    public void HideBattleUI(bool hide)
    {
        for (int i = 0; i < battleUINames.Length; i++)
        {
            gcom.GetChild(battleUINames[i]).visible = !hide;
        }
        // Both buttons need the battle UI to be shown and the feature to be unlocked.
        gcom.GetChild("speedBtn").visible = !hide && showSpeedAndAuto;
        gcom.GetChild("autoBtn").visible = !hide && showSpeedAndAuto;
    }

    public void SetEnemy(string name, string icon, string power)
    {
        gcom.GetChild("enemyName").text = name;
        // icon is a resource name inside the Lib package.
        gcom.GetChild("enemyIcon").icon = "ui://Lib/" + icon;
        gcom.GetChild("enemyPower").text = power;
    }

    /// <summary>
    /// 我方战力(上阵武将的战力和)
    /// </summary>
    public void RefreshPKInfo()
    {
        int power = 0;
        // Each power is recomputed from the hero's save through GetHeroAttribute, and empty slots
        // (0) are skipped. Example: heroes with 1200 and 800 show "2000".
        List<int> team = GameManager.savedata.account.teamlist;
        for (int i = 0; i < team.Count; i++)
        {
            if (team[i] != 0)
            {
                power += GameManager.GetInstance().GetHeroAttribute(GameManager.savedata.GetHeroSave(team[i])).fightpower;
            }
        }
        gcom.GetChild("selfPower").text = power + string.Empty;
    }

    public void RefreshTime(int time)
    {
        gcom.GetChild("time").text = time + string.Empty;
    }

    /// <summary>
    /// 双方剩余血量(百分比)
    /// </summary>
    public void RefreshHp(float self, float enemy)
    {
        gcom.GetChild("selfhp").asProgress.value = self;
        gcom.GetChild("enemyhp").asProgress.value = enemy;
    }

    public void RefreshStar(int star)
    {
        gcom.GetChild("star").asCom.GetController("c1").selectedIndex = star;
    }

    /// <summary>
    /// 开打：每个上阵武将一个技能按钮，按钮交给遥控器
    /// </summary>
    public void StartBattle()
    {
        List<TVBtnG> btns = new List<TVBtnG>();
        List<int> team = GameManager.savedata.account.teamlist;
        for (int i = 0; i < skillbtnlist.Count; i++)
        {
            SkillBtn btn = skillbtnlist[i];
            // A button is shown only when the slot exists in teamlist, is not empty, and
            // BattleManager finds that hero in the battle. Hidden buttons are also left out of
            // remote navigation.
            if (i < team.Count && team[i] != 0 && BattleManager.GetInstance().GetHeroByID(team[i]) != null)
            {
                btn.SetHero(team[i], i);
                btns.Add(UIManager.GetInstance().AddTvBtnG(btn.gcom));
            }
            else
            {
                btn.gcom.visible = false;
            }
        }
        if (showSpeedAndAuto)
        {
            btns.Add(UIManager.GetInstance().AddTvBtnG(gcom.GetChild("speedBtn")));
            btns.Add(UIManager.GetInstance().AddTvBtnG(gcom.GetChild("autoBtn")));
        }
        control.refreshButtonsTable(btns, btns.Count, btns.Count, 0, 0, 0);
        UIControlG.GetInstance().changeUIInPanel(gameObject);
    }

    public void RefreshSpeedBtn(float speedup)
    {
        // Any positive speed-up value shows the button's on state.
        gcom.GetChild("speedBtn").asCom.GetController("c1").selectedIndex = speedup > 0 ? 1 : 0;
    }

    public void RefreshAutoBtn(bool auto)
    {
        gcom.GetChild("autoBtn").asCom.GetController("c1").selectedIndex = auto ? 1 : 0;
    }

    /// <summary>
    /// 解锁后显示加速和自动按钮
    /// </summary>
    public void ShowSpeedAndAuto()
    {
        showSpeedAndAuto = true;
        gcom.GetChild("speedBtn").visible = true;
        gcom.GetChild("autoBtn").visible = true;
    }

    public void ShowTimeOver(bool b)
    {
        gcom.GetChild("timeover").visible = b;
    }

    /// <summary>
    /// 战斗结束：遥控器不再控制战斗界面
    /// </summary>
    public void ControlSetNull()
    {
        // The global remote target is cleared only if it still points at this panel, so a panel
        // that took control in the meantime keeps it.
        if (UIControlG.NowShowControlUITV == control)
        {
            UIControlG.NowShowControlUITV = null;
        }
    }

    //放弃战斗：确认后武将停手，算输
    private void OnGiveUp()
    {
        // The progress check runs inside the confirmation callback, so a battle that ended while
        // the dialog was open is left alone.
        NoticePanel.GetInstance().Refresh("是否放弃本次战斗？", true, () =>
        {
            BattleManager bm = BattleManager.GetInstance();
            if (bm.battleprogress != BattleProgress.FIGHTING)
            {
                return;
            }
            bm.GiveUp();
            bm.battleprogress = BattleProgress.LOSE;
            // The time scale goes back to 1 before the loss panel opens.
            Time.timeScale = 1;
            ControlSetNull();
            AudioManager.GetInstance().StopBGM();
            // AI and TEST battles use the arena loss panel; every other battle type uses
            // BattleLosePanel.
            if (bm.battletype == BattleType.AI || bm.battletype == BattleType.TEST)
            {
                AILosePanel.GetInstance().Show(true);
            }
            else
            {
                BattleLosePanel.GetInstance().Show(true);
            }
        }, true);
    }

    //飘字：在战斗坐标pos处建一个组件，动效放完删掉
    private GComponent InitFloat(string name, Vector3 pos)
    {
        GComponent com = UIPackage.CreateObject("battle", name).asCom;
        gcom.AddChild(com);
        // The position is converted once at creation, so the text does not follow a moving target.
        // Callers set the text right after this returns.
        com.position = UIControlG.GetInstance().BattleToUIPoint(pos, gcom);
        com.GetTransition("t0").Play(() =>
        {
            com.Dispose();
        });
        return com;
    }

    /// <summary>
    /// 伤害、回复数字
    /// </summary>
    public void InitDamge(int value, Vector3 pos, DamageType type, bool right = false)
    {
        GComponent com = InitFloat("damage", pos);
        // Only RECOVER shows "+"; every other damage type shows "-". Controller c1 picks the
        // colour and c2 the side.
        com.GetChild("title").text = (type == DamageType.RECOVER ? "+" : "-") + value;
        com.GetController("c1").selectedIndex = type == DamageType.RECOVER ? 1 : 0;
        com.GetController("c2").selectedIndex = right ? 1 : 0;
    }

    /// <summary>
    /// 状态字：眩晕、闪避、暴击……
    /// </summary>
    public void InitState(BattleStateType type, Role r)
    {
        // The text is placed at the role's child named "hp". The controller page is the enum's
        // numeric value, so BattleStateType's order must match the pages.
        GComponent com = InitFloat("state", r.transform.FindChild("hp").position);
        com.GetController("c1").selectedIndex = (int)type;
    }

    /// <summary>
    /// buff名字，好的和坏的颜色不同
    /// </summary>
    public void InitAttribteChange(string name, bool good, Vector3 pos)
    {
        GComponent com = InitFloat("attributeChange", pos);
        com.GetChild("title").text = name;
        // Page 0 is a good change and page 1 a bad one.
        com.GetController("c1").selectedIndex = good ? 0 : 1;
    }

    /// <summary>
    /// 放大招：武将名和技能名的特写，背景变暗，放完恢复
    /// </summary>
    public void UseSkill(Role r, SkillInfo skill)
    {
        if (r.teamtype == TeamType.SELF)
        {
            lastuseskillTime = Time.time;
        }
        // Every ultimate calls UseSkill(true) when it starts. When its transition ends it is
        // removed, and only an empty list resumes the battle. With two overlapping ultimates, the
        // first one ending changes nothing and the second one ending resumes.
        superlist.Add(r);
        BattleManager.GetInstance().UseSkill(true);
        GComponent com = UIPackage.CreateObject("battle", "superSkill").asCom;
        com.GetChild("heroName").text = r.GetLeader().info.name;
        com.GetChild("skillName").text = skill.name;
        com.GetController("c1").selectedIndex = r.teamtype == TeamType.SELF ? 0 : 1;
        gcom.AddChild(com);
        com.GetTransition("t0").Play(() =>
        {
            com.Dispose();
            // If the panel was disposed before the transition ended, battle state is left as it
            // is.
            if (transform == null)
            {
                return;
            }
            superlist.Remove(r);
            if (superlist.Count == 0)
            {
                BattleManager.GetInstance().UseSkill(false);
                BattleManager.GetInstance().RefreshSpeed();
            }
        });
    }

    /// <summary>
    /// 放小技能(开场、冷却、血量触发、死亡技能)：头上飘技能名
    /// </summary>
    public void UseSkill2(Role r, SkillInfo skill)
    {
        // Small skills only float their name above the role; they neither join superlist nor pause
        // the battle.
        GComponent com = InitFloat("skillName", r.transform.FindChild("hp").position);
        com.GetChild("title").text = skill.name;
    }
}
