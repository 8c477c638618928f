/*
 * Runs one flippable box in a lucky-draw screen. Init builds a reward item, a Card that flips the
 * face and a bomb animation shown in the face's "lei" graph, and forwards focus and click events
 * to the onchoose and onclick delegates. Refresh sets isOpen and isBad from a status code and
 * fills the face. SetTurn then flips the card and reads those flags, so it should follow Refresh.
 * LeiAni plays the bomb, then an explosion, then returns control to LuckDrawPanel.
 */
using System.Collections;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using Assets.Script.GSDK.Manager;

public class LuckBox : GPanelBase
{
    public int tvIndex;
    public TVBtnG tvbtn;
    public System.Action onchoose;
    public System.Action onclick;
    public bool isOpen;
    public bool isBad;
    public Reward reward;

    private GObject icon;
    private GObject rewarditem;
    private RewardItem item;
    private GObject faceobj;
    private GObject paiobj;
    private GObject fx;
    private Card card;
    private GameObject bomb;

    private MonoComponent mono;

    public override void Init(GComponent c)
    {
        base.Init(c);
        // Focus goes through onChoose, so onchoose can be set after Init and still be called.
        tvbtn = UIManager.GetInstance().AddTvBtnG(c);
        tvbtn.tvonchoose = onChoose;

        gcom.onClick.Add(onClick);

        faceobj = c.GetChild("face");
        paiobj = c.GetChild("pai");

        icon = paiobj.asCom.GetChild("icon");
        rewarditem = faceobj.asCom.GetChild("reward");
        fx = faceobj.asCom.GetChild("fx");
        item = new RewardItem();
        item.Init(rewarditem.asCom);

        card = new Card();
        card.Init(c);
        card.SetPerspective();

        bomb = Object.Instantiate(Resources.Load<GameObject>("sgry/ui/bomb"));
        bomb.transform.localScale = new Vector3(80, 80, 80);
        // GoWrapper lets the instantiated GameObject draw inside the FairyGUI graph.
        GoWrapper go1 = new GoWrapper(bomb);
        faceobj.asCom.GetChild("lei").asGraph.SetNativeObject(go1);

        // Coroutines need a MonoBehaviour, so this added MonoComponent hosts LeiAniAction.
        mono = this.gameObject.AddComponent<MonoComponent>();
    }


    public void clear()
    {
        // isOpen is left as it was.
        isBad = false;
        reward = null;
    }
    public void Turn()
    {
        card.Turn();
    }
    public void LeiAni()
    {
        // Key control stays off until LeiAniAction turns it back on after both waits.
        UIControlG.CanResponseKeyControlUITV = false;
        bomb.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "animation", false);

        mono.StartCoroutine(LeiAniAction());
    }
    IEnumerator LeiAniAction()
    {
        // 25 fixed updates is about 0.5 s at Unity's default 0.02 s step.
        for (int i = 0; i < 25; i++)
            yield return new WaitForFixedUpdate();

        // From here on, bomb refers to the explosion object, not the skeleton.
        bomb = Object.Instantiate(Resources.Load<GameObject>("sgry/fx/ui/2D_AirExplode_01"));
        bomb.transform.localScale = new Vector3(145, 145, 145);
        bomb.transform.position = Vector3.zero;

        GoWrapper go1 = new GoWrapper(bomb);
        fx.asGraph.SetNativeObject(go1);
        fx.visible = true;
        for (int i = 0; i < 25; i++)
            yield return new WaitForFixedUpdate();

        UIControlG.CanResponseKeyControlUITV = true;
        UIControlG.GetInstance().changeUIInPanel(LuckDrawPanel.GetInstance().btncontrol.gameObject);
        LuckDrawPanel.GetInstance().bg.visible = true;
        LuckDrawPanel.GetInstance().TipsText.text = "下次再来挑战吧！";
        LuckDrawPanel.GetInstance().showall();
    }

    public void SetTurn(int _stat, System.Action<bool> act = null, bool get = true, bool ani = true)
    {
        // The animated DoOpen runs when a callback is given or ani is true. Only act == null with
        // ani == false snaps at once, e.g. SetTurn(1, null, true, false) calls SetOpen(true).
        if (act != null || ani)
        {
            if (_stat == -1)
                card.DoOpen(false, act);
            else
                card.DoOpen(true, act);
        }
        else
        {
            if (_stat == -1)
                card.SetOpen(false);
            else
                card.SetOpen(true);
        }

        // This test uses the flags from the last Refresh, not _stat.
        if (get && isOpen && !isBad)
        {
            rewarditem.asCom.GetController("c4").selectedIndex = 1;
        }
    }

    public void Refresh(int _stat, Reward _reward)
    { 
        reward = _reward;
        // -1 means closed, 0 means bad, and any other value, e.g. 3, shows the reward. That branch
        // calls reward.GetName, so reward must be non-null there.
        if (_stat == -1)
        {
            isOpen = false;
            isBad = false;
        }
        else if (_stat == 0)
        {
            isOpen = true;
            isBad = true;
            rewarditem.visible = false;
            faceobj.asCom.GetController("c1").selectedIndex = 1;
        }
        else
        {
            isOpen = true;
            isBad = false;
            rewarditem.visible = true;
            faceobj.asCom.GetController("c1").selectedIndex = 0;
            item.Refresh(reward, 2);
            faceobj.asCom.GetChild("title").text = reward.GetName();
            faceobj.asCom.GetController("quality").selectedIndex = (int)reward.GetQuality();
        }
    }

    void onChoose()
    {
        // A delegate that was never assigned is skipped.
        if (onchoose != null)
            onchoose();
    }

    void onClick()
    {
        if (onclick != null)
            onclick();
    }
}
