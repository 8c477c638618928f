/// <summary>
/// Drives one hero button in a list: Init wires the click and choose callbacks, Refresh fills the
/// button from a HeroInfo and that hero's save record, a click shows the hero in the detail panel,
/// and choosing reports Index to the list panel.
/// </summary>
public class DicHeroBtn : GPanelBase
{

    public int Index;
    public HeroInfo heroinfo;
    private HeroSave herosave;
    public TVBtnG tvbtnG;
    private float lasty;
    public override void Init(FairyGUI.GComponent c)
    {
        base.Init(c);
        tvbtnG = UIManager.GetInstance().AddTvBtnG(gcom);
        // Clearing first keeps a repeated Init from adding OnClick twice.
        gcom.onClick.Clear();
        gcom.onClick.Add(OnClick);
        tvbtnG.tvonchoose = OnChoose;

    }

    public void Refresh(HeroInfo _heroinfo)
    {
        heroinfo = _heroinfo;
        herosave = GameManager.savedata.GetHeroSave(heroinfo.id);
        // "c3" is 0 when a save exists for this hero id, otherwise 1.
        if (herosave != null)
        {
            SetControllerState("c3", 0);
        }
        else
        {
            SetControllerState("c3", 1);
        }

        SetControllerState("quality", (int)heroinfo.quality);
        gcom.text = heroinfo.name;
        gcom.icon = "ui://Lib/" + heroinfo.icon;

    }

    public void OnChoose()
    {
        DicPanel.GetInstance().chooseItem(Index, true);
    }

    private void OnClick()
    {
        DicDetailPanel.GetInstance().Refresh(heroinfo);
    }


}
