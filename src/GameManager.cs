/*
 * Boots the game and holds the static table data and save that other code reads. Awake sets the
 * instance, reads the tables from "data" and loads the save. If none loads it creates and writes a
 * new one; an old save starts a new day instead. It then initializes payment and adds three UI
 * packages. Start runs the first guide battle or opens the main menu. The remaining methods work
 * out special hero stats, credit rewards into the save, spend money and build display text.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 游戏入口：读表、读档(新的一天重新开始每日次数)、支付初始化、加载UI包，然后进新手战斗或主界面
/// </summary>
public class GameManager : MonoBehaviour
{
    public static LocalData localdata;
    public static SaveData savedata;

    private static GameManager instance;

    //每个关卡每天的挑战次数
    public int MaxLevelChallengeTimes = 3;
    //武将最高等级
    public int HeroMaxLevel = 100;
    //解锁功能的关卡：[0]大能命星，[1]国家任务的引导，[2]加速和自动施法
    public int[] UnlockLevel = new int[] { 4, 6, 3 };
    /// <summary>
    /// Left unset it is GameType.Normal, the enum's zero value, which the enum marks as the release
    /// game.
    /// </summary>
    public GameType gameType;

    /// <summary>
    /// Returns null until this component's Awake has run.
    /// </summary>
    public static GameManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        localdata = new LocalData();
        localdata.Init("data");

        // When Load gives null, a fresh save is created and written at once.
        savedata = SaveData.Load();
        if (savedata == null)
        {
            savedata = SaveData.NewSave();
            savedata.Save();
        }
        else if (savedata.account.day < System.DateTime.Today)
        {
            // Runs only for an existing save whose stored day is an earlier date; a save just
            // created above skips it.
            savedata.NewDay();
        }

        GSDKpay.GetInstance().Init();

        UIPackage.AddPackage("UI/Lib");
        UIPackage.AddPackage("UI/battle");
        UIPackage.AddPackage("UI/main");
    }

    void Start()
    {
        // guide[0] stays 0 until the first guide is done, so a new player goes straight into the
        // guide battle.
        if (savedata.account.guide[0] == 0)
        {
            BattleManager.GetInstance().StartBattle();
        }
        else
        {
            MainMenu.GetInstance().Show(true);
        }
    }

    /// <summary>
    /// 加载界面的提示分组：第i组在引导i+1完成后才出现
    /// </summary>
    public bool[] loadingBoolList
    {
        get
        {
            // guide[0] is skipped and entry i reads guide[i+1]; for example guide {1,1,0} gives
            // {true,false}.
            bool[] list = new bool[savedata.account.guide.Length - 1];
            for (int i = 0; i < list.Length; i++)
            {
                list[i] = savedata.account.guide[i + 1] > 0;
            }
            return list;
        }
    }

    /// <summary>
    /// 新手战斗引导按当前页往下走(显示这一页或开战)
    /// </summary>
    public void CheckGuide()
    {
        Guide01.GetInstance().UpdateGuide(false);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    //-------------------大能命星(SpecialHero表只有一行，各阶段名字在name里)

    /// <summary>
    /// 大能命星这一阶段的武将ID(Hero表1001-1003，和SpecialHeroUI里的形象一致)
    /// </summary>
    public int GetSpecialHeroID(int step)
    {
        // Step 1 gives 1001 and step 3 gives 1003; step is not range-checked.
        return 1000 + step;
    }

    /// <summary>
    /// 攻击力：基础+每级+每阶，stepUp为true时算升阶之后的
    /// </summary>
    public int GetSpecialHeroAtt(int lv, int step, bool stepUp)
    {
        // Only row 0 of the table is ever read.
        SpecialHeroInfo info = localdata.specialherolist[0];
        if (stepUp)
        {
            step++;
        }
        // For example att 100, attLv 10, attStep 50, lv 5, step 2: 100 + 40 + 50 = 190. With
        // stepUp, step becomes 3 and the result is 240.
        return info.att + info.attLv * (lv - 1) + info.attStep * (step - 1);
    }

    /// <summary>
    /// 一次攻击的目标数，stepUp为true时算升阶之后的
    /// </summary>
    public int GetSpecialHeroAttNum(int step, bool stepUp)
    {
        SpecialHeroInfo info = localdata.specialherolist[0];
        if (stepUp)
        {
            step++;
        }
        // attNum is 0-based, so step 1 reads attNum[0]; a step past attNum.Count, including stepUp
        // at the last step, throws ArgumentOutOfRangeException.
        return info.attNum[step - 1];
    }

    /// <summary>
    /// 战力：攻击力x目标数
    /// </summary>
    public int GetSpecialPower(int lv, int step)
    {
        // Uses the current step only; with the numbers above it is 190 × attNum[1].
        return GetSpecialHeroAtt(lv, step, false) * GetSpecialHeroAttNum(step, false);
    }

    //-------------------武将

    public Attribute GetHeroAttribute(HeroSave save)
    {
        Attribute attribute = new Attribute();
        attribute.Init(null, save.GetInfo(), save.lv, save.star, new List<int>());
        return attribute;
    }

    //-------------------奖励和钱

    /// <summary>
    /// 把奖励放进存档，save为true时写档
    /// </summary>
    public List<RewardProcess> ToGetReward(List<Reward> rewardlist, bool save)
    {
        // Holds one RewardProcess per reward in the same order, so callers can pair results with
        // rewardlist by index.
        List<RewardProcess> processlist = new List<RewardProcess>();
        for (int i = 0; i < rewardlist.Count; i++)
        {
            Reward r = rewardlist[i];
            // Types with no case below, such as NULL, change nothing and keep this Normal entry.
            RewardProcess process = new RewardProcess(r, RewardActionType.Normal);
            switch (r.type)
            {
                case RewardType.Coin:
                    savedata.account.coin += r.count;
                    break;
                case RewardType.Diamond:
                    savedata.account.diamond += r.count;
                    break;
                case RewardType.Power:
                    savedata.account.power += r.count;
                    break;
                case RewardType.Material:
                    savedata.AddMaterial(r.id, r.count);
                    break;
                case RewardType.Chest:
                    savedata.AddChest(r.id, r.count);
                    break;
                case RewardType.Hero:
                    process = GetHero(r);
                    break;
                case RewardType.HeroPiece:
                    process = GetHeroPiece(r);
                    break;
                case RewardType.EquipPiece:
                    process = GetEquipPiece(r);
                    break;
            }
            processlist.Add(process);
        }
        // With save false nothing is written here, so the caller decides when the credited rewards
        // reach disk.
        if (save)
        {
            savedata.Save();
        }
        return processlist;
    }

    //没有的武将直接得到，已有的变成碎片(合成一个武将所需的数量)
    private RewardProcess GetHero(Reward r)
    {
        HeroSave herosave = savedata.GetHeroSave(r.id);
        // compose is GetComposeAllCount for the hero's quality. For example, with compose 30 a new
        // hero with count 3 gives the hero plus 60 pieces, and an owned hero with count 2 gets 60
        // pieces.
        int compose = localdata.GetComposeAllCount(localdata.GetHeroInfo(r.id).quality, 0);
        RewardProcess process;
        if (herosave == null)
        {
            herosave = savedata.AddHero(r.id);
            herosave.piece += compose * (r.count - 1);
            process = new RewardProcess(r, RewardActionType.NewHero);
        }
        else
        {
            herosave.piece += compose * r.count;
            process = new RewardProcess(r, RewardActionType.HeroToPiece);
        }
        process.SetHeroSave(herosave);
        return process;
    }

    //已有的武将加碎片；没有的武将碎片够了就合成(合成一个武将的数量为PieceCompose表该品质的第一个数)
    private RewardProcess GetHeroPiece(Reward r)
    {
        RewardProcess process = new RewardProcess(r, RewardActionType.Normal);
        HeroSave herosave = savedata.GetHeroSave(r.id);
        if (herosave != null)
        {
            herosave.piece += r.count;
            process.SetHeroSave(herosave);
            return process;
        }
        // Unowned heroes pool pieces in heropiecelist. For example, with 25 held, 10 gained and
        // compose 30, the total 35 ≥ 30 removes the pool entry and the new hero starts with 5
        // pieces.
        PieceSave piece = savedata.GetPiece(savedata.heropiecelist, r.id);
        piece.count += r.count;
        int compose = localdata.GetComposeAllCount(localdata.GetHeroInfo(r.id).quality, 0);
        if (piece.count >= compose)
        {
            savedata.heropiecelist.Remove(piece);
            herosave = savedata.AddHero(r.id);
            herosave.piece = piece.count - compose;
            process = new RewardProcess(r, RewardActionType.NewHero);
            // unlockid is set only when pieces compose a new hero; GetHero never sets it.
            process.unlockid = r.id;
            process.SetHeroSave(herosave);
        }
        // Below compose the result stays Normal with no save attached.
        return process;
    }

    //已有的装备加碎片；没有的装备碎片够了就合成
    private RewardProcess GetEquipPiece(Reward r)
    {
        RewardProcess process = new RewardProcess(r, RewardActionType.Normal);
        EquipSave equipsave = savedata.GetEquipSave(r.id);
        if (equipsave != null)
        {
            equipsave.piece += r.count;
            process.SetEquipSave(equipsave);
            return process;
        }
        // Pools pieces the same way as heroes, in equippiecelist, with the equipment's quality
        // deciding compose.
        PieceSave piece = savedata.GetPiece(savedata.equippiecelist, r.id);
        piece.count += r.count;
        int compose = localdata.GetComposeAllCount(localdata.GetEquipInfo(r.id).quality, 0);
        if (piece.count >= compose)
        {
            savedata.equippiecelist.Remove(piece);
            equipsave = savedata.AddEquip(r.id);
            equipsave.piece = piece.count - compose;
            process = new RewardProcess(r, RewardActionType.NewEquip);
            process.unlockid = r.id;
            process.SetEquipSave(equipsave);
        }
        return process;
    }

    /// <summary>
    /// 钱够就扣掉并返回true，不够就提示并返回false。type 1铜钱 2元宝；panel为true时用提示框，否则飘字
    /// </summary>
    public bool IsMoneyEnough(int type, int num, bool panel = false)
    {
        // Any type other than 1 is treated as diamonds.
        string text;
        if (type == 1)
        {
            if (savedata.account.coin >= num)
            {
                // The deduction is saved at once, for example coin 500 and num 300 leave 200. On
                // failure nothing changes and false is returned.
                savedata.account.coin -= num;
                savedata.Save();
                return true;
            }
            text = "铜钱不足！";
        }
        else
        {
            if (savedata.account.diamond >= num)
            {
                savedata.account.diamond -= num;
                savedata.Save();
                return true;
            }
            text = "元宝不足！";
        }
        if (panel)
        {
            NoticePanel.GetInstance().Refresh(text, false);
        }
        else
        {
            UIManager.GetInstance().Notice(text, 1);
        }
        return false;
    }

    //-------------------文字

    /// <summary>
    /// 章节数字的中文：1->一，12->十二，25->二十五
    /// </summary>
    public string GetNumText(int n)
    {
        // Covers 0 to 99: 10 gives 十, 20 gives 二十, 25 gives 二十五. 100 or more, or a negative n,
        // indexes outside nums and throws.
        string[] nums = new string[] { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        if (n < 10)
        {
            return nums[n];
        }
        string text = n / 10 == 1 ? "十" : nums[n / 10] + "十";
        if (n % 10 > 0)
        {
            text += nums[n % 10];
        }
        return text;
    }

    /// <summary>
    /// 富文本里的铜钱、元宝、能量图标
    /// </summary>
    public string GetPictrue(RewardType type)
    {
        // Every type other than Diamond and Power, Coin included, gets the coin icon.
        string icon = "UI_zjm_tqb";
        if (type == RewardType.Diamond)
        {
            icon = "UI_zjm_ybb";
        }
        else if (type == RewardType.Power)
        {
            icon = "UI_zjm_nlb";
        }
        // Builds a FairyGUI rich-text img tag that points at the icon in the Lib package and is
        // drawn at 40 by 40.
        return "<img src = 'ui://Lib/" + icon + "' width='40' height='40'/>";
    }
}
