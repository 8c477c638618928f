using System.Collections.Generic;

//段位商店、神秘商店的商品
public class ShopItemInfo
{
    public int id;
    public RewardType rewardType;
    //NULL 时 itemID 是具体物品
    public Quality quality;
    public int itemID;
    //单价
    public float price;
    public bool isDiamond;
    //可选的份数
    public List<int> count = new List<int>();
}
