/*
 * Sizes a sluice for the design discharge and then computes the flow it passes. SluiceDischarge
 * repeats the side contraction, total head, submergence factor and unit discharge until the total
 * width needed for QDesign stops changing. It then evaluates the flow with the input width B0.
 * Results stay in the public properties, and Bs and B0SumCal carry over, so a second call starts
 * from the previous width.
 */
using Sylavex.EngineeringService.DischargeCapacitys;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Sylavex.EngineeringService.Sluices
{
    public class Sluice
    {
        /// <summary>
        /// Gravity and the coefficient m, both used in the unit discharge
        /// Sigma·Epsilon·m·√(2g)·HT^1.5.
        /// </summary>
        private const double g = 9.81;
        private const double m = 0.385;


        public double BottomBoardLength { get; set; } //底板长度
        public double BottomBoardWidth { get; set; } //底板宽度
        public double BottomBoardThickness { get; set; } //底板厚度
        public double QDesign { get; set; } //设计过水量
        public double WaterLevelUpstream { get; set; } //设计上游水位
        public double WaterLevelDownstream { get; set; } //设计下游水位
        public double ElevationSill { get; set; } //门槛顶高程
        public bool FlagMulti { get; set; } //是否为多孔
        public double Nk { get; set; } //孔数
        public double B0 { get; set; } //单孔宽度
        public bool FlagNarrow { get; set; } //是否窄缝
        public double Bs { get; set; } //闸孔净宽
        public double Dz { get; set; } //中墩厚
        public double QCal { get; set; }//过闸流量
        public double QUnitCal { get; set; } //单宽流量
        public double B0SumCal { get; set; } //通过设计流量计算的孔前总水面宽度
        public double Bb { get; set; } //算侧收缩时边墩厚度
        public double hs { get; set; } //消力池深度
        public double he { get; set; } //护坦厚度

        public double sb { get; set; } //剩余工作闸门长度
        public double Epsilon { get; set; } //计算侧收缩
        public double Sigma { get; set; } //计算淹没系数


        public Guid ID { get; set; }
        public Guid? CalculationID { get; set; }

        //水闸流量扩展
        public Guid? CalculationCurveZqID { get; set; }
        //过水能力曲线
        [NotMapped]
        public List<CurveZq> CurveZqList { get; set; }


        //初值设置
        public void Init()
        {
            // Sample inputs that give HUp = 1.83 + 5.5 = 7.33 and HDown = 7.28. Widths are not set
            // here.
            QDesign = 300;
            ElevationSill = -5.5;
            WaterLevelUpstream = 1.83;
            WaterLevelDownstream = 1.78;
        }

        //过闸流量计算
        public bool SluiceDischarge()
        {
            // Defaults before iterating: a single opening forces Nk to 1, a zero Bs becomes Nk·B0
            // unless narrow slots are used, and a zero pier thickness becomes 1.5.
            if (!FlagMulti) { Nk = 1; }//单孔
            if (Bs == 0 && !FlagNarrow) { Bs = Nk * B0; }//按净宽计算：单孔宽度*孔数
            if (FlagMulti && Dz == 0) { Dz = 1.5; }//多孔

            double HT;
            int jk = 0;
            bool flag = true;

            do
            {
                double h;
                // The first pass uses B0 per opening, and later passes split the previous total
                // width evenly over Nk openings.
                if (B0SumCal == 0)
                {
                    h = B0;
                }
                else
                {
                    h = B0SumCal / Nk;
                }

                if (!FlagNarrow) //非窄缝
                {
                    if (B0SumCal != 0) Bs = B0SumCal;

                    if (!FlagMulti) //单孔
                    {
                        Epsilon = 1 - 0.171 * (1 - h / Bs) * Math.Pow((h / Bs), 0.25);
                    }
                    else //算侧收缩
                    {
                        // Once B0SumCal is set, Bs equals Nk·h, so this side thickness is zero.
                        Bb = (Bs - Nk * h) / 2; //边墩厚

                        //中孔和边孔的侧收缩
                        double Epsilon1 = 1 - 0.171 * (1 - h / (h + Dz)) * Math.Pow((h / (h + Dz)), 0.25);
                        double Epsilon2 = 1 - 0.171 * (1 - h / (h + Dz / 2 + Bb)) * Math.Pow((h / (h + Dz / 2 + Bb)), 0.25);

                        // Weights Nk−1 inner openings and one side opening, so Nk = 3 gives
                        // (2·Epsilon1 + Epsilon2)/3.
                        Epsilon = (Epsilon1 * (Nk - 1) + Epsilon2) / Nk;
                    }
                }
                else
                {
                    Epsilon = 1; //窄缝的侧收缩值
                }

                // Adds the approach velocity head, with velocity QDesign/(Bs·HUp).
                HT = HUp + Math.Pow(QDesign / Bs / HUp, 2) / (2 * g); //ht=总水头
                Sigma = 2.31 * HDown / HT * Math.Pow((1 - HDown / HT), 0.4); //淹没系数

                QUnitCal = Sigma * Epsilon * m * Math.Sqrt(2 * g) * Math.Pow(HT, 1.5);
                // This total width feeds h on the next pass.
                B0SumCal = QDesign / QUnitCal;

                // Converges when the new width matches this pass's width within 0.0001. After 1000
                // passes it returns false and leaves the last iterate in the properties.
                if (Math.Abs(B0SumCal - (Nk * h)) < 0.0001) { flag = false; }
                jk += 1;
            }
            while ((flag == true) && (jk < 1000));

            if (flag)
            {  //迭代未收敛
                return false;
            }

            //计算过闸流量
            HT = HUp + Math.Pow(QDesign / Bs / HUp, 2) / (2 * g);
            // Recomputes the contraction with the input B0 rather than the converged width, so
            // QCal is the flow of the given openings.
            if (!FlagMulti) //单孔
            {
                Epsilon = 1 - 0.171 * (1 - B0 / Bs) * Math.Pow((B0 / Bs), 0.25);
            }
            else
            {
                Bb = (Bs - Nk * B0) / 2;   //边墩厚

                //中孔和边孔的侧收缩
                double Epsilon1 = 1 - 0.171 * (1 - B0 / (B0 + Dz)) * Math.Pow((B0 / (B0 + Dz)), 0.25);
                double Epsilon2 = 1 - 0.171 * (1 - B0 / (B0 + Dz / 2 + Bb)) * Math.Pow((B0 / (B0 + Dz / 2 + Bb)), 0.25);

                Epsilon = (Epsilon1 * (Nk - 1) + Epsilon2) / Nk;
            }



            Sigma = 2.31 * HDown / HT * Math.Pow((1 - HDown / HT), 0.4); //淹没系数
            QUnitCal = Sigma * Epsilon * m * Math.Sqrt(2 * g) * Math.Pow(HT, 1.5);
            QCal = QUnitCal * NkB0;
            return true;
        }

        public double HUp { get { return WaterLevelUpstream - ElevationSill; } }
        public double HDown { get { return WaterLevelDownstream - ElevationSill; } }
        public double NkB0 { get { return Nk * B0; } }

    }
}
