/*
 * Domain entity for an exam attached to a plan item. It is Guid-keyed, soft-deletable and
 * tenant-scoped, with a title, code, icon, thumbnail, texts, a passing score, a status and a sort
 * order. The constructor fixes the plan item link and the content fields. PlanAlbumId and PlanId
 * have public setters, SiteId and ChannelId have internal ones, and Code has no Set method. Each
 * Set method updates one field and returns the same instance, so calls can be chained.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using QuaviNia.XTime.Enum;


namespace QuaviNia.XTime.MCN.Plan
{
    /// <summary>
    /// 考试
    /// </summary>
    public class Exams : Entity<Guid>, ISoftDelete, Volo.Abp.MultiTenancy.IMultiTenant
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
        /// 计划专辑编号
        /// </summary>
        public Guid PlanAlbumId { get; set; }
        /// <summary>
        /// 计划编号
        /// </summary>
        public Guid PlanId { get; set; }
        /// <summary>
        /// 计划项编号
        /// </summary>
        public Guid PlanItemId { get; internal set; }
        /// <summary>
        /// 标题
        /// </summary>
        [MaxLength(200, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Title { get; private set; }
        /// <summary>
        /// 编码
        /// </summary>
        [MaxLength(50, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Code { get; internal set; }
        /// <summary>
        /// 图标
        /// </summary>
        [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
        public string ICO { get; private set; }
        /// <summary>
        /// 缩略图
        /// </summary>
        [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Thumb { get; private set; }
        /// <summary>
        /// 简介
        /// </summary>
        [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Synopsis { get; private set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; private set; }
        /// <summary>
        /// 合格考试分数
        /// </summary>
        [Column(TypeName = "decimal(18,2)")]
        public decimal QualifiedScore { get; private set; }
        /// <summary>
        /// 状态
        /// </summary>
        public XTime.Enum.Status Status { get; private set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int Sort { get; private set; }
        /// <summary>
        /// 是否已删除
        /// </summary>
        public bool IsDeleted { get; set; }
        /// <summary>
        /// For the persistence layer; all properties keep their defaults.
        /// </summary>
        protected Exams()
        {

        }
        /// <summary>
        /// Sets PlanItemId and the content fields but not PlanAlbumId, PlanId, SiteId or ChannelId,
        /// which stay Guid.Empty until assigned.
        /// </summary>
        public Exams(Guid id, Guid planItemId, string title,string code, string iCO, string thumb, string synopsis, string description, decimal qualifiedScore, XTime.Enum.Status status, int sort) :base(id)
        {
            PlanItemId = planItemId;
            Title = title;
            Code= code;
            ICO = iCO;
            Thumb = thumb;
            Synopsis = synopsis;
            Description = description;
            QualifiedScore = qualifiedScore;
            Status = status;
            Sort = sort;
        }
        public Exams SetTitle(
            [MaxLength(200)] string title
            )
        {
            // Assigned as given; the maximum length is only declared on the parameter.
            Title = title;
            return this;
        }
        public Exams SetICO(
            [MaxLength(500)] string ico
            )
        {
            ICO = ico;
            return this;
        }
        public Exams SetThumb(
            [MaxLength(500)] string thumb
            )
        {
            Thumb = thumb;
            return this;
        }
        public Exams SetSynopsis(
            [MaxLength(500)] string synopsis
            )
        {
            Synopsis = synopsis;
            return this;
        }
        public Exams SetDescription(
            [MaxLength(500)] string description
            )
        {
            // The Description property itself carries no length limit, and the 500 on this
            // parameter is not checked by the assignment.
            Description = description;
            return this;
        }
        public Exams SetQualifiedScore(
            [Range(0, 10000,ErrorMessage ="{0}范围需要在{1}和{2}之间。")] decimal qualifiedScore
            )
        {
            // The Range attribute states 0 to 10000, but this body assigns the value without
            // checking it.
            QualifiedScore = qualifiedScore;
            return this;
        }
        public Exams SetStatus(
            XTime.Enum.Status status
            )
        {
            // Enum.IsDefined throws for any number not declared in Status, leaving the current
            // status unchanged.
            if (!System.Enum.IsDefined(typeof(XTime.Enum.Status), status))
            {
                throw new ArgumentException("status is not correct!");
            }
            Status = status;
            return this;
        }
        public Exams SetSort(
            int sort
            )
        {
            // Sort is stored as given, with no check against other exams of the same plan item.
            Sort = sort;
            return this;
        }
    }
}
