//武将训练升级表：每行一个等级
public class HeroUpdateInfo
{
    public int id;
    //升到下一级要的时间（分钟）
    public float time;
    //立即完成的价格
    public int quickprice;
}
