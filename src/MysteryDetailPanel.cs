using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 神秘商店的购买详情：物品、价格(按表里的铜钱或元宝)，购买
/// </summary>
public class MysteryDetailPanel : GPanel
{
    private static MysteryDetailPanel instance;
    public static MysteryDetailPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new MysteryDetailPanel();
        }
        return instance;
    }

    public Reward reward;
    public ShopSave shopsave;
    public int price;
    public bool isDiamond;

    public void Refresh(Reward _reward, int id, int _price)
    {
        reward = _reward;
        price = _price;
        for (int i = 0; i < GameManager.savedata.mysteryshoplist.Count; i++)
        {
            if (GameManager.savedata.mysteryshoplist[i].id == id)
            {
                shopsave = GameManager.savedata.mysteryshoplist[i];
            }
        }
        isDiamond = GameManager.localdata.GetMysteryItemInfo(shopsave.infoID).isDiamond;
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
        shopsave.canbuy = false;
        List<Reward> rewards = new List<Reward>();
        rewards.Add(reward);
        List<RewardProcess> processlist = GameManager.GetInstance().ToGetReward(rewards, true);
        Dispose();
        MysteryShopPanel.GetInstance().Refresh();
        UIManager.GetInstance().RefreshAccount();
        ShowAllRewardManager.GetInstance().BeginShow(processlist, false, null, true);
    }
}
