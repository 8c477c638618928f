/*
 * Animates one figure in the training scene, either a hero or a soldier, as a Spine skeleton
 * wrapped into a FairyGUI graph. Init scales the skeleton and mirrors soldiers, subscribes to its
 * animation events and attaches a MonoComponent for Update and FixedUpdate. Soldiers then start a
 * type-specific routine: sword and spear units loop their attack, horsemen run back and forth, and
 * bow and magic units fire on a timed coroutine. Attack events from the skeleton spawn a flying
 * weapon in TrainDetailPanel. Update keeps speech bubbles on the figure and counts idle time so
 * CheckTalk can call Talk. Over sets isOver, which ends the horse movement and the ranged
 * coroutine and changes what is said.
 */
using UnityEngine;
using System.Collections;
using FairyGUI;
using System.Collections.Generic;
using LitJson;
using System;
using Spine;
using Spine.Unity;

public class TrainRole
{
    private SkeletonAnimation skeleton;
    private GComponent talkCom;
    private Vector3 targetpos;
    private GGraph gcom;
    private SoldierInfo soldierinfo;
    private bool isHero;
    private float timecounting;
    /// <summary>
    /// Multiplier on the base horse run speed of 100 units per second.
    /// </summary>
    private float speed = 1;
    private bool isOver;

    private static Dictionary<string, int> rq;
    public void Init(SkeletonAnimation sa, GGraph graph, bool h, SoldierInfo si)
    {
        skeleton = sa;
        soldierinfo = si;
        gcom = graph;
        isHero = h;
        if (isHero)
        {
            skeleton.transform.localScale = new Vector3(75, 75, 75);
            skeleton.state.SetAnimation(0, "victory", true);
            skeleton.state.TimeScale = 0.6f;
        }
        else
        {
            // The negative x scale mirrors soldiers relative to heroes.
            skeleton.transform.localScale = new Vector3(-120, 120, 120);
            skeleton.state.TimeScale = 0.6f;
        }
        // Skeleton animation events reach Attack through HandleEvent.
        skeleton.state.Event += HandleEvent;
        // The skeleton's GameObject is embedded in the graph so it renders inside the UI.
        GoWrapper goWrapper = new GoWrapper(skeleton.gameObject);
        graph.SetNativeObject(goWrapper);
        var mono = graph.displayObject.gameObject.AddComponent<MonoComponent>();
        mono.OnUpdate = Update;
        mono.OnFixedUpdate = FixedUpdate;
        if (!isHero)
        {
            switch (si.type)
            {
                case SoldierType.SWORD:
                case SoldierType.SPEAR:
                    SetAniamtion("attack", true, true);
                    break;
                case SoldierType.HORSE:
                    skeleton.timeScale = 2;
                    // Horsemen first run to x = 0 on their current row, and FixedUpdate then moves
                    // them.
                    targetpos =new Vector3(0,graph.position.y, 0);
                    break;
                case SoldierType.BOW:
                case SoldierType.MAGIC:
                    // Ranged units are shifted 100 to the right before their attack coroutine
                    // starts.
                    gcom.position += Vector3.right * 100;
                    mono.StartCoroutine(AttackLogic());
                    break;
            }
        }
    }
    private IEnumerator AttackLogic()
    {
        // Waits one physics step before the first attack.
        yield return new WaitForFixedUpdate();
        while (!isOver)
        {
            SetAniamtion("attack", true, false);
            // Idle is queued with a delay equal to the attack's duration, and the next attack
            // comes 5 to 5.5 seconds later.
            AddAniamtion("idle", getAnimationLength("attack"));
            yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 5.5f));
        }
    }
    private void Attack()
    {
        // A weapon value of "0" means no projectile is spawned.
        if (soldierinfo.weapon!="0")
        {
            var objc = new GGraph();
            // The projectile holder starts 70 units to the right when FlipX is set, otherwise 70
            // to the left, and 35 units up.
            objc.position = gcom.position + new Vector3(skeleton.skeleton.FlipX?70:-70, -35f,0);
            objc.SetPivot(0.5f, 1f);
            TrainDetailPanel.GetInstance().gcom.AddChild(objc);
            var wea = Resources.Load("sgry/weapon/" + soldierinfo.weapon);
            // The prefab's Weapon component supplies only its type to the added TrainWeapon and is
            // then destroyed.
            GameObject obj = GameObject.Instantiate(wea, skeleton.transform.position, (wea as GameObject).transform.rotation) as GameObject;
            obj.transform.localScale = new Vector3(100,100,100);
            Weapon w = obj.GetComponent<Weapon>();
            TrainWeapon trainWeapon = obj.AddComponent<TrainWeapon>();
            trainWeapon.type = w.type;
            trainWeapon.gobj= objc;
            // The projectile target lies 190 units to the left of its start.
            trainWeapon.targetpos= objc.position + (Vector3.left*190);      
            GameObject.Destroy(w);

            GoWrapper goWrapper = new GoWrapper(obj);
            objc.SetNativeObject(goWrapper);
        }
    }

    void HandleEvent(AnimationState state, int trackIndex, Spine.Event e)
    {
        // Every attack-named event calls Attack; the dead event does nothing.
        switch (e.Data.name)
        {
            case "attack":
            case "attack1":
            case "attack2":
            case "attack3":
            case "attack4":
            case "closeattack":
                Attack();
                break;
            case "dead":
                break;
        }
    }
    private void Update()
    {
        // While a bubble exists it follows the skeleton's hp child; idle time is counted only when
        // no bubble is showing.
        if (talkCom != null && talkCom.displayObject.gameObject)
        {
            talkCom.position = UIControlG.GetInstance().UIToUIPoint(skeleton.transform.FindChild("hp").position, TrainDetailPanel.GetInstance().gcom);
        }
        else
        {
            timecounting += Time.deltaTime;
        }
        CheckTalk();
    }
    void FixedUpdate()
    {
        if (isHero)
        {
        }
        else
        {
            switch (soldierinfo.type)
            {
                case SoldierType.SWORD:
                case SoldierType.SPEAR:
                    break;
                case SoldierType.HORSE:
                    // Horsemen bounce between the edges. On arrival within 3 units, the target
                    // switches to x = 1136 if it was left of 500, and otherwise back to x = 0.
                    if (!isOver&&MoveToTarget())
                    {
                        if (targetpos.x<500)
                        {
                            targetpos = new Vector3(1136, gcom.position.y);
                        }
                        else
                        {
                            targetpos = new Vector3(0, gcom.position.y,0);
                        }
                    }
                    break;
                case SoldierType.BOW:
                    break;
                case SoldierType.MAGIC:
                    break;
            }
        }
    }
    public void CheckTalk()
    {
        if (isHero)
        {
            // A hero speaks whenever more than 5 idle seconds have passed; Talk resets the
            // counter.
            if (timecounting > 5f)
            {
                if (isOver)
                {
                    Talk("弟兄们辛苦了！", 5f);
                }
                else
                {
                    Talk("为了主公的荣耀！", 5f);
                }
            }
        }
        else
        {
            if (timecounting > 5f)
            {
                // A soldier has a 30 in 100 chance once 5 seconds have passed, since Range(0,100)
                // gives 0 to 99. If the roll fails, the counter resets, so the next roll comes 5
                // seconds later.
                if (UnityEngine.Random.Range(0, 100) < 30)
                {
                    if (isOver)
                    {
                        Talk("好累啊", 3f);
                    }
                    else
                    {
                        switch (soldierinfo.type)
                        {
                            case SoldierType.SWORD:
                                Talk("打起精神!", 3f);
                                break;
                            case SoldierType.SPEAR:
                                Talk("打起精神!", 3f);
                                break;
                            case SoldierType.HORSE:
                                Talk("驾！", 3f);
                                break;
                            case SoldierType.BOW:
                                Talk("瞄准射击！", 3f);
                                break;
                            case SoldierType.MAGIC:
                                Talk("集中精力！", 3f);
                                break;
                        }
                    }
                }
                else
                {
                    timecounting = 0;
                }
            }
        }
    }

    public void Talk(string s, float sec)
    {
        timecounting = 0;
        string talkType = "talk01";
        if (!isHero)
        {
            talkType = "talk02";
        }
        // Heroes and soldiers use different bubble templates; WaitDispose.StartDispose receives
        // the bubble and the duration in seconds.
        var objc = UIPackage.CreateObject("Lib", talkType);
        TrainDetailPanel.GetInstance().gcom.AddChild(objc);
        objc.text = s;
        objc.displayObject.gameObject.AddComponent<WaitDispose>().StartDispose(objc, sec);
        talkCom = objc.asCom;
        talkCom.position = UIControlG.GetInstance().UIToUIPoint(skeleton.transform.FindChild("hp").position, TrainDetailPanel.GetInstance().gcom);
    }
    public float getAnimationLength(string n)
    {
        Spine.Animation anima = skeleton.skeleton.Data.FindAnimation(n);
        return anima.Duration;
    }
    public void SetAniamtion(string n,bool r, bool l)
    {
        // The animation restarts only when it differs from the current track 0 animation or r
        // forces a restart, so calling run on every step doesn't restart it.
        if (skeleton.state.GetCurrent(0).Animation.Name!=n||r)
        {
            skeleton.state.SetAnimation(0, n, l);
        }
    }
    public void AddAniamtion(string n, float time)
    {
        skeleton.state.AddAnimation(0, n, true, time);
    }
    private bool MoveToTarget()
    {
        // Being within 3 units counts as arrival; otherwise the figure steps toward the target and
        // the method returns false.
        if (Vector2.Distance(gcom.position, targetpos) < 3)
        {
            return true;
        }
        var dir = (targetpos - gcom.position).normalized;
        // FlipX follows the horizontal direction and is true when moving right.
        if (dir.x > 0)
        {
            skeleton.skeleton.FlipX = true;
        }
        else
        {
            skeleton.skeleton.FlipX = false;
        }
        // The step is 100 times speed times deltaTime, e.g. 2 units for a 0.02 second step at
        // speed 1.
        gcom.position += dir* 100 * speed * Time.deltaTime;
        SetAniamtion("run", false, true);
        return false;
    }
    public void Over()
    {
        isOver = true;
        if(isHero)
            SetAniamtion("idle", true, true);
        else
        {
            SetAniamtion("dead", true, true);
            // The state is advanced one second and TimeScale is then set to zero, so the dead pose
            // stays frozen.
            skeleton.state.Update(1);
            skeleton.state.TimeScale = 0;
        }
    }
}
