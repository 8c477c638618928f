//游戏里用到的所有枚举。表里存的整数按这里的编号转换。

//品质：(int)quality 也是界面上 quality 控制器的页号
public enum Quality
{
    NULL = 0,
    White = 1,
    Green = 2,
    Blue = 3,
    Purple = 4,
    Orange = 5,
    Red = 6,
}

//阵营：0 表示任意阵营
public enum Country
{
    All = 0,
    Wei = 1,
    Shu = 2,
    Wu = 3,
    Qun = 4,
}

//武将战斗类型
public enum FightType
{
    CLOSE = 1,  //近战
    BOW = 2,    //弓
    MAGIC = 3,  //法术
    FAR2 = 4,   //远端支援（大能命星）
}

//性别：0 表示不限
public enum Gender
{
    NULL = 0,
    Male = 1,
    Female = 2,
}

//属性加成类型（天赋、缘分、装备、固有装备）
public enum AddType
{
    HP = 1,         //生命
    ATT = 2,        //攻击
    DEF = 3,        //物理防御
    DEF2 = 4,       //法术防御
    HPPER = 5,      //生命万分比
    ATTPER = 6,     //攻击万分比
    DEFPER = 7,     //物防万分比
    DEF2PER = 8,    //法防万分比
    CRITAL = 9,     //暴击率
    DODGE = 10,     //闪避率
}

//技能效果类型
public enum DamageType
{
    NULL = 0,
    DAMAGE = 1,     //伤害
    RECOVER = 2,    //回复
    BUFF = 3,       //只加buff
}

//技能目标类型
public enum TargetType
{
    SELFHERO = 1,           //自己
    SELFTEAM = 2,           //自己和自己的兵
    TARGETHERO = 3,         //目标武将
    TARGETTEAM = 4,         //目标武将和他的兵
    RANGE = 5,              //范围内的敌人
    RANDENEMYHERO = 6,      //随机敌方武将
    RANDENEMYTEAM = 7,      //随机敌方部队
    RANDSELFTEAM = 8,       //随机己方部队
    FRONTTEAM = 9,          //前排部队
    BACKTEAM = 10,          //后排部队
    ROW = 11,               //同一行
    LOWHPTEAM = 12,         //血量最低的部队
    RANDSELFTEAMBYSELF = 13,//自己和随机己方部队
    SAMECOUNTRYHERO = 14,   //同阵营武将
}

//buff类型
public enum BuffType
{
    NULL = 0,
    HPUP = 1,
    ATTUP = 2,
    DEFUP = 3,
    DEF2UP = 4,
    SHIELD = 5,
    GOD = 6,
    INGOREDODGE = 7,
    DMGUP = 8,
    ATTSPEEDUP = 9,
    CRITALUP = 10,
    CRITALDMGUP = 11,
    DODGEUP = 12,
    SP = 13,
    MORETARGER = 14,
    STUNPER = 15,
    ATTLOSEHP = 16,
    ATTDOWN = 17,
    DEFDOWN = 18,
    DEF2DOWN = 19,
    LOSEHPUP = 20,
    ATTSPEEDDOWN = 21,
    RECOVERDOWN = 22,
    POISON = 23,
    MISS = 24,
    STUN = 25,
    BURN = 26,
    CLEARDEBUFF = 27,
    LOSEHP = 28,
}

//技能使用时机：第一个技能（NULL）是攒满怒气放的大招
public enum UseType
{
    NULL = 0,           //大招
    STARTBATTLE = 1,    //开战时
    CD = 2,             //冷却，usevalue 为秒数
    SELFHPLOW = 3,      //自己血量低于 usevalue%
    TARGETHPLOW = 4,    //目标血量低于 usevalue%
    TARGETHPHIGH = 5,   //目标血量不低于 usevalue%
    DEAD = 6,           //死亡时
    SAMECOUNTRY = 7,    //开战时按同阵营武将数量
    TARGETSKILL = 8,    //强化另一个技能，targetvalue 为那个技能的ID
}

//兵种：0 表示不限
public enum SoldierType
{
    NULL = 0,
    SWORD = 1,
    SPEAR = 2,
    HORSE = 3,
    BOW = 4,
    MAGIC = 5,
}

//武器（飞行道具）类型
public enum WeaponType
{
    BOW,
    BOW2,
    STONE,
    LINE,
    BALL,
    BIGBALL,
    STRAIGHT,
    TIME,
    TIMEBIG,
}

//每日副本难度
public enum HardLevel
{
    Easy = 1,
    Normal = 2,
    Hard = 3,
}

//奖励类型
public enum RewardType
{
    NULL = 0,
    Coin = 1,
    Diamond = 2,
    Power = 3,
    Hero = 4,
    HeroPiece = 5,
    EquipPiece = 6,
    Material = 7,
    Chest = 8,
}

//领奖时的处理方式
public enum RewardActionType
{
    Normal,         //直接加入
    NewHero,        //获得新武将
    HeroToPiece,    //已有武将，转成碎片
    NewEquip,       //获得新装备
}

//宝箱类型
public enum ChestType
{
    Coin = 1,
    Equip = 2,
    EquipPiece = 3,
    Material = 4,
}

public enum TeamType
{
    SELF = 0,
    ENEMY = 1,
}

public enum RoleType
{
    HERO,
}

public enum BattleType
{
    GUIDE,
    LEVEL,
    Daily,
    AI,
    AICOUNTRY,
    AICOUNTRYBACK,
    AICOUNTRYSPECIAL,
    TEST,
}

public enum BattleProgress
{
    INIT,
    READY,
    FIGHTING,
    WIN,
    LOSE,
    END,
}

public enum BattleColumn
{
    FRONT,
    MIDDLE,
    BACK,
    LEFT = FRONT,   //前排的另一个叫法(FRONTTEAM 用)
}

public enum BattleRow
{
    FIRST,
    SECOND,
    THIRD,
}

//战斗中飘的状态字
public enum BattleStateType
{
    STUN,
    BURN,
    POISON,
    LOSEHPUP,
    GOD,
    DODGE,
    MISS,
    CRITAL,
}

//对话时机
public enum DialogStep
{
    BEFOREBATTLE = 1,   //开战前
    ROUNDOVER = 2,      //胜利后
    HELP1 = 3,          //引导战斗援军1
    HELP2 = 4,          //引导战斗援军2
}

//每日任务类型
public enum DailyTaskType
{
    ArenaFight = 1,         //竞技场挑战次数
    ArenaVictory = 2,       //竞技场胜利次数
    CountryVictory = 3,     //国战胜利次数
    ChallengeDiffOnce = 4,  //每日副本某难度通关一次，condition 为难度
}

public enum ShopType
{
    RankShop,
    MysteryShop,
}

public enum CountryRoleType
{
    HEROSTAND,
    HEROMOVE,
    HEROATTACK,
    SOLDIERMOVE,
    SOLDIERATTACK,
    SOLDIERBAD,
}

public enum MainHeroType
{
    STAND,
    RUNHERO,
    RUNSOLDIER,
    RUNSPECIAL,
}

//战斗结束回主界面时打开哪里
public enum BackMainType
{
    NULL,
    LEVELWIN,
    LEVELLOSE,
    DailyLose,
    AIWIN,
    AiCountryLose,
    AiCountryBackLose,
}

//关卡详情从哪里打开
public enum OpenType
{
    Normal,
    QuickGet,
}

//解锁加速、自动施法的提示
public enum UnlockBtnType
{
    Speed,
}

//正式游戏为默认值
public enum GameType
{
    Normal,
    GameTest,
}
