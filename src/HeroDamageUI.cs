/*
 * Fills one row of a damage ranking: Init must run before Refresh, which sets the hero icon, name,
 * defeat count, colored damage and a bar scaled to the top damage.
 */
using UnityEngine;
/// <summary>
/// description  : 武将伤害UI(鼓舞、双倍、伤害输出界面的单个格子)
/// </summary>
public class HeroDamageUI : GPanelBase
{
	private HeroIcon heroIcon;
	public HeroDamageUI()
    {

    }
	public override void Init(FairyGUI.GComponent c)
	{
		base.Init(c);
		heroIcon = new HeroIcon();
		heroIcon.Init(this.gcom.GetChild("n2").asCom);
	}
	public void Refresh(HeroInfo info, int defeat, int damage, int top, bool isself, int star, int lv)
	{
		heroIcon.Refresh(new HeroSave(info.id,lv,star));
		gcom.text = info.name;
		gcom.GetChild("defeat").asTextField.text = defeat + string.Empty;
		gcom.GetChild("damage").asTextField.text = "[color=#FFFFFF,#FFD500]" + damage + "[/color]";
		// The bar shows damage as a percentage of top, so damage 300 with top 1200 gives 25.
		gcom.GetChild("slider").asProgress.value = (float)damage / (float)top * 100;
		if (isself)
		{
			gcom.GetChild("slider").asProgress.GetController("c1").selectedIndex = 0;
		}
		else
		{
			gcom.GetChild("slider").asProgress.GetController("c1").selectedIndex = 1;
			string iconurl = "ui://Lib/" + info.icon + "-2";
			// The "-2" icon is applied only if the package has it; otherwise the icon stays
			// unchanged.
			if (FairyGUI.UIPackage.GetItemByURL(iconurl) != null)
			{
				gcom.GetChild("n2").icon = iconurl;
			}
		}
	}
}
