/*
 * Drives one special hero's upgrade slot: level, price, power and attack text, and a Spine model,
 * plus a button that unlocks the hero, levels it up or opens the step-up panel. Refresh reads the
 * save and picks controller c1 (0 locked, 1 upgradable, 2 step-up due, 3 level 30). With all=true
 * it also stores oldLv and oldStep as the baseline for the next gain animation. OnClick changes
 * the save and calls ShowFx, which runs the UpAni coroutine on the added MonoComponent. UpAni
 * counts up the gains, scrambles the digits, then calls Refresh(true,false) to write the final
 * values and re-enable the back button.
 */
using System.Collections;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using FairyGUI.Utils;
using System;
using LitJson;
using Spine.Unity;
using Spine;

public class SpecialHeroUI : GPanelBase
{
    /// <summary>
    /// Starts at 0, so the first Refresh always builds a model, because heroId is 1001 to 1003.
    /// </summary>
    private int heroGraphIdOld;
    public int specialHeroId;
    public SpecialHeroSave specialherosave;
    public SpecialHeroInfo specialheroInfo;
    /// <summary>
    /// Baseline level and step cached by Refresh(all=true). UpAni subtracts their stats from the
    /// current save's stats to get the shown gains.
    /// </summary>
    private int oldLv;
    private int oldStep;
    MonoComponent mono;
    /// <summary>
    /// The running UpAni coroutine, or null when none is running.
    /// </summary>
    Coroutine ani;
    public TVBtnG tvBtnG;

    public GObject levelText;
    public GObject priceText;
    public GObject attackText;
    public GObject attackNum;
    public GObject powerText;

    /// <summary>
    /// Index 0 is power and index 1 is attack in both lists, matching the two-element arrays in
    /// UpAni.
    /// </summary>
    List<GObject> addTextField = new List<GObject>();
    List<GObject> text = new List<GObject>();
    public override void Init(GComponent c)
    {
        base.Init(c);
        tvBtnG = UIManager.GetInstance().AddTvBtnG(gcom.GetChild("buttonBg"));
        gcom.GetChild("buttonBg").onClick.Add(OnClick);
        levelText = gcom.GetChild("levelText");
        priceText = gcom.GetChild("priceText");
        attackText = gcom.GetChild("attackText");
        attackNum = gcom.GetChild("attackNum");
        powerText = gcom.GetChild("fightpower");

        text.Clear();
        text.Add(powerText);
        text.Add(attackText);
        addTextField.Clear();
        addTextField.Add(gcom.GetChild("add1").asTextField);
        addTextField.Add(gcom.GetChild("add2").asTextField);
        gcom.GetChild("lvup").asMovieClip.onPlayEnd.Add(() =>
        {
            gcom.GetChild("lvup").visible = false;
            gcom.GetChild("lvup").asMovieClip.playing = false;
        });
        // Plays the clip once from its first to its last frame. The onPlayEnd handler above then
        // hides it.
        gcom.GetChild("lvup").asMovieClip.SetPlaySettings(0, -1, 1, -1);
        gcom.GetChild("lvup").asMovieClip.playing = false;

        // Prices, names and materials all come from the first entry of specialherolist.
        specialheroInfo = GameManager.localdata.specialherolist[0];
        heroGraphIdOld = 0;
        // Coroutines for UpAni are started and stopped on this added component.
        mono = transform.gameObject.AddComponent<MonoComponent>();
    }

    void ShowFx(bool step)
    {
        SpecialHeroPanel.GetInstance().SetBackBtn(false);

        // If an animation is still running, it is cut short. Refresh(true, step) shows the current
        // values and re-caches the baseline. The restart passes stepDown=step, so a step-up
        // measures its gain from step-1.
        if (ani != null)
        {
            mono.StopCoroutine(ani);
            gcom.GetTransition("t0").Stop();
            Refresh(true, step);
            gcom.GetChild("lvup").visible = false;
            gcom.GetChild("lvup").asMovieClip.playing = false;
            ani = mono.StartCoroutine(UpAni(step, step));
        }
        else
        {
            ani = mono.StartCoroutine(UpAni(step, false));
        }
    }

    public IEnumerator UpAni(bool step,bool stepDown)
    {
        GameObject fxObj = null;
        if (step)
        {
            gcom.GetTransition("t2").Play();
            fxObj = Instantiate(Resources.Load("sgry/fx/ui/BeamUpCloudYellow")) as GameObject;
        }
        else
        {
            gcom.GetTransition("t1").Play();
            gcom.GetChild("lvup").visible = true;
            gcom.GetChild("lvup").asMovieClip.SetPlaySettings(0, -1, 1, -1);
            gcom.GetChild("lvup").asMovieClip.playing = true;
            fxObj = Instantiate(Resources.Load("sgry/fx/ui/YellowLightJump")) as GameObject;
        }
        GoWrapper go = new GoWrapper(fxObj);
        // Any effect already in the fx graph is disposed before the new wrapper replaces it.
        if (gcom.GetChild("fx").displayObject != null)
        {
            gcom.GetChild("fx").displayObject.Dispose();
        }
        gcom.GetChild("fx").asGraph.SetNativeObject(go);

        gcom.GetChild("fx").visible = true;

        // This 30-frame wait also means that when OnClick calls ShowFx before
        // UpToLvSpecialHeroSave, the level-up is saved before the gains are read below.
        for (int j = 0; j < 30; j++)
        {
            yield return new WaitForFixedUpdate();
        }

        gcom.GetTransition("t0").Play();

        float[] addValue = new float[2] { 0, 0 };
        // Each of the 10 steps adds a tenth of the gain, plus 0.01 so the float sum does not land
        // just under the integer. For example, power going from 1200 to 1350 gives 15.01 per step,
        // and 150.1 after ten steps shows "+150".
        float[] addNum = new float[2]
            {
                0.01f+ (GameManager.GetInstance().GetSpecialPower(specialherosave.lv, specialherosave.step) - GameManager.GetInstance().GetSpecialPower(oldLv, oldStep+(stepDown?-1:0)))/10f,
                0.01f+(GameManager.GetInstance().GetSpecialHeroAtt(specialherosave.lv, specialherosave.step,false) - GameManager.GetInstance().GetSpecialHeroAtt(oldLv, oldStep + (stepDown ? -1 : 0), false))/10f,
            };

        for (int i = 0; i < 10; i++)
        {
            for (int y = 0; y < addValue.Length; y++)
            {
                addValue[y] += addNum[y];
                addTextField[y].text = "+" + (int)addValue[y];
            }

            for (int j = 0; j < 4; j++)
            {
                yield return new WaitForFixedUpdate();
            }
        }

        // weishu is the number of digits below the leading one. tempNum keeps only the leading
        // digit. For 1350, weishu is 3 and tempNum is 1000.
        int[] weishu = new int[2] { (int)Mathf.Log10(GameManager.GetInstance().GetSpecialPower(specialherosave.lv, specialherosave.step)),
              (int)Mathf.Log10(GameManager.GetInstance().GetSpecialHeroAtt(specialherosave.lv, specialherosave.step,false))};
        int[] tempNum = new int[2] { (int)((int)(GameManager.GetInstance().GetSpecialPower(specialherosave.lv, specialherosave.step)/ Mathf.Pow(10, weishu[0]))* Mathf.Pow(10,weishu[0])),
              (int)((int)(GameManager.GetInstance().GetSpecialHeroAtt(specialherosave.lv, specialherosave.step, false)/ Mathf.Pow(10, weishu[1]))* Mathf.Pow(10, weishu[1])) };
        bool flag = true;
        for (int i = 0; i < 6; i++)
        {
            for (int y = 0; y < weishu.Length; y++)
            {
                int num = 0;
                // Fills every lower place with a random digit from 1 to 9.
                for (int z = 0; z < weishu[y]; z ++)
                {
                    num += (int)(UnityEngine.Random.Range(1, 10) * Mathf.Pow(10, z));
                }
                
                // On alternating rounds the leading digit is shifted by one: 1000 becomes 2000,
                // but a leading 9 is lowered instead, so the digit count never grows.
                if (flag)
                {
                    if (tempNum[y] / Mathf.Pow(10, weishu[y]) == 9)
                    {
                        num = num + tempNum[y] - (int)Mathf.Pow(10, weishu[y]);
                    }
                    else
                    {
                        num = num + tempNum[y] + (int)Mathf.Pow(10, weishu[y]);
                    }
                }
                else
                {
                    num += tempNum[y];
                }

                text[y].text = "" + num;
            }
            flag = !flag;
            for (int j = 0; j < 5; j++)
            {
                yield return new WaitForFixedUpdate();
            }
        }
        // Shows the true final values and re-caches the baseline for the next upgrade.
        Refresh(true,false);

        SpecialHeroPanel.GetInstance().SetBackBtn(true);

        ani = null;
    }

    public void Refresh(bool all = true,bool stepDown = false)
    {
        int heroId = 1001;
        specialherosave = GameManager.savedata.GetSpecialHeroSave(specialHeroId);
        if (specialherosave == null)
        {
            gcom.text = "[color=#FFFFFF,#FFD500]"+ GameManager.localdata.specialherolist[0].name[0]+ "[/color]";
            SetControllerState("c1", 0);
            // A price already reading "免费" (free) is kept, not overwritten with the unlock price.
            if (priceText.text != "免费")
            {
                priceText.text = specialheroInfo.unlockPrice + "";
            }
            attackText.text = ""+ GameManager.localdata.specialherolist[0].att;
        }
        else
        {
            // Step 1 and any other value keep model 1001. Step 2 and step 3 switch to 1002 and
            // 1003. The name index is step-1.
            if (specialherosave.step == 2)
            {
                heroId = 1002;
            }
            else if (specialherosave.step == 3)
            {
                heroId = 1003;
            }
            gcom.text = "[color=#FFFFFF,#FFD500]"+ GameManager.localdata.specialherolist[0].name[specialherosave.step-1]+ "[/color]";

            if (specialherosave.lv == 30)
            {
                SetControllerState("c1", 3);
            }
            else if (specialherosave.lv % 10 == 0&& specialherosave.lv / 10+1 > specialherosave.step)
            {
                SetControllerState("c1", 2);
            }
            else
            {
                SetControllerState("c1", 1);
            }
            // The price for the next level sits at index lv-1 and turns red when it exceeds the
            // coins held.
            if (specialheroInfo.lvUpPrice[specialherosave.lv - 1] > GameManager.savedata.account.coin)
            {
                priceText.text = "[color=#FF0000]" + specialheroInfo.lvUpPrice[specialherosave.lv - 1] + "[/color]";
            }
            else
            {
                priceText.text = specialheroInfo.lvUpPrice[specialherosave.lv - 1]+"";
            }
            levelText.text = "等级："+specialherosave.lv;
            RefreshRedPoint();
            if (all)
            {
                oldLv = specialherosave.lv;
                oldStep = specialherosave.step;
                // stepDown shows the stats for one step lower, which keeps the numbers at their
                // pre-step value until UpAni counts up.
                powerText.text = "" + GameManager.GetInstance().GetSpecialPower(specialherosave.lv, specialherosave.step + (stepDown ? -1 : 0));
                attackText.text = "" + GameManager.GetInstance().GetSpecialHeroAtt(specialherosave.lv, specialherosave.step + (stepDown ? -1 : 0),false);
            }
        }

        if (heroGraphIdOld != heroId)
        {
            heroGraphIdOld = heroId;
            // The prefab path is "sgry/hero0" plus the id, e.g. "sgry/hero01001".
            var hero = GameObject.Instantiate( Resources.Load<GameObject>("sgry/hero0"+ heroId));
            SkeletonAnimation skeletonAnimation = hero.transform.GetComponentInChildren<SkeletonAnimation>();
            skeletonAnimation.transform.localScale = new Vector3(120, 120, 120);
            GoWrapper heroWrapper = new GoWrapper(skeletonAnimation.gameObject);

            if (gcom.GetChild("graph").displayObject != null)
            {
                gcom.GetChild("graph").displayObject.Dispose();
            }
            gcom.GetChild("graph").asGraph.SetNativeObject(heroWrapper);
            // Only the instantiated root is destroyed, after its SkeletonAnimation child has been
            // handed to the wrapper.
            GameObject.Destroy(hero);
        }
    }

    void RefreshRedPoint()
    {
        // Uses the same step-up test as Refresh, limited to step below 3. Step 1 checks the
        // level-10 material and step 2 checks the level-20 material.
        if (specialherosave.lv % 10 == 0 && specialherosave.lv / 10 + 1 > specialherosave.step&& specialherosave.step < 3)
        {
            int needMaterialId = 0;
            int needMaterialNum = 0;

            if (specialherosave.step == 1)
            {
                needMaterialId = GameManager.localdata.specialherolist[0].materialID10;
                needMaterialNum = GameManager.localdata.specialherolist[0].materialNum10;
            }
            else
            {
                needMaterialId = GameManager.localdata.specialherolist[0].materialID20;
                needMaterialNum = GameManager.localdata.specialherolist[0].materialNum20;
            }

            MaterialInfo mi = GameManager.localdata.GetMaterialById(needMaterialId);

            int count = 0;
            // A material with no save entry counts as 0 owned.
            if (GameManager.savedata.GetMaterialSave(needMaterialId) != null)
            {
                count = GameManager.savedata.GetMaterialSave(needMaterialId).count;
            }
            if (count >= needMaterialNum)
            {
                SetControllerState("redpoint", 1);
            }
            else
            {
                SetControllerState("redpoint", 0);
            }
        }
        else
        {
            SetControllerState("redpoint", 0);
        }
    }

    public void OnClick()
    {
        if (specialherosave != null)
        {
            if (specialherosave.lv == 30)
            {
                //已升至满级
                NoticePanel.GetInstance().Refresh("已升至满级！", false);
            }
            else if (specialherosave.lv % 10 == 0 && specialherosave.lv / 10 + 1 > specialherosave.step)
            {
                // The step-up panel does the change. Its callback then plays the step effect, and
                // backIndex records which hero to return to.
                SpecialHeroStepPanel.GetInstance().Refresh(specialHeroId, specialherosave.lv, specialherosave.step, () =>
                {
                    ShowFx(true);
                });
                SpecialHeroPanel.GetInstance().backIndex = specialHeroId;
            }
            else if (GameManager.GetInstance().IsMoneyEnough(1, specialheroInfo.lvUpPrice[specialherosave.lv - 1]))
            {
                GameManager.savedata.dailytaskprogress.specialherouplvtimes++;
                GameManager.savedata.SaveDailyTaskProgress();
                // ShowFx runs before the save is levelled up, so a running animation's Refresh
                // caches the old level as the baseline.
                ShowFx(false);
                GameManager.savedata.UpToLvSpecialHeroSave(specialHeroId);
                UIManager.GetInstance().RefreshAccount();
                SpecialHeroPanel.GetInstance().RefreshAll(false);
                MainMenu.GetInstance().RefreshRedPoint();
            }
        }
        else if(specialHeroId == 2)
        {
            Unlock();
        }
        else
        {
            NoticePanel.GetInstance().Refresh("是否使用"+ specialheroInfo.unlockPrice + "<img src = 'ui://Lib/UI_zjm_ybb' width='40' height='40'/>解锁?", true, Unlock);
        }
    }

    public void Unlock()
    {
        // Hero 2 skips the money check. Afterwards Refresh re-reads the save, which now holds the
        // hero, and switches the slot out of the locked state.
        if (specialHeroId == 2||GameManager.GetInstance().IsMoneyEnough(2, specialheroInfo.unlockPrice))
        {
            GameManager.savedata.AddSpecialHero(specialHeroId);
            AudioManager.GetInstance().PlaySound("ui/UI_junzhu1");
            UnlockHeroPanel.GetInstance().Show();
            Refresh();
            UIManager.GetInstance().RefreshAccount();
        }
    }
}
