/*
 * Holds static state for remote-control input: the ControlUITVG currently taking keys, a global
 * on/off switch and the guide-mode control. changeTopUI and changeUIInPanel both go through
 * ChangeControl. ChangeControl hides the old control's focus, makes the new one current, blocks
 * input briefly and refreshes it. changeTopUI also records the previous control as fromUI the
 * first time a panel opens. The two point helpers convert 3D positions into a component's FairyGUI
 * coordinates.
 */
using FairyGUI;
using UnityEngine;

/// <summary>
/// 遥控器按键控制的总开关：哪个ControlUITVG在接收按键，UI坐标换算
/// </summary>
public class UIControlG
{
    //为false时所有ControlUITVG都不响应按键(翻牌、动画时)
    public static bool CanResponseKeyControlUITV = true;
    //处于引导中：只有引导的ControlUITVG响应按键
    public static bool IsOnGuideControl = false;
    //当前接收按键的ControlUITVG
    public static ControlUITVG NowShowControlUITV;
    //引导中接收按键的ControlUITVG
    public static ControlUITVG NowShowGuideControlUITV;
    //电视遥控器的确认键(安卓DPAD_CENTER)
    public static KeyCode DPAD_CENTER = (KeyCode)10;

    private static UIControlG instance;
    public static UIControlG GetInstance()
    {
        if (instance == null)
        {
            instance = new UIControlG();
        }
        return instance;
    }

    /// <summary>
    /// 同一个界面里换一组按钮接收按键
    /// </summary>
    public void changeUIInPanel(GameObject go)
    {
        ChangeControl(go.GetComponent<ControlUITVG>());
    }

    /// <summary>
    /// 打开(或回到)一个界面：它的按钮接收按键，记下是从哪个界面来的
    /// </summary>
    public void changeTopUI(GameObject go)
    {
        ControlUITVG control = go.GetComponent<ControlUITVG>();
        // fromUI is set only once and never to the control itself, so returning to a panel keeps
        // its first parent instead of pointing back at the child just closed.
        if (control.fromUI == null && NowShowControlUITV != control)
        {
            control.fromUI = NowShowControlUITV;
        }
        ChangeControl(control);
    }

    private void ChangeControl(ControlUITVG control)
    {
        // Skipped when the same control is applied again, so its focus is not hidden.
        if (NowShowControlUITV != null && NowShowControlUITV != control)
        {
            NowShowControlUITV.showChooseBtn(false);
        }
        NowShowControlUITV = control;
        //切换的这一帧按下的键不再给新的一组按钮
        control.setOnOpenClickTime(0.01f);
        control.OnPanelChange();
        control.refresh(false);
    }

    /// <summary>
    /// UI里的物体(包在GoWrapper里的骨骼)的世界坐标换成com里的坐标
    /// </summary>
    public Vector3 UIToUIPoint(Vector3 worldPos, GComponent com)
    {
        //UI显示物体的世界坐标y向上，FairyGUI的坐标y向下
        Vector2 pt = GRoot.inst.TransformPoint(new Vector2(worldPos.x, -worldPos.y), com);
        return new Vector3(pt.x, pt.y, 0);
    }

    /// <summary>
    /// 战斗场景里的世界坐标(主相机看到的)换成com里的坐标
    /// </summary>
    public Vector3 BattleToUIPoint(Vector3 worldPos, GComponent com)
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPos);
        //屏幕坐标y向上，按UI根的大小换成向下的
        Vector2 pt = new Vector2(screenPos.x * GRoot.inst.width / Screen.width, (Screen.height - screenPos.y) * GRoot.inst.height / Screen.height);
        // For example, on a 1920 by 1080 screen with a 1280 by 720 UI root, screen point (960,
        // 270) becomes (640, 540) in root coordinates before being converted into com's space.
        pt = GRoot.inst.TransformPoint(pt, com);
        return new Vector3(pt.x, pt.y, 0);
    }
}
