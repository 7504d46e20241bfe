// Stand-in for the ABP package Volo.Abp.Features, which the NuGet registry here does not serve: the
// provider contract, its definition context and the definition manager, which runs every
// registered FeatureDefinitionProvider once and answers a feature by name.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Localization;
using Volo.Abp.Validation.StringValues;

namespace Volo.Abp.Features;

[ExposeServices(typeof(FeatureDefinitionProvider), IncludeSelf = true)]
public abstract class FeatureDefinitionProvider : ITransientDependency
{
    public abstract void Define(IFeatureDefinitionContext context);
}

public interface IFeatureDefinitionContext
{
    FeatureGroupDefinition GetGroupOrNull(string name);

    FeatureGroupDefinition AddGroup(string name, LocalizableString displayName = null);
}

public class FeatureGroupDefinition
{
    public string Name { get; }

    public LocalizableString DisplayName { get; }

    public List<FeatureDefinition> Features { get; } = new List<FeatureDefinition>();

    public FeatureGroupDefinition(string name, LocalizableString displayName)
    {
        Name = name;
        DisplayName = displayName;
    }

    public FeatureDefinition AddFeature(string name, string defaultValue = null, LocalizableString displayName = null, LocalizableString description = null, ToggleStringValueType valueType = null, bool isVisibleToClients = true, bool isAvailableToHost = true)
    {
        var feature = new FeatureDefinition(name, defaultValue, displayName, description, valueType, isVisibleToClients, isAvailableToHost);
        Features.Add(feature);
        return feature;
    }
}

/// <summary>
/// A positional record here, so a feature's values are fixed once added; ABP's FeatureDefinition is
/// a class with settable properties that can also hold child features.
/// </summary>
public record FeatureDefinition(string Name, string DefaultValue, LocalizableString DisplayName, LocalizableString Description, ToggleStringValueType ValueType, bool IsVisibleToClients, bool IsAvailableToHost);

public interface IFeatureDefinitionManager
{
    Task<FeatureDefinition> GetOrNullAsync(string name);

    Task<IReadOnlyList<FeatureGroupDefinition>> GetGroupsAsync();
}

public class FeatureDefinitionManager : IFeatureDefinitionManager, IFeatureDefinitionContext, ISingletonDependency
{
    private readonly IEnumerable<FeatureDefinitionProvider> _providers;
    private List<FeatureGroupDefinition> _groups;

    public FeatureDefinitionManager(IEnumerable<FeatureDefinitionProvider> providers)
    {
        _providers = providers;
    }

    public async Task<FeatureDefinition> GetOrNullAsync(string name)
    {
        // Searches only features added straight to a group; ABP's manager also finds child
        // features, which this stub cannot hold.
        return (await GetGroupsAsync().ConfigureAwait(false)).SelectMany(g => g.Features).FirstOrDefault(f => f.Name == name);
    }

    public Task<IReadOnlyList<FeatureGroupDefinition>> GetGroupsAsync()
    {
        lock (_providers)
        {
            if (_groups == null)
            {
                _groups = new List<FeatureGroupDefinition>();
                foreach (var provider in _providers)
                {
                    provider.Define(this);
                }
            }
        }
        return Task.FromResult<IReadOnlyList<FeatureGroupDefinition>>(_groups);
    }

    public FeatureGroupDefinition GetGroupOrNull(string name)
    {
        return _groups.FirstOrDefault(g => g.Name == name);
    }

    public FeatureGroupDefinition AddGroup(string name, LocalizableString displayName = null)
    {
        if (GetGroupOrNull(name) != null)
        {
            throw new AbpException($"There is already an existing feature group with name: {name}");
        }
        var group = new FeatureGroupDefinition(name, displayName);
        _groups.Add(group);
        return group;
    }
}
