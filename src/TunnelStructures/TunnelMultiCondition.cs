using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Sylavex.EngineeringService.TunnelStructures
{
    /// <summary>
    ///  多工况计算参数
    /// </summary>
    public class TunnelMultiCondition
    {
        /// <summary>
        /// 设置圆心的是否左右对称,(1左右对称、2向左偏、3向右偏)
        /// </summary>
        public double AType { get; set; }
        /// <summary>
        /// 圆心左右偏移尺寸
        /// </summary>
        public double L1 { get; set; }
        /// <summary>
        /// 圆心上下偏移尺寸
        /// </summary>
        public double H2 { get; set; }
        /// <summary>
        /// 拱顶半径
        /// </summary>
        public double R1 { get; set; }
        /// <summary>
        /// 边墙半径
        /// </summary>
        public double R2 { get; set; }
        /// <summary>
        /// 底板半径
        /// </summary>
        public double R4 { get; set; }
        /// <summary>
        /// 拱顶角度
        /// </summary>
        public double A1 { get; set; }
        /// <summary>
        /// 边墙角度
        /// </summary>
        public double A2 { get; set; }
        /// <summary>
        /// 底板角度
        /// </summary>
        public double A4 { get; set; }
        /// <summary>
        /// 主水头（m）
        /// </summary>
        public double Rh { get; set; }
        /// <summary>
        /// 附水头（m）
        /// </summary>
        public double Eh { get; set; }
        /// <summary>
        /// 设计水头（m）  2.3版本中用于计算裂缝面-已取消
        /// </summary>
        public double Hdesign { get; set; }
        /// <summary>
        /// 校核水头（m）  2.3版本中用于计算裂缝面-已取消
        /// </summary>
        public double Hcheck { get; set; }

        /// <summary>
        /// ID
        /// </summary>
        public Guid ID { set; get; }
        /// <summary>
        /// 隧道衬砌计算ID
        /// </summary>
        public Guid? CalculationID { set; get; }
        /// <summary>
        /// 废案未用
        /// </summary>
        public Guid? CalculationTunnelRockConditionID { set; get; }
        [NotMapped]
        public List<TunnelRockCondition> TrcList { set; get; }
        /// <summary>
        /// 废案未用
        /// </summary>
        public Guid? CalculationTunnelResultID { set; get; }
        [NotMapped]
        public List<List<TunnelRockCondition>> TunnelResultLists { set; get; }
    }
}
