using System;
using Volo.Abp.Domain.Repositories;

namespace QuaviNia.XTime.MCN.Plan;

/// <summary>
/// 试题数据仓库
/// </summary>
public interface IExamQuestionsRepository : IRepository<ExamQuestions, Guid>
{
}
