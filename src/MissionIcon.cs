/*
 * Shows one country mission as a list entry and keeps its countdown running. Init binds the named
 * child widgets, builds four hero icons, hooks the TV button and click callbacks, and attaches a
 * MonoComponent whose per-frame callback is update. Refresh picks controller "c1" from save.state
 * and fills in the text or hero slots. While state is 1, update tracks the time elapsed since
 * beginTime; once needTime minutes have passed it sets state 2, saves and calls Refresh. Init must
 * run before Refresh or update, because both use the widgets it fetches.
 */
using FairyGUI;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionIcon : GPanelBase
{

    MonoComponent mono;
    public CountryMissionSave save;

    /// <summary>
    /// Refresh checks this against 1, together with guide mode and difficulty, to choose the short
    /// guide time label.
    /// </summary>
    public int tvIndex;

    public TVBtnG tvbtn;
    public Action onchoose;
    public Action onclick;

    List<HeroIcon> heroiconlist = new List<HeroIcon>();

    GObject name;
    GObject bar;
    GObject exptext;
    GObject lvText;
    GObject fightpowertext;
    GObject powerBg;
    GObject conditiontext;
    GObject timetext;

    public override void Init(GComponent c)
    {
        base.Init(c);

        tvbtn = UIManager.GetInstance().AddTvBtnG(c);
        tvbtn.tvonchoose = onChoose;
        gcom.onClick.Add(onClick);


        name = c.GetChild("name");
        bar = c.GetChild("bar");
        exptext = c.GetChild("exptext");

        lvText = c.GetChild("lvText");
        fightpowertext = c.GetChild("fightpowertext");
        powerBg = c.GetChild("powerBg");
        conditiontext = c.GetChild("conditiontext");
        timetext = c.GetChild("timetext");

        heroiconlist.Clear();
        // Builds exactly four icons from children heroicon1 to heroicon4, with a 1-based Index;
        // the slot loop in Refresh walks this list.
        for (int i = 0; i < 4; i++)
        {
            HeroIcon icon = new HeroIcon();
            icon.Index = i + 1;
            icon.Init(c.GetChild("heroicon" + (i + 1)).asCom);

            heroiconlist.Add(icon);

            heroiconlist[i].gcom.GetController("showName").selectedIndex = 1;
        }

        // Reuses an existing MonoComponent so a repeated Init does not add a second one; assigning
        // OnUpdate replaces any earlier callback.
        mono = this.transform.gameObject.GetComponent<MonoComponent>();
        if (mono == null)
        {
            mono = this.transform.gameObject.AddComponent<MonoComponent>();
        }
        mono.OnUpdate = update;

    }

    public void Refresh(CountryMissionSave _save)
    {
        // If the transform is null, Refresh returns without storing the new save.
        if (this.transform == null)
        {
            return;
        }

        this.save = _save;

        CountryMissionInfo info = save.GetInfo();
        name.text = info.name;

        // State 0 returns early, so hero slots are refreshed only for other states; a state
        // outside 0, 1, 2 and -1 changes no controller but still refreshes the slots.
        if (save.state == 0)
        {
            SetControllerState("c1", 0);

            fightpowertext.text = "推荐战力：[color=#F75659]" + info.fightPower + "[/color]";

            // Places the background 10 units left of the recommended power text.
            powerBg.position = new Vector3(fightpowertext.position.x - 10, powerBg.position.y, powerBg.position.z);

            conditiontext.text = info.GetConditionDes();
            if (tvIndex == 1 && UIControlG.IsOnGuideControl && info.difficulty == 1)
                timetext.text = "10秒钟";
            else if (info.needTime >= 60)
                timetext.text = info.needTime / 60 + "小时" + info.needTime % 60 + "分钟";
            else
                timetext.text = info.needTime + "分钟";
            return;
        }
        else if (save.state == 1)
        {
            SetControllerState("c1", 1);
        }
        else if (save.state == 2)
        {
            SetControllerState("c1", 2);

            bar.asProgress.value = 100;
            bar.asCom.GetChild("text").text = "[color=#FFFFFF,#FFD500]已完成[/color]";
        }
        else if (save.state == -1)
        {
            SetControllerState("c1", 2);

            bar.asProgress.value = 100;
            bar.asCom.GetChild("text").text = "0:0:0";
        }


        for (int i = 0; i < heroiconlist.Count; i++)
        {
            HeroSave herosave = null;
            // A slot is left empty when the id list is shorter than four or the id is not
            // positive; the icon then gets a null save.
            if (i < save.heroIdList.Count && save.heroIdList[i] > 0)
            {
                herosave = GameManager.savedata.GetHeroSave(save.heroIdList[i]);
            }
            HeroIcon icon = heroiconlist[i];
            icon.Refresh(herosave);

        }
    }

    void update()
    {
        if (save != null && save.state == 1)
        {

            int needTime = save.GetInfo().needTime;//任务耗时
            TimeSpan ts = DateTime.Now - save.beginTime;
            // needTime is converted to seconds, e.g. 5 minutes gives 300.
            if (ts.TotalSeconds >= needTime * 60)
            {
                Debug.Log("任务完成");
                save.state = 2;
                GameManager.savedata.saveCountryMission(save);

                // Refresh with state 2 fills the bar, and update stops its countdown from the next
                // frame on.
                Refresh(save);

            }
            else
            {
                if (this.transform != null)
                {
                    if (ts.TotalSeconds < 0)
                    {
                        Debug.Log("当前时间小于任务开始时间");
                        // A clock earlier than beginTime sets the bar to 0, but the time text is
                        // still drawn.
                        bar.asProgress.value = 0;
                    }
                    else if (!GuideCountry.GetInstance().guideOver)
                    {
                        double remainTime = needTime * 60 - ts.TotalSeconds;
                        // Before the guide ends, the bar covers only the last 10 seconds, e.g. 4
                        // seconds left gives 60.
                        bar.asProgress.value = (10- remainTime) / 10 * 100;
                    }
                    else
                    {
                        // Elapsed share of the total, e.g. 90 of 300 seconds gives 30.
                        bar.asProgress.value = ts.TotalSeconds / (needTime * 60) * 100;
                    }

                    // Elapsed seconds are truncated, e.g. 3725 seconds left shows as 01:02:05.
                    int leftseconds = needTime * 60 - (int)ts.TotalSeconds;
                    int hours = leftseconds / 3600;
                    int minutes = (leftseconds % 3600) / 60;
                    int seconds = (leftseconds % 3600) % 60;

                    bar.asCom.GetChild("text").text = "[color=#FFFFFF,#FFD500]" + (hours < 10 ? "0" : "") + hours + ":"
                        + (minutes < 10 ? "0" : "") + minutes + ":"
                         + (seconds < 10 ? "0" : "") + seconds + "[/color]";
                }
            }
        }
    }

    void onChoose()
    {
        // Forwards to the callback set from outside, if one has been assigned.
        if (onchoose != null) onchoose();
    }
    void onClick()
    {
        if (onclick != null) onclick();
    }

}
