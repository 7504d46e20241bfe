using Volo.Abp.Modularity;

namespace QuaviNia.XTime.MCN;

/// <summary>
/// MCN共享领域模块
/// </summary>
public class MCNDomainSharedModule : AbpModule
{
}
