/*
 * Shows a hero's codex entry. Refresh stores the hero and looks up its DicInfo before opening the
 * panel, and Init fills the texts, icon and quality state from those two fields, so Refresh must
 * run before the panel opens. The back button is the only navigation button and disposes the panel
 * directly.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 图鉴详情：武将的称号、类型、攻击方式和介绍
/// </summary>
public class DicDetailPanel : GPanel
{
    private static DicDetailPanel instance;
    public static DicDetailPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new DicDetailPanel();
        }
        return instance;
    }

    public HeroInfo heroinfo;
    public DicInfo dicinfo;

    public void Refresh(HeroInfo info)
    {
        heroinfo = info;
        dicinfo = GameManager.localdata.GetDicInfoByHeroID(info.id);
        Open("main", "DicDetailPanel");
        Debug.Log("图鉴：" + info.name + " " + dicinfo.titletext);
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        gcom.GetChild("heroName").text = heroinfo.name;
        gcom.GetChild("heroTitle").text = dicinfo.titletext;
        gcom.GetChild("heroType").text = dicinfo.heroType;
        gcom.GetChild("attackType").text = dicinfo.attackType;
        gcom.GetChild("des").text = dicinfo.destext;
        // A FairyGUI package URL pointing into the Lib package.
        gcom.GetChild("icon").icon = "ui://Lib/" + heroinfo.icon;
        // The quality enum value selects the controller page.
        SetControllerState("quality", (int)heroinfo.quality);

        GObject backBtn = gcom.GetChild("backBtn");
        backBtn.onClick.Add(() => Dispose());
        List<TVBtnG> btns = new List<TVBtnG>();
        btns.Add(UIManager.GetInstance().AddTvBtnG(backBtn));
        SetControl(btns, 1, backBtn);
    }
}
