/// <summary>
/// 大能命星：等级、阶段、是否上阵
/// </summary>
public class SpecialHeroSave
{
    public int id;
    /// <summary>
    /// A new record starts at level 1 and step 1; SpecialHeroStepPanel.StepUp raises step from
    /// there.
    /// </summary>
    public int lv = 1;
    public int step = 1;
    /// <summary>
    /// Toggled by TeamPanel when slots 7 to 9 are clicked.
    /// </summary>
    public bool on;
}
