/*
 * Opens the unlock notice for speed-up or auto-cast, with the page of controller c1 chosen by the
 * UnlockBtnType value. On okBtn it disposes itself, calls SetGuide and then asks BattleManager to
 * check for dialog.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 解锁加速和自动施法的提示：关掉后记下引导，接着开战前的对话
/// </summary>
public class UnlockSpAndAutoPanel : GPanel
{
    private static UnlockSpAndAutoPanel instance;
    public static UnlockSpAndAutoPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new UnlockSpAndAutoPanel();
        }
        return instance;
    }

    public void Refresh(UnlockBtnType type)
    {
        Open("battle", "UnlockSpAndAutoPanel");
        // The enum's integer value is used as the page index, so the enum order must match the
        // controller's pages.
        SetControllerState("c1", (int)type);
        Debug.Log("解锁加速和自动施法");
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        List<TVBtnG> btns = new List<TVBtnG>();
        btns.Add(AddButton("okBtn", Close));
        SetControl(btns, 1, gcom.GetChild("okBtn"));
    }

    private void Close()
    {
        Dispose();
        GameManager.savedata.SetGuide(3, 1);
        BattleManager.GetInstance().CheckDialog();
    }
}
