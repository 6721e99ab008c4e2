/*
 * Holds one row of numeric results as an ABP full-audited aggregate with a Guid key, scoped by
 * tenant and linked to a calculation by an optional id.
 */
using System;
using Sylavex.EngineeringService.commons;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Sylavex.EngineeringService.ConcreteTemperatureSolutions;

public class ConcreteTemperatureSolutionResult: FullAuditedAggregateRoot<Guid>,IMultiTenant, ICascadedId
{
    public Guid? CalculationID { get; set; }
    public double Day { get; set; }
    public double DeltaX { get; set; }
    public double H { get; set; }
    public double T { get; set; }
    /// <summary>
    /// ABP's tenant filter reads this value, and null marks a host-owned row.
    /// </summary>
    public Guid? TenantId { get; set; }
    public string? CascadeId { get; set; }
}
