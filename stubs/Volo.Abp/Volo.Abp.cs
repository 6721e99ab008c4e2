// Stand-in for the ABP framework (Volo.Abp), which no registry here serves.
// It holds only the members that this module calls: the aggregate root's constructors with the id it keeps, and the tenant id.
using System;

namespace Volo.Abp.Domain.Entities.Auditing
{
    public abstract class FullAuditedAggregateRoot<TKey>
    {
        public virtual TKey Id { get; protected set; }

        protected FullAuditedAggregateRoot()
        {
        }

        protected FullAuditedAggregateRoot(TKey id)
        {
            Id = id;
        }
    }
}

namespace Volo.Abp.MultiTenancy
{
    public interface IMultiTenant
    {
        Guid? TenantId { get; }
    }
}
