/*
 * Holds the free-text content of a plan item as a separate tenant-scoped, soft-deletable row. Its
 * only key is the plan item id, so each plan item has at most one content row.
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
    /// 计划项信息
    /// </summary>
    public class PlanItemInfos : Entity, ISoftDelete, Volo.Abp.MultiTenancy.IMultiTenant
    {
        /// <summary>
        /// 租户编号
        /// </summary>
        public Guid? TenantId { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public Guid PlanItemId { get; private set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; private set; }
        /// <summary>
        /// 是否已删除
        /// </summary>
        public bool IsDeleted { get; set; }
        /// <summary>
        /// The base Entity has no Id, so this one-element key list makes PlanItemId the entity's
        /// identity.
        /// </summary>
        public override object[] GetKeys()
        {
            return new object[]
            {
               PlanItemId
            };
        }
        protected PlanItemInfos()
        {

        }
        public PlanItemInfos(Guid planItemId, string content)
        {
            PlanItemId = planItemId;
            Content= content;
        }
        public PlanItemInfos SetPlanItemId(
            Guid planItemId
            )
        {
            // Changes the entity's key value, not just a data field.
            PlanItemId = planItemId;
            return this;
        }
        public PlanItemInfos SetContent(
           string content
           )
        {
            Content = content;
            return this;
        }
    }
}
