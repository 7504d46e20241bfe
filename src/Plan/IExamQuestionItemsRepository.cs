using System;
using Volo.Abp.Domain.Repositories;

namespace QuaviNia.XTime.MCN.Plan;

/// <summary>
/// 试题项数据仓库
/// </summary>
public interface IExamQuestionItemsRepository : IRepository<ExamQuestionItems, Guid>
{
}
