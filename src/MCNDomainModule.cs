using Volo.Abp.Domain;
using Volo.Abp.Modularity;
using QuaviNia.XTime.Site;
namespace QuaviNia.XTime.MCN;

/// <summary>
/// MCN领域模块
/// </summary>
[DependsOn(
    typeof(AbpDddDomainModule),
    typeof(MCNDomainSharedModule),
    typeof(SiteDomainModule)
)]
public class MCNDomainModule : AbpModule
{
}
