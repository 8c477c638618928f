/*
 * Raises a special hero's step by spending one material. Refresh stores the hero, level, step and
 * done callback and picks the material before Open, because Init builds the title and the material
 * count from those fields. StepUp checks the saved count again, deducts the material, increments
 * the step and saves. It then closes, redraws the cards without their numbers, updates the
 * main-menu red points and runs the callback. Close puts focus back on the card recorded in
 * SpecialHeroPanel.backIndex.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 大能命星升阶：10级升2阶、20级升3阶，各要一种材料
/// </summary>
public class SpecialHeroStepPanel : GPanel
{
    private static SpecialHeroStepPanel instance;
    public static SpecialHeroStepPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new SpecialHeroStepPanel();
        }
        return instance;
    }

    private int specialHeroId;
    private int lv;
    private int step;
    private Action doneAction;
    private int materialId;
    private int materialNum;
    public MaterialItem materialitem;

    /// <summary>
    /// 打开升阶界面：显示要的材料，升阶成功后调用done
    /// </summary>
    public void Refresh(int id, int _lv, int _step, Action done)
    {
        specialHeroId = id;
        lv = _lv;
        step = _step;
        doneAction = done;
        // Only row 0 of the special hero table is read, whatever the id. At step 1 the level-10
        // material and count apply, and any other step uses the level-20 ones.
        SpecialHeroInfo info = GameManager.localdata.specialherolist[0];
        materialId = step == 1 ? info.materialID10 : info.materialID20;
        materialNum = step == 1 ? info.materialNum10 : info.materialNum20;
        Open("main", "SpecialHeroStepPanel");
    }

    public override void Init(GComponent c)
    {
        base.Init(c);
        SpecialHeroInfo info = GameManager.localdata.specialherolist[0];
        // info.name is indexed by step. At step 1 the title goes from name[0] to name[1], so step
        // must be at least 1 and name needs at least step+1 entries.
        gcom.GetChild("title").text = info.name[step - 1] + " Lv." + lv + " 升阶为 " + info.name[step];

        materialitem = new MaterialItem();
        materialitem.Init(gcom.GetChild("material").asCom);
        MaterialSave materialsave = GameManager.savedata.GetMaterialSave(materialId);
        int count = materialsave == null ? 0 : materialsave.count;
        // The displayed record is a fresh object rather than the saved one, and it holds 0 when
        // the material is not owned.
        MaterialSave showsave = new MaterialSave();
        showsave.id = materialId;
        showsave.count = count;
        materialitem.Refresh(showsave, true);
        //材料不够时去快速获得
        materialitem.onclick = () => QuickGetPanel.GetInstance().Show(materialId);
        // Red only when short. Owning 3 of 5 gives "[color=#FF0000]3[/color]/5", while owning 5
        // gives "5/5".
        gcom.GetChild("need").text = (count >= materialNum ? "" : "[color=#FF0000]") + count + (count >= materialNum ? "" : "[/color]") + "/" + materialNum;

        GObject backBtn = gcom.GetChild("backBtn");
        backBtn.onClick.Add(Close);
        List<TVBtnG> btns = new List<TVBtnG>();
        btns.Add(materialitem.tvbtnG);
        btns.Add(AddButton("stepBtn", StepUp));
        SetControl(btns, 2, backBtn);
    }

    //材料够就扣材料升阶
    void StepUp()
    {
        MaterialSave materialsave = GameManager.savedata.GetMaterialSave(materialId);
        // Read again from the save rather than using the count shown in Init, since materials may
        // have been gained through the quick-get panel in the meantime.
        if (materialsave == null || materialsave.count < materialNum)
        {
            UIManager.GetInstance().Notice("材料不足！", 1);
            return;
        }
        GameManager.savedata.AddMaterial(materialId, -materialNum);
        GameManager.savedata.GetSpecialHeroSave(specialHeroId).step++;
        GameManager.savedata.Save();
        AudioManager.GetInstance().PlaySound("ui/UI_junzhu1");
        // Close runs before the refresh and the callback, so focus is already back on the card
        // when done runs.
        Close();
        // Passes false so the cards' power and attack figures are left as they are.
        SpecialHeroPanel.GetInstance().RefreshAll(false);
        MainMenu.GetInstance().RefreshRedPoint();
        if (doneAction != null)
        {
            doneAction();
        }
    }

    void Close()
    {
        Dispose();
        //焦点回到打开升阶的那张卡片
        SpecialHeroPanel.GetInstance().control.ChangeChooseBtn(SpecialHeroPanel.GetInstance().backIndex);
    }
}
