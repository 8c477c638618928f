/*
 * Runs a full-screen tutorial overlay. Init wires the continue and close buttons to the caller's
 * ContinueAct and CloseAct, registers them for TV-style navigation and hides the panel. DigHole
 * darkens the screen with a mask that has a hole over a target, and AddTypingEffect shows a
 * speaker's Spine model while typing guide text. Both clear canDo until their animation or typing
 * finishes, and Continue does nothing while canDo is false. Show(true) publishes this panel's
 * navigation controller globally, and Show(false) unregisters it and disposes the panel.
 */
using FairyGUI;
using Spine.Unity;
using UnityEngine;
using System;
using System.Collections.Generic;
public class GuideCom : GPanelBase
{
    /// <summary>
    /// 下一步
    /// </summary>
    public Action ContinueAct;
    /// <summary>
    /// 返回，关闭
    /// </summary>
    public Action CloseAct;
    /// <summary>
    /// Created only when the component has a "title" child, otherwise it stays null.
    /// </summary>
    private Typer typer;
    public ControlUITVG control;
    private GObject drag;
    /// <summary>
    /// Gates Continue; false while a hole transition or typing is running.
    /// </summary>
    public bool canDo = true;
    /// <summary>
    /// 引导结束后是否删除夹层
    /// </summary>
    public bool overDispose = true;

    public override void Init(GComponent c)
    {
        base.Init(c);
        control = c.displayObject.gameObject.AddComponent<ControlUITVG>();
        var continueBtn = c.GetChild("ContinueBtn");
        continueBtn.onClick.Add(Continue);
        drag = gcom.GetChild("drag");
        if (gcom.GetChild("title") != null) {
            typer = transform.gameObject.AddComponent<Typer>();
            typer.SetComponent(gcom.GetChild("title").asTextField, continueBtn.asCom, true);
        }
        var closeBtn = c.GetChild("CloseBtn");
        control.backBtn = UIManager.GetInstance().AddTvBtnG(closeBtn);
        closeBtn.onClick.Add(() => {
            CloseAct();
        });
        var btnlist = new List<TVBtnG>();
        btnlist.Add(UIManager.GetInstance().AddTvBtnG(continueBtn));
        // Stays hidden until Show(true) is called.
        c.visible = false;
        // The navigation table holds only the continue button; the close button is registered
        // separately as backBtn.
        control.refreshButtonsTable(btnlist, btnlist.Count, btnlist.Count, 0, 0, 0);
        gcom.MakeFullScreen();
    }
    private void Continue(){
        if (canDo){
            ContinueAct();
        }
    }
    public void SetHandPos(GObject targetbtn)
    {
        // Takes the top-centre of the target in the target's own space, so a 200-wide button gives
        // (100, 0), and converts that point into drag's coordinates for the hand.
        Vector2 pos = targetbtn.TransformPoint(new Vector2(targetbtn.width / 2f, 0), drag);
        drag.asCom.GetChild("hand").position = pos;
    }
    /// <summary>
    /// mod picks drag's c1 page, and size picks transition "t" + size, with -1 skipping the
    /// animation; a width or height of 0 keeps the mask's own hole size.
    /// </summary>
    public void DigHole(Vector2 pos, Action overact, float _width = 0, float _height = 0, int size = 3, int mod = 1, string buttonText = "", bool square = false)
    {
        drag.asCom.GetController("c1").selectedIndex = mod;
        drag.asCom.GetChild("title").text = buttonText;
        canDo = false;
        GComponent mask = UIPackage.CreateObject("Lib", "mask").asCom;
        GObject hole = mask.GetChild("graph");
        mask.fairyBatching = true;
        mask.MakeFullScreen();
        gcom.AddChild(mask);
        // Puts the mask just below drag so the hand and its label stay above the dimmed layer.
        gcom.SetChildIndexBefore(mask, gcom.GetChildIndex(drag));
        mask.name = "mask";
        if (_width > 0) {
            hole.width = _width;
            hole.asGraph.shape.width = _width;
        }
        if (_height > 0) {
            hole.height = _height;
            hole.asGraph.shape.height = _height;
        }
        // Unless square is set, the hole is redrawn as an ellipse.
        if (!square) {
            hole.asGraph.shape.DrawEllipse(Color.white);
        }
        mask.visible = true;
        hole.position = pos;
        hole.visible = true;
        drag.position = pos;
        // Moving and resizing the continue button over the hole makes a click inside the hole
        // trigger Continue.
        gcom.GetChild("ContinueBtn").position = pos;
        if (_width > 0) {
            gcom.GetChild("ContinueBtn").width = _width;
        }
        if (_height > 0) {
            gcom.GetChild("ContinueBtn").height = _height;
        }
        // For example, size 3 plays "t3", and drag appears, canDo returns and overact runs only
        // when it completes.
        if (size != -1) {
            mask.GetTransition("t" + size).Play(() => {
                drag.visible = true;
                canDo = true;
                if (overact != null) {
                    overact();
                }
            });
        }
        else {
            canDo = true;
            drag.visible = true;
        }
    }
    public void AddTypingEffect(GuideTextInfo info, Action action = null)
    {
        // These defaults apply only when info is null.
        int heroid = 402;
        int rolePos = 1;
        string text = "表没填";
        if (info != null) {
            rolePos = info.pos;
            heroid = info.heroID;
            text = info.guideText;
        }
        SetControllerState("c1", rolePos);
        gcom.GetChild("name").text = GameManager.localdata.GetHeroInfo(heroid).name;

        GameObject heroObj = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<GameObject>("sgry/hero0" + heroid));
        SkeletonAnimation sa = heroObj.transform.FindChild("skeleton").GetComponent<SkeletonAnimation>();
        sa.state.SetAnimation(0, "idle", true);
        sa.dontusetimescale = true;  
        GoWrapper gw = new GoWrapper(sa.gameObject);
        // A rolePos of 1 puts the model in role2, mirrored by the negative x scale; any other
        // value uses role1 unmirrored.
        if (rolePos == 1) {
            sa.transform.localScale = new Vector3(-100,100,100);
            gcom.GetChild("role2").asGraph.SetNativeObject(gw);           
        }
        else
        {
            gcom.GetChild("role1").asGraph.SetNativeObject( gw);
            sa.transform.localScale = new Vector3(100,100,100);
        }
        UnityEngine.Object.Destroy(heroObj);
        canDo = false;
        // Without a typer no text is typed, canDo is restored at once and action is never called.
        if (typer == null) {
            Debug.Log("没有typer");
            canDo = true;
            return;
        }
        typer.StartType(text, () => {
            canDo = true;
            if (action != null) {
                action();
            }
        });
    }
    public override void Show(bool b)
    {
        base.Show(b);
        if (b) {
            gcom.visible = true;
            UIControlG.NowShowGuideControlUITV = transform.gameObject.GetComponent<ControlUITVG>();
        } else {
            // The global is cleared only if it still points at this panel's controller, so a guide
            // shown since then stays registered; hiding also disposes the panel.
            if (UIControlG.NowShowGuideControlUITV == transform.gameObject.GetComponent<ControlUITVG>()) {
                UIControlG.NowShowGuideControlUITV = null;
            }
            Dispose();
        }
    }
}
