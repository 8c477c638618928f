/*
 * Builds the country screen: hero and soldier figures taken from the player's team, plus buttons
 * that open the city, record and mission panels. InitRoles collects the filled team slots and,
 * only when there are at least four, places three hero figures and three soldier figures. Each
 * figure's prefab is loaded from Resources and its skeleton is shown in a FairyGUI graph. Its
 * CountryRole goes into rolelist.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 国家界面：主公府前走动、站岗、打斗的武将和士兵，去城池、战报、国家任务的按钮
/// </summary>
public class CountryPanel : GPanel
{
    private static CountryPanel instance;
    public static CountryPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new CountryPanel();
        }
        return instance;
    }

    public List<CountryRole> rolelist = new List<CountryRole>();

    public override void Show(bool show)
    {
        if (show)
        {
            Open("main", "CountryPanel");
        }
        else
        {
            Dispose();
        }
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        InitRoles();

        List<TVBtnG> btns = new List<TVBtnG>();
        btns.Add(AddButton("fightBtn", () => CountryFightPanel.GetInstance().Show(true)));
        btns.Add(AddButton("historyBtn", () => CountryHistoryPanel.GetInstance().Show(true)));
        btns.Add(AddButton("missionBtn", () => CountryMissionPanel.GetInstance().Show(true)));
        GObject backBtn = gcom.GetChild("backBtn");
        backBtn.onClick.Add(() => Show(false));
        // The column count equals the button count, so the three buttons form one row.
        SetControl(btns, btns.Count, backBtn);
    }

    //阵上前4个武将：1号站岗，2号走动，3号和来捣乱的士兵打，他们的士兵跟着走动、守门，4号的士兵来捣乱
    void InitRoles()
    {
        rolelist.Clear();
        List<int> heroids = new List<int>();
        List<int> team = GameManager.savedata.account.teamlist;
        for (int i = 0; i < team.Count; i++)
        {
            // Slots of 0 or less are treated as empty and skipped.
            if (team[i] > 0)
            {
                heroids.Add(team[i]);
            }
        }
        // With fewer than four filled slots, no figures appear at all.
        if (heroids.Count < 4)
        {
            return;
        }
        AddRole("role1", heroids[0], false, CountryRoleType.HEROSTAND);
        AddRole("role2", heroids[1], false, CountryRoleType.HEROMOVE);
        AddRole("role3", heroids[2], false, CountryRoleType.HEROATTACK);
        // Soldier figures use the soldierid of the first, third and fourth heroes, so the fourth
        // hero appears only through its soldiers.
        AddRole("role4", GameManager.localdata.GetHeroInfo(heroids[0]).soldierid, true, CountryRoleType.SOLDIERMOVE);
        AddRole("role5", GameManager.localdata.GetHeroInfo(heroids[2]).soldierid, true, CountryRoleType.SOLDIERATTACK);
        AddRole("role6", GameManager.localdata.GetHeroInfo(heroids[3]).soldierid, true, CountryRoleType.SOLDIERBAD);
    }

    void AddRole(string graphName, int id, bool isSoldier, CountryRoleType type)
    {
        GGraph graph = gcom.GetChild(graphName).asGraph;
        // The prefab path is the prefix followed by the id; for example, hero id 12 loads
        // sgry/hero012.
        GameObject obj = Object.Instantiate(Resources.Load<GameObject>((isSoldier ? "sgry/soldier0" : "sgry/hero0") + id));
        SkeletonAnimation skeleton = obj.transform.FindChild("skeleton").GetComponent<SkeletonAnimation>();
        //说话泡泡跟着骨骼上的hp点
        obj.transform.FindChild("hp").parent = skeleton.transform;
        skeleton.transform.localScale = new Vector3(60, 60, 60);
        skeleton.state.SetAnimation(0, "idle", true);
        graph.SetNativeObject(new GoWrapper(skeleton.gameObject));
        Object.Destroy(obj);
        CountryRole role = new CountryRole();
        role.Init(graph, id, type, skeleton);
        rolelist.Add(role);
    }
}
