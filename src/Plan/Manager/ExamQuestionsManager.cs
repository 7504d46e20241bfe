/*
 * Creates and updates exam questions and ties each new question to an existing exam. CreateAsync
 * builds an entity from placeholder values, then calls SetExamId, which loads the exam and copies
 * its channel and site ids and its id onto the question. The chained setters then apply the
 * caller's values, including the score, and the repository inserts the entity. UpdateAsync loads a
 * question by id, reapplies the same setters and saves it, without touching the exam link. A
 * missing exam or question id ends in a BusinessException.
 */
using Microsoft.Extensions.Logging;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;
using QuaviNia.XTime.Enum;
using QuaviNia.XTime.MCN.Plan;
using QuaviNia.XTime.Site.Site;

namespace QuaviNia.XTime.MCN.Plan.Manager
{
    public class ExamQuestionsManager : DomainService
    {
        private readonly IPlanAlbumsRepository _planAlbumsRepository;
        private readonly IChannelsRepository _channelsRepository;
        private readonly IPlansRepository _plansRepository;
        private readonly IExamQuestionsRepository _examQuestionsRepository;
        private readonly IPlanItemsRepository _planItemsRepository;
        private readonly IExamsRepository _examsRepository;
        public ExamQuestionsManager(
            IPlanAlbumsRepository planAlbumsRepository,
            IChannelsRepository channelsRepository,
            IPlansRepository plansRepository,
            IExamQuestionsRepository examQuestionsRepository,
            IPlanItemsRepository planItemsRepository,
            IExamsRepository examsRepository
        )
        {
            _planAlbumsRepository = planAlbumsRepository;
            _channelsRepository = channelsRepository;
            _plansRepository = plansRepository;
            _examQuestionsRepository = examQuestionsRepository;
            _examsRepository = examsRepository;
            _planItemsRepository = planItemsRepository;
        }
        /// <summary>
        /// 新建试题
        /// </summary>
        /// <param name="examId">关联试卷ID</param>
        /// <param name="title">标题</param>
        /// <param name="iCO">图标</param>
        /// <param name="media">媒体文件链接</param>
        /// <param name="synopsis">摘要</param>
        /// <param name="isMulti">是否多选</param>
        /// <param name="status">状态</param>
        /// <param name="score">分值</param>
        /// <param name="sort">排序</param>
        public async Task<ExamQuestions> CreateAsync(
           Guid examId,
           string title,
            string iCO,
            string media,
            string synopsis,
           bool isMulti,
           XTime.Enum.Status status,
            decimal score,
           int sort,
           bool autoSave = false
        )
        {
            // The constructor gets blanks: an empty exam id, empty strings, false, Hidden, zero
            // score and sort 0. Apart from the generated id, every one of these is overwritten
            // before the insert.
            ExamQuestions model = new ExamQuestions(base.GuidGenerator.Create(), Guid.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, false, XTime.Enum.Status.Hidden, decimal.Zero, 0);
            // Runs first, so an empty or unknown exam id throws before any setter runs or any
            // insert is queued.
            await SetExamId(model, examId).ConfigureAwait(false);
            model.SetSort(sort)
                .SetStatus(status)
                .SetSynopsis(synopsis)
                .SetICO(iCO)
                .SetTitle(title)
                .SetMedia(media)
                .SetIsMulti(isMulti)
                .SetScore(score);
            // With autoSave false the row is written only when the unit of work completes; callers
            // that need it stored at once pass true.
            model = await _examQuestionsRepository.InsertAsync(model, autoSave).ConfigureAwait(false);
            return model;
        }
        /// <summary>
        /// 修改试题
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="title">标题</param>
        /// <param name="iCO">图标</param>
        /// <param name="media">媒体文件</param>
        /// <param name="synopsis">摘要</param>
        /// <param name="isMulti">是否多选题</param>
        /// <param name="status">状态</param>
        /// <param name="score">分值</param>
        /// <param name="sort">排序</param>
        public virtual async Task<ExamQuestions> UpdateAsync(
            Guid id,
            string title,
            string iCO,
            string media,
            string synopsis,
          bool isMulti,
          XTime.Enum.Status status,
           decimal score,
          int sort,
            bool autoSave = false)
        {
            // An unknown id gives null from FirstOrDefault, and the check below turns that into a
            // BusinessException instead of a null dereference.
            ExamQuestions model = (await _examQuestionsRepository.GetListAsync(x => x.Id == id).ConfigureAwait(false)).FirstOrDefault();
            if (model == null)
                throw new BusinessException("{0}不存在。", "id");
            // The score is replaced as given, for example 5.5 stays 5.5. This method does not
            // check the range or the sign of the score.
            model.SetSort(sort)
                .SetStatus(status)
                .SetSynopsis(synopsis)
                .SetICO(iCO)
                .SetTitle(title)
                .SetMedia(media)
                .SetIsMulti(isMulti)
                .SetScore(score);
            model = await _examQuestionsRepository.UpdateAsync(model, autoSave).ConfigureAwait(false);

            return model;
        }

        /// <summary>
        /// The Required attributes do not stop Guid.Empty, because it is a value; the explicit
        /// check does that.
        /// </summary>
        private async Task SetExamId(
            [Required(ErrorMessage = "{0}不能为空。")] ExamQuestions examQuestions,
            [Required(ErrorMessage = "{0}不能为空。")] Guid examId)
        {
            if (examId == Guid.Empty)
            {
                throw new BusinessException("{0}不存在。", "examId");
            }
            // Loads the exam so the question can inherit its placement; if nothing matches, the
            // next check throws.
            Exams? exam = (await _examsRepository.GetListAsync(x => x.Id == examId).ConfigureAwait(false)).FirstOrDefault();
            if (exam == null)
                throw new BusinessException("{0}不存在。", "examId");
            // Questions take ChannelId and SiteId from their exam, and ExamQuestionItemsManager
            // later copies them from here onto each item.
            examQuestions.ChannelId = exam.ChannelId;
            examQuestions.SiteId = exam.SiteId;
            examQuestions.ExamId = exam.Id;
        }

    }

}
