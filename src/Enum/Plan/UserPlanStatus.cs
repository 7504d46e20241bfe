namespace QuaviNia.XTime.MCN.Enum.Plan;

/// <summary>
/// 用户计划状态
/// </summary>
public enum UserPlanStatus
{
    None
}
