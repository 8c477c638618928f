/*
 * Base battle unit whose state lives in a Spine skeleton and an attribute block: it resolves
 * incoming damage and healing, regenerates sp, counts down its attack cooldown, moves toward
 * positions and picks animations. Spine animation events are routed to the virtual Attack,
 * StartAttack and Die hooks, which subclasses fill in together with GetLeader, IsHero, SkillAttack
 * and CheckAddSp. Init (through InitTrans) must run before the movement, animation and damage
 * code, because it finds the "skeleton" child and subscribes to its events. A hit flows loseHp →
 * checkDead → CheckDeadSkill, and a DEAD-type skill with a GOD buff can cancel the death.
 */
using UnityEngine;
using System.Collections;
using Spine;
using System.Collections.Generic;


public class Role : MonoBehaviour
{
    public float fightlose = 0;
    public List<Soldier> soldierlist = new List<Soldier>();
    public Attribute attribute = new Attribute();
    public string currentanim;
    public bool dead;
    public bool backup;
    public bool win;
    public Hero targetHero;
    public Role target;
    public Role killer;
    /// <summary>
    /// Created in Start and used only by changeMatColor; if it is still null the red flash does
    /// nothing.
    /// </summary>
    MaterialPropertyBlock mpb;
    /// <summary>
    /// Handle of the running red-flash coroutine, kept so the next hit can stop it before starting
    /// another.
    /// </summary>
    Coroutine redflash;
    public SkeletonAnimation skeleton;
    public TeamType teamtype;
    public RoleType roletype;
    /// <summary>
    /// Column and row are derived from standindex in Init.
    /// </summary>
    public BattleColumn positionC;
    public BattleRow positionR;
    public int standindex = 0;
    /// <summary>
    /// Facing sign of the art: with a negative value the unflipped skeleton faces right, so flipX
    /// is false when facing right.
    /// </summary>
    public float defaultdir = -1;
    /// <summary>
    /// Set to 0.5 on arrival in MoveToTarget and decreased by the frame time on every step spent
    /// moving.
    /// </summary>
    public float runtime = 0;
    public bool ingoreY = false;
    public bool InPositon = false;
    /// <summary>
    /// One-second accumulator for sp regeneration in FixedUpdate.
    /// </summary>
    public float spCounting = 0;
    public FairyGUI.GProgressBar hpslider;
    public SkillInfo currentskill;
    public string runanim = "run";
    public string idleanim = "idle";
    public string deadanim = "dead";
    public string hitanim = "hit";
    public string attanim = "attack1";
    public string skillanim = "attack2";
    public string buffanim = "attack3";
    public string specialanim = "closeattack";
    public string skill2anim = "attack4";
    public float closeDis = 1.5f;
    public float checkFirstDis = 0.3f;
    public float checkAttDis = 1f;
    public float refreshOrderCounting = 5f;
    /// <summary>
    /// Attack cooldown timer; it only advances while a target is set, and CheckAttack fires once it
    /// reaches GetAttCD.
    /// </summary>
    public float cdCounting = 5f;
    /// <summary>
    /// Arrival radius for IsNearTarget when no fixed distance is passed; set through SetTargetDis.
    /// </summary>
    public float checkdis = 0.3f;

    public List<BattleBuff> battlebufflist = new List<BattleBuff>();

    public virtual void Start()
    {
        mpb = new MaterialPropertyBlock();
        // Starting just below the cooldown (by up to 0.1) lets the first attack come almost as
        // soon as a target is set, with a small random offset between units.
        cdCounting = attribute.GetAttCD() - UnityEngine.Random.Range(0, 0.1f);
    }

    /// <summary>
    /// Subscribed to the skeleton's Spine events in InitTrans; events named for hit frames call
    /// Attack, the "…_3" and "attack3" events call StartAttack, and "dead" calls Die.
    /// </summary>
    private void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        switch (e.Data.name)
        {
            case "attack11_1":
            case "attack11_2":
            case "attack12_1":
            case "attack12_2":
            case "attack13_1":
            case "attack13_2":
            case "attack14_1":
            case "attack14_2":
            case "attack15_1":
            case "attack15_2":
            case "attack":
            case "attack1":
            case "attack2":
            case "attack4":
            case "closeattack":
            case "attack11":
            case "attack12":
            case "attack13":
            case "attack14":
            case "attack15":
                Attack();
                break;
            case "attack3":
            case "attack11_3":
            case "attack12_3":
            case "attack13_3":
            case "attack14_3":
            case "attack15_3":
                StartAttack();
                break;
            case "dead":
                Die();
                break;
        }
    }
    /// <summary>
    /// Example: si 5 gives MIDDLE (4–6) and 5 % 3 = 2 gives SECOND; si 9 gives BACK and THIRD.
    /// Values of 3 or less, including 0 and negatives, land in FRONT.
    /// </summary>
    public virtual void Init(int id, int si)
    {
        standindex = si;
        if (standindex <= 3)
        {
            positionC = BattleColumn.FRONT;
        }
        else if (standindex <= 6)
        {
            positionC = BattleColumn.MIDDLE;
        }
        else
        {
            positionC = BattleColumn.BACK;
        }
        if (standindex % 3 == 1)
        {
            positionR = BattleRow.FIRST;
        }
        else if (standindex % 3 == 2)
        {
            positionR = BattleRow.SECOND;
        }
        else
        {
            positionR = BattleRow.THIRD;
        }
        InitTrans();
    }
    public void InitTrans()
    {
        // A CustomAnimation component overrides only the attack, skill, buff, special and skill2
        // names; run, idle, dead and hit keep their defaults.
        if (transform.GetComponent<CustomAnimation>())
        {
            CustomAnimation temp = transform.GetComponent<CustomAnimation>();
            attanim = temp.attanim;
            skillanim = temp.skillanim;
            buffanim = temp.buffanim;
            specialanim = temp.specialanim;
            skill2anim = temp.skill2anim;
        }
        skeleton = transform.FindChild("skeleton").GetComponent<SkeletonAnimation>();
        if (skeleton.skeletonDataAsset.defaultMix != 0)
        {
            // A default mix of 0 makes animation changes switch instantly with no crossfade.
            skeleton.skeletonDataAsset.GetAnimationStateData().DefaultMix = 0;
        }
        // Skin "1" is used for the SELF team and "2" for the other, but only when the data has a
        // skin named "1".
        if (skeleton.skeleton.data.FindSkin("1") != null)
        {
            if (teamtype == TeamType.SELF)
            {
                skeleton.initialSkinName = "1";
            }
            else
            {
                skeleton.initialSkinName = "2";
            }
        }
        // Reset rebuilds the skeleton so the chosen initial skin takes effect before events are
        // hooked and the unit is turned toward the enemy side.
        skeleton.Reset();
        skeleton.state.Event += HandleEvent;
        FaceToEnemy();
    }

    public virtual void Update()
    {

    }

    public virtual void FixedUpdate()
    {
        // currentanim mirrors whatever plays on track 0, or is empty when nothing does.
        if (skeleton != null && skeleton.state.GetCurrent(0) != null)
        {
            currentanim = skeleton.state.GetCurrent(0).animation.name;
        }
        else
        {
            currentanim = string.Empty;
        }
        refreshOrderCounting += Time.deltaTime;
        if (refreshOrderCounting > 0.5f)
        {
            refreshOrderCounting = 0;
        }
        // A target at 0 hp or less is dropped, though the cooldown still advances on that frame.
        if (target)
        {
            if (target.attribute.hp <= 0)
            {
                target = null;
            }
            cdCounting += Time.deltaTime;
        }
        if (targetHero && targetHero.GetAllDead())
        {
            targetHero = null;
        }
        if (BattleManager.GetInstance().battleprogress == BattleProgress.FIGHTING)
        {
            // Every full second while FIGHTING and alive, sp rises by 4 plus SpPer percent of 4;
            // SpPer 50 gives +6. Any time past one second is discarded on reset.
            spCounting += Time.deltaTime;
            if (spCounting >= 1f)
            {
                spCounting = 0;
                if (attribute.hp > 0)
                {
                    attribute.sp += 4 + 4 * attribute.SpPer * 0.01f;
                }
            }
        }
    }
    /// <summary>
    /// Heal starts from the healer's attack, is scaled by the skill's damagevalue percent, then by
    /// this role's RecoverPer. Example: attack 200, damagevalue 150, RecoverPer 20 gives
    /// 200×1.5×1.2 = 360.
    /// </summary>
    public virtual void recoverHp(Role attacker, SkillInfo skill)
    {
        if (attribute.hp <= 0)//死亡不能加血
        {
            return;
        }
        float heal = attacker.attribute.GetAtt();
        if (skill == null)
        {

        }
        else
        {
            heal = heal * skill.damagevalue * 0.01f;
        }
        heal *= 1 + attribute.RecoverPer * 0.01f;
        if (skill != null && skill.hitfx != "0")
        {
            BattleManager.GetInstance().InitFx(skill.hitfx, transform.position, this.skeleton.GetComponent<MeshRenderer>().sortingOrder + 1);
        }
        attribute.hp += (int)heal;
        // On overflow the shown heal is cut to the real gain: hp 900 of 1000 plus 360 gives 1260,
        // so heal becomes 360 − 260 = 100 and hp is capped at 1000.
        if (attribute.hp >= attribute.maxhp)
        {
            heal = (int)heal - (attribute.hp - attribute.maxhp);
            attribute.hp = attribute.maxhp;
        }
        if (hpslider != null)
        {
            hpslider.value = attribute.GetHpPercent();
        }
        // No number is shown in GUIDE battles or when nothing was actually restored.
        if (BattleManager.GetInstance().battletype != BattleType.GUIDE && (int)heal > 0)
        {
            BattlePanel.GetInstance().InitDamge((int)heal, transform.FindChild("hp").position, DamageType.RECOVER);
        }
    }
	
    /// <summary>
    /// Removes a flat percentage of max hp, ignoring hit, dodge, defence and crit: value 10 on
    /// maxhp 2000 removes 200. Returns true only if this call kills the role; the attacker's
    /// GetLeader must return a hero, because its info is read.
    /// </summary>
    public virtual bool loseHp(int value, Role attacker)
    {
        if (BattleManager.GetInstance().battleprogress != BattleProgress.FIGHTING)
        {
            return false;
        }
        HeroInfo attackerinfo = attacker.GetLeader().info;

        // While god is set, the hit is absorbed and only a GOD state marker is shown.
        if (attribute.god)//无敌不扣血
        {
            BattlePanel.GetInstance().InitState(BattleStateType.GOD, this);
            return false;
        }
        int hurt = (int)(attribute.maxhp * value * 0.01f);
        attribute.hp -= hurt;
        attacker.attribute.dps += hurt;
        if (checkDead(attackerinfo))
        {
            killer = attacker.GetLeader();
            killer.attribute.defeat++;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full hit resolution for a normal attack (skill null) or a skill; returns true only when this
    /// hit kills. Outside FIGHTING, or while god, nothing is applied.
    /// </summary>
    public virtual bool loseHp(Role attacker,SkillInfo skill)
    {
        if (BattleManager.GetInstance().battleprogress != BattleProgress.FIGHTING)
        {
            return false;
        }
        HeroInfo attackerinfo = attacker.GetLeader().info;
        
        if (attribute.god)//无敌不扣血
        {
            BattlePanel.GetInstance().InitState(BattleStateType.GOD,this);
            return false;
        }
        int r = 0;
        bool miss = false;
        // Only normal attacks roll to hit and to dodge, and ingoreDodge skips both; skills always
        // connect.
        if (skill == null && !attacker.attribute.ingoreDodge) //判断是否命中
        {
            r = UnityEngine.Random.Range(0, 100);
            // r is 0–99, so attsuccess 90 misses on 90–99 (10%); after a hit, DodgePer 20 dodges
            // when the second roll is below 20.
            if (r >= attacker.attribute.attsuccess)
            {
                miss = true;
            }
            else//判断是否闪避
            {
                r = UnityEngine.Random.Range(0, 100);
                if (r < attribute.DodgePer)
                {
                    BattlePanel.GetInstance().InitState(BattleStateType.DODGE, this);
                    return false;
                }
            }
        }
        if (miss)
        {
            BattlePanel.GetInstance().InitState(BattleStateType.MISS, attacker);
            return false;
        }
        float hurt = attacker.attribute.GetAtt();
        if (skill == null)//普攻伤害减免
        {
            // Defence reduction att²/(att+def): attack 100 against defence 100 gives 100·100/200 =
            // 50.
            hurt = hurt * hurt / (hurt + attribute.GetDef());//普攻
            // This extra loss of AttackLoseHpPer percent of this role's max hp bypasses crit and
            // the final multipliers and is not added to the attacker's dps.
            attribute.hp -= (int)(attribute.maxhp * attacker.attribute.AttackLoseHpPer * 0.01f);
        }
        else
        {
            hurt = hurt * hurt / (hurt + attribute.GetDef2());//技能
            hurt = hurt * skill.damagevalue * 0.01f;
            if (skill.bufftype == BuffType.LOSEHP)
            {
                attribute.hp -= (int)(attribute.maxhp * skill.buffvalue * 0.01f);
            }
            // The attacker is cast to Hero here, so a skill hit needs a Hero attacker; for hero id
            // 601 before the guide ends, damage is set to the remaining hp before the later
            // multipliers.
            if (((Hero)attacker).info.id == 601 && !Guide01.GetInstance().guideOver)//引导
            {
                hurt = attribute.hp;
            }
        }
        r = UnityEngine.Random.Range(0, 100);
        if (r < attacker.attribute.CritalPer)//判断是否暴击
        {
            // Crit multiplier is 1.5 plus CritalDmgPer percent; CritalDmgPer 50 doubles the
            // damage.
            hurt*= 1.5f + attacker.attribute.CritalDmgPer * 0.01f;
            BattlePanel.GetInstance().InitState(BattleStateType.CRITAL, attacker);
        }
        // Attacker FinalDmgPer and this role's LoseHpPer add together: 10 and 20 give ×1.3.
        hurt *= 1 + attacker.attribute.FinalDmgPer*0.01f + attribute.LoseHpPer * 0.01f;  //最终伤害
        // SELF units take only 30% damage while the first guide step is below 2.
        if (GameManager.savedata.account.guide[0] < 2 && teamtype == TeamType.SELF)
        {
            hurt *= 0.3f;
        }
        attribute.hp -= (int)hurt;
        if (attacker.attribute.StunPer>0)
        {
            r = UnityEngine.Random.Range(0, 100);
            if (r < attacker.attribute.StunPer)
            {
                BattleManager.GetInstance().AddBuf(attacker, BuffType.STUN, 0, 2, this);
            }
        }
        // && binds tighter than ||, so effects and numbers show for any skill hit, or for a normal
        // hit from a FAR2 hero.
        if (skill != null || attacker.IsHero() && ((Hero)attacker).info.fighttype == FightType.FAR2)
        {
            if (skill != null && skill.hitfx != "0")
            {   //特效
                BattleManager.GetInstance().InitFx(skill.hitfx, transform.position, skeleton.GetComponent<MeshRenderer>().sortingOrder+1);
            }
            if (BattleManager.GetInstance().battletype != BattleType.GUIDE && hurt>0)
            {   //伤害数字
                BattlePanel.GetInstance().InitDamge((int)hurt, transform.FindChild("hp").position, DamageType.DAMAGE, (attacker.transform.position.x > transform.position.x));
            }
        }

        // Stopping the previous flash first keeps two tint coroutines from running at once, since
        // checkDead may start a new one.
        if (redflash != null)
        {
            StopCoroutine(redflash);
        }
        if (!attribute.god)
        {
            CheckAddSp();
        }
        attacker.CheckAddSp();
        attacker.attribute.dps += (int)hurt;
        // On a kill, soldiers pick new targets, the body turns toward the attacker, and the
        // attacker's leader is credited.
        if (checkDead(attackerinfo))
        {
            killer = attacker.GetLeader();
            for (int i = 0; i < soldierlist.Count; i++)
            {
                soldierlist[i].CheckChangeTarget();
            }
            if (attacker.transform != null)
            {
                if (attacker.transform.position.x > transform.position.x)
                {
                    FaceToRight(true);
                }
                else
                {
                    FaceToRight(false);
                }
            }
            killer.attribute.defeat++;
            return true;
        }
        return false;
    }



    public virtual void CheckAddSp()
    {

    }
    /// <summary>
    /// At 0 hp or less, dead-trigger skills run first; a real death clears buffs, forces timeScale
    /// 1 so the dead animation plays even if frozen, and zeroes sp. If a skill prevents death, hp
    /// is set to a flat 100. A survivor flashes red.
    /// </summary>
    public virtual bool checkDead(HeroInfo attackerinfo)
    {
        if (attribute.hp <= 0)
        {
            bool realdead = CheckDeadSkill();

            if (realdead)
            {
                for (int i = battlebufflist.Count - 1; i>=0; i--)
                {
                    battlebufflist[i].Clear();
                }
                skeleton.timeScale = 1;
                SetAniamtion(deadanim, true, false);
                dead = true;
                attribute.sp = 0;
                return true;
            }
            else
            {
                attribute.hp = 100;
                return false;
            }
        }
        else
        {
            redflash = StartCoroutine(changeMatColor(Color.red));
        }
        return false;
    }

    public bool IsUsingSkill()
    {
        // True while track 0 plays the attack, skill, skill2 or buff animation; specialanim is not
        // among them.
        return currentanim == skillanim || currentanim == skill2anim || currentanim == attanim || currentanim == buffanim;
    }
    public virtual Hero GetLeader()
    {
        return null;
    }
    public virtual bool IsHero()
    {
        return false;
    }
    public void CheckBuffState()
    {
        // Buff effects are drawn one sorting layer above the skeleton; a buff whose Update returns
        // true is removed, and the backward loop keeps RemoveAt from skipping entries.
        int layer = skeleton.GetComponent<MeshRenderer>().sortingOrder;
        for (int i = battlebufflist.Count - 1; i >= 0; i--)
        {
            if (battlebufflist[i].Update(Time.deltaTime, layer+1))
            {
                battlebufflist.RemoveAt(i);
            }
        }
    }

    public bool CheckDeadSkill()
    {
        bool realdead = true;
        // The loop stops at index 1, so skillist[0] is never checked. Each DEAD skill fires once
        // and is removed; any of them with a GOD buff cancels the death.
        for (int i = attribute.skillist.Count - 1; i >= 1; i--)
        {
            switch (attribute.skillist[i].usetype)
            {
                case UseType.DEAD:
                    BattlePanel.GetInstance().UseSkill2(this, attribute.skillist[i]);
                    SkillAttack(attribute.skillist[i]);
                    if (attribute.skillist[i].bufftype == BuffType.GOD)
                    {
                        realdead = false;
                    }
                    attribute.skillist.RemoveAt(i);
                    break;
                default:
                    break;
            }
        }
        
        return realdead;
    }
    //检测主动技能
    public void CheckSwitchSkill()
    {
        // When there is no target, low-hp checks get 100 and high-hp checks get 0, the value at
        // the far end from what each condition looks for.
        for (int i = attribute.switchskillist.Count - 1; i >= 0; i--)
        {
            switch (attribute.switchskillist[i].skillinfo.usetype)
            {
                case UseType.SELFHPLOW:
                    attribute.switchskillist[i].Check((int)attribute.GetHpPercent()); 
                    break;
                case UseType.TARGETHPLOW:
                    if (target != null)
                    {
                        attribute.switchskillist[i].Check((int)target.attribute.GetHpPercent()); 
                    }
                    else
                    {
                        attribute.switchskillist[i].Check(100); 
                    }
                    break;
                case UseType.TARGETHPHIGH:
                    if (target != null)
                    {
                        attribute.switchskillist[i].Check((int)target.attribute.GetHpPercent());
                    }
                    else
                    {
                        attribute.switchskillist[i].Check(0);
                    }
                    break;
            }
        }
    }
	
	
    /// <summary>
    /// 攻击检测
    /// </summary>
    /// <param name="anim"></param>
    public void CheckAttack(string anim)
    {
        // Fires only when the cooldown is done and track 0 is on idle (a current entry must
        // exist): plays anim once, queues idle after its length, and resets the cooldown to a
        // random −0.3..0.3 so attack spacing jitters. CheckStartFighting runs on every call either
        // way.
        if (cdCounting >= attribute.GetAttCD() && skeleton.state.GetCurrent(0).animation.name == idleanim)
        {
            currentanim = anim;
            SetAniamtion(anim, true, false);
            AddAniamtion(idleanim, getAnimationLength(anim));
            cdCounting = UnityEngine.Random.Range(-0.3f, 0.3f);
        }
        BattleManager.GetInstance().CheckStartFighting();
    }


    public virtual void SkillAttack(SkillInfo skill)
    {
        
    }

    //攻击
    public virtual void Attack()
    {

    }

    public virtual void StartAttack()
    {

    }

    /// <summary>
    /// 获取攻击时接近对方的位置
    /// </summary>
    /// <param name="h"></param>
    /// <returns></returns>
    public virtual Vector3 GetClosePos(Role h)
    {
        return Vector3.zero;
    }
    /// <summary>
    /// 获取近身攻击的位置
    /// </summary>
    /// <param name="h"></param>
    /// <returns></returns>
    public Vector3 GetCloseNearPos(Role h)
    {
        if (IsHero())
        {
            if (h.transform.position.x > transform.position.x)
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
            if (h.transform.position.x > transform.position.x)
            {
                return transform.position + Vector3.right * (0.2f);
            }
            else
            {
                return transform.position + Vector3.left * (0.2f);
            }
        }
    }
    public virtual void BackUp()
    {
        backup = true;
        // Only debuffs are cleared and removed; positive buffs stay.
        for(int i=battlebufflist.Count - 1; i >= 0; i--)
        {
            if (battlebufflist[i].IsDebuff())
            {
                battlebufflist[i].Clear();
                battlebufflist.RemoveAt(i);
            }
        }
    }
    public bool MoveToTarget(Vector3 targetpos, float fixedDis=0)
    {
        // On arrival, run switches to idle only when a target exists; runtime is set to 0.5 and
        // true is returned.
        if (IsNearTarget(targetpos, fixedDis))
        {
            if (skeleton.state.GetCurrent(0) != null && target && skeleton.state.GetCurrent(0).animation.name == runanim)
            {
                SetAniamtion(idleanim, true, true);
            }            
            InPositon = true;
            runtime = 0.5f;
            return true;
        }
        // Otherwise the role faces its move direction and steps speed × frame time toward the
        // point; run is played without restart, and only if the skeleton has it.
        Vector3 dir = (targetpos - transform.position).normalized;
        if (dir.x > 0)
        {
            skeleton.skeleton.flipX = defaultdir < 0 ? false : true;
        }
        else
        {
            skeleton.skeleton.flipX = defaultdir < 0 ? true : false;
        }
        transform.position += dir * attribute.speed * Time.deltaTime;
        runtime -= Time.deltaTime;
        if (skeleton.skeleton.data.FindAnimation(runanim) != null)
        {
            SetAniamtion(runanim, false, true);
        }       
        InPositon = false;
        return false;
    }

    public Vector3 GetTeamCenterPos()
    {
        // One unit behind on the unflipped side (left) or the flipped side (right), half a unit
        // up.
        if (!skeleton.skeleton.flipX)
        {
            return transform.position + Vector3.left + Vector3.up * 0.5f;
        }
        else
        {
            return transform.position + Vector3.right + Vector3.up * 0.5f;
        }
    }

    public bool IsNearTarget(Vector3 targetpos,float fixedDis=0)
    {
        // fixedDis overrides checkdis only when positive. A radius of 3 or more allows 1.5 of
        // height difference, smaller radii 0.5, and ingoreY skips the height check.
        float disCheck = checkdis;
        if (fixedDis > 0)
        {
            disCheck = fixedDis;
        }
        bool heighClose = false;
        if (ingoreY)
        { 
            heighClose = true;
        }
        else if (disCheck >= 3)
        { //后排
            heighClose = Mathf.Abs(transform.position.y - targetpos.y) < 1.5f;
        }
        else
        {
            heighClose = Mathf.Abs(transform.position.y - targetpos.y) < 0.5f;
           
        }
        // Distance is measured in x and y only: with checkdis 0.3 the role must be within 0.3 and
        // less than 0.5 apart vertically.
        if (Vector2.Distance(transform.position, targetpos) < disCheck && heighClose)
        {
            return true;
        }
        return false;
    }

    public void SetTargetDis(float dis)
    {
        checkdis = dis;
        // Clearing InPositon makes the role check arrival again against the new radius.
        InPositon = false;
    }
    /// <summary>
    /// 是否靠近对方
    /// </summary>
    /// <returns></returns>
    public bool TargetIsClose()
    {
        // Needs a non-null target; compares horizontal gap to closeDis and vertical gap to 0.5
        // separately.
        return Mathf.Abs(target.transform.position.x - transform.position.x) <= closeDis && Mathf.Abs(transform.position.y - target.transform.position.y) < 0.5f;
    }

    public void FaceToEnemy()
    {
        if (teamtype == TeamType.SELF)
        {
            FaceToRight(true); 
        }
        else
        {
            FaceToRight(false);
        }
    }
    public void FaceToTarget()
    {
        if (target.transform.position.x > transform.position.x)
        {
            FaceToRight(true);
        }
        else
        {
            FaceToRight(false);
        }
    }

    void FaceToRight(bool b)
    {
        if (b)
        {
            // Which flip value means "right" depends on the sign of defaultdir.
            skeleton.skeleton.flipX = defaultdir < 0 ? false : true;
        }
        else
        {
            skeleton.skeleton.flipX = defaultdir < 0 ? true : false;
        }
    }

    private static Dictionary<string, int> mz;

    public virtual void EnterScene()
    {

    }
    public virtual void GiveUp()
    {
        // Only living roles drop back to idle.
        if (attribute.hp > 0)
        {
            SetAniamtion(idleanim, true, true);
        }
    }

    public IEnumerator changeMatColor(Color c)
    {
        // The tint goes through the property block, so the shared material keeps its colour and is
        // read back to restore after 0.25 seconds.
        Color color = skeleton.GetComponent<MeshRenderer>().sharedMaterials[0].color;
        if (mpb != null)
        {
            mpb.SetColor("_Color", c);
            skeleton.GetComponent<MeshRenderer>().SetPropertyBlock(mpb);

            yield return new WaitForSeconds(0.25f);
            mpb.SetColor("_Color", color);
            // The skeleton is checked again because it may be gone after the wait.
            if (skeleton!=null)
            {
                skeleton.GetComponent<MeshRenderer>().SetPropertyBlock(mpb);
            }
        }
    }
    public float getAnimationLength(string n)
    {
        // The animation must exist in the skeleton data, since its duration is read directly.
        return skeleton.skeleton.data.FindAnimation(n).duration;
    }

    public void SetAniamtion(string n, bool r,bool l)
    {      
        // A frozen skeleton (timeScale 0) is unfrozen so the new animation plays.
        if (skeleton.timeScale == 0)
        {
            skeleton.timeScale = 1;
        }
        // r forces a restart of the same animation and l makes it loop; with r false, nothing
        // plays when track 0 is empty or already on n.
        if ((skeleton.state.GetCurrent(0)!=null && skeleton.state.GetCurrent(0).animation.name != n) || r)
        {
            currentanim = n;
            skeleton.state.SetAnimation(0, n, l);
        }
    }
    
    public void AddAniamtion(string n, float time)
    {
        // Queues n as a looping animation after the given delay on track 0.
        skeleton.state.AddAnimation(0, n, true, time);
    }
	
	
    public virtual void Win()
    {
        // Only a unit still alive is marked as winner.
        if (attribute.hp > 0)
        {
            win = true;
        }
    }

    public virtual void Dispose()
    {
        // The hp bar, coroutines and GameObject are released in that order.
        if(hpslider!=null)
		{
			hpslider.Dispose();
		}
		
        StopAllCoroutines();
        Destroy(this.gameObject);
    }
    public virtual void Die()
    {

    }
}
