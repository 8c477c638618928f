/// <summary>
/// 段位商店的购买详情：物品、打折后的价格(铜钱或元宝)，购买
/// </summary>
public class RankShopDetailPanel : ShopDetailPanel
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

    public int shopid;

    /// <summary>
    /// 打开购买详情：price是原价，按段位折扣算实际价格
    /// </summary>
    public void Refresh(Reward _reward, int id, int _price, bool _isDiamond)
    {
        shopid = id;
        // The account rank is 1-based and ranks is 0-based, hence rank - 1. The price is
        // multiplied by the discount percent and then truncated: a price of 150 at discount 85
        // gives 127.5, shown as 127.
        ShowDetail(_reward, (int)(_price * GameManager.localdata.ranks[GameManager.savedata.account.rank - 1].discount / 100f), _isDiamond);
    }

    /// <summary>
    /// Marks every slot with the bought id as sold, then redraws the rank shop panel.
    /// </summary>
    protected override void Sold()
    {
        for (int i = 0; i < GameManager.savedata.rankshoplist.Count; i++)
        {
            if (GameManager.savedata.rankshoplist[i].id == shopid)
            {
                GameManager.savedata.rankshoplist[i].canbuy = false;
            }
        }
        RankShopPanel.GetInstance().Refresh();
    }
}
