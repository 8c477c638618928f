/*
 * A MonoBehaviour that marks one remote-control-selectable button. It holds the FairyGUI object,
 * the button's position and index in the ControlUITVG grid, optional per-direction overrides and
 * selection flags. Choose records the focus state; when selecting, it can log and fire tvonchoose.
 * ChooseNow selects or clears without logging.
 */
using System;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 电视遥控器可选中的按钮：挂在按钮显示物体的gameObject上，由ControlUITVG按格子移动焦点
/// </summary>
public class TVBtnG : MonoBehaviour
{
    //这个按钮的FairyGUI物体
    public GObject gobj;
    //被选中时调用
    public Action tvonchoose;

    //在ControlUITVG二维表里的位置和序号(从1开始)
    public int IndexX;
    public int IndexY;
    public int btnIndex;

    //指定上下左右移到第几个按钮(从1开始)，-1为不指定，0为不能移动
    public int AppointUpBtn = -1;
    public int AppointDownBtn = -1;
    public int AppointLeftBtn = -1;
    public int AppointRightBtn = -1;

    //能否被选中
    public bool canchoose = true;
    //左右到头时是否跳到另一头
    public bool canEndToEnd = false;
    //任意键都点击这个按钮
    public bool IsAnyKey = false;

    //是否正被选中(显示焦点)
    public bool ischoose;

    public void SetBtnIndex(int x, int y, int index)
    {
        IndexX = x;
        IndexY = y;
        btnIndex = index;
    }

    public void SetMyControlUITV(ControlUITVG control)
    {
    }

    /// <summary>
    /// 显示或隐藏焦点(ischoose)，选中且doChoose时调用tvonchoose；ani为true时是按键移动过来的，打一行焦点在哪
    /// </summary>
    public void Choose(bool choose, bool ani, bool doChoose = true)
    {
        ischoose = choose;
        // Deselecting only clears the flag and never runs the callback.
        if (!choose)
        {
            return;
        }
        if (ani)
        {
            Debug.Log("焦点：" + gobj.name + " " + gobj.text);
        }
        if (doChoose && tvonchoose != null)
        {
            tvonchoose();
        }
    }

    /// <summary>
    /// 立刻显示或隐藏焦点
    /// </summary>
    public void ChooseNow(bool choose)
    {
        // ani is false, so nothing is logged. doChoose stays at its default of true, so selecting
        // still fires tvonchoose.
        Choose(choose, false);
    }
}
