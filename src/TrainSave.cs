/// <summary>
/// 训练位：id为位置，heroid为0时空闲
/// </summary>
public class TrainSave
{
    public int id;
    public int heroid;
    public int targetlv;
    //开始训练的时间
    public string traintime = string.Empty;
}
