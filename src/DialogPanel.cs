/*
 * Plays the dialogue lines for one battle moment. Refresh or RefreshSpecialDialog first loads the
 * full dialogue set. CheckTalk then keeps the lines for one step, opens the panel and shows the
 * first line. NextLine advances on the continue button or when the unscaled timer in Update
 * reaches lineTime. After the last line the panel is disposed before the callback runs.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 战斗对话：关卡(或国战特殊战斗)的对话按时机一句句显示，我方气泡在左，敌方在右，
/// 每句显示几秒或按确定键下一句，说完回调
/// </summary>
public class DialogPanel : GPanel
{
    private static DialogPanel instance;
    public static DialogPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new DialogPanel();
        }
        return instance;
    }

    //每句显示的秒数
    private float lineTime = 3f;

    private List<DialogInfo> dialoglist = new List<DialogInfo>();
    private List<DialogInfo> talklist;
    private int talkindex;
    private Action talkAction;
    private GComponent bubble;
    /// <summary>
    /// Reset by each ShowLine, so every line gets a full lineTime.
    /// </summary>
    private float timer;

    /// <summary>
    /// 读这一关的对话
    /// </summary>
    public void Refresh(int levelId)
    {
        dialoglist = GameManager.localdata.GetDialogInfo(levelId);
    }

    /// <summary>
    /// 读国战特殊战斗的对话(同类型里随机一组)
    /// </summary>
    public void RefreshSpecialDialog(int type)
    {
        dialoglist = GameManager.localdata.GetRandomSpecialDialogInfo(type);
    }

    /// <summary>
    /// 说这个时机的对话，说完回调；没有对话返回false(不回调)
    /// </summary>
    public bool CheckTalk(DialogStep step, Action callback)
    {
        List<DialogInfo> lines = new List<DialogInfo>();
        for (int i = 0; i < dialoglist.Count; i++)
        {
            if (dialoglist[i].step == step)
            {
                lines.Add(dialoglist[i]);
            }
        }
        if (lines.Count == 0)
        {
            return false;
        }
        talklist = lines;
        talkindex = 0;
        talkAction = callback;
        Open("battle", "DialogPanel");
        ShowLine();
        return true;
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        List<TVBtnG> btns = new List<TVBtnG>();
        btns.Add(AddButton("ContinueBtn", NextLine));
        SetControl(btns, 1, gcom.GetChild("ContinueBtn"));
        MonoComponent mono = gameObject.AddComponent<MonoComponent>();
        mono.OnUpdate = Update;
    }

    private void Update()
    {
        // Unscaled time keeps the pace steady even when timeScale is changed or set to zero.
        timer += Time.unscaledDeltaTime;
        if (timer >= lineTime)
        {
            NextLine();
        }
    }

    private void ShowLine()
    {
        // Only one bubble exists at a time; the previous line's bubble is removed first.
        if (bubble != null)
        {
            bubble.Dispose();
        }
        DialogInfo d = talklist[talkindex];
        bool self = d.teamtype == TeamType.SELF;
        bubble = UIPackage.CreateObject("Lib", self ? "talk01" : "talk02").asCom;
        bubble.GetChild("title").text = d.dialog;
        if (d.roleid > 0)
        {
            bubble.GetChild("name").text = GameManager.localdata.GetHeroInfo(d.roleid).name;
        }
        gcom.AddChild(bubble);
        GObject pos = gcom.GetChild(self ? "selfpos" : "enemypos");
        bubble.SetPosition(pos.x, pos.y, 0);
        timer = 0;
        Debug.Log("对话：" + bubble.GetChild("name").text + " " + d.dialog);
    }

    private void NextLine()
    {
        // Returns without advancing when the panel has no transform.
        if (transform == null)
        {
            return;
        }
        talkindex++;
        if (talkindex < talklist.Count)
        {
            ShowLine();
            return;
        }
        // The callback is copied first because Dispose clears talkAction.
        Action act = talkAction;
        Dispose();
        if (act != null)
        {
            act();
        }
    }

    public override void Dispose()
    {
        talkAction = null;
        bubble = null;
        base.Dispose();
    }
}
