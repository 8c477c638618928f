/*
 * Builds the main menu: ten feature buttons in a 5-wide control grid with quit as the back key,
 * the lead hero's figure, and a parade of running sprites. Show(true) opens the component, which
 * runs Init, and then refreshes the account display and the red points. RefreshRedPoint reads only
 * save and table data, so it can be called again whenever that data changes; it returns early when
 * the menu is closed.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 主界面：账号信息、各个功能的按钮(带红点)、站着的主将和跑过去喊口号的队伍
/// </summary>
public class MainMenu : GPanel
{
    private static MainMenu instance;
    public static MainMenu GetInstance()
    {
        if (instance == null)
        {
            instance = new MainMenu();
        }
        return instance;
    }

    //从战斗回主界面时是哪种战斗的结果
    public BackMainType backtype;

    public List<MainHero> mainherolist = new List<MainHero>();

    public override void Show(bool show)
    {
        if (show)
        {
            Open("main", "MainMenu");
            Debug.Log("主菜单");
            UIManager.GetInstance().RefreshAccount();
            RefreshRedPoint();
        }
        else
        {
            Dispose();
        }
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        //按钮和它打开的界面
        List<TVBtnG> btns = new List<TVBtnG>();
        btns.Add(AddButton("levelBtn", () =>
        {
            // Opens the newest level the save points at, in Normal mode, so Back only closes the
            // panel.
            LevelInfo level = GameManager.localdata.GetLevelInfo(GameManager.savedata.NewLevelID);
            LevelDetailPanel.GetInstance().Refresh(level, GameManager.savedata.GetLevelSave(level.id), OpenType.Normal);
        }));
        btns.Add(AddButton("teamBtn", () => TeamPanel.GetInstance().Show(true)));
        btns.Add(AddButton("trainBtn", () => TrainPanel.GetInstance().Show(true)));
        btns.Add(AddButton("specialBtn", () => SpecialHeroPanel.GetInstance().Show(true)));
        btns.Add(AddButton("dicBtn", () => DicPanel.GetInstance().Show(true)));
        btns.Add(AddButton("countryBtn", () => CountryPanel.GetInstance().Show(true)));
        btns.Add(AddButton("luckBtn", () => LuckDrawPanel.GetInstance().Show(true)));
        btns.Add(AddButton("rankShopBtn", () => RankShopPanel.GetInstance().Show(true)));
        btns.Add(AddButton("mysteryShopBtn", () => MysteryShopPanel.GetInstance().Show(true)));
        btns.Add(AddButton("shopBtn", () => ShopPanel.GetInstance().Show(true)));
        GObject quitBtn = gcom.GetChild("quitBtn");
        quitBtn.onClick.Add(() =>
        {
            // Quitting is left to the notice's callback.
            NoticePanel.GetInstance().Refresh("是否退出游戏？", true, () =>
            {
                GameManager.GetInstance().QuitGame();
            }, true);
        });
        // Ten buttons at five per row make two rows, and quitBtn serves as the back key.
        SetControl(btns, 5, quitBtn);

        InitHeroes();
    }

    //主将站在主界面上；主将带着4个士兵从左边跑过去喊"主公万岁"，上阵的大能命星慢慢跟在后面
    void InitHeroes()
    {
        mainherolist.Clear();
        List<int> team = GameManager.savedata.account.teamlist;
        // The lead is the first non-zero team slot; with no hero in the team, no figures are
        // shown.
        int leadid = 0;
        for (int i = 0; i < team.Count; i++)
        {
            if (team[i] > 0)
            {
                leadid = team[i];
                break;
            }
        }
        if (leadid == 0)
        {
            return;
        }
        MainHero lead = new MainHero();
        lead.Init(leadid, gcom.GetChild("heroGraph").asGraph);
        mainherolist.Add(lead);

        // The road's child index and y are passed to every runner so they line up along it.
        int order = gcom.GetChildIndex(gcom.GetChild("road"));
        float roady = gcom.GetChild("road").y;
        MainHero runner = new MainHero();
        runner.Init(Resources.Load<GameObject>("sgry/hero0" + leadid), new Vector3(70, 70, 70), new Vector3(-100, roady, 0), 1400, order, MainHeroType.RUNHERO, 0);
        runner.AddAniamtion("run", 0);
        mainherolist.Add(runner);

        HeroInfo leadinfo = GameManager.localdata.GetHeroInfo(leadid);
        for (int i = 1; i <= 4; i++)
        {
            MainHero soldier = new MainHero();
            // The runner starts at x -100 and soldier i starts 80*i further left, so soldier 4 is
            // at -420 and the special hero at -600 trails them.
            soldier.Init(Resources.Load<GameObject>("sgry/soldier0" + leadinfo.soldierid), new Vector3(70, 70, 70), new Vector3(-100 - 80 * i, roady, 0), 1400, order, MainHeroType.RUNSOLDIER, i);
            soldier.AddAniamtion("run", 0);
            mainherolist.Add(soldier);
        }

        // Only the first special hero with on set joins, because of the break.
        for (int i = 0; i < GameManager.savedata.specialherolist.Count; i++)
        {
            SpecialHeroSave special = GameManager.savedata.specialherolist[i];
            if (special.on)
            {
                MainHero specialhero = new MainHero();
                specialhero.Init(Resources.Load<GameObject>("sgry/hero0" + GameManager.GetInstance().GetSpecialHeroID(special.step)), new Vector3(70, 70, 70), new Vector3(-600, roady, 0), 1400, order, MainHeroType.RUNSPECIAL, 0);
                specialhero.AddAniamtion("run", 0);
                mainherolist.Add(specialhero);
                break;
            }
        }
    }

    /// <summary>
    /// 写档
    /// </summary>
    public void SaveGame()
    {
        GameManager.savedata.Save();
    }

    /// <summary>
    /// 刷新按钮上的红点：阵容有空位且有武将可上、训练位空着且有武将可训练、大能命星可以升阶
    /// </summary>
    public void RefreshRedPoint()
    {
        if (gcom == null || gcom.isDisposed)
        {
            return;
        }
        SaveData save = GameManager.savedata;

        bool team = false;
        // Only checked when some slot is empty (0); the dot lights if any hero gets 0 from
        // IsOnBattle and is not on a country mission.
        if (save.account.teamlist.Contains(0))
        {
            for (int i = 0; i < save.herolist.Count; i++)
            {
                if (save.IsOnBattle(save.herolist[i].id) == 0 && !save.IsOnCountryMission(save.herolist[i].id))
                {
                    team = true;
                    break;
                }
            }
        }
        gcom.GetChild("teamBtn").asCom.GetController("redpoint").selectedIndex = team ? 1 : 0;

        bool train = false;
        // Needs heroes that can train, guide 0's flag at 4 or more, and at least one empty
        // training slot (heroid 0).
        if (save.GetCanTrainHeroNum(false) > 0 && save.account.guide[0] >= 4)
        {
            for (int i = 0; i < save.trainlist.Count; i++)
            {
                if (save.trainlist[i].heroid == 0)
                {
                    train = true;
                    break;
                }
            }
        }
        gcom.GetChild("trainBtn").asCom.GetController("redpoint").selectedIndex = train ? 1 : 0;

        bool special = false;
        SpecialHeroInfo info = GameManager.localdata.specialherolist[0];
        for (int i = 0; i < save.specialherolist.Count; i++)
        {
            SpecialHeroSave s = save.specialherolist[i];
            // A step-up is due when the level is a multiple of 10 past the current step and the
            // step is below 3. Lv 20 with step 2 qualifies (20/10+1 = 3 > 2); lv 20 with step 3
            // does not. Step 1 uses the level-10 materials and any other step the level-20 ones,
            // all from table row 0.
            if (s.lv % 10 == 0 && s.lv / 10 + 1 > s.step && s.step < 3)
            {
                int materialid = s.step == 1 ? info.materialID10 : info.materialID20;
                int materialnum = s.step == 1 ? info.materialNum10 : info.materialNum20;
                MaterialSave m = save.GetMaterialSave(materialid);
                // A missing material record counts as not enough.
                if (m != null && m.count >= materialnum)
                {
                    special = true;
                }
            }
        }
        gcom.GetChild("specialBtn").asCom.GetController("redpoint").selectedIndex = special ? 1 : 0;
    }
}
