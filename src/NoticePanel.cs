/*
 * Shows a singleton message dialog with a confirm button and, optionally, a cancel button, and
 * runs the callbacks stored by the latest Refresh when one is clicked. Refresh opens the panel,
 * sets the text and the c1 controller, then registers the visible buttons for remote focus
 * navigation. Init wires both click handlers once and adds the TV control component. OnYes and
 * OnNo copy their callback into a local before Dispose, so the callback still runs after the panel
 * is closed.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 提示框：一句话，确定(和取消)按钮
/// </summary>
public class NoticePanel : GPanel
{
    private static NoticePanel instance;
    public static NoticePanel GetInstance()
    {
        if (instance == null)
        {
            instance = new NoticePanel();
        }
        return instance;
    }

    private Action yesAction;
    private Action noAction;
    private bool closeOnYes;

    /// <summary>
    /// 显示提示：withCancel时有取消按钮；点确定调用yes(closeOnYes时先关掉提示框)，点取消关掉并调用no；focusCancel时焦点先在取消上
    /// </summary>
    public void Refresh(string text, bool withCancel, Action yes = null, bool focusCancel = false, bool closeOnYes = true, Action no = null)
    {
        Debug.Log("提示框：" + text);
        yesAction = yes;
        noAction = no;
        this.closeOnYes = closeOnYes;
        Open("Lib", "NoticePanel");

        gcom.GetChild("text").text = text;
        SetControllerState("c1", withCancel ? 1 : 0);

        GObject yesBtn = gcom.GetChild("yesBtn");
        GObject noBtn = gcom.GetChild("noBtn");
        List<TVBtnG> btns = new List<TVBtnG>();
        btns.Add(UIManager.GetInstance().AddTvBtnG(yesBtn));
        if (withCancel)
        {
            btns.Add(UIManager.GetInstance().AddTvBtnG(noBtn));
        }
        // Focus starts on index 1 (cancel) only when the cancel button was added; otherwise index
        // 0 is the only button there is.
        control.refreshButtonsTable(btns, btns.Count, btns.Count, 0, focusCancel && withCancel ? 1 : 0, 0);
        // The back key acts as cancel when there is one, and as confirm otherwise.
        control.backBtn = withCancel ? btns[1] : btns[0];
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        gcom.GetChild("yesBtn").onClick.Add(OnYes);
        gcom.GetChild("noBtn").onClick.Add(OnNo);
        control = gameObject.AddComponent<ControlUITVG>();
    }

    void OnYes()
    {
        Action act = yesAction;
        if (closeOnYes)
        {
            Dispose();
        }
        if (act != null)
        {
            act();
        }
    }

    void OnNo()
    {
        Action act = noAction;
        Dispose();
        if (act != null)
        {
            act();
        }
    }
}
