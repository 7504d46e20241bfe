/*
 * Stores one item inside a plan: its title, code, media, synopsis, type, status and sort order. It
 * is tenant-scoped through TenantId. The constructor sets PlanId and the content fields, while
 * AlbumId, SiteId, ChannelId and Code have internal setters that only code in the same assembly
 * can assign. The chained setters return the instance, and SetType and SetStatus reject enum
 * values that have no name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using QuaviNia.XTime.Enum;
using QuaviNia.XTime.MCN.Enum.Plan;

namespace QuaviNia.XTime.MCN.Plan
{
    public class PlanItems : Entity<Guid>, IMultiTenant
    {
        public Guid? TenantId { get; set; }
        public Guid AlbumId { get; internal set; }
        public Guid PlanId { get; internal set; }
        public Guid SiteId { get; internal set; }
        public Guid ChannelId { get; internal set; }
        [MaxLength(200, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Title { get; private set; }

        [MaxLength(50, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Code { get; internal set; } = string.Empty;

        [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Media { get; private set; } = string.Empty;

        [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Synopsis { get; private set; }

        public PlanItemType Type { get; private set; }

        public XTime.Enum.Status Status { get; private set; } = default;

        public int Sort { get; private set; } = 0;

        /// <summary>
        /// Parameterless constructor used when the entity is loaded from storage.
        /// </summary>
        protected PlanItems() { }

        /// <summary>
        /// Unlike the setters, the constructor does not check that type and status are defined enum
        /// values. AlbumId, SiteId and ChannelId stay Guid.Empty until assigned elsewhere.
        /// </summary>
        public PlanItems(
            Guid id,
            Guid planId,
            string title,
            string code,
            string media,
            string synopsis,
            PlanItemType type,
            XTime.Enum.Status status,
            int sort
        ) : base(id)
        {
            PlanId = planId;
            Title = title;
            Code = code;
            Media = media;
            Synopsis = synopsis;
            Type = type;
            Status = status;
            Sort = sort;
        }
        /// <summary>
        /// The method assigns without checking length; the attribute only marks the 200-character
        /// limit declared on the property.
        /// </summary>
        public PlanItems SetTitle([MaxLength(200)] string title)
        {
            Title = title;
            return this;
        }
        public PlanItems SetSynopsis([MaxLength(500)] string synopsis)
        {
            Synopsis = synopsis;
            return this;
        }
        public PlanItems SetMedia([MaxLength(500)] string media)
        {
            Media = media;
            return this;
        }
        public PlanItems SetType(PlanItemType type)
        {
            // Enum.IsDefined accepts only named values. For example, (PlanItemType)99 throws
            // ArgumentException and the current Type is kept.
            if (!System.Enum.IsDefined(typeof(PlanItemType), type))
            {
                throw new ArgumentException("type is not correct!");
            }
            Type = type;
            return this;
        }
        public PlanItems SetStatus(XTime.Enum.Status status)
        {
            if (!System.Enum.IsDefined(typeof(XTime.Enum.Status), status))
            {
                throw new ArgumentException("status is not correct!");
            }
            Status = status;
            return this;
        }
        /// <summary>
        /// Any int is accepted, including negatives and duplicates of other items' sort values.
        /// </summary>
        public PlanItems SetSort(int sort)
        {
            Sort = sort;
            return this;
        }
    }
}
