/*
 * Defines a fully audited, multi-tenant aggregate keyed by a Guid that holds project, stage,
 * building and scheme descriptors, an archive flag and a cascade ID string. Callers build it
 * through the public constructor, which copies each argument straight into its property. The ORM
 * uses the protected parameterless constructor. The display name is not stored in a field; it is
 * rebuilt on every read from four of the descriptor strings.
 */
using JetBrains.Annotations;
using System;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;
using Sylavex.EngineeringService.commons;
using System.ComponentModel.DataAnnotations;

namespace Sylavex.EngineeringService.Calculations
{
    public class Calculation : FullAuditedAggregateRoot<Guid>, IMultiTenant,ICascadedId
    {
        /// <summary>
        /// 项目ID
        /// </summary>
        public Guid? ProjectID { get; set; }
        /// <summary>
        /// 项目简称
        /// </summary>
        [StringLength(100, ErrorMessage = "项目简称的长度不能超过 {1} 个字符。")]
        public string ProjectNameShort { get; set; }
        /// <summary>
        /// 任务阶段
        /// </summary>
        [StringLength(100, ErrorMessage = "任务阶段的长度不能超过 {1} 个字符。")]
        public string TaskStage { get; set; }
        /// <summary>
        /// 建筑名称
        /// </summary>
        [StringLength(100, ErrorMessage = "建筑名称的长度不能超过 {1} 个字符。")]
        public string BuildingName { get; set; }
        /// <summary>
        /// 楼栋号名称
        /// </summary>
        [StringLength(100, ErrorMessage = "楼栋号名称的长度不能超过 {1} 个字符。")]
        public string SchemeName { get; set; }
        /// <summary>
        /// 计算书编号
        /// </summary>
        [StringLength(100, ErrorMessage = "计算书编号的长度不能超过 {1} 个字符。")]
        public string CalculationNumber { get; set; }
        /// <summary>
        /// 计算书标识
        /// </summary>
        [StringLength(100, ErrorMessage = "计算书标识的长度不能超过 {1} 个字符。")]
        public string CalculationLabel { get; set; }
        /// <summary>
        /// 计算类型
        /// </summary>
        [StringLength(100, ErrorMessage = "计算类型的长度不能超过 {1} 个字符。")]
        public string CalculationType { get; set; }
        /// <summary>
        /// 计算书名称
        /// </summary>
        public string CalculationName
        {
            get
            {
                // This is plain concatenation with no separator, and a null part adds nothing:
                // TaskStage "S1", BuildingName null, SchemeName "B2" and CalculationLabel "X" give
                // "S1B2X", and four nulls give an empty string.
                return TaskStage + BuildingName+ SchemeName + CalculationLabel;
            }
        }
        /// <summary>
        /// Unlike the other string properties, Remarks has no length limit attribute.
        /// </summary>
        public string Remarks {  get; set; }
        public Guid? TenantId { get; set; }
        /// <summary>
        /// 使用点分隔符结构的投影表，便于级联删除（级联删除的参照关系表取值方案：投影ID号）
        /// </summary>
        public string CascadeId { get; set; }
        /// <summary>
        /// 归档标记，true=已审核归档，false=未审核
        /// </summary>
        public bool FlagArchive { get; set; }

        protected Calculation() { /* This constructor is for deserialization / ORM purpose */ }
        /// <summary>
        /// The parameter order differs from the property order: calculationLabel comes before
        /// calculationNumber, so positional callers must follow this signature. The StringLength
        /// limits are not checked here and apply only when DataAnnotations validation runs.
        /// </summary>
        public Calculation(
            Guid id
            , Guid? projectID
            , string projectNameShort
            , string taskStage
            , string buildingName
            , string schemeName
            , string calculationLabel
            , string calculationNumber
            , string calculationType
            , string remarks
            , Guid? tenantId
            , bool flagArchive
            , string cascadeId
        ) : base(id)
        {
            ProjectID = projectID;
            ProjectNameShort = projectNameShort;//项目简称、项目短码、项目名称缩写
            TaskStage = taskStage;//任务阶段
            BuildingName = buildingName;//建筑名称
            SchemeName = schemeName;//楼栋号名称
            CalculationLabel = calculationLabel;//计算标识、标志
            CalculationNumber = calculationNumber;//计算书编号
            CalculationType = calculationType;//计算类型
            Remarks = remarks;
            TenantId = tenantId;
            CascadeId = cascadeId;
            // Nothing here derives the archive state from other fields, so it is whatever the
            // caller passes.
            FlagArchive = flagArchive;
        }

    }
}
