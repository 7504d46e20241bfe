/*
 * Tracks one user's progress through one album: a status and a completion percentage. The entity
 * has no id of its own; GetKeys returns the pair (UserId, AlbumId). The chained setters can change
 * either key part, as well as the percentage and the status.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using QuaviNia.XTime.MCN.Enum.Plan;

namespace QuaviNia.XTime.MCN.Plan
{
    public class UserPlanAlbums : Entity, IMultiTenant
    {
        public Guid? TenantId { get; set; }
        public Guid UserId { get; private set; }

        public Guid AlbumId { get; private set; }

        public UserPlanStatus Status { get; private set; }

        /// <summary>
        /// The column keeps two decimal places, so a value such as 33.333 is not stored at full
        /// precision.
        /// </summary>
        [Column(TypeName = "decimal(18,2)")]
        public decimal CompletePercent { get; private set; }

        /// <summary>
        /// Identity is the (UserId, AlbumId) pair, so one user has at most one progress row per
        /// album. SetUserId and SetAlbumId change these key values.
        /// </summary>
        public override object[] GetKeys()
        {
            return new object[] { UserId, AlbumId };
        }

        protected UserPlanAlbums() { }

        public UserPlanAlbums(
            Guid userId,
            Guid albumId,
            UserPlanStatus status,
            decimal completePercent
        )
        {
            UserId = userId;
            AlbumId = albumId;
            Status = status;
            CompletePercent = completePercent;
        }

        public UserPlanAlbums SetUserId(Guid userId)
        {
            UserId = userId;
            return this;
        }

        public UserPlanAlbums SetAlbumId(Guid albumId)
        {
            AlbumId = albumId;
            return this;
        }

        /// <summary>
        /// No range check, so values below 0 or above 100 are stored as given.
        /// </summary>
        public UserPlanAlbums SetCompletePercent(decimal completePercent)
        {
            CompletePercent = completePercent;
            return this;
        }

        /// <summary>
        /// Only named UserPlanStatus values pass; any other value throws ArgumentException and
        /// keeps the old status.
        /// </summary>
        public UserPlanAlbums SetStatus(UserPlanStatus status)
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
