/// <summary>
/// 已拥有的武将
/// </summary>
public class HeroSave
{
    public int id;
    public int lv;
    public int star;
    //已有的魂魄(碎片)数量
    public int piece;

    public HeroSave()
    {
    }

    public HeroSave(int _id, int _lv, int _star)
    {
        id = _id;
        lv = _lv;
        star = _star;
    }

    /// <summary>
    /// Copies all four fields, including the piece count that the three-argument constructor leaves
    /// at zero.
    /// </summary>
    public HeroSave(HeroSave copy)
    {
        id = copy.id;
        lv = copy.lv;
        star = copy.star;
        piece = copy.piece;
    }

    public HeroInfo GetInfo()
    {
        // Looks the table row up by id on every call.
        return GameManager.localdata.GetHeroInfo(id);
    }
}
