/*
 * Shows the first special hero from local data, with its skeleton looping the victory animation,
 * and closes when okBtn is clicked.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 解锁大能命星的展示
/// </summary>
public class UnlockHeroPanel : GPanel
{
    private static UnlockHeroPanel instance;
    public static UnlockHeroPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new UnlockHeroPanel();
        }
        return instance;
    }

    public void Show()
    {
        Open("main", "UnlockHeroPanel");
        Debug.Log("解锁大能命星：" + GameManager.localdata.specialherolist[0].name[0]);
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        gcom.GetChild("heroName").text = GameManager.localdata.specialherolist[0].name[0];
        // The prefab path appends the ID to "sgry/hero0", so an ID of 3 gives "sgry/hero03".
        GameObject obj = Object.Instantiate(Resources.Load<GameObject>("sgry/hero0" + GameManager.GetInstance().GetSpecialHeroID(1)));
        SkeletonAnimation skeleton = obj.transform.FindChild("skeleton").GetComponent<SkeletonAnimation>();
        skeleton.transform.localScale = new Vector3(120, 120, 120);
        skeleton.state.SetAnimation(0, "victory", true);
        // GoWrapper moves the skeleton under its own GameObject, so destroying the loaded instance
        // on the next line leaves the skeleton in the panel.
        gcom.GetChild("graph").asGraph.SetNativeObject(new GoWrapper(skeleton.gameObject));
        Object.Destroy(obj);

        GObject okBtn = gcom.GetChild("okBtn");
        okBtn.onClick.Add(() => Dispose());
        List<TVBtnG> btns = new List<TVBtnG>();
        btns.Add(UIManager.GetInstance().AddTvBtnG(okBtn));
        SetControl(btns, 1, okBtn);
    }
}
