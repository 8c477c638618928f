/*
 * Builds the city map from the save: one City per saved country fight, then one SpecialCity per
 * special fight, each placed on the map and marked by a point on the minimap. Both loops use
 * citylist.Count as a running index, so special cities carry on the grid and TV numbering right
 * after the ordinary ones. Choosing a city sets or clears isWatching, and a special city is also
 * marked as seen and starts animating. Clicking a city closes all panels and passes its AI info
 * and save id to BattleManager. The buttons are then registered for four-column navigation with
 * the back button.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 城池界面：地图上每个城池(存档里的国家战斗)和特殊城池，点一个去打
/// </summary>
public class CountryFightPanel : GPanel
{
    private static CountryFightPanel instance;
    /// <summary>
    /// Creates the panel on first request and returns that same object on every later call.
    /// </summary>
    public static CountryFightPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new CountryFightPanel();
        }
        return instance;
    }

    //城池动画的协程跑在它上面
    public MonoComponent mono;
    //焦点在特殊城池上(正在看它)，它的人马上开始说话
    public bool isWatching;
    public List<CityBase> citylist = new List<CityBase>();

    public override void Show(bool show)
    {
        if (show)
        {
            Open("main", "CountryFightPanel");
        }
        else
        {
            Dispose();
        }
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        mono = gameObject.AddComponent<MonoComponent>();
        isWatching = false;
        citylist.Clear();
        GComponent map = gcom.GetChild("map").asCom;
        GComponent minimap = gcom.GetChild("minimap").asCom;
        List<TVBtnG> btns = new List<TVBtnG>();

        List<CountryFightSave> fightlist = GameManager.savedata.countryfightlist;
        for (int i = 0; i < fightlist.Count; i++)
        {
            City city = new City();
            // tvIndex is 1-based and read before the Add below, so with 3 ordinary cities they get
            // 1 to 3 and the first special city gets 4.
            city.tvIndex = citylist.Count + 1;
            city.Init(AddCom(map, "City", citylist.Count));
            city.point = AddCom(minimap, "CityPoint", citylist.Count);
            CountryFightSave save = fightlist[i];
            // Choosing an ordinary city stops watching any special city.
            city.onchoose = () => isWatching = false;
            city.onclick = () =>
            {
                UIManager.GetInstance().CloseAllPanels();
                BattleManager.GetInstance().StartBattle(save.GetAiInfo(), save.id);
            };
            city.Refresh(save);
            citylist.Add(city);
            btns.Add(city.tvbtn);
        }

        List<CountrySpecialFightSave> speciallist = GameManager.savedata.countryspecialfightlist;
        for (int i = 0; i < speciallist.Count; i++)
        {
            SpecialCity city = new SpecialCity();
            city.tvIndex = citylist.Count + 1;
            city.Init(AddCom(map, "SpecialCity", citylist.Count));
            city.point = AddCom(minimap, "CityPoint", citylist.Count);
            CountrySpecialFightSave save = speciallist[i];
            city.onchoose = () =>
            {
                //看过了就不再是新的，人马开始说话
                isWatching = true;
                save.isNew = false;
                city.StartAni();
            };
            city.onclick = () =>
            {
                UIManager.GetInstance().CloseAllPanels();
                BattleManager.GetInstance().StartBattle(save.GetInfo(), save.id);
            };
            city.Refresh(save);
            // A special city with bad 0 animates at once; any other starts only when chosen.
            if (save.bad == 0)
            {
                city.StartAni();
            }
            citylist.Add(city);
            btns.Add(city.tvbtn);
        }

        GObject backBtn = gcom.GetChild("backBtn");
        backBtn.onClick.Add(() => Show(false));
        SetControl(btns, 4, backBtn);
    }

    //在地图上按4列排开
    GComponent AddCom(GComponent parent, string name, int index)
    {
        GComponent com = UIPackage.CreateObject("main", name).asCom;
        parent.AddChild(com);
        // Example: index 5 gives column 5 % 4 = 1 and row 5 / 4 = 1, so position (280, 200).
        com.SetPosition(index % 4 * 280, index / 4 * 200, 0);
        return com;
    }
}
