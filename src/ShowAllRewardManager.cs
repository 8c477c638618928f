/*
 * Shows a batch of granted rewards in a popup. BeginShow stores the list and close callback before
 * Open, because Init reads rewardlist to lay out one RewardItem per reward. BeginShow can also
 * play a sound and schedule a close after two seconds. Close is reached from the OK button or the
 * timer; it disposes the panel and then runs the callback at most once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 获得奖励的展示：每个奖励一个RewardItem，关掉时调用回调
/// </summary>
public class ShowAllRewardManager : GPanel
{
    private static ShowAllRewardManager instance;
    public static ShowAllRewardManager GetInstance()
    {
        if (instance == null)
        {
            instance = new ShowAllRewardManager();
        }
        return instance;
    }

    public List<RewardItem> itemlist = new List<RewardItem>();
    private List<RewardProcess> rewardlist;
    private Action closeAction;

    /// <summary>
    /// 展示奖励：autoClose时2秒后自己关掉，playSound时响一下获得的声音，关掉时调用closeAct
    /// </summary>
    public void BeginShow(List<RewardProcess> list, bool autoClose, Action closeAct, bool playSound)
    {
        rewardlist = list;
        closeAction = closeAct;
        Open("Lib", "ShowAllReward");
        if (playSound)
        {
            AudioManager.GetInstance().PlaySound("ui/UI_junzhu1");
        }
        if (autoClose)
        {
            // The coroutine runs on a MonoComponent added to this panel's gameObject.
            gameObject.AddComponent<MonoComponent>().StartCoroutine(AutoClose());
        }
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        GComponent listcom = gcom.GetChild("list").asCom;
        itemlist.Clear();
        for (int i = 0; i < rewardlist.Count; i++)
        {
            GComponent itemcom = UIPackage.CreateObject("Lib", "RewardItem").asCom;
            listcom.AddChild(itemcom);
            // Five items per row on a 120 by 140 spacing. For example, index 7 lands in column 2,
            // row 1, at (240, 140).
            itemcom.SetPosition(i % 5 * 120, i / 5 * 140, 0);
            RewardItem item = new RewardItem();
            item.Init(itemcom);
            item.Refresh(rewardlist[i].rewarddata, 2);
            itemlist.Add(item);
            Debug.Log("获得：" + rewardlist[i].rewarddata.GetName() + " x" + rewardlist[i].rewarddata.count);
        }
        List<TVBtnG> btns = new List<TVBtnG>();
        btns.Add(AddButton("okBtn", Close));
        SetControl(btns, 1, gcom.GetChild("okBtn"));
    }

    IEnumerator AutoClose()
    {
        yield return new WaitForSeconds(2f);
        Close();
    }

    void Close()
    {
        Dispose();
        if (closeAction != null)
        {
            // The callback is cleared before it runs, so a second Close, such as the timer firing
            // after the OK button, does not invoke it again.
            Action act = closeAction;
            closeAction = null;
            act();
        }
    }
}
