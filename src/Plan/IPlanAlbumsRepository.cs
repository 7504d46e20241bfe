using System;
using Volo.Abp.Domain.Repositories;

namespace QuaviNia.XTime.MCN.Plan;

/// <summary>
/// 计划专辑数据仓库
/// </summary>
public interface IPlanAlbumsRepository : IRepository<PlanAlbums, Guid>
{
}
