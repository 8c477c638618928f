//天赋表
public class TalentInfo
{
    public int id;
    public string name;
    public string icon;
    public string des;
    public string desSmall;
    public AddType type;
    /// <summary>
    /// For the PER types this value is in ten-thousandths, per AddType.
    /// </summary>
    public int value;
}
