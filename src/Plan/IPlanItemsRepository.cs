using System;
using Volo.Abp.Domain.Repositories;

namespace QuaviNia.XTime.MCN.Plan;

/// <summary>
/// 计划项数据仓库
/// </summary>
public interface IPlanItemsRepository : IRepository<PlanItems, Guid>
{
}
