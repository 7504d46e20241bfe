using Volo.Abp.Domain.Repositories;

namespace QuaviNia.XTime.MCN.Plan;

/// <summary>
/// 计划项详情数据仓库; its rows are keyed by PlanItemId, not by a Guid Id.
/// </summary>
public interface IPlanItemInfosRepository : IRepository<PlanItemInfos>
{
}
