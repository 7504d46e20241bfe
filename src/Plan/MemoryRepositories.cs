using Volo.Abp.Domain.Repositories;

namespace QuaviNia.XTime.MCN.Plan;

// In-memory implementations of the module's repositories, over the in-memory repository of
// stubs/; conventional registration exposes each as the interface its name ends with.
public class PlanAlbumsRepository : MemoryRepository<PlanAlbums>, IPlanAlbumsRepository { }
public class PlansRepository : MemoryRepository<Plans>, IPlansRepository { }
public class PlanItemsRepository : MemoryRepository<PlanItems>, IPlanItemsRepository { }
public class PlanItemInfosRepository : MemoryRepository<PlanItemInfos>, IPlanItemInfosRepository { }
public class ExamsRepository : MemoryRepository<Exams>, IExamsRepository { }
public class ExamQuestionsRepository : MemoryRepository<ExamQuestions>, IExamQuestionsRepository { }
public class ExamQuestionItemsRepository : MemoryRepository<ExamQuestionItems>, IExamQuestionItemsRepository { }
