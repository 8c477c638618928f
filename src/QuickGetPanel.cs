/*
 * Lists the levels that drop one material, with the player's current amount of it shown at the
 * top. Show stores the material id and opens the panel, and Init depends on that id having been
 * set. Init builds one MaterialLevel row per level, stacked 110 pixels apart, and passes their
 * buttons to SetControl for remote focus. ChooseLevel moves focus to a row by its index in that
 * same order.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 快速获得：掉落这种材料的关卡，点一个去挑战
/// </summary>
public class QuickGetPanel : GPanel
{
    private static QuickGetPanel instance;
    public static QuickGetPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new QuickGetPanel();
        }
        return instance;
    }

    public int materialid;
    public List<MaterialLevel> levellist = new List<MaterialLevel>();
    private List<TVBtnG> btns = new List<TVBtnG>();
    //打开关卡详情的那个关卡，回来时焦点回到它上面
    public int backIndex;

    public void Show(int id)
    {
        materialid = id;
        Open("main", "QuickGetPanel");
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        MaterialInfo materialinfo = GameManager.localdata.GetMaterialById(materialid);
        MaterialItem item = new MaterialItem();
        item.Init(gcom.GetChild("material").asCom);
        MaterialSave materialsave = GameManager.savedata.GetMaterialSave(materialid);
        // A player with none of this material has no save entry, so the cell is drawn from a fresh
        // entry whose count is 0.
        if (materialsave == null)
        {
            materialsave = NewMaterialSave();
        }
        item.Refresh(materialsave);

        levellist.Clear();
        // Both lists are rebuilt on every Init, so ChooseLevel indices match the rows that are
        // currently shown.
        btns = new List<TVBtnG>();
        GComponent listcom = gcom.GetChild("list").asCom;
        List<LevelInfo> levels = GameManager.localdata.GetLevelInfoListByMaterial(materialid);
        for (int i = 0; i < levels.Count; i++)
        {
            GComponent levelcom = UIPackage.CreateObject("main", "MaterialLevel").asCom;
            listcom.AddChild(levelcom);
            // Row i sits at y = i * 110; for example, the third row (i = 2) is at 220.
            levelcom.SetPosition(0, i * 110, 0);
            MaterialLevel level = new MaterialLevel();
            level.Init(levelcom);
            level.Refresh(levels[i], materialinfo, i);
            levelcom.onClick.Add(level.OnClick);
            TVBtnG tvbtn = UIManager.GetInstance().AddTvBtnG(levelcom);
            tvbtn.tvonchoose = level.OnChoose;
            levellist.Add(level);
            btns.Add(tvbtn);
        }
        if (levels.Count == 0)
        {
            gcom.GetChild("tips").text = "暂时没有关卡掉落这种材料";
        }
        GObject backBtn = gcom.GetChild("backBtn");
        backBtn.onClick.Add(() => Dispose());
        // The level buttons form a single column, and the back button is passed separately.
        SetControl(btns, 1, backBtn);
    }

    //没有这种材料时显示0个
    MaterialSave NewMaterialSave()
    {
        MaterialSave save = new MaterialSave();
        save.id = materialid;
        return save;
    }

    /// <summary>
    /// 选中第index个关卡
    /// </summary>
    public void ChooseLevel(int index)
    {
        // index must be within the rows built by the last Init; an index at or past the level
        // count throws.
        control.ChangeChooseBtn(btns[index]);
    }
}
