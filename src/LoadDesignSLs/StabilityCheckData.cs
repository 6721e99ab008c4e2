/*
 * Holds one row of a stability-check output table, giving a named load's force components, lever
 * arm and moment, with string properties that format them to two decimals.
 */
using System;

namespace Sylavex.EngineeringService.LoadDesignSLs;

/// <summary>
/// 稳定计算时，输出数据表格中的数据类型
/// </summary>
public class StabilityCheckData
{
    public Guid ID { get; set; }
    public Guid? CalculationID { get; set; }
    public Guid? LoadID { get; set; }
    public Load? Load { get; set; }
    /// <summary>
    /// 序号
    /// </summary>
    public int Num { get; set; }
    /// <summary>
    /// 荷载名称
    /// </summary>
    public string ForceName { get; set; } = null!;
    public double Fx
    {
        get; set;
    }
    public double Fy
    {
        get; set;
    }
    public double L
    {
        get; set;
    }
    public double M
    {
        get; set;
    }

    /// <summary>
    /// Magnitudes of 0.001 or less show as empty, so Fx = 0.0004 gives "" while -2.5 gives "-2.50".
    /// </summary>
    public string FxDisplay
    {
        get
        {
            if (Math.Abs(Fx) > 1E-03)
                return Fx.ToString("F2");
            else
                return "";
        }
    }
    public string FyDisplay
    {
        get
        {
            if (Math.Abs(Fy) > 1E-03)
                return Fy.ToString("F2");
            else
                return "";
        }
    }
    /// <summary>
    /// The lever arm is always shown, even when zero.
    /// </summary>
    public string LDisplay { get { return L.ToString("F2"); } }
    /// <summary>
    /// M is split into two columns by sign: M = -12.3 gives MminusDisplay "12.30" and an empty
    /// MplusDisplay, while zero shows "0.00" in the plus column.
    /// </summary>
    public string MplusDisplay { get { if (M >= 0) return M.ToString("F2"); else return ""; } }
    public string MminusDisplay { get { if (M < 0) return (-M).ToString("F2"); else return ""; } }

    public string Remarks { get; set; } = null!;

}
