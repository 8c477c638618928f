/*
 * Rank shop panel that reuses ItemShopPanel for the slots. On Init it adds a label showing the
 * discount percent of the player's current rank, read from ranks at index rank - 1.
 */
using FairyGUI;

/// <summary>
/// 段位商店：存档里段位商店的每一格一个ItemShopIcon，价格按段位打折
/// </summary>
public class RankShopPanel : ItemShopPanel
{
    private static RankShopPanel instance;
    public static RankShopPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new RankShopPanel();
        }
        return instance;
    }

    public RankShopPanel() : base("RankShopPanel", ShopType.RankShop)
    {
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        RankInfo rank = GameManager.localdata.ranks[GameManager.savedata.account.rank - 1];
        gcom.GetChild("rank").text = "段位折扣：" + rank.discount + "%";
    }
}
