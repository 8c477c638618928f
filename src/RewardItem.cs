/*
 * Fills one reward cell from a Reward. It sets the mode and quality controllers, sets controller
 * c2 to 1 for hero and equipment pieces and 0 otherwise, then sets the icon URL, the name and a
 * count prefixed with x (5 shows as x5).
 */
using FairyGUI;

/// <summary>
/// 奖励格子：图标、品质、名字、数量。mode: 0只有图标和数量 1图标和名字 2图标、名字和数量
/// </summary>
public class RewardItem : GPanelBase
{
    public Reward reward;

    public override void Init(GComponent c)
    {
        base.Init(c);
    }

    public void Refresh(Reward _reward, int mode)
    {
        reward = _reward;
        SetControllerState("mode", mode);
        SetControllerState("quality", (int)reward.GetQuality());
        if (reward.type == RewardType.HeroPiece || reward.type == RewardType.EquipPiece)
        {
            SetControllerState("c2", 1);
        }
        else
        {
            SetControllerState("c2", 0);
        }
        gcom.icon = reward.GetIconUrl();
        gcom.text = reward.GetName();
        gcom.GetChild("count").text = "x" + reward.count;
    }
}
