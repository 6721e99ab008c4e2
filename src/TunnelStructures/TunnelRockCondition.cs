using System;

namespace Sylavex.EngineeringService.TunnelStructures
{
    /// <summary>
    /// 隧道围岩地下水参数表
    /// </summary>
    public class TunnelRockCondition
    {
        public Guid ID { set; get; }
        /// <summary>
        /// 隧道衬砌计算ID
        /// </summary>
        public Guid? CalculationID { set; get; }
        /// <summary>
        /// 序号
        /// </summary>
        public int Num { set; get; }
        /// <summary>
        /// 岩石类型
        /// </summary>
        public string RockType { set; get; }
        /// <summary>
        /// 支护外直径
        /// </summary>
        public double Dsupport { set; get; }
        /// <summary>
        /// 衬砌内直径
        /// </summary>
        public double Dlining { set; get; }
        /// <summary>
        /// 有压洞室围岩裂隙率
        /// </summary>
        public double Kpressurized { set; get; }
        /// <summary>
        /// 敞口洞室、施工期洞室围岩裂隙率
        /// </summary>
        public double Kopenflow { set; get; }
        /// <summary>
        /// Pressurized混凝土衬砌与围岩间的接触区作用水压力折减系数(备用)
        /// </summary>
        public double BetaPressurized { set; get; }
        /// <summary>
        /// Openflow混凝土衬砌与围岩间的接触区作用水压力折减系数(备用)
        /// </summary>
        public double BetaOpenflow { set; get; }
        /// <summary>
        /// 围岩内水压力最大值  
        /// </summary>
        public double Hmax { set; get; }
        /// <summary>
        /// 围岩内水压力最小值  
        /// </summary>
        public double Hmin { set; get; }
        /// <summary>
        /// 充填灌浆压力  
        /// </summary>
        public double Hgroutingpressure { set; get; }
        /// <summary>
        /// 充填灌浆浆液重度  
        /// </summary>
        public double GammaR { set; get; }
        /// <summary>
        /// 围岩垂向压力  
        /// </summary>
        public double RockV { set; get; }
        /// <summary>
        /// 围岩侧向压力  
        /// </summary>
        public double RockH { set; get; }
    }
}
