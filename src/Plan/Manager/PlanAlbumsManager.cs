/*
 * Creates and updates plan albums, each bound to a channel. CreateAsync gives a blank album a new
 * Guid and resolves the channel to copy its id and site id. It then enforces a unique trimmed code
 * among albums, sets title, thumbnail, synopsis, status and sort, and inserts the album.
 * UpdateAsync loads the album by id, rechecks the code and rewrites the same fields, keeping the
 * channel and site set at creation. Any failed lookup or duplicate code throws before the
 * repository write.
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
/// 计划定制管理
/// </summary>
public class PlanAlbumsManager : DomainService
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
    /// 初始化
    /// </summary>
    /// <param name="planAlbumsRepository">计划定制数据仓库</param>
    /// <param name="channelsRepository">频道数据仓库</param>
    public PlanAlbumsManager(
        IPlanAlbumsRepository planAlbumsRepository,
        IChannelsRepository channelsRepository)
    {
        // _planAlbumsRepository backs the id lookup, the code uniqueness query and both writes, so
        // codes are compared only among albums.
        _planAlbumsRepository = planAlbumsRepository;
        // _channelsRepository is read only when an album is created, to resolve its channel.
        _channelsRepository = channelsRepository;
    }

    /// <summary>
    /// 创建
    /// </summary>
    /// <param name="channelId">频道编号</param>
    /// <param name="title">标题</param>
    /// <param name="code">编码</param>
    /// <param name="thumb">缩略图</param>
    /// <param name="synopsis">简介</param>
    /// <param name="status">状态</param>
    /// <param name="sort">排序</param>
    /// <param name="autoSave">自动保存</param>
    /// <returns>异步任务</returns>
    public async Task<PlanAlbums> CreateAsync(
        Guid channelId,
        string title,
        string code,
        string thumb,
        string synopsis,
        Status status,
        int sort,
        bool autoSave = false)
    {
        // 创建实体
        var model = new PlanAlbums(
            GuidGenerator.Create(),
            Guid.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            Status.None,
            default);

        // 设置频道编号
        await SetChannelId(model, channelId).ConfigureAwait(false);

        // 设置编码
        await SetCode(model, code).ConfigureAwait(false);

        // 设置属性
        model.SetSort(sort);
        // SetCode has run first and stored the trimmed code. While the album's Code is null or
        // empty, any album already using that code makes it throw ArgumentException. Only the
        // first matching album is examined.
        model.SetStatus(status);
        model.SetSynopsis(synopsis);
        model.SetThumb(thumb);
        model.SetTitle(title);

        // 添加到数据仓库
        model = await _planAlbumsRepository.InsertAsync(model, autoSave).ConfigureAwait(false);
        // The returned album is the repository's instance, with the generated Guid and the channel
        // and site ids already set.
        return model;
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="id">编号</param>
    /// <param name="title">标题</param>
    /// <param name="code">编码</param>
    /// <param name="thumb">缩略图</param>
    /// <param name="synopsis">简介</param>
    /// <param name="status">状态</param>
    /// <param name="sort">排序</param>
    /// <param name="autoSave">自动保存</param>
    /// <returns>异步任务</returns>
    public virtual async Task<PlanAlbums> UpdateAsync(
        Guid id,
        string title,
        string code,
        string thumb,
        string synopsis,
        Status status,
        int sort,
        bool autoSave = false)
    {
        // 获取实体
        PlanAlbums? model = (await _planAlbumsRepository
            .GetListAsync(x => x.Id == id)
            .ConfigureAwait(false))
            .FirstOrDefault();
        // A missing album raises an ABP BusinessException at Warning level. Only the first row of
        // the id query is used.
        if (model == null)
        {
            // {0}不存在。
            throw new BusinessException("{0}不存在。", "id", null, null, Microsoft.Extensions.Logging.LogLevel.Warning);
        }

        // 设置编码
        await SetCode(model, code).ConfigureAwait(false);

        // 设置属性
        model.SetSort(sort);
        // The code check accepts a code held only by this album. For example, album X coded "news"
        // and updated with "news " trims to "news", finds X itself and passes. A code held by
        // another album throws.
        model.SetStatus(status);
        model.SetSynopsis(synopsis);
        model.SetThumb(thumb);
        model.SetTitle(title);

        // 更新到数据仓库
        model = await _planAlbumsRepository.UpdateAsync(model, autoSave).ConfigureAwait(false);
        // Update takes no channel, so ChannelId and SiteId stay as they were set at creation.
        return model;
    }

    /// <summary>
    /// 设置编码
    /// </summary>
    /// <param name="planAlbum">计划定制</param>
    /// <param name="code">编码</param>
    /// <returns>异步任务</returns>
    public async Task SetCode([Required(ErrorMessage = "{0}不能为空。")] PlanAlbums planAlbum, [Required(ErrorMessage = "{0}不能为空。")][MaxLength(50, ErrorMessage = "{0}长度不能超过{1}。")][MinLength(3, ErrorMessage = "{0}长度不能小于{1}。")] string code)
    {
        // 检查编码是否已经存在
        PlanAlbums? model = (await _planAlbumsRepository
            .GetListAsync(x => x.Code == code.Trim())
            .ConfigureAwait(false))
            .FirstOrDefault();

        // 编码是否为空
        if (string.IsNullOrEmpty(planAlbum.Code))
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
            if (model != null && model.Id != planAlbum.Id)
            {
                // {0}已经存在。
                throw new ArgumentException(string.Format("{0}已经存在。", "code"));
            }
        }

        // 设置编码
        planAlbum.Code = code.Trim();
    }

    /// <summary>
    /// 设置频道编号
    /// </summary>
    /// <param name="planAlbum">计划定制</param>
    /// <param name="channelId">频道编号</param>
    /// <returns>异步任务</returns>
    private async Task SetChannelId([Required(ErrorMessage = "{0}不能为空。")] PlanAlbums planAlbum, [Required(ErrorMessage = "{0}不能为空。")] Guid channelId)
    {
        // An empty Guid is rejected without a query and reports the same message as an unknown
        // channel.
        if (channelId == Guid.Empty)
        {
            // {0}不存在。
            throw new BusinessException("{0}不存在。", "channelId", null, null, Microsoft.Extensions.Logging.LogLevel.Warning);
        }
        Channels? channel = (await _channelsRepository
         .GetListAsync(x => x.Id == channelId)
         .ConfigureAwait(false))
         .FirstOrDefault();
        // A channel id that matches no channel stops creation before the code check and the
        // insert.
        if (channel == null)
        {
            // {0}不存在。
            throw new BusinessException("{0}不存在。", "channelId", null, null, Microsoft.Extensions.Logging.LogLevel.Warning);
        }

        // 设置编号
        planAlbum.ChannelId = channel.Id;
        // SiteId comes from the channel rather than from the caller, so the album always carries
        // its channel's site.
        planAlbum.SiteId = channel.SiteId;
    }
}
