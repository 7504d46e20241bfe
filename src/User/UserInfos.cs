/*
 * Per-user extension record for the MCN module. It holds the training start date, a video account
 * name and id, an optional teacher link with the teacher's name, and the user's address and
 * synopsis. It has no Id property; GetKeys makes UserId its key, so there is one row per user. All
 * properties are publicly settable, and the only constructor takes every field.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;

namespace QuaviNia.XTime.MCN.User
{
    /// <summary>
    /// 用户扩展信息
    /// </summary>
    public class UserInfos : Entity
    {
        /// <summary>
        /// 用户编号
        /// </summary>
        public Guid UserId { get; set; }
        /// <summary>
        /// 培训开始日期
        /// </summary>
        public DateTime StudyStartDate { get; set; }
        /// <summary>
        /// 抖音昵称
        /// </summary>
        [MaxLength(200, ErrorMessage = "{0}长度不能超过{1}。")]
        public string DouYinName {  get; set; }
        /// <summary>
        /// 抖音号
        /// </summary>
        [MaxLength(200, ErrorMessage = "{0}长度不能超过{1}。")]
        public string DouYinId { get; set; }
        /// <summary>
        /// 导师编号
        /// </summary>
        public Guid? TeacherId { get; set; }
        /// <summary>
        /// 导师
        /// </summary>
        [MaxLength(200, ErrorMessage = "{0}长度不能超过{1}。")]
        public string TeacherName { get; set; }
        /// <summary>
        /// 用户地址
        /// </summary>
        [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
        public string UserAddress { get; set; }
        /// <summary>
        /// 个人简介
        /// </summary>
        [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
        public string UserSynopsis { get; set; }
        /// <summary>
        /// This one-element key array makes UserId the entity's identity.
        /// </summary>
        public override object[] GetKeys()
        {
            return new object[]
            {
               UserId
            };
        }
        public UserInfos(Guid userId, DateTime studyStartDate, string douYinName, string douYinId, Guid? teacherId, string teacherName, string userAddress, string userSynopsis)
        {
            UserId = userId;
            StudyStartDate = studyStartDate;
            DouYinName = douYinName;
            DouYinId = douYinId;
            // TeacherId may be null for a user without a teacher. TeacherName is stored separately
            // and is not derived from it here.
            TeacherId = teacherId;
            TeacherName = teacherName;
            UserAddress = userAddress;
            UserSynopsis = userSynopsis;
        }
    }
}
