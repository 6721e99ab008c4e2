/*
 * Computes the bending moment at any section of a cantilever fixed at its left end A (x = 0) under
 * a list of loads. MomentAt first asks CalculateReactions for the fixed-end shear and moment.
 * These come from summing each load's resultant and its moment about A. MomentAt then adds the
 * fixed-end moment, the shear times x, and each load's share to the left of x from
 * CalculateLoadMoment. Both passes keep only loads whose Angle is within 0.001 of 90 and dispatch
 * on ForceType codes 0 to 4, with any other code adding nothing; no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics.LinearAlgebra;
using Sylavex.EngineeringService.LoadDesignSLs;

namespace Sylavex.EngineeringService.ElasticFoundationBeams;

/// <summary>
/// 悬臂梁受力分析计算器
/// </summary>
public static class CantileverBeamCalculator
{
    /// <summary>
    /// Returns the shear RA as the sum of the load resultants and MA as the negated sum of their
    /// moments about A, with each distributed load reduced to its resultant at its centroid. The
    /// length argument does not enter the sums.
    /// </summary>
    private static (double force,double moment ) CalculateReactions(double length,List<Load> loads)
    {

        double totalForce = 0;
        double totalMoment = 0;
        
        // The angle filter here matches the one in MomentAt; if the two differed, the reactions
        // would not balance the loads added there and the moment at the free end would no longer
        // come back to zero.
        foreach (Load it in loads)
        {
            // 只处理垂直于梁的荷载（角度=90度）
            if (Math.Abs(it.Angle - 90) < 0.001)
            {
                double currentForceValue = it.Fy; // 荷载值
                double distance = 0; // 力到A点的距离
                
                switch (it.ForceType)
                {
                    case 0: // 集中力
                        distance = it.DistOA;
                        totalMoment += currentForceValue * distance;
                        totalForce += currentForceValue;
                        break;
                        
                    case 1: // 集中弯矩
                        totalMoment += it.ForceM;
                        break;
                        
                    case 2: // 均布载荷
                        double rectForce = it.ForceAValue * it.DistAB;
                        distance = it.DistOA + it.DistAB / 2;
                        totalMoment += rectForce * distance;
                        totalForce += rectForce;
                        break;
                        
                    case 3: // 三角形载荷
                        // The triangle is zero at DistOA and ForceAValue at the far end, so its
                        // resultant sits two thirds of DistAB past DistOA; for example,
                        // ForceAValue 6 and DistAB 3 give a resultant of 9 acting at DistOA + 2.
                        double triForce = it.ForceAValue * it.DistAB / 2;
                        distance = it.DistOA + it.DistAB * 2 / 3;
                        totalMoment += triForce * distance;
                        totalForce += triForce;
                        break;
                        
                    case 4: // 梯形载荷
                        // Trapezoid centroid measured from its A end: with ForceAValue 2,
                        // ForceBValue 4 and DistAB 3, the resultant is 9 and the centroid is
                        // 3·10/18 ≈ 1.67. If the two values sum to zero, the double division
                        // yields NaN or infinity.
                        double trapForce = (it.ForceAValue + it.ForceBValue) * it.DistAB / 2;
                        double centroidDistance = it.DistAB * (it.ForceAValue + 2 * it.ForceBValue) / 
                                                ((it.ForceAValue + it.ForceBValue) * 3);
                        distance = it.DistOA + centroidDistance;
                        totalMoment += trapForce * distance;
                        totalForce += trapForce;
                        break;
                }
            }
        }
        
        // 悬臂梁只有固定端A的反力
        return (totalForce, -totalMoment);
    }

    /// <summary>
    /// 计算梁上任意位置的弯矩（支持多个荷载）
    /// </summary>
    /// <param name="length">梁长度</param>
    /// <param name="loads">荷载列表</param>
    /// <param name="x">计算位置（相对于梁左端，0 ≤ x ≤ length）</param>
    /// <returns>该位置的弯矩值 (kN·m)</returns>
    public static double MomentAt(double length, List<Load> loads, double x)
    {
        // Both ends, x = 0 and x = length, are accepted.
        if (x < 0 || x > length)
            throw new ArgumentException("位置必须在梁的长度范围内");
            
        // 计算支座反力
        var (RA, MA) = CalculateReactions(length, loads);
        
        // 计算固定端A的弯矩（此处是结构弯曲正方向）
        double moment = MA + RA * x;
        
        // 计算所有垂直荷载对位置x的弯矩
        foreach (var it in loads)
        {
            // 只处理垂直于梁的荷载（角度=90度）
            if (Math.Abs(it.Angle - 90) < 0.001)
            {
                // Each load adds only the part lying left of x, so the total is the moment of
                // everything on the segment from 0 to x.
                moment += CalculateLoadMoment(it, x);
            }
        }
        
        // Example: length 4 with Fy 10 at DistOA 3 gives RA 10 and MA −30. At x = 2 the result is
        // −30 + 20 = −10, and at x = 4 it is −30 + 40 − 10 = 0 at the free end.
        return moment;
    }
    
    /// <summary>
    /// 计算单个荷载对指定位置的弯矩
    /// </summary>
    private static double CalculateLoadMoment(Load load, double x)
    {
        // Zero is returned for loads that start at or beyond x and for unknown ForceType codes.
        double moment = 0;
        
        switch (load.ForceType)
        {
            case 0: // 集中力
                // A point load counts once x reaches DistOA, inclusive. The distributed cases use
                // a strict comparison, but their share at x = DistOA would be zero anyway.
                if (x >= load.DistOA)
                {
                    moment = -load.Fy * (x - load.DistOA); // 负弯矩
                }
                break;
                
            case 1: // 集中弯矩
                if (x >= load.DistOA)
                {
                    moment = load.ForceM; // 直接弯矩值
                }
                break;
                
            case 2: // 均布载荷
                if (x > load.DistOA)
                {
                    // Loaded length to the left of x, clipped at DistOB. The reactions use DistOA
                    // + DistAB as the end instead, so the two are expected to describe the same
                    // point.
                    var actualDistance = Math.Min(x, load.DistOB) - load.DistOA;
                    if (actualDistance > 0)
                    {
                        if (x <= load.DistOB)
                        {
                            // 均布荷载区间内
                            moment = -(load.ForceAValue * actualDistance * actualDistance / 2);
                        }
                        else
                        {
                            // 均布荷载全部作用完毕
                            double totalLoadIntensity = load.ForceAValue; // A点的均布荷载强度
                            double totalForce = totalLoadIntensity * load.DistAB; // 全跨截面均布荷载
                            // Past DistOB the whole block acts through its midpoint. At x = DistOB
                            // both branches give ForceAValue·DistAB²/2, so the moment stays
                            // continuous.
                            double armDistance = x - load.DistOA - load.DistAB / 2; // 荷载的力臂，指荷载重心到截面x的距离
                            moment = -totalForce * armDistance;
                        }
                    }
                }
                break;
                
            case 3: // 三角形载荷
                if (x > load.DistOA)
                {
                    var actualDistance = Math.Min(x, load.DistOB) - load.DistOA;
                    // Intensity grows linearly from zero at DistOA, so the partial load over
                    // length a has a moment of slope·a³/6 about x. A DistAB of zero makes this
                    // slope infinite or NaN.
                    var triangleSlope = load.ForceAValue / load.DistAB;
                    if (actualDistance > 0)
                    {
                        if (x <= load.DistOB)
                        {
                            // 三角形荷载区间内
                            moment = -(triangleSlope * actualDistance * actualDistance * actualDistance / 6);
                        }
                        else
                        {
                            // 三角形荷载全部作用完毕
                            double totalLoadIntensity = load.ForceAValue; // 三角形荷载最大强度
                            double totalForce = totalLoadIntensity * load.DistAB / 2; // 三角形荷载合力
                            double centroidDistance = load.DistAB * 2 / 3; // 重心距离
                            double armDistance = x - load.DistOA - centroidDistance;
                            moment = -totalForce * armDistance;
                        }
                    }
                }
                break;
                
            case 4: // 梯形载荷
                if (x > load.DistOA)
                {
                    var actualDistance = Math.Min(x, load.DistOB) - load.DistOA;
                    // The partial trapezoid is split into a uniform block of ForceAValue plus a
                    // triangle with this slope. The slope is negative when ForceBValue is smaller,
                    // which lowers the moment.
                    var trapezoidSlope = (load.ForceBValue - load.ForceAValue) / load.DistAB;
                    if (actualDistance > 0)
                    {
                        if (x <= load.DistOB)
                        {
                            // 梯形荷载区间内
                            // 分离均布部分：ForceAValue * x²/2
                            double uniformMoment = load.ForceAValue * actualDistance * actualDistance / 2;
                            // 三角形部分：trapezoidSlope * x³/6
                            double triangularMoment = trapezoidSlope * actualDistance * actualDistance * actualDistance / 6;
                            // 取负值表示弯矩方向
                            moment = -(uniformMoment + triangularMoment);
                        }
                        else
                        {
                            // 梯形荷载全部作用完毕
                            double totalForce = (load.ForceAValue + load.ForceBValue) * load.DistAB / 2; // 合力
                            double centroidDistance = load.DistAB * (load.ForceAValue + 2 * load.ForceBValue) / 
                                                    ((load.ForceAValue + load.ForceBValue) * 3); // 重心距离
                            double armDistance = x - load.DistOA - centroidDistance;
                            moment = -totalForce * armDistance;
                        }
                    }
                }
                break;
        }
        
        // Force loads return negative contributions, while a concentrated moment returns its
        // ForceM unchanged.
        return moment;
    }
}
