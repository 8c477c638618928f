/*
 * Holds the player's whole saved state as public fields and lists, which LitJson maps to and from
 * one JSON file, along with the operations that change them. Load returns null when the file is
 * absent. NewSave builds a starting state whose shops and country content are generated from the
 * static tables in GameManager.localdata. Lookups scan the lists linearly by id: most return null
 * on a miss, while GetPiece and GetLevelSave create and append an entry instead. Many mutators end
 * with Save, which rewrites the whole file, but AddHero, AddEquip, AddMaterial, AddChest and the
 * Refresh methods do not, so their changes reach disk only at the next save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// 整个存档，存在persistentDataPath下的一个json文件里
/// </summary>
public class SaveData
{
    public const string FileName = "save.json";

    public AccountSave account = new AccountSave();
    public DailyTaskProgressSave dailytaskprogress = new DailyTaskProgressSave();

    public List<HeroSave> herolist = new List<HeroSave>();
    public List<PieceSave> heropiecelist = new List<PieceSave>();
    public List<EquipSave> equiplist = new List<EquipSave>();
    public List<PieceSave> equippiecelist = new List<PieceSave>();
    public List<MaterialSave> materiallist = new List<MaterialSave>();
    public List<ChestSave> chestlist = new List<ChestSave>();
    public List<LevelSave> levellist = new List<LevelSave>();
    public List<SpecialHeroSave> specialherolist = new List<SpecialHeroSave>();
    public List<TrainSave> trainlist = new List<TrainSave>();
    public List<ShopSave> rankshoplist = new List<ShopSave>();
    public List<ShopSave> mysteryshoplist = new List<ShopSave>();
    public List<CountryFightSave> countryfightlist = new List<CountryFightSave>();
    public List<CountryFightRecordSave> countryfightrecordlist = new List<CountryFightRecordSave>();
    public List<CountrySpecialFightSave> countryspecialfightlist = new List<CountrySpecialFightSave>();
    public List<CountryMissionSave> countrymissionlist = new List<CountryMissionSave>();
    public List<paystrInfo> paystrlist = new List<paystrInfo>();

    public static string GetPath()
    {
        return Path.Combine(Application.persistentDataPath, FileName);
    }

    /// <summary>
    /// 读档，没有存档时返回null
    /// </summary>
    public static SaveData Load()
    {
        string path = GetPath();
        // A missing file gives null. A file that exists but cannot be parsed is not handled here,
        // so the LitJson exception reaches the caller.
        if (!File.Exists(path))
        {
            return null;
        }
        return JsonMapper.ToObject<SaveData>(File.ReadAllText(path));
    }

    /// <summary>
    /// 写档
    /// </summary>
    public void Save()
    {
        // CreateDirectory does nothing if the folder already exists, so calling it before every
        // write ensures WriteAllText has a folder. WriteAllText replaces the file's contents.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(GetPath(), JsonMapper.ToJson(this));
    }

    /// <summary>
    /// 新存档：新手战斗用的6个武将上阵，一些铜钱元宝，商店和国家任务
    /// </summary>
    public static SaveData NewSave()
    {
        SaveData data = new SaveData();
        // Each id becomes both a team slot, in this order, and an owned hero save. The order fixes
        // the positions IsOnBattle reports, so the first id is position 1.
        int[] team = new int[] { 102, 101, 103, 107, 105, 109 };
        for (int i = 0; i < team.Length; i++)
        {
            data.account.teamlist.Add(team[i]);
            data.herolist.Add(new HeroSave(team[i], 1, 0));
        }
        data.account.coin = 10000;
        data.account.diamond = 200;
        data.account.day = DateTime.Today;
        // Both refreshes read the static tables, so GameManager.localdata must be loaded before
        // NewSave runs.
        data.RefreshShop();
        data.RefreshCountry();
        return data;
    }

    /// <summary>
    /// 段位商店和神秘商店按表里的每一行各放一格
    /// </summary>
    public void RefreshShop()
    {
        // Slot ids restart at 1 in table order on every refresh, so the third table row becomes
        // slot 3. The shop detail panels find slots by this id.
        rankshoplist.Clear();
        List<ShopItemInfo> rankitems = GameManager.localdata.rankshopitemlist;
        for (int i = 0; i < rankitems.Count; i++)
        {
            rankshoplist.Add(NewShopSave(i + 1, rankitems[i]));
        }
        mysteryshoplist.Clear();
        List<ShopItemInfo> mysteryitems = GameManager.localdata.mysteryitemlist;
        for (int i = 0; i < mysteryitems.Count; i++)
        {
            mysteryshoplist.Add(NewShopSave(i + 1, mysteryitems[i]));
        }
    }

    private ShopSave NewShopSave(int id, ShopItemInfo info)
    {
        ShopSave save = new ShopSave();
        save.id = id;
        save.infoID = info.id;
        // A positive itemID in the table names the item directly. A value of 0 or less means a
        // random item is picked with the row's reward type and quality, and that pick can itself
        // be 0 when nothing matches.
        save.itemID = info.itemID > 0 ? info.itemID : RandomItemID(info.rewardType, info.quality);
        // The count is one entry of the row's count list, chosen uniformly. Random.Range with int
        // arguments excludes the upper bound, so a list of 3 gives index 0, 1 or 2. An empty list
        // gives index 0, and the access throws.
        save.count = info.count[UnityEngine.Random.Range(0, info.count.Count)];
        save.canbuy = true;
        return save;
    }

    //表里只给了品质的物品，随机选一个这个品质的
    private int RandomItemID(RewardType type, Quality quality)
    {
        // Heroes and hero pieces draw from the hero table, and chests are filtered by quality
        // here. A type with no case, or a quality with no rows, leaves the list empty and returns
        // 0.
        List<int> ids = new List<int>();
        switch (type)
        {
            case RewardType.Hero:
            case RewardType.HeroPiece:
                foreach (HeroInfo info in GameManager.localdata.GetHeroInfoByQuality(quality))
                {
                    ids.Add(info.id);
                }
                break;
            case RewardType.EquipPiece:
                foreach (EquipInfo info in GameManager.localdata.GetEquipInfoListByQuality(quality))
                {
                    ids.Add(info.id);
                }
                break;
            case RewardType.Material:
                foreach (MaterialInfo info in GameManager.localdata.GetMaterialByQuality(quality))
                {
                    ids.Add(info.id);
                }
                break;
            case RewardType.Chest:
                foreach (ChestInfo info in GameManager.localdata.chests)
                {
                    if (info.quality == quality)
                    {
                        ids.Add(info.id);
                    }
                }
                break;
        }
        if (ids.Count == 0)
        {
            return 0;
        }
        return ids[UnityEngine.Random.Range(0, ids.Count)];
    }

    /// <summary>
    /// 国家：每个有国家等级的AI一座城池，每个特殊战斗一座特殊城池，每个难度一个任务
    /// </summary>
    public void RefreshCountry()
    {
        // City ids are assigned 1, 2, 3 in the order qualifying AIs appear, and AIs with countryLv
        // 0 or less are skipped. For example, AIs with countryLv 0, 2 and 1 give city 1 at lv 2
        // and city 2 at lv 1.
        countryfightlist.Clear();
        List<AiInfo> ais = GameManager.localdata.ais;
        for (int i = 0; i < ais.Count; i++)
        {
            if (ais[i].countryLv > 0)
            {
                CountryFightSave save = new CountryFightSave();
                save.id = countryfightlist.Count + 1;
                save.aiID = ais[i].id;
                save.lv = ais[i].countryLv;
                countryfightlist.Add(save);
            }
        }

        countryspecialfightlist.Clear();
        List<CountrySpecialFightInfo> specials = GameManager.localdata.countryspecialfightlist;
        for (int i = 0; i < specials.Count; i++)
        {
            CountrySpecialFightSave save = new CountrySpecialFightSave();
            save.id = specials[i].id;
            // A special fight save keeps the table id, while its position id is its 1-based place
            // in table order.
            save.specialcityPositionID = i + 1;
            countryspecialfightlist.Add(save);
        }

        countrymissionlist.Clear();
        // Difficulties 1 to 3 each get at most one mission, picked at random from that
        // difficulty's rows. A difficulty with no rows is skipped, so mission ids stay
        // consecutive: only difficulties 1 and 3 having rows gives ids 1 and 2.
        for (int diff = 1; diff <= 3; diff++)
        {
            List<CountryMissionInfo> missions = GameManager.localdata.GetCountryMissionByDiff(diff);
            if (missions.Count > 0)
            {
                CountryMissionSave save = new CountryMissionSave();
                save.id = countrymissionlist.Count + 1;
                save.infoID = missions[UnityEngine.Random.Range(0, missions.Count)].id;
                save.state = 0;
                countrymissionlist.Add(save);
            }
        }
    }

    /// <summary>
    /// 新的一天：关卡挑战次数和每日任务进度清零，一座城池来抢我们(抢走打赢它能得的铜钱和能量，最多抢光)，写档
    /// </summary>
    public void NewDay()
    {
        account.day = DateTime.Today;
        // Only challenge counts reset; the stars each level has earned are kept.
        levellist.ForEach(l => l.challengeTimes = 0);
        dailytaskprogress = new DailyTaskProgressSave();
        // Needs at least one city from RefreshCountry: with an empty list, Random.Range(0, 0)
        // returns 0 and the indexing throws.
        CountryFightSave city = countryfightlist[UnityEngine.Random.Range(0, countryfightlist.Count)];
        CountryFightRecordSave record = new CountryFightRecordSave();
        record.id = countryfightrecordlist.Count + 1;
        record.aiID = city.aiID;
        record.fightTime = DateTime.Now;
        // The robbed amount is what beating a city of that level would pay out: every Coin and
        // Power entry is summed, and other reward types are ignored.
        foreach (Reward r in GameManager.localdata.GetCountryMineInfo(city.lv).rewardList)
        {
            if (r.type == RewardType.Coin)
            {
                record.robbedCoin += r.count;
            }
            else if (r.type == RewardType.Power)
            {
                record.robbedPower += r.count;
            }
        }
        // Clamping keeps balances from going below zero. If 300 coin is owed against a balance of
        // 120, 120 is robbed and the balance becomes 0. The record then stores 120, so a later
        // beat-back returns exactly what was taken.
        record.robbedCoin = Math.Min(record.robbedCoin, account.coin);
        record.robbedPower = Math.Min(record.robbedPower, account.power);
        account.coin -= record.robbedCoin;
        account.power -= record.robbedPower;
        countryfightrecordlist.Add(record);
        Save();
    }

    //-------------------引导

    public void SetGuide(int index, int value)
    {
        // index must already be within guide; the same holds for guidestep in SetGuideStep.
        account.guide[index] = value;
        Save();
    }

    public void SetGuideStep(int index, int step)
    {
        account.guidestep[index] = step;
        Save();
    }

    /// <summary>
    /// The progress already lives in dailytaskprogress, so saving only means writing the whole
    /// file.
    /// </summary>
    public void SaveDailyTaskProgress()
    {
        Save();
    }

    //-------------------武将

    public HeroSave GetHeroSave(int id)
    {
        for (int i = 0; i < herolist.Count; i++)
        {
            if (herolist[i].id == id)
            {
                return herolist[i];
            }
        }
        return null;
    }

    public HeroSave AddHero(int id)
    {
        // There is no duplicate check. Adding an owned hero appends a second entry, and
        // GetHeroSave keeps returning the first one. Nothing is written until a later Save.
        HeroSave save = new HeroSave(id, 1, 0);
        herolist.Add(save);
        return save;
    }

    /// <summary>
    /// 在阵容里的位置(1-6)，不在阵容里为0
    /// </summary>
    public int IsOnBattle(int heroid)
    {
        // Returns a 1-based position: a hero at teamlist index 2 gives 3.
        for (int i = 0; i < account.teamlist.Count; i++)
        {
            if (account.teamlist[i] == heroid)
            {
                return i + 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// 是否在进行中的国家任务里
    /// </summary>
    public bool IsOnCountryMission(int heroid)
    {
        for (int i = 0; i < countrymissionlist.Count; i++)
        {
            // Only missions in state 1 count; RefreshCountry creates missions in state 0.
            if (countrymissionlist[i].state == 1 && countrymissionlist[i].heroIdList.Contains(heroid))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Serves both heropiecelist and equippiecelist. A missing id gets a new entry with count 0
    /// appended, so callers never get null, but even a plain lookup can grow the list.
    /// </summary>
    public PieceSave GetPiece(List<PieceSave> list, int id)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == id)
            {
                return list[i];
            }
        }
        PieceSave save = new PieceSave();
        save.id = id;
        list.Add(save);
        return save;
    }

    //-------------------装备

    public EquipSave GetEquipSave(int id)
    {
        for (int i = 0; i < equiplist.Count; i++)
        {
            if (equiplist[i].id == id)
            {
                return equiplist[i];
            }
        }
        return null;
    }

    public EquipSave AddEquip(int id)
    {
        EquipSave save = new EquipSave(id, 1, 0);
        equiplist.Add(save);
        return save;
    }

    /// <summary>
    /// 这个品质的装备是否全都有了
    /// </summary>
    public bool HasAllEquipByQuality(Quality quality)
    {
        // A quality with no equipment rows returns true.
        List<EquipInfo> infolist = GameManager.localdata.GetEquipInfoListByQuality(quality);
        for (int i = 0; i < infolist.Count; i++)
        {
            if (GetEquipSave(infolist[i].id) == null)
            {
                return false;
            }
        }
        return true;
    }

    //-------------------材料、宝箱

    public MaterialSave GetMaterialSave(int id)
    {
        for (int i = 0; i < materiallist.Count; i++)
        {
            if (materiallist[i].id == id)
            {
                return materiallist[i];
            }
        }
        return null;
    }

    public void AddMaterial(int id, int count)
    {
        // An id not seen before starts at count 0, so the first add sets the count to the given
        // amount. AddChest works the same way.
        MaterialSave save = GetMaterialSave(id);
        if (save == null)
        {
            save = new MaterialSave();
            save.id = id;
            materiallist.Add(save);
        }
        save.count += count;
    }

    public ChestSave GetChestSave(int id)
    {
        for (int i = 0; i < chestlist.Count; i++)
        {
            if (chestlist[i].id == id)
            {
                return chestlist[i];
            }
        }
        return null;
    }

    public void AddChest(int id, int count)
    {
        ChestSave save = GetChestSave(id);
        if (save == null)
        {
            save = new ChestSave();
            save.id = id;
            chestlist.Add(save);
        }
        save.count += count;
    }

    //-------------------关卡

    /// <summary>
    /// 关卡存档，没打过的关卡给一个0星的新存档
    /// </summary>
    public LevelSave GetLevelSave(int id)
    {
        for (int i = 0; i < levellist.Count; i++)
        {
            if (levellist[i].id == id)
            {
                return levellist[i];
            }
        }
        // The appended save has only its id set and is written out at the next Save.
        LevelSave save = new LevelSave();
        save.id = id;
        levellist.Add(save);
        return save;
    }

    /// <summary>
    /// 最新的关卡：按地图顺序第一个还没有星的关卡
    /// </summary>
    public int NewLevelID
    {
        get
        {
            // Walks every map's levels in order and returns the first id that has no save with
            // star above 0. If every level has a star, it returns the last level's id; with no
            // levels at all, it returns 0. For example, levels 1, 2 and 3 with a star on level 1
            // only give 2.
            int last = 0;
            List<MapSceneInfo> maps = GameManager.localdata.mapscenes;
            for (int i = 0; i < maps.Count; i++)
            {
                for (int j = 0; j < maps[i].LevelList.Count; j++)
                {
                    int id = maps[i].LevelList[j].id;
                    last = id;
                    if (!levellist.Exists(l => l.id == id && l.star > 0))
                    {
                        return last;
                    }
                }
            }
            return last;
        }
    }

    //-------------------大能命星

    public SpecialHeroSave GetSpecialHeroSave(int id)
    {
        for (int i = 0; i < specialherolist.Count; i++)
        {
            if (specialherolist[i].id == id)
            {
                return specialherolist[i];
            }
        }
        return null;
    }

    public void AddSpecialHero(int id)
    {
        SpecialHeroSave save = new SpecialHeroSave();
        save.id = id;
        specialherolist.Add(save);
        Save();
    }

    public void UpToLvSpecialHeroSave(int id)
    {
        // The hero must already have been added with AddSpecialHero; otherwise the lookup returns
        // null and this line throws.
        GetSpecialHeroSave(id).lv++;
        Save();
    }

    //-------------------训练

    public TrainSave GetTrainSave(int posid)
    {
        for (int i = 0; i < trainlist.Count; i++)
        {
            if (trainlist[i].id == posid)
            {
                return trainlist[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 解锁训练位
    /// </summary>
    public void AddTrainSave(int posid)
    {
        TrainSave save = new TrainSave();
        save.id = posid;
        trainlist.Add(save);
        Save();
    }

    public void DeleteTrainSave(int posid)
    {
        // A posid with no slot passes null to Remove, which removes nothing, and the file is still
        // written.
        trainlist.Remove(GetTrainSave(posid));
        Save();
    }

    /// <summary>
    /// 武将开始训练到目标等级
    /// </summary>
    public void SetTrainHero(int posid, int heroid, int targetlv)
    {
        TrainSave save = GetTrainSave(posid);
        save.heroid = heroid;
        save.targetlv = targetlv;
        // The start time is stored as a local-time string in the current culture, and SetTrainOver
        // parses it back with DateTime.Parse in the same culture.
        save.traintime = DateTime.Now.ToString();
        Save();
    }

    /// <summary>
    /// 结束训练：武将得到训练时间够的等级，训练位空出来
    /// </summary>
    public void SetTrainOver(int posid)
    {
        TrainSave save = GetTrainSave(posid);
        if (save.heroid > 0)
        {
            HeroSave herosave = GetHeroSave(save.heroid);
            // Elapsed minutes since the start, together with the current and target level, go to
            // the table lookup that gives the hero's new level.
            float minutes = (float)(DateTime.Now - DateTime.Parse(save.traintime)).TotalMinutes;
            herosave.lv = GameManager.localdata.GetHeroLvByTime(herosave.lv, save.targetlv, minutes);
        }
        // The slot is cleared even when no hero was training, so the position stays unlocked but
        // empty; heroid 0 is what marks it empty.
        save.heroid = 0;
        save.targetlv = 0;
        save.traintime = string.Empty;
        Save();
    }

    public bool IsOnTrain(int heroid)
    {
        for (int i = 0; i < trainlist.Count; i++)
        {
            if (trainlist[i].heroid == heroid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 可以去训练的武将数：没在训练、没满级(onlyTeam为true时只算上阵的)
    /// </summary>
    public int GetCanTrainHeroNum(bool onlyTeam)
    {
        int num = 0;
        for (int i = 0; i < herolist.Count; i++)
        {
            if (onlyTeam && IsOnBattle(herolist[i].id) == 0)
            {
                continue;
            }
            // A hero counts only if it is not in any training slot and is below HeroMaxLevel. With
            // onlyTeam set, heroes outside the team are skipped first.
            if (!IsOnTrain(herolist[i].id) && herolist[i].lv < GameManager.GetInstance().HeroMaxLevel)
            {
                num++;
            }
        }
        return num;
    }

    //-------------------国家

    public CountryFightSave GetCountryFightSave(int id)
    {
        for (int i = 0; i < countryfightlist.Count; i++)
        {
            if (countryfightlist[i].id == id)
            {
                return countryfightlist[i];
            }
        }
        return null;
    }

    public CountryFightRecordSave GetCountryFightRecordSave(int id)
    {
        for (int i = 0; i < countryfightrecordlist.Count; i++)
        {
            if (countryfightrecordlist[i].id == id)
            {
                return countryfightrecordlist[i];
            }
        }
        return null;
    }

    public CountrySpecialFightSave GetCountrySpecialFightSave(int id)
    {
        for (int i = 0; i < countryspecialfightlist.Count; i++)
        {
            if (countryspecialfightlist[i].id == id)
            {
                return countryspecialfightlist[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 打赢了城池：按城池国家等级给CountryMine表的奖励，城池记为被打过
    /// </summary>
    public List<Reward> CountryFightSuccess(int id)
    {
        CountryFightSave save = GetCountryFightSave(id);
        // bad counts wins against this city. The rewards are copied into new Reward objects, so
        // callers can change the counts without touching the table rows.
        save.bad++;
        List<Reward> rewards = new List<Reward>();
        foreach (Reward r in GameManager.localdata.GetCountryMineInfo(save.lv).rewardList)
        {
            rewards.Add(new Reward(r.type, r.id, r.count));
        }
        Save();
        return rewards;
    }

    /// <summary>
    /// 反击掠夺者成功：拿回被抢的铜钱和能量，记录记为已反击
    /// </summary>
    public List<Reward> CountryRobbedBeatBack(int id)
    {
        CountryFightRecordSave save = GetCountryFightRecordSave(id);
        // recordType 1 marks the record as beaten back. Only non-zero amounts become rewards, so a
        // record that robbed nothing returns an empty list.
        save.recordType = 1;
        save.isNew = false;
        List<Reward> rewards = new List<Reward>();
        if (save.robbedCoin > 0)
        {
            rewards.Add(new Reward(RewardType.Coin, 0, save.robbedCoin));
        }
        if (save.robbedPower > 0)
        {
            rewards.Add(new Reward(RewardType.Power, 0, save.robbedPower));
        }
        Save();
        return rewards;
    }

    /// <summary>
    /// 打赢了特殊城池：给CountrySpecialFight表的奖励，城池记为已打败
    /// </summary>
    public List<Reward> CountrySpecialFightSuccess(int id)
    {
        CountrySpecialFightSave save = GetCountrySpecialFightSave(id);
        // Unlike normal cities, a special city's rewards come from its own table row through
        // GetInfo rather than from a level lookup.
        save.bad++;
        save.isNew = false;
        List<Reward> rewards = new List<Reward>();
        foreach (Reward r in save.GetInfo().rewardList)
        {
            rewards.Add(new Reward(r.type, r.id, r.count));
        }
        Save();
        return rewards;
    }

    /// <summary>
    /// 保存任务的新状态
    /// </summary>
    public void saveCountryMission(CountryMissionSave save)
    {
        // Every entry with a matching id is replaced by the given object. If none matches, the
        // list is unchanged, but the file is still written.
        for (int i = 0; i < countrymissionlist.Count; i++)
        {
            if (countrymissionlist[i].id == save.id)
            {
                countrymissionlist[i] = save;
            }
        }
        Save();
    }

    //-------------------支付

    public void InsertPayStr(paystrInfo info)
    {
        paystrlist.Add(info);
        Save();
    }

    public void DeletePayStr(string orderid)
    {
        // Removes all entries with that order id. When none match, the file is still written.
        paystrlist.RemoveAll(p => p.orderid == orderid);
        Save();
    }

    public void AddPayCount(int rmb)
    {
        // The amount is added to the running total and written immediately.
        account.paycount += rmb;
        Save();
    }
}
