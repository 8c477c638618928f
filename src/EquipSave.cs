/// <summary>
/// 已拥有的装备
/// </summary>
public class EquipSave
{
    public int id;
    public int lv;
    public int star;
    //已有的碎片数量
    public int piece;

    public EquipSave()
    {
    }

    /// <summary>
    /// Leaves piece at zero.
    /// </summary>
    public EquipSave(int _id, int _lv, int _star)
    {
        id = _id;
        lv = _lv;
        star = _star;
    }

    /// <summary>
    /// Copies all four fields, including the piece count that the three-argument constructor leaves
    /// at zero.
    /// </summary>
    public EquipSave(EquipSave copy)
    {
        id = copy.id;
        lv = copy.lv;
        star = copy.star;
        piece = copy.piece;
    }

    public EquipInfo GetInfo()
    {
        // Looks the table row up by id on every call, so changing id changes what this returns.
        return GameManager.localdata.GetEquipInfo(id);
    }
}
