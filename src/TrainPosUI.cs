/*
 * Drives one training slot, keyed by posid. Refresh loads the slot's TrainSave and picks the c1
 * page: 0 with no save (showing the unlock price), 1 empty, 2 training, 3 finished. For a slot in
 * training it also caches the hero and a finish time, computed as the save's start time plus a
 * duration that depends on the hero's level. FixedUpdate is hooked up in Init through a
 * MonoComponent and uses that cached finish time each physics step to tick the countdown and the
 * red point, so Refresh must run first for the times to be right. OnClick branches on the same
 * state: an unlock prompt, hero selection that starts training, or the detail panel.
 */
using UnityEngine;
using FairyGUI;
using System;
using Spine;
using Spine.Unity;

public class TrainPosUI : GPanelBase
{
    /// <summary>
    /// Slot number used to look up, create and delete this slot's TrainSave.
    /// </summary>
    public int posid;
    public TrainSave trainsave;
    /// <summary>
    /// Finish moment set by Refresh; FixedUpdate compares it with the local clock.
    /// </summary>
    private DateTime targettraintime;
    private HeroSave herosave;
    private float trainneedtime;

    private GTextField timeText;

    public TVBtnG tvbtn;
    public override void Init(GComponent c)
    {
        base.Init(c);
        // Clicks on child n14 go to OnClick; the same object is also passed to
        // UIManager.AddTvBtnG, and the result is kept in tvbtn.
        var trainBtn = c.GetChild("n14");
        trainBtn.onClick.Add(OnClick);
        tvbtn = UIManager.GetInstance().AddTvBtnG(trainBtn);
        timeText = c.GetChild("time").asTextField;
        // The attached component calls FixedUpdate on the physics tick for this display object.
        var mono = c.displayObject.gameObject.AddComponent<MonoComponent>();
        mono.OnFixedUpdate = FixedUpdate;
    }
    private void FixedUpdate()
    {
        if (trainsave != null)
        {
            if (trainsave.heroid > 0)
            {
                var ts = targettraintime - System.DateTime.Now;
                if (ts.TotalSeconds <= 0)
                {
                    // The states are changed only when they differ, so the finished text is
                    // written once rather than on every tick.
                    if (GetControllerIndex("redpoint") == 0)
                    {
                        SetControllerState("redpoint", 1);
                    }
                    if (GetControllerIndex("c1") != 3)
                    {
                        SetControllerState("c1", 3);
                        timeText.text = "训练结束";
                    }
                }
                else
                {
                    SetControllerState("c1", 2);
                    SetControllerState("redpoint", 0);
                    // Hours come from TotalHours, so durations over a day keep counting; minutes
                    // and seconds are padded to two digits, e.g. 26h 5m 9s shows 26:05:09.
                    timeText.text = ((int)ts.TotalHours<10?"0"+(int)ts.TotalHours:string.Empty+ (int)ts.TotalHours) + ":" +
                        (ts.Minutes < 10 ? "0" + ts.Minutes : string.Empty + ts.Minutes) + ":" +
                        (ts.Seconds < 10 ? "0" + ts.Seconds : string.Empty + ts.Seconds);
                }
            }
            else
            {
                // An empty slot shows a red point only if some hero can train and guide entry 0
                // has reached at least 4.
                if (GameManager.savedata.GetCanTrainHeroNum(false)>0
                    && GameManager.savedata.account.guide[0] >= 4)
                {
                    SetControllerState("redpoint", 1);
                }
                else
                {
                    SetControllerState("redpoint", 0);
                }
            }
        }
    }

    public void Refresh()
    {
        trainsave = GameManager.savedata.GetTrainSave(posid);
        if (trainsave != null)
        {
            if (trainsave.heroid > 0)
            {
                herosave = GameManager.savedata.GetHeroSave(trainsave.heroid);
                trainneedtime = GameManager.localdata.GetHeroUpdateTime(herosave.lv, trainsave.targetlv);
                // traintime is stored as a string and read with DateTime.Parse; the duration is in
                // minutes and runs from the hero's current level to the target level.
                targettraintime = DateTime.Parse(trainsave.traintime).AddMinutes(trainneedtime);
                SetControllerState("c1", 3);
                gcom.icon = "ui://Lib/" + herosave.GetInfo().icon;
                var ts = targettraintime - System.DateTime.Now;
                if (ts.TotalSeconds <= 0)
                {
                    SetControllerState("c1", 3);
                    timeText.text = "训练结束";
                }
                else
                {
                    SetControllerState("c1", 2);
                }
                gcom.GetChild("heroName").text = herosave.GetInfo().name;
            }
            else
            {
                SetControllerState("c1", 1);
                if (GameManager.savedata.GetCanTrainHeroNum(false) > 0
                    && GameManager.savedata.account.guide[0] >= 4)
                {
                    SetControllerState("redpoint", 1);
                }
                else
                {
                    SetControllerState("redpoint", 0);
                }
            }
        }
        else
        {
            SetControllerState("c1", 0);
            // A slot with no save shows the current price from TrainPanel.UnlockPrice.
            gcom.GetChild("diamond").text = TrainPanel.GetInstance().UnlockPrice() + "";
        }
    }

    public void OnClick()
    {
        if (trainsave != null)
        {
            // Both menus are hidden before the chooser or the detail panel opens.
            MainMenu.GetInstance().gcom.visible = false;
            TrainPanel.GetInstance().gcom.visible = false;
            if (trainsave.heroid == 0)
            {
                ChooseHeroPanel.GetInstance().RefreshByTrain(delegate (int heroid)
                {
                    herosave = GameManager.savedata.GetHeroSave(heroid);
                    int targetlv = herosave.lv;
                    int addlv = 5;
                    // The level gain is picked at random. Below level 20 it is 4 or 5, from 20 to
                    // 39 it is 3 to 6, and above that it is 4 or 5, because the int Range excludes
                    // its upper bound.
                    if (herosave.lv < 20)
                    {
                        addlv = UnityEngine.Random.Range(4, 6);
                    }
                    else if (herosave.lv < 40)
                    {
                        addlv = UnityEngine.Random.Range(3, 7);
                    }
                    else
                    {
                        addlv = UnityEngine.Random.Range(4, 6);
                    }
                    // The target is capped at HeroMaxLevel. With a max of 50, level 47 and a gain
                    // of 5, the gap of 3 is not above 5, so the target becomes 50. At level 30
                    // with a gain of 4, the target is 34.
                    if (GameManager.GetInstance().HeroMaxLevel - herosave.lv > addlv)
                    {
                        targetlv = herosave.lv + addlv;
                    }
                    else
                    {
                        targetlv = GameManager.GetInstance().HeroMaxLevel;
                    }
                    // Saving first lets the next Refresh read back the new hero and start time and
                    // replace trainsave, so the detail panel gets the updated save.
                    GameManager.savedata.SetTrainHero(posid, herosave.id, targetlv);
                    Refresh();
                    TrainPanel.GetInstance().RefreshRedPoint();
                    TrainDetailPanel.GetInstance().Refresh(trainsave);
                    AudioManager.GetInstance().PlaySound("ui/z_jz_chuzheng");
                }, trainsave.id);
            }
            else
            {
                TrainDetailPanel.GetInstance().Refresh(trainsave);
            }
        }
        else
        {
            // With no save the slot is locked; confirming the notice calls Unlock.
            NoticePanel.GetInstance().Refresh("是否使用 "+ TrainPanel.GetInstance().UnlockPrice() + "<img src = 'ui://Lib/UI_zjm_ybb' width='40' height='40'/>解锁?", true, Unlock);
        }
    }
    public void Unlock()
    {
        // Slot 1 unlocks without the money check; other slots need IsMoneyEnough to pass for money
        // type 2 at the current price.
        if (posid==1||GameManager.GetInstance().IsMoneyEnough(2,TrainPanel.GetInstance().UnlockPrice(), true))
        {
            GameManager.savedata.AddTrainSave(posid);
            AudioManager.GetInstance().PlaySound("play_magic_cast4");
            NoticePanel.GetInstance().Refresh("解锁成功！", false);
            Refresh();
        }
    }
    public void Lock()
    {
        // Any running training is ended with SetTrainOver before the slot's save is deleted;
        // Refresh then shows page 0.
        if (trainsave!=null)
        {
            GameManager.savedata.SetTrainOver(trainsave.id);
        }
        GameManager.savedata.DeleteTrainSave(posid);
        Refresh();
    }
}
