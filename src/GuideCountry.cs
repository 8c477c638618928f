/*
 * Runs the country-mission tutorial as a page-indexed step machine on GuideBase and saves on every
 * step. It always targets the first MissionIcon of CountryMissionPanel, so that panel must already
 * be built. Page 2 dispatches that mission if it is idle and backdates its start so it finishes in
 * ten seconds. A coroutine then waits for the mission to finish before showing the next page, and
 * any later page marks guide 2 done.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 国家任务的引导(guide 2)，打赢UnlockLevel[1]后第一次打开国家任务时开始(CountryMissionPanel)。
/// 页：0 说明；1 挖洞指着第一个任务，确定后派出它，只剩10秒；2 任务完成后显示，确定后引导完成。
/// 引导进行中(StartAt之后)guideOver为false，国家任务按10秒的演示进度走(MissionIcon)
/// </summary>
public class GuideCountry : GuideBase
{
    private static GuideCountry instance;
    public static GuideCountry GetInstance()
    {
        if (instance == null)
        {
            instance = new GuideCountry();
            instance.guideIndex = 2;
            instance.comName = "guideCountry";
        }
        return instance;
    }

    public override void UpdateGuide(bool save)
    {
        //每一步都存
        base.UpdateGuide(true);
        MissionIcon icon = CountryMissionPanel.GetInstance().iconlist[0];
        switch (pageindex)
        {
            case 0:
                ShowPage();
                break;
            case 1:
                ShowPage();
                Vector2 pos = icon.gcom.TransformPoint(Vector2.zero, current.gcom);
                current.DigHole(pos, null, icon.gcom.width, icon.gcom.height, 3, 1, string.Empty, true);
                current.SetHandPos(icon.gcom);
                break;
            case 2:
                //派出第一个任务，只剩10秒
                if (icon.save.state == 0)
                {
                    icon.onclick();
                    // The start time is now plus 10 seconds minus the full duration: with needTime
                    // 30, beginTime is 1790 seconds ago, leaving 10 seconds; the factor 60 treats
                    // needTime as minutes.
                    icon.save.beginTime = DateTime.Now.AddSeconds(10 - icon.save.GetInfo().needTime * 60);
                    GameManager.savedata.saveCountryMission(icon.save);
                }
                if (transform == null)
                {
                    Show(true);
                }
                mono.StartCoroutine(WaitMissionOver(icon.save));
                break;
            default:
                UIControlG.IsOnGuideControl = false;
                guideOver = true;
                GameManager.savedata.SetGuide(2, 1);
                Show(false);
                break;
        }
    }

    //任务完成后显示下一页
    IEnumerator WaitMissionOver(CountryMissionSave save)
    {
        // Polls once per frame until state becomes 2.
        while (save.state != 2)
        {
            yield return null;
        }
        ShowPage();
    }
}
