/// <summary>
/// 材料
/// </summary>
public class MaterialSave
{
    public int id;
    public int count;

    public MaterialInfo GetInfo()
    {
        return GameManager.localdata.GetMaterialById(id);
    }
}

/// <summary>
/// 宝箱
/// </summary>
public class ChestSave
{
    public int id;
    public int count;
}

/// <summary>
/// 还没拥有的武将或装备的碎片
/// </summary>
public class PieceSave
{
    public int id;
    public int count;
}
