// Stand-in for the multi-tenancy type of the ABP package Volo.Abp.MultiTenancy, which the NuGet
// registry here does not serve: only the member this module's entities implement.
using System;

namespace Volo.Abp.MultiTenancy;

public interface IMultiTenant
{
    Guid? TenantId { get; }
}
