namespace QuaviNia.XTime.MCN;

/// <summary>
/// Holds the connection string name, table prefix and schema used for this module's tables; the
/// prefix and schema are settable so a host can change them before the data model is built.
/// </summary>
public static class MCNDbProperties
{
    /// <summary>
    /// 与数据库连接字符串的名称映射的常数
    /// </summary>
    public const string ConnectionStringName = "MCN";
    /// <summary>
    /// 数据库表前缀
    /// </summary>
    public static string DbTablePrefix { get; set; } = "MCN";
    /// <summary>
    /// 数据库Schema
    /// </summary>
    public static string DbSchema { get; set; } = null;
}
