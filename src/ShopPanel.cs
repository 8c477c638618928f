/*
 * Builds the recharge shop as a grid with one icon per entry in the payment SDK's prop list.
 * Show(true) opens the panel and Show(false) disposes it. In Init, the grid callback wraps each
 * created component in a ShopIcon, numbers it, refreshes it with its prop and returns the
 * remote-control button that UIManager registers for it.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 充值商城：这个渠道的每个计费点一个ShopIcon
/// </summary>
public class ShopPanel : GPanel
{
    private static ShopPanel instance;
    public static ShopPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new ShopPanel();
        }
        return instance;
    }

    public List<ShopIcon> iconlist = new List<ShopIcon>();

    public override void Show(bool show)
    {
        if (show)
        {
            Open("main", "ShopPanel");
        }
        else
        {
            Dispose();
        }
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        // The singleton survives reopening, so without this clear the icons from earlier openings
        // would pile up in iconlist.
        iconlist.Clear();
        List<PayProp> proplist = GSDKpay.GetInstance().myPayPropList;
        SetIconGrid("ShopIcon", proplist.Count, 3, 300, 320, (i, iconcom) =>
        {
            ShopIcon icon = new ShopIcon();
            //第几个计费点(从1开始)，第3个和第6个有赠送
            icon.Index = i + 1;
            icon.Init(iconcom);
            // Icon i is always paired with proplist[i], so the grid count and the list must stay
            // the same length.
            icon.Refresh(proplist[i]);
            iconlist.Add(icon);
            return UIManager.GetInstance().AddTvBtnG(iconcom);
        });
    }
}
