//引导文字
public class GuideTextInfo
{
    public string guideText;
    //0 左边，1 右边
    public int pos;
    public int heroID;
}
