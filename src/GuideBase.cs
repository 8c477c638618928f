using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using FairyGUI;
/// <summary>
/// A tutorial panel built from one "Lib" component whose direct children are the pages; pages from
/// the saved step onward are queued in child order.
/// </summary>
public class GuideBase: GPanelBase
{
    /// <summary>
    /// 当前显示到的component
    /// </summary>
    public GuideCom current;
    /// <summary>
    /// 当前步骤
    /// </summary>
    public int pageindex;
    public MonoComponent mono;
    //首次进入引导
    public bool firstOpen = true;
    //引导步骤，和save档相关
    protected int guideIndex;
    /// <summary>
    /// 引导中直接显示的纯文本
    /// </summary>
    public List<GuideTextInfo> guideTextList;
    public bool canDo = true;
    //这个是代表组件的队列
    public Queue<GuideCom> guideQue = new Queue<GuideCom>();
    public bool guideOver = true;
    public List<IEnumerator> myGuide = new List<IEnumerator>();
    public override void Init(GComponent c)
    {
        base.Init(c);

        mono = c.displayObject.gameObject.AddComponent<MonoComponent>();
        mono.OnFixedUpdate = FixedUpdate;

        guideQue.Clear();
        // The saved step can only move pageindex forward; a lower saved value leaves the current
        // pageindex in place.
        if (GameManager.savedata.account.guidestep[guideIndex] > pageindex) {
            pageindex = GameManager.savedata.account.guidestep[guideIndex];
        }
        var datas = c.GetChildren();
        for (int i = 0; i < datas.Length; i++) {
            // Pages before pageindex are hidden and never queued, so the queue head is the page
            // for pageindex. A child that is not a component still advances i but is not queued.
            if (i < pageindex) {
                datas[i].visible = false;
            }else if (datas[i].asCom != null) {
                GuideCom com = new GuideCom();
                com.Init(datas[i].asCom);
                com.ContinueAct = ContinueBtn;
                com.CloseAct = CloseBtn;
                guideQue.Enqueue(com);
            }
        }
    }

    public void StartAt(int index)
    {
        guideOver = false;
        pageindex = index;
        UpdateGuide(false);
        UIControlG.IsOnGuideControl = true;
    }
    /// <summary>
    /// Waits 8 end-of-frame yields, then starts ie as its own coroutine on mono instead of running
    /// it inside this one.
    /// </summary>
    public IEnumerator Wait(IEnumerator ie)
    {
        int i = 0;
        while (i < 8)
        {
            yield return new WaitForEndOfFrame();
            i++;
        }
        mono.StartCoroutine(ie);
    }
    public IEnumerator Wait()
    {
        int i = 0;
        while (i < 10)
        {
            yield return new WaitForEndOfFrame();
            i++;
        }
    }
    public void CloseBtn()
    {
        if (canDo)
        {
            if (GSDKUnityLib.GSDK.Instance.hasPlatformExitGame())
            {
                GSDKUnityLib.GSDK.Instance.platformExitGame((exit) =>
                {
                    if (exit)
                    {
                        GSDKUnityLib.GSDK.Instance.OnAppExiting();
                    }
                });
            }
            else
            {
                // Guide control is off while the quit dialog is open, and both confirm and cancel
                // turn it back on.
                UIControlG.IsOnGuideControl = false;
                NoticePanel.GetInstance().Refresh("是否退出游戏？", true, () =>
                {
                    UIControlG.IsOnGuideControl = true;
                    GameManager.GetInstance().QuitGame();
                }, true, false, () =>
                {
                    UIControlG.IsOnGuideControl = true;
                });
            }

        }
    }
    //指示箭头的某些组件 在下一步时不会正常销毁
    public List<GuideCom> noDisposeComs = new List<GuideCom>();

    public void disposeBeforGuideCom() {

        for (int i = noDisposeComs.Count - 1; i >= 0; i--) {
            GuideCom com = noDisposeComs[i];
            noDisposeComs.RemoveAt(i);
            com.Dispose();
        }
    }

    public void ContinueBtn(){
        if (canDo){
            // Pages with overDispose false stay alive in noDisposeComs until disposeBeforGuideCom
            // runs.
            if (current.overDispose) {
                current.Dispose();
            }
            else {
                noDisposeComs.Add(current);
            }
            UIControlG.NowShowGuideControlUITV = null;
            if (gcom.GetChild("mask") != null) {
                gcom.GetChild("mask").visible = false;
            }
            // The base UpdateGuide only saves, and does nothing when save is false; moving to the
            // next page is left to overrides.
            pageindex++;

            UpdateGuide(false);
        }
    }
    /// <summary>
    /// 执行下一个组件引导
    /// </summary>
    /// <param name="cd">Can do.</param>
    public void ShowNext(bool cd)
    {
        // canDo is set even when the queue is empty and nothing is shown.
        canDo = cd;
        if (guideQue.Count == 0) {
            Debug.LogError("组件没了，引导还在继续？");
            return;
        }
        // The dequeue order does not look at pageindex; ShowPage relies on the two advancing
        // together.
        current = guideQue.Dequeue();
        current.Show(true);
    }
    public virtual void UpdateGuide(bool save){
        if (save){
            GameManager.savedata.SetGuideStep(guideIndex, pageindex);
        }
    }

    //Lib包里引导的组件名，每一页一个子组件
    protected string comName;

    //显示引导的组件，读这个引导的文字(Guide表里 guideIndex*100 起的一组)
    public override void Show(bool b)
    {
        if (b)
        {
            GComponent c = UIPackage.CreateObject("Lib", comName).asCom;
            Init(c);
            c.MakeFullScreen();
            GRoot.inst.AddChild(c);
            // Text rows start at guideIndex*100, so guideIndex 3 reads the group from 300.
            guideTextList = GameManager.localdata.GetGuideText(guideIndex * 100);
        }
        else
        {
            Dispose();
        }
    }

    //显示下一页，打出这一页的引导文字
    protected void ShowPage()
    {
        // A null transform means the panel is not built, so it is created first.
        if (transform == null)
        {
            Show(true);
        }
        UIControlG.IsOnGuideControl = true;
        ShowNext(true);
        // A missing text row gives null, and AddTypingEffect then falls back to its defaults.
        GuideTextInfo info = pageindex < guideTextList.Count ? guideTextList[pageindex] : null;
        current.AddTypingEffect(info);
        if (info != null)
        {
            Debug.Log("引导：" + info.guideText);
        }
    }

    private void FixedUpdate()
    {
    }
}
