/*
 * Team screen with nine slot buttons built from team1 to team9 and handed to the remote control.
 * OnClick handles slots 1 to 6 by opening the hero chooser and swapping heroes in
 * account.teamlist. For slots 7 to 9 it shows a notice, opens the special hero panel, or toggles a
 * special hero's on flag. After a change it writes the save and redraws every slot.
 * RefreshAttribute fills in or hides the attribute area for one hero.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 阵容界面：1-6号位武将，7-9号位大能命星；选中显示武将属性，点击换人
/// </summary>
public class TeamPanel : GPanel
{
    private static TeamPanel instance;
    public static TeamPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new TeamPanel();
        }
        return instance;
    }

    public List<TeamBtn> teambtnlist = new List<TeamBtn>();

    public override void Show(bool show)
    {
        if (show)
        {
            Open("main", "TeamPanel");
        }
        else
        {
            Dispose();
        }
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        // Cleared because the singleton keeps the list across openings; RefreshTeam walks all of
        // it.
        teambtnlist.Clear();
        List<TVBtnG> btns = new List<TVBtnG>();
        for (int i = 1; i <= 9; i++)
        {
            GComponent btncom = gcom.GetChild("team" + i).asCom;
            //TeamBtn.Init要拿到已经加好的TVBtnG
            btns.Add(UIManager.GetInstance().AddTvBtnG(btncom));
            TeamBtn teambtn = new TeamBtn();
            teambtn.posid = i;
            teambtn.Init(btncom);
            teambtn.Refresh(true);
            teambtnlist.Add(teambtn);
        }
        GObject backBtn = gcom.GetChild("backBtn");
        backBtn.onClick.Add(() => Show(false));
        SetControl(btns, 3, backBtn);
    }

    /// <summary>
    /// 显示这个武将的属性，0为不显示
    /// </summary>
    public void RefreshAttribute(int heroid)
    {
        // Id 0 skips the lookup. A nonzero id with no save also falls through to controller page
        // 0.
        HeroSave herosave = heroid == 0 ? null : GameManager.savedata.GetHeroSave(heroid);
        if (herosave == null)
        {
            SetControllerState("attr", 0);
            return;
        }
        SetControllerState("attr", 1);
        Attribute attribute = GameManager.GetInstance().GetHeroAttribute(herosave);
        gcom.GetChild("heroName").text = herosave.GetInfo().name + " Lv." + herosave.lv;
        gcom.GetChild("hp").text = attribute.maxhp + string.Empty;
        gcom.GetChild("att").text = attribute.att + string.Empty;
        gcom.GetChild("def").text = attribute.def + string.Empty;
        gcom.GetChild("def2").text = attribute.def2 + string.Empty;
        gcom.GetChild("fightpower").text = attribute.fightpower + string.Empty;
    }

    /// <summary>
    /// 点了posid号位：1-6选一个武将放上去(已在阵上的互换位置)，7-9让已解锁的大能命星上阵或下阵
    /// </summary>
    public void OnClick(int posid)
    {
        SaveData save = GameManager.savedata;
        if (posid > 6)
        {
            // Slots 7, 8 and 9 map to special hero ids 1, 2 and 3.
            SpecialHeroSave specialsave = save.GetSpecialHeroSave(posid - 6);
            // The notice shows only while guide[1] is 0. After that, an unsaved special hero sends
            // the player to SpecialHeroPanel instead of toggling.
            if (save.account.guide[1] == 0)
            {
                UIManager.GetInstance().Notice("大能命星未开启", 1);
            }
            else if (specialsave == null)
            {
                SpecialHeroPanel.GetInstance().Show(true);
            }
            else
            {
                specialsave.on = !specialsave.on;
                save.Save();
                RefreshTeam();
            }
            return;
        }
        ChooseHeroPanel.GetInstance().RefreshByTeam(posid, (int heroid) =>
        {
            List<int> team = save.account.teamlist;
            // The result is used as the hero's 1-based slot, with 0 or less meaning not on the
            // team.
            int oldpos = save.IsOnBattle(heroid);
            if (oldpos > 0)
            {
                // Swap. If hero 12 sits in slot 2 and is chosen for slot 5, which holds hero 7,
                // slot 2 gets 7 and then slot 5 gets 12. If he is already in posid, both writes
                // leave him in the same slot.
                team[oldpos - 1] = team[posid - 1];
            }
            team[posid - 1] = heroid;
            save.Save();
            RefreshTeam();
            RefreshAttribute(heroid);
            MainMenu.GetInstance().RefreshRedPoint();
        });
    }

    void RefreshTeam()
    {
        for (int i = 0; i < teambtnlist.Count; i++)
        {
            teambtnlist[i].Refresh(true);
        }
    }
}
