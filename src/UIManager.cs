/*
 * Helpers used by the panels: attaching TVBtnG to a UI object's GameObject, showing a timed notice
 * on GRoot, copying the saved account numbers into the main menu, and disposing every GRoot child
 * except the main menu. One lazily created instance serves all callers and keeps no state of its
 * own.
 */
using FairyGUI;
using UnityEngine;

/// <summary>
/// UI的杂项：给按钮加遥控器控制、飘字提示、刷新账号显示
/// </summary>
public class UIManager
{
    private static UIManager instance;
    public static UIManager GetInstance()
    {
        if (instance == null)
        {
            instance = new UIManager();
        }
        return instance;
    }

    /// <summary>
    /// 给这个物体的显示物体加上TVBtnG(已有就返回已有的)
    /// </summary>
    public TVBtnG AddTvBtnG(GObject obj)
    {
        GameObject go = obj.displayObject.gameObject;
        TVBtnG btn = go.GetComponent<TVBtnG>();
        // The lookup is per GameObject, so a second call returns the existing TVBtnG, and gobj
        // keeps the object it was first given.
        if (btn == null)
        {
            btn = go.AddComponent<TVBtnG>();
            btn.gobj = obj;
        }
        return btn;
    }

    /// <summary>
    /// 飘字提示，sec秒后消失
    /// </summary>
    public void Notice(string text, float sec)
    {
        Debug.Log("提示：" + text);
        GComponent com = UIPackage.CreateObject("Lib", "notice").asCom;
        com.text = text;
        // The notice is added to GRoot first because its GameObject only becomes active once it is
        // shown under GRoot, and Unity can't start a coroutine on an inactive object.
        GRoot.inst.AddChild(com);
        com.displayObject.gameObject.AddComponent<WaitDispose>().StartDispose(com, sec);
    }

    /// <summary>
    /// 刷新主界面上的铜钱、元宝、能量
    /// </summary>
    public void RefreshAccount()
    {
        GComponent menu = MainMenu.GetInstance().gcom;
        if (menu == null || menu.isDisposed)
        {
            return;
        }
        AccountSave account = GameManager.savedata.account;
        menu.GetChild("coin").text = account.coin + string.Empty;
        menu.GetChild("diamond").text = account.diamond + string.Empty;
        menu.GetChild("power").text = account.power + string.Empty;
    }

    /// <summary>
    /// 进战斗前关掉GRoot上打开着的界面(主界面由战斗自己关)
    /// </summary>
    public void CloseAllPanels()
    {
        // This takes a copy, because each Dispose removes the child from GRoot's own list while
        // the loop is still running.
        GObject[] children = GRoot.inst.GetChildren();
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i] != MainMenu.GetInstance().gcom)
            {
                children[i].Dispose();
            }
        }
    }
}
