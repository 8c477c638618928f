/// <summary>
/// 国家界面的引导(guide 2)。引导进行中(StartAt之后)guideOver为false，国家任务按10秒的演示进度走(MissionIcon)
/// </summary>
public class GuideCountry : GuideBase
{
    private static GuideCountry instance;
    public static GuideCountry GetInstance()
    {
        if (instance == null)
        {
            instance = new GuideCountry();
            instance.guideIndex = 2;
        }
        return instance;
    }
}
