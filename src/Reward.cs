//奖励：类型、ID、数量
public class Reward
{
    public RewardType type;
    public int id;
    public int count;

    public Reward()
    {
    }

    /// <summary>
    /// Builds a fresh reward; the rest of the document uses it to copy table rewards rather than
    /// hand out the table's own objects.
    /// </summary>
    public Reward(RewardType _type, int _id, int _count)
    {
        type = _type;
        id = _id;
        count = _count;
    }

    //铜钱、元宝、能量没有品质
    public Quality GetQuality()
    {
        // Hero and HeroPiece both read the hero table, so a hero's pieces share the hero's
        // quality. Coin, Diamond, Power and any type without a case fall through to Quality.NULL.
        switch (type)
        {
            case RewardType.Hero:
            case RewardType.HeroPiece:
                return GameManager.localdata.GetHeroInfo(id).quality;
            case RewardType.EquipPiece:
                return GameManager.localdata.GetEquipInfo(id).quality;
            case RewardType.Material:
                return GameManager.localdata.GetMaterialById(id).quality;
            case RewardType.Chest:
                return GameManager.localdata.GetChestById(id).quality;
        }
        return Quality.NULL;
    }

    public string GetIconUrl()
    {
        switch (type)
        {
            case RewardType.Coin:
                return "ui://Lib/UI_zjm_tqb";
            case RewardType.Diamond:
                return "ui://Lib/UI_zjm_ybb";
            case RewardType.Power:
                return "ui://Lib/UI_zjm_nlb";
            case RewardType.Hero:
            case RewardType.HeroPiece:
                return "ui://Lib/" + GameManager.localdata.GetHeroInfo(id).icon;
            case RewardType.EquipPiece:
                return "ui://Lib/" + GameManager.localdata.GetEquipInfo(id).icon;
            case RewardType.Material:
                return "ui://Lib/" + GameManager.localdata.GetMaterialById(id).icon;
            case RewardType.Chest:
                return "ui://Lib/" + GameManager.localdata.GetChestById(id).icon;
        }
        return string.Empty;
    }

    public string GetName()
    {
        // Piece names are the hero or equipment name with 碎片 appended. Only the currencies use
        // fixed text, and any other type gives an empty name.
        switch (type)
        {
            case RewardType.Coin:
                return "铜钱";
            case RewardType.Diamond:
                return "元宝";
            case RewardType.Power:
                return "能量";
            case RewardType.Hero:
                return GameManager.localdata.GetHeroInfo(id).name;
            case RewardType.HeroPiece:
                return GameManager.localdata.GetHeroInfo(id).name + "碎片";
            case RewardType.EquipPiece:
                return GameManager.localdata.GetEquipInfo(id).name + "碎片";
            case RewardType.Material:
                return GameManager.localdata.GetMaterialById(id).name;
            case RewardType.Chest:
                return GameManager.localdata.GetChestById(id).name;
        }
        return string.Empty;
    }
}

//关卡奖励：最少数量在 reward.count 里，最多 maxCount，chance 为出现几率（百分比）
public class RewardChance
{
    public Reward reward;
    /// <summary>
    /// With reward.count at 1 and maxCount at 3, a drop that appears gives between 1 and 3 of the
    /// item.
    /// </summary>
    public int maxCount;
    /// <summary>
    /// chance is a percentage, so 25 means the drop appears one time in four on average.
    /// </summary>
    public int chance;
}
