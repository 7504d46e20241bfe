/*
 * Stores a plan within an album, with full auditing and soft delete, as an aggregate root. It
 * keeps a title, code, thumbnail, synopsis, status and sort order. Its schedule is kept as five
 * separate integers (year, month, day, hour, minute) rather than one date value. The constructor
 * sets AlbumId, while SiteId and ChannelId have internal setters and stay Guid.Empty until
 * assigned. The chained setters return the instance, and only SetStatus validates its input.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace QuaviNia.XTime.MCN.Plan
{
    public class Plans : FullAuditedAggregateRoot<Guid>, IMultiTenant, Volo.Abp.ISoftDelete
    {
        public Guid? TenantId { get; set; }
        public Guid SiteId { get; internal set; }
        public Guid ChannelId { get; internal set; }
        public Guid AlbumId { get; internal set; }

        [MaxLength(200, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Title { get; private set; }

        [MaxLength(50, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Code { get; internal set; } = string.Empty;

        [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Thumb { get; private set; } = string.Empty;

        [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
        public string Synopsis { get; private set; }
        /// <summary>
        /// The five parts are never combined or checked together, so a month of 2 with a day of 30
        /// is stored as given.
        /// </summary>
        public int Year { get; private set; }

        public int Month { get; private set; }

        public int Day { get; private set; }

        public int Hour { get; private set; }

        public int Minute { get; private set; }

        public XTime.Enum.Status Status { get; private set; } = default;

        public int Sort { get; private set; } = 0;

        protected Plans() { }

        /// <summary>
        /// The constructor assigns status without the IsDefined check that SetStatus performs.
        /// </summary>
        public Plans(
            Guid id,
            Guid albumId,
            string title,
            string code,
            string thumb,
            string synopsis,
            int year,
            int month,
            int day,
            int hour,
            int minute,
            XTime.Enum.Status status,
            int sort
        ) : base(id)
        {
            AlbumId = albumId;
            Title = title;
            Code = code;
            Thumb = thumb;
            Synopsis = synopsis;
            Year = year;
            Month = month;
            Day = day;
            Hour = hour;
            Minute = minute;
            Status = status;
            Sort = sort;
        }
        public Plans SetTitle([MaxLength(200)] string title)
        {
            Title = title;
            return this;
        }
        public Plans SetThumb([MaxLength(500)] string thumb)
        {
            Thumb = thumb;
            return this;
        }
        public Plans SetSynopsis([MaxLength(500)] string synopsis)
        {
            Synopsis = synopsis;
            return this;
        }
        /// <summary>
        /// Year's declared range is 0 to 100, while the other four parts declare 0 to 10000. None
        /// of the setter bodies check these ranges, so a call such as SetMonth(13) stores 13.
        /// </summary>
        public Plans SetYear([Range(0, 100, ErrorMessage = "{0}范围需要在{1}和{2}之间。")] int year)
        {
            Year = year;
            return this;
        }
        public Plans SetMonth([Range(0, 10000, ErrorMessage = "{0}范围需要在{1}和{2}之间。")] int month)
        {
            Month = month;
            return this;
        }
        public Plans SetDay([Range(0, 10000, ErrorMessage = "{0}范围需要在{1}和{2}之间。")] int day)
        {
            Day = day;
            return this;
        }
        public Plans SetHour([Range(0, 10000, ErrorMessage = "{0}范围需要在{1}和{2}之间。")] int hour)
        {
            Hour = hour;
            return this;
        }
        public Plans SetMinute([Range(0, 10000, ErrorMessage = "{0}范围需要在{1}和{2}之间。")] int minute)
        {
            Minute = minute;
            return this;
        }
        /// <summary>
        /// An undefined status value throws ArgumentException and leaves the current Status
        /// unchanged.
        /// </summary>
        public Plans SetStatus(XTime.Enum.Status status)
        {
            if (!System.Enum.IsDefined(typeof(XTime.Enum.Status), status))
            {
                throw new ArgumentException("status is not correct!");
            }
            Status = status;
            return this;
        }
        /// <summary>
        /// Sort takes any int without a range check.
        /// </summary>
        public Plans SetSort(int sort)
        {
            Sort = sort;
            return this;
        }
    }
}
