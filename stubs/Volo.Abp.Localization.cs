// Stand-in for the ABP packages Volo.Abp.Localization and Volo.Abp.Validation, which the NuGet
// registry here does not serve: a localizable name tied to its resource, and the toggle value type.
using System;

namespace Volo.Abp.Localization
{
    public class LocalizableString
    {
        public Type ResourceType { get; }

        public string Name { get; }

        public LocalizableString(Type resourceType, string name)
        {
            ResourceType = resourceType;
            Name = name;
        }

        public static LocalizableString Create<TResource>(string name)
        {
            return new LocalizableString(typeof(TResource), name);
        }
    }
}

namespace Volo.Abp.Validation.StringValues
{
    public class ToggleStringValueType
    {
    }
}
