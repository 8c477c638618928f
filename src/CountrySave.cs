/*
 * Saved records for the country feature: ordinary city fights, robbery records, special fights and
 * missions. Each keeps only ids and progress values and looks up its table data in
 * GameManager.localdata when GetAiInfo or GetInfo is called.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 国战的城池：lv为国家等级，bad大于0为被我方打过(烽火乱扰)
/// </summary>
public class CountryFightSave
{
    public int id;
    public int aiID;
    /// <summary>
    /// New city saves start at level 1.
    /// </summary>
    public int lv = 1;
    public int bad;

    public AiInfo GetAiInfo()
    {
        return GameManager.localdata.GetAiInfo(aiID);
    }
}

/// <summary>
/// 被掠夺的记录：recordType 0被掠夺，1已反击
/// </summary>
public class CountryFightRecordSave
{
    public int id;
    public int aiID;
    public DateTime fightTime;
    public int robbedCoin;
    public int robbedPower;
    public int recordType;
    /// <summary>
    /// Starts true; the record panel clears it when the row is first chosen.
    /// </summary>
    public bool isNew = true;

    public AiInfo GetAiInfo()
    {
        return GameManager.localdata.GetAiInfo(aiID);
    }
}

/// <summary>
/// 特殊城池(黄巾、守将...)：id为表里的ID，bad大于0为已打败
/// </summary>
public class CountrySpecialFightSave
{
    public int id;
    public int specialcityPositionID;
    public int bad;
    /// <summary>
    /// Starts true; the city panel clears it when the special city is first chosen.
    /// </summary>
    public bool isNew = true;

    public CountrySpecialFightInfo GetInfo()
    {
        return GameManager.localdata.GetCountrySpecialFightInfo(id);
    }
}

/// <summary>
/// 国家任务：state 0可接，1进行中，2完成，-1失败
/// </summary>
public class CountryMissionSave
{
    public int id;
    public int infoID;
    /// <summary>
    /// Defaults to 0, so a new mission is available.
    /// </summary>
    public int state;
    public DateTime beginTime;
    public List<int> heroIdList = new List<int>();

    public CountryMissionInfo GetInfo()
    {
        return GameManager.localdata.GetCountryMissionInfo(infoID);
    }
}
