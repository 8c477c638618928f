/*
 * Drives one animated Spine character on a country panel. Init stores the graph, id, role type and
 * skeleton, sets the facing and first timer for some types, and hooks Update to a per-frame
 * component on the skeleton's object. Each frame Update adds elapsed time to a counter. Depending
 * on the role type, it then either wanders the character sideways through MoveToTarget or, once
 * the counter reaches its threshold, shows a speech bubble through Talk and resets the timer.
 * While a bubble exists it follows the skeleton's "hp" child every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using FairyGUI;
using GSDK;
using GCFG;
using System;
using DG.Tweening;
using un;
using UGCF;
using LitJson;
using Spine.Unity;
using Spine;
using AnimationState = Spine.AnimationState;
using Random = UnityEngine.Random;


public class CountryRole
{
    private GGraph graph;
    public int heroid;
    /// <summary>
    /// Seconds since the role's last action; Update compares it with targetcounting, which stays 5
    /// for types Init does not set.
    /// </summary>
    private float counting;
    private float targetcounting = 5;
    /// <summary>
    /// Starts at Vector3.zero, so moving roles first walk toward the local origin.
    /// </summary>
    private Vector3 targetpos;

    public SkeletonAnimation skeleton;
    private GComponent talkCom;
    private CountryRoleType type;


    public CountryRole()
    {

    }

    public void Init(GGraph g, int id, CountryRoleType t, SkeletonAnimation s)
    {
        graph = g;
        heroid = id;
        type = t;
        skeleton = s;

        // Update only runs because of this component, so Init must be called before the role does
        // anything.
        MonoComponent mc = skeleton.gameObject.AddComponent<MonoComponent>();
        mc.OnUpdate = Update;

        switch (t)
        {
            case CountryRoleType.HEROATTACK:
                // Attacking roles start flipped to face the other way.
                skeleton.skeleton.flipX = true;
                targetcounting = 12;
                break;
            case CountryRoleType.SOLDIERATTACK:
                skeleton.skeleton.flipX = true;
                targetcounting = 15;
                break;
            case CountryRoleType.SOLDIERBAD:
                targetcounting = 8;
                break;

        }
    }



    private void Update()
    {
        if (talkCom != null)
        {
            if (talkCom.displayObject.gameObject)
            {
                talkCom.position = UIControlG.GetInstance().UIToUIPoint(skeleton.transform.FindChild("hp").position, MainMenu.GetInstance().gcom);
            }
        }


        counting += Time.deltaTime;

        switch (type)
        {
            case CountryRoleType.HEROMOVE:
            case CountryRoleType.SOLDIERMOVE:
                MoveToTarget();
                // At the threshold there is a 30% chance to pick a new integer x from -200 to 199.
                // It is kept only if it lies more than 50 units away: standing at 100, a pick of
                // 130 is dropped and -20 is kept. The counter resets only on that 30% branch.
                if (counting >= targetcounting)
                {
                    int roll = UnityEngine.Random.Range(0, 100);
                    if (roll < 30)
                    {
                        counting = 0;
                        Vector3 newpos = new Vector3(Random.Range(-200, 200), 0, 0);
                        if (Mathf.Abs(newpos.x - skeleton.transform.localPosition.x) > 50)
                        {
                            targetpos = newpos;
                        }
                    }
                    targetcounting = Random.Range(6f, 15f);
                }
                break;
            case CountryRoleType.HEROSTAND:
                if (counting >= targetcounting)
                {
                    Talk("誓死守卫主公府！", 3);
                    counting = 0;
                    targetcounting = 15;
                }
                break;
            case CountryRoleType.HEROATTACK:
                if (counting >= targetcounting)
                {
                    Talk("从哪来就回哪去！", 3);
                    SetAniamtion("attack4", true, false);
                    // The idle animation is queued with attack4's duration as its delay, so it
                    // follows once the attack ends.
                    skeleton.state.AddAnimation(0, "idle", true, skeleton.skeleton.data.FindAnimation("attack4").duration);

                    counting = 0;
                    targetcounting = 20;
                }
                break;
            case CountryRoleType.SOLDIERATTACK:
                if (counting >= targetcounting)
                {
                    Talk("这里不欢迎你", 3);
                    counting = 0;
                    targetcounting = 20;
                }
                break;
            case CountryRoleType.SOLDIERBAD:
                if (counting >= targetcounting)
                {
                    Talk("让我进去瞧瞧", 3);
                    counting = 0;
                    targetcounting = 20;
                }
                break;
        }


    }






    public void Dispose()
    {
        graph.Dispose();
    }

    public void Talk(string s, float sec)
    {
        string talkURL = "talk01";
        // Soldier roles use the talk02 bubble and hero roles use talk01.
        if (type == CountryRoleType.SOLDIERATTACK || type == CountryRoleType.SOLDIERBAD || type == CountryRoleType.SOLDIERMOVE)
        {
            talkURL = "talk02";
        }
        GObject com = UIPackage.CreateObject("Lib", talkURL);
        CountryPanel.GetInstance().gcom.AddChild(com);
        com.text = s;
        com.displayObject.gameObject.AddComponent<WaitDispose>().StartDispose(com, sec);
        // Each call creates a new bubble, and from here Update only tracks the newest one.
        talkCom = com.asCom;
        // The bubble is placed now instead of waiting for the next Update.
        talkCom.position = UIControlG.GetInstance().UIToUIPoint(skeleton.transform.FindChild("hp").position, MainMenu.GetInstance().gcom);
    }


    private bool MoveToTarget()
    {
        // Being within 1 unit counts as arrived, and a running character is switched to idle.
        if (Vector2.Distance(skeleton.transform.localPosition, targetpos) < 1)
        {
            if (skeleton.state.GetCurrent(0).animation.name == "run")
            {
                SetAniamtion("idle", true, true);
            }
            return true;
        }
        Vector3 normal = (targetpos - skeleton.transform.localPosition).normalized;
        if (normal.x > 0)
        {
            skeleton.skeleton.flipX = false;
        }
        else
        {
            skeleton.skeleton.flipX = true;
        }
        // The character moves 50 units per second toward the target.
        skeleton.transform.localPosition += normal * 50 * Time.deltaTime;
        SetAniamtion("run", false, true);
        return false;
    }

    public void SetAniamtion(string n, bool r, bool l)
    {
        // Replays only when the name differs or r forces it. For example, a repeated "run" with r
        // false does nothing, so the run cycle is not restarted every frame.
        if (skeleton.state.GetCurrent(0).animation.name != n || r)
        {
            skeleton.state.SetAnimation(0, n, l);
        }
    }

}
