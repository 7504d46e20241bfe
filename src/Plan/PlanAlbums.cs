/*
 * Aggregate root for a plan album. It is tenant-scoped and carries a channel link, title, code,
 * thumbnail, synopsis, status and sort order. Its creation, modification and deletion audit fields
 * come from FullAuditedAggregateRoot, whose IsDeleted also satisfies ISoftDelete. The constructor
 * sets everything except SiteId and TenantId, and each Set method then changes one field and
 * returns the same instance.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using QuaviNia.XTime.Enum;

namespace QuaviNia.XTime.MCN.Plan
{
    /// <summary>
    /// 计划专辑
    /// </summary>
    public class PlanAlbums : FullAuditedAggregateRoot<Guid>, Volo.Abp.MultiTenancy.IMultiTenant, Volo.Abp.ISoftDelete
    {
        /// <summary>
        /// 租户编号
        /// </summary>
        public Guid? TenantId { get; set; }
        /// <summary>
        /// 站点编号
        /// </summary>
        public Guid SiteId { get; internal set; }
        /// <summary>
        /// 栏目编号
        /// </summary>
        public Guid ChannelId { get; internal set; }
        /// <summary>
        /// 标题
        /// </summary>
        [MaxLength(200, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Title { get; private set; }
        /// <summary>
        /// 编码
        /// </summary>
        [MaxLength(50, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Code { get; internal set; } = string.Empty;
        /// <summary>
        /// 缩略图
        /// </summary>
        [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Thumb { get; private set; } = string.Empty;
        /// <summary>
        /// 简介
        /// </summary>
        [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Synopsis { get; private set; }
        /// <summary>
        /// 状态
        /// </summary>
        public XTime.Enum.Status Status { get; private set; } = XTime.Enum.Status.Active;
        /// <summary>
        /// 排序
        /// </summary>
        public int Sort { get; private set; } = 0;

        /// <summary>
        /// Used when loading from storage. The property initializers still run, so an instance made
        /// this way starts with an empty Code and Thumb, Status Active and Sort 0.
        /// </summary>
        protected PlanAlbums()
        {

        }
        /// <summary>
        /// Overwrites the initializer defaults with the given values, so passing null for code or
        /// thumb replaces the empty-string default with null.
        /// </summary>
        public PlanAlbums(Guid id,Guid channelId, string title, string code, string thumb, string synopsis, XTime.Enum.Status status, int sort) : base(id)
        {
            ChannelId = channelId;
            Title = title;
            // Code has no Set method; after construction only code in this assembly can change it,
            // through the internal setter.
            Code = code;
            Thumb = thumb;           
            Synopsis = synopsis;            
            Status = status;
            Sort = sort;
        }
        public PlanAlbums SetTitle(
            [MaxLength(200)] string title
            )
        {
            Title = title;
            return this;
        }
        public PlanAlbums SetThumb(
            [MaxLength(500)] string thumb
            )
        {
            Thumb = thumb;
            return this;
        }
        public PlanAlbums SetSynopsis(
            [MaxLength(500)] string synopsis
            )
        {
            Synopsis = synopsis;
            return this;
        }
        public PlanAlbums SetStatus(
            XTime.Enum.Status status
            )
        {
            // A status outside the declared members of Status throws ArgumentException and leaves
            // Status unchanged.
            if (!System.Enum.IsDefined(typeof(XTime.Enum.Status), status))
            {
                throw new ArgumentException("status is not correct!");
            }
            Status = status;
            return this;
        }
        public PlanAlbums SetSort(
            int sort
            )
        {
            Sort = sort;
            return this;
        }
    }
}
