/*
 * Singleton panel for an arena win: Show(true) opens the battle package's AIWinPanel and logs the
 * result, and Show(false) disposes it.
 */
using UnityEngine;

/// <summary>
/// 竞技场胜利
/// </summary>
public class AIWinPanel : BattleResultPanel
{
    private static AIWinPanel instance;
    public static AIWinPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new AIWinPanel();
        }
        return instance;
    }

    public override void Show(bool b)
    {
        if (b)
        {
            Open("battle", "AIWinPanel");
            Debug.Log("竞技场胜利");
        }
        else
        {
            Dispose();
        }
    }
}
