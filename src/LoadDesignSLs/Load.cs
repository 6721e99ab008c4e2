using System;
using Sylavex.ClassLibrary;
using System.Text.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace Sylavex.EngineeringService.LoadDesignSLs;

/// <summary>
/// 单个荷载的计算类
/// </summary>
public class Load
{

    public Guid? CalculationID { get; set; }
    /// <summary>
    /// 荷载序列
    /// </summary>
    public int Num { get; set; }
    /// <summary>
    /// 荷载名称
    /// </summary>
    public string ForceName { get; set; } = null!;
    /// <summary>
    /// 荷载类型
    /// </summary>
    public int ForceType { get; set; }

    #region 荷载值
    /// <summary>
    /// 起点A到荷载核心的距离，是集中力的距离，是集中力偶矩的距离，是均布荷载起点的距离
    /// </summary>
    public double DistOA { get; set; }
    /// <summary>
    ///  荷载核心到分布荷载末尾的距离，是均布荷载末尾的距离
    /// </summary>
    public double DistAB { get; set; }
    /// <summary>
    /// 起点A到终点B的总距离（DistOB的值=DistOA+DistAB）
    /// </summary>
    public double DistOB
    {
        get
        {
            // Derived only, so change DistOA or DistAB to move the end point.
            return DistOA + DistAB;
        }
    }

    /// <summary>
    /// 起点A的荷载集度
    /// </summary>
    public double ForceAValue { get; set; }
    /// <summary>
    /// 终点B的荷载集度
    /// </summary>
    public double ForceBValue { get; set; }
    /// <summary>
    /// 集中力大小
    /// </summary>
    public double ForceSingleValue { get; set; }
    /// <summary>
    /// 集中力偶力矩，沿顺时针为正方向
    /// </summary>
    public double ForceM { get; set; }
    #endregion
    #region 水平夹角，顺时针为正方向
    /// <summary>
    /// 力F大小
    /// </summary>
    public double F
    {
        get
        {
            // 0 takes the point value, 1 converts the couple, 2 is uniform over DistAB, and any
            // other value is trapezoidal. For example, ForceAValue 2, ForceBValue 4 and DistAB 3
            // give (2 + 4)/2 × 3 = 9.
            if (ForceType == 0) return ForceSingleValue;
            else if (ForceType == 1)
            {
                // A zero DistOA is replaced by 0.1 so there is no division by zero. For example,
                // ForceM 5 at DistOA 0 gives F 50.
                return ForceM / (DistOA == 0 ? 0.1 : DistOA);
            }
            else if (ForceType == 2) return ForceAValue * DistAB;
            else return (ForceAValue + ForceBValue) / 2 * DistAB;
        }
    }

    /// <summary>
    /// 力的角度
    /// </summary>
    public double Angle { get; set; }
    /// <summary>
    /// 是否在岸墙模型中，自动计算力的角度
    /// </summary>
    public bool FlagArmforceAutoCal { get; set; } = false;
    /// <summary>
    /// 力的角度
    /// </summary>
    public double Radian
    {
        get
        {
            // Angle is in degrees. At 90, Fy equals F and Fx is only near zero, because Math.Cos
            // does not return exactly 0.
            return Angle * Math.PI / 180.0;
        }
    }
    /// <summary>
    /// 水平方向的力
    /// </summary>
    public double Fx
    {
        get
        {
            return F * Math.Cos(Radian);

        }
    }
    /// <summary>
    /// 垂直方向的力
    /// </summary>
    public double Fy
    {
        get { return F * Math.Sin(Radian); }
    }
    /// <summary>
    /// 转动力矩臂长
    /// </summary>
    public double Lx { get; set; }
    /// <summary>
    /// 转动力矩臂长
    /// </summary>
    public double Ly { get; set; }
    /// <summary>
    /// 总力矩
    /// </summary>
    public double M
    {
        get
        {
            // For a couple, M is ForceM itself, so Lx and Ly have no effect.
            if (ForceType == 1) return ForceM;
            else
                return Mx + My;
        }
    }
    /// <summary>
    /// Fx的力矩,（顺时针为正）
    /// </summary>
    public double Mx
    {
        get { return Fx * Lx; }
    }
    /// <summary>
    /// Fy的力矩，（顺时针为正）
    /// </summary>
    public double My
    {
        get { return Fy * Ly; }
    }
    #endregion


    /// <summary>
    /// 备注
    /// </summary>
    public string Remarks { get; set; } = null!;
}
