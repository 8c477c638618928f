/*
 * Runs the battle tutorial as a page-indexed step machine on GuideBase, resuming from the saved
 * step. Each UpdateGuide call saves and then acts on pageindex. Page 0 shows the intro. Page 1
 * either starts movement while the battle is still READY or, once skills are full, shows the page
 * with a hole cut over the chosen skill button. Any later page ends the guide and fires that
 * skill. skillIndex, set through SetSkillIndex and 0 by default, picks the button in both places.
 */
using UnityEngine;

/// <summary>
/// 新手战斗引导(guide 0)。页：0 开场说明，确定后开战；1 技能攒满时停住时间，挖洞指着技能按钮，确定后放技能。
/// 之后战斗打到援军对话，醒来(BattleManager.CheckGuideOver)，引导完成。
/// GameManager.CheckGuide 调 UpdateGuide(false)：按当前页显示或开战。
/// </summary>
public class Guide01 : GuideBase
{
    private static Guide01 instance;
    public static Guide01 GetInstance()
    {
        if (instance == null)
        {
            instance = new Guide01();
            instance.guideIndex = 0;
            instance.comName = "guide01";
            instance.pageindex = GameManager.savedata.account.guidestep[0];
            // A saved step of 2 or more, or a positive guide flag, counts as finished, and
            // skillOver copies that value so a finished guide no longer pauses for the skill.
            instance.guideOver = GameManager.savedata.account.guide[0] > 0 || instance.pageindex >= 2;
            instance.skillOver = instance.guideOver;
        }
        return instance;
    }

    //教过放技能了，之前技能按钮攒满时停住等引导
    public bool skillOver = true;
    //要指着的技能按钮
    private int skillIndex;

    public void SetSkillIndex(int i)
    {
        skillIndex = i;
    }

    /// <summary>
    /// 按当前页：显示开场页；开战；技能攒满时显示技能页；技能页之后放技能，引导页结束
    /// </summary>
    public override void UpdateGuide(bool save)
    {
        //每一步都存，重进时从这一页接着
        base.UpdateGuide(true);
        BattleManager bm = BattleManager.GetInstance();
        switch (pageindex)
        {
            case 0:
                ShowPage();
                break;
            case 1:
                if (bm.battleprogress == BattleProgress.READY)
                {
                    UIControlG.IsOnGuideControl = false;
                    bm.StartMove();
                }
                else
                {
                    ShowPage();
                    SkillBtn btn = BattlePanel.GetInstance().skillbtnlist[skillIndex];
                    Vector2 pos = btn.gcom.TransformPoint(Vector2.zero, current.gcom);
                    current.DigHole(pos, null, btn.gcom.width, btn.gcom.height, 3, 1, string.Empty, true);
                    current.SetHandPos(btn.gcom);
                }
                break;
            default:
                UIControlG.IsOnGuideControl = false;
                skillOver = true;
                guideOver = true;
                Show(false);
                //恢复时间，放这个技能
                bm.RefreshSpeed();
                BattlePanel.GetInstance().skillbtnlist[skillIndex].OnClick();
                break;
        }
    }
}
