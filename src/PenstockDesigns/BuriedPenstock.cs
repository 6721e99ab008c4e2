using System;

namespace Sylavex.EngineeringService.PenstockDesigns
{
    public class BuriedPenstock
    {
        private double Radian(double Angle) => Angle * Math.PI / 180;

        /// <summary>
        /// 钢衬外覆盖层厚度（m）
        /// </summary>
        public double Hso { get; set; }

        /// <summary>
        /// 覆盖层土的重度（kN/m³）
        /// </summary>
        public double Gammaso { get; set; }

        /// <summary>
        /// 覆盖层土的内摩擦系数
        /// </summary>
        public double Muso { get; set; }

        /// <summary>
        /// 覆盖层土内摩擦角（度）
        /// </summary>
        public double Betaso { get; set; }

        private double BetasoRadian => Radian(Betaso);

        /// <summary>
        /// 温升时内钢衬和混凝土内壁间的脱空角（度）
        /// </summary>
        public double Thetat { get; set; }

        private double ThetatRadian => Radian(Thetat);

        /// <summary>
        /// 同外水压作用期参与围岩抗力作用的
        /// 埋藏式压力钢管钢衬外未脱空部分与外围混
        /// 凝土（或基岩）的径向接触面积（㎡）
        /// </summary>
        public double Ffk { get; set; }

        /// <summary>
        /// 管道上半部土柱宽(m)
        /// </summary>
        public double Lc1 { get; set; }

        /// <summary>
        /// 管道下半部土柱宽（m）
        /// </summary>
        public double Lc2 { get; set; }
        public double Ksl = 1.5;
    }
}
