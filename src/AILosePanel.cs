/*
 * Singleton panel for an arena loss: Show(true) opens the battle package's AILosePanel and logs
 * the result, and Show(false) disposes it.
 */
using UnityEngine;

/// <summary>
/// 竞技场失败
/// </summary>
public class AILosePanel : BattleResultPanel
{
    private static AILosePanel instance;
    public static AILosePanel GetInstance()
    {
        if (instance == null)
        {
            instance = new AILosePanel();
        }
        return instance;
    }

    public override void Show(bool b)
    {
        if (b)
        {
            Open("battle", "AILosePanel");
            Debug.Log("竞技场失败");
        }
        else
        {
            Dispose();
        }
    }
}
