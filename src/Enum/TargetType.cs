namespace QuaviNia.XTime.MCN.Enum;

/// <summary>
/// 导航目标类型
/// </summary>
public enum TargetType
{
    Module,
    Content
}
