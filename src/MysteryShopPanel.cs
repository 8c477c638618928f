/// <summary>
/// 神秘商店：存档里神秘商店的每一格一个ItemShopIcon
/// </summary>
public class MysteryShopPanel : ItemShopPanel
{
    private static MysteryShopPanel instance;
    public static MysteryShopPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new MysteryShopPanel();
        }
        return instance;
    }

    /// <summary>
    /// Only passes the panel's resource name and ShopType.MysteryShop to the base constructor; the
    /// class adds no behaviour of its own.
    /// </summary>
    public MysteryShopPanel() : base("MysteryShopPanel", ShopType.MysteryShop)
    {
    }
}
