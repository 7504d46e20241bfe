using System;
using Volo.Abp.Domain.Repositories;

namespace QuaviNia.XTime.MCN.Plan;

/// <summary>
/// 考试数据仓库
/// </summary>
public interface IExamsRepository : IRepository<Exams, Guid>
{
}
