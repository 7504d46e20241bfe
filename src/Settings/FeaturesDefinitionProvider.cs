/*
 * Registers the feature "XTime.MCN" with default value "true" and a toggle value type under the
 * feature group "Module". The group is created first when no other provider has added it.
 */
using Volo.Abp.Features;
using Volo.Abp.Localization;
using Volo.Abp.Validation.StringValues;
using QuaviNia.XTime.MCN.Localization;

namespace QuaviNia.XTime.MCN.Settings
{
    internal class FeaturesDefinitionProvider : FeatureDefinitionProvider
    {
        public override void Define(IFeatureDefinitionContext context)
        {
            // GetGroupOrNull avoids adding the shared group twice. Both branches add the same
            // feature and differ only in whether the group had to be created.
            var featureGroup = context.GetGroupOrNull("Module");
            if (featureGroup == null)
            {
                featureGroup = context.AddGroup("Module", LocalizableString.Create<MCNResource>("XTime.Module"));
                featureGroup.AddFeature(
                "XTime.MCN",
                "true",
                LocalizableString.Create<MCNResource>("XTime.MCN"), null, new ToggleStringValueType(), true, true);
            }
            else
            {
                featureGroup.AddFeature(
                "XTime.MCN",
                "true",
                LocalizableString.Create<MCNResource>("XTime.MCN"), null, new ToggleStringValueType(), true, true);
            }
        }
    }
}
