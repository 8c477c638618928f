/*
 * Shows each saved country mission as a MissionIcon in one row and handles clicks by the mission's
 * state. An available mission (state 0) picks idle heroes that meet its conditions and starts. A
 * finished one (state 2) grants its rewards and is replaced by a random mission of the same
 * difficulty. A running one only shows a notice, and any other state is reported as failed. Each
 * state change is saved through saveCountryMission before the icon is refreshed.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 国家任务：存档里每个任务一个MissionIcon，点一个可接的任务就派武将出发
/// </summary>
public class CountryMissionPanel : GPanel
{
    private static CountryMissionPanel instance;
    public static CountryMissionPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new CountryMissionPanel();
        }
        return instance;
    }

    public List<MissionIcon> iconlist = new List<MissionIcon>();

    public override void Show(bool show)
    {
        if (show)
        {
            Open("main", "CountryMissionPanel");
            //打赢UnlockLevel[1]后第一次打开：国家任务的引导
            if (GameManager.savedata.account.guide[2] == 0 && GameManager.savedata.levellist.Exists(l => l.id == GameManager.GetInstance().UnlockLevel[1] && l.star > 0))
            {
                GuideCountry.GetInstance().StartAt(GameManager.savedata.account.guidestep[2]);
                iconlist[0].Refresh(iconlist[0].save);
            }
        }
        else
        {
            Dispose();
        }
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        iconlist.Clear();
        List<CountryMissionSave> missions = GameManager.savedata.countrymissionlist;
        //排成一行
        SetIconGrid("MissionIcon", missions.Count, missions.Count, 380, 0, (i, iconcom) =>
        {
            MissionIcon icon = new MissionIcon();
            icon.tvIndex = i + 1;
            icon.Init(iconcom);
            icon.Refresh(missions[i]);
            icon.onclick = () => OnClickMission(icon);
            iconlist.Add(icon);
            return icon.tvbtn;
        });
    }

    //可接的任务：按阵营和战力挑出空闲且符合条件的武将派出去；完成的任务领奖励，换一个同难度的新任务
    void OnClickMission(MissionIcon icon)
    {
        CountryMissionSave save = icon.save;
        CountryMissionInfo info = save.GetInfo();
        if (save.state == 1)
        {
            UIManager.GetInstance().Notice("任务进行中", 1);
            return;
        }
        if (save.state == 2)
        {
            // Rewards are granted before the replacement, while info still describes the finished
            // mission.
            List<RewardProcess> processlist = GameManager.GetInstance().ToGetReward(info.rewardList, false);
            List<CountryMissionInfo> missions = GameManager.localdata.GetCountryMissionByDiff(info.difficulty);
            // The integer Random.Range excludes its upper bound, so any index from 0 to Count - 1
            // can be drawn. The difficulty list must not be empty.
            save.infoID = missions[UnityEngine.Random.Range(0, missions.Count)].id;
            save.state = 0;
            save.heroIdList.Clear();
            GameManager.savedata.saveCountryMission(save);
            icon.Refresh(save);
            UIManager.GetInstance().RefreshAccount();
            ShowAllRewardManager.GetInstance().BeginShow(processlist, false, null, true);
            return;
        }
        if (save.state != 0)
        {
            UIManager.GetInstance().Notice("任务失败", 1);
            return;
        }
        List<HeroSave> herolist = new List<HeroSave>(GameManager.savedata.herolist);
        // The sort works on a copy, so the saved hero order stays unchanged. The comparer gets the
        // required camp.
        herolist.Sort(new HeroComparerMissionSend(info.heroCamp));
        List<int> sendlist = new List<int>();
        // The loop stops once heroCount heroes are picked, so heroes earlier in the sorted order
        // are chosen first.
        for (int i = 0; i < herolist.Count && sendlist.Count < info.heroCount; i++)
        {
            HeroInfo hero = herolist[i].GetInfo();
            // A hero qualifies only if it is neither on a mission nor training and passes each
            // non-NULL gender, quality and soldier-type filter. Camp only affects the sort, not
            // this check.
            if (!GameManager.savedata.IsOnCountryMission(herolist[i].id) && !GameManager.savedata.IsOnTrain(herolist[i].id)
                && (info.heroGender == Gender.NULL || hero.gender == info.heroGender)
                && (info.heroQuality == Quality.NULL || hero.quality == info.heroQuality)
                && (info.heroSoldierType == SoldierType.NULL || GameManager.localdata.GetSoldierInfo(hero.soldierid).type == info.heroSoldierType))
            {
                sendlist.Add(herolist[i].id);
            }
        }
        // When too few heroes qualify, nothing is changed or saved.
        if (sendlist.Count < info.heroCount)
        {
            NoticePanel.GetInstance().Refresh("空闲的武将不够" + info.heroCount + "个！", false);
            return;
        }
        save.heroIdList = sendlist;
        // The start time is taken from local time.
        save.beginTime = DateTime.Now;
        save.state = 1;
        GameManager.savedata.saveCountryMission(save);
        AudioManager.GetInstance().PlaySound("ui/z_jz_chuzheng");
        icon.Refresh(save);
        Debug.Log("国家任务出发：" + info.name);
    }
}
