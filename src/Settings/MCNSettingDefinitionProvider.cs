/*
 * Registers no settings: Define is empty, so the module adds nothing to the setting definitions.
 */
using Volo.Abp.Localization;
using Volo.Abp.Settings;
using QuaviNia.XTime.MCN.Localization;

namespace QuaviNia.XTime.MCN.Settings
{
    /// <summary>
    /// 设置定义的提供者
    /// </summary>
    public class MCNSettingDefinitionProvider : SettingDefinitionProvider
    {
        public override void Define(ISettingDefinitionContext context)
        {
        }
    }
}
