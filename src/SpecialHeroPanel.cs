/*
 * Card screen for the three special heroes with ids 1 to 3. Init builds a SpecialHeroUI for each
 * hero{i} child and registers its button, then hands all the buttons to the remote control
 * together with the back button. The step-up panel and the upgrade animation call back into this
 * singleton: RefreshAll redraws every card, and SetBackBtn hides the back button while an
 * animation plays.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 大能命星界面：3张卡片，解锁、升级、升阶
/// </summary>
public class SpecialHeroPanel : GPanel
{
    private static SpecialHeroPanel instance;
    public static SpecialHeroPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new SpecialHeroPanel();
        }
        return instance;
    }

    public const int HeroCount = 3;
    public List<SpecialHeroUI> uilist = new List<SpecialHeroUI>();
    //打开升阶界面的那张卡片(大能命星ID)，回来时焦点回到它上面
    public int backIndex;
    private GObject backBtn;

    public override void Show(bool show)
    {
        if (show)
        {
            Open("main", "SpecialHeroPanel");
        }
        else
        {
            Dispose();
        }
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        // Cleared because the singleton keeps the list across openings; otherwise RefreshAll would
        // also touch cards from earlier openings.
        uilist.Clear();
        List<TVBtnG> btns = new List<TVBtnG>();
        for (int i = 1; i <= HeroCount; i++)
        {
            SpecialHeroUI ui = new SpecialHeroUI();
            // Card i always shows special hero id i, so children hero1 to hero3 must exist.
            ui.specialHeroId = i;
            ui.Init(gcom.GetChild("hero" + i).asCom);
            //第二个免费解锁
            if (i == 2 && GameManager.savedata.GetSpecialHeroSave(i) == null)
            {
                ui.priceText.text = "免费";
            }
            ui.Refresh();
            uilist.Add(ui);
            btns.Add(ui.tvBtnG);
        }
        backBtn = gcom.GetChild("backBtn");
        backBtn.onClick.Add(() => Show(false));
        SetControl(btns, HeroCount, backBtn);
    }

    /// <summary>
    /// 动画播放时藏起返回按钮(返回键也不响应)
    /// </summary>
    public void SetBackBtn(bool show)
    {
        backBtn.visible = show;
    }

    /// <summary>
    /// 刷新所有卡片，all为false时不刷新战力攻击的数字(升级动画自己数上去)
    /// </summary>
    public void RefreshAll(bool all)
    {
        for (int i = 0; i < uilist.Count; i++)
        {
            uilist[i].Refresh(all);
        }
    }
}
