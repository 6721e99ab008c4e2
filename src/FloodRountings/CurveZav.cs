/*
 * Stores one numbered row of Z, A and V values for an optional calculation as an ABP audited
 * aggregate root, whose TenantId lets ABP's multi-tenant filter scope queries to one tenant.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Sylavex.EngineeringService.FloodRountings
{
    public class CurveZav : FullAuditedAggregateRoot<Guid>, IMultiTenant,commons.ICascadedId
    {
        public Guid? CalculationID { get; set; }
        public int Num { get; set; }
        public double Z { get; set; }
        public double A { get; set; }
        public double V { get; set; }
        public Guid? TenantId { get; set; }
        public string CascadeId { get; set; }
    }
}
