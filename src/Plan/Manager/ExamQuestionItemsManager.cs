/*
 * Creates and updates exam question items (answer options) and ties each new item to an existing
 * question. CreateAsync builds an entity from placeholder values, then calls SetQuestionId, which
 * looks the question up and copies its channel, site and exam ids onto the item. The chained
 * setters then apply the caller's values, and the repository inserts the entity. UpdateAsync loads
 * an item by id, reapplies the same setters and saves it, leaving the question link untouched.
 * Both methods throw BusinessException when the referenced row does not exist.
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
    public class ExamQuestionItemsManager : DomainService
    {
        private readonly IPlanAlbumsRepository _planAlbumsRepository;
        private readonly IChannelsRepository _channelsRepository;
        private readonly IPlansRepository _plansRepository;
        private readonly IExamQuestionsRepository _examQuestionsRepository;
        private readonly IPlanItemsRepository _planItemsRepository;
        private readonly IExamsRepository _examsRepository;
        private readonly IExamQuestionItemsRepository _examQuestionItemsRepository;

        public ExamQuestionItemsManager(
            IPlanAlbumsRepository planAlbumsRepository,
            IChannelsRepository channelsRepository,
            IPlansRepository plansRepository,
            IExamQuestionsRepository examQuestionsRepository,
            IPlanItemsRepository planItemsRepository,
            IExamsRepository examsRepository,
            IExamQuestionItemsRepository examQuestionItemsRepository
        )
        {
            _planAlbumsRepository = planAlbumsRepository;
            _channelsRepository = channelsRepository;
            _plansRepository = plansRepository;
            _examQuestionItemsRepository = examQuestionItemsRepository;
            _examsRepository = examsRepository;
            _planItemsRepository = planItemsRepository;
            _examQuestionsRepository = examQuestionsRepository;
        }

        /// <summary>
        /// 新建试题项
        /// </summary>
        /// <param name="questionId">关联试题ID</param>
        /// <param name="title">标题</param>
        /// <param name="isMulti">是多选</param>
        /// <param name="isAnswer">是答案</param>
        /// <param name="iCO">图标</param>
        /// <param name="synopsis">摘要</param>
        /// <param name="media">媒体文件链接</param>
        /// <param name="status">状态</param>
        /// <param name="sort">排序</param>
        public async Task<ExamQuestionItems> CreateAsync(
           Guid questionId,
           string title,
           bool isMulti,
           bool isAnswer,
           string iCO,
           string synopsis,
           string media,
           XTime.Enum.Status status,
           int sort,
           bool autoSave = false
        )
        {
            // The constructor gets only blanks: an empty question id, empty strings, Hidden and 0.
            // The generated id is the only constructor argument kept as given; SetQuestionId and
            // the setters below replace the other values.
            ExamQuestionItems model = new ExamQuestionItems(base.GuidGenerator.Create(), Guid.Empty,
                string.Empty, false, false, string.Empty, string.Empty, string.Empty, XTime.Enum.Status.Hidden, 0);
            // This must run before the insert. A missing or empty question id throws here, before
            // any setter runs, so nothing is inserted. It also fills ChannelId, SiteId and ExamId,
            // which the setters never touch.
            await SetQuestionId(model, questionId).ConfigureAwait(false);
            model.SetSort(sort)
                .SetStatus(status)
                .SetSynopsis(synopsis)
                .SetICO(iCO)
                .SetTitle(title)
                .SetMedia(media)
                .SetIsMulti(isMulti)
                .SetIsAnswer(isAnswer);
            // With autoSave false the insert is only queued; the row is written when the
            // surrounding unit of work completes. The entity returned by the repository replaces
            // the local reference.
            model = await _examQuestionItemsRepository.InsertAsync(model, autoSave).ConfigureAwait(false);
            return model;
        }

        /// <summary>
        /// 修改试题项
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="title">标题</param>
        /// <param name="isMulti">是否多选</param>
        /// <param name="isAnswer">是否为答案</param>
        /// <param name="iCO">图标</param>
        /// <param name="synopsis">摘要</param>
        /// <param name="media">媒体文件</param>
        /// <param name="status">状态</param>
        /// <param name="sort">排序</param>
        public virtual async Task<ExamQuestionItems> UpdateAsync(
            Guid id,
            string title,
            bool isMulti,
            bool isAnswer,
            string iCO,
            string synopsis,
            string media,
            XTime.Enum.Status status,
            int sort,
            bool autoSave = false)
        {
            // The lookup is a filtered list reduced with FirstOrDefault, so an unknown id yields
            // null rather than an exception from the repository. The check below turns that null
            // into a BusinessException.
            ExamQuestionItems model = (await _examQuestionItemsRepository.GetListAsync(x => x.Id == id).ConfigureAwait(false)).FirstOrDefault();
            if (model == null)
                throw new BusinessException("{0}不存在。", "id");
            // Only the display and answer fields change here. QuestionId, ExamId, SiteId and
            // ChannelId keep the values copied at creation, so an item cannot be moved to another
            // question through this method.
            model.SetSort(sort)
                .SetStatus(status)
                .SetSynopsis(synopsis)
                .SetICO(iCO)
                .SetTitle(title)
                .SetMedia(media)
                .SetIsMulti(isMulti)
                .SetIsAnswer(isAnswer);
            // With autoSave false the change waits for the unit of work.
            model = await _examQuestionItemsRepository.UpdateAsync(model, autoSave).ConfigureAwait(false);

            return model;
        }

        /// <summary>
        /// The explicit Guid.Empty test rejects an empty id before any query runs; an id that is
        /// not empty but matches no question fails after the lookup instead.
        /// </summary>
        private async Task SetQuestionId(
            [Required(ErrorMessage = "{0}不能为空。")] ExamQuestionItems examQuestionItems,
            [Required(ErrorMessage = "{0}不能为空。")] Guid questionId)
        {
            if (questionId == Guid.Empty)
            {
                throw new BusinessException("{0}不存在。", "questionId");
            }
            ExamQuestions? question = (await _examQuestionsRepository.GetListAsync(x => x.Id == questionId).ConfigureAwait(false)).FirstOrDefault();
            if (question == null)
                throw new BusinessException("{0}不存在。", "questionId");
            // The item inherits these ids from its question. A question created by
            // ExamQuestionsManager got them from its exam, so exam, question and item share one
            // channel and site.
            examQuestionItems.ChannelId = question.ChannelId;
            examQuestionItems.SiteId = question.SiteId;
            examQuestionItems.ExamId = question.ExamId;
            // The argument is used here; it equals question.Id because the lookup matched on it.
            examQuestionItems.QuestionId = questionId;
        }

    }

}
