/*
 * Holds one row of result values as settable properties with no logic, so every value, including
 * strings left null by default, is filled in by the code that creates it.
 */
using System;

namespace Sylavex.EngineeringService.TunnelStructures;

/// <summary>
/// 计算结果表
/// </summary>
public class TunnelResult
{
    public Guid ID { get; set; }
    /// <summary>
    /// Nullable, so a result row can exist with no linked calculation ID.
    /// </summary>
    public Guid? CalculationID { get; set; }
    public int Num { get; set; }
    public string RockType { get; set; }
    public string Condition { get; set; }
    public string Part { get; set; }
    public int Number { get; set; }
    public double N { get; set; }
    public double Q { get; set; }
    public double M { get; set; }
    public double U { get; set; }
    public double V { get; set; }
    public double O { get; set; }

}
