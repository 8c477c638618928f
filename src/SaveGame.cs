/*
 * Holds reward and billing data and runs in-app purchases through the GSDK. GSDKpay is one shared
 * instance: Init builds the channel's shop list from the prop table and, when order checking is
 * on, registers returnCheckOrder. A purchase with a caller callback goes through CallPay to
 * trueCallPay, while the overload without one calls onpay itself. onpay fills the shared payinfo
 * and starts an async GSDK payment. Its callback grants the goods through BuySuccess, drops the
 * stored order id and invokes the caller's callback, on success only. The cancontrol flag blocks a
 * second payment until the first ends, except on leTV and miTV.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs a Reward with the action that granted it, plus optional hero or equipment save data and an
/// unlock id.
/// </summary>
public class RewardProcess
{
    public Reward rewarddata;
    public RewardActionType actiontype;

    public HeroSave herosave;
    public EquipSave equipsave;
    public int unlockid;
    public int UpCount = 1;

    public RewardProcess(Reward _reward, RewardActionType _actiontype)
    {
        rewarddata = _reward;
        actiontype = _actiontype;
    }

    /// <summary>
    /// Stores a new HeroSave built from the argument, not the caller's own object; SetEquipSave
    /// does the same for equipment.
    /// </summary>
    public void SetHeroSave(HeroSave _herosave)
    {
        herosave = new HeroSave(_herosave);
    }
    public void SetEquipSave(EquipSave _equipsave)
    {
        equipsave = new EquipSave(_equipsave);
    }
}

/// <summary>
/// One billing item, built by strToPayProp from a row of GSDKpay.prop.
/// </summary>
public class PayProp
{
    public int id;               //购买物品的ID
    public int price;            //机顶盒支付单位:分
    public string Name;          //计费点名称
    public string Des;           //计费点描述
    public int addDiamond;
    public int addCoin;
    public string ExchangeName;  //兑换单位，如果是金币则单位显示为“元”
    public float ExchangePrice;  //兑换后的价格
}

public class GSDKpay
{
    /// <summary>
    /// The caller's callback for the current purchase. It is invoked only on success and cleared
    /// when each payment ends.
    /// </summary>
    public Action<GSDKUnityLib.Pay.PayInfo, GSDKUnityLib.Pay.PayResultInfo> payCallback;

    /// <summary>
    /// A single PayInfo reused by every payment. returnCheckOrder also reads it, so it holds the
    /// most recently started purchase.
    /// </summary>
    private GSDKUnityLib.Pay.PayInfo payinfo = new GSDKUnityLib.Pay.PayInfo();
    /// <summary>
    /// False while a payment is in progress. It is reset in the payment callback and in BuySuccess.
    /// </summary>
    private bool cancontrol = true;
    /// <summary>
    /// Rows of prop chosen for this channel, in shop order, filled by GetShopList.
    /// </summary>
    public string[][] myShopList;
    public List<PayProp> myPayPropList = new List<PayProp>();

    /// <summary>
    /// Per-channel lists of 1-based prop ids offered in the shop; GetPropList picks one by channel
    /// name.
    /// </summary>
    private int[] propIDList1 = new int[] { 1, 2, 3, 4, 5, 6 };
    private int[] propIDList2 = new int[] { 1, 2, 7, 4, 5, 8 };
    private int[] propIDList3 = new int[] { 1, 2, 2, 4, 5, 5 };

    /// <summary>
    /// Billing table with one row per item: id, price in fen, name, description, diamonds granted
    /// and coins granted. The item with id n sits at index n - 1.
    /// </summary>
    public string[][] prop = new string[][] 
    {
        new string[] { "001", "500", "50元宝", "购买", "50", "0"},
        new string[] { "002", "1000", "100元宝", "购买", "100", "0" },
        new string[] { "003", "2000", "250元宝", "购买", "250", "0" },
        new string[] { "004", "500", "5万铜钱", "购买", "0", "50000" },
        new string[] { "005", "1000", "10万铜钱", "购买", "0", "100000" },
        new string[] { "006", "2000", "25万铜钱", "购买", "0", "250000" },
        new string[] { "007", "1500", "200元宝", "购买", "200", "0" },
        new string[] { "008", "1500", "20万铜钱", "购买", "0", "200000" },
    };

    public GSDKpay()
    {
    }

    /// <summary>
    /// Set by Init from the GSDK; it gates order-id recording in RecordPayStr.
    /// </summary>
    public static bool IsCheckOrder = false;
    /// <summary>
    /// When true on Windows, onpay forces every payment result to Failed.
    /// </summary>
    private static bool openWindowsCheckOrder = false;
    /// <summary>
    /// Any positive value replaces the charged price in onpay.
    /// </summary>
    public static int openTestPay = 0;

    /// <summary>
    /// Built by the static initializer; GetInstance always returns this same object.
    /// </summary>
    private static GSDKpay _instance = new GSDKpay();
    public static GSDKpay GetInstance()
    {
        return _instance;
    }

    public void Init()
    {
        UnityEngine.Debug.Log("GSDKChannelName:" + GSDKUnityLib.GSDK.Instance.GSDKChannelName);
        UnityEngine.Debug.Log("IsInternalNetworkPlatform:" + GSDKUnityLib.GSDK.Instance.IsInternalNetworkPlatform());

        // The shop list depends on the channel name and the GSDK exchange settings, not on order
        // checking.
        GetShopList();
        if (PlatformConfig.isOnlyKeyUp())
        {
            ControlUITVG.iscyber = true;
        }

        IsCheckOrder = GSDKUnityLib.GSDK.Instance.GetIsOpenCheckOrder();
        UnityEngine.Debug.Log("GSDK.Instance.GetIsOpenCheckOrder() :: " + IsCheckOrder);
        if (IsCheckOrder)
        {
            // The GSDK reports orders through returnCheckOrder only after this registration.
            GSDKUnityLib.GSDK.Instance.SetReturnCheckOrder(returnCheckOrder);
        }
    }

    /// <summary>
    /// Records a returned order id against the shared payinfo; null or empty ids are ignored.
    /// </summary>
    public void returnCheckOrder(string checkorder)
    {
        UnityEngine.Debug.Log("gsdkpay returnCheckOrder:" + checkorder);
        if (!string.IsNullOrEmpty(checkorder))
        {
            GSDKUnityLib.Pay.PayResultInfo payResult = new GSDKUnityLib.Pay.PayResultInfo();
            payResult.OrderIDStr = checkorder;
            RecordPayStr(payinfo, payResult);
        }
    }

    public static void RecordPayStr(GSDKUnityLib.Pay.PayInfo payInfo, GSDKUnityLib.Pay.PayResultInfo payResult)
    {
        // Recording happens only when order checking is on or in the Windows editor.
        if (IsCheckOrder || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (payResult.OrderIDStr != string.Empty)
            {
                paystrInfo temppsi;
                temppsi = new paystrInfo();
                temppsi.hasSendMessage = false;
                temppsi.orderid = payResult.OrderIDStr;
                temppsi.propid = payInfo.PropID;
                UnityEngine.Debug.Log("记录订单号" + payResult.OrderIDStr + "订单字符串长度" + payResult.OrderIDStr.Length);
                // Stored with hasSendMessage false. A later successful payment removes it by order
                // id through DeletePayStr.
                GameManager.savedata.InsertPayStr(temppsi);
            }
        }
    }

    /// <summary>
    /// The default list for any channel not named below.
    /// </summary>
    public int[] GetPropList()
    {
        int[] proplist = propIDList1;
        if (GSDKUnityLib.GSDK.Instance.GSDKChannelName == "HneGameTV")
        {
            proplist = propIDList2;
        }
        else if (GSDKUnityLib.GSDK.Instance.GSDKChannelName == "AheGameTV")
        {
            proplist = propIDList3;
        }

        return proplist;
    }

    /// <summary>
    /// propid is 1-based, so 3 reads prop[2], which gives 250 diamonds for 2000 fen. Values outside
    /// 1..prop.Length throw.
    /// </summary>
    public PayProp getProp(int propid)
    {
        PayProp p = strToPayProp(prop[propid - 1]);
        return p;
    }

    public PayProp strToPayProp(string[] strs)
    {
        PayProp temp = new PayProp();
        // int.Parse throws if a numeric column is not a plain integer.
        temp.id = int.Parse(strs[0]);
        temp.price = int.Parse(strs[1]);
        temp.Name = strs[2];
        temp.Des = strs[3];
        temp.addDiamond = int.Parse(strs[4]);
        temp.addCoin = int.Parse(strs[5]);

        if (GSDKUnityLib.GSDK.Instance.GetExchangeName() == "Currency")
        {
            temp.ExchangeName = "元";
            // Fen are divided by 100 as integers before the float conversion, so 1500 gives 15 and
            // a price of 550 would give 5.
            temp.ExchangePrice = temp.price / 100;
        }
        else
        {
            temp.ExchangeName = GSDKUnityLib.GSDK.Instance.GetExchangeName();
            // Other exchange units take their name and converted price from the GSDK.
            temp.ExchangePrice = GSDKUnityLib.GSDK.Instance.GetExchangePrice(temp.price);
        }

        return temp;
    }

    /// <summary>
    /// Rebuilds both shop lists from scratch. The myShopList rows are the same arrays as in prop,
    /// not copies.
    /// </summary>
    private void GetShopList()
    {
        int[] proplist = GetPropList();
        myShopList = new string[proplist.Length][];
        myPayPropList.Clear();
        for (int i = 0; i < proplist.Length; i++)
        {
            myShopList[i] = prop[proplist[i] - 1];
            PayProp pp = strToPayProp(myShopList[i]);
            myPayPropList.Add(pp);
        }
    }


    /// <summary>
    /// Starts a purchase with no caller callback, always fetching the account id first.
    /// </summary>
    public void CallPay(int propID)
    {
        testHttp.GetInstance().toGetAccountID((string idstr) =>
        {
            // Blocks a second purchase while one is in progress, except on leTV and miTV, which
            // always proceed.
            if (cancontrol || GSDKUnityLib.GSDK.Instance.GSDKChannelName == "leTV"
                || GSDKUnityLib.GSDK.Instance.GSDKChannelName == "miTV")
            {
                cancontrol = false;
            }
            else
            {
                return;
            }
            payCallback = null;
            onpay(propID);
        });
    }

    public void CallPay(int propID, Action<GSDKUnityLib.Pay.PayInfo, GSDKUnityLib.Pay.PayResultInfo> Callback)
    {
        // A stored account id counts only if it is non-null, non-empty and not "0". Without one,
        // the internal network platform still proceeds, and every other platform fetches the id
        // first.
        if (GameManager.savedata.account.AccountID != null && GameManager.savedata.account.AccountID != string.Empty
                && GameManager.savedata.account.AccountID != "0")
        {
            trueCallPay(propID, Callback);
        }
        else if (GSDKUnityLib.GSDK.Instance.IsInternalNetworkPlatform())
        {
            trueCallPay(propID, Callback);
        }
        else
        {
            testHttp.GetInstance().toGetAccountID((string idstr) =>
            {
                trueCallPay(propID, Callback);
            });
        }

    }

    private void trueCallPay(int propID, Action<GSDKUnityLib.Pay.PayInfo, GSDKUnityLib.Pay.PayResultInfo> Callback)
    {
        if (cancontrol || GSDKUnityLib.GSDK.Instance.GSDKChannelName == "leTV"
            || GSDKUnityLib.GSDK.Instance.GSDKChannelName == "miTV")
        {
            cancontrol = false;
        }
        else
        {
            return;
        }
        // Set only after the guard passes, so a rejected call leaves the running payment's
        // callback in place.
        payCallback = Callback;
        onpay(propID);
    }

    private void onpay(int propID)
    {
        // The prop row is read by 1-based id, and PropID gets the row's id string, e.g. "007" for
        // propID 7.
        payinfo.PropID = prop[propID - 1][0];
        payinfo.PriceInCurrency = long.Parse(prop[propID - 1][1]);
        //测试调整金额
        if (openTestPay > 0)
        {
            // Test override of the charged amount.
            payinfo.PriceInCurrency = openTestPay;
        }

        if (GSDKUnityLib.GSDK.Instance.GSDKChannelName == "AheGameTV")
        {
            payinfo.PropName = "三国荣耀_" + prop[propID - 1][2];
        }
        else
        {
            payinfo.PropName = prop[propID - 1][2];
        }

        payinfo.PropDesc = prop[propID - 1][3];
        // A missing account id is sent as "0" in both user fields.
        payinfo.UserID = GameManager.savedata.account.AccountID != null ? GameManager.savedata.account.AccountID : "0";
        payinfo.ServerID = "0";
        payinfo.UserAccount = GameManager.savedata.account.AccountID != null ? GameManager.savedata.account.AccountID : "0";

        GSDKUnityLib.GSDK.Instance.StartPayAsync(payinfo, delegate(GSDKUnityLib.Pay.PayResultInfo payResult)
        {
            // Released before the result is handled, so a new purchase can begin whatever the
            // outcome.
            cancontrol = true;
            if (GSDKUnityLib.Util.IsPlatformWindows() && openWindowsCheckOrder)
            {
                UnityEngine.Debug.Log("补单测试,使支付失败！");
                // With openWindowsCheckOrder on, Windows payments are reported as failed, so the
                // reward and DeletePayStr steps are skipped.
                payResult.Status = GSDKUnityLib.Pay.EPayResultStatus.Failed;
            }

            if (payResult.Status == GSDKUnityLib.Pay.EPayResultStatus.Success)
            {
                UnityEngine.Debug.Log("支付成功~~");
                // Goods are granted before the stored order id is removed and before the caller is
                // told.
                BuySuccess(payinfo);
                GameManager.savedata.DeletePayStr(payResult.OrderIDStr);

                if (payCallback != null)
                {
                    payCallback(payinfo, payResult);
                    payCallback = null;
                }
            }
            else if (payResult.Status == GSDKUnityLib.Pay.EPayResultStatus.Canceled)
            {
                UnityEngine.Debug.Log("支付取消~~");
            }
            else
            {
                UnityEngine.Debug.Log("支付失败~~");
            }

            // Drops the callback after any result, so cancelled or failed payments never invoke it
            // and it cannot carry over to the next purchase.
            if (payCallback != null)
            {
                payCallback = null;
            }
        });
    }

    /// <summary>
    /// Grants the diamonds and coins of the prop row named by info.PropID, adds its price in yuan
    /// to the pay count and saves. It also releases the payment guard.
    /// </summary>
    public void BuySuccess(GSDKUnityLib.Pay.PayInfo info)
    {
        cancontrol = true;
        // Ids beyond the table grant nothing.
        if (int.Parse(info.PropID) > prop.Length)
        {
            return;
        }

        string[] temp = prop[int.Parse(info.PropID) - 1];
        int rmb = int.Parse(temp[1]) / 100;
        int getDiamond = int.Parse(temp[4]);
        int getCoin = int.Parse(temp[5]);

        UnityEngine.Debug.Log("充值成功 PropID = " + info.PropID + " rmb(分)= " + temp[1] + " getDiamond:" + getDiamond + " getCoin:" + getCoin);

        // Fen become whole yuan by integer division, so "1500" adds 15.
        GameManager.savedata.AddPayCount(int.Parse(temp[1]) / 100);

        List<Reward> rewardlist = new List<Reward>();
        // Only non-zero amounts become rewards, so row 007 yields just a 200-diamond reward.
        if (getDiamond > 0)
        {
            Reward r = new Reward(RewardType.Diamond, 0, getDiamond);
            rewardlist.Add(r);
        }
        if (getCoin > 0)
        {
            Reward r = new Reward(RewardType.Coin, 0, getCoin);
            rewardlist.Add(r);
        }
        if (rewardlist.Count > 0)
        {
            // The reward list goes to ToGetReward, whose returned records are passed to
            // ShowAllRewardManager.
            List<RewardProcess> rlist = GameManager.GetInstance().ToGetReward(rewardlist, true);
            ShowAllRewardManager.GetInstance().BeginShow(rlist, false, null, false);
        }

        // Saves even when no reward was built.
        MainMenu.GetInstance().SaveGame();
    }

}
