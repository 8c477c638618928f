/*
 * Singleton hero picker used for both team slots and training slots. Each Refresh method copies
 * the save's hero list, sorts it with a comparer for that purpose, and stores a choose callback, a
 * check that can refuse a hero with a reason, an optional back action and a title, then opens the
 * panel. Init builds the grid from that stored state, so a Refresh method has to set it first.
 * Picking a refused hero shows the reason and keeps the panel open. Otherwise the panel closes and
 * the callback receives the hero's id.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 选武将界面：列出存档里的武将(按用途排序)，点一个就关掉并回调它的ID
/// </summary>
public class ChooseHeroPanel : GPanel
{
    private static ChooseHeroPanel instance;
    public static ChooseHeroPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new ChooseHeroPanel();
        }
        return instance;
    }

    public List<HeroIcon> iconlist = new List<HeroIcon>();
    private List<HeroSave> herolist;
    private Action<int> chooseAction;
    //点一个武将时先检查能不能选，返回不能选的原因
    private Func<HeroSave, string> checkAction;
    //返回时调用
    private Action backAction;
    private string title;

    /// <summary>
    /// 给阵容的posid号位选武将：空位按HeroComparerTeam排(没上阵的在前)，有人的位置按HeroComparerTeamAlreadyHave排
    /// </summary>
    public void RefreshByTeam(int posid, Action<int> callback)
    {
        // The list is copied so that sorting does not reorder the save's own list.
        herolist = new List<HeroSave>(GameManager.savedata.herolist);
        // posid is 1-based: slot 3 reads teamlist[2].
        if (GameManager.savedata.account.teamlist[posid - 1] == 0)
        {
            herolist.Sort(new HeroComparerTeam());
        }
        else
        {
            herolist.Sort(new HeroComparerTeamAlreadyHave());
        }
        chooseAction = callback;
        // For team slots, only heroes on a country mission are refused; heroes in training or
        // already on the team can still be picked.
        checkAction = (HeroSave save) =>
        {
            if (GameManager.savedata.IsOnCountryMission(save.id))
            {
                return "武将正在执行国家任务";
            }
            return null;
        };
        // With no back action, Back only closes the picker.
        backAction = null;
        title = "选择" + posid + "号位武将";
        Open("main", "ChooseHeroPanel");
    }

    /// <summary>
    /// 给训练位选武将，按HeroComparerTrain排；返回时把隐藏的主界面和训练界面显示回来
    /// </summary>
    public void RefreshByTrain(Action<int> callback, int trainid)
    {
        herolist = new List<HeroSave>(GameManager.savedata.herolist);
        herolist.Sort(new HeroComparerTrain());
        chooseAction = callback;
        checkAction = (HeroSave save) =>
        {
            if (GameManager.savedata.IsOnTrain(save.id))
            {
                return "武将已在训练中";
            }
            // The training check runs first, so a max-level hero that is already training reports
            // the training reason.
            if (save.lv >= GameManager.GetInstance().HeroMaxLevel)
            {
                return "武将已满级";
            }
            return null;
        };
        backAction = () =>
        {
            MainMenu.GetInstance().gcom.visible = true;
            TrainPanel.GetInstance().gcom.visible = true;
        };
        title = "选择" + trainid + "号训练位的武将";
        Open("main", "ChooseHeroPanel");
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        gcom.GetChild("title").text = title;
        GComponent listcom = gcom.GetChild("list").asCom;
        iconlist.Clear();
        List<TVBtnG> btns = new List<TVBtnG>();
        for (int i = 0; i < herolist.Count; i++)
        {
            GComponent iconcom = UIPackage.CreateObject("Lib", "HeroIcon").asCom;
            listcom.AddChild(iconcom);
            // The grid is six icons per row, each cell 130 wide and 150 tall. Icon 7 sits at
            // column 1, row 1, which is (130, 150). The 6 passed to SetControl matches this column
            // count.
            iconcom.SetPosition(i % 6 * 130, i / 6 * 150, 0);
            HeroIcon icon = new HeroIcon();
            icon.Index = i;
            icon.Init(iconcom);
            icon.Refresh(herolist[i]);
            icon.SetControllerState("state", GetState(herolist[i].id));
            // Copying into a local gives each click handler its own hero. All iterations share the
            // loop variable i.
            HeroSave save = herolist[i];
            iconcom.onClick.Add(() => OnChoose(save));
            btns.Add(UIManager.GetInstance().AddTvBtnG(iconcom));
            iconlist.Add(icon);
        }
        GObject backBtn = gcom.GetChild("backBtn");
        backBtn.onClick.Add(OnBack);
        SetControl(btns, 6, backBtn);
    }

    //0空闲 1上阵 2训练中 3国家任务中
    int GetState(int heroid)
    {
        // Checks run in priority order: country mission, then training, then team. A hero both
        // training and on the team shows state 2.
        if (GameManager.savedata.IsOnCountryMission(heroid))
        {
            return 3;
        }
        if (GameManager.savedata.IsOnTrain(heroid))
        {
            return 2;
        }
        // IsOnBattle returns a number, and any positive value counts as being on the team.
        if (GameManager.savedata.IsOnBattle(heroid) > 0)
        {
            return 1;
        }
        return 0;
    }

    void OnChoose(HeroSave save)
    {
        string reason = checkAction(save);
        if (reason != null)
        {
            UIManager.GetInstance().Notice(reason, 1);
            return;
        }
        // The callback is copied and the panel disposed before the call, so the callback runs with
        // the picker already closed.
        Action<int> act = chooseAction;
        Dispose();
        act(save.id);
    }

    void OnBack()
    {
        Dispose();
        if (backAction != null)
        {
            backAction();
        }
    }
}
