/*
 * Shows one training slot in progress. Refresh stores the TrainSave before Open. Init computes the
 * end time from the start time and the minutes needed, spawns the hero and up to four soldiers as
 * TrainRoles, and hooks UpdateTime to a per-frame update. UpdateTime shows a countdown until time
 * runs out, then sets isOver and stops each role. OnFinish is refused until then, and both
 * finishing and going back dispose the panel and re-show the main menu and the train panel.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 训练场：训练中的武将在中间鼓劲，他的士兵按兵种操练；训练时间到了可以结束训练
/// </summary>
public class TrainDetailPanel : GPanel
{
    private static TrainDetailPanel instance;
    public static TrainDetailPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new TrainDetailPanel();
        }
        return instance;
    }

    public const int SoldierCount = 4;
    public TrainSave trainsave;
    public List<TrainRole> rolelist = new List<TrainRole>();
    private DateTime overtime;
    private bool isOver;

    /// <summary>
    /// 打开这个训练位的训练场
    /// </summary>
    public void Refresh(TrainSave save)
    {
        trainsave = save;
        Open("main", "TrainDetailPanel");
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        rolelist.Clear();
        // Reset because the singleton keeps the flag from the previous opening; without this a new
        // training would stay frozen as finished.
        isOver = false;
        HeroSave herosave = GameManager.savedata.GetHeroSave(trainsave.heroid);
        HeroInfo heroinfo = herosave.GetInfo();
        gcom.GetChild("heroName").text = heroinfo.name + " Lv." + herosave.lv + " → Lv." + trainsave.targetlv;
        // traintime must be a string DateTime.Parse accepts. For example, a start of 10:00 with 90
        // minutes needed ends at 11:30.
        overtime = DateTime.Parse(trainsave.traintime).AddMinutes(GameManager.localdata.GetHeroUpdateTime(herosave.lv, trainsave.targetlv));

        rolelist.Add(NewRole("sgry/hero0" + heroinfo.id, gcom.GetChild("hero").asGraph, true, null));
        SoldierInfo soldierinfo = GameManager.localdata.GetSoldierInfo(heroinfo.soldierid);
        for (int i = 1; i <= SoldierCount; i++)
        {
            GGraph graph = gcom.GetChild("soldier" + i).asGraph;
            // Only the first soldiercount soldier graphs are filled. With 2, soldier1 and soldier2
            // get roles and soldier3 and soldier4 are hidden; counts above four are capped by the
            // loop.
            if (i <= heroinfo.soldiercount)
            {
                rolelist.Add(NewRole("sgry/soldier0" + heroinfo.soldierid, graph, false, soldierinfo));
            }
            else
            {
                graph.visible = false;
            }
        }

        List<TVBtnG> btns = new List<TVBtnG>();
        btns.Add(AddButton("finishBtn", OnFinish));
        GObject backBtn = gcom.GetChild("backBtn");
        backBtn.onClick.Add(OnBack);
        SetControl(btns, 1, backBtn);

        gameObject.AddComponent<MonoComponent>().OnUpdate = UpdateTime;
        UpdateTime();
    }

    TrainRole NewRole(string path, GGraph graph, bool isHero, SoldierInfo soldierinfo)
    {
        GameObject obj = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path));
        SkeletonAnimation skeleton = obj.transform.FindChild("skeleton").GetComponent<SkeletonAnimation>();
        //说话泡泡跟着骨骼上的hp点
        obj.transform.FindChild("hp").parent = skeleton.transform;
        skeleton.state.SetAnimation(0, "idle", true);
        TrainRole role = new TrainRole();
        role.Init(skeleton, graph, isHero, soldierinfo);
        UnityEngine.Object.Destroy(obj);
        return role;
    }

    //倒计时，到时间了大家停下来，可以结束训练
    void UpdateTime()
    {
        //关掉的这一帧不再走
        if (isOver || transform == null)
        {
            return;
        }
        // The end time is compared with local DateTime.Now each frame, so the countdown follows
        // the device clock.
        TimeSpan ts = overtime - DateTime.Now;
        if (ts.TotalSeconds <= 0)
        {
            isOver = true;
            SetControllerState("c1", 1);
            gcom.GetChild("time").text = "训练结束";
            for (int i = 0; i < rolelist.Count; i++)
            {
                rolelist[i].Over();
            }
        }
        else
        {
            SetControllerState("c1", 0);
            // TotalHours is truncated rather than wrapped into days. 26 hours, 5 minutes and 9
            // seconds left shows 26:05:09.
            gcom.GetChild("time").text = (int)ts.TotalHours + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
        }
    }

    //结束训练：武将得到训练够的等级，训练位空出来
    void OnFinish()
    {
        if (!isOver)
        {
            UIManager.GetInstance().Notice("训练还没有结束", 1);
            return;
        }
        // The hero record is fetched before SetTrainOver, and the notice reads lv from that same
        // object afterwards.
        HeroSave herosave = GameManager.savedata.GetHeroSave(trainsave.heroid);
        GameManager.savedata.SetTrainOver(trainsave.id);
        UIManager.GetInstance().Notice("训练完成！" + herosave.GetInfo().name + "升到Lv." + herosave.lv, 1);
        OnBack();
    }

    void OnBack()
    {
        Dispose();
        // Both panels are made visible again before the slot cards and red points are refreshed.
        MainMenu.GetInstance().gcom.visible = true;
        TrainPanel.GetInstance().gcom.visible = true;
        TrainPanel.GetInstance().RefreshRedPoint();
    }
}
