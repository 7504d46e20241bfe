/*
 * Tracks one user's progress through one plan: an optional start time, a status, a completion
 * percentage and a creation time. It has no id of its own; GetKeys returns the three-part tuple
 * (UserId, AlbumId, PlanId). Only code in the same assembly can create one, through the internal
 * constructor. After that the chained setters adjust keys, progress, start time and status, and
 * only SetStatus validates its input.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using QuaviNia.XTime.MCN.Enum.Plan;

namespace QuaviNia.XTime.MCN.Plan
{
    public class UserPlans : Entity, IMultiTenant
    {
        public Guid? TenantId { get; set; }

        public Guid UserId { get; set; }

        public Guid AlbumId { get; private set; }

        public Guid PlanId { get; private set; }

        /// <summary>
        /// Null means no start time has been recorded; SetStartDateTime can also clear it back to
        /// null.
        /// </summary>
        public DateTime? StartDateTime { get; private set; }

        public UserPlanStatus Status { get; private set; }

        [Column(TypeName = "decimal(18,2)")]
        public decimal CompletePercent { get; private set; }

        /// <summary>
        /// Set when the record is created; a record loaded from storage keeps its stored value.
        /// </summary>
        public DateTime CreateDate { get; private set; } = DateTime.Now;

        public override object[] GetKeys()
        {
            // One row per user, album and plan; changing any of the three through its setter
            // changes the record's identity.
            return new object[] { UserId, AlbumId, PlanId };
        }

        protected UserPlans() { }

        /// <summary>
        /// CreateDate is not a parameter; it comes from the property initializer when the object is
        /// built. Status is assigned here without the IsDefined check.
        /// </summary>
        internal UserPlans(
            Guid userId,
            Guid albumId,
            Guid planId,
            DateTime? startDateTime,
            UserPlanStatus status,
            decimal completePercent)
        {

            UserId = userId;
            AlbumId = albumId;
            PlanId = planId;
            StartDateTime = startDateTime;
            Status = status;
            CompletePercent = completePercent;
        }

        public UserPlans SetUserId(Guid userId)
        {
            UserId = userId;
            return this;
        }

        public UserPlans SetAlbumId(Guid albumId)
        {
            AlbumId = albumId;
            return this;
        }

        public UserPlans SetPlanId(Guid planId)
        {
            PlanId = planId;
            return this;
        }

        /// <summary>
        /// Accepts any decimal, which the column then stores with two decimal places.
        /// </summary>
        public UserPlans SetCompletePercent(decimal completePercent)
        {
            CompletePercent = completePercent;
            return this;
        }

        public UserPlans SetStartDateTime(DateTime? startDateTime)
        {
            StartDateTime = startDateTime;
            return this;
        }

        /// <summary>
        /// An undefined status throws ArgumentException before assignment, so Status keeps its
        /// previous value.
        /// </summary>
        public UserPlans SetStatus(UserPlanStatus status)
        {
            if (!System.Enum.IsDefined(typeof(UserPlanStatus), status))
            {
                throw new ArgumentException("status is not correct!");
            }
            Status = status;
            return this;
        }
    }
}
