//平台配置
public static class PlatformConfig
{
    //平台是否只在按键抬起时上报按键（是则遥控按键按 GetKeyUp 判断）
    //本机的输入按下即上报，所以为 false
    public static bool isOnlyKeyUp()
    {
        return false;
    }
}
