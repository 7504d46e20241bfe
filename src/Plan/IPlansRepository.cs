using System;
using Volo.Abp.Domain.Repositories;

namespace QuaviNia.XTime.MCN.Plan;

/// <summary>
/// 计划数据仓库
/// </summary>
public interface IPlansRepository : IRepository<Plans, Guid>
{
}
