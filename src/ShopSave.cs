/// <summary>
/// 商店里的一格：infoID为表里的行，itemID为具体物品
/// </summary>
public class ShopSave
{
    public int id;
    public int infoID;
    public int itemID;
    public int count;
    /// <summary>
    /// Starts true, so a newly created slot can be bought.
    /// </summary>
    public bool canbuy = true;
}
