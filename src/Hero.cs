/*
 * Drives one hero in a battle. Each frame Update ticks cooldowns and buffs, finds an enemy hero
 * through BattleManager, walks to it, then attacks or casts the main skill once sp reaches 100.
 * The hero spawns and owns a soldier list. Helpers such as GetEnemyTarget and GetEnemyTargetByDis
 * let enemies choose among this hero and its living soldiers. BattleManager hears of a death only
 * once the hero and every soldier are at zero hp. Start reads info, which Init fills in.
 * StartAttack repeatedly calls CheckStartSkill, and each call consumes start-of-battle skills from
 * attribute.skillist.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

public class Hero : Role
{
    /// <summary>
    /// Set true in Update once the hero reaches targetHero, and reset to false by FindTargetHero.
    /// While it is false, Update only moves toward targetHero and does not attack.
    /// </summary>
    public bool fighting;
    /// <summary>
    /// 目标是英雄的数量
    /// </summary>
    public int targetherocount;


    /// <summary>
    /// Close-range heroes that picked this hero as target, appended by WillAttackMe. The parity of
    /// an attacker's index here decides which side GetClosePos puts it on.
    /// </summary>
    public List<Hero> attackmeherolist = new List<Hero>();

    public HeroInfo info;

    /// <summary>
    /// False until the hero may advance. Start sets it true for non-FAR2 heroes; FAR2 heroes only
    /// get it in Update after reaching x = ±4.9.
    /// </summary>
    private bool canMove = false;
    
    public override void Start()
    {
        base.Start();
        // FAR2 heroes get no hp bar and set ingoreY. Every other hero gets a bar unless the battle
        // is a GUIDE battle, and canMove is set even in GUIDE battles.
        if (info.fighttype != FightType.FAR2)
        {
            if (BattleManager.GetInstance().battletype != BattleType.GUIDE)
            {
                if (teamtype == TeamType.SELF)
                { 
                    // The resource "hp01" is used for the self team and "hp02" for the other team.
                    hpslider = UIPackage.CreateObject("battle","hp01").asProgress;
                }
                else
                {
                    hpslider = UIPackage.CreateObject("battle","hp02").asProgress;
                }

                // Inserting at index 0 puts the bar beneath the other children of the battle panel
                // component.
                BattlePanel.GetInstance().gcom.AddChildAt(hpslider, 0);
                hpslider.GetChild("name").asTextField.text = info.name;
            }
            canMove = true;
        }
        else
        {
            ingoreY = true;
        }

        if (info.fighttype != FightType.FAR2)
        {
            skeleton.transform.localScale = Vector3.one*0.7f;
        }
    }

    public override void Init(int id, int standindex)
    {
        base.Init(id, standindex);
        // info has to be loaded first, because GetFirstDis, GetAttackDis and both attribute.Init
        // calls below read it.
        info = GameManager.localdata.GetHeroInfo(id);
        // These distances depend on targetherocount, so FindTargetHero computes them again after
        // that count changes.
        this.checkFirstDis = GetFirstDis();
        this.checkAttDis = GetAttackDis();
        this.closeDis = 1.5f;
        // FAR2 heroes take raw stats from info and spawn no soldiers. Self-team heroes outside
        // GUIDE battles derive stats from info and spawn soldiers. In every other case Init sets
        // no stats and spawns no soldiers.
        if (info.fighttype == FightType.FAR2)
        {
            this.attribute.Init(info.hp, info.att, info.def, info.def2,info.speed, info.attackcd);
        }
        else if(teamtype == TeamType.SELF && BattleManager.GetInstance().battletype != BattleType.GUIDE)
        {
            attribute.Init(this, info);
            InitSoldier();
        }
    }

    public void InitAttribute(int lv, int star, List<int> addlist)
    {
        // Level, star and addlist feed the stat calculation before soldiers are spawned from those
        // stats.
        this.attribute.Init(this, info, lv, star, addlist);
        InitSoldier();
        // The 99999 hp is applied after InitSoldier, so soldiers are spawned with the normal hp
        // value rather than the GUIDE value.
        if (BattleManager.GetInstance().battletype == BattleType.GUIDE)
        {
            attribute.hp = attribute.maxhp = 99999;
        }
    }

    /// <summary>
    /// 受到伤害
    /// </summary>
    /// <param name="attacker"></param>
    /// <returns></returns>
    public override bool loseHp(Role attacker ,SkillInfo skill)
    {
        // A hero already at zero hp returns true at once, so the base damage step and CheckAllDead
        // are not repeated for extra hits.
        if (attribute.hp <= 0)
        {
            return true;
        }

        // Whenever the base call returns true, CheckAllDead runs before that true is passed on to
        // the caller.
        if (base.loseHp(attacker,skill))
        {
            CheckAllDead();
            return true;
        }

        return false;
    }

    public override bool loseHp(int value,Role attacker)
    {
        // Same as the skill overload but with a fixed value, and with no early return for a hero
        // already at zero hp.
        if (base.loseHp(value,attacker))
        {
            CheckAllDead();
            return true;
        }
        return false;
    }

    public override void recoverHp(Role attacker, SkillInfo skill)
    {
        base.recoverHp(attacker,skill);
    }


    public override bool checkDead(HeroInfo attackerinfo)
    {
        // The base result is ignored. This method decides from attribute.hp alone: at zero or
        // below it hides the bar and drops both targets; otherwise it shows the hp percent on the
        // bar.
        base.checkDead(attackerinfo);
        if (attribute.hp <= 0)
        {
            if (hpslider != null)
            {
                hpslider.visible = false;
            }
            targetHero = null;
            target = null;
            return true;
        }

        if (hpslider != null)
        {
            hpslider.value = attribute.GetHpPercent();
        }
        return false;
    }

    public void SoldierBeHit()
    {
    }

    public void HideSoldierHP()
    {
        // Hides the hp bar of each soldier in the list, living or dead.
        for (int i = 0; i < soldierlist.Count; i++)
        {
            soldierlist[i].hpslider.visible = false;
        }
    }

    public override void CheckAddSp()
    {
        // No sp is gained before the first target hero is found or after death. Because the base
        // call runs first, it can change spCounting, and UseSkill makes spCounting negative (-3 or
        // -5), which blocks gain until it is back at zero or above.
        if (targetherocount > 0 && attribute.hp > 0)
        {
            base.CheckAddSp();
            if (spCounting >= 0)
            {
                if (info.fighttype == FightType.CLOSE)
                {
                    // With SpPer 50, a CLOSE hero gains 4 + 4*50*0.01 = 6 per call, or 8 while
                    // guide[0] < 2. Other types gain 3 + 3*0.5 = 4.5.
                    attribute.sp += 4f + 4*attribute.SpPer*0.01f;
                    if (GameManager.savedata.account.guide[0] < 2)
                    {
                        attribute.sp += 2f;
                    }
                }
                else
                {
                    attribute.sp += 3f + 3 * attribute.SpPer * 0.01f;
                }
            }
        }
    }

    /// <summary>
    /// 检查所有都死了
    /// </summary>
    public void CheckAllDead()
    {
        // The dead flag must also be set, so a hero whose hp is zero but whose dead flag is not
        // yet set does not report the group loss yet.
        if (GetAllDead() && dead == true)
        {
            BattleManager.GetInstance().HeroDead(this);
        }
    }

    public void SetFightLose(float fightpowerall)
    {
        // Takes this group's share of fightpowerall as a percent and splits it 40% to the hero and
        // 60% evenly over info.soldiercount. Example: hp 2000 of 10000 gives 20%, so the hero gets
        // 8 and each of 4 soldiers gets 20*0.6/4 = 3.
        float mypower = GetAllHp();
        float mypercent = mypower / fightpowerall * 100;
        fightlose = mypercent * 0.4f;
        for (int i = 0; i < soldierlist.Count; i++)
        {
            soldierlist[i].fightlose = mypercent*0.6f / info.soldiercount;
        }
    }

    public int GetAllHp()
    {
        // Negative hp counts as zero, and dead soldiers are skipped, so the sum never drops
        // because of overkill.
        int value = attribute.hp<0?0:attribute.hp;
        for (int i = 0; i < soldierlist.Count; i++)
        {
            if (soldierlist[i].attribute.hp > 0)
            {
                value += soldierlist[i].attribute.hp;
            }
        }
        return value;
    }


    public float GetFightLoseAll()
    {
        // GetHpPercent runs 0–100, hence the 0.01. Example: a hero fightlose of 8 at 50% hp adds
        // 4. Soldiers at zero hp add nothing.
        float value = fightlose*attribute.GetHpPercent()*0.01f;
        for (int i = 0; i < soldierlist.Count; i++)
        {
            if (soldierlist[i].attribute.hp > 0)
            {
                value += soldierlist[i].fightlose*soldierlist[i].attribute.GetHpPercent() * 0.01f;
            }
        }

        return value;

    }

    /// <summary>
    /// 检查英雄和士兵是否全部死了
    /// </summary>
    /// <returns></returns>
    public bool GetAllDead()
    {
        // Returns true only when the hero and every soldier are at zero hp or below; an empty
        // soldier list leaves the hero alone deciding.
        if (attribute.hp > 0)
        {
            return false;
        }
        for (int i = 0; i < soldierlist.Count; i++)
        {
            if (soldierlist[i].attribute.hp > 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 由士兵调用获取对应的目标
    /// </summary>
    /// <param name="soldier"></param>
    /// <returns></returns>
    public Role GetSelfTarget(Role soldier)
    {
        // Called by this hero's own soldiers. The soldier's distances are refreshed against this
        // hero, then the enemy hero picks which of its members fights that soldier. The result is
        // null once no target hero remains or its whole group is dead.
        if (targetHero != null && !targetHero.GetAllDead())
        {
            ((Soldier) soldier).RefreshCheckDis(this);
            return targetHero.GetEnemyTarget(soldier);
        }
        return null;
    }

    /// <summary>
    /// 按照传入士兵的距离作为自己的目标
    /// </summary>
    /// <returns></returns>
    public Role GetEnemyTarget(Role soldier)
    {
        // The checks run in this order. First, this hero answers a soldier whose leader it killed.
        // Next, any living soldier already targeting that soldier is returned. Then this hero, if
        // alive and targeting it. Failing all of these, a random pick among living soldiers and
        // the hero is returned.
        if (soldier.GetLeader().attribute.hp <= 0 && soldier.GetLeader().killer == this && attribute.hp > 0)
        {
            return this;
        }
        List<Role> enemylist = new List<Role>();
        for (int i = 0; i < soldierlist.Count; i++)
        {
            if (soldierlist[i].attribute.hp > 0)
            {
                if (soldierlist[i].target == soldier)
                {
                    return soldierlist[i];
                }
                enemylist.Add(soldierlist[i]);
            }
        }
        if (attribute.hp>0)
        {
            enemylist.Add(this);
        }

        if (attribute.hp > 0 && target == soldier)
        {
            return this;
        }
        // The integer Random.Range excludes its upper bound, so every index from 0 to Count-1 can
        // be picked.
        return enemylist[Random.Range(0, enemylist.Count)];
    }

    public List<Role> GetEnemyTargetByAttNum(int num)
    {
        // Picks up to num different living soldiers at random, removing each pick so none repeats.
        // The hero is appended only when fewer than num were found. Example: num 3 with one living
        // soldier and a living hero gives [soldier, hero].
        List<Role> reslist = new List<Role>(); 
        List<Role> enemylist = new List<Role>();
        for (int i = 0; i < soldierlist.Count; i++)
        {
            if (soldierlist[i].attribute.hp > 0)
            {
                enemylist.Add(soldierlist[i]);
            }
        }

        for (int i = 0; i < num; i++)
        {
            if (enemylist.Count <= 0)
            {
                break;
            }
            int k = Random.Range(0, enemylist.Count);
            reslist.Add(enemylist[k]);
            enemylist.RemoveAt(k);
        }

        if (reslist.Count < num)
        {
            if (attribute.hp > 0)
            {
                reslist.Add(this);
            }
        }

        return reslist;
    }

    /// <summary>
    /// 敌方英雄按照距离作为目标
    /// </summary>
    /// <param name="enemy">敌人</param>
    /// <returns></returns>
    public Role GetEnemyTargetByDis(Role enemy)
    {
        // The search starts from the hero when it is alive. Then any living soldier nearer to
        // enemy in 2D replaces the current result, so the nearest living member wins.
        Role result = null;
        if (attribute.hp > 0)
        {
            result = this;
        }

        // A non-CLOSE enemy hero on its first target hero does not start from this hero while the
        // soldier list is at its full count, so a soldier gets picked. With fewer soldiers listed,
        // a living hero is returned at once.
        if (enemy.IsHero() && ((Hero)enemy).info.fighttype != FightType.CLOSE && ((Hero)enemy).targetherocount == 1)
        {
            if (soldierlist.Count >= info.soldiercount)
            {
                result = null;
            }
            else
            {
                if (result)
                {
                    return result;
                }
            }
        }

        for (int i = 0; i < soldierlist.Count; i++)
        {
            if (soldierlist[i].attribute.hp > 0)
            {
                // Vector2.Distance drops z from both positions, so only the x/y layout counts.
                if (result == null || Vector2.Distance(soldierlist[i].transform.position, enemy.transform.position) < Vector2.Distance(result.transform.position, enemy.transform.position))
                {
                    result = soldierlist[i];
                }
            }
        }
        return result;
    }

    private void InitSoldier()
    {
        // Each soldier is numbered 1..soldiercount and loaded from "sgry/soldier0" plus soldierid.
        // It gets the hero's hp and speed but a fifth of its att, def and def2.
        int num = 0;
        for (int i = 0; i < info.soldiercount; i++)
        {
            GameObject obj = Resources.Load("sgry/soldier0"+info.soldierid) as GameObject;
            GameObject soldierobj = GameObject.Instantiate(obj);
            num++;
            Soldier s = soldierobj.AddComponent<Soldier>();
            s.teamtype = teamtype;
            s.Init(num, info.soldierid, attribute.hp, attribute.att / 5, attribute.def / 5, attribute.def2 / 5, attribute.speed, this);
            soldierlist.Add(s);
        }
    }

    public override void Update()
    {
        base.Update();
        // The bar follows the child transform named "hp", converted into the battle panel's UI
        // coordinates every frame.
        if (hpslider != null && hpslider.displayObject.gameObject)
        {
            hpslider.position = UIControlG.GetInstance().BattleToUIPoint(transform.FindChild("hp").position, BattlePanel.GetInstance().gcom);
        }

        // While backup is set, the hero walks toward x = -10 (self) or +10 (enemy) at its current
        // height, and all combat logic is skipped.
        if (backup)
        {
            if (teamtype == TeamType.SELF)
            {
                MoveToTarget(new Vector3(-10, transform.position.y, 0), 0.1f);
            }
            else
            {
                MoveToTarget(new Vector3(10, transform.position.y, 0), 0.1f);
            }
            return;
        }

        if (BattleManager.GetInstance().battleprogress == BattleProgress.FIGHTING)
        {
            if (attribute.hp <= 0)
            {
                return;
            }
            // Cooldowns only tick while fighting and alive.
            for (int i = 0; i < attribute.cdskilllist.Count; i++)
            {
                attribute.cdskilllist[i].Update(Time.deltaTime);
            }


            // Buffs can kill the hero, so hp is checked again before any skill or movement.
            CheckBuffState();
            if (attribute.hp <= 0)
            {
                return;
            }
            CheckSwitchSkill();
            // Stun freezes the skeleton with timeScale 0. Only that exact 0 is restored to 1, so
            // any other speed set elsewhere is kept.
            if (attribute.Stun)
            {
                skeleton.timeScale = 0;
                return;
            }
            else
            {
                if (skeleton.timeScale == 0)
                {
                    skeleton.timeScale = 1;
                }
            }


            if (canMove == false)
            {
                // A FAR2 hero first walks to x = ±4.9 at its own height and only then may fight.
                // Any other hero with canMove false waits here.
                if (info.fighttype == FightType.FAR2)
                {
                    if (
                        MoveToTarget(
                            new Vector3(teamtype == TeamType.SELF ? -4.9f : 4.9f, transform.position.y),
                            0.0f))
                    {
                        canMove = true;
                    }
                }
                return;
            }

            // While a skill animation is playing, the only work done is finding a target hero if
            // none is set.
            if (IsUsingSkill())
            {
                if (targetHero == null)
                {
                    FindTargetHero();
                }
                return;
            }
            // The first ready cooldown skill wins. currentskill is set so Attack applies it, and
            // idle is queued after the skill2anim clip.
            for (int i = 0; i < attribute.cdskilllist.Count; i++)
            {
                if (attribute.cdskilllist[i].CanUse())
                {
                    currentskill = attribute.cdskilllist[i].skillinfo;
                    BattlePanel.GetInstance().UseSkill2(this, currentskill);
                    SetAniamtion(skill2anim, true, false);
                    AddAniamtion(idleanim, getAnimationLength(skill2anim));
                    return;
                }
            }
            if (targetHero)
            {
                if (fighting)
                {
                    // A missing or dead target leads to CheckChangeTarget instead of an attack.
                    if (target
                        && target.attribute.hp > 0
                        )
                    {
                        //英雄使用大招
                        if (info.fighttype != FightType.FAR2 && InPositon)
                        {
                            // The main skill is cast only when all of these hold: the hero is
                            // non-FAR2 and in position; it is an enemy hero, or the player's team
                            // is in auto mode and more than 2 seconds have passed since the last
                            // manual skill; sp is at least 100; the guide gate passes; no super
                            // skill is queued; and skillist[0] has at least one target. If
                            // UseSkill fails, a normal attack follows.
                            if (teamtype != TeamType.SELF
                                || (BattleManager.GetInstance().auto
                                    && Time.time - BattlePanel.GetInstance().lastuseskillTime > 2 //玩家自己点击技能后两秒自动大招
                                )
                                )
                            {
                                if (attribute.sp >= 100) //施放技能
                                {
                                    //当新手引导非战斗时
                                    if (BattleManager.GetInstance().battletype != BattleType.GUIDE || DialogPanel.GetInstance().transform == null)
                                    {
                                        //没有做自动使用技能这个判断之前,可以连续放两次技能
                                        if (BattlePanel.GetInstance().superlist.Count == 0
                                            && Guide01.GetInstance().skillOver
                                            && BattleManager.GetInstance().CheckAutoSkill())
                                        {
                                            List<Role> targetlist = BattleManager.GetInstance().GetTarget(this,
                                                attribute.skillist[0].damagetype, attribute.skillist[0].targetype,
                                                attribute.skillist[0].targetvalue);
                                            if (targetlist.Count > 0)
                                            {
                                                if (UseSkill())
                                                    return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // An in-position hero whose target is not yet in position attacks without
                        // moving, once cdCounting has reached the attack cooldown.
                        bool attackinplace = false;
                        if (InPositon && target && target.InPositon == false)
                        {
                            if (cdCounting >= attribute.GetAttCD())
                            {
                                attackinplace = true;
                            }
                        }
                        
                        switch (info.fighttype)
                        {
                            case FightType.BOW:
                            case FightType.FAR2:
                                if (attackinplace || MoveToTarget(target.transform.position, 0.0f))
                                {
                                    FaceToTarget();
                                    // BOW and FAR2 heroes switch to specialanim against a close
                                    // target, and Attack then deals direct damage for BOW.
                                    if (TargetIsClose())
                                    {
                                        CheckAttack(specialanim);
                                    }
                                    else
                                    {
                                        CheckAttack(attanim);
                                    }
                                }
                                break;
                            case FightType.MAGIC:
                                if (attackinplace || MoveToTarget(target.transform.position, 0.0f))
                                {
                                    FaceToTarget();
                                    CheckAttack(attanim);
                                }
                                break;
                            case FightType.CLOSE:
                                bool arrived = false;
                                // A close hero goes to the near spot when the target or its leader
                                // is already focused on it. It also does so when the target's
                                // leader has at most one living attacker and the hero is already
                                // near. Otherwise it takes the side slot from GetClosePos.
                                bool leadertargetsme = target.GetLeader().targetHero == this;
                                if (target.target != this && !leadertargetsme)
                                {
                                    if (target.GetLeader().HasHeroAttackMe() <= 1 && IsNearTarget(target.transform.position, 0.0f) == true)
                                    {
                                        arrived = MoveToTarget(target.GetCloseNearPos(this), 0.2f);
                                    }
                                    else
                                    {
                                        arrived = MoveToTarget(target.GetClosePos(this), 0.2f);
                                    }
                                    
                                }
                                else
                                {
                                    arrived = MoveToTarget(target.GetCloseNearPos(this), 0.2f);
                                }

                                if (arrived)
                                {
                                    FaceToTarget();
                                    CheckAttack(attanim);
                                }
                                break;
                        }
                    }
                    else
                    {
                        CheckChangeTarget();
                    }
                }
                else
                {
                    // Approach phase: reaching targetHero's position switches the hero into
                    // fighting.
                    if (MoveToTarget(targetHero.transform.position, 0.0f))
                    {
                        fighting = true;
                    }
                }
            }
            else
            {
                FindTargetHero();
            }
        }
        else if (BattleManager.GetInstance().battleprogress != BattleProgress.INIT)
        {
            // Between fights (not INIT), a living hero that has not won and is still on the run
            // animation is switched to a looping idle.
            if (attribute.GetHpPercent() > 0)
            {
                if (!win)
                {
                    if (currentanim == runanim)
                    {
                        SetAniamtion(idleanim, false, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 寻找目标敌方英雄
    /// </summary>
    private void FindTargetHero()
    {
        // The boolean passed to GetTargetHero is true only on the very first search.
        fighting = false;
        targetHero = BattleManager.GetInstance().GetTargetHero(this , targetherocount == 0);
        if (targetHero)
        {
            // Distances are recomputed with the count before the increment below. Example: a
            // middle-column BOW hero gets 4 on its first search and 6 on later ones.
            checkFirstDis = GetFirstDis();
            checkAttDis = GetAttackDis();
            for (int i = 0; i < soldierlist.Count; i++)
            {
                soldierlist[i].RefreshCheckDis(this);
                // Soldier targets are cleared so they retarget against the new enemy hero.
                soldierlist[i].target = null;
            }
            if (info.fighttype == FightType.CLOSE)
            {
                // Only CLOSE heroes register in the target's attackmeherolist, which drives
                // GetClosePos and HasHeroAttackMe.
                targetHero.WillAttackMe(this);
            }
            SetTargetDis(checkFirstDis); //设置英雄开始前进的距离
            targetherocount ++;
        }
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    public override void StartAttack()
    {
        base.StartAttack();
        // Start-of-battle skills fire without animation, one per 0.65 s.
        StartCoroutine(StartAttackIenum());
        return;
    }

    private IEnumerator<WaitForSeconds> StartAttackIenum()
    {
        // Each true result removes a skill from skillist, so the loop ends once none is left to
        // use.
        while (CheckStartSkill(false, false))
        {
            yield return new WaitForSeconds(0.65f);
        }
    }

    public bool CanUseStartSkill()
    {
        // Scans from the end down to index 1, so the main skill at index 0 is never considered.
        // Weapon skills and DAMAGE skills are skipped. The first STARTBATTLE or SAMECOUNTRY skill
        // found decides the answer, and other use types are passed over.
        for (int i = attribute.skillist.Count - 1; i >= 1; i--)
        {
            if (attribute.skillist[i].weapon != "0")
            {
                continue;
            }
            if (attribute.skillist[i].damagetype == DamageType.DAMAGE)
            {
                continue;
            }
            switch (attribute.skillist[i].usetype)
            {
                case UseType.STARTBATTLE:
                    if (attribute.skillist[i].targetype == TargetType.SAMECOUNTRYHERO)
                    {
                        if (BattleManager.GetInstance().GetSameCountryList(this).Count > 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return true;
                    }
                case UseType.SAMECOUNTRY:
                    return BattleManager.GetInstance().GetSameCountryList(this).Count > 0;
            }
        }

        return false;
    }

    /// <summary>
    /// ai控制英雄行为Action
    /// 不然打到了远方追上去
    /// </summary>
    private void CheckChangeTarget()
    {
        // If the target hero is dead, the hero switches to the first attacker that is targeting it
        // and fighting. Otherwise it picks the nearest living member of the target hero's group.
        if (targetHero)
        {
            if (targetHero.attribute.hp <= 0)
            {
                for (int i = 0; i < attackmeherolist.Count; i++)
                {
                    if (attackmeherolist[i].targetHero == this && attackmeherolist[i].fighting)
                    {
                        //近战兵第二受到攻击优先级
                        ForceChangeTarget(attackmeherolist[i]);
                        return;
                    }
                }
            }
            target = targetHero.GetEnemyTargetByDis(this);
            if (target)
            {
                SetTargetDis(checkAttDis);
                // A CLOSE hero that hits a hero busy with a soldier forces that hero to turn and
                // fight it.
                if (info.fighttype == FightType.CLOSE && target.IsHero() && target.target && target.target.IsHero() == false)
                {
                    ((Hero) target).ForceChangeTarget(this);
                }
            } 
        }
    }

    public void ForceChangeTarget(Role r)
    {
        // The cast assumes r is a Hero; targetHero and target both point at it.
        targetHero = (Hero)r;
        target = r;
        SetTargetDis(checkAttDis);
    }

    public override void Attack()
    {
        base.Attack();
        // The main skill and STARTBATTLE skills are only applied while their own clip (skillanim,
        // skill2anim) is playing. Otherwise currentskill is cleared and Attack runs again as a
        // normal attack. Both stay set after applying, while any other skill is cleared after one
        // use.
        if (currentskill != null && currentskill.id != 0)
        {
            if (currentskill == attribute.skillist[0])
            {
                if (currentanim != skillanim)
                {
                    currentskill = null;
                    Attack();
                }
                else
                {
                    SkillAttack(currentskill);
                }
            }
            else if (currentskill.usetype == UseType.STARTBATTLE)
            {
                if (currentanim != skill2anim)
                {
                    currentskill = null;
                    Attack();
                }
                else
                {
                    SkillAttack(currentskill);
                }
            }
            else
            {
                SkillAttack(currentskill);
                currentskill = null;
            }
            return;
        }

        if (target)
        {
            if (info.fighttype == FightType.BOW || info.fighttype == FightType.MAGIC)
            {
                if (TargetIsClose() && info.fighttype == FightType.BOW)
                {
                    // A BOW hero against a close target deals direct damage instead of firing.
                    target.loseHp(this ,null);
                }
                else
                {
                    if (info.weapon != "0")
                    {
                        // A projectile spawns 0.2 toward the target's side and 0.5 up.
                        Vector3 pianyi = transform.position + new Vector3(0.2f * (target.transform.position.x > transform.position.x ? 1 : -1), 0.5f);
                        Weapon weapon = BattleManager.GetInstance().InitWeapon(info.weapon,pianyi);
                        weapon.Init(target ,null, this,null);
                    }
                    else
                    {
                        target.loseHp(this, null);
                    }
                }
            }
            else if (info.fighttype == FightType.FAR2)
            {
                if (info.weapon != "0")
                {
                    if (info.weapon == "bow02")
                    {
                        // "bow02" fires one projectile per target chosen by targetHero's
                        // GetEnemyTargetByAttNum, each spawned 0.1 higher than the last. This path
                        // uses targetHero, not target.
                        List<Role> targets = targetHero.GetEnemyTargetByAttNum(attribute.attnum); //按攻击数量随机取目标群攻
                        for (int i = 0; i < targets.Count; i++)
                        {
                            Vector3 pianyi = transform.position + new Vector3(0.5f * (targets[i].transform.position.x > transform.position.x ? 1 : -1), 1f + i*0.1f);
                            Weapon weapon = BattleManager.GetInstance().InitWeapon(info.weapon,
                                pianyi);
                            weapon.Init(targets[i], null, this, null);
                        }
                    }
                    else
                    {
                        // Other FAR2 weapons fire one projectile at target, with attacklimit set
                        // to attnum.
                        Vector3 pianyi = transform.position + new Vector3(0.2f * (target.transform.position.x > transform.position.x ? 1 : -1), 0.7f);
                        Weapon weapon = BattleManager.GetInstance().InitWeapon(info.weapon,
                            pianyi);
                        weapon.Init(target, null, this, null);
                        weapon.attacklimit = attribute.attnum;
                    }
                }
                else
                {
                    // A FAR2 hero without a weapon only logs this error and deals no damage.
                    Debug.LogError("支援兵只能配置武器");
                }
            }
            else
            {
                target.loseHp(this ,null);
            }
        }
        else
        {
            // With no target, the hero picks one and retries once, only when a target was found.
            CheckChangeTarget();
            if (target)
            {
                Attack();
            }
        }
    }

    public override Hero GetLeader()
    {
        // The hero is its own leader, so role code calling GetLeader treats hero and soldiers
        // alike.
        return this;
    }

    public bool CheckStartSkill(bool canuseweapon, bool useanim)
    {
        // Handles at most one skill per call, scanning from the end down to index 1. A `break`
        // inside the switch skips a skill without removing it and moves to the next index.
        // canuseweapon false skips STARTBATTLE weapon skills and non-weapon DAMAGE skills.
        for (int i = attribute.skillist.Count - 1; i >= 1; i--)
        {
            switch (attribute.skillist[i].usetype)
            {
                case UseType.STARTBATTLE:
                    if (attribute.skillist[i].weapon != "0")
                    {
                        if (canuseweapon == false)
                        {
                            break;
                        }
                        BattlePanel.GetInstance().UseSkill2(this, attribute.skillist[i]);
                        if (useanim)
                        {
                            currentskill = attribute.skillist[i];
                            SetAniamtion(skill2anim, true, false);
                            AddAniamtion(idleanim, getAnimationLength(skill2anim));
                        }
                        else
                        {
                            SkillAttack(attribute.skillist[i]);
                        }
                    }
                    else
                    {
                        if (attribute.skillist[i].damagetype == DamageType.DAMAGE && canuseweapon == false)
                        {
                            break;
                        }
                        // A SAMECOUNTRYHERO skill with no same-country heroes is still removed and
                        // true is returned, even though nothing is cast.
                        bool canuse = false;
                        if (attribute.skillist[i].targetype == TargetType.SAMECOUNTRYHERO)
                        {
                            if (BattleManager.GetInstance().GetSameCountryList(this).Count > 0)
                            {
                                canuse = true;
                            }
                        }
                        else
                        {
                            canuse = true;
                        }

                        if (canuse)
                        {
                            BattlePanel.GetInstance().UseSkill2(this, attribute.skillist[i]);
                            if (useanim)
                            {
                                SetAniamtion(skill2anim, true, false);
                                AddAniamtion(idleanim, getAnimationLength(skill2anim));
                                currentskill = attribute.skillist[i];
                            }
                            else
                            {
                                SkillAttack(attribute.skillist[i]);
                            }
                        }
                    }
                    attribute.skillist.RemoveAt(i);
                    return true;
                case UseType.SAMECOUNTRY:
                    //只需要考虑所有英雄同国家的英雄加成即可
                    int samecountrycount = BattleManager.GetInstance().GetSameCountryList(this).Count;
                    if (samecountrycount > 0)
                    {
                        // A copy is buffed so the stored skill is left unchanged. For SELFHERO or
                        // SELFTEAM targets, buffvalue 10 with 3 same-country heroes becomes 30.
                        // The skill is removed whether or not it was used, but only a used one
                        // returns true.
                        SkillInfo skillinfo = new SkillInfo(attribute.skillist[i]);
                        if (skillinfo.targetype == TargetType.SELFHERO || skillinfo.targetype == TargetType.SELFTEAM)
                        {
                            skillinfo.buffvalue = skillinfo.buffvalue*samecountrycount;
                        }

                        BattlePanel.GetInstance().UseSkill2(this, skillinfo);
                        if (useanim)
                        {
                            SetAniamtion(buffanim, true, false);
                            AddAniamtion(idleanim, getAnimationLength(buffanim));
                            currentskill = skillinfo;
                        }
                        else
                        {
                            SkillAttack(skillinfo);
                        }
                        attribute.skillist.RemoveAt(i);
                        return true;
                    }
                    attribute.skillist.RemoveAt(i);
                    break;
            }
        }

        return false;
    }

    public override void SkillAttack(SkillInfo skill)
    {
        base.SkillAttack(skill);
        int addtargetcount = 0;
        // The first targetskillList entry whose targetvalue equals this skill's id ends the
        // search. Only a MORETARGER entry adds its buffvalue to the target count.
        for (int i = 0; i < attribute.targetskillList.Count; i++)
        {
            if (attribute.targetskillList[i].targetvalue == skill.id)
            {
                switch (attribute.targetskillList[i].bufftype)
                {
                    case BuffType.MORETARGER:
                        addtargetcount += attribute.targetskillList[i].buffvalue;
                        break;
                }
                break;
            }
        }
        List<Role> list = BattleManager.GetInstance().GetTarget(this, skill.damagetype, skill.targetype,
            skill.targetvalue + addtargetcount);
        if (skill.weapon != "0")
        {
            // The weapon prefab is loaded only to read its Weapon type. pianyi is 0.1 in the
            // facing direction, set by flipX, and 0.5 up.
            GameObject obj = Resources.Load("sgry/weapon/" + skill.weapon) as GameObject;
            Vector3 pianyi = transform.position +
                            new Vector3(0.1f * (skeleton.skeleton.flipX ? -1 : 1), 0.5f);

            switch (obj.GetComponent<Weapon>().type)
            {
                case WeaponType.BALL:
                    for (int i = 0; i < list.Count; i++)
                    {
                        // A BALL weapon spawns 2.5 above each target, shifted 0.7 toward the
                        // caster's side, and is parented to the target so it follows it.
                        Vector3 posvector = transform.position.x < list[i].transform.position.x
                            ? Vector3.left * 0.7f
                            : Vector3.right * 0.7f;
                        Weapon w =
                            BattleManager.GetInstance()
                                .InitWeapon(skill.weapon, list[i].transform.position + Vector3.up * 2.5f + posvector);
                        w.Init(list[i], null, this, skill);
                        w.transform.parent = list[i].transform; //父类追随
                    }
                    break;
                case WeaponType.BIGBALL:
                    Weapon bigballweapon = BattleManager.GetInstance().InitWeapon(skill.weapon, pianyi);
                    // BIGBALL and STRAIGHT spawn one weapon at pianyi. BIGBALL gets the whole
                    // target list, and STRAIGHT gets neither a target nor a list.
                    bigballweapon.Init(null, list, this, skill);
                    break;
                case WeaponType.STRAIGHT: //无施放效果 全图有攻击效果
                    Weapon straightweapon = BattleManager.GetInstance().InitWeapon(skill.weapon, pianyi);
                    straightweapon.Init(null, null, this, skill);
                    break;
                case WeaponType.TIMEBIG: //回合效果总和
                    List<Hero> targetherolist = new List<Hero>();
                    // TIMEBIG groups the targets by their leader hero without duplicates. It then
                    // spawns one weapon per group holding the hero and all its soldiers, alive or
                    // not.
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].IsHero())
                        {
                            if (targetherolist.Contains((Hero) list[i]) == false)
                            {
                                targetherolist.Add((Hero) list[i]);
                            }
                        }
                        else
                        {
                            if (targetherolist.Contains(list[i].GetLeader()) == false)
                            {
                                targetherolist.Add(list[i].GetLeader());
                            }
                        }
                    }
                    for (int i = 0; i < targetherolist.Count; i++)
                    {
                        List<Role> grouplist = new List<Role>();
                        grouplist.Add(targetherolist[i]);

                        for (int j = 0; j < targetherolist[i].soldierlist.Count; j++)
                        {
                            grouplist.Add(targetherolist[i].soldierlist[j]);
                        }

                        Vector3 weaponpos = targetherolist[i].transform.position;
                        // When the leader hero is dead, the weapon is placed at the first listed
                        // soldier instead.
                        if (targetherolist[i].attribute.hp <= 0)
                        {
                            weaponpos = targetherolist[i].soldierlist[0].transform.position;
                        }
                        Weapon w =
                            BattleManager.GetInstance().InitWeapon(skill.weapon, weaponpos);
                        w.Init(null, grouplist, this, skill);
                    }
                    break;
                case WeaponType.TIME:
                    for (int i = 0; i < list.Count; i++)
                    {
                        // TIME weapons start on each target and are parented to it. The default
                        // case fires one weapon per target from pianyi.
                        Weapon w = BattleManager.GetInstance().InitWeapon(skill.weapon, list[i].transform.position);
                        w.Init(list[i], null, this, skill);
                        w.transform.parent = list[i].transform; //父类追随
                    }
                    break;
                default:
                    for (int i = 0; i < list.Count; i++)
                    {
                        Weapon w = BattleManager.GetInstance().InitWeapon(skill.weapon, pianyi);
                        w.Init(list[i], null, this, skill);
                    }
                    break;
            }
        }
        else
        {
            // Skills without a weapon are resolved by BattleManager directly on the target list.
            BattleManager.GetInstance().SkillAttack(this, skill,list);
        }
    }

    /// <summary>
    /// 使用技能攻击
    /// </summary>
    public bool UseSkill()
    {
        // Stun blocks the cast. A CLOSE hero whose target is missing or farther than tolerance 1.5
        // cannot cast a DAMAGE main skill once guide[0] is at least 2. Before that, the cast goes
        // ahead.
        if (attribute.Stun) //被震慑也不放技能
        {
            return false;
        }

        if (info.fighttype == FightType.CLOSE)
        {
            if (target == null || IsNearTarget(target.transform.position, 1.5f) == false)
            {
                if (attribute.skillist[0].damagetype == DamageType.DAMAGE && GameManager.savedata.account.guide[0] >= 2) 
                {
                    UIManager.GetInstance().Notice("目标不在攻击范围内", 1);
                    //目标不在攻击范围
                    return false;
                }
            }
        }
        // A pending skill is applied now so that replacing currentskill below does not lose it.
        if (currentskill != null && currentskill.id != 0)
        {
            SkillAttack(currentskill);
            currentskill = null;
        }
        // sp resets to zero, and the negative spCounting (-3 for CLOSE, -5 otherwise) stops
        // CheckAddSp from adding sp until it reaches zero.
        attribute.sp = 0;
        if (info.fighttype == FightType.CLOSE)
        {
            spCounting = -3;
        }
        else
        {
            spCounting = -5;
        }
        SetAniamtion(skillanim, true, false);
        AddAniamtion(idleanim, getAnimationLength(skillanim));
        BattlePanel.GetInstance().UseSkill(this, attribute.skillist[0]);
        // Attack applies skillist[0] only while skillanim plays, which starts just above.
        currentskill = attribute.skillist[0];
        AudioManager.GetInstance().PlaySound("yxSkill1002");
        AudioManager.GetInstance().PlaySound("skill/" + info.skillsound);
        return true;
    }

    /// <summary>
    /// 自动回城
    /// </summary>
    public override void GiveUp()
    {
        base.GiveUp();
        // Each soldier gives up along with the hero.
        for (int i = 0; i < soldierlist.Count; i++)
        {
            soldierlist[i].GiveUp();
        }
    }

    public override void BackUp()
    {
        base.BackUp();
        // The hero retreats 0.2 faster, and its soldiers start their own retreat one second later.
        attribute.speed += 0.2f;
        StartCoroutine(waitBackUp());
    }

    private IEnumerator<WaitForSeconds> waitBackUp()
    {
        yield return new WaitForSeconds(1);
        for (int i = 0; i < soldierlist.Count; i++)
        {
            soldierlist[i].BackUp();
        }
    }

    public override void Win()
    {
        base.Win();
        // Only a living hero queues the "victory" clip, but every soldier gets Win.
        if (attribute.hp > 0)
        {
            AddAniamtion("victory", 0f);
        }
        
        for (int i = 0; i < soldierlist.Count; i++)
        {
            soldierlist[i].Win();
        }
    }

    public void WillAttackMe(Hero h)
    {
        // The new attacker is appended, then each pair (0,1), (2,3)… is swapped so the nearer hero
        // comes first. Vertical gap is added on top of distance, so height counts twice. This is
        // one pass over pairs, not a full sort; with 3 entries only the first two are compared.
        attackmeherolist.Add(h);
        //按照距离排序
        for (int i = 0; i < attackmeherolist.Count - attackmeherolist.Count % 2; i += 2)
        {
            Hero first = attackmeherolist[i];
            Hero second = attackmeherolist[i + 1];
            float height1 = Mathf.Abs(transform.position.y - first.transform.position.y);
            float height2 = Mathf.Abs(transform.position.y - second.transform.position.y);
            if (
                Vector3.Distance(transform.position, first.transform.position) + height1 >
                Vector3.Distance(transform.position, second.transform.position) + height2)
            {
                attackmeherolist[i] = second;
                attackmeherolist[i + 1] = first;
            }
        }
    }

    public int HasHeroAttackMe()
    {
        // Counts attackers that are non-null and above zero hp percent. CLOSE heroes compare this
        // with 1 when picking a spot.
        int num = 0;
        for (int i = 0; i < attackmeherolist.Count; i++)
        {
            if (attackmeherolist[i] != null && attackmeherolist[i].attribute.GetHpPercent() > 0)
            {
                num ++;
            }
        }
        return num;
    }

    public override Vector3 GetClosePos(Role h)
    {
        // Index parity picks the side of the slot. A leader missing from the list has index -1,
        // and -1 % 2 is -1, so it counts as odd.
        bool oddindex = false;
        if (attackmeherolist.IndexOf(h.GetLeader())%2 != 0)
        {
            oddindex = true;
        }

        // For the enemy team, odd goes 1 unit right and even 1 unit left. The self team is
        // mirrored.
        if (teamtype != TeamType.SELF)
        {
            if (oddindex)
            {
                return transform.position + Vector3.right * 1f;
            }
            else
            {
                return transform.position + Vector3.left * 1f;
            }
        }
        else
        {
            if (oddindex)
            {
                return transform.position + Vector3.left * 1f;
            }
            else
            {
                return transform.position + Vector3.right * 1f;
            }
        }
    }

    public override bool IsHero()
    {
        return true;
    }

    public override void Die()
    {
        base.Die();
        // The skeleton object is destroyed after the base death handling.
        GameObject.Destroy(skeleton.gameObject);
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    private float GetFirstDis()
    {
        // Distance at which the hero starts advancing. For middle-column BOW and MAGIC heroes it
        // grows from 4 to 6 once a target hero has been counted. FAR2 uses 60, and CLOSE and other
        // cases use 3.
        switch (info.fighttype)
        {
            case FightType.CLOSE:
                return 3f;
            case FightType.BOW:
            case FightType.MAGIC:
                if (this.positionC == BattleColumn.MIDDLE)
                {
                    if (targetherocount > 0)
                    {
                        return 6f;
                    }
                    return 4f;
                }
                else
                {
                    return 3f;
                }
            case FightType.FAR2:
                return 60f;
        }
        return 3f;
    }

    private float GetAttackDis()
    {
        // CLOSE heroes get 1.25 ± 0.1, drawn from the inclusive float Random.Range, so each gets a
        // slightly different attack distance. BOW and MAGIC match GetFirstDis, and FAR2 uses 50.
        switch (info.fighttype)
        {
            case FightType.CLOSE:
                return 1.25f + Random.Range(-0.1f, 0.1f);
            case FightType.BOW:
            case FightType.MAGIC:
                if (this.positionC == BattleColumn.MIDDLE)
                {
                    if (targetherocount > 0)
                    {
                        return 6f;
                    }
                    return 4f;
                }
                else
                {
                    return 3f;
                }
            case FightType.FAR2:
                return 50f;
        }
        return 1.5f;
    }

    public override void EnterScene()
    {
        base.EnterScene();
    }
}
