namespace QuaviNia.XTime.MCN.Enum.Plan;

/// <summary>
/// 计划项类型
/// </summary>
public enum PlanItemType
{
    None
}
