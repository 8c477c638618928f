/*
 * Drives one hero's skill button in battle. Init binds the click handler, the hp and sp bars and a
 * particle effect shown in the "fx" graph, and SetHero then picks the hero. Each Update call
 * refreshes the bars and the c1 and c2 controller states. The first time SP is full during the
 * guide, it also pauses time and starts the guide effect, which OnClick removes once the skill
 * fires.
 */
using FairyGUI;
using System;
using UnityEngine;

public class SkillBtn : GPanelBase
{
    /// <summary>
    /// Slot number handed to the guide so it knows which button to point at.
    /// </summary>
    private int btnIndex;
    private Hero hero;
    private GProgressBar hpProgress;
    private GProgressBar spProgress;
    private GameObject fxObj;
    public override void Init(GComponent c)
    {
        base.Init(c);
        c.onClick.Add(OnClick);
        this.hpProgress = c.GetChild("hp").asProgress;
        this.spProgress = c.GetChild("sp").asProgress;
        fxObj = GameObject.Instantiate(Resources.Load("sgry/fx/electro2")) as GameObject;
        GoWrapper goWrapper = new GoWrapper(fxObj);
        this.gcom.GetChild("fx").asGraph.SetNativeObject(goWrapper);
    }
    public void ShowGuideFX()
    {
        fxObj.AddComponent<ParticaleAnimator>();
    }

    public void Update()
    {
        if (hero)
        {
            float hppercent = hero.attribute.GetHpPercent();
            float sppercent = hero.attribute.GetSpPercent();
            this.hpProgress.value = hppercent;
            this.spProgress.value = sppercent;
            // Percentages are on a 0–100 scale, so the skill counts as ready only at full SP with
            // the hero alive.
            if (sppercent >= 100 && hppercent > 0)
            {
                SetControllerState("c1", 0);
                // The timeScale check stops the guide from firing again once time is already
                // paused.
                if (!Guide01.GetInstance().skillOver && Time.timeScale != 0)
                {
                    Guide01.GetInstance().SetSkillIndex(btnIndex);
                    ShowGuideFX();
                    Time.timeScale = 0;
                    GameManager.GetInstance().CheckGuide();
                }
            }
            else
            {
                SetControllerState("c1", 1);
            }
            // c2 shows whether the hero is alive (0) or dead (1).
            if (hppercent > 0)
            {
                SetControllerState("c2", 0);
            }
            else
            {
                SetControllerState("c2", 1);
            }
        }
    }

    public void SetHero(int id, int btnIndex)
    {
        this.btnIndex = btnIndex;
        // If no hero matches the id, hero stays null and Update and OnClick do nothing.
        this.hero = BattleManager.GetInstance().GetHeroByID(id);
        if (this.hero != null)
        {
            this.gcom.GetChild("heroName").text = "[color=#FFFFFF,#FFD500]" + this.hero.info.name + "[/color]";
            this.gcom.GetChild("icon").icon = "ui://Lib/" + hero.info.icon;
        }
    }
    public void OnClick()
    {
        // The conditions short-circuit, so UseSkill runs only after every other check passes, and
        // its result decides whether the guide effect is removed.
        if (Guide01.GetInstance().skillOver && BattleManager.GetInstance().battleprogress == BattleProgress.FIGHTING && hero != null && hero.attribute.GetSpPercent() >= 100 && hero.attribute.GetHpPercent() > 0 && hero.UseSkill())
        {
            if (fxObj.GetComponent<ParticaleAnimator>() != null)
            {
                UnityEngine.Object.Destroy(fxObj.GetComponent<ParticaleAnimator>());
            }
        }
    }
}
