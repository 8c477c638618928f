/*
 * A shop tile that shows one purchasable pack. Init binds the "item" and "price" children and the
 * click handler. Refresh stores the PayProp and writes the amount and price text. A click opens a
 * NoticePanel confirmation, and its confirm callback starts payment for the stored prop's id.
 * Clicks made before Refresh return early because payprop is still null.
 */
using FairyGUI;
using GSDKUnityLib;
using GSDKUnityLib.Pay;
using LitJson;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopIcon : GPanelBase
{
    //脚本索引
    public int Index;
    //商品信息
    public PayProp payprop;
    //数量
    GObject propNum;
    //价格
    GObject price;
    public override void Init(GComponent c)
    {
        base.Init(c);
        propNum = gcom.GetChild("item");
        price = gcom.GetChild("price");
        gcom.onClick.Add(OnClick);
    }
    public void Refresh(PayProp _payprop)
    {
        payprop = _payprop;
        // Diamonds take precedence over coins; if neither is positive the amount text keeps its
        // old value, but the price is still set.
        if (payprop.addDiamond > 0)
        {
            int donation = 50;
            // At Index 3 the 50 bonus is shown separately in "addItem": addDiamond 350 displays
            // 300 plus 50.
            propNum.text = "[color=#FFFFFF,#FFD500]" + (Index == 3 ? (payprop.addDiamond - donation) : payprop.addDiamond) + "[/color]";
            if(Index == 3)
            {
                gcom.GetChild("addItem").text = "[color=#FFFFFF,#FFD500]" + donation + "[/color]";
            }
        }
        else if (payprop.addCoin > 0)
        {
            int donation = 50000;
            // Coins display in units of 10000 with integer division: at Index 6, 150000 displays
            // (150000-50000)/10000 = 10 plus 5.
            propNum.text = "[color=#FFFFFF,#FFD500]" + (Index == 6 ? (payprop.addCoin - donation) / 10000 : payprop.addCoin / 10000) + "万[/color]";
            if (Index == 6)
            {
                gcom.GetChild("addItem").text = "[color=#FFFFFF,#FFD500]" + (donation / 10000) + "万[/color]";
            }
        }
        price.text = payprop.ExchangePrice + " " + payprop.ExchangeName;
    }
    void OnChoose()
    {
    }
    void OnClick()
    {
        if (payprop == null)
        {
            return;
        }
        // Coin packs use the coin image; anything else, even a prop with no positive amount, uses
        // the diamond image.
        if (payprop.addCoin > 0)
        {
            NoticePanel.GetInstance().Refresh("是否花费" + payprop.ExchangePrice + payprop.ExchangeName + "购买\n<img src = 'ui://Lib/UI_zjm_tqb' width='40' height='40'/>x" + payprop.addCoin, true, PayYes, false, true, null);
        }
        else
        {
            NoticePanel.GetInstance().Refresh("是否花费" + payprop.ExchangePrice + payprop.ExchangeName + "购买\n<img src = 'ui://Lib/UI_zjm_ybb' width='40' height='40'/>x" + payprop.addDiamond, true, PayYes, false, true, null);
        }
    }


    private void PayYes()
    {
        GSDKpay.GetInstance().CallPay(payprop.id, (PayInfo payinfo, PayResultInfo payresult) =>
        {
        });
    }
}
