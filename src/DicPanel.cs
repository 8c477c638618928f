/*
 * Lays out a DicHeroBtn for every hero marked canuse in an 8-column grid and keeps the buttons in
 * btnlist in the same order. chooseItem records the selected index and can also show that hero's
 * name and quality beside the grid.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 图鉴：每个可用武将一个按钮，有的亮、没有的暗
/// </summary>
public class DicPanel : GPanel
{
    private static DicPanel instance;
    public static DicPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new DicPanel();
        }
        return instance;
    }

    public List<DicHeroBtn> btnlist = new List<DicHeroBtn>();
    public int chooseIndex;

    public override void Show(bool show)
    {
        if (show)
        {
            Open("main", "DicPanel");
        }
        else
        {
            Dispose();
        }
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        btnlist.Clear();
        // The list is filtered only by canuse, not by whether the player owns the hero.
        List<HeroInfo> herolist = GameManager.localdata.herolist.FindAll(h => h.canuse);
        // Example: 20 heroes fill two full rows of 8 and a third row of 4, spaced 110 across and
        // 130 down.
        SetIconGrid("DicHeroBtn", herolist.Count, 8, 110, 130, (i, btncom) =>
        {
            DicHeroBtn btn = new DicHeroBtn();
            btn.Index = i;
            btn.Init(btncom);
            btn.Refresh(herolist[i]);
            btnlist.Add(btn);
            return btn.tvbtnG;
        });
    }

    /// <summary>
    /// 选中第index个武将，showInfo时在旁边显示它的名字和品质
    /// </summary>
    public void chooseItem(int index, bool showInfo)
    {
        chooseIndex = index;
        if (showInfo)
        {
            // index is a position in btnlist, which follows the grid order.
            HeroInfo info = btnlist[index].heroinfo;
            gcom.GetChild("heroName").text = info.name;
            SetControllerState("quality", (int)info.quality);
        }
    }
}
