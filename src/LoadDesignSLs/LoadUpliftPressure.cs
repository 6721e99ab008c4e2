using System;

namespace Sylavex.EngineeringService.LoadDesignSLs;

public class LoadUpliftPressure
{
    /// <summary>
    /// 水的重度
    /// </summary>
    public double GammaW { get; set; }
    /// <summary>
    /// 渗水上段水头
    /// </summary>

    public double Hup { get; set; }
    /// <summary>
    /// 渗水下段水头
    /// </summary>
    public double Hdown { get; set; }
    /// <summary>
    /// 渗水总水头
    /// </summary>
    private double H
    {
        get
        {
            return Math.Abs(Hup - Hdown);
        }
    }
    /// <summary>
    /// 计算扬压力的底宽
    /// </summary>
    public double BottomWidth { get; set; }
    /// <summary>
    /// 排水孔间距处地下水扬压力折减系数，可按《水闸设计规范（SL265-2016）》附录B”确定
    /// </summary>
    public double Alpha { get; set; }
    /// <summary>
    /// 上游段地下水扬压力折减系数，
    /// </summary>
    public double Alpha1 { get; set; }
    /// <summary>
    /// 中间段地下水扬压力折减系数，，可按《水闸设计规范（SL265-2016）》附录B”确定
    /// </summary>
    public double Alpha2 { get; set; }
    /// <summary>
    /// 下游段地下水扬压力折减系数，，可按《小型水闸设计规范（SL265-2001）》附录B”确定
    /// </summary>
    public double Alpha3 { get; set; }
    /// <summary>
    /// 排水孔间距处地下水扬压力折减系数，可按《小型水闸设计规范（SL265-2001）》附录B”确定
    /// </summary>
    public double Alphab { get; set; }
    /// <summary>
    /// 上游段地下水扬压力折减系数，，可按《小型水闸设计规范（SL265-2016）》附录B”确定
    /// </summary>
    public double Alpha1b { get; set; }
    /// <summary>
    /// 中间段地下水扬压力折减系数，，可按《小型水闸设计规范（SL265-2016）》附录B”确定
    /// </summary>
    public double Alpha2b { get; set; }
    /// <summary>
    /// 下游段地下水扬压力折减系数，可按《小型水闸设计规范（SL265-2016）》附录B”确定
    /// </summary>
    public double Alpha3b { get; set; }
    /// <summary>
    /// 地下水扬压力强度
    /// </summary>
    public double U
    {
        get; set;
    }

    /// <summary>
    /// 地下水扬压力U力臂长
    /// </summary>
    public double Lx
    {
        get; set;
    }
}
