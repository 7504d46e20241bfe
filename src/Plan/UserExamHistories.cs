/*
 * Records one user's attempt at an exam within a plan item, with its answer status, score, passing
 * score and answered questions as a string. Only code in the same assembly can create a record,
 * through the internal constructor. After creation only Status (internal) and IsDeleted can
 * change; Score, QualifiedScore and Questions have private setters with no methods that set them.
 * CreateDate defaults to the local time when the object is constructed. IsDeleted supports soft
 * deletion through ISoftDelete.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace QuaviNia.XTime.MCN.Plan
{
    /// <summary>
    /// 用户考试记录
    /// </summary>
    public class UserExamHistories : Entity<Guid>, IMultiTenant, Volo.Abp.ISoftDelete
    {
        /// <summary>
        /// Tenant of the record; the constructor does not set it.
        /// </summary>
        public Guid? TenantId { get; set; }
        public Guid SiteId { get; internal set; }
        public Guid ChannelId { get; internal set; }
        /// <summary>
        /// 关联企业学习专辑
        /// </summary>
        public Guid PlanAlbumId { get; internal set; }
        /// <summary>
        /// 关联企业学习
        /// </summary>
        public Guid PlanId { get; internal set; }
        /// <summary>
        /// 关联计划
        /// </summary>
        public Guid PlanItemId { get; internal set; }
        /// <summary>
        /// 关联用户
        /// </summary>
        public Guid UserId { get; internal set; }
        /// <summary>
        /// 关联试卷
        /// </summary>
        public Guid ExamId { get; internal set; }
        /// <summary>
        /// 作答状态
        /// </summary>
        public XTime.MCN.Enum.Plan.ExamAnswerStatus Status { get; internal set; }
        /// <summary>
        /// 作答得分
        /// </summary>
        public decimal Score { get; private set; }
        /// <summary>
        /// 合格成绩
        /// </summary>
        public decimal QualifiedScore { get; private set; }
        /// <summary>
        /// 答卷问题
        /// </summary>
        public string? Questions { get; private set; }
        /// <summary>
        /// Marks the record soft-deleted; ABP's soft-delete filter hides such rows from normal
        /// queries.
        /// </summary>
        public bool IsDeleted { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateDate { get; set; } = DateTime.Now;

        /// <summary>
        /// Parameterless constructor used when the record is loaded from storage; the CreateDate
        /// initializer runs here too, but the loaded value then replaces it.
        /// </summary>
        protected UserExamHistories() { }

        /// <summary>
        /// 仅允许同一程序集访问的构造
        /// </summary>
        internal UserExamHistories(
            Guid id,
            Guid siteId,
            Guid channelId,
            Guid planAlbumId,
            Guid planId,
            Guid planItemId,
            Guid userId,
            Guid examId,
            XTime.MCN.Enum.Plan.ExamAnswerStatus status,
            decimal score,
            decimal qualifiedScore,
            string questions
        ) : base(id)
        {
            // All values are assigned as given. Nothing checks that the ids are non-empty or that
            // Score and QualifiedScore lie in any range, so a score of 80 against a passing score
            // of 60 is stored without judging a pass.
            SiteId = siteId;
            ChannelId = channelId;
            PlanAlbumId = planAlbumId;
            PlanId = planId;
            PlanItemId = planItemId;
            UserId = userId;
            ExamId = examId;
            Status = status;
            Score = score;
            QualifiedScore = qualifiedScore;
            Questions = questions;
        }

    }
}
