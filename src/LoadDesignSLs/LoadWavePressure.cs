/*
 * Computes the wave pressure Pw per unit width on a vertical wall and the height Ly where it acts.
 * PwSub hands the wind and fetch inputs to a Wave object and reads back the wavelength Lm and the
 * wave height. It then picks one of three pressure diagrams by comparing the water depth H with
 * the critical height Hcr and with half a wavelength. Each diagram is built as a closed polygon of
 * points whose centroid gives Ly. Results are written to the public properties rather than
 * returned, so read Pw and Ly only after PwSub runs.
 */
using Sylavex.ClassLibrary;
using System;
using System.Collections.Generic;

namespace Sylavex.EngineeringService.LoadDesignSLs;

public class LoadWavePressure
{
    /// <summary>
    /// 计算风向与闸前水流向夹角
    /// </summary>
    public double Beta { get; set; }
    /// <summary>
    /// 2s/10m高度上最大风速
    /// </summary>
    public double W { get; set; }
    /// <summary>
    /// 计算风向吹程 单位(m)
    /// </summary>
    public double D { get; set; }
    /// <summary>
    /// 平均波高
    /// </summary>
    public double Hm { get; set; }

    /// <summary>
    /// H is passed to Wave as WaveH and is also used as the depth in Hcr, Hz and the pressure
    /// formulas below.
    /// </summary>
    public double H { get; set; }
    /// <summary>
    /// 建筑物级别
    /// </summary>
    public int BuildingGrade { get; set; }
    /// <summary>
    /// 斜面
    /// </summary>
    public bool FlagSlope { get; set; }
    /// <summary>
    /// 坝体
    /// </summary>
    public bool FlagDam { get; set; }
    /// <summary>
    /// 底坡
    /// </summary>
    public double BottomSlope { get; set; }
    /// <summary>
    /// 水重度
    /// </summary>
    public double Gammaw { get; set; }
    /// <summary>
    /// 墙前波峰高度
    /// </summary>
    public double Hp { get; set; }
    /// <summary>
    /// 波高累积频率5%的波高
    /// </summary>
    public double Wavehm { get; set; }
    /// <summary>
    /// 波长
    /// </summary>
    public double Lm { get; set; }
    /// <summary>
    /// 波浪在壅起高度
    /// </summary>
    public double Hz { get; set; }
    /// <summary>
    /// 临界波浪高度
    /// </summary>
    public double Hcr { get; set; }
    /// <summary>
    /// 墙前水深等于0时（一般水闸），计算波浪作用于闸室迎水面上的强度
    /// </summary>
    public double Pf { get; set; }
    /// <summary>
    /// 墙底处波浪强度
    /// </summary>
    public double P0 { get; set; }
    /// <summary>
    /// 斜坡式护岸系数
    /// </summary>
    public double Lambda { get; set; }//按《水闸设计规范（SL265-2016）》附录D确定
    /// <summary>
    /// 系数
    /// </summary>
    public double Ki { get; set; }
    /// <summary>
    /// 单位宽度上的波浪压力
    /// </summary>
    public double Pw { get; set; }
    /// <summary>
    /// y值
    /// </summary>
    public double Ly { get; set; }
    /// <summary>
    /// 按《水闸设计规范（SL265-2016）》第7.2.20的条款计算，波浪静压力
    /// </summary>
    public void PwSub()
    {
        List<Point> P = new List<Point>();
        Wave w = new Wave();
        w.Wavebt = Beta;
        w.WaveW = W;
        w.WaveD = D;
        w.WaveHmAverage = Hm;
        w.WaveH = H;//最大、最小平均值波高
        Lm = w.WaveLm;// 波长(m)
        Wavehm = w.Wavehm;//平均波高(m)
        // A zero unit weight is replaced by 10, and the property itself is overwritten.
        if (Gammaw == 0)
            Gammaw = 10;
        double P_K;
        if (FlagDam)
        {
            P_K = 1;
        }
        else
        {
            // Dams use a factor of 1. Other structures look up P_K in the grade table, using
            // BuildingGrade + 1 as the key.
            P_K = SylavexClassLibrary.LinearInterPolation(pTableSl265_2016, 1, BuildingGrade + 1);
        }
        Hp = w.WaveHpSL744(P_K);//墙前波峰高度(m)
        if (FlagSlope)
        {
        }
        else
        {
            // The logarithm needs Lm > 2π·Hp. Otherwise its argument is zero or negative, and Hcr
            // becomes infinite or NaN.
            Hcr = (Lm / (4 * Math.PI)) * Math.Log((Lm + 2 * Math.PI * Hp) / (Lm - 2 * Math.PI * Hp));//临界波浪高度   式(D.0.3;P仍为壅高率P，使用式D.0.2-2与D0.3)
            Hz = Math.PI * Math.Pow(Hp, 2) / Lm / Math.Tanh(2 * Math.PI * H / Lm);//波浪在壅起高度(m)
            if (H >= Hcr)//作用在直墙建筑物上的波浪静水压力
            {
                if (H >= Lm / 2)
                {
                    Pw = (1 / 4.0) * Gammaw * Lm * (Hp + Hz);
                    // Deep-water diagram: a triangle that runs from H up to the crest H + Hz + Hp
                    // and down to H − Lm/2. It is closed by repeating the first vertex.
                    P.Add(new Point(0, H, 0));
                    P.Add(new Point(0, H + Hz + Hp, 0));
                    P.Add(new Point(-Lm * 0.5, H - 0.5 * Lm, 0));
                    P.Add(new Point(0, H, 0));
                }
                else
                {
                    // 2 / (e^x + e^-x) is 1 / cosh x, so Pf = Hp / cosh(2πH/Lm). At H = 0, Pf
                    // equals Hp, and it falls toward 0 as the depth grows.
                    Pf = Hp * 2 / (Math.Pow(Math.E, (2.0d * Math.PI * H / Lm)) + Math.Pow(Math.E, -(2.0d * Math.PI * H / Lm)));
                    Pw = (1 / 2.0) * Gammaw * ((Hp + Hz) * (H + Pf) + H * Pf);
                    P.Add(new Point());
                    P.Add(new Point(0, H + Hz + Hp, 0));
                    P.Add(new Point(-(Hz + Hp) * (H + Pf) / (H + Hz + Hp), H, 0));
                    P.Add(new Point(-Pf, 0, 0));
                    P.Add(new Point());
                }
            }
            else//(d)作用在有胸墙的直墙式建筑物上的波浪静水压力
            {
                if (H <= 1.7 * Hp)
                    Lambda = 0.6;
                else
                    Lambda = 0.5;
                Ki = SylavexClassLibrary.LinearInterPolation(KiTableSL744_2016, -1, BottomSlope);//查表D.0.4;
                P0 = Ki * Gammaw * Hp;//墙底处液压力
                // Example: Ki 1.41, Gammaw 10, Hp 1 and H 1.5 give P0 = 14.1 and Lambda 0.6 (since
                // 1.5 ≤ 1.7). Then Pw = 0.5 × 14.1 × (1.2 + 1.95) ≈ 22.2.
                Pw = (1 / 2.0) * P0 * ((1.5 - 0.5 * Lambda) * Hp + (0.7 + Lambda) * H);
                P.Add(new Point());
                P.Add(new Point(0, H + Hp, 0));
                P.Add(new Point(-P0, H, 0));
                P.Add(new Point(-0.7 * P0, H - 0.5 * Hp, 0));
                P.Add(new Point(-Lambda * P0, 0, 0));
                P.Add(new Point());
            }
            // Only the centroid's Y is kept; the area output is discarded.
            var wPoint = SylavexClassLibrary.GetAreaBaryCenterFromPoints(P, out _);
            Ly = wPoint.Y;
        }
    }

    //按《水闸设计规范（SL265-2016）》表A.1.1，确定P
    private double[,] pTableSl265_2016 = new double[,]{{-1, 1, 2, 3, 4, 5 },
                                                         { -1, 1, 2, 5, 10, 20 } };
    /// <summary>
    /// 按《水闸设计规范（SL265-2016）》表D.0.4，确定Ki
    /// </summary>
    private double[,] KiTableSL744_2016 = new double[,]{{-1, 0.1, 0.05, 1.0 / 30, 0.025, 0.02, 1.0 / 60, 0.0125, 0.01 },
                                                         { -1, 1.89, 1.61, 1.48, 1.41, 1.36, 1.33, 1.29, 1.25 } };
}
