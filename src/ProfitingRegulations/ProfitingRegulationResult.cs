using Sylavex.EngineeringService.commons;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Sylavex.EngineeringService.ProfitingRegulations
{
    public class ProfitingRegulationResult : FullAuditedAggregateRoot<Guid>, IMultiTenant, ICascadedId
    {
        /// <summary>
        /// 对应公式编辑计算编号
        /// </summary>
        public Guid? CalculationID { get; set; }
        /// <summary>
        /// 工序序号
        /// </summary>
        public int Skno { get; set; } = default!;
        /// <summary>
        /// 时间（小时）
        /// </summary>
        public double Sksd { get; set; } = default!;
        /// <summary>
        /// 料时
        /// </summary>
        public double Skls { get; set; } = default!;
        /// <summary>
        /// 余量
        /// </summary>
        public double Skys { get; set; } = default!;
        /// <summary>
        /// 单瓷时
        /// </summary>
        public double Skzfsd { get; set; } = default!;
        /// <summary>
        /// 余量时
        /// </summary>
        public double Skyqs { get; set; } = default!;
        /// <summary>
        /// 对应掩码
        /// </summary>
        public string Skdysl { get; set; } = default!;
        /// <summary>
        /// 实际数量
        /// </summary>
        public string Skbzsl { get; set; } = default!;
        /// <summary>
        /// 实际数量
        /// </summary>
        public string Skqsl { get; set; } = default!;
        /// <summary>
        /// 校准值
        /// </summary>
        public double Skxsl { get; set; } = default!;
        /// <summary>
        /// 平均参数
        /// </summary>
        public double Skpjxsl { get; set; } = default!;
        /// <summary>
        /// 平均时间
        /// </summary>
        public double Skpjsm { get; set; } = default!;
        /// <summary>
        /// 单瓷（分）时间
        /// </summary>
        public double Skzfss { get; set; } = default!;
        /// <summary>
        /// 累计时间
        /// </summary>
        public double Skslss { get; set; } = default!;
        /// <summary>
        /// 每月数量时间
        /// </summary>
        public double Skmyslss { get; set; } = default!;
        /// <summary>
        /// 余量时
        /// </summary>
        public double Skyqsss { get; set; } = default!;
        /// <summary>
        /// 对应数量
        /// </summary>
        public string Skdyslss { get; set; } = default!;
        /// <summary>
        /// 实际数量
        /// </summary>
        public string Skbzslss { get; set; } = default!;
        /// <summary>
        /// 实际数量
        /// </summary>
        public string Skqslss { get; set; } = default!;
        /// <summary>
        /// 校准值
        /// </summary>
        public double Skxslss { get; set; } = default!;
        /// <summary>
        /// 人数（合计）
        /// </summary>
        [NotMapped]
        public double Skqssumss { get; set; } = default!;
        /// <summary>
        /// 人数（合计）
        /// </summary>
        [NotMapped]
        public double Skqssum { get; set; } = default!;
        [NotMapped]
        public int Skqsstart { get; set; } = default!;
        [NotMapped]
        public int Skqsend { get; set; } = default!;


        public Guid? TenantId { get; set; }
        public string? CascadeId { get; set; }
    }
}
