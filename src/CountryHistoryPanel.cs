/*
 * Lists the saved robbery records as FightRecordItem rows stacked 104 apart and lets the player
 * counterattack one. BeatBack stores the record id in backID before starting the battle. The next
 * time the panel is shown, focus moves to the row with that id and backID returns to -1. Choosing
 * a row clears its new flag, saves, and scrolls the list so that row sits at the top.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 战报：谁来抢过我们(抢走多少铜钱和能量)，点一条去反击
/// </summary>
public class CountryHistoryPanel : GPanel
{
    private static CountryHistoryPanel instance;
    public static CountryHistoryPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new CountryHistoryPanel();
        }
        return instance;
    }

    public const int ItemHeight = 104;

    //战报列表
    public GComponent listui;
    public List<TVBtnG> btns = new List<TVBtnG>();
    public List<FightRecordItem> itemlist = new List<FightRecordItem>();
    //从反击战斗回来时要选中的战报，-1为没有
    public int backID = -1;

    public override void Show(bool show)
    {
        if (show)
        {
            Open("main", "CountryHistoryPanel");
            //焦点回到上次去反击的那条战报
            for (int i = 0; i < itemlist.Count; i++)
            {
                if (itemlist[i].save.id == backID)
                {
                    // The loop does not stop at a match, so if several rows matched, the last one
                    // would keep focus.
                    control.ChangeChooseBtn(itemlist[i].tvbtn);
                }
            }
            // Reset here so a later ordinary open does not jump back to an old record.
            backID = -1;
        }
        else
        {
            Dispose();
        }
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        listui = gcom.GetChild("list").asCom;
        itemlist.Clear();
        btns = new List<TVBtnG>();
        List<CountryFightRecordSave> records = GameManager.savedata.countryfightrecordlist;
        for (int i = 0; i < records.Count; i++)
        {
            GComponent itemcom = UIPackage.CreateObject("main", "FightRecordItem").asCom;
            listui.AddChild(itemcom);
            itemcom.SetPosition(0, i * ItemHeight, 0);
            FightRecordItem item = new FightRecordItem();
            item.tvIndex = i + 1;
            item.Init(itemcom);
            item.Refresh(records[i]);
            item.onchoose = () => chooseItem(item, true);
            item.onclick = () => BeatBack(item);
            itemlist.Add(item);
            btns.Add(item.tvbtn);
        }
        if (records.Count == 0)
        {
            gcom.GetChild("tips").text = "还没有人来抢过我们";
        }
        GObject backBtn = gcom.GetChild("backBtn");
        backBtn.onClick.Add(() => Show(false));
        // A column count of 1 matches the single vertical list.
        SetControl(btns, 1, backBtn);
    }

    /// <summary>
    /// 选中一条战报：不再是新的；scroll时把列表滚到它在最上面
    /// </summary>
    public void chooseItem(FightRecordItem item, bool scroll)
    {
        if (item.save.isNew)
        {
            item.save.isNew = false;
            item.SetControllerState("new", 0);
            GameManager.savedata.Save();
        }
        if (scroll)
        {
            for (int i = 0; i < itemlist.Count; i++)
            {
                // Example: choosing the item with tvIndex 3 moves it to y 0, the first item to
                // -208 and the fourth to 104.
                itemlist[i].gcom.y = (i - (item.tvIndex - 1)) * ItemHeight;
            }
        }
    }

    //没反击过的战报可以去反击
    void BeatBack(FightRecordItem item)
    {
        if (item.save.recordType == 1)
        {
            UIManager.GetInstance().Notice("已经反击过了", 1);
            return;
        }
        // Set before CloseAllPanels so the id survives until this panel is shown again after the
        // battle.
        backID = item.save.id;
        UIManager.GetInstance().CloseAllPanels();
        // Only this counterattack path passes the extra true argument.
        BattleManager.GetInstance().StartBattle(item.save.GetAiInfo(), item.save.id, true);
    }
}
