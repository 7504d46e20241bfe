// Stand-in for the ABP package Volo.Abp.Ddd.Domain, which the NuGet registry here does not serve:
// the module, entity bases and domain service base this module calls, and nothing more.
using System;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp.Domain
{
    public class AbpDddDomainModule : AbpModule
    {
    }
}

namespace Volo.Abp.Domain.Entities
{
    public abstract class Entity
    {
        public abstract object[] GetKeys();
    }

    public abstract class Entity<TKey> : Entity
    {
        public virtual TKey Id { get; protected set; }

        protected Entity()
        {
        }

        protected Entity(TKey id)
        {
            Id = id;
        }

        public override object[] GetKeys()
        {
            return new object[] { Id };
        }
    }
}

namespace Volo.Abp.Domain.Entities.Auditing
{
    public abstract class FullAuditedAggregateRoot<TKey> : Entity<TKey>
    {
        public virtual bool IsDeleted { get; set; }

        protected FullAuditedAggregateRoot()
        {
        }

        protected FullAuditedAggregateRoot(TKey id) : base(id)
        {
        }
    }
}

namespace Volo.Abp.Domain.Services
{
    public abstract class DomainService : ITransientDependency
    {
        /// <summary>
        /// This stub always hands out a generator of random Guids, whereas ABP's DomainService
        /// resolves IGuidGenerator from the container, by default a sequential one.
        /// </summary>
        protected Guids.SimpleGuidGenerator GuidGenerator => Guids.SimpleGuidGenerator.Instance;
    }
}

namespace Volo.Abp.Guids
{
    public class SimpleGuidGenerator
    {
        public static SimpleGuidGenerator Instance { get; } = new SimpleGuidGenerator();

        public Guid Create()
        {
            return Guid.NewGuid();
        }
    }
}
