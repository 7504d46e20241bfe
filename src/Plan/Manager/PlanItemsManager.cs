/*
 * Creates and updates plan items together with a companion PlanItemInfos record that stores their
 * content. CreateAsync resolves the parent plan to copy its channel, site, plan and album ids onto
 * the item. It then enforces a unique trimmed code among plan items, sets the fields including
 * type, inserts the item, and inserts an info record pointing at the new item's Id. UpdateAsync
 * loads the item, rechecks the code and rewrites every field except type and the plan links. It
 * then updates the item's info record, or creates one if none exists. The info write always
 * follows the item write, because it takes the item's Id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Domain.Services;
using QuaviNia.XTime.Enum;
using QuaviNia.XTime.MCN.Enum.Plan;
using QuaviNia.XTime.Site.Site;

namespace QuaviNia.XTime.MCN.Plan.Manager;

/// <summary>
/// 计划项目管理
/// </summary>
public class PlanItemsManager : DomainService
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
    /// 计划项数据仓库
    /// </summary>
    private readonly IPlanItemsRepository _planItemsRepository;

    /// <summary>
    /// 计划项详情数据仓库
    /// </summary>
    private readonly IPlanItemInfosRepository _planItemInfosRepository;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="planAlbumsRepository">计划定制数据仓库</param>
    /// <param name="channelsRepository">频道数据仓库</param>
    /// <param name="plansRepository">计划数据仓库</param>
    /// <param name="planItemsRepository">计划项数据仓库</param>
    /// <param name="planItemInfosRepository">计划项详情数据仓库</param>
    public PlanItemsManager(
        IPlanAlbumsRepository planAlbumsRepository,
        IChannelsRepository channelsRepository,
        IPlansRepository plansRepository,
        IPlanItemsRepository planItemsRepository,
        IPlanItemInfosRepository planItemInfosRepository)
    {
        // _planItemsRepository backs the id lookup, the code check and the item writes.
        // _plansRepository is read during creation. _planItemInfosRepository holds the content
        // records keyed by PlanItemId.
        _planAlbumsRepository = planAlbumsRepository;
        _channelsRepository = channelsRepository;
        _plansRepository = plansRepository;
        _planItemsRepository = planItemsRepository;
        _planItemInfosRepository = planItemInfosRepository;
    }

    /// <summary>
    /// 创建
    /// </summary>
    /// <param name="planId">计划编号</param>
    /// <param name="title">标题</param>
    /// <param name="code">编码</param>
    /// <param name="media">媒体</param>
    /// <param name="synopsis">简介</param>
    /// <param name="type">计划项类型</param>
    /// <param name="status">状态</param>
    /// <param name="sort">排序</param>
    /// <param name="autoSave">自动保存</param>
    /// <returns>异步任务</returns>
    public async Task<PlanItems> CreateAsync(
        Guid planId,
        string title,
        string code,
        string media,
        string synopsis,
        PlanItemType type,
        Status status,
        int sort,
        string content,
        bool autoSave = false)
    {
        // 创建实体
        var model = new PlanItems(
            GuidGenerator.Create(),
            Guid.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            PlanItemType.None,
            Status.None,
            default);

        // 设置计划编号
        await SetPlanId(model, planId).ConfigureAwait(false);

        // 设置编码
        await SetCode(model, code).ConfigureAwait(false);

        // 设置属性
        model.SetSort(sort);
        // SetCode has run first and stored the trimmed code. While the item's Code is null or
        // empty, any plan item already using that code makes it throw ArgumentException.
        model.SetStatus(status);
        model.SetSynopsis(synopsis);
        model.SetTitle(title);
        model.SetMedia(media);
        // Type is set only here; UpdateAsync takes no type, so an item's type stays as created.
        model.SetType(type);

        // 添加到数据仓库
        model = await _planItemsRepository.InsertAsync(model, autoSave).ConfigureAwait(false);

        // 创建实体
        var info = new PlanItemInfos(
           Guid.Empty,
           string.Empty);

        // 设置计划项编号
        info.SetPlanItemId(model.Id);

        // 设置属性
        info.SetContent(content);

        // 添加到数据仓库
        await _planItemInfosRepository.InsertAsync(info).ConfigureAwait(false);

        // The info record is built and inserted only after the item insert, because SetPlanItemId
        // needs model.Id. The caller gets the item back, not the info.
        return model;
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="id">编号</param>
    /// <param name="title">标题</param>
    /// <param name="code">编码</param>
    /// <param name="media">媒体</param>
    /// <param name="synopsis">简介</param>
    /// <param name="status">状态</param>
    /// <param name="sort">排序</param>
    /// <param name="autoSave">自动保存</param>
    /// <returns>异步任务</returns>
    public virtual async Task<PlanItems> UpdateAsync(
        Guid id,
        string title,
        string code,
        string media,
        string synopsis,
        Status status,
        int sort,
        string content,
        bool autoSave = false)
    {
        // 获取实体
        PlanItems? model = (await _planItemsRepository
            .GetListAsync(x => x.Id == id)
            .ConfigureAwait(false))
            .FirstOrDefault();
        // A missing item raises an ABP BusinessException at Warning level before the code check or
        // any write.
        if (model == null)
        {
            // {0}不存在。
            throw new BusinessException("{0}不存在。", "id", null, null, Microsoft.Extensions.Logging.LogLevel.Warning);
        }

        // 设置编码
        await SetCode(model, code).ConfigureAwait(false);

        // 设置属性
        model.SetSort(sort);
        // The code check passes when the only holder of the code is this item itself. For example,
        // item P coded "intro" and resubmitted as " intro" trims to "intro", finds P and passes.
        model.SetStatus(status);
        model.SetSynopsis(synopsis);
        model.SetTitle(title);
        model.SetMedia(media);

        // 更新到数据仓库
        model = await _planItemsRepository.UpdateAsync(model, autoSave).ConfigureAwait(false);

        // 获取详情
        var info = (await _planItemInfosRepository
          .GetListAsync(x => x.PlanItemId == id)
          .ConfigureAwait(false))
          .FirstOrDefault();
        // If no info record points at this item, one is created with the new content. Otherwise
        // the first matching record gets the content and is saved. Either way the item leaves
        // UpdateAsync with content stored, and both writes honour autoSave.
        if (info == null)
        {
            // 创建实体
            info = new PlanItemInfos(
              Guid.Empty,
              string.Empty);

            // 设置计划项编号
            info.SetPlanItemId(model.Id);

            // 设置属性
            info.SetContent(content);

            // 添加到数据仓库
            await _planItemInfosRepository.InsertAsync(info, autoSave).ConfigureAwait(false);
        }
        else
        {
            // 设置计划项编号
            info.SetPlanItemId(model.Id);

            // 设置属性
            info.SetContent(content);

            // 更新到数据仓库
            await _planItemInfosRepository.UpdateAsync(info, autoSave).ConfigureAwait(false);
        }
        // Only the updated item is returned; the info record is written as a side effect.
        return model;
    }

    /// <summary>
    /// 设置编码
    /// </summary>
    /// <param name="planItem">计划项</param>
    /// <param name="code">编码</param>
    /// <returns>异步任务</returns>
    public async Task SetCode([Required(ErrorMessage = "{0}不能为空。")] PlanItems planItem, [Required(ErrorMessage = "{0}不能为空。")][MaxLength(50, ErrorMessage = "{0}长度不能超过{1}。")][MinLength(3, ErrorMessage = "{0}长度不能小于{1}。")] string code)
    {
        // 检查编码是否已经存在
        PlanItems? model = (await _planItemsRepository
            .GetListAsync(x => x.Code == code.Trim())
            .ConfigureAwait(false))
            .FirstOrDefault();

        // 编码是否为空
        if (string.IsNullOrEmpty(planItem.Code))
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
            if (model != null && model.Id != planItem.Id)
            {
                // {0}已经存在。
                throw new ArgumentException(string.Format("{0}已经存在。", "code"));
            }
        }

        // 设置编码
        planItem.Code = code.Trim();
    }

    /// <summary>
    /// 设置计划编号
    /// </summary>
    /// <param name="planItems">计划项</param>
    /// <param name="planId">计划编号</param>
    /// <returns>异步任务</returns>
    private async Task SetPlanId([Required(ErrorMessage = "{0}不能为空。")] PlanItems planItems, [Required(ErrorMessage = "{0}不能为空。")] Guid planId)
    {
        // An empty Guid is rejected without a query and reports the same message as an unknown
        // plan.
        if (planId == Guid.Empty)
        {
            // {0}不存在。
            throw new BusinessException("{0}不存在。", "planId", null, null, Microsoft.Extensions.Logging.LogLevel.Warning);
        }
        Plans? plans = (await _plansRepository
         .GetListAsync(x => x.Id == planId)
         .ConfigureAwait(false))
         .FirstOrDefault();
        // A plan id that matches nothing stops creation before SetCode, the item insert and the
        // info insert.
        if (plans == null)
        {
            // {0}不存在。
            throw new BusinessException("{0}不存在。", "planId", null, null, Microsoft.Extensions.Logging.LogLevel.Warning);
        }

        // 设置编号
        planItems.ChannelId = plans.ChannelId;
        // The item copies the plan's ownership chain: ChannelId, SiteId, the plan's own id as
        // PlanId and its AlbumId. This places the item under the same channel, site and album as
        // its plan.
        planItems.SiteId = plans.SiteId;
        planItems.PlanId = plans.Id;
        planItems.AlbumId = plans.AlbumId;
    }
}
