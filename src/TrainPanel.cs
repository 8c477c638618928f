/*
 * Training screen with four slot cards built from pos1 to pos4. Each TrainPosUI gets its 1-based
 * posid and is refreshed before its button goes to the remote control. UnlockPrice prices the next
 * slot from the number of saved slots. RefreshRedPoint, also called by TrainDetailPanel on return,
 * redraws every card and the main-menu red points.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 训练界面：4个训练位
/// </summary>
public class TrainPanel : GPanel
{
    private static TrainPanel instance;
    public static TrainPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new TrainPanel();
        }
        return instance;
    }

    public const int PosCount = 4;
    public List<TrainPosUI> posuilist = new List<TrainPosUI>();

    public override void Show(bool show)
    {
        if (show)
        {
            Open("main", "TrainPanel");
        }
        else
        {
            Dispose();
        }
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        posuilist.Clear();
        List<TVBtnG> btns = new List<TVBtnG>();
        for (int i = 1; i <= PosCount; i++)
        {
            TrainPosUI posui = new TrainPosUI();
            posui.posid = i;
            posui.Init(gcom.GetChild("pos" + i).asCom);
            posui.Refresh();
            posuilist.Add(posui);
            btns.Add(posui.tvbtn);
        }
        GObject backBtn = gcom.GetChild("backBtn");
        backBtn.onClick.Add(() => Show(false));
        SetControl(btns, PosCount, backBtn);
    }

    /// <summary>
    /// 解锁下一个训练位的元宝：第一个免费，之后每个多100
    /// </summary>
    public int UnlockPrice()
    {
        // Priced by how many slots the save already holds: none gives 0, and two give 200.
        return GameManager.savedata.trainlist.Count * 100;
    }

    /// <summary>
    /// 刷新各训练位(和它们的红点)以及主界面的红点
    /// </summary>
    public void RefreshRedPoint()
    {
        for (int i = 0; i < posuilist.Count; i++)
        {
            posuilist[i].Refresh();
        }
        MainMenu.GetInstance().RefreshRedPoint();
    }
}
