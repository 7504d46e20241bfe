/*
 * Tracks one user's progress on a single plan item: a status, a completion percentage and a view
 * duration. It has no id of its own; GetKeys returns the four-part tuple (UserId, AlbumId, PlanId,
 * ItemId). UserId has a public setter, while the other key parts change only through the chained
 * setters. Only SetStatus validates its input.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using QuaviNia.XTime.MCN.Enum.Plan;

namespace QuaviNia.XTime.MCN.Plan
{
    public class UserPlanItems : Entity, IMultiTenant
    {
        public Guid? TenantId { get; set; }
        /// <summary>
        /// The setter is public, unlike the other key parts, so UserId can be reassigned directly
        /// as well as through SetUserId.
        /// </summary>
        public Guid UserId { get; set; }

        public Guid AlbumId { get; private set; }

        public Guid PlanId { get; private set; }

        public Guid ItemId { get; private set; }

        public UserPlanStatus Status { get; private set; }

        /// <summary>
        /// Both decimals are stored with two decimal places.
        /// </summary>
        [Column(TypeName = "decimal(18,2)")]
        public decimal CompletePercent { get; private set; }

        [Column(TypeName = "decimal(18,2)")]
        public decimal ViewDuration { get; private set; }

        /// <summary>
        /// A user has one row per item within a given plan and album. If the same item appears
        /// under another plan, it gets a separate row.
        /// </summary>
        public override object[] GetKeys()
        {
            return new object[] { UserId, AlbumId, PlanId, ItemId };
        }

        protected UserPlanItems() { }

        /// <summary>
        /// The constructor does not run the enum check that SetStatus applies, and it takes the
        /// percentage and duration as given.
        /// </summary>
        public UserPlanItems(
            Guid userId,
            Guid albumId,
            Guid planId,
            Guid itemId,
            UserPlanStatus status,
            decimal completePercent,
            decimal viewDuration)
        {
            UserId = userId;
            AlbumId = albumId;
            PlanId = planId;
            ItemId = itemId;
            Status = status;
            CompletePercent = completePercent;
            ViewDuration = viewDuration;
        }

        public UserPlanItems SetUserId(Guid userId)
        {
            UserId = userId;
            return this;
        }

        public UserPlanItems SetAlbumId(Guid albumId)
        {
            AlbumId = albumId;
            return this;
        }

        public UserPlanItems SetPlanId(Guid planId)
        {
            PlanId = planId;
            return this;
        }

        public UserPlanItems SetItemId(Guid itemId)
        {
            ItemId = itemId;
            return this;
        }

        /// <summary>
        /// No range check; the caller keeps the percentage within whatever scale it uses.
        /// </summary>
        public UserPlanItems SetCompletePercent(decimal completePercent)
        {
            CompletePercent = completePercent;
            return this;
        }

        /// <summary>
        /// Overwrites the stored duration rather than adding to it, so callers must pass the
        /// running total.
        /// </summary>
        public UserPlanItems SetViewDuration(decimal viewDuration)
        {
            ViewDuration = viewDuration;
            return this;
        }


        /// <summary>
        /// Throws ArgumentException on an unnamed status and leaves the current one in place.
        /// </summary>
        public UserPlanItems SetStatus(UserPlanStatus status)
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
