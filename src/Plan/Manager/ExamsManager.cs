/*
 * Creates and updates exam records that hang off a plan item. CreateAsync gives a blank exam a new
 * Guid and resolves the plan item, copying its channel, site, album and plan ids onto the exam. It
 * then checks that the trimmed code is unique among exams, applies the remaining fields and
 * inserts the exam. UpdateAsync loads the exam by id, rechecks the code and rewrites the same
 * fields, but leaves the plan-item links set at creation alone. Every lookup or uniqueness failure
 * throws before the repository write, so a rejected call persists nothing; autoSave is passed
 * straight to the insert or update.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Domain.Services;
using QuaviNia.XTime.Enum;
using QuaviNia.XTime.Site.Site;

namespace QuaviNia.XTime.MCN.Plan.Manager;

/// <summary>
/// 考核管理
/// </summary>
public class ExamsManager : DomainService
{
    /// <summary>
    /// 计划定制数据仓库
    /// </summary>
    private readonly IPlanAlbumsRepository _planAlbumsRepository;

    /// <summary>
    /// 频道数据仓库
    /// </summary>
    private readonly IChannelsRepository _channelsRepository;

    /// <summary>
    /// 计划数据仓库
    /// </summary>
    private readonly IPlansRepository _plansRepository;

    /// <summary>
    /// 考核数据仓库
    /// </summary>
    private readonly IExamsRepository _examsRepository;

    /// <summary>
    /// 计划项数据仓库
    /// </summary>
    private readonly IPlanItemsRepository _planItemsRepository;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="examsRepository">考核数据仓库</param>
    public ExamsManager(IPlanAlbumsRepository planAlbumsRepository, IChannelsRepository channelsRepository, IPlansRepository plansRepository, IExamsRepository examsRepository, IPlanItemsRepository planItemsRepository)
    {
        _planAlbumsRepository = planAlbumsRepository;
        _channelsRepository = channelsRepository;
        _plansRepository = plansRepository;
        // _examsRepository serves the id lookup in UpdateAsync, the code query in SetCode and both
        // writes, so code uniqueness is judged among exams only.
        _examsRepository = examsRepository;
        // _planItemsRepository is read only while an exam is being created, to resolve its parent
        // plan item.
        _planItemsRepository = planItemsRepository;
    }

    /// <summary>
    /// 创建
    /// </summary>
    /// <param name="planItemId">计划项编号</param>
    /// <param name="title">标题</param>
    /// <param name="code">编码</param>
    /// <param name="iCO">图标</param>
    /// <param name="thumb">缩略图</param>
    /// <param name="synopsis">简介</param>
    /// <param name="description">描述</param>
    /// <param name="status">状态</param>
    /// <param name="sort">排序</param>
    /// <param name="autoSave">自动保存</param>
    /// <returns>异步任务</returns>
    public async Task<Exams> CreateAsync(
        Guid planItemId,
        string title,
        string code,
        string iCO,
        string thumb,
        string synopsis,
        string description,
        decimal qualifiedScore,
        Status status,
        int sort,
        bool autoSave = false)
    {
        // 创建实体
        var model = new Exams(
            GuidGenerator.Create(),
            Guid.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            decimal.Zero,
            Status.None,
            default);

        // 设置计划项编号
        await SetPlanItemId(model, planItemId).ConfigureAwait(false);

        // 设置编码
        await SetCode(model, code).ConfigureAwait(false);

        // 设置属性
        model.SetSort(sort);
        // SetCode has already trimmed the code and checked it against existing exams. While the
        // target's Code is null or empty, any exam already holding the code is a conflict. Once a
        // code is set, only a holder with a different Id is a conflict. Only the first match of
        // the query is examined. For example, a new exam given "ABC" throws ArgumentException if
        // any exam uses "ABC".
        model.SetStatus(status);
        model.SetSynopsis(synopsis);
        model.SetThumb(thumb);
        model.SetICO(iCO);
        model.SetTitle(title);
        model.SetDescription(description);
        // The qualifying score is handed to the entity unchanged; this manager does no range check
        // on it.
        model.SetQualifiedScore(qualifiedScore);

        // 添加到数据仓库
        model = await _examsRepository.InsertAsync(model, autoSave).ConfigureAwait(false);
        // InsertAsync's return value replaces model, so the caller gets the instance the
        // repository hands back, carrying the Guid from GuidGenerator.
        return model;
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="id">编号</param>
    /// <param name="title">标题</param>
    /// <param name="code">编码</param>
    /// <param name="iCO">图标</param>
    /// <param name="thumb">缩略图</param>
    /// <param name="synopsis">简介</param>
    /// <param name="description">描述</param>
    /// <param name="status">状态</param>
    /// <param name="sort">排序</param>
    /// <param name="autoSave">自动保存</param>
    /// <returns>异步任务</returns>
    public virtual async Task<Exams> UpdateAsync(
        Guid id,
        string title,
        string code,
        string iCO,
        string thumb,
        string synopsis,
        string description,
        decimal qualifiedScore,
        Status status,
        int sort,
        bool autoSave = false)
    {
        // 获取实体
        Exams? model = (await _examsRepository
            .GetListAsync(x => x.Id == id)
            .ConfigureAwait(false))
            .FirstOrDefault();
        // Only the first row of the id query is used. A missing exam raises an ABP
        // BusinessException logged at Warning level before any field is touched.
        if (model == null)
        {
            // {0}不存在。
            throw new BusinessException("{0}不存在。", "id", null, null, Microsoft.Extensions.Logging.LogLevel.Warning);
        }

        // 设置编码
        await SetCode(model, code).ConfigureAwait(false);

        // 设置属性
        model.SetSort(sort);
        // The code check here passes when the only holder of the code is this exam itself. For
        // example, exam A with code "ABC" updated with " ABC " trims to "ABC", finds A, compares
        // equal Ids and keeps "ABC".
        model.SetStatus(status);
        model.SetSynopsis(synopsis);
        model.SetThumb(thumb);
        model.SetICO(iCO);
        model.SetTitle(title);
        model.SetDescription(description);
        // No plan item is taken on update, so ChannelId, SiteId, PlanItemId, PlanAlbumId and
        // PlanId keep the values copied at creation.
        model.SetQualifiedScore(qualifiedScore);

        // 更新到数据仓库
        model = await _examsRepository.UpdateAsync(model, autoSave).ConfigureAwait(false);
        // With autoSave false, the change is left for the surrounding unit of work to save.
        return model;
    }

    /// <summary>
    /// 设置编码
    /// </summary>
    /// <param name="exams">考核</param>
    /// <param name="code">编码</param>
    /// <returns>异步任务</returns>
    public async Task SetCode([Required(ErrorMessage = "{0}不能为空。")] Exams exams, [Required(ErrorMessage = "{0}不能为空。")][MaxLength(50, ErrorMessage = "{0}长度不能超过{1}。")][MinLength(3, ErrorMessage = "{0}长度不能小于{1}。")] string code)
    {
        // 检查编码是否已经存在
        Exams? model = (await _examsRepository
            .GetListAsync(x => x.Code == code.Trim())
            .ConfigureAwait(false))
            .FirstOrDefault();

        // 编码是否为空
        if (string.IsNullOrEmpty(exams.Code))
        {
            // 检查是否已经存在
            if (model != null)
            {
                // {0}已经存在。
                throw new ArgumentException(string.Format("{0}已经存在。", "code"));
            }
        }
        else
        {
            // 检查是否已经存在
            if (model != null && model.Id != exams.Id)
            {
                // {0}已经存在。
                throw new ArgumentException(string.Format("{0}已经存在。", "code"));
            }
        }

        // 设置编码
        exams.Code = code.Trim();
    }

    /// <summary>
    /// 设置计划项编号
    /// </summary>
    /// <param name="exams">考核</param>
    /// <param name="planItemId">计划项编号</param>
    /// <returns>异步任务</returns>
    private async Task SetPlanItemId([Required(ErrorMessage = "{0}不能为空。")] Exams exams, [Required(ErrorMessage = "{0}不能为空。")] Guid planItemId)
    {
        // An empty Guid is rejected before the repository is queried, with the same message used
        // for an unknown plan item.
        if (planItemId == Guid.Empty)
        {
            // {0}不存在。
            throw new BusinessException("{0}不存在。", "planItemId", null, null, Microsoft.Extensions.Logging.LogLevel.Warning);
        }
        PlanItems? planItems = (await _planItemsRepository
         .GetListAsync(x => x.Id == planItemId)
         .ConfigureAwait(false))
         .FirstOrDefault();
        // A plan item id that matches nothing stops creation here, before SetCode runs and before
        // any insert.
        if (planItems == null)
        {
            // {0}不存在。
            throw new BusinessException("{0}不存在。", "planItemId", null, null, Microsoft.Extensions.Logging.LogLevel.Warning);
        }

        // 设置编号
        exams.ChannelId = planItems.ChannelId;
        // The exam inherits the plan item's whole ownership chain: channel, site, the plan item
        // itself, its album (stored as PlanAlbumId) and its plan. Each of these ids can then be
        // read straight off the exam.
        exams.SiteId = planItems.SiteId;
        exams.PlanItemId = planItems.Id;
        exams.PlanAlbumId = planItems.AlbumId;
        exams.PlanId = planItems.PlanId;
    }
}
