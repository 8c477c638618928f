/*
 * Fills a hero slot from a HeroSave, switching controller c1 between the empty look and the filled
 * look.
 */
using FairyGUI;

/// <summary>
/// 武将头像：图标、品质、等级、星级、名字；没有武将时是空格子
/// </summary>
public class HeroIcon : GPanelBase
{
    public int Index;
    public HeroSave herosave;

    public override void Init(GComponent c)
    {
        base.Init(c);
    }

    public void Refresh(HeroSave save)
    {
        herosave = save;
        // A null save sets c1 to 0 and clears the icon and name; quality, star and the level text
        // keep their last values.
        if (herosave == null)
        {
            SetControllerState("c1", 0);
            gcom.icon = string.Empty;
            gcom.text = string.Empty;
            return;
        }
        HeroInfo info = herosave.GetInfo();
        SetControllerState("c1", 1);
        SetControllerState("quality", (int)info.quality);
        SetControllerState("star", herosave.star);
        gcom.icon = "ui://Lib/" + info.icon;
        gcom.text = info.name;
        gcom.GetChild("lv").text = "Lv." + herosave.lv;
    }
}
