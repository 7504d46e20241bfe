/*
 * Domain entity for one question in an exam. It is Guid-keyed, soft-deletable and tenant-scoped,
 * and holds text, media, a multi-select flag, a score and a sort order. Instances can only be
 * constructed inside this assembly, with the exam link set at creation. Afterwards each Set method
 * changes one field and returns the same instance for chaining. SetStatus is the only setter that
 * validates its input.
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
    public class ExamQuestions : Entity<Guid>, ISoftDelete, Volo.Abp.MultiTenancy.IMultiTenant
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
        public Guid ChannelId { get;  internal set; }
        /// <summary>
        /// 考试编号
        /// </summary>
        public Guid ExamId { get; internal set; }
        /// <summary>
        /// 标题
        /// </summary>
        [MaxLength(200, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Title { get; private set; }
        /// <summary>
        /// 图标
        /// </summary>
        [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
        public string ICO { get; private set; }
        /// <summary>
        /// 多媒体
        /// </summary>
        [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Media { get; private set; }
        /// <summary>
        /// 简介
        /// </summary>
        [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Synopsis { get; private set; }
        /// <summary>
        /// 多选
        /// </summary>
        public bool IsMulti { get; private set; }
        /// <summary>
        /// 得分
        /// </summary>
        [Column(TypeName = "decimal(18,2)")]     
        public decimal Score { get; private set; }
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
        /// Parameterless constructor used by the persistence layer when loading rows.
        /// </summary>
        protected ExamQuestions()
        {

        }
        /// <summary>
        /// Internal, so code outside this assembly cannot create a question directly. It sets
        /// ExamId but not SiteId, ChannelId or TenantId.
        /// </summary>
        internal ExamQuestions(Guid id, Guid examId, string title,  string iCO, string media, string synopsis, bool isMulti, XTime.Enum.Status status,decimal score, int sort):base(id)
        {
            ExamId = examId;
            Title = title;
            ICO = iCO;
            Media = media;
            Synopsis = synopsis;
            IsMulti = isMulti;
            Status = status;
            Score = score;
            Sort = sort;
        }
        public ExamQuestions SetTitle(
            [MaxLength(200)] string title
            )
        {
            // Stored as given; the MaxLength on the parameter does not run a check in this body.
            Title = title;
            return this;
        }
        public ExamQuestions SetICO(
            [MaxLength(500)] string ico
            )
        {
            ICO = ico;
            return this;
        }
        public ExamQuestions SetSynopsis(
            [MaxLength(500)] string synopsis
            )
        {
            Synopsis = synopsis;
            return this;
        }
        public ExamQuestions SetMedia(
            [MaxLength(500)] string media
            )
        {
            Media = media;
            return this;
        }
        public ExamQuestions SetIsMulti(
            [MaxLength(500)] bool isMulti
            )
        {
            IsMulti = isMulti;
            return this;
        }
        public ExamQuestions SetStatus(
            XTime.Enum.Status status
            )
        {
            // Rejects numbers that are not declared members of Status, throwing ArgumentException
            // before the field changes.
            if (!System.Enum.IsDefined(typeof(XTime.Enum.Status), status))
            {
                throw new ArgumentException("status is not correct!");
            }
            Status = status;
            return this;
        }
        public ExamQuestions SetScore(
            decimal score
            )
        {
            // No range check runs here, so zero or negative scores are stored as given; the
            // database column is decimal(18,2).
            Score = score;
            return this;
        }
        public ExamQuestions SetSort(
            int sort
            )
        {
            // Sort is stored as given; duplicate sort values among questions of one exam are not
            // detected here.
            Sort = sort;
            return this;
        }
    }
}
