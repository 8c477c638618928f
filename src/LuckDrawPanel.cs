/*
 * Runs a card-flip draw over nine boxes. Init gathers the rewards for the account rank, puts up to
 * six of them in the first slots, fills the rest with null bombs and shuffles them. It then wires
 * each box to OpenBox in a 3-wide control grid. OpenBox grants a reward after its flip animation
 * or ends the round on a bomb, and showall reveals whatever is left. A second control that holds
 * only the back button is prepared for after the round.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 翻牌抽奖：9张牌里藏着奖励和炸弹，一张张翻开拿奖励，翻到炸弹就结束并亮出所有牌
/// </summary>
public class LuckDrawPanel : GPanel
{
    private static LuckDrawPanel instance;
    public static LuckDrawPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new LuckDrawPanel();
        }
        return instance;
    }

    public const int BoxCount = 9;
    //最多放几个奖励，其余是炸弹
    public const int MaxRewardCount = 6;

    public List<LuckBox> boxlist = new List<LuckBox>();
    //每张牌下面的奖励，null是炸弹
    private List<Reward> contentlist = new List<Reward>();
    //结束后的按钮(返回)
    public ControlUITVG btncontrol;
    //结束时显示的底
    public GObject bg;
    public GObject TipsText;
    private bool isOver;

    public override void Show(bool show)
    {
        if (show)
        {
            Open("main", "LuckDrawPanel");
        }
        else
        {
            Dispose();
        }
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        isOver = false;
        bg = gcom.GetChild("bg");
        bg.visible = false;
        TipsText = gcom.GetChild("tips");
        TipsText.text = "翻开卡牌获得奖励，小心炸弹！";

        //这个段位的奖励洗进牌里，剩下的是炸弹
        List<Reward> rewards = new List<Reward>();
        List<LuckDrawInfo> infos = GameManager.localdata.GetLuckDrawInfoByLv(GameManager.savedata.account.rank);
        for (int i = 0; i < infos.Count; i++)
        {
            rewards.AddRange(infos[i].rewardlist);
        }
        contentlist.Clear();
        for (int i = 0; i < BoxCount; i++)
        {
            // Rewards from every matching row are joined, and only the first six are used: four
            // rewards give four rewards and five bombs; none gives nine bombs.
            contentlist.Add(i < rewards.Count && i < MaxRewardCount ? rewards[i] : null);
        }
        // Fisher-Yates shuffle: each slot, from the end down, swaps with a random slot at or
        // before it, since the int upper bound of Random.Range is exclusive.
        for (int i = contentlist.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            Reward temp = contentlist[i];
            contentlist[i] = contentlist[j];
            contentlist[j] = temp;
        }

        boxlist.Clear();
        List<TVBtnG> btns = new List<TVBtnG>();
        for (int i = 0; i < BoxCount; i++)
        {
            LuckBox box = new LuckBox();
            box.tvIndex = i + 1;
            box.Init(gcom.GetChild("box" + (i + 1)).asCom);
            box.clear();
            box.Refresh(-1, null);
            // Copied so each lambda captures its own index and not the shared loop variable.
            int index = i;
            box.onclick = () => OpenBox(index);
            boxlist.Add(box);
            btns.Add(box.tvbtn);
        }

        GComponent btnscom = gcom.GetChild("btns").asCom;
        GObject backBtn = btnscom.GetChild("backBtn");
        backBtn.onClick.Add(() => Show(false));
        SetControl(btns, 3, backBtn);

        // Sits on the btns child and shares the back button with the main grid.
        btncontrol = btnscom.displayObject.gameObject.AddComponent<ControlUITVG>();
        List<TVBtnG> endbtns = new List<TVBtnG>();
        endbtns.Add(control.backBtn);
        btncontrol.backBtn = control.backBtn;
        btncontrol.refreshButtonsTable(endbtns, 1, 1, 0, 0, 0);
    }

    //翻开第index张：奖励就拿走，炸弹就爆炸结束
    void OpenBox(int index)
    {
        LuckBox box = boxlist[index];
        // Ignores taps after a bomb and taps on a box that is already open.
        if (isOver || box.isOpen)
        {
            return;
        }
        Reward reward = contentlist[index];
        if (reward != null)
        {
            box.Refresh(1, reward);
            box.SetTurn(1, (bool open) =>
            {
                List<Reward> rewards = new List<Reward>();
                rewards.Add(reward);
                // Granted inside the flip callback, so the reward is given only when the animation
                // calls back.
                GameManager.GetInstance().ToGetReward(rewards, true);
                UIManager.GetInstance().RefreshAccount();
                TipsText.text = "获得：" + reward.GetName() + " x" + reward.count;
                Debug.Log("翻牌获得：" + reward.GetName() + " x" + reward.count);
            });
        }
        else
        {
            // Set before the animation so any further taps are ignored at once.
            isOver = true;
            box.Refresh(0, null);
            box.SetTurn(0, (bool open) =>
            {
                Debug.Log("翻到炸弹");
                box.LeiAni();
            });
        }
    }

    /// <summary>
    /// 亮出所有没翻开的牌(不拿奖励)
    /// </summary>
    public void showall()
    {
        isOver = true;
        for (int i = 0; i < boxlist.Count; i++)
        {
            if (!boxlist[i].isOpen)
            {
                boxlist[i].Refresh(contentlist[i] == null ? 0 : 1, contentlist[i]);
                // Passes no callback, so revealed rewards are not granted.
                boxlist[i].SetTurn(contentlist[i] == null ? 0 : 1, null, false);
            }
        }
    }
}
