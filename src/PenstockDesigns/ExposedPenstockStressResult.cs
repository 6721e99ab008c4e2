using System;

namespace Sylavex.EngineeringService.PenstockDesigns
{
    public class ExposedPenstockStressResult
    {
        public double Num { get; set; }

        /// <summary>
        /// 截面
        /// </summary>
        public String Part { get; set; }

        /// <summary>
        /// θ
        /// </summary>
        public double Theta { get; set; }

        /// <summary>
        /// 位置：内、外
        /// </summary>
        public String Position { get; set; }

        /// <summary>
        /// 应力类型：环向应力θ、径向应力r、切应力θx
        /// </summary>
        public String StressType { get; set; }

        public String Name {
            get {
                string name="";
                name=name+Part+"θ="+ Theta.ToString("F0")+"°";
                if(Theta==89.999999)name+= "-";
                if(Theta==90.000001)name+= "+";
                name=name+Position+StressType;
                return name;
            }
        }

        /// <summary>
        /// 活载作用引起的轴向应力
        /// </summary>
        public double SigmaA { get; set; }

        /// <summary>
        /// 当活载作用在中心角θ的位置时引起的环向应力，正号表示拉应力，负号表示压应力，当活载作用在K截面内壁上：  
        /// </summary>
        public double SigmaTheta1 { get; set; }

        /// <summary>
        /// 活载位于K断面外壁
        /// </summary>
        public double SigmaTheta2 { get; set; }

        /// <summary>
        /// 活载位于任意中心角位置内壁
        /// </summary>
        public double SigmaTheta3 { get; set; }

        /// <summary>
        /// 活载位于任意中心角位置外壁
        /// </summary>
        public double SigmaTheta4 { get; set; }

        /// <summary>
        /// x方向应力1
        /// </summary>
        public double Sigmax1 { get; set; }

        /// <summary>
        /// x方向应力2
        /// </summary>
        public double Sigmax2 { get; set; }

        /// <summary>
        /// x方向应力3
        /// </summary>
        public double Sigmax3 { get; set; }

        /// <summary>
        /// x方向应力
        /// </summary>
        public double Sigmax { get; set; }
        /// <summary>
        /// θ方向正应力
        /// </summary>
        public double SigmaTheta { get; set; }
        /// <summary>
        /// r方向正应力
        /// </summary>
        public double Sigmar { get; set; }
        /// <summary>
        /// 施加在θx平面的切应力
        /// </summary>
        public double TauxTheta { get; set; }
        /// <summary>
        /// 施加在θr平面上的切应力
        /// </summary>
        public double TauThetar { get; set; }
        /// <summary>
        /// 施加在xr平面上的切应力
        /// </summary>
        public double Tauxr { get; set; }
        /// <summary>
        /// 折算应力
        /// </summary>
        public double Sigma0 { get; set; }
        /// <summary>
        /// 允许应力
        /// </summary>
        public double SigmaPermission { get; set; }

        public double Sigma0Cal()
        {
            Sigma0 = Math.Sqrt(Sigmax * Sigmax + SigmaTheta * SigmaTheta + Sigmar * Sigmar - SigmaTheta * Sigmax - SigmaTheta * Sigmar - Sigmax * Sigmar + 3 * (TauxTheta * TauxTheta + TauThetar * TauThetar + Tauxr * Tauxr));
            return Sigma0;
        }
    }
}
