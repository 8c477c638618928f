using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 神秘商店：存档里神秘商店的每一格一个ItemShopIcon
/// </summary>
public class MysteryShopPanel : GPanel
{
    private static MysteryShopPanel instance;
    public static MysteryShopPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new MysteryShopPanel();
        }
        return instance;
    }

    public List<ItemShopIcon> iconlist = new List<ItemShopIcon>();

    public override void Show(bool show)
    {
        if (show)
        {
            Open("main", "MysteryShopPanel");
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
        GComponent listcom = gcom.GetChild("list").asCom;
        List<TVBtnG> btns = new List<TVBtnG>();
        List<ShopSave> shoplist = GameManager.savedata.mysteryshoplist;
        for (int i = 0; i < shoplist.Count; i++)
        {
            GComponent iconcom = UIPackage.CreateObject("main", "ItemShopIcon").asCom;
            listcom.AddChild(iconcom);
            iconcom.SetPosition(i % 4 * 220, i / 4 * 260, 0);
            ItemShopIcon icon = new ItemShopIcon();
            icon.Index = i;
            icon.Init(iconcom);
            icon.Refresh(shoplist[i], ShopType.MysteryShop);
            iconlist.Add(icon);
            btns.Add(UIManager.GetInstance().AddTvBtnG(iconcom));
        }
        GObject backBtn = gcom.GetChild("backBtn");
        backBtn.onClick.Add(() => Show(false));
        SetControl(btns, 4, backBtn);
    }

    /// <summary>
    /// 买了东西后刷新各格子(能不能买)
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < iconlist.Count; i++)
        {
            iconlist[i].Refresh(iconlist[i].shopSave, ShopType.MysteryShop);
        }
    }
}
