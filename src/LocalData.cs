/*
 * Loads the game's static configuration tables from a SQLite file in Unity's streaming assets and
 * serves lookups over them. Init reads the file synchronously, opens it as an in-memory database,
 * and fills one public list per table. It parses the comma- and dash-separated cell strings into
 * typed info objects along the way. Level tables are read before the map tables, which resolve
 * level ids through GetLevelInfo and write each level's mapID back. The query methods mostly scan
 * those lists linearly. The dialog, dictionary, tip and guide lookups instead reopen the same file
 * on every call, so Init must have set the path first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Holds one instance of every table; the lists are filled once by Init and are public, so callers
/// read and can modify them directly.
/// </summary>
public class LocalData
{
	/// <summary>
	/// Each list keeps the row order returned by its SELECT, and lookups return the first element
	/// whose id matches.
	/// </summary>
	public List<HeroInfo> herolist = new List<HeroInfo> ();
	public List<SpecialHeroInfo> specialherolist = new List<SpecialHeroInfo> ();
	public List<FixedEquip> fixedequiplist = new List<FixedEquip> ();
	public List<FixedEquipPrice> fixedequippricelist = new List<FixedEquipPrice> ();
	public List<FateInfo> fatelist = new List<FateInfo> ();
	public List<SkillInfo> skilllist = new List<SkillInfo> ();
	public List<TalentInfo> talentlist = new List<TalentInfo> ();
	public List<EquipInfo> equiplist = new List<EquipInfo>();
	public List<LevelInfo> levellist = new List<LevelInfo>();
	/// <summary>
	/// Daily levels are kept apart from story levels; GetLevelInfo and GetMapSceneInfo route ids
	/// above 1000 to the daily lists.
	/// </summary>
	public List<LevelInfo> dailylevellist = new List<LevelInfo>();
	public List<SoldierInfo> soldierlist = new List<SoldierInfo>();
	public List<HeroUpdateInfo> heroupdateinfos = new List<HeroUpdateInfo>();
	public List<AiInfo> ais = new List<AiInfo> ();
	public List<RankInfo> ranks = new List<RankInfo> ();
	public List<MapSceneInfo> mapscenes = new List<MapSceneInfo>();
	public List<MapSceneInfo> dailymapscenes = new List<MapSceneInfo>();
	public List<MaterialInfo> materials = new List<MaterialInfo>();
	public List<ChestInfo> chests = new List<ChestInfo>();
	public List<PieceCompose> piececomposelist = new List<PieceCompose>();
	public List<ShopItemInfo> rankshopitemlist = new List<ShopItemInfo>();
	public List<ShopItemInfo> mysteryitemlist = new List<ShopItemInfo>();
	public List<CountryMineInfo> countryminelist = new List<CountryMineInfo> ();
	public List<CountryMissionInfo> countrymissionlist = new List<CountryMissionInfo> ();
	public List<LuckDrawInfo> luckdrawlist = new List<LuckDrawInfo> ();
	public List<DailyTaskInfo> dailytasklist = new List<DailyTaskInfo> ();
	public List<CountrySpecialFightInfo> countryspecialfightlist = new List<CountrySpecialFightInfo> ();


	/// <summary>
	/// Three lists are appended per CountryBoxReward row with no id stored, so row r's slot s sits
	/// at index r*3 + s in read order.
	/// </summary>
	public List<List<Reward>> countryBoxRewardList = new List<List<Reward>>();

	/// <summary>
	/// Set by Init; the on-demand readers below reuse it to reload the database file.
	/// </summary>
	string localDataPath = string.Empty;
	/// <summary>
	/// A single connection object reopened and closed by each reader; Init closes it once loading
	/// is done.
	/// </summary>
	SQLiteDB db = new SQLiteDB();

	public LocalData()
	{
	}

	/// <summary>
	/// Must run before any lookup. Each table's rows are parsed into new objects and appended, so
	/// calling it twice duplicates every entry. A malformed cell makes int.Parse or an array index
	/// throw partway through, which leaves the earlier lists filled and the later ones empty.
	/// </summary>
	public void Init(string filename)
	{
		// streamingAssetsPath can be a URL inside packed builds, which is why the file is fetched
		// with WWW rather than read with File APIs.
		localDataPath =  Path.Combine(Application.streamingAssetsPath ,filename);    
		WWW www = new WWW(localDataPath);

		// Busy-waits on the main thread until the download finishes, so Init blocks until the
		// whole file is in memory.
		while(!www.isDone){}
		if(www.bytes.Length > 0)
		{
			MemoryStream ms = new MemoryStream();//内存流
			ms.Write(www.bytes,0,www.bytes.Length);
			// The SQLite wrapper reads the database from this stream; the name passed is only a
			// label for the stream.
			db.OpenStream("stream2",ms);

			//            --1-ID,2-国家,3-品质,4-战斗类型,5-头像,6-名字,7-性别,8-生命,9-物理攻击,10-物理防御,11-法术防御,12-速度,13-每级增加血量,14-每级增加攻防,15-不同阶段生命数值万分比。
			//16-不同阶段攻防数值万分比,17-不同阶段攻防数值万分比,18-不同阶段攻防数值万分比,19-兵种ID,20-外装ID，21-固有装备类型,22-大能命星类型,23-技能类型,24-天赋类型,25-音效,26-武器特效资源名，27武器攻速
			SQLiteQuery qdata = new SQLiteQuery(db, "SELECT * FROM Hero");
			// Each Step advances to the next row and returns false after the last one.
			while(qdata.Step())
			{
				HeroInfo hero = new HeroInfo();
				hero.id = qdata.GetInteger("ID");
				hero.country = (Country)qdata.GetInteger("Country");
				hero.quality = (Quality)qdata.GetInteger("Quality");
				hero.fighttype = (FightType)qdata.GetInteger("FightType");
				hero.icon = qdata.GetString("Icon");
				hero.name = qdata.GetString("Name");
				hero.gender = (Gender)qdata.GetInteger("Gender");
				hero.hp = qdata.GetInteger("Hp");
				hero.att = qdata.GetInteger("Att");
				hero.def = qdata.GetInteger("Def");
				hero.def2 = qdata.GetInteger("Def2");
				hero.speed = (float)qdata.GetDouble("Speed");
				hero.lvhp = qdata.GetInteger("LvHp");
				hero.lvatt = qdata.GetInteger("LvAtt");
				hero.lvdef = qdata.GetInteger("LvDef");
				hero.lvdef2 = qdata.GetInteger("LvDef2");

				// Exactly the first four values of each Step column are taken; fewer than four
				// makes stephp[j] throw, and extra values are ignored.
				string[] stephp = qdata.GetString("StepHp").Split(',');
				for (int j = 0; j < 4; j++) {
					hero.stephp.Add(int.Parse(stephp[j]));
				}
				string[] stepatt = qdata.GetString("StepAtt").Split(',');
				for (int j = 0; j < 4; j++) {
					hero.stepatt.Add(int.Parse(stepatt[j]));
				}
				string[] stepdef = qdata.GetString("StepDef").Split(',');
				for (int j = 0; j < 4; j++) {
					hero.stepdef.Add(int.Parse(stepdef[j]));
				}
				string[] stepdef2 = qdata.GetString("StepDef2").Split(',');
				for (int j = 0; j < 4; j++) {
					hero.stepdef2.Add(int.Parse(stepdef2[j]));
				}

				hero.soldierid = qdata.GetInteger("SoldierID");
				hero.soldiercount = qdata.GetInteger("SoldierCount");
				hero.weapon = qdata.GetString("Weapon");
				hero.attackcd = (float)qdata.GetDouble("AttackCD");
				// Every value in FixedEquip, Skill and Talent is kept, including zeros, unlike
				// Fate below, which drops non-positive ids.
				string temp = qdata.GetString("FixedEquip");
				string[] temps = temp.Split(',');
				for (int j = 0; j < temps.Length; j++) {
					hero.fixedequiplist.Add(int.Parse(temps[j]));
				}

				// Ids of 0 or less are skipped, so a cell like "0" yields an empty fate list.
				string temp2 = qdata.GetString("Fate");
				string[] temps2 = temp2.Split(',');
				for (int j = 0; j < temps2.Length; j++) {
					if (int.Parse (temps2 [j]) > 0) {
						hero.fatelist.Add (int.Parse (temps2 [j]));
					}
				}

				string temp3 = qdata.GetString("Skill");
				string[] temps3 = temp3.Split(',');
				for (int j = 0; j < temps3.Length; j++) {
					hero.skilllist.Add (int.Parse (temps3 [j]));
				}

				string temp4 = qdata.GetString("Talent");
				string[] temps4 = temp4.Split(',');
				for (int j = 0; j < temps4.Length; j++) {
					hero.talentlist.Add (int.Parse (temps4 [j]));
				}

				hero.sound = qdata.GetString("Sound");
				hero.skillsound = qdata.GetString("SkillSound");
				hero.skillSkeleton = (float)qdata.GetDouble("SkillSkeletonTime");


				// Any CanUse value other than 1 marks the hero unusable, and the hero filters
				// below exclude such heroes.
				hero.canuse = qdata.GetInteger("CanUse") == 1;

				herolist.Add(hero);
			}

			// Each query is released before the next is created on the same connection.
			qdata.Release();

			qdata = new SQLiteQuery(db, "SELECT * FROM SpecialHero");
			while(qdata.Step())
			{
				SpecialHeroInfo info = new SpecialHeroInfo();
				info.id = qdata.GetInteger("ID");
				string[] names = qdata.GetString("Name").Split(',');
				for (int j = 0; j < names.Length; j++) {
					info.name.Add(names[j]);
				}
				info.att = qdata.GetInteger("Att");
				info.attLv = qdata.GetInteger("AttLv");
				info.attStep = qdata.GetInteger("AttStep");
				string[] attnums = qdata.GetString("AttNum").Split(',');
				for (int j = 0; j < attnums.Length; j++) {
					info.attNum.Add(int.Parse(attnums[j]));
				}
				info.attackcd = (float)qdata.GetDouble("AttackCD");
				string[] lvupprices = qdata.GetString("LvUpPrice").Split(',');
				for (int j = 0; j < lvupprices.Length; j++) {
					info.lvUpPrice.Add(int.Parse(lvupprices[j]));
				}
				info.unlockPrice = qdata.GetInteger("UnlockPrice");
				// These cells hold "materialId-count", for example "7-20" gives id 7 and count 20;
				// a cell without a dash throws.
				string[] material10 = qdata.GetString("Metiarial10").Split('-');
				info.materialID10 = int.Parse(material10[0]);
				info.materialNum10 = int.Parse(material10[1]);
				string[] material20 = qdata.GetString("Metiarial20").Split('-');
				info.materialID20 = int.Parse(material20[0]);
				info.materialNum20 = int.Parse(material20[1]);

				specialherolist.Add (info);
			}

			qdata.Release();


			//            --1-ID，2-名称，3-阶段变色，4-装备属性类型，5-装备属性基础价值，6-每级增加属性比例，7-每阶增加属性比例，8-1阶1次激活材料，9-2阶1次激活材料，10-3阶1次激活材料
			//11-4阶1次激活材料，12-1阶2次激活材料，13-2阶2次激活材料，14-3阶2次激活材料，15-4阶2次激活材料，16-激活数量
			qdata = new SQLiteQuery(db, "SELECT * FROM FixedEquip");
			// The list cells are split independently, so nothing here checks that MetiarialID and
			// MetiarialCount have the same length.
			while(qdata.Step())
			{
				FixedEquip info = new FixedEquip();
				info.id = qdata.GetInteger("ID");
				info.addtype = (AddType)qdata.GetInteger("AddType");
				info.add = qdata.GetInteger("Add");
				string[] addlv = qdata.GetString("AddLv").Split(',');
				for (int j = 0; j < addlv.Length; j++) {
					info.addLv.Add(int.Parse(addlv[j]));
				}
				string[] addstep = qdata.GetString("AddStep").Split(',');
				for (int j = 0; j < addstep.Length; j++) {
					info.addStep.Add(int.Parse(addstep[j]));
				}
				string[] materialids = qdata.GetString("MetiarialID").Split(',');
				for (int j = 0; j < materialids.Length; j++) {
					info.materialID.Add(int.Parse(materialids[j]));
				}
				string[] metiarialCounts = qdata.GetString("MetiarialCount").Split(',');
				for (int j = 0; j < metiarialCounts.Length; j++) {
					info.materialCount.Add(int.Parse(metiarialCounts[j]));
				}

				string[] names = qdata.GetString("Name").Split(',');
				for (int j = 0; j < names.Length; j++) {
					info.name.Add(names[j]);
				}
				string[] icons = qdata.GetString("Icon").Split(',');
				for (int j = 0; j < icons.Length; j++) {
					info.icon.Add(icons[j]);
				}

				fixedequiplist.Add (info);
			}

			qdata.Release();

		//            --1-品质,2-1级花费,3-2级花费,4-3级花费,5-4级花费
			qdata = new SQLiteQuery(db, "SELECT * FROM FixedEquipPrice");
			// Row i of this table holds the price for level i+1, and GetFixedEquipPrice indexes it
			// by position, not by ID, so row order matters.
			while(qdata.Step())
			{
				FixedEquipPrice info = new FixedEquipPrice();
				info.id = qdata.GetInteger("ID");
				// Prices are one per quality; GetFixedEquipPrice selects the column with
				// (int)quality - 3.
				string[] prices = qdata.GetString("Price").Split(',');
				for (int j = 0; j < prices.Length; j++) {
					info.price.Add(int.Parse(prices[j]));
				}
				fixedequippricelist.Add (info);
			}
			qdata.Release();



			//            --1-ID，2-名称，3-所属武将ID，4-所属武将的装备ID，5-属性类型，6-基础属性值，7-心魔内容，8-所需魂魄数量，9-培养属性1类型，10-培养属性1值，11-培养属性2类型，12-培养属性2值，13-培养属性3类型，14-培养属性3值
			qdata = new SQLiteQuery(db, "SELECT * FROM Fate");
			while(qdata.Step())
			{
				FateInfo info = new FateInfo();
				info.id = qdata.GetInteger("ID");
				info.name = qdata.GetString("Name");
				info.des = qdata.GetString("Des");
				// A cell like "12,0,15" keeps heroes 12 and 15, since non-positive entries are
				// placeholders.
				string tempid = qdata.GetString("HeroID");
				string[] temps = tempid.Split(',');
				for(int j = 0; j < temps.Length; j++)
				{
					if (int.Parse (temps [j]) > 0) {
						info.herolist.Add (int.Parse (temps [j]));
					}
				}
				info.equip = qdata.GetInteger("EquipID");
				string tempType = qdata.GetString("AddType");
				temps = tempType.Split(',');
				for(int j = 0; j < temps.Length; j++)
				{
					info.addtypelist.Add ((AddType)int.Parse (temps [j]));
				}
				string tempadd = qdata.GetString("Add");
				temps = tempadd.Split(',');
				for(int j = 0; j < temps.Length; j++)
				{
					info.addlist.Add (int.Parse (temps [j]));
				}

				fatelist.Add (info);
			}
			qdata.Release();

			//            --1-ID，2-名称，3-图标，4-技能描述，5-技能类型，6-技能数值，7-目标类型，8-目标数值，9-附加类型，10-附加数值，11-附加持续时间，12-开局时能量，13-命中时能量，14-击杀时能量，15-受击时能量，16-闪避时能量
			qdata = new SQLiteQuery(db, "SELECT * FROM Skill");
			// The remaining tables up to Metiarial are flat rows copied field by field, with enums
			// cast straight from their integer columns.
			while(qdata.Step())
			{
				SkillInfo info = new SkillInfo();
				info.id = qdata.GetInteger("ID");
				info.name = qdata.GetString("Name");
				info.icon = qdata.GetString("Icon");
				info.des = qdata.GetString("Des");
				info.desDetail = qdata.GetString("DesDetail");
				info.damagetype = (DamageType)qdata.GetInteger("DamageType");
				info.damagevalue = qdata.GetInteger("DamageValue");
				info.targetype = (TargetType)qdata.GetInteger("TargetType");
				info.targetvalue = (float)qdata.GetDouble("TargetValue");
				info.bufftype = (BuffType)qdata.GetInteger("BuffType");
				info.buffvalue = qdata.GetInteger("BuffValue");
				info.bufftime = (float)qdata.GetDouble("BuffTime");

				info.usetype = (UseType)qdata.GetInteger("UseType");
				info.usevalue = qdata.GetInteger("UseValue");

				info.hitfx = qdata.GetString("HitFx");
				info.weapon = qdata.GetString("Weapon");

				skilllist.Add (info);
			}
			qdata.Release();

			//            --1-ID，2-名称，3-图标，4-描述，5-类型，6-数值
			qdata = new SQLiteQuery(db, "SELECT * FROM Talent");
			while(qdata.Step())
			{
				TalentInfo info = new TalentInfo();
				info.id = qdata.GetInteger("ID");
				info.name = qdata.GetString("Name");
				info.icon = qdata.GetString("Icon");
				info.des = qdata.GetString("Des");
				info.desSmall = qdata.GetString("DesSmall");
				info.type = (AddType)qdata.GetInteger("Type");
				info.value = qdata.GetInteger("Value");

				talentlist.Add (info);
			}
			qdata.Release();

			//            --1-ID，2-名称，3-兵种类型，4-武器名称
			qdata = new SQLiteQuery(db, "SELECT * FROM Soldier");
			while(qdata.Step())
			{
				SoldierInfo info = new SoldierInfo();
				info.id = qdata.GetInteger("ID");
				info.name = qdata.GetString("Name");
				info.type = (SoldierType)qdata.GetInteger("Type");
				info.weapon = qdata.GetString("Weapon");

				soldierlist.Add (info);
			}
			qdata.Release();

			//            --1-提升等级-2-花费时间，3-秒数花费
			qdata = new SQLiteQuery(db, "SELECT * FROM HeroUpdate");
			// Row i stores the time and instant-finish cost of going from level i+1 to i+2, as
			// used by GetHeroUpdateTime, GetHeroLvByTime and GetTrainPrice.
			while(qdata.Step())
			{
				HeroUpdateInfo info = new HeroUpdateInfo();
				info.id = qdata.GetInteger("ID");
				info.time = (float)qdata.GetDouble("Time");
				info.quickprice = qdata.GetInteger("QuickPrice");

				heroupdateinfos.Add (info);
			}
			qdata.Release();

			//            --1-ID，2-装备名字，3-品质，4-国家，5-所属英雄属性类型，6-固定属性值,7-培养属性值，8-心魔等级，9-备注，10-界面1技能描述，11-界面2单条技能描述，12-界面2多条技能描述
			qdata = new SQLiteQuery(db, "SELECT * FROM Equip");
			// AddType and AddValue are parsed into parallel lists, so the nth type pairs with the
			// nth value.
			while(qdata.Step())
			{
				EquipInfo info = new EquipInfo();
				info.id = qdata.GetInteger("ID");
				info.name = qdata.GetString("Name");
				info.quality = (Quality)qdata.GetInteger("Quality");
				info.country = (Country)qdata.GetInteger("Country");
				string temp = qdata.GetString("AddType");
				string[] temps = temp.Split(',');
				for(int j = 0; j < temps.Length; j++)
				{
					info.addTypes.Add ((AddType)int.Parse(temps[j]));
				}
				string tempadd = qdata.GetString("AddValue");
				temps = tempadd.Split(',');
				for(int j = 0; j < temps.Length; j++)
				{
					info.addValue.Add (int.Parse(temps[j]));
				}
				string[] temps4 = qdata.GetString("AddLvValue").Split(',');
				for(int j = 0; j < temps4.Length; j++)
				{
					info.lvValue.Add (int.Parse(temps4[j]));
				}
				string temp5 = qdata.GetString("AddStarValue");
				string[] temps5 = temp5.Split(',');
				for(int j = 0; j < temps5.Length; j++)
				{
					info.starValue.Add (int.Parse(temps5[j]));
				}

				info.icon = qdata.GetString("Icon");
				info.des = qdata.GetString("Note");
				string[] temps2 = qdata.GetString("MetiarialID").Split(',');
				for(int j = 0; j < temps2.Length; j++)
				{
					info.meterialID.Add (int.Parse(temps2[j]));
				}
				string[] temps3 = qdata.GetString("MetiarialNum").Split(',');
				for(int j = 0; j < temps3.Length; j++)
				{
					info.meterialNum.Add (int.Parse(temps3[j]));
				}

				equiplist.Add (info);
			}
			qdata.Release();

			//            --1-材料ID,2-名称,3-品质,4-效果说明
			qdata = new SQLiteQuery(db, "SELECT * FROM Metiarial");
			while(qdata.Step())
			{
				MaterialInfo info = new MaterialInfo();
				info.id = qdata.GetInteger("ID");
				info.name = qdata.GetString("Name");
				info.quality = (Quality)qdata.GetInteger("Quality");
				info.des = qdata.GetString("Des");
				info.desDetail = qdata.GetString("DesDetail");
				info.icon = qdata.GetString("Icon");
				materials.Add (info);
			}
			qdata.Release();

			//            --1-ID,2-名称,3-类型,4-1级品质，5-2级品质,6-3级品质,7-4级品质,8-图标资源名,9-国家,10-备注,11-详细备注
			qdata = new SQLiteQuery(db, "SELECT * FROM Chest");
			// Chest rows are looked up by type, quality and country in GetChest and GetChestList,
			// and by id in GetChestById.
			while(qdata.Step())
			{
				ChestInfo info = new ChestInfo();
				info.id = qdata.GetInteger("ID");
				info.name = qdata.GetString("Name");
				info.quality = (Quality)qdata.GetInteger("Quality");
				info.chestType = (ChestType)qdata.GetInteger("Type");
				info.des = qdata.GetString("Des");
				info.desDetail = qdata.GetString("DesDetail");
				info.icon = qdata.GetString("Icon");

				info.country = (Country)qdata.GetInteger("Country");

				// Only the first two Count values are kept; a cell with a single value throws on
				// counts[1].
				string count = qdata.GetString("Count");
				string[] counts = count.Split(',');
				info.count.Add (int.Parse (counts [0]));
				info.count.Add (int.Parse (counts [1]));

				// The Equip column is parsed only for equipment and equipment-piece chests; for
				// other types it is not read and equip stays empty.
				if (info.chestType == ChestType.EquipPiece || info.chestType == ChestType.Equip) {
					counts = qdata.GetString("Equip").Split(',');
					for (int index = 0; index < counts.Length; index++) {
						info.equip.Add (int.Parse (counts [index]));
					}
				}
				chests.Add (info);
			}
			qdata.Release();

			//            ID，品质，数量
			qdata = new SQLiteQuery(db, "SELECT * FROM PieceCompose");
			// count is indexed by star level in GetComposeAllCount, so count[0] is the pieces
			// needed at star 0.
			while(qdata.Step())
			{
				PieceCompose info = new PieceCompose();
				info.id = qdata.GetInteger("ID");
				info.quality = (Quality)qdata.GetInteger("Quality");
				string[] counts = qdata.GetString("Count").Split(',');
				for (int j = 0; j < counts.Length; j++){
					info.count.Add (int.Parse (counts [j]));
				}
				piececomposelist.Add (info);
			}
			qdata.Release();

			//            --1-关卡ID-2-关卡名字-3-英雄ID-4-英雄等级-5关卡难度-6关卡备注
			qdata = new SQLiteQuery(db, "SELECT * FROM DailyLevel");
			// Must be read before DailyMap, whose Level column is resolved against dailylevellist.
			while(qdata.Step())
			{
				LevelInfo info = new LevelInfo();
				info.id = qdata.GetInteger("ID");
				info.bestHero = qdata.GetInteger("bestHero");
				info.des = qdata.GetString("Note");
				info.name = qdata.GetString("Name");
				info.hardLevel = (HardLevel)qdata.GetInteger("HardLevel");
				// Marks the level as daily, since both daily and story levels share the LevelInfo
				// type.
				info.isDaily = true;

				// HeroID sets the team size; one HeroIDLV is created per id, and the level and
				// star columns below fill them in by position.
				string temp = qdata.GetString("HeroID");
				string[] temps = temp.Split(',');
				for(int j = 0; j < temps.Length; j++)
				{
					HeroIDLV hero = new HeroIDLV();
					hero.id = int.Parse(temps[j]); 
					info.teamlist.Add(hero);
				}

				// HeroLV and HeroStar index into teamlist, so they may not have more entries than
				// HeroID or the assignment throws.
				string temp22 = qdata.GetString("HeroLV");
				string[] temps22 = temp22.Split(',');
				for(int j = 0; j < temps22.Length; j++)
				{
					info.teamlist[j].lv = int.Parse(temps22[j]);
				}

				string temp2 = qdata.GetString("HeroStar");
				string[] temps2 = temp2.Split(',');
				for(int j = 0; j < temps2.Length; j++)
				{
					info.teamlist[j].star = int.Parse(temps2[j]);
				}



				// SpecialStep creates the special-hero entries (star only) and SpecialLV fills
				// their levels by position.
				string temp3 = qdata.GetString("SpecialStep");
				string[] temps3 = temp3.Split(',');
				for(int j = 0; j < temps3.Length; j++)
				{
					HeroIDLV hero = new HeroIDLV();
					hero.star = int.Parse(temps3[j]); 
					info.specialherolist.Add(hero);
				}

				string temp4 = qdata.GetString("SpecialLV");
				string[] temps4 = temp4.Split(',');
				for(int j = 0; j < temps4.Length; j++)
				{
					info.specialherolist[j].lv = int.Parse(temps4[j]);
				}

				// Up to three reward slots, Reward1 to Reward3; a cell of exactly "0" means the
				// slot is empty.
				for(int j = 0; j < 3; j++)
				{
					// Reward cells read "type,id,min-max", for example "3,12,2-5" gives type 3, id
					// 12, count 2 and maxCount 5.
					string reward = qdata.GetString("Reward" + (j+1));
					if (reward != "0") {
						string[] temps5 = reward.Split(',');
						Reward rewardinfo = new Reward ();
						rewardinfo.type = (RewardType)int.Parse (temps5 [0]);
						rewardinfo.id = int.Parse (temps5 [1]);
						
						string[] counts = temps5[2].Split('-');
						rewardinfo.count = int.Parse (counts [0]);
						
						RewardChance rrinfo = new RewardChance ();
						rrinfo.reward = rewardinfo;
						rrinfo.maxCount = int.Parse (counts [1]);
						// Daily rewards drop with 100% chance, and maxCount is kept as written
						// here, with no adjustment as for story levels.
						rrinfo.chance = 100;

						info.rewardChanceList.Add (rrinfo);
					}
				}


				dailylevellist.Add (info);
			}
			qdata.Release();

			//            --1-关卡ID-2-关卡名字-3-是否大关-4英雄ID-5-英雄等级-6-英雄能力-7特殊英雄星级-8特殊英雄等级-9-左右-10-关卡备注
			qdata = new SQLiteQuery(db, "SELECT * FROM Level");
			// Must be read before MapScene, which looks its levels up in levellist.
			while(qdata.Step())
			{
				LevelInfo info = new LevelInfo();
				info.id = qdata.GetInteger("ID");
				info.bestHero = qdata.GetInteger("bestHero");
				// A LookLeft value of 0 sets lookLeft to true; any other value sets it false.
				info.lookLeft = qdata.GetInteger("LookLeft") == 0;
				info.name = qdata.GetString("Name");
				info.isBig = qdata.GetInteger("IsBig") == 1;
				info.des = qdata.GetString("Note");

				string temp = qdata.GetString("HeroID");
				string[] temps = temp.Split(',');
				for(int j = 0; j < temps.Length; j++)
				{
					HeroIDLV hero = new HeroIDLV();
					hero.id = int.Parse(temps[j]); 
					info.teamlist.Add(hero);
				}

				string temp22 = qdata.GetString("HeroLV");
				string[] temps22 = temp22.Split(',');
				for(int j = 0; j < temps22.Length; j++)
				{
					info.teamlist[j].lv = int.Parse(temps22[j]);
				}

				string temp2 = qdata.GetString("HeroStar");
				string[] temps2 = temp2.Split(',');
				for(int j = 0; j < temps2.Length; j++)
				{
					info.teamlist[j].star = int.Parse(temps2[j]);
				}

				// Addition holds one group per team member, groups separated by '-' and each with
				// four comma-separated values; "0" means no additions.
				string temp23 = qdata.GetString("Addition");
				if (!temp23.Equals ("0")) {
					string[] temps23 = temp23.Split ('-');
					// The jagged array has six slots, so a team of more than six members throws
					// here; each group must have at least four values.
					string[][] temps24 = new string[6][];
					for (int j = 0; j < info.teamlist.Count; j++) {
						temps24 [j] = temps23 [j].Split (',');
						for (int k = 0; k < 4; k++) {
							info.teamlist [j].additionList.Add (int.Parse (temps24 [j] [k]));
						}
					}
				}

				string temp3 = qdata.GetString("SpecialStep");
				string[] temps3 = temp3.Split(',');
				for(int j = 0; j < temps3.Length; j++)
				{
					HeroIDLV hero = new HeroIDLV();
					hero.star = int.Parse(temps3[j]); 
					info.specialherolist.Add(hero);
				}

				string temp4 = qdata.GetString("SpecialLV");
				string[] temps4 = temp4.Split(',');
				for(int j = 0; j < temps4.Length; j++)
				{
					info.specialherolist[j].lv = int.Parse(temps4[j]);
				}
				// Story-level rewards use the same "type,id,min-max" cell format as daily levels
				// but get a per-slot drop chance.
				for(int j = 0; j < 3; j++)
				{
					string reward = qdata.GetString("Reward" + (j+1));
					if (reward != "0") {
						string[] temps5 = reward.Split(',');
						Reward rewardinfo = new Reward ();
						rewardinfo.type = (RewardType)int.Parse (temps5 [0]);
						rewardinfo.id = int.Parse (temps5 [1]);
						
						string[] counts = temps5[2].Split('-');
						rewardinfo.count = int.Parse (counts [0]);
						
						RewardChance rrinfo = new RewardChance ();
						rrinfo.reward = rewardinfo;
						rrinfo.maxCount = int.Parse (counts [1]);


						// Slot 1 and any coin or diamond reward always drop (100); otherwise slot
						// 2 drops at 70 and slot 3 at 30, the chance that GetLevelReward rolls
						// against.
						if (j == 0 || rewardinfo.type == RewardType.Coin || rewardinfo.type == RewardType.Diamond) {
							rrinfo.chance = 100;
						} else if (j == 1) {
							rrinfo.chance = 70;
						} else if (j == 2) {
							rrinfo.chance = 30;
						}

						// Keeps the random range valid: "4,9,5-2" has count 5 and maxCount 2,
						// which becomes 5, so the roll in GetLevelReward yields exactly 5.
						if (rrinfo.maxCount < rrinfo.reward.count) {
							rrinfo.maxCount = rrinfo.reward.count;
						}
						info.rewardChanceList.Add (rrinfo);
					}
				}
				levellist.Add (info);
			}
			qdata.Release();


			//            --1-地图ID-2-地图名字-3是白天还是黑夜-4关卡，5宝箱
			qdata = new SQLiteQuery(db, "SELECT * FROM MapScene");
			// Story maps; GetNextLevel walks them in this list order to find the level after a
			// given one.
			while(qdata.Step())
			{
				MapSceneInfo info = new MapSceneInfo();
				info.id = qdata.GetInteger("ID");
				info.isNight = qdata.GetInteger("isNight");
				info.name = qdata.GetString("Name");
				// Each id is resolved through GetLevelInfo, so a level missing from its table logs
				// an error, returns null, and the mapID write throws.
				string[] temps = qdata.GetString("Level").Split(',');
				for (int j = 0; j < temps.Length; j++) {
					LevelInfo levelinfo = GetLevelInfo (int.Parse (temps [j]));
					info.LevelList.Add (levelinfo);
					// Writes the owning map's id back onto the shared LevelInfo; if a level is
					// listed in two maps, the last map read wins.
					levelinfo.mapID = info.id;
					info.LevelIds.Add (int.Parse (temps [j]));
				}

				for(int j = 0; j < 3; j++)
				{
					// BoxReward1 to BoxReward3 each hold '-'-separated "type,id,count" entries,
					// for example "1,0,500-3,7,1" gives two rewards; rewardlist gets one list per
					// box.
					string[] temps2 = qdata.GetString("BoxReward" + (j+1)).Split('-');
					List<Reward> rewards = new List<Reward> ();
					for(int k = 0; k < temps2.Length; k++)
					{
						string[] temps3 = temps2[k].Split(',');
						Reward reward = new Reward ();
						reward.type = (RewardType)int.Parse (temps3 [0]);
						reward.id = int.Parse (temps3 [1]);
						reward.count = int.Parse (temps3 [2]);
						rewards.Add (reward);
					}
					info.rewardlist.Add (rewards);
				}

				mapscenes.Add (info);
			}
			qdata.Release();


			//            --1-ID，2-物品类型-3-物品品质(0为有具体物品ID)-4-物品ID-5-砖石价格-6-物品份数
			qdata = new SQLiteQuery(db, "SELECT * FROM RankShopItem");
			// Rank shop items are found by id or by reward type and itemID in the
			// GetRankShopItemInfo overloads.
			while(qdata.Step())
			{
				ShopItemInfo info = new ShopItemInfo();
				info.id = qdata.GetInteger("ID");
				info.rewardType = (RewardType)qdata.GetInteger("RewardType");
				info.quality =(Quality) qdata.GetInteger("Quality");
				// Only rows with Quality NULL name a specific item; quality-based rows get itemID
				// -1, so the (rewardType, itemID) lookup never matches them unless -1 is passed.
				if (info.quality == Quality.NULL) {
					info.itemID = qdata.GetInteger ("ItemID");
				} else {
					info.itemID = -1;
				}
				info.price = (float)qdata.GetDouble("Price");
				string[] temps = qdata.GetString("Count").Split(',');
				// PriceType 2 marks a diamond price; any other value leaves isDiamond false.
				info.isDiamond = qdata.GetInteger("PriceType") == 2;
				for (int j = 0; j < temps.Length; j++) {
					info.count.Add (int.Parse (temps [j]));
				}
				rankshopitemlist.Add (info);
			}
			qdata.Release();

			//            --1-ID，2-物品类型-3-物品品质-4-物品ID-5-砖石价格-6-物品份数
			qdata = new SQLiteQuery(db, "SELECT * FROM MysteryItem");
			while(qdata.Step())
			{
				ShopItemInfo info = new ShopItemInfo();
				info.id = qdata.GetInteger("ID");
				info.rewardType = (RewardType)qdata.GetInteger("RewardType");
				info.quality =(Quality) qdata.GetInteger("Quality");
				info.itemID = qdata.GetInteger ("ItemID");
				info.price = (float)qdata.GetDouble("Price");
				string[] temps = qdata.GetString("Count").Split(',');
				for (int j = 0; j < temps.Length; j++) {
					info.count.Add (int.Parse (temps [j]));
				}
				mysteryitemlist.Add (info);
			}
			qdata.Release();

			//            --1-副本ID-2-副本名字-3-备注-4-体力消耗-5-关卡1-6-关卡2-7-关卡3-8-关卡4-9-关卡5-10-关卡6
			qdata = new SQLiteQuery(db, "SELECT * FROM DailyMap");
			// Daily maps reuse MapSceneInfo but carry a note and a power cost instead of night
			// flag and box rewards; their Level ids must exist in dailylevellist.
			while(qdata.Step())
			{
				MapSceneInfo info = new MapSceneInfo();
				info.id = qdata.GetInteger("ID");
				info.name = qdata.GetString("Name");
				info.note = qdata.GetString ("Note");
				info.usePower = qdata.GetInteger("UsePower");
				string[] temps = qdata.GetString("Level").Split(',');
				for (int j = 0; j < temps.Length; j++) {
					LevelInfo levelinfo = GetLevelInfo (int.Parse (temps [j]));
					info.LevelList.Add (levelinfo);
					levelinfo.mapID = info.id;
					info.LevelIds.Add (int.Parse (temps [j]));
				}
				dailymapscenes.Add (info);
			}
			qdata.Release();


			//            1-ID，2-名字，3-排名
			//4-上阵武将ID，5-上阵武将LV，6-上阵武将星级(1为未解锁)，7-上阵武将加成属性万分比，8-上阵武将加成属性万分比，9-上阵武将加成属性万分比，10-上阵武将加成属性万分比，11-特殊武将ID
			//12-特殊武将星级，13-特殊武将LV
			qdata = new SQLiteQuery(db, "SELECT * FROM AI");
			// Team, Lv and Star are parsed into separate lists and zipped by position into
			// HeroIDLV entries.
			while(qdata.Step())
			{
				AiInfo info = new AiInfo();
				info.id = qdata.GetInteger("ID");
				info.name = qdata.GetString("Name");
				info.rank = qdata.GetInteger("Rank");

				List<int> ids = new List<int>();
				List<int> lvs = new List<int>();
				List<int> stars = new List<int>();
				string team = qdata.GetString ("Team");
				string[] teams = team.Split (',');
				foreach (string id in teams) {
					ids.Add (int.Parse (id));
				}
				string lv = qdata.GetString ("Lv");
				teams = lv.Split (',');
				foreach (string id in teams) {
					lvs.Add (int.Parse (id));
				}
				string star = qdata.GetString ("Star");
				teams = star.Split (',');
				foreach (string id in teams) {
					stars.Add (int.Parse (id));
				}
				// The short-team check only logs; parsing continues with whatever was read.
				if(ids.Count < 6 || lvs.Count < 6 || stars.Count < 6)
				{
					Debug.LogError ("AI阵容数据少了");
				}

				// The team loop runs over ids.Count, so Lv, Star and Addition need at least as
				// many entries as Team, and Team may have at most six entries for the six-slot
				// array.
				string[] temp2 = qdata.GetString ("Addition").Split ('-');
				string[][] temp3 = new string[6][];
				// Each member takes four addition values from its '-'-separated group, as on story
				// levels.
				for (int j = 0; j < ids.Count; j++) {
					HeroIDLV hero = new HeroIDLV ();
					hero.id = ids [j];
					hero.lv = lvs [j];
					hero.star = stars [j];
					temp3 [j] = temp2 [j].Split (',');
					for (int k = 0; k < 4; k++) {
						hero.additionList.Add (int.Parse (temp3 [j] [k]));
					}
					info.teamlist.Add (hero);
				}

				string temp4 = qdata.GetString("SpecialStep");
				string[] temps3 = temp4.Split(',');
				for(int j = 0; j < temps3.Length; j++)
				{
					HeroIDLV hero = new HeroIDLV();
					hero.star = int.Parse(temps3[j]); 
					info.specialherolist.Add(hero);
				}

				string temp5 = qdata.GetString("SpecialLV");
				string[] temps4 = temp5.Split(',');
				for(int j = 0; j < temps4.Length; j++)
				{
					info.specialherolist[j].lv = int.Parse(temps4[j]);
				}

				info.countryLv = qdata.GetInteger ("CountryLv");

				ais.Add (info);
			}

			qdata.Release();

			//            1-ID，2-名称，3-折扣，4-图标，5-奖励1，6-奖励2，7-奖励3
			qdata = new SQLiteQuery(db, "SELECT * FROM Rank");
			// Rank rewards are plain "type,id,count" cells with no range and no drop chance.
			while(qdata.Step())
			{
				RankInfo info = new RankInfo();
				info.id = qdata.GetInteger("ID");
				info.name = qdata.GetString("Name");
				info.discount = qdata.GetInteger ("Discount");
				info.icon = qdata.GetString ("Icon");

				for(int j = 0; j < 3; j++)
				{
					string reward = qdata.GetString("Reward" + (j+1));
					if (reward != "0") {
						string[] temps5 = reward.Split(',');
						Reward rewardinfo = new Reward ();
						rewardinfo.type = (RewardType)int.Parse (temps5 [0]);
						rewardinfo.id = int.Parse (temps5 [1]);
						rewardinfo.count = int.Parse (temps5 [2]);
						info.rewardList.Add (rewardinfo);
					}
				}
				ranks.Add (info);
			}

			qdata.Release();

			//            1-ID，2-奖励1，3-奖励2，4-奖励3
			qdata = new SQLiteQuery(db, "SELECT * FROM CountryBoxReward");
			// Rows are not keyed; each yields three reward lists appended to countryBoxRewardList
			// in row order.
			while(qdata.Step())
			{
				for(int j = 0; j < 3; j++)
				{
					string[] temps = qdata.GetString("Reward" + (j+1)).Split('-');
					List<Reward> rlist = new List<Reward> ();
					for(int k = 0; k < temps.Length; k++)
					{
						string[] temps2 = temps[k].Split(',');
						Reward reward = new Reward ();
						reward.type = (RewardType)int.Parse (temps2 [0]);
						reward.id = int.Parse (temps2 [1]);
						reward.count = int.Parse (temps2 [2]);

						rlist.Add (reward);
					}
					// Slot lists are added even when the cell yields rewards of type 0, because no
					// "0" check is made for these columns.
					countryBoxRewardList.Add (rlist);
				}
			}

			qdata.Release();

            //            1-ID，2-名称，3-提升经验，4金币最大容量，5-金币速度，6-能量最大容量7-能量速度，8-金币图标，9-能量图标，10-国家图标名，11-国战图标，12 40-开荒奖励，12-80-小怪奖励，13-120-精英奖励，14-通关奖励
            qdata = new SQLiteQuery(db, "SELECT * FROM CountryMine");
			// GetCountryMineInfo looks these rows up by id, passed in as a level.
			while(qdata.Step())
			{
				CountryMineInfo info = new CountryMineInfo();
				info.id = qdata.GetInteger("ID");
                info.upExp = qdata.GetInteger("UpExp");
                info.coinMaxMemory = qdata.GetInteger("CoinMaxMemory");
                info.coinSpeed = qdata.GetInteger("CoinSpeed");
                info.powerMaxMemory = qdata.GetInteger("PowerMaxMemory");
                info.powerSpeed = qdata.GetInteger("PowerSpeed");
                info.coinIcon = qdata.GetString("CoinIcon");
                info.powerIcon = qdata.GetString("PowerIcon");

                info.countryIcon = qdata.GetInteger("CountryIcon");
                info.countryFightIcon = qdata.GetInteger("CountryFightIcon");

                // Four reward slots, Reward1 to Reward4, each "type,id,count", with "0" meaning
                // empty.
                for (int j = 0; j < 4; j++)
                {

                    
					string reward = qdata.GetString("Reward" + (j+1));
					if (reward != "0") {
						string[] temps = reward.Split(',');
						Reward rewardinfo = new Reward ();
						rewardinfo.type = (RewardType)int.Parse (temps [0]);
						rewardinfo.id = int.Parse (temps [1]);
						rewardinfo.count = int.Parse (temps [2]);
						info.rewardList.Add (rewardinfo);
					}
                }

                countryminelist.Add (info);
			}

			qdata.Release();

            //            1- CountryMissionID，2- Name，3-名称，4挂机时间，5奖励国家提升经验，6失败国家提升经验,7推荐战力,8胜利修改内容，9失败修改内容,10-武将阵营,11-武将人数,12描述,13武将性别，14武将品质，15，武将兵种，16 40-开荒奖励，17-80-小怪奖励，18-120-精英奖励，19-通关奖励
            qdata = new SQLiteQuery(db, "SELECT * FROM CountryMission");
            while (qdata.Step())
            {
                CountryMissionInfo info = new CountryMissionInfo();
                info.id = qdata.GetInteger("ID");
                info.name = qdata.GetString("Name");
                info.difficulty = qdata.GetInteger("Difficulty");
                info.needTime = qdata.GetInteger("NeedTime");
                info.rewardExp = qdata.GetInteger("RewardExp");
                info.failExp = qdata.GetInteger("FailExp");
                info.fightPower = qdata.GetInteger("FightPower");
                info.win = qdata.GetString("Win");
                info.lose = qdata.GetString("Lose");

                // A HeroCamp of 0 maps to Country.All, meaning any camp; other values are cast
                // directly.
                int heroCamp = qdata.GetInteger("HeroCamp");
                if (heroCamp == 0)
                {
                    info.heroCamp = Country.All;
                }
                else
                {
                    info.heroCamp = (Country)heroCamp;
                }
                
                info.heroCount= qdata.GetInteger("HeroCount");

                info.des = qdata.GetString("Des");
                info.heroGender = (Gender) qdata.GetInteger("HeroGender");
                info.heroQuality = (Quality)qdata.GetInteger("HeroQuality");
                info.heroSoldierType = (SoldierType)qdata.GetInteger("HeroSoldierType");

                for (int j = 0; j < 4; j++)
                {
                    string reward = qdata.GetString("Reward" + (j + 1));
	                if (reward != "0") {
		                string[] temps = reward.Split(',');
		                Reward rewardinfo = new Reward ();
		                rewardinfo.type = (RewardType)int.Parse (temps [0]);
		                rewardinfo.id = int.Parse (temps [1]);
		                rewardinfo.count = int.Parse (temps [2]);
		                info.rewardList.Add (rewardinfo);
	                }
                }

                countrymissionlist.Add(info);
            }

            qdata.Release();

			//            ID，正常的奖励1，正常的奖励2，正常的奖励3，10连抽奖励1，10连抽奖励2，10连抽奖励3 
			qdata = new SQLiteQuery (db, "SELECT * FROM LuckDraw");
			// LuckDraw rows are grouped by Lv through GetLuckDrawInfoByLv.
			while (qdata.Step ()) {
				LuckDrawInfo info = new LuckDrawInfo ();
				info.id = qdata.GetInteger ("ID");
				info.lv = qdata.GetInteger ("Lv");

				for (int i = 0; i < 3; i++) {
					// The column names here are lower-case "reward1" to "reward3"; empty cells and
					// "0" are both skipped.
					string reward = qdata.GetString ("reward" + (i + 1));
					if (reward != string.Empty && reward != "0") {
						string[] rewardparts = reward.Split (',');
						Reward rdreward = new Reward ();
						rdreward.type = (RewardType)int.Parse (rewardparts [0]);
						rdreward.id = int.Parse (rewardparts [1]);
						rdreward.count = int.Parse (rewardparts [2]);
						info.rewardlist.Add (rdreward);
					}
				}


				luckdrawlist.Add (info);
			}
			qdata.Release ();


			//ID，任务类型，达成条件，行动力，等级阶段，任务名，备注，奖励
			qdata = new SQLiteQuery (db, "SELECT * FROM DailyTasks");
			while (qdata.Step ()) {
				DailyTaskInfo info = new DailyTaskInfo ();
				info.id = qdata.GetInteger ("ID");
				info.type = (DailyTaskType)qdata.GetInteger ("TaskType");
				info.condition = qdata.GetInteger ("Condition");
				info.active = qdata.GetInteger ("Active");
				info.lv = qdata.GetInteger ("Lv");
				info.name = qdata.GetString ("Name");
				info.note = qdata.GetString ("Note");
				string reward = qdata.GetString ("Reward1");
				// Each daily task has one reward, Reward1, skipped when empty or "0".
				if (reward != string.Empty && reward != "0") {
					string[] rewardparts = reward.Split (',');
					Reward rdreward = new Reward ();
					rdreward.type = (RewardType)int.Parse (rewardparts [0]);
					rdreward.id = int.Parse (rewardparts [1]);
					rdreward.count = int.Parse (rewardparts [2]);
					info.rewardlist.Add (rdreward);
				}
					

				dailytasklist.Add (info);
			}
			qdata.Release ();

			//            ID，类型，难度，名称，名称2，是否解锁，记忆碎片条件，描述，阵营，战力，胜利修改内容，武将ID，武将等级，武将星级，武将加成，大能命星星级，大能命星等级，奖励1
			qdata = new SQLiteQuery (db, "SELECT * FROM CountrySpecialFight");
			// Team parsing follows the AI table: parallel Team, Lv and Star lists zipped by
			// position, with four Addition values per member and at most six members.
			while (qdata.Step ()) {
				CountrySpecialFightInfo info = new CountrySpecialFightInfo ();
				info.id = qdata.GetInteger ("ID");
				info.type = qdata.GetInteger ("Type");
				info.diff = qdata.GetInteger ("Diff");
				info.name = qdata.GetString ("Name");
				info.name2 = qdata.GetString ("Name2");
				info.des = qdata.GetString ("Des");
				info.win = qdata.GetString ("Win");

				List<int> ids = new List<int>();
				List<int> lvs = new List<int>();
				List<int> stars = new List<int>();
				string team = qdata.GetString ("Team");
				string[] teams = team.Split (',');
				foreach (string id in teams) {
					ids.Add (int.Parse (id));
				}
				string lv = qdata.GetString ("Lv");
				teams = lv.Split (',');
				foreach (string id in teams) {
					lvs.Add (int.Parse (id));
				}
				string star = qdata.GetString ("Star");
				teams = star.Split (',');
				foreach (string id in teams) {
					stars.Add (int.Parse (id));
				}
				// Unlike AI, no short-team warning is logged here; mismatched list lengths throw
				// on lvs[j] or stars[j].
				string[] temp2 = qdata.GetString ("Addition").Split ('-');
				string[][] temp3 = new string[6][];
				for (int j = 0; j < ids.Count; j++) {
					HeroIDLV hero = new HeroIDLV ();
					hero.id = ids [j];
					hero.lv = lvs [j];
					hero.star = stars [j];
					temp3 [j] = temp2 [j].Split (',');
					for (int k = 0; k < 4; k++) {
						hero.additionList.Add (int.Parse (temp3 [j] [k]));
					}
					info.teamlist.Add (hero);
				}

				string temp4 = qdata.GetString("SpecialStep");
				string[] temps3 = temp4.Split(',');
				for(int j = 0; j < temps3.Length; j++)
				{
					HeroIDLV hero = new HeroIDLV();
					hero.star = int.Parse(temps3[j]); 
					info.specialherolist.Add(hero);
				}

				string temp5 = qdata.GetString("SpecialLV");
				string[] temps4 = temp5.Split(',');
				for(int j = 0; j < temps4.Length; j++)
				{
					info.specialherolist[j].lv = int.Parse(temps4[j]);
				}

				for(int j = 0; j < 3; j++)
				{
					string reward = qdata.GetString("Reward" + (j+1));
					if (reward != "0") {
						string[] temps5 = reward.Split(',');
						Reward rewardinfo = new Reward ();
						rewardinfo.type = (RewardType)int.Parse (temps5 [0]);
						rewardinfo.id = int.Parse (temps5 [1]);
						rewardinfo.count = int.Parse (temps5 [2]);
						info.rewardList.Add (rewardinfo);
					}
				}
				countryspecialfightlist.Add (info);
			}

			qdata.Release();
			// Closed once every table is read; the readers below reopen the file from
			// localDataPath each time they run.
			db.Close();
		}
		else
		{
			// An empty download leaves every list empty, and later lookups return null or empty
			// lists.
			Debug.LogError("没有找到data");
		}
		
	}


	/// <summary>
	/// Returns every entry with the matching Lv, in table order; the list is empty when none match.
	/// </summary>
	public List<LuckDrawInfo> GetLuckDrawInfoByLv(int lv)
	{
		List<LuckDrawInfo> infos = new List<LuckDrawInfo> ();
		for (int i = 0; i < luckdrawlist.Count; i++) {
			if (luckdrawlist [i].lv == lv) {
				infos.Add (luckdrawlist[i]);
			}
		}
		return infos;

	}

	/// <summary>
	/// Returns null when no id matches; the single-item getters below that do not log follow the
	/// same pattern.
	/// </summary>
	public LuckDrawInfo GetLuckDrawInfo(int id)
	{
		for (int i = 0; i < luckdrawlist.Count; i++) {
			if (luckdrawlist [i].id == id) {
				return luckdrawlist[i];
			}
		}
		return null;
	}

	public DailyTaskInfo GetDailyTaskInfo(int id)
	{
		for (int i = 0; i < dailytasklist.Count; i++) {
			if (dailytasklist [i].id == id) {
				return dailytasklist[i];
			}
		}
		return null;
	}

	public List<DailyTaskInfo> GetDailyTaskInfoListForType(DailyTaskType type)
	{
		List<DailyTaskInfo> infolist = new List<DailyTaskInfo> ();
		for (int i = 0; i < dailytasklist.Count; i++) {
			if (dailytasklist [i].type == type) {
				infolist.Add (dailytasklist[i]);
			}
		}
		return infolist;
	}


	public List<DailyTaskInfo> GetDailyTaskInfoListForLv(int lv)
	{
		List<DailyTaskInfo> infolist = new List<DailyTaskInfo> ();
		for (int i = 0; i < dailytasklist.Count; i++) {
			if (dailytasklist [i].lv == lv) {
				infolist.Add (dailytasklist[i]);
			}
		}
		return infolist;
	}

	/// <summary>
	/// Returns [nextLevelId, mapId], reading the maps through GameManager.localdata rather than
	/// this instance. A level in the middle of a map gives the next level on the same map, and the
	/// last level of a map gives the first level of the next map. The last level of the last map
	/// returns itself. An id not found in any map gives [0, 0].
	/// </summary>
	public int[] GetNextLevel(int recordid)
	{
		int mapid = 0;
		int newrecordid = 0;
		for(int j = 0; j < GameManager.localdata.mapscenes.Count; j++)
		{
			for(int i = 0;i<GameManager.localdata.mapscenes[j].LevelList.Count;i++)
			{
				if(GameManager.localdata.mapscenes[j].LevelList[i].id == recordid)//如果是找到了这个地图了
				{
					mapid = GameManager.localdata.mapscenes [j].id;
					newrecordid = recordid;
					// The last level of a map moves on to the next map's first level instead of
					// the next index.
					if(i+1 == GameManager.localdata.mapscenes[j].LevelList.Count)//是这个地图的最后一关
					{
						// On the final map's final level, newrecordid and mapid keep the values
						// set above, so the caller gets the same level back.
						if(j+1 == GameManager.localdata.mapscenes.Count)//是最后一张图的的最后一关其实不用管
						{
							//什么都不用做
						}
						else
						{
							mapid = GameManager.localdata.mapscenes[j+1].id;
							newrecordid = GameManager.localdata.mapscenes[j+1].LevelList[0].id;
						}
					}
					else
					{
						newrecordid = GameManager.localdata.mapscenes[j].LevelList[i+1].id;
					}
					// Ends the scan of this map's levels; the outer loop carries on over the
					// remaining maps.
					break;
				}
			}
		}
		int[] ids = new int[2];
		ids [0] = newrecordid;
		ids [1] = mapid;
		return ids;
	}

	/// <summary>
	/// Searches only big story levels for a Material reward with this id. A level is added once per
	/// matching slot, so a level with two matching slots appears twice.
	/// </summary>
	public List<LevelInfo> GetLevelInfoListByMaterial(int id)
	{
		List<LevelInfo> infos = new List<LevelInfo> ();
		for (int i = 0; i < levellist.Count; i++) {
			for (int j = 0; j < levellist[i].rewardChanceList.Count; j++) {
				if (levellist[i].isBig && levellist [i].rewardChanceList [j].reward.type == RewardType.Material && levellist [i].rewardChanceList [j].reward.id == id) {
					infos.Add (levellist[i]);
				}
			}
		}

		return infos;
	}

	public LevelInfo GetLevelInfo(int id)
	{
		// Ids above 1000 are treated as daily levels and searched only in dailylevellist; others
		// are searched only in levellist.
		if (id > 1000) {
			for (int i = 0; i < dailylevellist.Count; i++) {
				if (dailylevellist [i].id == id) {
					return dailylevellist [i];
				}
			}
		} else {
			for (int i = 0; i < levellist.Count; i++) {
				if (levellist [i].id == id) {
					return levellist [i];
				}
			}
		}
		// Logs and returns null when the id is absent, which MapScene loading and GetLevelReward
		// do not guard against.
		Debug.LogError ("MAP里的关卡LEVEL表里没有相对应的关卡！或者你在快速跳转，LEVEL表中的关卡MAP里没有用到！关卡ID为" + id);
		return null;
	}

	/// <summary>
	/// Uses the same over-1000 split as GetLevelInfo, returning null without logging when nothing
	/// matches.
	/// </summary>
	public MapSceneInfo GetMapSceneInfo(int id)
	{
		if (id > 1000) {
			for (int i = 0; i < dailymapscenes.Count; i++) {
				if (dailymapscenes [i].id == id) {
					return dailymapscenes [i];
				}
			}
		} else {
			for (int i = 0; i < mapscenes.Count; i++) {
				if (mapscenes [i].id == id) {
					return mapscenes [i];
				}
			}
		}
		
		return null;
	}

	/// <summary>
	/// Rolls the drops for one clear of level id. Each reward slot is rolled on its own, and counts
	/// are drawn from [count, maxCount]. Chest and equipment-piece rewards are then rewritten using
	/// the player's save data.
	/// </summary>
	public List<Reward> GetLevelReward(int id)
	{
		List<Reward> rewards = new List<Reward> ();
		LevelInfo levelinfo = GetLevelInfo (id);

		for (int i = 0; i < levelinfo.rewardChanceList.Count; i++) {
			// Range(1, 101) on ints excludes the upper bound, so the roll is 1 to 100 and a chance
			// of 70 succeeds on rolls 1 to 70.
			int rewardchance = UnityEngine.Random.Range (1, 101);
			// While the saved star count for this level is 0, every slot passes regardless of the
			// roll; afterwards a roll of 85 against chance 70 skips the slot.
			if (GameManager.savedata.GetLevelSave (id).star == 0 || rewardchance <= levelinfo.rewardChanceList [i].chance) {
				// The +1 makes maxCount inclusive: count 2 and maxCount 5 give 2, 3, 4 or 5.
				int rewardcount = UnityEngine.Random.Range (levelinfo.rewardChanceList [i].reward.count, levelinfo.rewardChanceList [i].maxCount + 1);
				Reward temp = new Reward ();
				temp.type = levelinfo.rewardChanceList [i].reward.type;
				temp.id = levelinfo.rewardChanceList [i].reward.id;
				temp.count = rewardcount;
				// Equipment-piece chests are swapped for chest 1, 2 or 3 with count 1 when the
				// player already has every equipment of that chest's quality.
				if (temp.type == RewardType.Chest) {
					ChestInfo tempinfo = GetChestById (temp.id);
					if (tempinfo.chestType == ChestType.EquipPiece && GameManager.savedata.HasAllEquipByQuality (tempinfo.quality)) {
						Debug.Log ("全满了 换成铜钱宝箱");
						switch (tempinfo.quality)
						{
						case Quality.Blue:
							temp.id = 1;
							break;
						case Quality.Purple: 
							temp.id = 2;
							break;
						case Quality.Orange:
							temp.id = 3;
							break;
						// For any other quality the slot is skipped entirely, so no reward is
						// added.
						default:
							continue;
						}
						temp.count = 1;
					}
				}
				// For EquipPiece rewards, id holds a quality value, not an equipment id; it is
				// replaced by a uniformly chosen equipment of that quality.
				if (temp.type == RewardType.EquipPiece) {
					List<EquipInfo> equipinfolist = GameManager.localdata.GetEquipInfoListByQuality ((Quality)temp.id);
					if (equipinfolist.Count > 0) {
						// Range(1, Count + 1) gives 1 to Count, and subtracting 1 turns it into a
						// valid list index.
						int index = UnityEngine.Random.Range (1, equipinfolist.Count + 1);
						EquipInfo equipinfo = equipinfolist [index - 1];
						temp.id = equipinfo.id;
                        rewards.Add(temp);
					} else {
						// With no equipment of that quality the reward is marked NULL and not
						// added to the result.
						temp.type = RewardType.NULL;
					}
				} else if (temp.type == RewardType.Material) {
					MaterialInfo tempinfo = GameManager.localdata.GetMaterialById (temp.id);
					if (tempinfo != null) {
						temp.id = tempinfo.id;
						rewards.Add (temp);
					} else {
						temp.type = RewardType.NULL;
					}
				} else {
					rewards.Add (temp);
				}
			}
		}
		return rewards;
	}

	/// <summary>
	/// Returns the equip id of the first fate in the hero's list with a nonzero equip, or -1 if
	/// none has one; a missing hero or fate makes the lookup throw.
	/// </summary>
	public int GetHeroFateEquip(int id)
	{
		for (int i = 0; i < GetHeroInfo (id).fatelist.Count; i++) {
			if (GetFateInfo(GetHeroInfo(id).fatelist[i]).equip != 0) {
				return GetFateInfo(GetHeroInfo(id).fatelist[i]).equip;
			}
		}
		return -1;
	}

	/// <summary>
	/// Returns null for an unknown id; GetHeroInfoByQuality with a soldier type relies on
	/// GetSoldierInfo finding each hero's soldier.
	/// </summary>
	public HeroInfo GetHeroInfo(int id)
	{
		for(int i = 0;i<herolist.Count;i++)
		{
			if(herolist[i].id == id)
			{
				return herolist[i];
			}
		}
		return null;
	}

	public SoldierInfo GetSoldierInfo(int id)
	{
		for(int i = 0;i<soldierlist.Count;i++)
		{
			if(soldierlist[i].id == id)
			{
				return soldierlist[i];
			}
		}
		return null;
	}
	/// <summary>
	/// Logs an error as well as returning null for an unknown fixed-equipment id.
	/// </summary>
	public FixedEquip GetFixedEquip(int id)
	{
		for(int i = 0;i<fixedequiplist.Count;i++)
		{
			if(fixedequiplist[i].id == id)
			{
				return fixedequiplist[i];
			}
		}
		Debug.LogError("没有这个id为" + id + "的固定装备类型");
		return null;
	}

	public SkillInfo GetSkillInfo(int id)
	{
		for(int i = 0;i<skilllist.Count;i++)
		{
			if(skilllist[i].id == id)
			{
				return skilllist[i];
			}
		}
		return null;
	}

	public TalentInfo GetTalentInfo(int id)
	{
		for(int i = 0;i<talentlist.Count;i++)
		{
			if(talentlist[i].id == id)
			{
				return talentlist[i];
			}
		}
		return null;
	}

	public FateInfo GetFateInfo(int id)
	{
		for(int i = 0;i<fatelist.Count;i++)
		{
			if(fatelist[i].id == id)
			{
				return fatelist[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Sums the cost of every level step from nowlv up to targetlv.
	/// </summary>
	public int GetFixedEquipPrice(int nowlv, int targetlv, Quality quality)
	{
		int total = 0;
		// Rows nowlv-1 through targetlv-1 are summed, for example nowlv 2 and targetlv 4 add rows
		// 1, 2 and 3, each read at column (int)quality - 3.
		for (int i = nowlv-1; i < targetlv;i++) {
			total += fixedequippricelist[i].price[(int)quality -3];
		}
		return total;
	}

	/// <summary>
	/// Cost of the single step at nowlv, the same cell the range version adds first.
	/// </summary>
	public int GetFixedEquipPrice(int nowlv, Quality quality)
	{
		return fixedequippricelist [nowlv-1].price[(int)quality -3];
	}

	public EquipInfo GetEquipInfo(int id)
	{
		for(int i = 0;i<equiplist.Count;i++)
		{
			if(equiplist[i].id == id)
			{
				return equiplist[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Filters equipment by quality; GetLevelReward picks a random entry from this list.
	/// </summary>
	public List<EquipInfo> GetEquipInfoListByQuality(Quality qua)
	{
		List<EquipInfo> infolist = new List<EquipInfo> ();
		for(int i = 0; i < equiplist.Count; i++)
		{
			if (equiplist[i].quality == qua) {
				infolist.Add (equiplist [i]);
			}
		}
		return infolist;
	}

	//country:All是某阵营,其他才是具体阵营
	public List<HeroInfo> GetHeroInfoByQuaAndCountry(Quality qua, Country country)
	{
		// Only heroes with canuse set are returned; Country.All matches heroes of every country.
		// An empty result is logged as an error.
		List<HeroInfo> infolist = new List<HeroInfo>();
		for(int i = 0;i<herolist.Count;i++)
		{
			if(herolist[i].canuse && herolist[i].quality == qua)
			{
				if (herolist[i].country == country || country == Country.All) {
					infolist.Add (herolist [i]);
				}

			}
		}
		if (infolist.Count == 0) {
			Debug.LogError("紫色和橙色武将必须每个国家都至少有一个！");
		}
		return infolist;
	}

	/// <summary>
	/// Looks up each candidate's soldier, so a hero whose soldierid is missing from the Soldier
	/// table makes this throw.
	/// </summary>
	public List<HeroInfo> GetHeroInfoByQuality(Quality qua, SoldierType type)
	{
		List<HeroInfo> infolist = new List<HeroInfo>();
		for(int i = 0;i<herolist.Count;i++)
		{
			if(herolist[i].canuse && herolist[i].quality == qua && GetSoldierInfo(herolist[i].soldierid).type == type)
			{
				infolist.Add(herolist[i]);
			}
		}
		return infolist;
	}

	public List<HeroInfo> GetHeroInfoByQuality(Quality qua)
	{
		List<HeroInfo> infolist = new List<HeroInfo>();
		for(int i = 0;i<herolist.Count;i++)
		{
			if(herolist[i].canuse && herolist[i].quality == qua)
			{
				infolist.Add(herolist[i]);
			}
		}
		return infolist;
	}

	/// <summary>
	/// Only heroes whose quality compares above Blue in enum order are returned.
	/// </summary>
	public List<HeroInfo> GetHeroInfoByCountry(Country country)
	{
		List<HeroInfo> infolist = new List<HeroInfo>();
		for(int i = 0;i<herolist.Count;i++)
		{
			if (herolist[i].canuse && herolist[i].country == country && herolist[i].quality > Quality.Blue) {
				infolist.Add (herolist [i]);
			}
		}
		return infolist;
	}

	/// <summary>
	/// Dialog rows are not cached; each call reloads the database and returns the rows for one
	/// level in query order.
	/// </summary>
	public List<DialogInfo> GetDialogInfo(int id)
	{
		List<DialogInfo> infolist = new List<DialogInfo> ();
		// Relies on localDataPath set by Init; the file is fetched and busy-waited on exactly as
		// during loading.
		WWW www = new WWW(localDataPath);
		while(!www.isDone){}
		if(www.bytes.Length > 0)
		{
			MemoryStream ms = new MemoryStream();
			ms.Write(www.bytes,0,www.bytes.Length);
			
			db.OpenStream("stream2",ms);
			SQLiteQuery qdata = new SQLiteQuery(db, "SELECT * FROM Dialog WHERE LevelID=" + id);
			while(qdata.Step())
			{
				DialogInfo d = new DialogInfo();
				d.teamtype = (TeamType)qdata.GetInteger("TeamType");
				d.roleid = qdata.GetInteger("RoleID");
				d.dialog = qdata.GetString("Dialog");
				d.step = (DialogStep)qdata.GetInteger("Step");

				infolist.Add(d);
			}
			qdata.Release();
			
			db.Close();
		}
		
		return infolist;
	}

	/// <summary>
	/// Rows for one special id are grouped by RandomIndex, and one whole group is returned at
	/// random.
	/// </summary>
	public List<DialogInfo> GetRandomSpecialDialogInfo(int specialID)
	{
		List<List<DialogInfo>> infolist = new List<List<DialogInfo>> ();
		WWW www = new WWW(localDataPath);
		while(!www.isDone){}
		if(www.bytes.Length > 0)
		{
			MemoryStream ms = new MemoryStream();
			ms.Write(www.bytes,0,www.bytes.Length);
			
			db.OpenStream("stream2",ms);
			// Starts at -1 so the first row always opens a new group.
			int index = -1;

			SQLiteQuery qdata = new SQLiteQuery(db, "SELECT * FROM DialogSpecial WHERE SpecialID=" + specialID);
			while(qdata.Step())
			{
				int tempindex = qdata.GetInteger ("RandomIndex");
				// A new group starts whenever RandomIndex changes from the previous row, so rows
				// of one group must be contiguous.
				if (index != tempindex) {
					index = tempindex;
					infolist.Add (new List<DialogInfo>());
				}

				DialogInfo d = new DialogInfo();
				d.teamtype = (TeamType)qdata.GetInteger("TeamType");
				d.roleid = qdata.GetInteger("RoleID");
				d.dialog = qdata.GetString("Dialog");
				d.step = (DialogStep)qdata.GetInteger("Step");
				
				// Groups are addressed by RandomIndex - 1, so RandomIndex values must start at 1
				// and rise by 1 in row order for this index to hit the group just added.
				infolist[index-1].Add(d);
			}
			qdata.Release();

			db.Close();
		}

		// Range(0, Count) on ints gives an index from 0 to Count - 1, picking each group with
		// equal chance.
		return infolist[UnityEngine.Random.Range(0,infolist.Count)];
	}

	/// <summary>
	/// Returns a DicInfo whose fields are left unset when no Dictionary row matches, after logging
	/// a warning.
	/// </summary>
	public DicInfo GetDicInfoByHeroID(int heroID)
	{
		DicInfo dicinfo = new DicInfo ();
		
		WWW www = new WWW(localDataPath);
		while(!www.isDone){}
		if(www.bytes.Length > 0)
		{
			MemoryStream ms = new MemoryStream();
			ms.Write(www.bytes,0,www.bytes.Length);
			
			db.OpenStream("stream2",ms);
			SQLiteQuery qdata = new SQLiteQuery(db, "SELECT * FROM Dictionary WHERE ID=" + heroID);
			if (qdata.Step()) {
				dicinfo.attackType = qdata.GetString ("AttackType");
				dicinfo.destext =  qdata.GetString ("HeroDes");
				dicinfo.heroType = qdata.GetString ("HeroType");
				dicinfo.titletext = qdata.GetString ("HeroTitle");
			} else {
				// A missing row only warns; the caller still receives the empty DicInfo created
				// above.
				Debug.LogWarning ("阿明，图鉴表里没有ID为" + heroID + "的武将");
			}

			qdata.Release();
			
			db.Close();
		}

		return dicinfo;
	}



	//随机选一个TIPS，根据条件判定现在哪些TIPS可以被选择
	public string GetTips()
	{
		// Stays null if the database file is empty.
		string tip = null;


		WWW www = new WWW(localDataPath);
		while(!www.isDone){}
		if(www.bytes.Length > 0)
		{
			MemoryStream ms = new MemoryStream();//内存流
			ms.Write(www.bytes,0,www.bytes.Length);
			db.OpenStream("stream2",ms);


			SQLiteQuery qdata = null;

			// Copies GameManager's loading flags into LoadingPanel; if any flag differs, the
			// unused-tip pool is cleared so it gets rebuilt under the new flags.
			for (int i = 0; i < LoadingPanel.GetInstance().loadingBoolList.Length; i++) {
				if (LoadingPanel.GetInstance().loadingBoolList [i] != GameManager.GetInstance().loadingBoolList [i]) {

					LoadingPanel.GetInstance().loadingBoolList [i] = GameManager.GetInstance().loadingBoolList [i];
					LoadingPanel.GetInstance().loadingTipIndex.Clear ();
				}
			}

			// The pool is refilled only when empty, so tips are drawn without repetition until
			// each eligible tip has been shown once.
			if (LoadingPanel.GetInstance().loadingTipIndex.Count == 0) {
				qdata = new SQLiteQuery (db, "SELECT * FROM Tips");
				while (qdata.Step ()) {
					// Ids below 100 are always eligible; others need flag (id - 100) / 100, for
					// example id 250 uses flag 1 and ids 100 to 199 use flag 0.
					if (qdata.GetInteger ("ID") < 100 || GameManager.GetInstance().loadingBoolList [(qdata.GetInteger ("ID") - 100) / 100]) {
						LoadingPanel.GetInstance().loadingTipIndex.Add (qdata.GetInteger ("ID"));
					}
				}
			}
			// With an empty pool after refilling, the index is 0 and the lookup below fails, so
			// the Tips table needs at least one eligible row.
			int index = UnityEngine.Random.Range (0, LoadingPanel.GetInstance().loadingTipIndex.Count);
			qdata = new SQLiteQuery (db, "SELECT * FROM Tips WHERE ID =" + LoadingPanel.GetInstance().loadingTipIndex [index]);
			// The chosen id is removed so it is not drawn again before the pool empties.
			LoadingPanel.GetInstance().loadingTipIndex.RemoveAt (index);
			qdata.Step ();
				
			tip = qdata.GetString("tip");
			
			qdata.Release();
			db.Close();

		}
		return tip;
	}


	/// <summary>
	/// Sums rows lv-1 through targetlv-2, for example lv 3 and targetlv 5 add rows 2 and 3, the
	/// steps 3 to 4 and 4 to 5; equal levels give 0.
	/// </summary>
	public float GetHeroUpdateTime(int lv, int targetlv)
	{
		float total = 0;
		for (int i = lv-1; i < targetlv-1;i++) {
			total += heroupdateinfos[i].time;
		}

		return total;
	}

	/// <summary>
	/// Spends min on successive level steps from lv toward targetlv and returns the level reached.
	/// </summary>
	public int GetHeroLvByTime(int lv, int targetlv, float min)
	{
		int targetlevel = lv;
		float time = min;
		// Stops at the first step that costs more than the remaining time: with step times 10 and
		// 20, min 25 from level 1 to 3 pays 10, has 15 left, cannot pay 20, and returns 2.
		for (int i = lv-1; i < targetlv-1;i++) {
			if (time >= heroupdateinfos[i].time) {
				time -= heroupdateinfos[i].time;
				targetlevel++;
			} else {
				break;
			}
		}
		return targetlevel;
	}


	/// <summary>
	/// Adds quickprice over the same row range as GetHeroUpdateTime, so both describe the same
	/// upgrade steps.
	/// </summary>
	public int GetTrainPrice(int nowlv, int targetlv)
	{
		int total = 0;
		for (int i = nowlv-1; i < targetlv-1;i++) {
			total += heroupdateinfos[i].quickprice;
		}
		
		return total;
	}

	/// <summary>
	/// Only materials with id 21 or lower are considered; an empty result is logged as an error but
	/// still returned.
	/// </summary>
	public List<MaterialInfo> GetMaterialByQuality(Quality quality)
	{
		List<MaterialInfo> info = new List<MaterialInfo> ();
		for (int i = 0; i < materials.Count; i++) {
			if (materials [i].quality == quality && materials[i].id <= 21) {
				info.Add (materials [i]);
			}
		}
		if (info.Count == 0) {
			Debug.LogError("表里不存在" + quality + "品质的材料");
		}
		return info;
	}

	public MaterialInfo GetMaterialById(int id)
	{
		for (int i = 0; i < materials.Count; i++) {
			if (materials [i].id == id) {
				return materials [i];
			}
		}
		Debug.LogError("配了表里面不存在的id为" + id + "的材料");
		return null;
	}

	/// <summary>
	/// Country.All matches chests of every country; otherwise the chest's country must match
	/// exactly.
	/// </summary>
	public List<ChestInfo> GetChestList(ChestType type, Quality quality, Country country)
	{
		List<ChestInfo> chestlist = new List<ChestInfo> ();
		for (int i = 0; i < chests.Count; i++) {
			if (chests [i].quality == quality && chests [i].chestType == type) {
				if (country == Country.All || chests[i].country == country) {
					chestlist.Add (chests [i]);
				}
			}
		}
		return chestlist;
	}

	/// <summary>
	/// Returns the first chest matching type, quality and country under the same Country.All rule,
	/// logging an error when none does.
	/// </summary>
	public ChestInfo GetChest(ChestType type, Quality quality, Country country)
	{
		for (int i = 0; i < chests.Count; i++) {
			if (chests [i].quality == quality && chests [i].chestType == type) {
				if (country == Country.All || chests[i].country == country) {
					return chests [i];
				}
			}
		}
		Debug.LogError("表里缺少类型为" + type + "品质为" + quality + "国家为" + country + "的宝箱");
		return null;
	}


	/// <summary>
	/// GetLevelReward uses this for chest rewards and reads the result without a null check.
	/// </summary>
	public ChestInfo GetChestById(int id)
	{
		for (int i = 0; i < chests.Count; i++) {
			if (chests[i].id == id) {
				return chests [i];
			}
		}

		Debug.LogError("配了表里面不存在的id的宝箱");
		return null;
	}

	public RankInfo GetRankInfo(int id)
	{
		for(int i = 0;i<ranks.Count;i++)
		{
			if(ranks[i].id == id)
			{
				return ranks[i];
			}
		}

		Debug.LogError("查找的id为" + id + "的段位超出了表范围！");
		return null;
	}

	/// <summary>
	/// Star 5 and above return 1000000 before the table is checked; otherwise the count at index
	/// star is returned, or -1 if the quality has no row.
	/// </summary>
	public int GetComposeAllCount(Quality quality, int star)
	{
		if (star >= 5) {
			return 1000000;
		}

		for (int i = 0; i < piececomposelist.Count; i++) {
			if (piececomposelist[i].quality == quality) {
				return piececomposelist [i].count [star];
			}
		}

		Debug.Log ("表里没有配品级为" + quality + "的合成数量。");
		return -1;

	}

	public ShopItemInfo GetRankShopItemInfo(int id)
	{
		for(int i = 0;i<rankshopitemlist.Count;i++)
		{
			if (rankshopitemlist[i].id == id) {
				return rankshopitemlist[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Matches on reward type and itemID; quality-based rank items store -1, so pass -1 to find
	/// them.
	/// </summary>
	public ShopItemInfo GetRankShopItemInfo(RewardType rewardType, int itemID)
	{
		for(int i = 0;i<rankshopitemlist.Count;i++)
		{
			if (rankshopitemlist[i].rewardType == rewardType && rankshopitemlist[i].itemID == itemID) {
				return rankshopitemlist[i];
			}
		}
		return null;
	}

	public ShopItemInfo GetMysteryItemInfo(int id)
	{
		for(int i = 0;i<mysteryitemlist.Count;i++)
		{
			if (mysteryitemlist[i].id == id) {
				return mysteryitemlist[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Material and chest requests first try an exact itemID match. If that fails, or for other
	/// types, the first item with the same reward type and quality is returned.
	/// </summary>
	public ShopItemInfo GetMysteryItemInfo(RewardType rewardType, Quality quality, int materialID)
	{
		if (rewardType == RewardType.Material || rewardType == RewardType.Chest) {
			for(int i = 0;i<mysteryitemlist.Count;i++)
			{
				if (mysteryitemlist[i].itemID == materialID && mysteryitemlist[i].rewardType == rewardType) {
					return mysteryitemlist[i];
				}
			}
		}
		// Fallback by quality, also reached when the id-based search for a material or chest finds
		// nothing.
		for(int i = 0;i<mysteryitemlist.Count;i++)
		{
			if (mysteryitemlist[i].rewardType == rewardType && mysteryitemlist[i].quality == quality) {
				return mysteryitemlist[i];
			}
		}

		return null;
	}

	public CountrySpecialFightInfo GetCountrySpecialFightInfo(int id)
	{
		for (int i = 0; i < countryspecialfightlist.Count; i++) {
			if (countryspecialfightlist [i].id == id) {
				return countryspecialfightlist [i];
			}
		}

		return null;
	}

	public List<CountrySpecialFightInfo> GetCountrySpecialFightInfoByType(int type)
	{
		List<CountrySpecialFightInfo> infolist = new List<CountrySpecialFightInfo> ();
		for (int i = 0; i < countryspecialfightlist.Count; i++) {
			if (countryspecialfightlist [i].type == type) {
				infolist.Add (countryspecialfightlist [i]);
			}
		}
		
		return infolist;
	}

    /// <summary>
    /// The argument is compared with the row ID, so mine rows are keyed by level.
    /// </summary>
    public CountryMineInfo GetCountryMineInfo(int lv)
	{
		for (int i = 0; i < countryminelist.Count; i++) {
            if (countryminelist[i].id == lv)
            {
                return countryminelist[i];                
			}
		}


        return null;
	}

    public CountryMissionInfo GetCountryMissionInfo(int id)
	{
        for (int i = 0; i < countrymissionlist.Count; i++)
        {
            if (countrymissionlist[i].id == id)
            {
                return countrymissionlist[i];
            }
        }

        return null;
	}

    /// <summary>
    /// Returns every mission with the given difficulty, in table order.
    /// </summary>
    public List<CountryMissionInfo> GetCountryMissionByDiff(int diff)
    {
        List<CountryMissionInfo> missionlist = new List<CountryMissionInfo>();

        for (int i = 0; i < countrymissionlist.Count; i++)
        {
            if (countrymissionlist[i].difficulty == diff)
            {
                missionlist.Add(countrymissionlist[i]);
            }           
        }
        return missionlist;
    }

	public AiInfo GetAiInfo(int id)
	{
		for (int i = 0; i < ais.Count; i++) {
			if (ais [i].id == id) {
				return ais [i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns every guide line in the same hundred as index, ordered by ID.
	/// </summary>
	public List<GuideTextInfo> GetGuideText(int index)
	{
		List<GuideTextInfo> allguidetext = new List<GuideTextInfo> ();

		WWW www = new WWW(localDataPath);
		while(!www.isDone){}
		if(www.bytes.Length > 0)
		{
			MemoryStream ms = new MemoryStream();//内存流
			ms.Write(www.bytes,0,www.bytes.Length);
			db.OpenStream("stream2",ms);


			SQLiteQuery qdata = new SQLiteQuery(db, "SELECT * FROM Guide Order By ID");
			while(qdata.Step())
			{ 
				// Integer division groups ids by hundreds: index 305 selects ids 300 to 399.
				if (qdata.GetInteger ("ID")/100 == index/100) {
					GuideTextInfo info = new GuideTextInfo ();
					info.guideText = qdata.GetString ("Dialog");
					info.pos = qdata.GetInteger ("LeftRight");
					info.heroID = qdata.GetInteger ("HeroID");
					allguidetext.Add (info);
				}
			}
			
			qdata.Release();
			db.Close();
			
		}
		return allguidetext;
	}

}
