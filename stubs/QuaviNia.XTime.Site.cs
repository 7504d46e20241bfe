// Stand-in for the product's sibling module QuaviNia.XTime.Site, written from what this module
// calls: the module class, the channel entity (its Id and SiteId) and its in-memory repository.
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Modularity;

namespace QuaviNia.XTime.Site
{
    public class SiteDomainModule : AbpModule
    {
    }
}

namespace QuaviNia.XTime.Site.Site
{
    public class Channels : Entity<Guid>
    {
        public Guid SiteId { get; private set; }

        protected Channels()
        {
        }

        public Channels(Guid id, Guid siteId) : base(id)
        {
            SiteId = siteId;
        }
    }

    public interface IChannelsRepository : IRepository<Channels, Guid>
    {
    }

    public class ChannelsRepository : MemoryRepository<Channels>, IChannelsRepository
    {
    }
}
