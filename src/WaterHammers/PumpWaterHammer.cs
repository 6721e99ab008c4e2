/*
 * Simulates a water-hammer transient along one pipeline of n reaches, with a pump station or an
 * upstream reservoir at node 0 and a surge tank or a closing valve at node n, chosen by Condition.
 * PwhSub calls Calculate, then copies the recorded rows into hrList through jgshow. Calculate
 * derives the pipe constants from the public inputs and builds a steady initial profile. It then
 * steps in time: upstream boundary, interior nodes, downstream boundary, then a copy of new values
 * over old ones. The boundary methods and Calculate share many private fields (i, ij, bt, v, cp,
 * cm, m and the history values), so the order of these calls matters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Sylavex.ClassLibrary;

namespace Sylavex.EngineeringService.WaterHammers
{
    //水锤计算结果
    public class PumpWaterHammerResult
    {
        public Guid ID { get; set; }

        public Guid? CalculationID { get; set; }

        /// <summary>
        /// 编号，从1开始
        /// </summary>
        public int Num { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public double time { get; set; }
        /// <summary>
        /// jgshow fills L0, L2, L4, L6, L8 and L10 from result columns 1 to 6 in order. With one
        /// pump type these are bt, v, q[0], h[0], h[2] and h[4]; with two types they are bt, v,
        /// btj, vj, q[0] and h[0].
        /// </summary>
        public double L0 { get; set; }
        public double L1 { get; set; }
        public double L2 { get; set; }
        public double L3 { get; set; }
        public double L4 { get; set; }
        public double L5 { get; set; }
        public double L6 { get; set; }
        public double L7 { get; set; }
        public double L8 { get; set; }
        public double L9 { get; set; }
        public double L10 { get; set; }

        /// <summary>
        /// Receives result column 7, which is the head at the last node h[n] in both column
        /// layouts.
        /// </summary>
        public double tau { get; set; }
    }

    /// <summary>
    /// 泵站水锤
    /// </summary>
    public class PumpWaterHammer
    {
        public Guid ID { get; set; }
        public Guid? CalculationID { get; set; }

        public Guid? CalculationPumpWaterHammerResultID { get; set; }

        /// <summary>
        /// 结果列表
        /// </summary>
        [NotMapped]
        public List<PumpWaterHammerResult> PwhResultList { get; set; }


        #region PwhSub
        /// <summary>
        /// 按前端传过来的条件计算结果
        /// </summary>
        public void PwhSub()
        {
            // Calculate returns 1 on success and 2 when the pump boundary fails. On failure the
            // list is emptied, so no rows from an earlier run survive.
            if (Calculate() == 1)
                jgshow();
            else
                hrList.Clear();
            // Assigns the same list object, not a copy, so later jgshow calls change PwhResultList
            // too.
            PwhResultList = hrList;
        }
        #endregion

        #region 公共属性

        /// <summary>
        /// 判断是否自动计算f
        /// </summary>
        public bool fCalculateFlag { get; set; }
        /// <summary>
        /// 管道糙率
        /// </summary>
        public double CoefficientOfRoughness { get; set; }
        public double f
        {
            get
            {
                if (fCalculateFlag && CoefficientOfRoughness != 0)
                {
                    // Manning-type conversion with hydraulic radius d/4 of a full round pipe. With
                    // roughness 0.013 and d = 1: (0.25)^(1/6) = 0.794, A = 61.05 and f =
                    // 8·9.807/61.05² ≈ 0.0211.
                    double A = 1.0 / CoefficientOfRoughness * Math.Pow((d / 4), 1.0 / 6.0);
                    return 8 * g / A / A;
                }
                else
                    return _f;
            }
            // The setter always stores _f, but the stored value is only returned while automatic
            // calculation is off or the roughness is 0.
            set => _f = value;
        }
        private double _f;
        /// <summary>
        /// 管道直径
        /// </summary>
        public double d { get; set; } = 0;

        /// <summary>
        /// 管道壁厚
        /// </summary>
        public double WallThickness { get; set; } = 0;

        public double a
        {
            get
            {
                if (FlagaCalculate && WallThickness > 0)
                {
                    // The factor 1000 means WallThickness is in units one thousandth of those of
                    // d. For TubeType 0, d = 1 and WallThickness = 10: sqrt(ew/rho) ≈ 1435.2, the
                    // second root is sqrt(1 + 1.05) ≈ 1.432, so a ≈ 1002.
                    return
                     Math.Sqrt(ew / rho)
                  / Math.Sqrt(1.0 + ew * d / epipe / WallThickness * 1000);
                }
                else
                    return _a;
            }
            // Like f, the stored _a is ignored while FlagaCalculate is set and WallThickness is
            // positive.
            set => _a = value;
        }

        /// <summary>
        /// 判断是否自动计算波速a
        /// </summary>
        public bool FlagaCalculate { get; set; }

        private double _a;

        /// <summary>
        /// 管道材料类型
        /// </summary>
        public int TubeType { get; set; }
        public double epipe
        {
            get
            {
                // TubeType 0, 1 and 2 return fixed moduli, and setting epipe has no effect for
                // them. Any other value falls back to the stored _epipe.
                switch (TubeType)
                {
                    case 0:
                        return 1.961e11;
                    case 1:
                        return 9.81e10;
                    case 2:
                        return 1.961e10;
                    default:
                        return _epipe;
                }
            }
            set => _epipe = value;
        }
        private double _epipe;
        /// <summary>
        /// 管线长度
        /// </summary>
        public double PipeLength { get; set; } = 0;
        /// <summary>
        /// 时间步长
        /// </summary>
        public double tm { get; set; }

        /// <summary>
        /// 输出水锤模拟结果时间间隔
        /// </summary>
        public int jp { get; set; }

        #endregion

        #region 泵站段
        /// <summary>
        /// 泵台数
        /// </summary>
        public int NumberOfPumpOne { get; set; }
        /// <summary>
        /// qn multiplies v and NumberOfPumpOne to give flow, hn scales the head curve wh, and nn
        /// enters Ns and c3.
        /// </summary>
        public double qn { get; set; }
        public double hn { get; set; }
        public double nn { get; set; }

        /// <summary>
        /// mn and gd are read only in c3 = π·gd·nn/(60·g·mn·dt), the speed-change term of the
        /// torque balance.
        /// </summary>
        public double mn { get; set; }
        public double gd { get; set; } = 0;

        public double Ns
        {
            get
            {
                // Returns 0 for hn = 0 instead of dividing. For nn = 1450, qn = 0.5 and hn = 30:
                // 3.65·1450·0.707/12.82 ≈ 292.
                if (hn != 0)
                    return 3.65 * nn * Math.Sqrt(qn) / Math.Pow(hn, 0.75);
                else
                    return 0;
            }
        }
        /// <summary>
        /// 是否有两种类型泵
        /// </summary>
        public bool FlagTwoPumpTpye { get; set; }
        /// <summary>
        /// //另外一种类型泵台数；如只有一种类型的泵，不用管这个
        /// </summary>
        public int NumberOfPumpTwo { get; set; }
        /// <summary>
        /// Second pump type, mirroring qn, hn, nn, mn and gd. These enter the flow and the boundary
        /// equations only when FlagTwoPumpTpye is set.
        /// </summary>
        public double qnj { get; set; }
        public double hnj { get; set; }
        public double nnj { get; set; }

        public double mnj { get; set; }
        public double gdj { get; set; } = 0;
        public double Nsj
        {
            get
            {
                // Same formula as Ns, with 0 returned when hnj is 0.
                if (hnj != 0)
                    return 3.65 * nnj * Math.Sqrt(qnj) / Math.Pow(hnj, 0.75);
                else
                    return 0;
            }
        }
        #endregion

        #region 停泵、变流量工况
        /// <summary>
        /// 计算工况 0：上游水库与末端阀门，1：泵站与末端调压塔
        /// </summary>
        public int Condition { get; set; } = 0;
        /// <summary>
        /// 是否设置了缓闭阀
        /// </summary>
        public bool SlowClosingValveFlag { get; set; } = false;
        /// <summary>
        /// 常开蝶阀阻力系数
        /// </summary>
        public double kk { get; set; } = 0;
        /// <summary>
        /// 常开蝶阀直径
        /// </summary>
        public double d1 { get; set; } = 0;
        #endregion
        #region 管道断面首端参数（上游库水位）
        /// <summary>
        /// For Condition 0 this is es, and the fixed upstream head is this level minus
        /// downstreamValveLevel.
        /// </summary>
        public double ReservoirWaterLevel { get; set; }
        #endregion
        #region 末端快关阀
        public double downstreamValveLevel { get; set; } = 0;
        /// <summary>
        /// Closure time of the downstream valve. Its opening falls linearly from 1 at time 0 to 0
        /// at this time and stays 0 afterwards.
        /// </summary>
        public double downstreamValveTs { get; set; }

        private double d1area
        {
            get
            {
                return Math.PI / 4 * d1 * d1;
            }
        }
        private double dh
        {
            get
            {
                // Head loss of kk at one pump's rated flow qn through the area of d1. It is 0 when
                // d1 is 0, which removes the valve-loss terms from c2 and the pump equations.
                if (d1area != 0)
                    return (kk * qn * qn) / (2 * g * d1area * d1area);
                else
                    return 0;

            }
        }
        #endregion
        #region 末端调压塔
        /// <summary>
        /// 末端阀门相对开度
        /// </summary>
        private double downstreamValveTa;
        #endregion
        #region 末端液位恒定情况

        /// <summary>
        /// 泵站机组安装高程
        /// </summary>
        public double PumpInstallationElevation { get; set; }
        /// <summary>
        /// 另一种类型泵站机组安装高程
        /// </summary>
        public double PumpInstallationElevationj { get; set; }

        /// <summary>
        /// 调压塔水位
        /// </summary>
        public double SurgeTankWaterLevel { get; set; } = 0;
        /// <summary>
        /// 调压塔断面积
        /// </summary>
        public double SurgeTankWaterArea { get; set; } = 0;
        /// <summary>
        /// 调压塔最大水位
        /// </summary>
        public double SurgeTankWaterMaxWaterLevel { get; set; } = 0;
        /// <summary>
        /// 调压塔最小水位
        /// </summary>
        public double SurgeTankWaterMinWaterLevel { get; set; } = 0;
        #endregion

        #region  计算结果

        /// <summary>
        /// 计算结果
        /// </summary>
        /// <returns>计算状态，1表示成功，2表示失败</returns>
        public int Calculate()
        {
            // Resets the pump speed and flow ratios to 1, so a repeated call starts from the same
            // guess.
            v = 1.0;
            vj = 1.0;
            bt = 1.0;
            btj = 1.0;
            area = Math.PI / 4.0 * d * d;
            // A wave crosses one reach per step. With L = 1000, n = 10 and a = 1000, dt = 0.1. n
            // must be at most 10 because h, q, hp and qp hold 11 entries.
            dt = PipeLength / n / a;
            ns = n + 1;
            // b converts flow into head on a characteristic, and r is the friction coefficient of
            // one reach for one step.
            b = a / (g * area);
            r = f * a * dt / (2 * g * d * area * area);

            //将首尾边界设置进公式
            if (Condition == 0)
            {
                es = ReservoirWaterLevel;
                el = downstreamValveLevel;
            }
            else
            {
                es = PumpInstallationElevation;
                el = SurgeTankWaterLevel;
            }
            c1 = es - el;
            // Friction head of the whole pipe at the total rated flow NumberOfPumpOne·qn. The
            // single-type time-0 Newton solve balances it against c1 and the pump head.
            c2 = n * r * NumberOfPumpOne * NumberOfPumpOne * qn * qn;
            if (SlowClosingValveFlag)
                c2 += dh;
            // Inertia terms of the torque balance; they multiply the speed change (bt − ba) over
            // one step.
            c3 = Math.PI * gd * nn / (60 * g * mn * dt);
            c3j = Math.PI * gdj * nnj / (60 * g * mnj * dt);

            time = 0;
            jgnum = 0;
            // One row is stored every jp steps. For tm = 10, dt = 0.1 and jp = 5, this gives 100/5
            // + 2 = 22 rows. The extra rows leave room for the sample at step 0 and for time
            // ending just below tm by rounding.
            jieguo = new double[(int)(tm / dt / jp) + 2, 12];
            // Starting interval on the wh/wm tables. With bt = v = 1, x = 5π/4 ≈ 3.92699, and
            // 3.92699/0.0714 truncates to 54.
            i = (int)(x / dx);
            ij = (int)(xj / dx);
            // In Condition 1 the pump state at time 0 is solved first, because qq and the initial
            // profile depend on the resulting v.
            if (Condition == 1)
            {
                if (PumpBoundaryCondition() < 0)
                    return 2;
            }
            else
                UpperReservoirBoundaryCondition();

            // Uses the field i as node index, overwriting the interval index;
            // PumpBoundaryCondition recomputes i from x in later steps. In Condition 0 the head
            // drops r·qq² per reach from c1: with c1 = 50, r = 0.01 and qq = 2, h[10] = 49.6.
            for (i = 0; i < ns; i++)
            {
                q[i] = qq;
                if (Condition == 1)
                    h[i] = -c1 + (ns - 1 - i) * r * qq * qq;
                else
                    h[i] = c1 - i * r * qq * qq;
            }
            // Seeding both history values with 1 makes the first extrapolation 2·1 − 1 give 1.
            va = 1;
            vb = 1;
            bt = 1;
            ba = 1;
            bb = 1;
            vaj = 1;
            vbj = 1;
            btj = 1;
            baj = 1;
            bbj = 1;

            double jishu = 0;


            while (time < tm)
            {
                // Stores a row when the step count is a multiple of jp, including step 0.
                if ((int)(jishu / jp) * jp == jishu)
                {
                    if (FlagTwoPumpTpye)
                    {
                        jieguo[jgnum, 0] = time;
                        jieguo[jgnum, 1] = bt;
                        jieguo[jgnum, 2] = v;
                        jieguo[jgnum, 3] = btj;
                        jieguo[jgnum, 4] = vj;
                        jieguo[jgnum, 5] = q[0];
                        jieguo[jgnum, 6] = h[0];
                        // Two-type layout: time, bt, v, btj, vj, q[0], h[0], h[n].
                        jieguo[jgnum, 7] = h[(int)n];
                        jgnum++;
                    }
                    else
                    {

                        // One-type layout: time, bt, v, q[0], h[0], h[2], h[4], h[n].
                        jieguo[jgnum, 0] = time;
                        jieguo[jgnum, 1] = bt;
                        jieguo[jgnum, 2] = v;
                        jieguo[jgnum, 3] = q[0];
                        jieguo[jgnum, 4] = h[0];
                        jieguo[jgnum, 5] = h[2];
                        jieguo[jgnum, 6] = h[4];
                        jieguo[jgnum, 7] = h[(int)n];
                        jgnum++;
                    }
                }
                time = time + dt;
                jishu++;
                // The relative opening ta at the new time comes from timetuTable. Only the pump
                // boundary reads it, and only when SlowClosingValveFlag is set.
                ta = SylavexClassLibrary.LinearInterPolation(timetuTable, 1, time);
                // Boundaries must run before the copy at the end of the step, because they read
                // the old h and q of the neighbouring node.
                if (Condition == 1)
                {
                    if (PumpBoundaryCondition() < 0)
                        return 2;
                }
                else
                    UpperReservoirBoundaryCondition();
                for (i = 1; i < n; i++)
                {
                    // cp comes along the characteristic from the left neighbour and cm from the
                    // right one. For cp = 100, cm = 90 and b = 50: hp = 95 and qp = 0.1.
                    cp = h[i - 1] + q[i - 1] * (b - r * Math.Abs(q[i - 1]));
                    cm = h[i + 1] - q[i + 1] * (b - r * Math.Abs(q[i + 1]));
                    hp[i] = 0.5 * (cp + cm);
                    qp[i] = (cp - hp[i]) / b;
                }
                if (Condition == 1)
                    downstreamSurgeTankBoundaryCondition();
                else
                    downstreamValveBoundaryCondition();
                // Shifts the two-step history used for extrapolation. vb must take va before va
                // takes v. m keeps this step's torque for the next step's averaged torque
                // equation.
                vb = va;
                va = v;
                bb = ba;
                ba = bt;
                m = (bt * bt + v * v) * (b0 + b1 * x);

                vbj = vaj;
                vaj = vj;
                bbj = baj;
                baj = btj;
                mj = (btj * btj + vj * vj) * (b0j + b1j * xj);

                // Copies the new values only after both boundaries have read the old ones.
                for (i = 0; i < ns; i++)
                {
                    q[i] = qp[i];
                    h[i] = hp[i];
                }

            }
            // The text lists the first 8 columns of each row with three decimals. It is written to
            // jieguom.txt in the current directory, which FileMode.Create replaces on every run.
            string text = "  t      b      v     bj     vj      q     h0      h7\r\n";
            System.IO.FileStream fs;
            System.IO.StreamWriter sw;
            for (int i = 0; i < jgnum; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    text += jieguo[i, j].ToString("0.000");
                    text += "  ";
                }
                text += "\r\n";
            }
            // Drops the last character, the final newline.
            text = text.Substring(0, text.Length - 1);

            fs = new System.IO.FileStream("jieguom.txt", System.IO.FileMode.Create);
            sw = new System.IO.StreamWriter(fs);
            //开始写入
            sw.Write(text);
            //清空缓冲区
            sw.Flush();
            //关闭流
            sw.Close();
            fs.Close();
            return 1;
        }

        /// <summary>
        /// Returns 1 on success. It returns −1 when the interval search at time 0 does not settle,
        /// −2 when Newton steps do not converge, and −3 when the later interval search does not
        /// settle.
        /// </summary>
        private int PumpBoundaryCondition()
        {
            if (time == 0)
            {
                int k = 0;
                bool intervalChanged = true;
                do
                {
                    // Straight line through wh[i] and wh[i+1], so the head curve at angle x is a0
                    // + a1·x. For wh values 0.5 and 0.6, a1 = 0.1/0.0714 ≈ 1.40.
                    a1 = (wh[i + 1] - wh[i]) / dx;
                    a0 = wh[i + 1] - a1 * (i + 1) * dx;

                    //泵转速与流量关系：f=f(q,n)
                    a1j = (wh[ij + 1] - wh[ij]) / dx;
                    a0j = wh[ij + 1] - a1j * (ij + 1) * dx;
                    int kj;
                    bool iterating = true;
                    // At most 8 Newton steps. The operator & on two bools gives the same result as
                    // &&.
                    for (kj = 0; kj < 8 & iterating; kj++)
                    {

                        if (FlagTwoPumpTpye)
                        {
                            // Two unknowns, v and vj, share one pipe friction term through qq.
                            // Each step solves the 2×2 linear system by Cramer's rule with det.
                            double val1 = c1 + hn * (bt * bt + v * v) * (a0 + a1 * x) - n * r * qq * qq;
                            double val2 = hn * (2 * v * (a0 + a1 * x) + a1) - 2 * n * r * NumberOfPumpOne * qn * qq;
                            double val3 = -2 * n * r * NumberOfPumpTwo * qnj * qq;
                            double valj1 = c1 + hnj * (btj * btj + vj * vj) * (a0j + a1j * xj) - n * r * qq * qq;
                            double valj2 = -2 * n * r * NumberOfPumpOne * qn * qq;
                            double valj3 = hnj * (2 * vj * (a0j + a1j * xj) + a1j) - 2 * n * r * NumberOfPumpTwo * qnj * qq;
                            double det = val2 * valj3 - val3 * valj2;
                            double dv = (valj1 * val3 - val1 * valj3) / det;
                            double dvj = (val1 * valj2 - valj1 * val2) / det;
                            v = v + dv;
                            vj = vj + dvj;
                            if (Math.Abs(dv) + Math.Abs(dvj) < 0.0002)
                                iterating = false;
                        }
                        else
                        {
                            // Residual of the steady head balance: static head plus pump head
                            // hn·(bt²+v²)·WH(x) minus pipe friction c2·v². val2 is its derivative
                            // in v, including the slope a1 of the curve.
                            double val1 = c1 + hn * (bt * bt + v * v) * (a0 + a1 * x) - c2 * v * v;
                            double val2 = hn * (2 * v * (a0 + a1 * x) + a1) - 2 * c2 * v;
                            double deltav = -val1 / val2;
                            v = v + deltav;
                            if (Math.Abs(deltav) < 0.0002)
                                iterating = false;
                        }
                    }

                    // A new v moves x, and x may cross into another table interval. In that case
                    // the interval is adopted and the solve repeated. The check k++ > 6 makes the
                    // eighth pass return −1, even if the interval has just settled.
                    ii = (int)(x / dx);
                    iij = (int)(xj / dx);


                    if (ii == i && iij == ij)
                        intervalChanged = false;
                    else
                    {
                        i = ii;
                        ij = iij;
                    }
                    if (k++ > 6)
                        return -1;
                } while (intervalChanged);
                // Torque curve line and the torque m at the solved point. The first transient step
                // needs them for its averaged torque equation.
                b1 = (wm[i + 1] - wm[i]) / dx;
                b0 = wm[i + 1] - b1 * (i + 1) * dx;
                m = (bt * bt + v * v) * (b0 + b1 * x);

                b1j = (wm[ij + 1] - wm[ij]) / dx;
                b0j = wm[ij + 1] - b1j * (ij + 1) * dx;
                mj = (btj * btj + vj * vj) * (b0j + b1j * xj);
            }
            else
            {
                // cm carries the old head and flow of node 1 back to the pump. The guesses for bt
                // and v extrapolate linearly, e.g. ba = 0.9 and bb = 0.95 give bt = 0.85.
                cp = es;
                cm = h[1] - q[1] * (b - r * Math.Abs(q[1]));
                bt = 2 * ba - bb;
                v = 2 * va - vb;

                btj = 2 * baj - bbj;
                vj = 2 * vaj - vbj;

                int k = 0;
                bool intervalChanged = true;

                do
                {
                    // The head and torque lines are rebuilt for the interval of the current guess
                    // before each Newton run.
                    i = (int)(x / dx);
                    a1 = (wh[i + 1] - wh[i]) / dx;
                    a0 = wh[i + 1] - a1 * (i + 1) * dx;
                    b1 = (wm[i + 1] - wm[i]) / dx;
                    b0 = wm[i + 1] - b1 * (i + 1) * dx;

                    ij = (int)(xj / dx);

                    a1j = (wh[ij + 1] - wh[ij]) / dx;
                    a0j = wh[ij + 1] - a1j * (ij + 1) * dx;
                    b1j = (wm[ij + 1] - wm[ij]) / dx;
                    b0j = wm[ij + 1] - b1j * (ij + 1) * dx;


                    // This local counter hides the property kk inside this method. dh still reads
                    // the property.
                    int kk = 0;
                    bool iterating = true;
                    do
                    {
                        if (FlagTwoPumpTpye)
                        {
                            // Four unknowns (bt, v, btj, vj) and four residuals: a head balance
                            // for each type against the pipe, and a torque balance for each type.
                            // The expanded determinants below give the Newton corrections.
                            double val1 = es - cm - b * qq + hn * (bt * bt + v * v) * (a0 + a1 * x);
                            double val1j = es - cm - b * qq + hnj * (btj * btj + vj * vj) * (a0j + a1j * xj);
                            double val2 = (bt * bt + v * v) * (b0 + b1 * x) + m + c3 * (bt - ba);
                            double val2j = (btj * btj + vj * vj) * (b0j + b1j * xj) + mj + c3j * (btj - baj);
                            double val3 = hn * (2 * bt * (a0 + a1 * x) - a1 * v);
                            double val4 = -b * NumberOfPumpOne * qn + hn * (2 * v * (a0 + a1 * x) + a1 * bt);
                            double val5 = -b * NumberOfPumpTwo * qnj;
                            double val6 = hnj * (2 * btj * (a0j + a1j * xj) - a1j * vj);
                            double val4j = -b * NumberOfPumpOne * qn;
                            double val5j = -b * NumberOfPumpTwo * qnj + hnj * (2 * vj * (a0j + a1j * xj) + a1j * btj);
                            double val7 = 2 * bt * (b0 + b1 * x) - b1 * v + c3;
                            double val8 = 2 * v * (b0 + b1 * x) + b1 * bt;
                            double val7j = 2 * btj * (b0j + b1j * xj) - b1j * vj + c3j;
                            double val8j = 2 * vj * (b0j + b1j * xj) + b1j * btj;
                            double det = val3 * val8 * (val6 * val8j - val5j * val7j);
                            det = det + val7 * (val4 * val5j * val7j - val5 * val4j * val7j - val4 * val6 * val8j);
                            double detbt = val5 * val8 * (val2j * val6 - val1j * val7j) - val1 * val8 * (val6 * val8j - val5j * val7j);
                            double dbt = (detbt + val2 * (val5 * val4j * val7j + val4 * val6 * val8j - val4 * val5j * val7j)) / det;
                            double detv = val7 * (val1 * val6 * val8j + val1j * val5 * val7j - val2j * val5 * val6 - val1 * val5j * val7j);
                            double dv = (val3 * (val2 * val5j * val7j - val2 * val6 * val8j) + detv) / det;
                            double detbtj = val7 * (val1j * val4 * val8j + val2j * val5 * val4j - val1 * val4j * val8j - val2j * val4 * val5j);
                            double dbtj = (val3 * (val2j * val5j * val8 + val2 * val4j * val8j - val1j * val8 * val8j) + detbtj) / det;
                            double detvj = val7 * (val1 * val4j * val7j + val2j * val4 * val6 - val1j * val4 * val7j);
                            double dvj = (val3 * (val1j * val8 * val7j - val2j * val6 * val8 - val2 * val4j * val7j) + detvj) / det;
                            v = v + dv;
                            bt = bt + dbt;
                            vj = vj + dvj;
                            btj = btj + dbtj;
                            if (Math.Abs(dv) + Math.Abs(dbt) < 0.0002 && Math.Abs(dvj) + Math.Abs(dbtj) < 0.0002)
                                iterating = false;
                        }
                        else
                        {
                            // Head balance of the pump against the pipe characteristic. With the
                            // slow-closing valve, pump head is scaled by ta² and valve loss
                            // dh·v·|v| is subtracted. val2 and val3 are its derivatives in v and
                            // bt.
                            double val1 = cp - cm - NumberOfPumpOne * b * qn * v + hn * (bt * bt + v * v) * (a0 + a1 * x);
                            if (SlowClosingValveFlag)
                                val1 = val1 * ta * ta - dh * v * Math.Abs(v);
                            double val2 = -NumberOfPumpOne * b * qn + hn * (2 * v * (a0 + a1 * x) + a1 * bt);
                            if (SlowClosingValveFlag)
                                val2 = val2 * ta * ta - 2 * dh * Math.Abs(v);
                            double val3 = hn * (2 * bt * (a0 + a1 * x) - a1 * v);
                            if (SlowClosingValveFlag)
                                val3 *= ta * ta;
                            // Torque balance: the average of the new torque and the previous m,
                            // plus the inertia term c3·(bt − ba). val5 and val6 are its
                            // derivatives in v and bt.
                            double val4 = (bt * bt + v * v) * (b0 + b1 * x) + m + c3 * (bt - ba);


                            double val5 = 2 * v * (b0 + b1 * x) + b1 * bt;
                            double val6 = 2 * bt * (b0 + b1 * x) - b1 * v + c3;
                            //如果缓闭阀未启动
                            double deltaBT;
                            double deltaV;
                            // With the valve shut, flow is forced to 0 and only the torque
                            // equation is solved for bt.
                            if (SlowClosingValveFlag && ta <= 0)
                            {
                                deltaBT = -val4 / val6;
                                deltaV = 0;
                                v = 0;
                            }
                            else
                            {
                                // Eliminates deltaV from the two linearised equations to get
                                // deltaBT, then back-substitutes.
                                deltaBT = (val4 / val5 - val1 / val2) / (val3 / val2 - val6 / val5);
                                deltaV = -val1 / val2 - deltaBT * val3 / val2;
                            }

                            v = v + deltaV;
                            bt = bt + deltaBT;
                            if (Math.Abs(deltaV) + Math.Abs(deltaBT) < 0.0002)
                                iterating = false;
                        }

                        // Allows 11 Newton steps before returning −2.
                        if (kk < 10)
                            kk = kk + 1;
                        else
                            return -2;
                    } while (iterating);


                    ii = (int)(x / dx);
                    iij = (int)(xj / dx);


                    if (ii == i && iij == ij)
                        intervalChanged = false;
                    else
                    {
                        i = ii;
                        ij = iij;
                    }
                    if (k++ > 6)
                        return -3;
                } while (intervalChanged);
                // The total flow from the updated v fixes node 0. The head follows from the cm
                // characteristic.
                qp[0] = qq;
                hp[0] = cm + b * qp[0];
            }
            return 1;
        }

        private void UpperReservoirBoundaryCondition()
        {
            if (time == 0)
            {
                // The head is fixed at the reservoir level above downstreamValveLevel. At time 0
                // the flow is the qq set by the caller; later steps take it from the cm
                // characteristic.
                hp[0] = ReservoirWaterLevel - downstreamValveLevel;
                qp[0] = qq;
            }
            else
            {
                hp[0] = ReservoirWaterLevel - downstreamValveLevel;
                cm = h[1] - q[1] * (b - r * Math.Abs(q[1]));
                qp[0] = (hp[0] - cm) / b;
            }
        }

        private void downstreamValveBoundaryCondition()
        {
            if (time > downstreamValveTs)
                downstreamValveTa = 0;
            else
                downstreamValveTa = 1 - time / downstreamValveTs;


            cp = h[n - 1] + q[n - 1] * (b - r * Math.Abs(q[n - 1]));
            // Valve coefficient taken from the steady flow qq under the full head es − el, so es
            // must exceed el.
            double qv = qq / Math.Sqrt(2 * g * (es - el));
            double pn = downstreamValveTa * qv;
            // Positive root of qp² = 2g·pn²·(cp − b·qp), combining orifice flow with the C+
            // characteristic. For a shut valve, pn = 0 gives qp = 0 and hp = cp.
            qp[ns - 1] = -pn * pn * g * b + pn * Math.Sqrt(pn * pn * g * g * b * b + 2 * g * cp);
            hp[ns - 1] = cp - b * qp[ns - 1];
        }

        private void downstreamSurgeTankBoundaryCondition()
        {
            // Fixed head at the tank relative to the pump elevation. Flow follows from the C+
            // characteristic of node n−1.
            hp[ns - 1] = SurgeTankWaterLevel - PumpInstallationElevation;
            cp = h[n - 1] + q[n - 1] * (b - r * Math.Abs(q[n - 1]));
            qp[ns - 1] = (cp - hp[ns - 1]) / b;
        }

        #endregion

        #region 定义参数
        /// <summary>
        /// Number of reaches; there are n+1 nodes. n must be at most 10 to fit the node arrays.
        /// </summary>
        public byte n { get; set; }


        /// <summary>
        /// ew and rho enter only the computed wave speed. dx is the angle step between consecutive
        /// entries of wh and wm.
        /// </summary>
        private double ew = 2.059e9;
        private double rho = 999.6;
        private double dx = 0.0714;
        private double g = 9.807;
        /// <summary>
        /// Looked up at the current time to give ta.
        /// </summary>
        private double[,] timetuTable = new double[,] {{-1, 0,1.5,3,4.5,6,7.5,9,10.5,12,13.5,15,16.5,18},
        {1,1,0.5,0.2,0.07,0.05,0.04,0.03,0.02,0.015,0.01,0.006,0.004,0}};



        //数组定义
        private double[] wh = new double[]{ 0.634,0.643,0.646,0.64,0.629,0.613,0.595,0.575,0.552,0.533,0.516,0.505,0.504,0.51,
        0.512,0.522,0.539,0.559,0.58,0.601,0.63,0.662,0.692,0.722,0.753,0.782,0.808,0.832,0.857,0.879,0.904,0.93,0.959,
        0.996,1.027,1.06,1.09,1.124,1.165,1.204,1.238,1.258,1.271,1.282,1.288,1.281,1.26,1.225,1.172,1.107,1.031,0.942,
        0.842,0.733,0.617,0.5,0.368,0.24,0.125,0.011,-0.102,-0.168,-0.255,-0.342,-0.423,-0.494,-0.556,-0.62,-0.655,-0.67,
        -0.67,-0.66,-0.655,-0.64,-0.6,-0.57,-0.52,-0.47,-0.43,-0.36,-0.275,-0.16,-0.04,0.13,0.295,0.43,0.55,0.62,0.634,
        0.643};

        private double[] wm = new double[]{-0.684,-0.547,-0.414,-0.292,-0.167,-0.105,-0.053,-0.012,0.042,0.097,0.156,0.227,
                0.3,0.371,0.444,0.522,0.596,0.672,0.738,0.763,0.797,0.837,0.865,0.883,0.886,0.877,0.859,0.838,0.804,0.758,0.703,
                0.645,0.583,0.52,0.454,0.408,0.37,0.343,0.331,0.329,0.338,0.354,0.372,0.405,0.45,0.486,0.52,0.552,0.579,0.603,
                0.616,0.617,0.606,0.582,0.546,0.5,0.432,0.36,0.288,0.214,0.123,0.037,-0.053,-0.161,-0.248,-0.314,-0.372,-0.58,
                -0.74,-0.88,-1,-1.12,-1.25,-1.37,-1.49,-1.59,-1.66,-1.69,-1.77,-1.65,-1.59,-1.52,-1.42,-1.32,-1.23,-1.1,-0.98,
                -0.82,-0.684,-0.547
        };
        /// <summary>
        /// Old and new head and flow per node; 11 entries fix the node limit.
        /// </summary>
        private double[] h = new double[11];
        private double[] q = new double[11];
        private double[] hp = new double[11];
        private double[] qp = new double[11];

        private double[,] jieguo;
        /// <summary>
        /// Public list rebuilt by jgshow, and shared with PwhResultList by PwhSub.
        /// </summary>
        public List<PumpWaterHammerResult> hrList = new List<PumpWaterHammerResult>();
        #endregion

        #region 中间变量
        /// <summary>
        /// v and vj are the flow ratios of the two pump types, and Calculate resets them to 1.
        /// </summary>
        public double v;
        public double vj;
        public double ta;

        private double _qq;

        /// <summary>
        /// 管道总流量
        /// </summary>
        public double qq
        {
            get
            {
                // In Condition 1 the total is computed from the ratios, so the setter has no
                // effect there. For NumberOfPumpOne = 2, qn = 0.5 and v = 0.9, qq = 0.9.
                if (Condition == 1)
                {
                    if (FlagTwoPumpTpye)
                        return NumberOfPumpOne * qn * v + NumberOfPumpTwo * qnj * vj;
                    else
                        return NumberOfPumpOne * qn * v;
                }
                else
                    return _qq;
            }
            set => _qq = value;
        }

        /// <summary>
        /// 泵全特性曲线角度
        /// </summary>
        private double x
        {
            get
            {
                // Maps the point (bt, v) to an angle in [0, 2π). bt = 0 gives 3π/2, which matches
                // the limit from either side when v > 0. bt > 0 covers (π/2, 3π/2), and bt < 0
                // covers the rest.
                if (bt == 0)
                    return 1.5 * Math.PI;
                else if (bt > 0)
                    return Math.PI + Math.Atan(v / bt);
                else
                {
                    if (v > 0)
                        return 2 * Math.PI + Math.Atan(v / bt);
                    else
                        return Math.Atan(v / bt);
                }
            }
        }

        /// <summary>
        /// 另一种类型泵全特性曲线角度
        /// </summary>
        private double xj
        {
            get
            {
                // Same mapping as x, applied to btj and vj.
                if (btj == 0)
                    return 1.5 * Math.PI;
                else if (btj > 0)
                    return Math.PI + Math.Atan(vj / btj);
                else
                {
                    if (vj > 0)
                        return 2 * Math.PI + Math.Atan(vj / btj);
                    else
                        return Math.Atan(vj / btj);
                }
            }
        }

        /// <summary>
        /// Rows stored so far in jieguo. jgshow and the file output read this many.
        /// </summary>
        int jgnum = 0;
        /// <summary>
        /// i and ii are the table intervals for the first pump type, current and newly computed.
        /// Calculate's node loops also reuse i.
        /// </summary>
        private int ns, i, ii;
        private double area;
        private double b;
        private double r;
        private double c1;
        private double c2;//c2=n*r*mm*mm*qn*qn
        private double c3;
        private double c3j;
        private double time;
        private double dt;
        //计算相关
        private double el;
        private double es;
        /// <summary>
        /// bt and btj are the speed ratios; Calculate starts them at 1.
        /// </summary>
        private double bt;
        private double btj;
        private double a1, a0;
        private double b1, b0;
        //程序中间变量，不知什么意思
        private double cp, cm;
        /// <summary>
        /// Torque of the previous step, averaged with the new torque in the transient equation.
        /// </summary>
        private double m;
        private double va, vb;
        private double ba, bb;

        //泵相关
        private int ij, iij;
        private double a1j, a0j;
        private double b1j, b0j;

        //程序中间变量，不知什么意思
        private double mj;
        private double vaj, vbj;
        private double baj, bbj;
        public bool CheckValveFlag = false;
        #endregion

        #region 定义方法
        /// <summary>
        /// 把结果保存到当前对象里
        /// </summary>
        public void jgshow()
        {
            // Rebuilds the list from jieguo. Column 0 goes to time and columns 1 to 7 to L0…L10
            // and tau, so each object gets 8 values.
            hrList.Clear();

            for (int kk = 0; kk < jgnum; kk++)
            {
                PumpWaterHammerResult line = new PumpWaterHammerResult();
                line.time = jieguo[kk, 0];
                line.L0 = jieguo[kk, 1];
                line.L2 = jieguo[kk, 2];
                line.L4 = jieguo[kk, 3];
                line.L6 = jieguo[kk, 4];
                line.L8 = jieguo[kk, 5];
                line.L10 = jieguo[kk, 6];
                line.tau = jieguo[kk, 7];
                hrList.Add(line);
            }
        }
        #endregion
    }
}
