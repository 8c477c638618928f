/*
 * Base for single-instance panels that build their FairyGUI component and pass remote-control
 * input to a grid of buttons. Open disposes any live component, adds the new one to GRoot before
 * Init, and makes this panel the top UI if Init called SetControl. AddButton and SetIconGrid build
 * the button list that SetControl turns into a ControlUITVG. Dispose checks whether the focused
 * control sits inside this panel and, if so, gives focus back to the panel it came from or to the
 * main menu.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 一个界面(单例Panel)的基类：打开时建组件加到GRoot，它的一组按钮接收遥控器按键，关掉时按键交回原来的界面
/// </summary>
public class GPanel : GPanelBase
{
    //这个界面的遥控器控制
    public ControlUITVG control;

    /// <summary>
    /// 建组件、Init、加到GRoot；有按钮控制时由它接收按键。已经打开着的先关掉重开
    /// </summary>
    protected void Open(string package, string name)
    {
        // transform is null when there is no component or only a disposed one, so only a live
        // panel is disposed before it reopens.
        if (transform != null)
        {
            Dispose();
        }
        GComponent c = UIPackage.CreateObject(package, name).asCom;
        //先放到舞台上(物体激活)，Init里组件才能开协程
        GRoot.inst.AddChild(c);
        Init(c);
        if (control != null)
        {
            UIControlG.GetInstance().changeTopUI(gameObject);
        }
    }

    /// <summary>
    /// 给界面加遥控器控制：按钮按每行xcount个排成格子，返回键按backBtn
    /// </summary>
    protected void SetControl(List<TVBtnG> btns, int xcount, GObject backBtn)
    {
        control = gameObject.AddComponent<ControlUITVG>();
        if (backBtn != null)
        {
            control.backBtn = UIManager.GetInstance().AddTvBtnG(backBtn);
        }
        control.refreshButtonsTable(btns, btns.Count, xcount, 0, 0, 0);
    }

    /// <summary>
    /// 界面上名为name的按钮：点它调onclick，返回它的遥控器按钮
    /// </summary>
    protected TVBtnG AddButton(string name, EventCallback0 onclick)
    {
        GObject btn = gcom.GetChild(name);
        btn.onClick.Add(onclick);
        return UIManager.GetInstance().AddTvBtnG(btn);
    }

    /// <summary>
    /// 在list里建count个iconName图标，每行xcount个(格宽w、格高h)，make给第i个图标接上脚本并返回它的遥控器按钮；返回键关掉界面
    /// </summary>
    protected void SetIconGrid(string iconName, int count, int xcount, int w, int h, System.Func<int, GComponent, TVBtnG> make)
    {
        GComponent listcom = gcom.GetChild("list").asCom;
        List<TVBtnG> btns = new List<TVBtnG>();
        for (int i = 0; i < count; i++)
        {
            GComponent iconcom = UIPackage.CreateObject("main", iconName).asCom;
            listcom.AddChild(iconcom);
            // Cells fill each row left to right: with xcount 4, w 220 and h 260, item 5 goes to
            // (220, 260).
            iconcom.SetPosition(i % xcount * w, i / xcount * h, 0);
            btns.Add(make(i, iconcom));
        }
        GObject backBtn = gcom.GetChild("backBtn");
        // Back closes through Show(false), so subclasses decide what closing means.
        backBtn.onClick.Add(() => Show(false));
        SetControl(btns, xcount, backBtn);
    }

    public override void Dispose()
    {
        //接收按键的是这个界面(或它里面的一组按钮)时，关掉后按键交回原来的界面
        ControlUITVG from = null;
        bool hadKeys = false;
        ControlUITVG now = UIControlG.NowShowControlUITV;
        if (control != null && now != null)
        {
            // Walks up from the focused control's transform; a match means focus is on this panel
            // or on a group inside it. fromUI is read here because base.Dispose destroys the
            // control.
            for (Transform t = now.transform; t != null; t = t.parent)
            {
                if (t == transform)
                {
                    hadKeys = true;
                    from = control.fromUI;
                }
            }
        }
        base.Dispose();
        control = null;
        // If another panel held the keys, focus is left as it is.
        if (!hadKeys)
        {
            return;
        }
        //原来的界面已经关了就回主界面
        if (from == null && MainMenu.GetInstance().control != null)
        {
            from = MainMenu.GetInstance().control;
        }
        if (from != null)
        {
            UIControlG.GetInstance().changeTopUI(from.gameObject);
        }
    }
}
