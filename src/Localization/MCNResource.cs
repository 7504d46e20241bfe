namespace QuaviNia.XTime.MCN.Localization;

/// <summary>
/// MCN本地化资源
/// </summary>
public class MCNResource
{
}
