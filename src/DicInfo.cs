//图鉴
public class DicInfo
{
    /// <summary>
    /// Each field is shown as text in the codex detail panel.
    /// </summary>
    public string attackType;
    public string destext;
    public string heroType;
    public string titletext;
}
