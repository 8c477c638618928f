/*
 * Holds one row of the country mission table and turns its hero requirements into a readable
 * condition string. GetConditionDes starts with the required hero count and adds a word for each
 * requirement that is not set to its "any" value. The wording comes from three private lookups.
 */
using System.Collections.Generic;

//国家任务表
public class CountryMissionInfo
{
    public int id;
    public string name;
    public int difficulty;
    //耗时（分钟）
    public int needTime;
    public int rewardExp;
    public int failExp;
    //推荐战力
    public int fightPower;
    public string win;
    public string lose;
    public string des;
    //派遣武将的条件：阵营（All 不限）、人数、性别、品质、兵种（NULL 不限）
    public Country heroCamp;
    public int heroCount;
    public Gender heroGender;
    public Quality heroQuality;
    public SoldierType heroSoldierType;
    public List<Reward> rewardList = new List<Reward>();

    //条件描述，如 “需要2名 蜀国 女性 紫色 弓兵 武将”
    public string GetConditionDes()
    {
        // With camp All and gender, quality and soldier type all NULL, only the count and the
        // closing word remain; for 3 heroes the result is 需要3名 武将.
        string des = "需要" + heroCount + "名";
        if (heroCamp != Country.All)
        {
            des += " " + GetCountryName(heroCamp);
        }
        if (heroGender != Gender.NULL)
        {
            // Any non-NULL gender other than Male is written as female.
            des += " " + (heroGender == Gender.Male ? "男性" : "女性");
        }
        if (heroQuality != Quality.NULL)
        {
            des += " " + GetQualityName(heroQuality);
        }
        if (heroSoldierType != SoldierType.NULL)
        {
            des += " " + GetSoldierTypeName(heroSoldierType);
        }
        return des + " 武将";
    }

    private static string GetCountryName(Country country)
    {
        switch (country)
        {
            case Country.Wei:
                return "魏国";
            case Country.Shu:
                return "蜀国";
            case Country.Wu:
                return "吴国";
            case Country.Qun:
                return "群雄";
        }
        // An unlisted value returns an empty string, but the caller has already added the
        // separating space.
        return string.Empty;
    }

    private static string GetQualityName(Quality quality)
    {
        switch (quality)
        {
            case Quality.White:
                return "白色";
            case Quality.Green:
                return "绿色";
            case Quality.Blue:
                return "蓝色";
            case Quality.Purple:
                return "紫色";
            case Quality.Orange:
                return "橙色";
            case Quality.Red:
                return "红色";
        }
        return string.Empty;
    }

    private static string GetSoldierTypeName(SoldierType type)
    {
        switch (type)
        {
            case SoldierType.SWORD:
                return "刀兵";
            case SoldierType.SPEAR:
                return "枪兵";
            case SoldierType.HORSE:
                return "骑兵";
            case SoldierType.BOW:
                return "弓兵";
            case SoldierType.MAGIC:
                return "术士";
        }
        return string.Empty;
    }
}
