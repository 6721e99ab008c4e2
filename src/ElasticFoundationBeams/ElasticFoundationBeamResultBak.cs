/*
 * Stores one computed result row for a beam segment on an elastic foundation, as an audited,
 * soft-deletable Guid-keyed aggregate root scoped to a tenant.
 */
using System;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;
using Sylavex.EngineeringService.commons;

namespace Sylavex.EngineeringService.ElasticFoundationBeams;

//存储弹性地基上梁的计算结果数据
public class ElasticFoundationBeamResultBak : FullAuditedAggregateRoot<Guid> , IMultiTenant, ICascadedId
{
    /// <summary>
    /// Nullable, so a row can be saved without a linked calculation.
    /// </summary>
    public Guid? CalculationID { get; set; }
    public int Num { get; set; }                                            //分段的段数循环处理
    public double Dist { get; set; }                                        //分段距离
    public double X { get; set; }                                           //弯曲变形(单位mm)
    public double Pp { get; set; }                                          //支座处反力(单位kN)
    public double Qz { get; set; }                                          //左截面剪力(单位kN)
    public double Qy { get; set; }                                          //右截面剪力(单位kN)
    public double M { get; set; }                                           //单位kN.cm
    public Guid? TenantId { get; set; }
    /// <summary>
    /// The null! initializer only suppresses nullable warnings, so callers must assign a value
    /// before saving.
    /// </summary>
    public string CascadeId { get; set; } = null!;
}  
