namespace QuaviNia.XTime.MCN.Enum;

/// <summary>
/// 导航页面类型
/// </summary>
public enum PageType
{
    Site,
    Page,
    Teacher
}
