using System.Collections.Generic;

public class HeroComparerTrain : IComparer<HeroSave>
{
    public HeroComparerTrain()
    {
    }

    #region IComparerHero 成员

    public int Compare(HeroSave a, HeroSave b)
    {
        int levela = GameManager.savedata.IsOnBattle(a.id);
        int levelb = GameManager.savedata.IsOnBattle(b.id);

        HeroInfo heroainfo = GameManager.localdata.GetHeroInfo(a.id);
        HeroInfo herobinfo = GameManager.localdata.GetHeroInfo(b.id);

        if (levela == 0 && levelb != 0)
        {
            return 1;
        }

        if ((levela == 0 && levelb == 0) || (levela != 0 && levelb != 0))
        {
            if (levela != 0)
            {
                if (levela > levelb)
                {
                    return 1;
                }
                else if (levela == levelb)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }

            if (a.lv == 100 && b.lv != 100)//满级往后排
            {
                return 1;
            }
            if (a.lv != 100 && b.lv == 100)//满级往后排
            {
                return -1;
            }
            if (a.lv == 100 && b.lv == 100)//满级往后排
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
            return -1;
        }
    }

    #endregion
}



public class HeroComparerTeam : IComparer<HeroSave>
{
    public HeroComparerTeam()
    {
    }

    #region IComparer<Hero> 成员

    public int Compare(HeroSave a, HeroSave b)
    {
        if (a == b)
        {
            return 0;
        }

        int levela = GameManager.savedata.IsOnBattle(a.id);
        int levelb = GameManager.savedata.IsOnBattle(b.id);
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
            if (levela != 0 && levelb == 0)
            {
                return 1;
            }

            if ((levela == 0 && levelb == 0) || (levela != 0 && levelb != 0))
            {
                if (levela != 0)
                {
                    if (levela > levelb)
                    {
                        return 1;
                    }
                    else if (levela == levelb)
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
                return -1;
            }
        }
        else
        {
            return 0;
        }
    }

    #endregion
}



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

        int levela = GameManager.savedata.IsOnBattle(a.id);
        int levelb = GameManager.savedata.IsOnBattle(b.id);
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
            if (levela == 0 && levelb != 0)
            {
                return 1;
            }

            if ((levela == 0 && levelb == 0) || (levela != 0 && levelb != 0))
            {
                if (levela != 0)
                {
                    if (levela > levelb)
                    {
                        return 1;
                    }
                    else if (levela == levelb)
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
                return -1;
            }
        }
        else
        {
            return 0;
        }
    }

    #endregion
}

public class HeroComparerMissionSend : IComparer<HeroSave>
{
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

        int levela = GameManager.savedata.IsOnBattle(a.id);
        int levelb = GameManager.savedata.IsOnBattle(b.id);
        HeroInfo heroainfo = GameManager.localdata.GetHeroInfo(a.id);
        HeroInfo herobinfo = GameManager.localdata.GetHeroInfo(b.id);


        int poweraa = GameManager.GetInstance().GetHeroAttribute(a).fightpower;
        int powerab = GameManager.GetInstance().GetHeroAttribute(b).fightpower;

        if (levela != 0 && levelb == 0)
        {
            return 1;
        }

        if ((levela == 0 && levelb == 0) || (levela != 0 && levelb != 0))
        {
            if (heroainfo.country != campCountry && herobinfo.country == campCountry)
            {
                return 1;
            }

            if (heroainfo.country == campCountry && herobinfo.country != campCountry)
            {
                return -1;
            }

            if (poweraa < powerab)
            {
                return 1;
            }
            else if (poweraa == powerab)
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
            return -1;
        }
    }

    #endregion
}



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
            return 0;
        }
    }

    #endregion
}
