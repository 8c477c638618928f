/*
 * One panel class serves two shops, chosen by the ShopType passed to the constructor. Init reads
 * the matching save list, builds one ItemShopIcon per entry in a 4-wide grid of 220 by 260 cells,
 * and keeps them in iconlist. Refresh redraws each icon from the ShopSave it already holds.
 */
using System.Collections.Generic;
using FairyGUI;

/// <summary>
/// 神秘商店和段位商店：存档里这个商店的每一格一个ItemShopIcon
/// </summary>
public class ItemShopPanel : GPanel
{
    public List<ItemShopIcon> iconlist = new List<ItemShopIcon>();
    //界面组件名和商店类型
    string panelName;
    ShopType shopType;

    /// <summary>
    /// Protected, so each shop is a subclass that passes its component name and type.
    /// </summary>
    protected ItemShopPanel(string name, ShopType type)
    {
        panelName = name;
        shopType = type;
    }

    public override void Show(bool show)
    {
        if (show)
        {
            Open("main", panelName);
        }
        else
        {
            Dispose();
        }
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        // Cleared because reopening runs Init again on the same instance.
        iconlist.Clear();
        List<ShopSave> shoplist = shopType == ShopType.RankShop ? GameManager.savedata.rankshoplist : GameManager.savedata.mysteryshoplist;
        SetIconGrid("ItemShopIcon", shoplist.Count, 4, 220, 260, (i, iconcom) =>
        {
            ItemShopIcon icon = new ItemShopIcon();
            icon.Index = i;
            icon.Init(iconcom);
            icon.Refresh(shoplist[i], shopType);
            iconlist.Add(icon);
            return UIManager.GetInstance().AddTvBtnG(iconcom);
        });
    }

    /// <summary>
    /// 买了东西后刷新各格子(能不能买)
    /// </summary>
    public void Refresh()
    {
        for (int i = 0; i < iconlist.Count; i++)
        {
            iconlist[i].Refresh(iconlist[i].shopSave, shopType);
        }
    }
}
