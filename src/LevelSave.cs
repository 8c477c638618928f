/// <summary>
/// 关卡：星数与今日挑战次数
/// </summary>
public class LevelSave
{
    public int id;
    public int star;
    public int challengeTimes;
}
