/*
 * Fills one level entry in a material quick-get list and handles taps on it. The Refresh overload
 * that takes arguments must run first: it stores the level, its save and the list index, draws the
 * material and chapter text, and sets the lock state. It then calls the parameterless Refresh,
 * which re-reads the save and redraws the remaining attempts and the stars. OnClick uses the
 * cached isLock and levelSave to either show a notice or hide the quick-get panel and open level
 * details. OnChoose passes the index to the quick-get panel.
 */
using UnityEngine;
using UnityEngine.UI;
using FairyGUI;

/// <summary>
/// 章节界面的关卡模块实力
/// </summary>
public class MaterialLevel:GPanelBase
{
    private LevelInfo levelInfo;
    private LevelSave levelSave;
    /// <summary>
    /// Position of this entry in the quick-get list, handed back to QuickGetPanel by OnClick and
    /// OnChoose.
    /// </summary>
    private int index;
    private bool isLock;


    public override void Init(GComponent c)
    {
        base.Init(c);

    }

    /// <summary>
    /// 关卡信息，材料信息，索引
    /// </summary>
    /// <param name="levelInfo"></param>
    /// <param name="materialInfo"></param>
    /// <param name="index"></param>
    public void Refresh(LevelInfo levelInfo, MaterialInfo materialInfo, int index)
    {
		this.index = index;
		this.levelInfo = levelInfo;
        this.levelSave = GameManager.savedata.GetLevelSave(levelInfo.id);
        MapSceneInfo map = GameManager.localdata.GetMapSceneInfo(levelInfo.mapID);
		// With no map entry, the method returns before anything is drawn and before isLock is set,
		// so isLock keeps its previous value.
		if (map == null) {
			Debug.Log("阿明，表里level没有全用在map里。");
			return;
		}
        gcom.GetChild("item").icon = "ui://Lib/" + materialInfo.icon;
        gcom.GetChild("item").asCom.GetController("quality").selectedIndex = (int)materialInfo.quality;
        SetControllerState("quality",(int)materialInfo.quality);
        gcom.GetChild("materialName").text = materialInfo.name;
		gcom.GetChild("mapText").text = "第" + GameManager.GetInstance ().GetNumText (map.id) + "章";
		gcom.GetChild("levelText").text = levelInfo.name;
        // Level 1 is always open; any other level opens once the level with the previous id has at
        // least one star, e.g. level 7 opens when level 6's save has star > 0.
        if (levelInfo.id == 1 || GameManager.savedata.GetLevelSave(levelInfo.id - 1).star > 0)
            {isLock = false;SetControllerState("lock", 0); }
        else
            { isLock = true;SetControllerState("lock", 1); }
        Refresh();
    }
    /// <summary>
    /// 刷新星数与次数
    /// </summary>
    public void Refresh()
    {
        levelSave = GameManager.savedata.GetLevelSave(levelInfo.id);
        // Remaining attempts are the maximum minus the attempts used; a result of zero or below is
        // shown as a red 0.
        if (GameManager.GetInstance().MaxLevelChallengeTimes - levelSave.challengeTimes <= 0)
        {
            gcom.GetChild("challengeTimes").text =
                "剩余次数：[color=#FF0000]0[/color]/" + GameManager.GetInstance().MaxLevelChallengeTimes;
        }
        else
        {
            gcom.GetChild("challengeTimes").text =
                "剩余次数：" + (GameManager.GetInstance().MaxLevelChallengeTimes - levelSave.challengeTimes) +
                "/" + GameManager.GetInstance().MaxLevelChallengeTimes;
        }

        // The star count is used directly as the controller page, so 0 stars selects page 0, 3
        // stars page 3.
        gcom.GetChild("star").asCom.GetController("c1").selectedIndex = levelSave.star;
    }
    public void OnClick()
    {
        if (isLock)
        {
            NoticePanel.GetInstance().Refresh("关卡未解锁！", false);
            return;
        }
        if (GameManager.GetInstance().MaxLevelChallengeTimes == levelSave.challengeTimes)
        {
            NoticePanel.GetInstance().Refresh("今日挑战次数已用完！", false);
            return;
        }
        // The index is recorded so the quick-get panel knows which entry opened the details.
        QuickGetPanel.GetInstance().gcom.visible = false;
        LevelDetailPanel.GetInstance().Refresh(levelInfo, levelSave, OpenType.QuickGet);
        QuickGetPanel.GetInstance().backIndex = index;
    }
    public void OnChoose()
    {
        QuickGetPanel.GetInstance().ChooseLevel(index);
    }
}
