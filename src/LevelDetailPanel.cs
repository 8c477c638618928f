/*
 * Shows one level's details and starts its battle. Refresh stores the level, its save and how the
 * panel was opened before Open builds the component, because Init reads those fields. Fight checks
 * the attempts left today before closing every panel and starting the battle. Back disposes the
 * panel and, when it was opened from QuickGetPanel, shows that panel again at its remembered
 * choice.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 关卡详情：星数、剩余挑战次数、掉落奖励，出战
/// </summary>
public class LevelDetailPanel : GPanel
{
    private static LevelDetailPanel instance;
    public static LevelDetailPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new LevelDetailPanel();
        }
        return instance;
    }

    public LevelInfo levelinfo;
    public LevelSave levelsave;
    public OpenType opentype;
    public List<RewardItem> rewardlist = new List<RewardItem>();

    public void Refresh(LevelInfo level, LevelSave save, OpenType type)
    {
        levelinfo = level;
        levelsave = save;
        opentype = type;
        Open("main", "LevelDetailPanel");
        Debug.Log("关卡：" + level.name);
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        gcom.GetChild("levelName").text = levelinfo.name;
        gcom.GetChild("star").asCom.GetController("c1").selectedIndex = levelsave.star;
        // Remaining attempts: with a maximum of 5 and 2 used, the label reads 3/5.
        int times = GameManager.GetInstance().MaxLevelChallengeTimes - levelsave.challengeTimes;
        gcom.GetChild("challengeTimes").text = "剩余次数：" + times + "/" + GameManager.GetInstance().MaxLevelChallengeTimes;

        rewardlist.Clear();
        GComponent listcom = gcom.GetChild("rewardlist").asCom;
        List<Reward> rewards = GameManager.localdata.GetLevelReward(levelinfo.id);
        for (int i = 0; i < rewards.Count; i++)
        {
            GComponent itemcom = UIPackage.CreateObject("Lib", "RewardItem").asCom;
            listcom.AddChild(itemcom);
            // Rewards sit in one row, 120 pixels apart.
            itemcom.SetPosition(i * 120, 0, 0);
            RewardItem item = new RewardItem();
            item.Init(itemcom);
            item.Refresh(rewards[i], 0);
            rewardlist.Add(item);
        }

        List<TVBtnG> btns = new List<TVBtnG>();
        btns.Add(AddButton("fightBtn", Fight));
        GObject backBtn = gcom.GetChild("backBtn");
        backBtn.onClick.Add(Back);
        SetControl(btns, 1, backBtn);
    }

    void Fight()
    {
        // Same count as the label shows; at zero or below, a notice appears and the panel stays
        // open.
        if (GameManager.GetInstance().MaxLevelChallengeTimes - levelsave.challengeTimes <= 0)
        {
            NoticePanel.GetInstance().Refresh("今日挑战次数已用完！", false);
            return;
        }
        UIManager.GetInstance().CloseAllPanels();
        // Set before the battle so the later return to the main menu knows it came from a level.
        MainMenu.GetInstance().backtype = BackMainType.LEVELWIN;
        BattleManager.GetInstance().StartBattle(levelinfo);
    }

    void Back()
    {
        // Disposed first so focus is handed back before QuickGetPanel shows; that panel's gcom
        // must still exist, because only its visibility is set.
        Dispose();
        if (opentype == OpenType.QuickGet)
        {
            QuickGetPanel.GetInstance().gcom.visible = true;
            QuickGetPanel.GetInstance().ChooseLevel(QuickGetPanel.GetInstance().backIndex);
        }
    }
}
