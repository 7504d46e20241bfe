// Stand-in for the ABP package Volo.Abp.Settings, which the NuGet registry here does not serve: the
// provider contract only; this module defines no setting, so nothing runs the providers.
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Settings;

public interface ISettingDefinitionContext
{
}

public abstract class SettingDefinitionProvider : ITransientDependency
{
    public abstract void Define(ISettingDefinitionContext context);
}
