/*
 * Creates plans. CreateAsync starts from a placeholder Plans with a fresh Id. It then resolves the
 * album, checks the code and copies in the other fields before inserting. SetAlbumId runs first,
 * so a bad album id throws before the code is looked up. SetCode compares and stores the trimmed
 * code, so " ab1 " becomes "ab1". A match with the same code is rejected when the plan has no code
 * yet. Once it has one, a match is allowed only if it is the same plan: plan P renamed to "ab1"
 * throws if a stored plan Q already has "ab1".
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Domain.Services;
using QuaviNia.XTime.Enum;

namespace QuaviNia.XTime.MCN.Plan.Manager;

/// <summary>
/// 计划管理
/// </summary>
public class PlansManager : DomainService
{
    /// <summary>
    /// 计划定制数据仓库
    /// </summary>
    private readonly IPlanAlbumsRepository _planAlbumsRepository;

    /// <summary>
    /// 计划数据仓库
    /// </summary>
    private readonly IPlansRepository _plansRepository;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="planAlbumsRepository">计划定制数据仓库</param>
    /// <param name="plansRepository">计划数据仓库</param>
    public PlansManager(
        IPlanAlbumsRepository planAlbumsRepository,
        IPlansRepository plansRepository)
    {
        // Album lookups use this repository only, inside SetAlbumId; the plans repository serves
        // the code check in SetCode and the final insert.
        _planAlbumsRepository = planAlbumsRepository;
        _plansRepository = plansRepository;
    }

    /// <summary>
    /// 创建
    /// </summary>
    /// <param name="albumId">计划定制编号</param>
    /// <param name="title">标题</param>
    /// <param name="code">编码</param>
    /// <param name="thumb">缩略图</param>
    /// <param name="synopsis">简介</param>
    /// <param name="year">年</param>
    /// <param name="month">月</param>
    /// <param name="day">日</param>
    /// <param name="hour">时</param>
    /// <param name="minute">分</param>
    /// <param name="status">状态</param>
    /// <param name="sort">排序</param>
    /// <param name="autoSave">自动保存</param>
    /// <returns>异步任务</returns>
    public async Task<Plans> CreateAsync(
        Guid albumId,
        string title,
        string code,
        string thumb,
        string synopsis,
        int year,
        int month,
        int day,
        int hour,
        int minute,
        Status status,
        int sort,
        bool autoSave = false)
    {
        // 创建实体
        var model = new Plans(
            GuidGenerator.Create(),
            Guid.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            default,
            default,
            default,
            default,
            default,
            Status.None,
            default);

        // 设置计划定制编号
        await SetAlbumId(model, albumId).ConfigureAwait(false);

        // 设置编码
        await SetCode(model, code).ConfigureAwait(false);

        // 设置属性
        model.SetSort(sort);
        // These setters overwrite the empty strings, default numbers and Status.None given to the
        // constructor, so the caller's status replaces the None placeholder before the insert.
        model.SetStatus(status);
        model.SetSynopsis(synopsis);
        model.SetThumb(thumb);
        model.SetTitle(title);
        model.SetYear(year);
        model.SetMonth(month);
        model.SetDay(day);
        model.SetHour(hour);
        model.SetMinute(minute);

        // 添加到数据仓库
        return await _plansRepository.InsertAsync(model, autoSave).ConfigureAwait(false);
    }

    /// <summary>
    /// 设置编码
    /// </summary>
    /// <param name="plan">计划</param>
    /// <param name="code">编码</param>
    /// <returns>异步任务</returns>
    public async Task SetCode([Required(ErrorMessage = "{0}不能为空。")] Plans plan, [Required(ErrorMessage = "{0}不能为空。")][MaxLength(50, ErrorMessage = "{0}长度不能超过{1}。")][MinLength(3, ErrorMessage = "{0}长度不能小于{1}。")] string code)
    {
        // 检查编码是否已经存在
        Plans? model = (await _plansRepository
            .GetListAsync(x => x.Code == code.Trim())
            .ConfigureAwait(false))
            .FirstOrDefault();

        // 编码是否为空
        if (string.IsNullOrEmpty(plan.Code))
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
            if (model != null && model.Id != plan.Id)
            {
                // {0}已经存在。
                throw new ArgumentException(string.Format("{0}已经存在。", "code"));
            }
        }

        // 设置编码
        plan.Code = code.Trim();
    }

    /// <summary>
    /// 设置计划定制编号
    /// </summary>
    /// <param name="plan">计划</param>
    /// <param name="albumId">计划定制编号</param>
    /// <returns>异步任务</returns>
    private async Task SetAlbumId([Required(ErrorMessage = "{0}不能为空。")] Plans plan, [Required(ErrorMessage = "{0}不能为空。")] Guid albumId)
    {
        // An empty id is rejected before any query, with the same warning-level error as an id
        // that matches no album.
        if (albumId == Guid.Empty)
        {
            // {0}不存在。
            throw new BusinessException("{0}不存在。", "albumId", null, null, Microsoft.Extensions.Logging.LogLevel.Warning);
        }
        // Each stored album has its own key, since the in-memory insert refuses a duplicate key,
        // so FirstOrDefault takes the only match or null.
        PlanAlbums? album = (await _planAlbumsRepository
         .GetListAsync(x => x.Id == albumId)
         .ConfigureAwait(false))
         .FirstOrDefault();
        // A missing album stops creation here, so nothing has been inserted and the placeholder
        // model is simply discarded.
        if (album == null)
        {
            // {0}不存在。
            throw new BusinessException("{0}不存在。", "albumId", null, null, Microsoft.Extensions.Logging.LogLevel.Warning);
        }

        // The plan takes its site and channel from the album, never from caller input.
        plan.AlbumId = album.Id;
        plan.SiteId = album.SiteId;
        plan.ChannelId = album.ChannelId;
    }
}
