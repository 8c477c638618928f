/// <summary>
/// 神秘商店的购买详情：物品、价格(按表里的铜钱或元宝)，购买
/// </summary>
public class MysteryDetailPanel : ShopDetailPanel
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

    public ShopSave shopsave;

    /// <summary>
    /// Looks up the save slot with the matching id. The loop does not break, so with duplicate ids
    /// the last match is used. The price currency comes from the mystery item table row that the
    /// slot's infoID points to, not from the caller.
    /// </summary>
    public void Refresh(Reward _reward, int id, int _price)
    {
        for (int i = 0; i < GameManager.savedata.mysteryshoplist.Count; i++)
        {
            if (GameManager.savedata.mysteryshoplist[i].id == id)
            {
                shopsave = GameManager.savedata.mysteryshoplist[i];
            }
        }
        ShowDetail(_reward, _price, GameManager.localdata.GetMysteryItemInfo(shopsave.infoID).isDiamond);
    }

    /// <summary>
    /// After a purchase, marks the stored slot as no longer buyable and redraws the mystery shop
    /// panel so the slot shows the change.
    /// </summary>
    protected override void Sold()
    {
        shopsave.canbuy = false;
        MysteryShopPanel.GetInstance().Refresh();
    }
}
