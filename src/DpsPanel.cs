/*
 * Singleton panel for the damage summary after a battle. Showing it opens the Lib/DpsPanel
 * component. Init then builds one HeroDamageUI row for each hero in BattleManager's DPS list,
 * stacked top to bottom. Hiding it disposes the panel.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 战斗伤害统计：这场战斗每个武将一行(按伤害从高到低)，伤害条按最高伤害算
/// </summary>
public class DpsPanel : GPanel
{
    private static DpsPanel instance;
    public static DpsPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new DpsPanel();
        }
        return instance;
    }

    public List<HeroDamageUI> rowlist = new List<HeroDamageUI>();

    public override void Show(bool show)
    {
        if (show)
        {
            Open("Lib", "DpsPanel");
        }
        else
        {
            Dispose();
        }
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        // Rows from an earlier opening are dropped so that reopening builds a fresh set.
        rowlist.Clear();
        GComponent listcom = gcom.GetChild("list").asCom;
        List<Hero> herolist = BattleManager.GetInstance().GetDpsHeroList();
        // The first hero's dps is the full-bar value, so the list must be sorted highest first. It
        // is kept at least 1, also for an empty list; a first dps of 0 gives 1.
        int top = herolist.Count > 0 ? Mathf.Max(1, herolist[0].attribute.dps) : 1;
        for (int i = 0; i < herolist.Count; i++)
        {
            Hero hero = herolist[i];
            GComponent rowcom = UIPackage.CreateObject("Lib", "HeroDamageUI").asCom;
            listcom.AddChild(rowcom);
            // Row i sits at y = i × 90, so the third row is at 180.
            rowcom.SetPosition(0, i * 90, 0);
            HeroDamageUI row = new HeroDamageUI();
            row.Init(rowcom);
            row.Refresh(hero.info, hero.attribute.defeat, hero.attribute.dps, top, hero.teamtype == TeamType.SELF, hero.attribute.star, hero.attribute.lv);
            rowlist.Add(row);
            Debug.Log("伤害：" + hero.info.name + " " + hero.attribute.dps);
        }
        List<TVBtnG> btns = new List<TVBtnG>();
        btns.Add(AddButton("backBtn", () => Show(false)));
        SetControl(btns, 1, gcom.GetChild("backBtn"));
    }
}
