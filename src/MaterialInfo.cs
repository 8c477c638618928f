//材料表
public class MaterialInfo
{
    public int id;
    public string name;
    /// <summary>
    /// Read from the table integer by Quality's numbering, White being 1.
    /// </summary>
    public Quality quality;
    public string des;
    public string desDetail;
    public string icon;
}
