/*
 * Supplies comparers for sorting hero lists. Most rank heroes by state read from GameManager: the
 * team slot from savedata.IsOnBattle (zero means not on a team), country-mission status, and
 * quality, level and id from localdata or fight power. Compare returns a negative value when a
 * should come first and a positive one when b should, so an ascending sort puts the first-ranked
 * hero at the front. Each comparison looks this state up again, so the order reflects the save
 * data at the moment of sorting. HeroComparerRecoverHp instead ranks live Hero objects by their
 * current HP percentage.
 */
using System.Collections.Generic;

/// <summary>
/// Orders team members first, by slot. After them come benched heroes below max level, by quality
/// (high first), then level (high first), then info id. Max-level heroes come last, by info id.
/// </summary>
public class HeroComparerTrain : IComparer<HeroSave>
{
    public HeroComparerTrain()
    {
    }

    #region IComparerHero 成员

    public int Compare(HeroSave a, HeroSave b)
    {
        int teamposa = GameManager.savedata.IsOnBattle(a.id);
        int teamposb = GameManager.savedata.IsOnBattle(b.id);

        HeroInfo heroainfo = GameManager.localdata.GetHeroInfo(a.id);
        HeroInfo herobinfo = GameManager.localdata.GetHeroInfo(b.id);

        // a is benched and b is on a team, so b goes first.
        if (teamposa == 0 && teamposb != 0)
        {
            return 1;
        }

        // Both are on a team or both are benched. The only other case, a on a team and b benched,
        // falls to the final -1.
        if ((teamposa == 0 && teamposb == 0) || (teamposa != 0 && teamposb != 0))
        {
            // Two team members sort by slot ascending, so slot 1 comes before slot 3.
            if (teamposa != 0)
            {
                if (teamposa > teamposb)
                {
                    return 1;
                }
                else if (teamposa == teamposb)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }

            // Only benched heroes reach here. Max-level heroes sink below all others and are
            // ordered among themselves by info id.
            if (a.lv == GameManager.GetInstance().HeroMaxLevel && b.lv != GameManager.GetInstance().HeroMaxLevel)//满级往后排
            {
                return 1;
            }
            if (a.lv != GameManager.GetInstance().HeroMaxLevel && b.lv == GameManager.GetInstance().HeroMaxLevel)//满级往后排
            {
                return -1;
            }
            if (a.lv == GameManager.GetInstance().HeroMaxLevel && b.lv == GameManager.GetInstance().HeroMaxLevel)//满级往后排
            {
                if (heroainfo.id > herobinfo.id)
                {
                    return 1;
                }
                else if (heroainfo.id == herobinfo.id)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }

            // Lower quality goes after, so the highest quality comes first. Ties fall to level,
            // higher first, then to info id ascending.
            if (heroainfo.quality < herobinfo.quality)
            {
                return 1;
            }
            else if (heroainfo.quality == herobinfo.quality)
            {
                if (a.lv < b.lv)
                {
                    return 1;
                }
                else if (a.lv == b.lv)
                {
                    if (heroainfo.id > herobinfo.id)
                    {
                        return 1;
                    }
                    else if (heroainfo.id == herobinfo.id)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }
        else
        {
            // a is on a team and b is benched, so a goes first.
            return -1;
        }
    }

    #endregion
}



/// <summary>
/// Puts heroes on a country mission last and benched heroes before team members. Team members sort
/// by slot; benched heroes sort by quality (high first), then save id.
/// </summary>
public class HeroComparerTeam : IComparer<HeroSave>
{
    public HeroComparerTeam()
    {
    }

    #region IComparer<Hero> 成员

    public int Compare(HeroSave a, HeroSave b)
    {
        // The same reference yields 0 without any lookups.
        if (a == b)
        {
            return 0;
        }

        int teamposa = GameManager.savedata.IsOnBattle(a.id);
        int teamposb = GameManager.savedata.IsOnBattle(b.id);
        HeroInfo heroainfo = GameManager.localdata.GetHeroInfo(a.id);
        HeroInfo herobinfo = GameManager.localdata.GetHeroInfo(b.id);

        bool inMissionA = GameManager.savedata.IsOnCountryMission(a.id);
        bool inMissionB = GameManager.savedata.IsOnCountryMission(b.id);

        // Mission status is checked before team slot, so a hero on a mission sorts last whatever
        // its slot.
        if (inMissionA && !inMissionB)
        {
            return 1;
        }

        if (!inMissionA && inMissionB)
        {
            return -1;
        }

        if (!inMissionA && !inMissionB)
        {
            // This is the reverse of HeroComparerTrain: a team member goes after a benched hero.
            if (teamposa != 0 && teamposb == 0)
            {
                return 1;
            }

            if ((teamposa == 0 && teamposb == 0) || (teamposa != 0 && teamposb != 0))
            {
                if (teamposa != 0)
                {
                    if (teamposa > teamposb)
                    {
                        return 1;
                    }
                    else if (teamposa == teamposb)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }

                if (heroainfo.quality < herobinfo.quality)
                {
                    return 1;
                }
                else if (heroainfo.quality == herobinfo.quality)
                {
                    // Equal quality is broken by save id ascending.
                    if (a.id > b.id)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                // a is benched and b is on a team, so a goes first.
                return -1;
            }
        }
        else
        {
            // Two heroes both on missions compare equal, so their relative order is left to the
            // sort.
            return 0;
        }
    }

    #endregion
}



/// <summary>
/// Matches HeroComparerTeam, except that team members come before benched heroes. Mission heroes
/// still go last.
/// </summary>
public class HeroComparerTeamAlreadyHave : IComparer<HeroSave>
{
    public HeroComparerTeamAlreadyHave()
    {
    }

    #region IComparer<Hero> 成员

    public int Compare(HeroSave a, HeroSave b)
    {
        if (a == b)
        {
            return 0;
        }

        int teamposa = GameManager.savedata.IsOnBattle(a.id);
        int teamposb = GameManager.savedata.IsOnBattle(b.id);
        HeroInfo heroainfo = GameManager.localdata.GetHeroInfo(a.id);
        HeroInfo herobinfo = GameManager.localdata.GetHeroInfo(b.id);

        bool inMissionA = GameManager.savedata.IsOnCountryMission(a.id);
        bool inMissionB = GameManager.savedata.IsOnCountryMission(b.id);

        if (inMissionA && !inMissionB)
        {
            return 1;
        }

        if (!inMissionA && inMissionB)
        {
            return -1;
        }

        if (!inMissionA && !inMissionB)
        {
            // Here a benched hero goes after a team member, the opposite of HeroComparerTeam.
            if (teamposa == 0 && teamposb != 0)
            {
                return 1;
            }

            if ((teamposa == 0 && teamposb == 0) || (teamposa != 0 && teamposb != 0))
            {
                if (teamposa != 0)
                {
                    if (teamposa > teamposb)
                    {
                        return 1;
                    }
                    else if (teamposa == teamposb)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }

                if (heroainfo.quality < herobinfo.quality)
                {
                    return 1;
                }
                else if (heroainfo.quality == herobinfo.quality)
                {
                    if (a.id > b.id)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }

            }
            else
            {
                // a is on a team and b is benched, so a goes first.
                return -1;
            }
        }
        else
        {
            // Both heroes are on missions and are treated as equal.
            return 0;
        }
    }

    #endregion
}

/// <summary>
/// Ranks candidates for a mission toward campCountry, with benched heroes before team members.
/// Within each group, heroes of that country come first, then higher fight power, then lower save
/// id.
/// </summary>
public class HeroComparerMissionSend : IComparer<HeroSave>
{
    /// <summary>
    /// The country the mission targets. It is set once in the constructor and compared with each
    /// hero's info country.
    /// </summary>
    private Country campCountry;

    public HeroComparerMissionSend(Country _campCountry)
    {
        campCountry = _campCountry;
    }

    #region IComparer<HeroSave> 成员

    public int Compare(HeroSave a, HeroSave b)
    {
        if (a == b)
        {
            return 0;
        }

        int teamposa = GameManager.savedata.IsOnBattle(a.id);
        int teamposb = GameManager.savedata.IsOnBattle(b.id);
        HeroInfo heroainfo = GameManager.localdata.GetHeroInfo(a.id);
        HeroInfo herobinfo = GameManager.localdata.GetHeroInfo(b.id);


        // Fight power is computed from the full hero attributes on every comparison, even before
        // the team check, so sorting a large list repeats this work.
        int powera = GameManager.GetInstance().GetHeroAttribute(a).fightpower;
        int powerb = GameManager.GetInstance().GetHeroAttribute(b).fightpower;

        if (teamposa != 0 && teamposb == 0)
        {
            return 1;
        }

        // Team members are not ordered by slot here; both groups use the same country and power
        // ranking.
        if ((teamposa == 0 && teamposb == 0) || (teamposa != 0 && teamposb != 0))
        {
            if (heroainfo.country != campCountry && herobinfo.country == campCountry)
            {
                return 1;
            }

            if (heroainfo.country == campCountry && herobinfo.country != campCountry)
            {
                return -1;
            }

            // The weaker hero goes after: power 1200 against 900 returns -1, so the 1200 hero
            // leads. Equal power falls to save id ascending.
            if (powera < powerb)
            {
                return 1;
            }
            else if (powera == powerb)
            {
                if (a.id > b.id)
                {
                    return 1;
                }
                else if (a.id < b.id)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return -1;
            }
        }
        else
        {
            // a is benched and b is on a team, so a goes first.
            return -1;
        }
    }

    #endregion
}



/// <summary>
/// Orders live heroes for healing. Wounded survivors come first by HP percentage ascending, then
/// heroes at 0 or below, then heroes at 100 or above.
/// </summary>
public class HeroComparerRecoverHp : IComparer<Hero>
{
    public HeroComparerRecoverHp()
    {
    }

    #region IComparer<Hero> 成员

    public int Compare(Hero a, Hero b)
    {
        if (a == b)
        {
            return 0;
        }

        // a has more HP, so it normally goes after. Against a dead b it goes first while still
        // below 100: a 30 against b 0 returns -1, while a 100 against b 0 returns 1.
        if (a.attribute.GetHpPercent() > b.attribute.GetHpPercent())
        {
            if (b.attribute.GetHpPercent() <= 0)
            {
                if (a.attribute.GetHpPercent() < 100f)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return 1;
            }
        }
        else if (a.attribute.GetHpPercent() < b.attribute.GetHpPercent())
        {
            // This is the mirror case, with a lower. A dead a goes after a wounded survivor b but
            // before a full-HP b; a living a simply goes first.
            if (a.attribute.GetHpPercent() <= 0)
            {
                if (b.attribute.GetHpPercent() > 0 && b.attribute.GetHpPercent() < 100f)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }
        else
        {
            // Equal percentages compare equal, including two dead or two full heroes.
            return 0;
        }
    }

    #endregion
}
