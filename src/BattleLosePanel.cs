/*
 * Singleton panel for a normal battle loss: Show(true) opens the battle package's BattleLosePanel
 * and logs the result, and Show(false) disposes it.
 */
using UnityEngine;

/// <summary>
/// 战斗失败
/// </summary>
public class BattleLosePanel : BattleResultPanel
{
    private static BattleLosePanel instance;
    public static BattleLosePanel GetInstance()
    {
        if (instance == null)
        {
            instance = new BattleLosePanel();
        }
        return instance;
    }

    public override void Show(bool b)
    {
        if (b)
        {
            Open("battle", "BattleLosePanel");
            Debug.Log("战斗失败");
        }
        else
        {
            Dispose();
        }
    }
}
