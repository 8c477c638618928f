/*
 * Shows the purchase detail for one shop slot. A subclass calls ShowDetail with the reward, price
 * and currency, and these are stored in fields before Open because Init reads them to fill in the
 * view. Buy checks the balance, using type 2 when isDiamond and type 1 otherwise. It then lets the
 * subclass mark the slot sold, grants the reward, closes this panel, refreshes the account display
 * and shows the gained reward.
 */
using System.Collections.Generic;
using FairyGUI;

/// <summary>
/// 神秘商店和段位商店的购买详情：物品、价格(铜钱或元宝)，购买
/// </summary>
public abstract class ShopDetailPanel : GPanel
{
    public Reward reward;
    public int price;
    public bool isDiamond;

    protected void ShowDetail(Reward _reward, int _price, bool _isDiamond)
    {
        reward = _reward;
        price = _price;
        isDiamond = _isDiamond;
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

        List<TVBtnG> btns = new List<TVBtnG>();
        btns.Add(AddButton("buyBtn", Buy));
        GObject backBtn = gcom.GetChild("backBtn");
        backBtn.onClick.Add(() => Dispose());
        SetControl(btns, 1, backBtn);
    }

    //存档里这一格不能再买了，刷新商店的格子
    protected abstract void Sold();

    //钱够就买下：这一格不能再买，奖励进存档
    void Buy()
    {
        // A failed money check returns quietly, so nothing is marked sold and no reward is
        // granted.
        if (!GameManager.GetInstance().IsMoneyEnough(isDiamond ? 2 : 1, price))
        {
            return;
        }
        Sold();
        List<Reward> rewards = new List<Reward>();
        rewards.Add(reward);
        List<RewardProcess> processlist = GameManager.GetInstance().ToGetReward(rewards, true);
        // The detail panel is disposed before the reward display opens, and the reward display
        // gets no close callback.
        Dispose();
        UIManager.GetInstance().RefreshAccount();
        ShowAllRewardManager.GetInstance().BeginShow(processlist, false, null, true);
    }
}
