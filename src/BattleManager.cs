/*
 * Runs one battle from loading to result screen. A StartBattle overload records the battle kind
 * and opponent and loads a scene. The load callback spawns both teams at scene marker positions,
 * and waitStart then waitStartMove move the state from READY to FIGHTING. While fighting, Update,
 * driven each frame by a MonoComponent, counts down a 120-second timer, refreshes the HP, star and
 * time display and orders sprites by height. Heroes call back into GetTarget, GetTargetHero,
 * SkillAttack and AddBuf, and report deaths through HeroDead, whose CheckBattleEnd starts a win or
 * lose coroutine that pays rewards and opens result panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine.Events;
using UnityEngine.UI;

public class BattleManager
{
    /// <summary>
    /// Enemy roster used only by the test and guide loaders; LoadOverTest spawns heroes from it and
    /// then empties it.
    /// </summary>
    private List<HeroIDLV> enemylisttest;
    /// <summary>
    /// Battle phase. Update runs timing and HP display only in FIGHTING. READY is held while
    /// spawning, during dialogs and after the guide ends; WIN or LOSE is set once a result is
    /// decided.
    /// </summary>
    public BattleProgress battleprogress;
    public BattleType battletype;
    public LevelInfo currentlevel;
    /// <summary>
    /// Holds the level id when the chosen level has no save record or zero stars, and -1 otherwise;
    /// only the level overload of StartBattle sets it.
    /// </summary>
    public int starLevelID;
    public AiInfo currentAI;
    /// <summary>
    /// Save-slot id passed to the country reward calls once a country battle is won.
    /// </summary>
    public int countryFightSaveId;
    private List<SpriteRenderer> bglist = new List<SpriteRenderer>();
    /// <summary>
    /// Living heroes of both teams. HeroDead moves entries to deadherolist, and CheckBattleEnd
    /// treats a side as beaten when none of its heroes remain here.
    /// </summary>
    private List<Hero> herolist = new List<Hero>();
    public List<Weapon> weaponlist = new List<Weapon>();
    /// <summary>
    /// Heroes that died this battle. SortRole still draws and sorts them while their skeleton
    /// exists, and EndBattle disposes them.
    /// </summary>
    private List<Hero> deadherolist = new List<Hero>();
    /// <summary>
    /// Special heroes placed in slots 6 to 8. They are kept out of herolist, so GetTarget,
    /// GetTargetHero and CheckBattleEnd never look at them; they are only disposed, backed up and
    /// listed by dps.
    /// </summary>
    private List<Hero> specialherolist = new List<Hero>();
    /// <summary>
    /// Spawn positions read from the children of the "selfpos" and "enemypos" scene objects in
    /// hierarchy order. Roster index i goes to entry i, and indexes 6 to 8 hold special heroes, so
    /// those entries must exist whenever a special hero is placed.
    /// </summary>
    public List<Vector3> selfposlist = new List<Vector3>();
    public List<Vector3> enemyposlist = new List<Vector3>();
    /// <summary>
    /// Seconds left in the fight. waitStart resets it to 120, and Update counts it down with scaled
    /// time, so speed-up shortens the real wait.
    /// </summary>
    private float timeCount = 120;
    /// <summary>
    /// Scaled seconds since the last auto-skill tick; CheckAutoSkill reads and resets it.
    /// </summary>
    public float autoskillCounting;
    /// <summary>
    /// Time scale used while fighting. A value of 0 means speed-up is off and the scale stays at 1.
    /// </summary>
    public float speedup;
    public bool auto;
    /// <summary>
    /// Set once the fighting music loop has started, so CheckStartFighting switches the track only
    /// once per battle.
    /// </summary>
    private bool StartFighting;
    /// <summary>
    /// Host object for coroutines and for the per-frame Update callback. The first load callback
    /// creates it, and later battles reuse it.
    /// </summary>
    private MonoComponent mono;
    //背景变回白色的协程，放技能时停掉
    private Coroutine bganim;
    private static BattleManager _instance;
    public BattleManager()
    {
    }
    /// <summary>
    /// Lazily creates the shared instance. Auto-cast starts on only when account.guide[3] is
    /// positive at creation time; later changes go through ChangeAuto, StartBattle or
    /// TrueGuideOver.
    /// </summary>
    public static BattleManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new BattleManager();
            if (GameManager.savedata.account.guide[3] > 0)
            {
                _instance.auto = true;
            }
        }
        return _instance;
    }
    void Start()
    {

    }
    /// <summary>
    /// The class is not a MonoBehaviour, so Unity does not call this on its own. LoadOver and
    /// LoadOverTest hook it to mono.OnUpdate, so it runs each frame once a battle scene has loaded.
    /// </summary>
    void Update()
    {
        if (battleprogress == BattleProgress.FIGHTING)
        {
            // Both counters use scaled Time.deltaTime. With speedup 1.5, the 120-second limit runs
            // out after 80 real seconds.
            autoskillCounting += Time.deltaTime;
            timeCount -= Time.deltaTime;
            if (battletype != BattleType.GUIDE)
            {
                BattlePanel.GetInstance().RefreshTime((int)Mathf.Ceil(timeCount));
                BattlePanel.GetInstance().RefreshHp(GetFightLoseAll(true), GetFightLoseAll(false));
                BattlePanel.GetInstance().RefreshStar(GetStarByHp());
            }
            else
            {
                // The guide hides the timer. Once 20 seconds have passed, the HELP1 dialog starts
                // and the timer jumps to 9999, so this branch fires once and the timeout check
                // below stays far off.
                if (timeCount < 100)
                {
                    DialogPanel.GetInstance().CheckTalk(DialogStep.HELP1, () =>
                    {
                        CheckGuideOver();
                    });
                    timeCount = 9999;
                }
            }

            //SortHp
            List<Role> temprolelist = AllRoleList();
            // Bubble sort of living heroes and all soldiers by ascending y. Each HP bar is then
            // inserted at child index 0 in that order, which leaves the highest role's bar first
            // and the lowest role's bar last, so bars of lower roles draw over those of higher
            // ones. Example: heights 1.0, -0.5 and 0.3 sort to -0.5, 0.3, 1.0, and after insertion
            // the children read 1.0, 0.3, -0.5.
            for (int i = 0; i < temprolelist.Count; i++)
            {
                for (int j = 0; j < temprolelist.Count - 1 - i; j++)
                {
                    if (temprolelist[j].transform.position.y > temprolelist[j + 1].transform.position.y)
                    {
                        Role temprole = temprolelist[j + 1];
                        temprolelist[j + 1] = temprolelist[j];
                        temprolelist[j] = temprole;
                    }
                }
            }
            for (int i = 0; i < temprolelist.Count; i++)
            {
                if (temprolelist[i].hpslider != null)
                {

                    BattlePanel.GetInstance().gcom.AddChildAt(temprolelist[i].hpslider, 0);
                }
            }
            // Running out of time counts as a loss. The draw coroutine shows the time-over banner,
            // and returning here skips SortRole for this frame.
            if (timeCount <= 0)
            {
                battleprogress = BattleProgress.LOSE;
                mono.StartCoroutine(waitShowDraw());
                return;
            }


        }

        // Runs every frame, even outside FIGHTING, so sprite order stays right while heroes walk
        // in or play win animations.
        SortRole();

    }

    /// <summary>
    /// Collects living heroes plus every soldier of each hero in herolist, without an HP check on
    /// soldiers; Update uses it to order HP bars.
    /// </summary>
    private List<Role> AllRoleList()
    {
        List<Role> rolelist = new List<Role>();
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].attribute.hp > 0)
            {
                rolelist.Add(herolist[i]);
            }
            foreach (var item in herolist[i].soldierlist)
            {
                rolelist.Add(item);
            }

        }
        return rolelist;
    }
    /// <summary>
    /// Sets draw order. It gathers living heroes and all their soldiers, plus dead heroes whose
    /// skeleton still exists and their soldiers, then bubble-sorts them by descending y so the
    /// lowest role comes last. The counter rises after the first role and after each role within
    /// 0.5 units vertically of the one before; a role farther away takes the current value without
    /// raising it. Example: heights 2.0, 1.8 and 0.5 get orders 0, 1 and 2, leaving the counter at
    /// 2.
    /// </summary>
    private void SortRole()
    {
        List<Role> rolelist = new List<Role>();
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].attribute.hp > 0)
            {
                rolelist.Add(herolist[i]);
            }
            foreach (var item in herolist[i].soldierlist)
            {
                rolelist.Add(item);
            }

        }
        for (int i = 0; i < deadherolist.Count; i++)
        {
            if (deadherolist[i].skeleton != null)
            {
                rolelist.Add(deadherolist[i]);
            }
            foreach (var item in deadherolist[i].soldierlist)
            {
                rolelist.Add(item);
            }
        }

        for (int i = 0; i < rolelist.Count; i++)
        {
            for (int j = 0; j < rolelist.Count - 1 - i; j++)
            {
                if (rolelist[j].transform.position.y < rolelist[j + 1].transform.position.y)
                {
                    Role temp = rolelist[j + 1];
                    rolelist[j + 1] = rolelist[j];
                    rolelist[j] = temp;
                }
            }
        }
        int order = 0;
        for (int i = 0; i < rolelist.Count; i++)
        {
            if (i > 0)
            {
                float dis = Mathf.Abs(rolelist[i - 1].transform.position.y - rolelist[i].transform.position.y);
                if (dis > 0.5f)
                {
                    rolelist[i].skeleton.GetComponent<MeshRenderer>().sortingOrder = order;
                }
                else
                {
                    rolelist[i].skeleton.GetComponent<MeshRenderer>().sortingOrder = order;
                    order += 1;
                }

            }
            else
            {
                rolelist[i].skeleton.GetComponent<MeshRenderer>().sortingOrder = order;
                order += 1;
            }
        }
    }

    /// <summary>
    /// True when both heights fall in the same 0.2-wide band counted by IntervalIndex.
    /// </summary>
    private bool InSameInterval(float y1, float y2)
    {
        return IntervalIndex(y1) == IntervalIndex(y2);
    }
    /// <summary>
    /// Counts 0.2 steps down from 1.2 until the step is no longer above y. Example: y 0.75 passes
    /// 1.2, 1.0, 0.8 and stops at 0.6, returning 3. Any y of 1.2 or more returns 0, and a lower y
    /// gives a larger index.
    /// </summary>
    private int IntervalIndex(float y)
    {
        float height = 1.2f;
        int index = 0;
        while (height > y)
        {
            height -= 0.2f;
            index++;
        }
        return index;

    }
    /// <summary>
    /// Resets per-battle state before a new scene loads. The dead, special and weapon lists are not
    /// emptied here; EndBattle clears them after disposing their objects.
    /// </summary>
    private void ClearBeforeBattle()
    {
        StartFighting = false;
        herolist.Clear();
        bglist.Clear();
        selfposlist.Clear();
        enemyposlist.Clear();
    }

    /// <summary>
    /// Tears down a battle. It stops every coroutine on mono and kills tweens that target the main
    /// camera, such as the zoom from StartProcess. It hides the battle panel and disposes soldiers
    /// before their heroes for the living, dead and special lists. Weapons are walked from the end
    /// and checked with Unity's object truth test, so destroyed entries are skipped.
    /// </summary>
    public void EndBattle()
    {
        mono.StopAllCoroutines();
        DOTween.Kill(Camera.main);

        BattlePanel.GetInstance().Show(false);
        for (int i = 0; i < herolist.Count; i++)
        {
            for (int j = 0; j < herolist[i].soldierlist.Count; j++)
            {
                herolist[i].soldierlist[j].Dispose();
            }
            herolist[i].Dispose();
        }
        for (int i = 0; i < deadherolist.Count; i++)
        {
            for (int j = 0; j < deadherolist[i].soldierlist.Count; j++)
            {
                deadherolist[i].soldierlist[j].Dispose();
            }
            deadherolist[i].Dispose();
        }
        for (int i = 0; i < specialherolist.Count; i++)
        {
            for (int j = 0; j < specialherolist[i].soldierlist.Count; j++)
            {
                specialherolist[i].soldierlist[j].Dispose();
            }
            specialherolist[i].Dispose();
        }
        for (int i = weaponlist.Count - 1; i >= 0; i--)
        {
            if (weaponlist[i])
            {
                weaponlist[i].Dispose();
            }
        }
        // The lists are emptied only after disposal, because the loops above read them.
        herolist.Clear();
        deadherolist.Clear();
        specialherolist.Clear();
        weaponlist.Clear();
        DialogPanel.GetInstance().Dispose();
    }


    /// <summary>
    /// Stops coroutines and camera tweens and tells each living hero to give up. battleprogress is
    /// left as it is, and no result panel opens here.
    /// </summary>
    public void GiveUp()
    {
        mono.StopAllCoroutines();
        DOTween.Kill(Camera.main);
        for (int i = 0; i < herolist.Count; i++)
        {
            herolist[i].GiveUp();
        }
    }

    /// <summary>
    /// Turns the summed SELF value of GetFightLoseAll into stars: 50 or more gives 3, 30 up to 50
    /// gives 2, and below 30 gives 1. Example: 42 gives 2 stars. The same value feeds the live star
    /// display in Update and the win panel.
    /// </summary>
    public int GetStarByHp()
    {
        float hp = GetFightLoseAll(true);
        if (hp >= 50)
        {
            return 3;
        }
        else if (hp >= 30)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }
    /// <summary>
    /// Sums Hero.GetFightLoseAll over heroes still in herolist on the chosen side; dead and special
    /// heroes add nothing.
    /// </summary>
    private float GetFightLoseAll(bool self)
    {
        float sum = 0;
        for (int i = 0; i < herolist.Count; i++)
        {
            if (self)
            {
                if (herolist[i].teamtype == TeamType.SELF)
                {
                    sum += herolist[i].GetFightLoseAll();
                }
            }
            else
            {
                if (herolist[i].teamtype != TeamType.SELF)
                {
                    sum += herolist[i].GetFightLoseAll();
                }
            }

        }
        return sum;
    }
    /// <summary>
    /// Computes each side's total GetAllHp, leaving out FAR2 heroes, and passes that side total to
    /// each counted hero through SetFightLose. Any team type other than SELF counts as the enemy
    /// side. waitStart calls this once before fighting, so the totals come from full teams.
    /// </summary>
    private void SetFightLoseAll()
    {
        float mysum = 0;
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].teamtype == TeamType.SELF && herolist[i].info.fighttype != FightType.FAR2)
            {
                mysum += herolist[i].GetAllHp();
            }
        }
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].teamtype == TeamType.SELF && herolist[i].info.fighttype != FightType.FAR2)
            {
                herolist[i].SetFightLose(mysum);
            }
        }
        float enemysum = 0;
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].teamtype != TeamType.SELF && herolist[i].info.fighttype != FightType.FAR2)
            {
                enemysum += herolist[i].GetAllHp();
            }
        }
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].teamtype != TeamType.SELF && herolist[i].info.fighttype != FightType.FAR2)
            {
                herolist[i].SetFightLose(enemysum);
            }
        }
    }
    /// <summary>
    /// A side counts as beaten when no hero of its team type is left in herolist. The enemy test
    /// runs first, so if both sides are empty in the same check the result is a win. Special heroes
    /// never keep a side alive.
    /// </summary>
    public void CheckBattleEnd()
    {
        bool selfalldead = true;
        bool enemyalldead = true;
        for (int i = 0; i < herolist.Count; i++)
        {
            switch (herolist[i].teamtype)
            {
                case TeamType.SELF:
                    selfalldead = false;
                    break;
                default:
                    enemyalldead = false;
                    break;
            }
        }


        if (enemyalldead)
        {
            battleprogress = BattleProgress.WIN;
            BattlePanel.GetInstance().RefreshHp(GetFightLoseAll(true), GetFightLoseAll(false));
            HideSoldierHp();
            // When the ROUNDOVER dialog plays, the win coroutine starts from its callback. When
            // CheckTalk returns false, the coroutine starts at once.
            if (DialogPanel.GetInstance().CheckTalk(DialogStep.ROUNDOVER, () =>
            {
                mono.StartCoroutine(waitShowWin());
            }))
            {

            }
            else
            {
                mono.StartCoroutine(waitShowWin());
            }
        }
        else
        {
            if (selfalldead)
            {
                battleprogress = BattleProgress.LOSE;
                BattlePanel.GetInstance().RefreshHp(GetFightLoseAll(true), GetFightLoseAll(false));
                HideSoldierHp();
                mono.StartCoroutine(waitShowLose());
            }
        }


    }
    private void HideSoldierHp()
    {
        for (int i = 0; i < herolist.Count; i++)
        {
            herolist[i].HideSoldierHP();
        }
        for (int i = 0; i < deadherolist.Count; i++)
        {
            deadherolist[i].HideSoldierHP();
        }
    }
    /// <summary>
    /// Loss sequence. It clears the panel controls, forces time scale 1 so the waits below run in
    /// real seconds, and plays the failure sound; after 0.5 s every enemy hero plays its win
    /// animation. After 2.5 s more, CheckGuideOver wraps up a guide battle. Any other kind sets the
    /// main menu return mode and opens a lose panel.
    /// </summary>
    IEnumerator waitShowLose()
    {

        BattlePanel.GetInstance().ControlSetNull();

        Time.timeScale = 1;
        AudioManager.GetInstance().StopBGM();
        AudioManager.GetInstance().PlaySound("fight_fail");
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].teamtype != TeamType.SELF)
            {
                herolist[i].Win();
            }
        }
        yield return new WaitForSeconds(2.5f);

        if (!CheckGuideOver())
        {

            switch (battletype)
            {
                case BattleType.LEVEL:
                    // A level loss overrides the return mode only when it was LEVELWIN; any other
                    // value is kept.
                    if (MainMenu.GetInstance().backtype == BackMainType.LEVELWIN)
                    {
                        MainMenu.GetInstance().backtype = BackMainType.LEVELLOSE;
                    }
                    BattleLosePanel.GetInstance().Show(true);
                    break;
                case BattleType.Daily:
                    MainMenu.GetInstance().backtype = BackMainType.DailyLose;
                    BattleLosePanel.GetInstance().Show(true);
                    break;
                case BattleType.AICOUNTRY:
                    MainMenu.GetInstance().backtype = BackMainType.AiCountryLose;
                    BattleLosePanel.GetInstance().Show(true);
                    break;
                case BattleType.AICOUNTRYSPECIAL:
                    MainMenu.GetInstance().backtype = BackMainType.AiCountryLose;
                    BattleLosePanel.GetInstance().Show(true);
                    break;
                case BattleType.AICOUNTRYBACK:
                    MainMenu.GetInstance().backtype = BackMainType.AiCountryBackLose;
                    BattleLosePanel.GetInstance().Show(true);
                    break;
                // Battle types without a case here, such as AI and TEST, use the AI lose panel.
                default:
                    AILosePanel.GetInstance().Show(true);
                    break;

            }
        }



    }
    /// <summary>
    /// For a GUIDE battle this finishes the guide and returns true; otherwise it returns false, so
    /// both result coroutines skip their normal panels only for the guide. It calls BackUp on
    /// living and special heroes and sets READY so Update stops its fight logic. TrueGuideOver runs
    /// once the "wakeup" transition finishes.
    /// </summary>
    public bool CheckGuideOver()
    {
        if (battletype == BattleType.GUIDE)
        {
            for (int i = 0; i < herolist.Count; i++)
            {
                herolist[i].BackUp();
            }
            for (int j = 0; j < specialherolist.Count; j++)
            {
                specialherolist[j].BackUp();
            }
            battleprogress = BattleProgress.READY;
            BattlePanel.GetInstance().gcom.GetTransition("wakeup").Play(() =>
            {
                TrueGuideOver();
            });
            return true;
        }
        return false;
    }
    /// <summary>
    /// Calls SetGuide(0, 1) on the save data, runs EndBattle, turns auto-cast off and restores
    /// normal speed before unloading the scene. The main menu opens only after unloading completes.
    /// </summary>
    public void TrueGuideOver()
    {
        AudioManager.GetInstance().StopBGM();
        battleprogress = BattleProgress.READY;
        GameManager.savedata.SetGuide(0, 1);
        EndBattle();
        auto = false;
        Time.timeScale = 1;
        LoadingPanel.GetInstance().UnloadScene(() =>
        {
            MainMenu.GetInstance().Show(true);
        });
    }

    /// <summary>
    /// Win sequence matching waitShowLose. After 0.5 s the SELF heroes play their win animation.
    /// After 2.5 s more, the battle kind decides which progress counters rise, which reward list is
    /// paid and which panel opens.
    /// </summary>
    IEnumerator waitShowWin()
    {
        BattlePanel.GetInstance().ControlSetNull();
        AudioManager.GetInstance().StopBGM();
        AudioManager.GetInstance().PlaySound("fight_win");
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].teamtype == TeamType.SELF)
            {
                herolist[i].Win();
            }
        }
        yield return new WaitForSeconds(2.5f);

        if (!CheckGuideOver())
        {
            switch (battletype)
            {
                case BattleType.LEVEL:
                case BattleType.Daily:
                    // Daily levels record the run here and then continue into the shared LEVEL
                    // reward code.
                    if (battletype == BattleType.Daily)
                    {
                        // challengediffonce holds one counter per difficulty. It is padded with
                        // zeros up to the current difficulty so index hard - 1 exists, then that
                        // entry is raised. Example: hard 3 with one entry adds two zeros and
                        // increments index 2. A difficulty of 0 or less changes nothing.
                        int hard = (int)currentlevel.hardLevel;
                        for (int i = 1; i <= hard; i++)
                        {
                            if (GameManager.savedata.dailytaskprogress.challengediffonce.Count < i)
                            {
                                GameManager.savedata.dailytaskprogress.challengediffonce.Add(0);
                            }
                            if (i == hard)
                            {
                                GameManager.savedata.dailytaskprogress.challengediffonce[i - 1]++;
                            }

                        }
                        GameManager.savedata.SaveDailyTaskProgress();
                    }
                    var allreward = GameManager.localdata.GetLevelReward(currentlevel.id);
                    var rewardcoin = new Reward(RewardType.Coin, 0, 0);
                    var rewarddia = new Reward(RewardType.Diamond, 0, 0);
                    var rewardlist = new List<Reward>();
                    var rewardlistFinal = new List<Reward>();
                    // Coins and diamonds from the level table are each merged into one entry, and
                    // every other reward is kept in table order.
                    for (int i = 0; i < allreward.Count; i++)
                    {
                        if (allreward[i].type == RewardType.Coin)
                        {
                            rewardcoin.count += allreward[i].count;
                        }
                        else if (allreward[i].type == RewardType.Diamond)
                        {
                            rewarddia.count += allreward[i].count;
                        }
                        else
                        {
                            rewardlist.Add(allreward[i]);
                        }
                    }
                    // Coins are rounded down to a multiple of ten, so 137 becomes 130. A total
                    // under 10 becomes 0 and is then left out of the list.
                    if (rewardcoin.count > 0)
                    {
                        rewardcoin.count = (rewardcoin.count / 10) * 10;
                    }
                    // Diamonds are inserted at index 0 first and coins after them, so the final
                    // order is coins, diamonds, then the other rewards.
                    if (rewarddia.count > 0)
                    {
                        rewardlist.Insert(0, rewarddia);
                    }
                    if (rewardcoin.count > 0)
                    {
                        rewardlist.Insert(0, rewardcoin);
                    }
                    var processList = GameManager.GetInstance().ToGetReward(rewardlist, true);
                    // Only daily or big levels use the panel with stars; other levels use the
                    // panel without stars.
                    if (currentlevel.isDaily || currentlevel.isBig)
                    {
                        BattleWinPanel.GetInstance().Refresh(0, GetStarByHp(), processList, rewardlist);
                    }
                    else
                    {
                        BattleWinNoStarPanel.GetInstance().Refresh(processList, rewardlist);
                    }
                    break;
                case BattleType.AICOUNTRY:
                    GameManager.savedata.dailytaskprogress.countryvictory++;
                    GameManager.savedata.SaveDailyTaskProgress();
                    // CountryFightSuccess on the save data produces the rewards for this save
                    // slot, and the same list is granted and shown. The last argument to Open is
                    // false here and true in the beat-back case below.
                    var rewardlist2 = GameManager.savedata.CountryFightSuccess(countryFightSaveId);
                    GameManager.GetInstance().ToGetReward(rewardlist2, true);
                    BattleWinCountryPanel.GetInstance().Open(rewardlist2, currentAI.name, false);
                    break;
                case BattleType.AICOUNTRYSPECIAL:
                    var rewardlist3 = GameManager.savedata.CountrySpecialFightSuccess(countryFightSaveId);
                    // Walks backwards so RemoveAt does not skip the next entry. An equipment-piece
                    // chest is dropped when HasAllEquipByQuality is true for its quality, before
                    // any reward is granted.
                    for (int i = rewardlist3.Count - 1; i >= 0; i--)
                    {
                        if (rewardlist3[i].type == RewardType.Chest)
                        {
                            ChestInfo ci = GameManager.localdata.GetChestById(rewardlist3[i].id);
                            if (ci.chestType == ChestType.EquipPiece && GameManager.savedata.HasAllEquipByQuality(ci.quality))
                            {
                                Debug.Log("全满了 不出");
                                rewardlist3.RemoveAt(i);
                            }
                        }
                    }
                    var processList3 = GameManager.GetInstance().ToGetReward(rewardlist3, true);
                    BattleWinNoStarPanel.GetInstance().Refresh(processList3, rewardlist3);
                    CountrySpecialFightInfo info3 = GameManager.localdata.GetCountrySpecialFightInfo(countryFightSaveId);
                    BattleWinNoStarPanel.GetInstance().SetDes(info3.win);
                    break;
                case BattleType.AICOUNTRYBACK:
                    GameManager.savedata.dailytaskprogress.countryvictory++;
                    GameManager.savedata.SaveDailyTaskProgress();
                    var rewardlist4 = GameManager.savedata.CountryRobbedBeatBack(countryFightSaveId);
                    GameManager.GetInstance().ToGetReward(rewardlist4, true);
                    BattleWinCountryPanel.GetInstance().Open(rewardlist4, currentAI.name, true);
                    break;
                default:
                    // Battle types without a case here, such as AI and TEST, count as arena
                    // victories.
                    GameManager.savedata.dailytaskprogress.arenavictory++;
                    GameManager.savedata.SaveDailyTaskProgress();
                    AIWinPanel.GetInstance().Show(true);
                    break;
            }

        }

    }
    /// <summary>
    /// Time-over sequence. It resets time scale, plays the time-over sound, disposes an open notice
    /// panel and shows the time-over banner for 1.5 s. It then opens the same lose panels as
    /// waitShowLose and hides the banner 0.5 s later. Unlike the loss path, there is no
    /// CheckGuideOver step and no enemy win animation.
    /// </summary>
    IEnumerator waitShowDraw()
    {
        BattlePanel.GetInstance().ControlSetNull();
        Time.timeScale = 1;
        AudioManager.GetInstance().StopBGM();
        AudioManager.GetInstance().PlaySound("fight_end_fail");
        if (NoticePanel.GetInstance().transform)
        {
            NoticePanel.GetInstance().Dispose();
        }
        BattlePanel.GetInstance().ShowTimeOver(true);
        yield return new WaitForSeconds(1.5f);

        switch (battletype)
        {
            case BattleType.LEVEL:
                if (MainMenu.GetInstance().backtype == BackMainType.LEVELWIN)
                {
                    MainMenu.GetInstance().backtype = BackMainType.LEVELLOSE;
                }
                BattleLosePanel.GetInstance().Show(true);
                break;
            case BattleType.Daily:
                MainMenu.GetInstance().backtype = BackMainType.DailyLose;
                BattleLosePanel.GetInstance().Show(true);
                break;
            case BattleType.AICOUNTRYSPECIAL:
                MainMenu.GetInstance().backtype = BackMainType.AiCountryLose;
                BattleLosePanel.GetInstance().Show(true);
                break;
            case BattleType.AICOUNTRY:
                MainMenu.GetInstance().backtype = BackMainType.AiCountryLose;
                BattleLosePanel.GetInstance().Show(true);
                break;
            case BattleType.AICOUNTRYBACK:
                MainMenu.GetInstance().backtype = BackMainType.AiCountryBackLose;
                BattleLosePanel.GetInstance().Show(true);
                break;
            default:
                AILosePanel.GetInstance().Show(true);
                break;

        }

        yield return new WaitForSeconds(0.5f);
        BattlePanel.GetInstance().ShowTimeOver(false);

    }

    /// <summary>
    /// Switches the second music track to the fighting loop on the first call. Later calls do
    /// nothing until ClearBeforeBattle resets the flag.
    /// </summary>
    public void CheckStartFighting()
    {
        if (!StartFighting)
        {
            AudioManager.GetInstance().ChangeSecBGM("fighting_loop");
            StartFighting = true;
        }
    }
    /// <summary>
    /// Returns true at most once per scaled second of fighting. It resets the counter to zero
    /// instead of subtracting, so leftover time is dropped. Example: at speedup 1.5 and polled each
    /// frame, it returns true about every 0.67 real seconds.
    /// </summary>
    public bool CheckAutoSkill()
    {
        if (autoskillCounting >= 1)
        {
            autoskillCounting = 0;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Each opposing hero nominates one role through GetEnemyTargetByDis, and the nominee nearest
    /// to r on the x–y plane wins. Ties keep the earlier hero, and the result is null when no
    /// nominee exists.
    /// </summary>
    public Role GetCloseTarget(Role r)
    {
        Role mytarget = null;
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].teamtype != r.teamtype)
            {

                Role trole = herolist[i].GetEnemyTargetByDis(r);
                if (trole)
                {

                    if (mytarget == null || Vector2.Distance(trole.transform.position, r.transform.position) < Vector2.Distance(mytarget.transform.position, r.transform.position))
                    {
                        mytarget = trole;
                    }
                }
            }
        }
        return mytarget;
    }
    /// <summary>
    /// Returns the other heroes still in herolist that share h's team and country. h itself and
    /// dead or special heroes are left out.
    /// </summary>
    public List<Hero> GetSameCountryList(Hero h)
    {
        var re = new List<Hero>();
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i] != h && herolist[i].teamtype == h.teamtype && herolist[i].info.country == h.info.country)
            {
                re.Add(herolist[i]);
            }
        }

        return re;
    }

    /// <summary>
    /// Picks skill targets. First it chooses a side: RECOVER always aims at friends, NULL and BUFF
    /// aim at friends only for the four self target types, and everything else aims at the opposing
    /// team. targetherolist then holds that side's heroes from herolist whose whole team is not
    /// dead, and the switch below turns targettype and targetvalue into roles. An unlisted
    /// targettype gives an empty list.
    /// </summary>
    public List<Role> GetTarget(Role Attacker, DamageType type, TargetType targettype, float targetvalue)
    {
        bool isfriend = false;
        switch (type)
        {
            case DamageType.RECOVER:
                isfriend = true;
                break;
            case DamageType.NULL:
            case DamageType.BUFF:
                switch (targettype)
                {
                    case TargetType.SELFHERO:
                    case TargetType.SELFTEAM:
                    case TargetType.RANDSELFTEAM:
                    case TargetType.RANDSELFTEAMBYSELF:
                        isfriend = true;
                        break;
                }
                break;

        }

        //找目标
        List<Role> rolelist = new List<Role>();
        List<Hero> targetherolist = new List<Hero>();
        for (int i = 0; i < herolist.Count; i++)
        {
            if (!herolist[i].GetAllDead())
            {
                if (isfriend)
                {
                    if (herolist[i].teamtype == Attacker.teamtype)
                    {
                        targetherolist.Add(herolist[i]);
                    }
                }
                else
                {
                    if (herolist[i].teamtype != Attacker.teamtype)
                    {
                        targetherolist.Add(herolist[i]);
                    }
                }
            }
        }
        switch (targettype)
        {

            // Only the attacker itself, with no HP or side check.
            case TargetType.SELFHERO:
                rolelist.Add(Attacker);
                break;
            // The attacker plus its living soldiers.
            case TargetType.SELFTEAM:
                rolelist.Add(Attacker);
                for (int i = 0; i < Attacker.soldierlist.Count; i++)
                {
                    if (Attacker.soldierlist[i].attribute.hp > 0)
                    {
                        rolelist.Add(Attacker.soldierlist[i]);
                    }
                }
                break;
            // Every living hero and soldier of the chosen side within targetvalue units of the
            // attacker on the x–y plane. Each role is checked on its own, so soldiers in range are
            // hit even when their hero is not. Heroes are walked from the end of the list.
            case TargetType.RANGE:
                for (int i = targetherolist.Count - 1; i >= 0; i--)
                {
                    float dis = Vector2.Distance(Attacker.transform.position, targetherolist[i].transform.position);
                    if (dis <= targetvalue && targetherolist[i].attribute.hp > 0)
                    {
                        rolelist.Add(targetherolist[i]);
                    }

                    for (int j = 0; j < targetherolist[i].soldierlist.Count; j++)
                    {
                        dis = Vector2.Distance(Attacker.transform.position, targetherolist[i].soldierlist[j].transform.position);
                        if (dis <= targetvalue && targetherolist[i].soldierlist[j].attribute.hp > 0)
                        {
                            rolelist.Add(targetherolist[i].soldierlist[j]);
                        }
                    }
                }
                break;
            // The attacker's current target hero is added even at 0 HP, followed by its living
            // soldiers. Without a target, only a warning is logged and the list stays empty.
            case TargetType.TARGETTEAM:
                if (Attacker.targetHero != null)
                {
                    rolelist.Add(Attacker.targetHero);
                    for (int i = 0; i < Attacker.targetHero.soldierlist.Count; i++)
                    {
                        if (Attacker.targetHero.soldierlist[i].attribute.hp > 0)
                        {
                            rolelist.Add(Attacker.targetHero.soldierlist[i]);
                        }
                    }
                }
                else
                {
                    UnityEngine.Debug.LogWarning("技能没目标了！！！");
                }
                break;
            // Random heroes are dropped until at most targetvalue teams remain, then each kept
            // team adds its living hero and soldiers. Example: five teams with targetvalue 2 lose
            // three at random.
            case TargetType.RANDSELFTEAM:
            case TargetType.RANDENEMYTEAM:
                while (targetherolist.Count > targetvalue)
                {
                    targetherolist.RemoveAt(UnityEngine.Random.Range(0, targetherolist.Count));
                }
                for (int i = 0; i < targetherolist.Count; i++)
                {
                    if (targetherolist[i].attribute.hp > 0)
                    {
                        rolelist.Add(targetherolist[i]);
                    }
                    for (int j = 0; j < targetherolist[i].soldierlist.Count; j++)
                    {
                        if (targetherolist[i].soldierlist[j].attribute.hp > 0)
                        {
                            rolelist.Add(targetherolist[i].soldierlist[j]);
                        }
                    }
                }
                break;
            // Takes teams whose hero stands in the LEFT column, walking the list from the end,
            // until targetvalue teams are counted. A team counts even if only its soldiers are
            // alive.
            case TargetType.FRONTTEAM:
                int teamcount = 0;
                for (int i = targetherolist.Count - 1; i >= 0; i--)
                {
                    if (teamcount >= targetvalue)
                    {
                        break;
                    }
                    if (targetherolist[i].positionC == BattleColumn.LEFT)
                    {
                        if (targetherolist[i].attribute.hp > 0)
                        {
                            rolelist.Add(targetherolist[i]);
                        }

                        teamcount += 1;
                        for (int j = 0; j < targetherolist[i].soldierlist.Count; j++)
                        {
                            if (targetherolist[i].soldierlist[j].attribute.hp > 0)
                            {
                                rolelist.Add(targetherolist[i].soldierlist[j]);
                            }
                        }
                    }
                }
                // If no role was found, random teams fill the remaining count. Example: with
                // targetvalue 2 and no LEFT team, two random teams are picked. One LEFT team with
                // nobody alive leaves room for only one random team.
                if (rolelist.Count == 0)
                {
                    while (targetherolist.Count > 0)
                    {
                        if (teamcount < targetvalue)
                        {
                            int select = UnityEngine.Random.Range(0, targetherolist.Count);
                            if (targetherolist[select].attribute.hp > 0)
                            {
                                rolelist.Add(targetherolist[select]);
                            }

                            teamcount += 1;
                            for (int j = 0; j < targetherolist[select].soldierlist.Count; j++)
                            {
                                if (targetherolist[select].soldierlist[j].attribute.hp > 0)
                                {
                                    rolelist.Add(targetherolist[select].soldierlist[j]);
                                }
                            }
                            targetherolist.RemoveAt(select);
                        }
                        else
                        {
                            break;
                        }

                    }
                }
                break;
            // Works like FRONTTEAM but for heroes in the MIDDLE column, with the same random
            // fallback; the shared teamcount is reset to 0 first.
            case TargetType.BACKTEAM:
                teamcount = 0;
                for (int i = targetherolist.Count - 1; i >= 0; i--)
                {
                    if (teamcount >= targetvalue)
                    {
                        break;
                    }
                    if (targetherolist[i].positionC == BattleColumn.MIDDLE)
                    {
                        if (targetherolist[i].attribute.hp > 0)
                        {
                            rolelist.Add(targetherolist[i]);
                        }

                        teamcount += 1;
                        for (int j = 0; j < targetherolist[i].soldierlist.Count; j++)
                        {
                            if (targetherolist[i].soldierlist[j].attribute.hp > 0)
                            {
                                rolelist.Add(targetherolist[i].soldierlist[j]);
                            }
                        }
                    }
                }
                if (rolelist.Count == 0)
                {
                    while (targetherolist.Count > 0)
                    {
                        if (teamcount < targetvalue)
                        {
                            int select = UnityEngine.Random.Range(0, targetherolist.Count);
                            if (targetherolist[select].attribute.hp > 0)
                            {
                                rolelist.Add(targetherolist[select]);
                            }

                            teamcount += 1;
                            for (int j = 0; j < targetherolist[select].soldierlist.Count; j++)
                            {
                                if (targetherolist[select].soldierlist[j].attribute.hp > 0)
                                {
                                    rolelist.Add(targetherolist[select].soldierlist[j]);
                                }
                            }
                            targetherolist.RemoveAt(select);
                        }
                        else
                        {
                            break;
                        }

                    }
                }
                break;
            // Takes whole teams whose hero is within targetvalue units of the attacker vertically.
            // The hero's height decides for its soldiers too.
            case TargetType.ROW:
                for (int i = targetherolist.Count - 1; i >= 0; i--)
                {
                    float dis = Mathf.Abs(Attacker.transform.position.y - targetherolist[i].transform.position.y);
                    if (dis <= targetvalue)
                    {
                        if (targetherolist[i].attribute.hp > 0)
                        {
                            rolelist.Add(targetherolist[i]);
                        }

                        for (int j = 0; j < targetherolist[i].soldierlist.Count; j++)
                        {
                            if (targetherolist[i].soldierlist[j].attribute.hp > 0)
                            {
                                rolelist.Add(targetherolist[i].soldierlist[j]);
                            }
                        }
                    }
                }
                break;
            // Prefers living heroes, judged by GetHpPercent. Only when every hero is down are the
            // living soldiers of those teams used instead. The result is then trimmed at random to
            // targetvalue roles.
            case TargetType.RANDENEMYHERO:
                var copy = new List<Hero>(targetherolist);
                for (int i = targetherolist.Count - 1; i >= 0; i--)
                {
                    if (targetherolist[i].attribute.GetHpPercent() <= 0)
                    {
                        targetherolist.RemoveAt(i);
                    }
                }
                if (targetherolist.Count == 0)
                {
                    for (int i = 0; i < copy.Count; i++)
                    {
                        for (int j = 0; j < copy[i].soldierlist.Count; j++)
                        {
                            if (copy[i].soldierlist[j].attribute.hp > 0)
                            {
                                rolelist.Add(copy[i].soldierlist[j]);
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < targetherolist.Count; i++)
                    {
                        if (targetherolist[i].attribute.hp > 0)
                        {
                            rolelist.Add(targetherolist[i]);
                        }

                    }
                }
                while (rolelist.Count > targetvalue)
                {
                    rolelist.RemoveAt(UnityEngine.Random.Range(0, rolelist.Count));
                }
                break;
            // Adds the current target hero only while its HP percent is above zero, without its
            // soldiers.
            case TargetType.TARGETHERO:
                if (Attacker.targetHero != null)
                {
                    if (Attacker.targetHero.attribute.GetHpPercent() > 0)
                    {
                        rolelist.Add(Attacker.targetHero);
                    }
                }
                else
                {
                    UnityEngine.Debug.LogWarning("技能没目标了！！！");
                }

                break;
            // Orders the chosen teams with HeroComparerRecoverHp and takes the first targetvalue
            // teams, adding each living hero and its living soldiers.
            case TargetType.LOWHPTEAM:

                targetherolist.Sort(new HeroComparerRecoverHp());
                for (int i = 0; i < targetherolist.Count; i++)
                {
                    if (i < targetvalue)
                    {
                        if (targetherolist[i].attribute.hp > 0)
                        {
                            rolelist.Add(targetherolist[i]);
                        }
                        for (int j = 0; j < targetherolist[i].soldierlist.Count; j++)
                        {
                            if (targetherolist[i].soldierlist[j].attribute.hp > 0)
                            {
                                rolelist.Add(targetherolist[i].soldierlist[j]);
                            }
                        }

                    }
                    else
                    {
                        break;
                    }

                }

                break;
            // The attacker must be a Hero for the cast. It is removed from the pool, and the pool
            // is trimmed at random to targetvalue - 1 teams. The attacker is then always added,
            // with its soldiers only when alive. Example: targetvalue 3 gives two random allied
            // teams plus the caster's own.
            case TargetType.RANDSELFTEAMBYSELF:
                targetherolist.Remove((Hero)Attacker);
                while (targetherolist.Count > targetvalue - 1)
                {
                    targetherolist.RemoveAt(UnityEngine.Random.Range(0, targetherolist.Count));
                }
                for (int i = 0; i < targetherolist.Count; i++)
                {
                    if (targetherolist[i].attribute.hp > 0)
                    {
                        rolelist.Add(targetherolist[i]);
                    }
                    for (int j = 0; j < targetherolist[i].soldierlist.Count; j++)
                    {
                        if (targetherolist[i].soldierlist[j].attribute.hp > 0)
                        {
                            rolelist.Add(targetherolist[i].soldierlist[j]);
                        }
                    }
                }

                rolelist.Add(Attacker);
                for (int i = 0; i < Attacker.soldierlist.Count; i++)
                {
                    if (Attacker.soldierlist[i].attribute.hp > 0)
                    {
                        rolelist.Add(Attacker.soldierlist[i]);
                    }
                }
                break;
            // Adds heroes from GetSameCountryList without their soldiers, and the attacker must be
            // a Hero for the cast. That list reads herolist directly, so the side chosen above
            // does not apply.
            case TargetType.SAMECOUNTRYHERO:
                var list = GetSameCountryList((Hero)Attacker);
                for (int i = 0; i < list.Count; i++)
                {
                    rolelist.Add(list[i]);
                }
                break;
        }


        return rolelist;
    }

    /// <summary>
    /// Returns opposing heroes and soldiers within range of pos, each checked separately. No HP or
    /// dead check is made here.
    /// </summary>
    public List<Role> GetRangeTarget(Vector3 pos, Role attacker, float range)
    {

        List<Role> rolelist = new List<Role>();
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].teamtype != attacker.teamtype)
            {
                if (Vector2.Distance(herolist[i].transform.position, pos) <= range)
                {
                    rolelist.Add(herolist[i]);
                }
                for (int j = 0; j < herolist[i].soldierlist.Count; j++)
                {
                    if (Vector2.Distance(herolist[i].soldierlist[j].transform.position, pos) <= range)
                    {
                        rolelist.Add(herolist[i].soldierlist[j]);
                    }
                }
            }
        }

        return rolelist;
    }
    /// <summary>
    /// Called when a hero dies. It moves the hero from herolist to deadherolist before
    /// CheckBattleEnd, so the dead hero no longer keeps its side alive.
    /// </summary>
    public void HeroDead(Hero h)
    {
        deadherolist.Add(h);
        herolist.Remove(h);

        CheckBattleEnd();

    }
    /// <summary>
    /// Chooses the opposing hero for self to engage, skipping teams whose members are all dead. The
    /// first candidate is taken, and each later one replaces it only by the rules below, so
    /// herolist order breaks any remaining tie. On the first call the vertical gap decides; on
    /// later calls the rules depend on self's fight type.
    /// </summary>
    public Hero GetTargetHero(Hero self, bool firsttime)
    {
        Hero target = null;
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].teamtype != self.teamtype)
            {
                if (!herolist[i].GetAllDead())
                {
                    if (target == null)
                    {
                        target = herolist[i];
                    }
                    else
                    {
                        float distargetme1 = Vector2.Distance(herolist[i].transform.position, self.transform.position);
                        float distargetme2 = Vector2.Distance(target.transform.position, self.transform.position);

                        float distargetpos1 = Mathf.Abs(herolist[i].transform.position.y - self.transform.position.y);
                        float distargetpos2 = Mathf.Abs(target.transform.position.y - self.transform.position.y);


                        // A hero counts as attacking self when HasHeroAttackMe returns more than
                        // 0.
                        bool target1attack = herolist[i].HasHeroAttackMe() > 0;
                        bool target2attack = target.HasHeroAttackMe() > 0;
                        if (firsttime)
                        {
                            //只要高度差不离太远，就用距离近的
                            if (distargetpos1 < distargetpos2)
                            {
                                target = herolist[i];
                            }
                            else if (distargetpos1 == distargetpos2)
                            {
                                if (distargetme1 < distargetme2)
                                {
                                    target = herolist[i];
                                }
                            }

                        }
                        else
                        {
                            // Ranged fighters. A candidate with a smaller vertical gap replaces
                            // the current target unless it is at least 1 unit farther away. A
                            // candidate with a larger gap must be at least 1 unit nearer. Example:
                            // a current target with gap 1.0 at distance 3 loses to a candidate
                            // with gap 0.5 at distance 3.8, since 0.8 is under 1.
                            if (self.info.fighttype == FightType.BOW || self.info.fighttype == FightType.MAGIC)
                            {
                                //英雄优先近的

                                if (distargetpos1 < distargetpos2)
                                {
                                    //稍微优先最近
                                    if (distargetme1 - distargetme2 < 1f)
                                    {
                                        target = herolist[i];
                                    }
                                }
                                else if (distargetpos1 == distargetpos2)
                                {
                                    if (distargetme1 < distargetme2)
                                    {
                                        target = herolist[i];
                                    }
                                }
                                else
                                {
                                    //坐标差很远再优先近的
                                    if (distargetme2 - distargetme1 >= 1f)
                                    {
                                        target = herolist[i];
                                    }
                                }
                            }
                            else
                            {
                                // Other fighters weigh who is attacking self. A candidate that is
                                // not attacking, while the current target is, wins when its
                                // vertical gap is below 1.5 or it is nearer. When both flags
                                // match, the nearer one wins. An attacking candidate replaces a
                                // non-attacking target only when it is nearer and the target's
                                // vertical gap is over 1.5.
                                if (!target1attack && target2attack)
                                {
                                    //没有攻击我，优先高度近
                                    if (distargetpos1 < 1.5f)
                                    {
                                        target = herolist[i];
                                    }
                                    else if (distargetme1 < distargetme2)
                                    {
                                        target = herolist[i];
                                    }
                                }
                                else if (target1attack == target2attack)
                                {
                                    //谁都一样要攻击我，优先距离进
                                    if (distargetme1 < distargetme2)
                                    {
                                        target = herolist[i];
                                    }

                                }
                                else
                                {
                                    //谁能打我就谁

                                    if (distargetme1 < distargetme2 && distargetpos2>1.5f)
                                    {
                                        target = herolist[i];
                                    }


                                }
                            }

                        }

                    }



                }

            }
        }
        return target;
    }
    /// <summary>
    /// Applies speedup as the time scale only while fighting and while BattlePanel's superlist is
    /// empty; if superlist has entries, the current scale is left alone. Outside FIGHTING the scale
    /// is 1. The speed button is refreshed either way.
    /// </summary>
    public void RefreshSpeed()
    {
        if (battleprogress == BattleProgress.FIGHTING)
        {
            if (BattlePanel.GetInstance().superlist.Count == 0)
            {
                if (speedup > 0)
                {
                    Time.timeScale = speedup;
                }
                else
                {
                    Time.timeScale = 1;
                }
            }

        }
        else
        {
            Time.timeScale = 1;
        }
        BattlePanel.GetInstance().RefreshSpeedBtn(speedup);
    }
    /// <summary>
    /// Toggles between off (0) and 1.5. A value of 10 is also turned off, and any other value is
    /// left as it is. RefreshSpeed applies the result at once.
    /// </summary>
    public void ChangeSpeed()
    {
        if (speedup == 0)
        {
            speedup = 1.5f;
            AudioManager.GetInstance().PlaySound("ui/UI_diaoluogaoji");
            UIManager.GetInstance().Notice("加速已[color=#06B813]开启[/color]", 1);
        }
        else if (speedup == 1.5f || speedup == 10)
        {
            speedup = 0;
            AudioManager.GetInstance().PlaySound("ui/btn2");
            UIManager.GetInstance().Notice("加速已[color=#FF0000]关闭[/color]", 1);
        }
        RefreshSpeed();
    }
    /// <summary>
    /// Flips auto-cast, plays a matching sound and notice, and updates the button. The same public
    /// field is also set by GetInstance, the guide StartBattle and TrueGuideOver.
    /// </summary>
    public void ChangeAuto()
    {
        auto = !auto;
        if (auto)
        {
            AudioManager.GetInstance().PlaySound("ui/UI_diaoluogaoji");
            UIManager.GetInstance().Notice("自动施法已[color=#06B813]开启[/color]", 1);
        }
        else
        {
            AudioManager.GetInstance().PlaySound("ui/btn2");
            UIManager.GetInstance().Notice("自动施法已[color=#FF0000]关闭[/color]", 1);
        }
        BattlePanel.GetInstance().RefreshAutoBtn(auto);
    }


    //-------------------
    public void StartBattleTest(List<HeroIDLV> enemylist)
    {
        // Test battles load scene "battle01" and spawn enemies from the given list through
        // LoadOverTest. No effects are preloaded.
        enemylisttest = enemylist;
        ClearBeforeBattle();
        battletype = BattleType.TEST;
        LoadingPanel.GetInstance().LoadScene("battle0" + 1, LoadOverTest);

    }

    /// <summary>
    /// Guide battle. It forces auto-cast on, uses the fixed rosters in LoadOverGuide and InitSelf,
    /// and prepares dialog 0.
    /// </summary>
    public void StartBattle()
    {
        ClearBeforeBattle();
        battletype = BattleType.GUIDE;
        auto = true;
        LoadingPanel.GetInstance().LoadScene("battle0" + 1, LoadOverGuide);
        DialogPanel.GetInstance().Refresh(0);
    }
    /// <summary>
    /// Country special battle against the AI from info. currentlevel is cleared so later checks
    /// treat this as a non-level battle. battletype is set before PreloadFx because PreloadFx
    /// switches on it.
    /// </summary>
    public void StartBattle(CountrySpecialFightInfo info, int citySaveID)
    {
        countryFightSaveId = citySaveID;
        this.currentAI = info.GetAiInfo();
        this.currentlevel = null;
        ClearBeforeBattle();
        battletype = BattleType.AICOUNTRYSPECIAL;
        LoadingPanel.GetInstance().LoadScene("battle0" + 3, LoadOver);
        PreloadFx();
        DialogPanel.GetInstance().RefreshSpecialDialog(info.type);
    }
    /// <summary>
    /// Country battle, or a beat-back battle when isbeatback is true. Both load scene "battle03"
    /// and use the AI's teams.
    /// </summary>
    public void StartBattle(AiInfo ai, int saveID, bool isbeatback = false)
    {
        countryFightSaveId = saveID;
        this.currentAI = ai;
        ClearBeforeBattle();
        battletype = BattleType.AICOUNTRY;
        if (isbeatback)
        {
            battletype = BattleType.AICOUNTRYBACK;
        }
        LoadingPanel.GetInstance().LoadScene("battle0" + 3, LoadOver);
        PreloadFx();

        DialogPanel.GetInstance().Refresh(-1);
    }
    /// <summary>
    /// Arena battle. It counts the attempt in daily progress at once and presets the return mode to
    /// AIWIN before loading.
    /// </summary>
    public void StartBattle(AiInfo ai)
    {
        GameManager.savedata.dailytaskprogress.arenafight++;
        GameManager.savedata.SaveDailyTaskProgress();

        MainMenu.GetInstance().backtype = BackMainType.AIWIN;
        this.currentAI = ai;
        ClearBeforeBattle();
        battletype = BattleType.AI;
        LoadingPanel.GetInstance().LoadScene("battle0" + 3, LoadOver);
        PreloadFx();

        DialogPanel.GetInstance().Refresh(-1);
    }
    /// <summary>
    /// Level battle. Ids of 1000 and above are daily levels and lower ids are normal levels; both
    /// load "battle01".
    /// </summary>
    public void StartBattle(LevelInfo li)
    {
        this.currentlevel = li;
        // A missing save record and a zero-star record both set starLevelID to this level's id.
        if (GameManager.savedata.GetLevelSave(li.id) == null || GameManager.savedata.GetLevelSave(li.id).star == 0)
        {
            starLevelID = li.id;
        }
        else
        {
            starLevelID = -1;
        }
        ClearBeforeBattle();
        if (li.id >= 1000)
        {
            battletype = BattleType.Daily;

        }
        else
        {
            battletype = BattleType.LEVEL;
        }
        LoadingPanel.GetInstance().LoadScene("battle0" + 1, LoadOver);
        PreloadFx();
        DialogPanel.GetInstance().Refresh(currentlevel.id);
    }
    /// <summary>
    /// Warms up effects before the fight. It collects distinct HeroInfo entries from the saved team
    /// and the enemy roster, then instantiates and at once destroys each hero weapon, skill weapon
    /// and skill hit-effect prefab. "0" marks no asset. Test and guide battles never call this.
    /// </summary>
    private void PreloadFx()
    {
        //先把要用到的预加载了
        var heroinfolist = new List<HeroInfo>();
        for (int i = 0; i < GameManager.savedata.account.teamlist.Count; i++)
        {
            if (GameManager.savedata.account.teamlist[i] > 0)
            {
                var h = GameManager.localdata.GetHeroInfo(GameManager.savedata.account.teamlist[i]);
                if (!heroinfolist.Contains(h))
                {
                    heroinfolist.Add(h);
                }
            }
        }
        // Battle types without a case here leave the enemy list empty, so only the player's team
        // is warmed up.
        var enemylist = new List<HeroIDLV>();
        switch (battletype)
        {
            case BattleType.LEVEL:
            case BattleType.Daily:
                enemylist = currentlevel.teamlist;
                break;
            case BattleType.AI:
            case BattleType.AICOUNTRY:
            case BattleType.AICOUNTRYBACK:
            case BattleType.AICOUNTRYSPECIAL:
                enemylist = currentAI.teamlist;
                break;
        }
        for (int i = 0; i < enemylist.Count; i++)
        {
            if (enemylist[i].id > 0)
            {
                var h = GameManager.localdata.GetHeroInfo(enemylist[i].id);
                if (!heroinfolist.Contains(h))
                {
                    heroinfolist.Add(h);
                }
            }
        }
        for (int i = 0; i < heroinfolist.Count; i++)
        {
            if (heroinfolist[i].weapon != "0")
            {
                var fx = (GameObject)Resources.Load("sgry/weapon/" + heroinfolist[i].weapon);
                var fxinstance = GameObject.Instantiate(fx);
                GameObject.Destroy(fxinstance);
            }
            for (int j = 0; j < heroinfolist[i].skilllist.Count; j++)
            {
                var si = GameManager.localdata.GetSkillInfo(heroinfolist[i].skilllist[j]);
                if (si.weapon != "0")
                {
                    var fx = (GameObject)Resources.Load("sgry/weapon/" + si.weapon);
                    if (fx == null)
                    {
                        Debug.LogError("没有武器" + si.name);
                    }
                    var fxinstance = GameObject.Instantiate(fx);
                    GameObject.Destroy(fxinstance);
                }
                if (si.hitfx != "0")
                {
                    var fx = (GameObject)Resources.Load("sgry/fx/" + si.hitfx);
                    if (fx == null)
                    {
                        Debug.LogError("没有武器" + si.name);
                    }
                    var fxinstance = GameObject.Instantiate(fx);
                    GameObject.Destroy(fxinstance);
                }
            }
        }
    }
    /// <summary>
    /// The guide uses a fixed enemy roster built in code, then continues through the test loader.
    /// </summary>
    private void LoadOverGuide()
    {
        enemylisttest = new List<HeroIDLV>();
        enemylisttest.Add(new HeroIDLV(210, 1, 0));
        enemylisttest.Add(new HeroIDLV(201, 1, 0));
        enemylisttest.Add(new HeroIDLV(203, 1, 0));
        enemylisttest.Add(new HeroIDLV(202, 1, 0));
        enemylisttest.Add(new HeroIDLV(204, 1, 0));
        enemylisttest.Add(new HeroIDLV(209, 1, 0));
        LoadOverTest();
    }

    /// <summary>
    /// Load callback for test and guide battles. Unlike LoadOver, it spawns enemies from
    /// enemylisttest, places one special enemy in slot 7 with fixed stats, and leaves the enemy
    /// header on the battle panel unset.
    /// </summary>
    private void LoadOverTest()
    {
        // The host object is made once and reused; its OnUpdate hook is what drives Update.
        if (mono == null)
        {
            mono = new GameObject("BattleManager").AddComponent<MonoComponent>();
            mono.OnUpdate = Update;
        }

        // The scene must contain objects named "bg", "bgRight", "selfpos" and "enemypos".
        // GameObject.Find returns null for a missing name, and these lines then throw.
        bglist.Add(GameObject.Find("bg").GetComponent<SpriteRenderer>());
        bglist.Add(GameObject.Find("bgRight").GetComponent<SpriteRenderer>());
        MainMenu.GetInstance().Show(false);
        // Marker children are read in hierarchy order, so child i is the spawn point for roster
        // index i.
        var selfpos = GameObject.Find("selfpos").transform;
        foreach (Transform item in selfpos)
        {
            selfposlist.Add(item.position);
        }
        var enemypos = GameObject.Find("enemypos").transform;
        foreach (Transform item in enemypos)
        {
            enemyposlist.Add(item.position);
        }
        // The player's team is spawned first, so it comes before the enemies in herolist.
        InitSelf();

        for (int i = 0; i < enemylisttest.Count; i++)
        {
            if (enemylisttest[i].id != 0)
            {
                var prefab = (GameObject)Resources.Load("sgry/hero0" + enemylisttest[i].id);
                var go = GameObject.Instantiate(prefab);
                go.transform.position = enemyposlist[i];
                var h = go.AddComponent<Hero>();
                h.teamtype = TeamType.ENEMY;
                h.roletype = RoleType.HERO;
                h.Init(enemylisttest[i].id, i + 1);
                h.InitAttribute(enemylisttest[i].lv, enemylisttest[i].star, enemylisttest[i].additionList);
                herolist.Add(h);
                h.EnterScene();
            }
        }
        //Init特殊英雄
        enemylisttest.Clear();
        // The special enemy gets stats from GetSpecialHeroAtt(1, 1, false) and
        // GetSpecialHeroAttNum(3, false) and is tracked outside herolist.
        var special = InitHero(GameManager.GetInstance().GetSpecialHeroID(3), enemyposlist[7]);
        special.teamtype = TeamType.ENEMY;
        special.roletype = RoleType.HERO;
        special.Init(GameManager.GetInstance().GetSpecialHeroID(3), 2);
        special.attribute.att = GameManager.GetInstance().GetSpecialHeroAtt(1, 1, false);
        special.attribute.attnum = GameManager.GetInstance().GetSpecialHeroAttNum(3, false);

        specialherolist.Add(special);
        special.EnterScene();

        BattlePanel.GetInstance().Show(true);
        BattlePanel.GetInstance().HideBattleUI(true);
        AudioManager.GetInstance().ChangeBGM("bg_battle");
        battleprogress = BattleProgress.READY;
        waitStart();
    }


    /// <summary>
    /// Load callback for level, daily, arena and country battles. It builds the position lists,
    /// spawns the player's team, the enemy roster and up to three special enemies, fills the panel
    /// header and then calls waitStart.
    /// </summary>
    private void LoadOver()
    {
        if (mono == null)
        {
            mono = new GameObject("BattleManager").AddComponent<MonoComponent>();
            mono.OnUpdate = Update;
        }

        bglist.Add(GameObject.Find("bg").GetComponent<SpriteRenderer>());
        bglist.Add(GameObject.Find("bgRight").GetComponent<SpriteRenderer>());
        MainMenu.GetInstance().Show(false);
        var selfpos = GameObject.Find("selfpos").transform;
        foreach (Transform item in selfpos)
        {
            selfposlist.Add(item.position);
        }
        var enemypos = GameObject.Find("enemypos").transform;
        foreach (Transform item in enemypos)
        {
            enemyposlist.Add(item.position);
        }
        InitSelf();

        List<HeroIDLV> enemylist = new List<HeroIDLV>();
        // AI battle kinds take the enemy team from currentAI. Everything else uses currentlevel,
        // which must then be set.
        if (battletype == BattleType.AI || battletype == BattleType.AICOUNTRY || battletype == BattleType.AICOUNTRYBACK || battletype == BattleType.AICOUNTRYSPECIAL)
        {
            enemylist = currentAI.teamlist;
        }
        else
        {
            enemylist = currentlevel.teamlist;
        }
        // Slots with id 0 stay empty, and Init receives the slot index plus one.
        for (int i = 0; i < enemylist.Count; i++)
        {
            if (enemylist[i].id != 0)
            {
                var h = InitHero(enemylist[i].id, enemyposlist[i]);
                h.teamtype = TeamType.ENEMY;
                h.roletype = RoleType.HERO;
                h.Init(enemylist[i].id, i + 1);
                h.InitAttribute(enemylist[i].lv, enemylist[i].star, enemylist[i].additionList);
                herolist.Add(h);
                h.EnterScene();
            }
        }
        List<HeroIDLV> specialenemylist = new List<HeroIDLV>();
        if (battletype == BattleType.AI || battletype == BattleType.AICOUNTRY || battletype == BattleType.AICOUNTRYBACK || battletype == BattleType.AICOUNTRYSPECIAL)
        {
            specialenemylist = currentAI.specialherolist;
        }
        else
        {
            specialenemylist = currentlevel.specialherolist;
        }

        // Slots 6 to 8 map to entries 0 to 2 of the special list, which must hold at least three
        // entries. A star of 0 leaves the slot empty. Stats come from GetSpecialHeroAtt and
        // GetSpecialHeroAttNum rather than InitAttribute.
        for (int i = 6; i < 9; i++)
        {
            int star = specialenemylist[i - 6].star;
            int lv = specialenemylist[i - 6].lv;
            if (star > 0)
            {
                var h = InitHero(GameManager.GetInstance().GetSpecialHeroID(star), enemyposlist[i]);
                h.teamtype = TeamType.ENEMY;
                h.roletype = RoleType.HERO;
                h.Init(GameManager.GetInstance().GetSpecialHeroID(star), i + 1);

                h.attribute.att = GameManager.GetInstance().GetSpecialHeroAtt(lv, star, false);
                h.attribute.attnum = GameManager.GetInstance().GetSpecialHeroAttNum(star, false);
                h.attribute.lv = lv;
                h.attribute.star = star;

                specialherolist.Add(h);
                h.EnterScene();
            }
        }

        //Init BattlePanel
        BattlePanel.GetInstance().Show(true);
        // For levels, the header shows the level name, the icon of GetShowHero and the fight
        // power. For AI battles it shows the AI's name, its best hero's icon and its fight power.
        switch (battletype)
        {
            case BattleType.LEVEL:
            case BattleType.Daily:
                BattlePanel.GetInstance().SetEnemy(currentlevel.name, GameManager.localdata.GetHeroInfo(currentlevel.GetShowHero().id).icon, currentlevel.GetFightPower() + "");
                break;
            case BattleType.AI:
            case BattleType.AICOUNTRY:
            case BattleType.AICOUNTRYBACK:
            case BattleType.AICOUNTRYSPECIAL:
                BattlePanel.GetInstance().SetEnemy(currentAI.name, currentAI.GetBestHero().icon, currentAI.GetFightPower() + "");
                break;
        }

        BattlePanel.GetInstance().HideBattleUI(true);

        AudioManager.GetInstance().ChangeBGM("bg_battle");



        battleprogress = BattleProgress.READY;
        waitStart();

    }
    /// <summary>
    /// Returns the first SELF hero still in herolist with the given info id, or null.
    /// </summary>
    public Hero GetHeroByID(int id)
    {
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].teamtype == TeamType.SELF)
            {
                if (herolist[i].info.id == id)
                {
                    return herolist[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Lists all heroes of both teams, living, dead and special, bubble-sorted by dps from highest
    /// to lowest; equal dps keeps list order.
    /// </summary>
    public List<Hero> GetDpsHeroList()
    {
        var re = new List<Hero>();
        for (int i = 0; i < herolist.Count; i++)
        {
            re.Add(herolist[i]);
        }
        for (int i = 0; i < deadherolist.Count; i++)
        {
            re.Add(deadherolist[i]);
        }
        for (int i = 0; i < specialherolist.Count; i++)
        {
            re.Add(specialherolist[i]);
        }
        for (int i = 0; i < re.Count; i++)
        {
            for (int j = 0; j < re.Count - 1 - i; j++)
            {
                if (re[j].attribute.dps < re[j + 1].attribute.dps)
                {
                    Hero temp = re[j];
                    re[j] = re[j + 1];
                    re[j + 1] = temp;
                }
            }
        }
        return re;
    }
    /// <summary>
    /// Prepares the start. It sets the fight-loss totals and resets the timer to 120 and the camera
    /// size to 5. If the guide is unfinished, GameManager.CheckGuide takes over. On the level in
    /// UnlockLevel[2] with account.guide[3] still 0, the speed unlock panel opens. Otherwise the
    /// pre-battle dialog may play before StartMove. The first two branches do not call StartMove
    /// here.
    /// </summary>
    private void waitStart()
    {

        SetFightLoseAll();
        BattlePanel.GetInstance().RefreshPKInfo();
        timeCount = 120;
        BattlePanel.GetInstance().RefreshTime((int)Mathf.Ceil(timeCount));
        Camera.main.orthographicSize = 5f;
        if (!Guide01.GetInstance().guideOver)
        {
            GameManager.GetInstance().CheckGuide();
        }
        else if (battletype == BattleType.LEVEL && currentlevel != null && currentlevel.id == GameManager.GetInstance().UnlockLevel[2] && GameManager.savedata.account.guide[3] == 0)
        {
            UnlockSpAndAutoPanel.GetInstance().Refresh(UnlockBtnType.Speed);
        }
        else
        {


            // The BEFOREBATTLE dialog is tried only for non-level battles, the newest level or a
            // Normal game type. When CheckTalk returns false, StartMove runs directly; otherwise
            // it runs from the dialog callback.
            if (currentlevel == null || GameManager.savedata.NewLevelID == currentlevel.id || GameManager.GetInstance().gameType == GameType.Normal)
            {
                if (DialogPanel.GetInstance().CheckTalk(DialogStep.BEFOREBATTLE, () =>
                {
                    StartMove();
                }))
                {

                }
                else
                {

                    StartMove();
                }
            }
            else
            {
                StartMove();
            }
        }

    }
    /// <summary>
    /// Shows the speed and auto buttons, then follows the same dialog-or-start rule as waitStart
    /// under its own condition. currentlevel must not be null here, because its id is read.
    /// </summary>
    public void CheckDialog()
    {
        BattlePanel.GetInstance().ShowSpeedAndAuto();
        if (GameManager.savedata.NewLevelID == currentlevel.id || GameManager.GetInstance().gameType != GameType.GameTest)
        {
            if (DialogPanel.GetInstance().CheckTalk(DialogStep.BEFOREBATTLE, () =>
            {
                StartMove();
            }))
            {

            }
            else
            {

                StartMove();
            }
        }
        else
        {
            StartMove();
        }
    }
    /// <summary>
    /// Starts only from READY; the move coroutine runs on mono.
    /// </summary>
    public void StartMove()
    {
        if (battleprogress != BattleProgress.READY)
        {
            return;
        }
        mono.StartCoroutine(waitStartMove());
    }
    /// <summary>
    /// After 0.7 s, heroes that can use a start skill play their buff animation one at a time, with
    /// idle queued after it. Each is polled every 0.1 s until CanUseStartSkill turns false, and 0.6
    /// s more passes before the next. Then every hero runs CheckStartSkill and the fight begins.
    /// </summary>
    IEnumerator waitStartMove()
    {
        yield return new WaitForSeconds(0.7f);


        //移动之前干回复
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].CanUseStartSkill())
            {
                herolist[i].SetAniamtion(herolist[i].buffanim, true, false);
                herolist[i].AddAniamtion(herolist[i].idleanim, herolist[i].getAnimationLength(herolist[i].buffanim));
                while (herolist[i].CanUseStartSkill())
                {
                    yield return new WaitForSeconds(0.1f);
                }
                yield return new WaitForSeconds(0.6f);
            }
        }

        for (int i = 0; i < herolist.Count; i++)
        {
            herolist[i].CheckStartSkill(true, true);
        }

        BattlePanel.GetInstance().HideBattleUI(false);
        StartProcess();
    }
    /// <summary>
    /// Switches to FIGHTING, applies the chosen speed and the auto button, and zooms the camera
    /// from size 6 to 3.2 over 1.5 s after a 1.7 s delay. EndBattle and GiveUp kill this tween
    /// through its camera target.
    /// </summary>
    private void StartProcess()
    {
        BattlePanel.GetInstance().StartBattle();
        battleprogress = BattleProgress.FIGHTING;
        RefreshSpeed();
        BattlePanel.GetInstance().RefreshAutoBtn(auto);
        Camera.main.DOOrthoSize(3.2f, 1.5f).ChangeStartValue(6, -1).SetDelay(1.7f).OnComplete(() =>
        {
        });
    }

    /// <summary>
    /// Passing true darkens every background to gray 68/255 and stops a running fade. Passing false
    /// starts BGAnim to fade them back to white.
    /// </summary>
    public void UseSkill(bool b)
    {
        if (b)
        {
            for (int i = 0; i < bglist.Count; i++)
            {
                bglist[i].color = new Color(68f / 255f, 68f / 255f, 68f / 255f);
            }

            if (bganim != null)
            {
                mono.StopCoroutine(bganim);
            }
        }
        else
        {
            bganim = mono.StartCoroutine(BGAnim());
        }
    }

    /// <summary>
    /// After 1 s, each background moves a deltaTime fraction toward white per fixed-update wait, so
    /// the fade slows as it nears white and follows the time scale. It reads entries 0 and 1, so
    /// two backgrounds must be registered.
    /// </summary>
    IEnumerator BGAnim()
    {
        yield return new WaitForSeconds(1f);

        while (bglist[0].color != Color.white || bglist[1].color != Color.white)
        {
            for (int i = 0; i < bglist.Count; i++)
            {
                bglist[i].color = Color.Lerp(bglist[i].color, Color.white, 1f * Time.deltaTime);
            }
            yield return new WaitForFixedUpdate();
        }
    }

    void BuffSkillRound()
    {

    }
    /// <summary>
    /// Finds a living hero by its transform. It returns null for soldiers and for dead or special
    /// heroes.
    /// </summary>
    public Hero GetHeroByTrans(Transform t)
    {
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].transform == t)
            {
                return herolist[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Applies a skill to a prepared target list: buffs first, then damage or healing. Roles marked
    /// dead are skipped in both passes.
    /// </summary>
    public void SkillAttack(Role attacker, SkillInfo skill, List<Role> targetlist)
    {
        if (skill.bufftype != BuffType.NULL)
        {
            // addBuff keeps one representative role per team whose leader has no HP left, so a
            // team that lost its hero still shows one buff label. Example: three soldiers of a
            // dead hero give one entry, the first of them in the list.
            List<Role> addBuff = new List<Role>();
            for (int i = 0; i < targetlist.Count; i++)
            {
                if (targetlist[i].GetLeader().attribute.hp <= 0)
                {
                    bool added = false;
                    for (int j = 0; j < addBuff.Count; j++)
                    {
                        if (addBuff[j].GetLeader() == targetlist[i].GetLeader())
                        {
                            added = true;
                            break;
                        }
                    }
                    if (!added)
                    {
                        addBuff.Add(targetlist[i]);
                    }
                }
            }
            for (int targetroleindex = 0; targetroleindex < targetlist.Count; targetroleindex++)
            {
                if (targetlist[targetroleindex].dead)
                    continue;
                AddBuf(attacker, skill.bufftype, skill.buffvalue, skill.bufftime, targetlist[targetroleindex]);
                if (skill.damagetype == DamageType.NULL || skill.damagetype == DamageType.BUFF)
                {
                    if (skill.hitfx != "0")
                    {
                        // Hit effects for pure buff skills are drawn one sorting step above the
                        // target.
                        InitFx(skill.hitfx, targetlist[targetroleindex].transform.position, targetlist[targetroleindex].skeleton.GetComponent<MeshRenderer>().sortingOrder + 1);
                    }

                }
                // Sounds and labels appear once per team: on the hero, or on the representative
                // when the hero is gone.
                if (targetlist[targetroleindex].IsHero() || addBuff.Contains(targetlist[targetroleindex]))
                {
                    bool good = skill.IsGoodBuff();
                    bool isteam = skill.IsTeamTarget();

                    var sound = skill.GetBuffSound(battleprogress);

                    var pos = targetlist[targetroleindex].transform.position + Vector3.up * 0.5f;
                    // Team buffs center their label on the team, except on a hero whose fighting
                    // flag is set, which keeps the spot 0.5 above its position.
                    if (isteam)
                    {
                        if (!(targetlist[targetroleindex].IsHero() && ((Hero)targetlist[targetroleindex]).fighting))
                        {
                            pos = targetlist[targetroleindex].GetTeamCenterPos();
                        }
                    }
                    if (sound != string.Empty)
                    {
                        AudioManager.GetInstance().PlaySound("battle/" + sound);
                    }

                    if (skill.GetBuffName() != string.Empty)
                    {
                        BattlePanel.GetInstance().InitAttribteChange(
                            skill.GetBuffName(),
                            good,
                            pos
                        );
                    }



                }
            }
        }


        // Damage and healing go through each role's own loseHp and recoverHp. The heal sound plays
        // once per cast, not once per target.
        if (skill.damagetype == DamageType.DAMAGE)
        {
            for (int targetroleindex = 0; targetroleindex < targetlist.Count; targetroleindex++)
            {
                if (targetlist[targetroleindex].dead)
                    continue;
                targetlist[targetroleindex].loseHp(attacker, skill);
            }
        }
        else if (skill.damagetype == DamageType.RECOVER)
        {
            AudioManager.GetInstance().PlaySound("battle/play_magic_cast23");
            for (int targetroleindex = 0; targetroleindex < targetlist.Count; targetroleindex++)
            {
                if (targetlist[targetroleindex].dead)
                    continue;
                targetlist[targetroleindex].recoverHp(attacker, skill);
            }


        }

    }
    /// <summary>
    /// Merges a buff into target.battlebufflist. STUN, POISON, BURN, GOD, INGOREDODGE and
    /// RECOVERDOWN do not stack: an existing buff of that type takes the new value and duration.
    /// CLEARDEBUFF removes every debuff and adds nothing. SHIELD clears the effect of older shields
    /// but keeps them and adds a new one. LOSEHP is never stored, and other types are always added.
    /// Example: a stun with 0.5 s left, hit by a 3 s stun, is reset to 3 s.
    /// </summary>
    public void AddBuf(Role attacker, BuffType bufftype, int buffvalue, float bufftime, Role target)
    {
        bool canadd = true;
        if (bufftype == BuffType.STUN || bufftype == BuffType.POISON || bufftype == BuffType.BURN || bufftype == BuffType.GOD || bufftype == BuffType.INGOREDODGE || bufftype == BuffType.RECOVERDOWN)
        {
            for (int j = 0; j < target.battlebufflist.Count; j++)
            {
                if (target.battlebufflist[j].bufftype == bufftype)
                {
                    target.battlebufflist[j].buffvalue = buffvalue;
                    target.battlebufflist[j].timecounting = bufftime;
                    canadd = false;
                }
            }
        }
        else if (bufftype == BuffType.CLEARDEBUFF)
        {
            //删除所有debuff
            for (int j = target.battlebufflist.Count - 1; j >= 0; j--)
            {

                // The list is walked from the end so RemoveAt does not skip entries, and each
                // debuff's Clear runs before it leaves the list.
                if (target.battlebufflist[j].IsDebuff())
                {
                    target.battlebufflist[j].Clear();
                    target.battlebufflist.RemoveAt(j);
                }
            }
            canadd = false;
        }
        else if (bufftype == BuffType.SHIELD)
        {
            for (int j = target.battlebufflist.Count - 1; j >= 0; j--)
            {
                if (target.battlebufflist[j].bufftype == bufftype)
                {
                    target.battlebufflist[j].ClearBuffFx();
                }
            }
        }
        else if (bufftype == BuffType.LOSEHP)
        {
            canadd = false;
        }

        if (canadd)
        {
            BattleBuff bb = new BattleBuff();
            bb.Init(attacker, target, bufftype, buffvalue, bufftime);
            target.battlebufflist.Add(bb);
        }
    }
    /// <summary>
    /// Spawns the player's side. Normal battles read the saved team list, with slot i going to
    /// selfposlist[i]. They add special heroes in slots 6 to 8 from special saves 1 to 3 when
    /// switched on, using the saved level and step for stats. The guide uses a fixed roster plus
    /// one special hero in slot 7.
    /// </summary>
    private void InitSelf()
    {
        if (battletype != BattleType.GUIDE)
        {
            var selflist = GameManager.savedata.account.teamlist;
            for (int i = 0; i < selflist.Count; i++)
            {
                if (selflist[i] != 0)
                {
                    var h = InitHero(selflist[i], selfposlist[i]);
                    h.teamtype = TeamType.SELF;
                    h.roletype = RoleType.HERO;
                    h.Init(selflist[i], i + 1);

                    herolist.Add(h);
                    h.EnterScene();

                }
            }
            //init特殊英雄
            for (int i = 6; i < 9; i++)
            {
                var specialSave = GameManager.savedata.GetSpecialHeroSave(i - 5);
                if (specialSave != null && specialSave.on)
                {
                    var h = InitHero(GameManager.GetInstance().GetSpecialHeroID(specialSave.step), selfposlist[i]);
                    h.teamtype = TeamType.SELF;
                    h.roletype = RoleType.HERO;
                    h.Init(GameManager.GetInstance().GetSpecialHeroID(specialSave.step), i + 1);

                    h.attribute.att = GameManager.GetInstance().GetSpecialHeroAtt(specialSave.lv, specialSave.step, false);
                    h.attribute.attnum = GameManager.GetInstance().GetSpecialHeroAttNum(specialSave.step, false);
                    h.attribute.lv = specialSave.lv;
                    h.attribute.star = specialSave.step;

                    specialherolist.Add(h);
                    h.EnterScene();
                }
                else
                {
                }
            }
        }
        else
        {
            var selflist = new List<HeroIDLV>();
            selflist.Add(new HeroIDLV(102, 1, 0));
            selflist.Add(new HeroIDLV(101, 1, 0));
            selflist.Add(new HeroIDLV(103, 1, 0));
            selflist.Add(new HeroIDLV(107, 1, 0));
            selflist.Add(new HeroIDLV(105, 1, 0));
            selflist.Add(new HeroIDLV(109, 1, 0));
            for (int i = 0; i < selflist.Count; i++)
            {
                if (selflist[i].id != 0)
                {
                    var prefab = (GameObject)Resources.Load("sgry/hero0" + selflist[i].id);
                    var go = GameObject.Instantiate(prefab);
                    go.transform.position = selfposlist[i];
                    var h = go.AddComponent<Hero>();
                    h.teamtype = TeamType.SELF;
                    h.roletype = RoleType.HERO;
                    h.Init(selflist[i].id, i + 1);
                    h.InitAttribute(selflist[i].lv, selflist[i].star, selflist[i].additionList);
                    herolist.Add(h);
                    h.EnterScene();

                }
            }

            var special = InitHero(GameManager.GetInstance().GetSpecialHeroID(3), selfposlist[7]);
            special.teamtype = TeamType.SELF;
            special.roletype = RoleType.HERO;
            special.Init(GameManager.GetInstance().GetSpecialHeroID(3), 2);

            special.attribute.att = GameManager.GetInstance().GetSpecialHeroAtt(1, 1, false);
            special.attribute.attnum = GameManager.GetInstance().GetSpecialHeroAttNum(3, false);

            specialherolist.Add(special);
            special.EnterScene();

        }
    }
    /// <summary>
    /// Adds two enemy helper heroes 3 units right of enemy slots 0 and 2 with InitAttribute(100,
    /// 100, ...). It holds READY during the HELP1 dialog, then resumes fighting and schedules
    /// InitHelp2.
    /// </summary>
    private void InitHelp()
    {
        var helplist = new List<int>();
        helplist.Add(201);
        helplist.Add(202);
        for (int i = 0; i < helplist.Count; i++)
        {
            var h = InitHero(helplist[i], enemyposlist[i == 0 ? 0 : 2] + Vector3.right * 3f);
            h.teamtype = TeamType.ENEMY;
            h.roletype = RoleType.HERO;

            h.Init(helplist[i], i + 1);
            h.InitAttribute(100, 100, new List<int>());
            herolist.Add(h);
            h.EnterScene();

        }
        battleprogress = BattleProgress.READY;
        DialogPanel.GetInstance().CheckTalk(DialogStep.HELP1, () =>
        {
            battleprogress = BattleProgress.FIGHTING;
            mono.StartCoroutine(InitHelp2());
        });
    }
    /// <summary>
    /// Ten scaled seconds later, adds two own helpers 3 units left of own slots 0 and 2 and pauses
    /// for HELP2 the same way.
    /// </summary>
    IEnumerator InitHelp2()
    {
        yield return new WaitForSeconds(10);
        var helplist = new List<int>();
        helplist.Add(103);
        helplist.Add(102);
        for (int i = 0; i < helplist.Count; i++)
        {
            var h = InitHero(helplist[i], selfposlist[i == 0 ? 0 : 2] + Vector3.left * 3f);
            h.teamtype = TeamType.SELF;
            h.roletype = RoleType.HERO;
            h.Init(helplist[i], i + 1);
            h.InitAttribute(100, 100, new List<int>());
            herolist.Add(h);
            h.EnterScene();

        }
        battleprogress = BattleProgress.READY;
        DialogPanel.GetInstance().CheckTalk(DialogStep.HELP2, () =>
        {
            battleprogress = BattleProgress.FIGHTING;
        });
    }

    /// <summary>
    /// Loads "sgry/hero0" plus the id, places the clone and adds a fresh Hero component; callers
    /// must then set team, role and Init. Example: id 105 loads "sgry/hero0105".
    /// </summary>
    private Hero InitHero(int id, Vector3 pos)
    {
        var prefab = (GameObject)Resources.Load("sgry/hero0" + id);
        var go = GameObject.Instantiate(prefab);
        go.transform.position = pos;
        var h = go.AddComponent<Hero>();
        return h;
    }

    /// <summary>
    /// Spawns an effect with the prefab's rotation and the given sorting order. For particle
    /// systems, the root and every child renderer get the order; otherwise the first child
    /// SpriteRenderer takes it, or failing that the first MeshRenderer. A missing prefab is logged
    /// and null is returned.
    /// </summary>
    public GameObject InitFx(string n, Vector3 pos, int order)
    {
        var prefab = (GameObject)Resources.Load("sgry/fx/" + n);
        if (prefab == null)
        {
            Debug.LogError(n + "特效不存在");
            return null;
        }
        GameObject go = GameObject.Instantiate(prefab, pos, prefab.transform.rotation);
        if (go.GetComponent<ParticleSystem>())
        {
            ParticleSystem fx = go.GetComponent<ParticleSystem>();
            fx.GetComponent<Renderer>().sortingOrder = order;
            ParticleSystem[] systems = go.GetComponentsInChildren<ParticleSystem>();
            foreach (var item in systems)
            {
                item.GetComponent<Renderer>().sortingOrder = order;
            }
        }
        else if (go.GetComponentInChildren<SpriteRenderer>())
        {
            go.GetComponentInChildren<SpriteRenderer>().sortingOrder = order;
        }
        else if (go.GetComponentInChildren<MeshRenderer>())
        {
            MeshRenderer mr = go.GetComponentInChildren<MeshRenderer>();
            mr.sortingOrder = order;
        }
        return go;
    }
    /// <summary>
    /// Spawns a weapon at pos and registers it in weaponlist so EndBattle disposes it.
    /// </summary>
    public Weapon InitWeapon(string s, Vector3 pos)
    {
        var prefab = (GameObject)Resources.Load("sgry/weapon/" + s);
        GameObject go = GameObject.Instantiate(prefab, pos, prefab.transform.rotation);
        Weapon w = go.GetComponent<Weapon>();
        weaponlist.Add(w);
        return w;
    }

}
