/*
 * Holds one result row of an elastic foundation beam calculation as a soft-deletable, audited,
 * tenant-scoped aggregate root with a Guid key, linked to its calculation and a cascade
 * identifier.
 */
using System;
using Sylavex.EngineeringService.commons;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Sylavex.EngineeringService.ElasticFoundationBeams
{
    public class ElasticFoundationBeamResult : FullAuditedAggregateRoot<Guid>, IMultiTenant, Sylavex.EngineeringService.commons.ICascadedId
    {
        public ElasticFoundationBeamResult()
        {

        }

        /// <summary>
        /// Nullable, so a result row can be stored without a linked calculation.
        /// </summary>
        public Guid? CalculationID { get; set; }
        public int Num { get; set; }
        public double Dist { get; set; }
        public double X { get; set; }
        public double Pp { get; set; }
        public double Qz { get; set; }
        public double Qy { get; set; }
        public double M { get; set; }

        /// <summary>
        /// Set through IMultiTenant, which scopes queries to the current tenant.
        /// </summary>
        public Guid? TenantId { get; set; }
        public string CascadeId { get; set; }
    }
}
