// Stand-in for the ABP package Volo.Abp.Data, which the NuGet registry here does not serve: the
// seed contributor contract, the data seeder that runs every registered contributor, and the data
// filter. The in-memory repositories apply no data filter, so there is nothing for Disable to
// switch off.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Data;

public class DataSeedContext
{
    public Guid? TenantId { get; }

    public DataSeedContext(Guid? tenantId = null)
    {
        TenantId = tenantId;
    }
}

public interface IDataSeedContributor
{
    Task SeedAsync(DataSeedContext context);
}

public interface IDataSeeder
{
    Task SeedAsync(DataSeedContext context);
}

public class DataSeeder : IDataSeeder, ITransientDependency
{
    private readonly IEnumerable<IDataSeedContributor> _contributors;

    public DataSeeder(IEnumerable<IDataSeedContributor> contributors)
    {
        _contributors = contributors;
    }

    public async Task SeedAsync(DataSeedContext context)
    {
        foreach (var contributor in _contributors)
        {
            await contributor.SeedAsync(context).ConfigureAwait(false);
        }
    }
}

public class DataFilter : ISingletonDependency
{
    public IDisposable Disable<TFilter>() where TFilter : class
    {
        return NullDisposable.Instance;
    }
}
