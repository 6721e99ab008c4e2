/*
 * Computes wind-wave parameters and wave run-up on a slope from wind speed, fetch, water depth and
 * slope data, using empirical formulas and lookup tables interpolated through SylavexClassLibrary.
 * Most results are read-only properties that recompute on each access and chain into one another:
 * Wavehm feeds WaveTm, WaveTm feeds WaveLm, and both feed the percentile heights, WaveRm and
 * WaveCeRp. Some getters write back to shared settable state: Wavehm replaces zero inputs and can
 * reset WaveWaveMethod. WaveCeSub and WaveRpInitSub set the wind, fetch, depth and slope state
 * that later reads depend on, so they should run before the run-up results are read.
 */
using Sylavex.ClassLibrary;
using System;

namespace Sylavex.EngineeringService.LoadDesignSLs
{
    /// <summary>
    /// Holds both the input data and the cached adjustments for one wave calculation; one instance
    /// can be mutated by several calls in turn.
    /// </summary>
    public class Wave
    {


        #region 波浪计算
        /// <summary>
        /// 波浪计算
        /// </summary>
        #region ID

        public Guid? CalculationID { get; set; }


        #endregion


        #region  风速

        public bool WaveFlagZ { get; set; }
        public double WaveZ { get; set; }

        /// <summary>
        /// Height correction factor for wind speed, looked up from WaveKzTable by the measurement
        /// height WaveZ.
        /// </summary>
        private double WaveKz { get { return SylavexClassLibrary.InterPolationxy(this.WaveZ, this.WaveKzTable); } }

        public double WaveWz { get; set; }

        /// <summary>
        /// Wind speed corrected to the reference height when WaveFlagZ is set; otherwise WaveWz is
        /// used unchanged.
        /// </summary>
        private double WaveW10 { get { 
                if (WaveFlagZ)
                    return WaveKz * WaveWz; 
                return WaveWz; 
        } }

        public double WaveW { get; set; }

        /// <summary>
        /// When true, WaveDe is derived from the radial distances WaveDi0…WaveDi6p through
        /// WaveDeCal instead of the stored value.
        /// </summary>
        public bool WaveFlagDi { get; set; }
        public double WaveDi0 { get; set; }
        public double WaveDi1 { get; set; }
        public double WaveDi2 { get; set; }
        public double WaveDi3 { get; set; }
        public double WaveDi4 { get; set; }
        public double WaveDi5 { get; set; }
        public double WaveDi6 { get; set; }
        public double WaveDi1p { get; set; }
        public double WaveDi2p { get; set; }
        public double WaveDi3p { get; set; }
        public double WaveDi4p { get; set; }
        public double WaveDi5p { get; set; }
        public double WaveDi6p { get; set; }

        /// <summary>
        /// Returns a cos²-weighted average of the fetch distances measured along the main direction
        /// and six rays on each side at 7.5° steps, up to 45°. The divisor sums the plain cosines:
        /// 1 + 2·(0.99144 + 0.96593 + 0.92388 + 0.86603 + 0.79335 + 0.70711) ≈ 11.4955. If all
        /// thirteen distances equal D, the numerator is D·(1 + 2·4.64893) ≈ 10.2979·D, so the
        /// result is about 0.896·D.
        /// </summary>
        public double WaveDeCal()
        {
            double[] di = { WaveDi1, WaveDi2, WaveDi3, WaveDi4, WaveDi5, WaveDi6 };
            double[] dip = { WaveDi1p, WaveDi2p, WaveDi3p, WaveDi4p, WaveDi5p, WaveDi6p };
            double sum = WaveDi0 * Math.Pow(Math.Cos(0 * Math.PI / 180), 2);
            double kat = Math.Cos(0);
            for (int i = 0; i < 6; i++)
            {
                sum += di[i] * Math.Pow(Math.Cos((i + 1) * 7.5 * Math.PI / 180), 2);
                kat += Math.Cos((i + 1) * 7.5 * Math.PI / 180);
                sum += dip[i] * Math.Pow(Math.Cos((i + 1) * 7.5 * Math.PI / 180), 2);
                kat += Math.Cos((i + 1) * 7.5 * Math.PI / 180);
            }
            return sum / kat;
        }

        private double _waveDe { get; set; }
        /// <summary>
        /// The setter is ignored while WaveFlagDi is true, because the getter then always
        /// recomputes the value from the distances.
        /// </summary>
        public double WaveDe { get { if (WaveFlagDi) return WaveDeCal();else return _waveDe; } set { if (!WaveFlagDi) _waveDe = value; } }

        public double WaveD { get; set; }

        public int WaveWaveMethod { get; set; }
        #endregion

        #region    具有一定风速和吹程的波在稳定水深条件下由风向决定的风区(风、浪、水深三者相互平衡)中

        #region    H  波高

        public double WaveH { get; set; }

        public double WaveHmAverage { get; set; }

        public double WaveHmNormal { get; set; }
        public double WaveHNormal { get; set; }

        /// <summary>
        /// Mean wave height. Zero values in WaveHmAverage, WaveW, WaveD and WaveH are overwritten
        /// with 0.01 in the stored properties themselves, which prevents divisions by zero in this
        /// getter and in later reads. The base formula uses depth and fetch terms combined through
        /// tanh. Methods 1 and 2 replace it with an empirical formula only within their wind and
        /// fetch limits.
        /// </summary>
        public double Wavehm
        {
            get
            {
                if (WaveHmAverage == 0)
                    WaveHmAverage = 0.01;
                if (WaveW == 0)
                    WaveW = 0.01;
                if (WaveD == 0)
                    WaveD = 0.01;
                if (WaveH == 0)
                    WaveH = 0.01;
                double depthTerm = 0.7 * Math.Pow(Waveg * WaveHmAverage / (WaveW * WaveW), 0.7);
                double fetchTerm = 0.0018 * Math.Pow(Waveg * WaveD / (WaveW * WaveW), 0.45) / (0.13 * Math.Tanh(depthTerm));
                double hm = 0.13 * Math.Tanh(depthTerm) * Math.Tanh(fetchTerm) * (WaveW * WaveW) / Waveg;
                // Method 1 applies only when 1.5·WaveW10 < 26.5 and the fetch is below 7500. The
                // result is back-converted from an exceedance height using column 1 or 2 of the
                // SL274 table, chosen by the depth ratio.
                if (WaveWaveMethod == 1 && WaveW10 * 1.5 < 26.5 && WaveD < 7500)
                {//莆竿河道
                    double hp = 0.00625 * Math.Pow(WaveW, 1.0 / 6) * Math.Pow(Waveg * WaveD / (WaveW * WaveW), 1.0 / 3) * WaveW * WaveW / Waveg;
                    double cehp = 2;
                    int ceParaClass;
                    if (hm / 2.23 / WaveHmAverage < 0.1)
                        ceParaClass = 1;
                    else
                        ceParaClass = 2;
                    hm = hp / SylavexClassLibrary.InterPolationxy(cehp, this.WaveHpHmTableSl274_2020, ceParaClass);
                }
                else if (WaveWaveMethod == 2 && WaveW10 * 1.5 < 20 && WaveD < 20000)
                {//大型水库
                    double hp = 0.0076 * Math.Pow(WaveW, -1.0 / 12) * Math.Pow(Waveg * WaveD / (WaveW * WaveW), 1.0 / 3) * WaveW * WaveW / Waveg;
                    double cehp;
                    int ceParaClass;
                    if (Waveg * WaveD / (WaveW * WaveW) <= 250)
                        cehp = 5;
                    else
                        cehp = 10;
                    if (hm / 1.80 / WaveHmAverage < 0.1)
                        ceParaClass = 1;
                    else
                        ceParaClass = 2;
                    hm = hp / SylavexClassLibrary.InterPolationxy(cehp, this.WaveHpHmTableSl274_2020, ceParaClass);
                }
                else
                {
                    // When neither empirical method's limits are met, WaveWaveMethod is reset to 0
                    // as a side effect of reading Wavehm. Later reads of WaveLm and Wavehm then
                    // take the general branch.
                    WaveWaveMethod = 0;
                }
                return hm;
            }
        }
        #endregion

        #region    T及L

        /// <summary>
        /// Mean wave length. It starts from the deep-water value gT²/2π; with Tm = 4.438 s (hm =
        /// 1), this is about 30.75 m. When the depth is below half that value, the dispersion
        /// relation L = gT²/2π·tanh(2πH/L) is iterated until successive values differ by less than
        /// 0.0005.
        /// </summary>
        public double WaveLm
        {
            get
            {
                double lm = Waveg * WaveTm * WaveTm / (2 * Math.PI);
                if (WaveH < 0.5 * lm)
                {
                    int times = 0;
                    bool iterating = true;
                    do
                    {
                        double lmPrevious = lm;
                        double kh = 2 * Math.PI * WaveH / lm;

                        lm = Waveg * WaveTm * WaveTm / (2 * Math.PI) * Math.Tanh(kh);
                        if (Math.Abs(lm - lmPrevious) < 0.0005)
                            iterating = false;
                    } while (times++ > 10000 || iterating);
                }
                // Within the method 1 or method 2 limits, the iterated length is discarded and
                // replaced by the empirical fetch-based length.
                if (WaveWaveMethod == 1 && WaveW10 * 1.5 < 26.5 && WaveD < 7500)
                {//莆竿河道
                    lm = 0.0386 * Math.Pow(Waveg * WaveD / (WaveW * WaveW), 0.5) * (WaveW * WaveW) / Waveg;
                }
                else if (WaveWaveMethod == 2 && WaveW10 * 1.5 < 20 && WaveD < 20000)
                {//大型水库

                    lm = 0.331 * Math.Pow(WaveW, -1 / 2.15) * Math.Pow(Waveg * WaveD / (WaveW * WaveW), 1 / 3.75) * (WaveW * WaveW) / Waveg;
                }
                return lm;
            }
        }
        #endregion

        #region    累积频率对应的波高

        /// <summary>
        /// 累计频率对应绪线水深计算波重现期  _% 对应的波高
        /// </summary>
        /// <param name="cehxP">要求的重现期</param>
        public double WaveHpSL274(double cehxP)
        {
            int ceParaClass;
            if (Wavehm / WaveHmAverage < 0.1)
                ceParaClass = 1;
            else
                ceParaClass = 2;
            return Wavehm * SylavexClassLibrary.InterPolationxy(cehxP, this.WaveHpHmTableSl274_2020, ceParaClass);
        }
        //             水利行业标准       内插法
        public double WaveHpSL744(double hxP)
        {
            double zbhm = Wavehm / WaveHmAverage;
            return Wavehm * SylavexClassLibrary.LinearInterPolation(this.WaveHpHmTableSl744_2016, zbhm, hxP);
        }
        #endregion

        #region    波平均周期
        /// <summary>
        /// Mean period derived directly from the mean height. For example, hm = 4 gives 4.438·2 ≈
        /// 8.88 s.
        /// </summary>
        public double WaveTm
        {
            get
            {
                return 4.438 * Math.Pow(Wavehm, 0.5);
            }
        }
        #endregion

        #region    累积/平均数值计算   波高累积数      波高/周期关系
        ///累积/平均数值计算   波高累积数
        public double WaveHp1
        {
            get
            {
                return WaveHpSL744(1);
            }
        }

        /// <summary>
        /// Computed as π·H1%²/L divided by tanh(2πH/L), using the 1% height and the mean wave
        /// length.
        /// </summary>
        public double WaveHz
        {
            get
            {
                return Math.PI * WaveHp1 * WaveHp1 / WaveLm / Math.Tanh(2 * Math.PI * WaveH / WaveLm);
            }
        }

        /// <summary>
        /// Height at the 14% frequency, taken from the SL274 table.
        /// </summary>
        public double WaveHs
        {
            get
            {
                return WaveHpSL274(14);
            }
        }
        #endregion

        #region    波浪爬升高度的计算

        #region    正常运用情况Rp
        /// <summary>
        /// Resets the wind speed, fetch, depth and mean depth for a calculation level, then returns
        /// the run-up. The wind factor is WaveWTimes only when ceFlagConditions is set, ceDamGrade
        /// is 0 or 1, and WaveWTimes ≥ 1.5. Any other case with the flag set uses 1.5, and without
        /// the flag the factor is 1. For a level 2 above normal with ceDm = 3, the fetch grows by 6
        /// and both depths by 2.
        /// </summary>
        public double WaveCeSub(int ceDamGrade = 2, bool ceFlagConditions = false, double WaveWTimes = 2, double ceCalLevel = 0, double ceNormalWaterLevel = 0, double ceDm = 3)
        {
            //入射风速增大系数
            double cehz = 1;
            if (ceFlagConditions)
                if (ceDamGrade + 1 < 3 && WaveWTimes >= 1.5)
                    cehz = WaveWTimes;
                else
                    cehz = 1.5;

            WaveW = cehz * WaveW10;

            WaveD = WaveDe + (ceCalLevel - ceNormalWaterLevel) * ceDm;

            WaveH = WaveHNormal + (ceCalLevel - ceNormalWaterLevel);

            WaveHmAverage = WaveHmNormal + (ceCalLevel - ceNormalWaterLevel);

            double cehx;
            // Grades below 3 use the 1% run-up frequency; higher grades use 5%.
            if (ceDamGrade + 1 < 4)
            {
                cehx = (1);
            }
            else
            {
                cehx = (5);
            }
            return WaveCeRp(cehx);
        }

        /// <summary>
        /// Sets the slope coefficient before computing run-up. Waveme equals cem on a plain slope,
        /// cem·mTimes when a berm is present, or the harmonic mean of the upper and lower slopes
        /// for a multi-slope face. For example, 2 and 3 give 2/(0.5 + 0.333) = 2.4. The flags are
        /// only ever set to true here, never cleared.
        /// </summary>
        public double WaveRpInitSub(double cem, double ceKdt, double cebt = 0, int ceDamGrade = 3, bool FlagHorseRoad = false, double mTimes = 0.85, bool FlagMultiSlope = false, double tbMup = 0, double tbMdown = 0)
        {
            Wavem = cem;
            //坡面各向同性，当计算结果为马道坡降转换坡度的情况下，取等值坡度;坡面为多坡度，mTimes<1
            if (!FlagHorseRoad)
            {
                Waveme = cem;
            }
            else if (!FlagMultiSlope)
            {
                WaveFlagHorseRoad = true;
                Waveme = cem * mTimes;
            }
            else
            {
                WaveFlagHorseRoad = true;
                WaveFlagMultiSlope = true;
                Waveme = 2 / (1 / tbMup + 1 / tbMdown);
            }
            WaveKdt = ceKdt;
            Wavebt = cebt;
            return WaveCeRpSub(ceDamGrade);
        }

        public double WaveCeRpSub(int ceDamGrade = 3)
        {
            double cehx;
            if (ceDamGrade + 1 < 4)
            {
                cehx = (1);
            }
            else
            {
                cehx = (5);
            }
            return WaveCeRp(cehx);
        }

        /// <summary>
        /// Run-up for frequency ceRx, computed as the frequency ratio × mean run-up WaveRm ×
        /// wall-angle factor from WaveKbtTable. The ratio column is picked by hm/H: below 0.1 uses
        /// column 1, above 0.3 uses column 3, and the range in between uses column 2.
        /// </summary>
        public double WaveCeRp(double ceRx)
        {
            int ceParaClass;
            if (Wavehm / WaveH < 0.1)
            {
                ceParaClass = 1;
            }
            else if (Wavehm / WaveH > 0.3)
            {
                ceParaClass = 3;
            }
            else
            {
                ceParaClass = 2;
            }
            return SylavexClassLibrary.InterPolationxy(ceRx, this.WaveRpRmTable, ceParaClass) * (WaveRm) * SylavexClassLibrary.InterPolationxy(Wavebt, this.WaveKbtTable);
        }

        /// <summary>
        /// Mean run-up. Slopes with Waveme ≥ 1.5 use the steep-slope formula, and slopes ≤ 1.25 use
        /// the R0 table. Values in between blend linearly from the 1.25 result to the 1.5 result;
        /// for example, Waveme = 1.375 gives their midpoint.
        /// </summary>
        private double WaveRm
        {
            get
            {
                if (Waveme >= 1.5)
                {
                    return WaveKdt * WaveKw / Math.Sqrt(1 + Waveme * Waveme) * Math.Sqrt(Wavehm * WaveLm);
                }
                else if (Waveme <= 1.25)
                {
                    return WaveKdt * WaveKw * WaveR0 * Wavehm;
                }
                else
                {
                    double cehp = 1.25;
                    double ceh_1 = WaveKdt * WaveKw * SylavexClassLibrary.InterPolationxy(cehp, this.WaveR0Table) * Wavehm;
                    double ceh_15 = WaveKdt * WaveKw / Math.Sqrt(1 + 1.5 * 1.5) * Math.Sqrt(Wavehm * WaveLm);
                    return ceh_1 + (Waveme - 1.25) / (0.25) * (ceh_15 - ceh_1);
                }
            }
        }

        /// <summary>
        /// 　KΔ堆石护面坡的糙率渗透性系数，根据护面类型按表B1-2确定。
        /// </summary>
        /// <remarks>
        /// 护面类型      KΔ
        /// 单层砌石护面          0.50
        /// 双层砌石护面          0.60
        /// 单层栽砌石护面        0.45
        /// 混凝土单层栽砌块        0.50
        /// 钢筋混凝土板护面　       0.60
        /// 堆石护面　　　　　　　　　1.00
        /// 水工沥青混凝土　　　 　 　0.75
        /// 混凝土正方块入坡坡角30° 25° 23° 19° 18.4° 糙率系数0.54 0.49 0.47 0.44 0.425～0.43 
        /// </remarks>
        public double WaveKdt
        {
            get; set;
        }

        /// <summary>
        /// Effective slope coefficient set by WaveRpInitSub; it selects the WaveRm branch and the
        /// WaveR0 lookup.
        /// </summary>
        public double Waveme
        {
            get; set;
        }

        public double Wavem
        {
            get; set;
        }

        /// <summary>
        /// 挡浪墙前坡角度
        /// </summary>
        public double Wavebt { get; set; }

        public bool WaveFlagMultiSlope { get; set; }

        public bool WaveFlagHorseRoad { get; set; }

        /// <summary>
        /// Wind factor looked up by W/√(gH). For example, W = 20 and H = 10 give about 2.02, near
        /// the table row (2.0, 1.08).
        /// </summary>
        public double WaveKw
        {
            get
            {
                return SylavexClassLibrary.InterPolationxy(WaveW / Math.Sqrt(Waveg * WaveH), this.WaveKwTable);
            }
        }

        public double WaveR0
        {
            get
            {
                return SylavexClassLibrary.InterPolationxy(Waveme, this.WaveR0Table);
            }
        }



        #endregion

        #region    平均风壅水面高度
        /// <summary>
        /// Wind set-up computed from the wind speed squared, the fetch and the mean depth, reduced
        /// by the cosine of Wavebt taken in degrees.
        /// </summary>
        public double WaveE
        {
            get
            {
                return 3.6 * Math.Pow(10, -6) * Math.Pow(WaveW, 2) * WaveD / (2 * Waveg * WaveHmAverage) * Math.Cos(Wavebt * Math.PI / 180);
            }
        }
        #endregion


        /// <summary>
        /// Gravitational acceleration in m/s², shared by all formulas.
        /// </summary>
        private double Waveg = 9.81;




        #region    风速系数Kz 与该系数关系曲线
        /// <summary>
        /// Each pair holds a height and its wind correction factor.
        /// </summary>
        private double[,] WaveKzTable = new double[,] { { 2.0, 1.25 }, { 5.0, 1.10 }, { 10.0, 1.00 }, { 15.0, 0.96 }, { 20.0, 0.90 } };
        #endregion



        #region   SL274-2020年校核洪水标准下 
        /// <summary>
        /// 内插法
        /// </summary>
        private double[,] WaveHpHmTableSl274_2020 = new double[,] { { 0.01,  3.42,  3.25, }, 
                                                                    { 0.1,   2.97 ,  2.82 }, 
                                                                    { 1,	 2.42,	 2.30 },
                                                                    { 2,	 2.23,	 2.13 },
                                                                    { 4 ,	 2.02,	 1.93 },
                                                                    { 5,	 1.95,	 1.87 },
                                                                    { 10,	 1.71,	 1.64 },
                                                                    { 14,	 1.60,	 1.54 },
                                                                    { 20,	 1.43,	 1.38 }, 
                                                                    { 50 ,	 0.94,	 0.95 },
                                                                    { 90  ,	 0.37,	 0.43 } };
        #endregion


        #region   SL744-2016年水利行业标准下Hp/Hm
        /// <summary>
        /// 内插法
        /// </summary>
        private double[,] WaveHpHmTableSl744_2016 = new double[,] { { -1, 0.10,  1,  2,  3,  4,  5,  10,  13, 14,  20,  50 },
                                                                 {  0,   2.97, 2.42, 2.23, 2.11, 2.02 , 1.95, 1.71,  1.61,  1.58,  1.43,  0.94},
                                                                 {  0.1,  2.70, 2.26, 2.09, 2.00, 1.92, 1.87, 1.65, 1.56,  1.54, 1.41 , 0.96 },
                                                                 {  0.2,  2.46, 2.09,  1.96,  1.88,  1.81,  1.76,  1.59,  1.51,  1.49,  1.37,  0.98 },
                                                                 {  0.3,  2.23,  1.93,  1.82,  1.76,  1.70, 1.66, 1.52, 1.45,  1.43,  1.34,  1.00 },
                                                                 {  0.4,  2.01, 1.78,  1.68,  1.64, 1.60, 1.56, 1.44, 1.39, 1.38, 1.30,  1.01 },
                                                                 {  0.5, 1.80,  1.63,  1.56,  1.52,  1.49,  1.46,  1.37,  1.33, 1.32, 1.25,  1.01 } };
        #endregion





        #region    平均爬高系数RmTable _ %设计爬高计算式的系数

        /// <summary>
        /// 平均爬高计算式的系数   沿线水深    m         该系数关系曲线
        /// </summary>
        private double[,] WaveRpRmTable = new double[,] { { 0.10, 2.66, 2.44, 2.13 },
                                                       { 1.0, 2.23, 2.08, 1.86 },
                                                       { 2.0, 2.07, 1.94, 1.76 },
                                                       { 4.0, 1.90, 1.80, 1.65 },
                                                       { 5.0, 1.84, 1.75, 1.61 },
                                                       { 10.0, 1.64, 1.57, 1.48 },
                                                       { 14.0, 1.53, 1.48, 1.39 },
                                                       { 20.0, 1.39, 1.36, 1.31 },
                                                       { 30.0, 1.22, 1.21, 1.19 },
                                                       { 50.0, 0.96, 0.97, 0.99 },
                                                      };
        #endregion


        #region    糙率渗透性系数KwTable 与该系数关系曲线
        /// <summary>
        ///  糙率渗透性系数KwTable 与该系数关系曲线
        /// </summary>
        private double[,] WaveKwTable = new double[,] { { 1.0, 1.00 }, { 1.5, 1.02 }, { 2.0, 1.08 }, { 2.5, 1.16 }, { 3.0, 1.22 }, { 3.5, 1.25 }, { 4.0, 1.28 }, { 5.0, 1.30 } };
        #endregion



        #region    设计爬高计算式的系数R0  belta_x   m_e的关系曲线
        private double[,] WaveR0Table = new double[,] { { 0, 1.24 }, { 0.5, 1.45 }, { 1.0, 2.20 }, { 1.25, 2.50 } };
        #endregion

        #region    挡浪墙前坡角1°    0.98      色图10°
        /// <summary>
        /// Each pair holds a wall angle in degrees and the factor applied to run-up.
        /// </summary>
        private double[,] WaveKbtTable = new double[,] { { 0, 1.00 }, { 10, 0.98 }, { 20, 0.96 }, { 30, 0.92 }, { 40, 0.87 }, { 50, 0.82 }, { 60, 0.76 } };
        #endregion

        #endregion
        #endregion
        #endregion


    }
}
