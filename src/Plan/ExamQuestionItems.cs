/*
 * Domain entity for one answer option of an exam question. It is Guid-keyed, soft-deletable and
 * tenant-scoped, and holds display text, media, an answer flag and a sort order. The constructor
 * fills the question link and content fields, while the site, channel and exam ids can only be set
 * from inside the assembly. The Set methods change single fields and return the same instance so
 * calls can be chained. Equality compares Ids only.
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
    /// 考试主题
    /// </summary>
    public class ExamQuestionItems : Entity<Guid>, ISoftDelete, IEquatable<ExamQuestionItems>, Volo.Abp.MultiTenancy.IMultiTenant
    {        
        /// <summary>
        /// 租户编号
        /// </summary>
        public Guid? TenantId { get; set; }
        /// <summary>
        /// 站点编号
        /// </summary>
        public Guid SiteId { get; internal set;}
        /// <summary>
        /// 栏目编号
        /// </summary>
        public Guid ChannelId { get; internal set; }
        /// <summary>
        /// 考试编号
        /// </summary>
        public Guid ExamId { get; internal set; }
        /// <summary>
        /// 主题编号
        /// </summary>
        public Guid QuestionId { get; internal set; }
        /// <summary>
        /// 标题
        /// </summary>
        [MaxLength(200, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Title {  get;  private set; }
        /// <summary>
        /// 多选
        /// </summary>
        public bool IsMulti { get;private set; }
        /// <summary>
        /// 选项状态
        /// </summary>
        public bool IsAnswer { get; private set; }
        /// <summary>
        /// 图标
        /// </summary>
        public string ICO { get; private set; }
        /// <summary>
        /// 简介
        /// </summary>
        public string Synopsis {  get; private set; }
        /// <summary>
        /// 多媒体
        /// </summary>
        [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Media { get; private set; }
        /// <summary>
        /// 状态
        /// </summary>
        public XTime.Enum.Status Status { get; private set; }
        /// <summary>
        /// 排序
        /// </summary>
        public  int Sort { get; private set; }
        /// <summary>
        /// 是否已删除
        /// </summary>
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Parameterless constructor for the persistence layer; every property keeps its default.
        /// </summary>
        protected ExamQuestionItems()
        {

        }
        /// <summary>
        /// Sets QuestionId and the content fields. TenantId, SiteId, ChannelId and ExamId keep
        /// their default values until they are assigned elsewhere.
        /// </summary>
        public ExamQuestionItems(Guid id, Guid questionId, string title, bool isMulti, bool isAnswer,string iCO, string synopsis, string media, XTime.Enum.Status status, int sort):base(id)
        {
            QuestionId = questionId;
            Title = title;
            IsMulti = isMulti;
            IsAnswer= isAnswer;
            ICO = iCO;
            Synopsis = synopsis;
            Media = media;
            Status = status;
            Sort = sort;
        }
        public ExamQuestionItems SetTitle(
            [MaxLength(200)] string title
            )
        {
            // The MaxLength on the parameter is metadata only; the value is stored as given, and
            // no length check runs in this body.
            Title = title;
            return this;
        }
        public ExamQuestionItems SetICO(
            [MaxLength(500)] string ico
            )
        {
            ICO = ico;
            return this;
        }
        public ExamQuestionItems SetSynopsis(
            [MaxLength(500)] string synopsis
            )
        {
            Synopsis = synopsis;
            return this;
        }
        public ExamQuestionItems SetMedia(
            [MaxLength(500)] string media
            )
        {
            Media = media;
            return this;
        }
        public ExamQuestionItems SetIsMulti(
            [MaxLength(500)] bool isMulti
            )
        {
            IsMulti = isMulti;
            return this;
        }
        public ExamQuestionItems SetIsAnswer(
            [MaxLength(500)] bool isAnswer
            )
        {
            // IsAnswer and IsMulti are set independently of each other and of the other options of
            // the same question.
            IsAnswer = isAnswer;
            return this;
        }
        public ExamQuestionItems SetStatus(
            XTime.Enum.Status status
            )
        {
            // Enum.IsDefined rejects any number cast to Status that is not a declared member. Such
            // a value throws ArgumentException, and Status keeps its old value.
            if (!System.Enum.IsDefined(typeof(XTime.Enum.Status), status))
            {
                throw new ArgumentException("status is not correct!");
            }
            Status = status;
            return this;
        }
        public ExamQuestionItems SetSort(
            int sort
            )
        {
            Sort = sort;
            return this;
        }
        public bool Equals(ExamQuestionItems other)
        {
            // Two instances are equal when they are the same reference or share an Id, and null is
            // never equal. No other fields are compared, so an edited copy still equals the stored
            // one.
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Id == other.Id;
        }
    }
}
