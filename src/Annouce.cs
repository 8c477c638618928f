//用于记录通知信息
public class Annouce
{
    /// <summary>
    /// Heading of a notice; the body text is in content.
    /// </summary>
    public string title;
    public string content;
}
