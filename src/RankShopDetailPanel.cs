using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 段位商店的购买详情：物品、打折后的价格(铜钱或元宝)，购买
/// </summary>
public class RankShopDetailPanel : GPanel
{
    private static RankShopDetailPanel instance;
    public static RankShopDetailPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new RankShopDetailPanel();
        }
        return instance;
    }

    public Reward reward;
    public int shopid;
    public int price;
    public bool isDiamond;

    /// <summary>
    /// 打开购买详情：price是原价，按段位折扣算实际价格
    /// </summary>
    public void Refresh(Reward _reward, int id, int _price, bool _isDiamond)
    {
        reward = _reward;
        shopid = id;
        isDiamond = _isDiamond;
        price = (int)(_price * GameManager.localdata.ranks[GameManager.savedata.account.rank - 1].discount / 100f);
        Open("main", "ShopDetailPanel");
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        RewardItem item = new RewardItem();
        item.Init(gcom.GetChild("item").asCom);
        item.Refresh(reward, 2);
        gcom.GetChild("itemName").text = reward.GetName();
        gcom.GetChild("price").text = price + string.Empty;
        SetControllerState("c3", isDiamond ? 0 : 1);

        GObject buyBtn = gcom.GetChild("buyBtn");
        buyBtn.onClick.Add(Buy);
        GObject backBtn = gcom.GetChild("backBtn");
        backBtn.onClick.Add(() => Dispose());
        List<TVBtnG> btns = new List<TVBtnG>();
        btns.Add(UIManager.GetInstance().AddTvBtnG(buyBtn));
        SetControl(btns, 1, backBtn);
    }

    //钱够就买下：这一格不能再买，奖励进存档
    void Buy()
    {
        if (!GameManager.GetInstance().IsMoneyEnough(isDiamond ? 2 : 1, price))
        {
            return;
        }
        for (int i = 0; i < GameManager.savedata.rankshoplist.Count; i++)
        {
            if (GameManager.savedata.rankshoplist[i].id == shopid)
            {
                GameManager.savedata.rankshoplist[i].canbuy = false;
            }
        }
        List<Reward> rewards = new List<Reward>();
        rewards.Add(reward);
        List<RewardProcess> processlist = GameManager.GetInstance().ToGetReward(rewards, true);
        Dispose();
        RankShopPanel.GetInstance().Refresh();
        UIManager.GetInstance().RefreshAccount();
        ShowAllRewardManager.GetInstance().BeginShow(processlist, false, null, true);
    }
}
