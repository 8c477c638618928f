//关卡对话
public class DialogInfo
{
    /// <summary>
    /// SELF uses the left bubble; any other team uses the right.
    /// </summary>
    public TeamType teamtype;
    /// <summary>
    /// The speaker's name is filled in only when this is above 0.
    /// </summary>
    public int roleid;
    public string dialog;
    public DialogStep step;
}
