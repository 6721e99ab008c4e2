/*
 * Computes the vertical stress that a surface load P adds in soil at depth Z, as Sigmaz = K × P. m
 * and n are dimensionless ratios rebuilt from B, L, X and Z on every read. K chooses its formula
 * from FlagRectangleLoad, PType and FlagTrianglePosition, so changing any property changes every
 * later result. SSTestWriteDate writes a grid of K values to a text file for checking.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Sylavex.EngineeringService.LoadDesignSLs;

/// <summary>
/// 各种荷载下的土中附加竖向应力的计算，应按照《建筑地基基础设计规范》GB50007指导进行计算
/// </summary>
public class SuperimposedStress
{
    /// <summary>
    /// 荷载形式，0均布，1，三角形
    /// </summary>
    public int PType { get; set; }
    /// <summary>
    /// 作用在基础表面的荷载
    /// </summary>
    public double P { get; set; }
    /// <summary>
    /// 矩形荷载的短边，或条形基础的宽度
    /// </summary>
    public double B { get; set; }
    /// <summary>
    /// true长方形基础，false条形基础
    /// </summary>
    public bool FlagRectangleLoad { get; set; }
    /// <summary>
    /// 矩形荷载的长边
    /// </summary>
    public double L { get; set; }
    /// <summary>
    /// 计算出的土中应力所在的点离开计算荷载的横向距离
    /// </summary>
    public double X { get; set; }
    /// <summary>
    /// 计算出的土中应力所在的点离开基础表面的距离
    /// </summary>
    public double Z { get; set; }
    /// <summary>
    /// 三角形分布荷载的形状，true是顶点为0，false 另外一个方向为0
    /// </summary>
    public bool FlagTrianglePosition { get; set; }
    /// <summary>
    /// 计算中间过程的变量
    /// </summary>
    public double m
    {
        get
        {
            // For a rectangle under uniform load, m is the long side over the short side, so it is
            // never below 1. Triangular load keeps L / B because the load direction matters. For a
            // strip, m is the horizontal offset X over the width B.
            if (FlagRectangleLoad)
            {
                if (PType != 1)
                    return Math.Max(B, L) / Math.Min(B, L);
                else
                    return L / B;
            }
            else
                return X / B;

        }
    }
    /// <summary>
    /// 计算中间过程的变量
    /// </summary>
    public double n
    {
        get
        {
            // Z = 0 is replaced by 1E-08 so the m / n divisions and arctangents stay finite at the
            // surface.
            if (Z == 0)
                return 1E-08;
            else
            {
                if (FlagRectangleLoad)
                    return Z / Math.Min(B, L);
                else
                    return Z / B;
            }
        }
    }
    /// <summary>
    /// 计算中间过程的变量
    /// </summary>
    public double K
    {
        get
        {
            double k = 0;
            if (FlagRectangleLoad)
            {
                if (PType == 0)
                {
                    // Example: m = 1 and n = 1 give √3 ≈ 1.732 and a first term of 0.577 × (0.5 +
                    // 0.5) = 0.577. With atan(0.577) ≈ 0.524, K ≈ 0.159 × 1.101 ≈ 0.175.
                    k = (0.5 / Math.PI) * ((m * n) / Math.Sqrt(1 + m * m + n * n) * (1 / (m * m + n * n) + 1 / (1 + n * n)) + Math.Atan(m / n / Math.Sqrt(1 + m * m + n * n)));
                }
                else if (PType == 1)
                {
                    if (FlagTrianglePosition)
                    {
                        k = (0.5 / Math.PI) * (m * n / Math.Sqrt(1 + m * m + n * n) * (1 / (m * m + n * n) + 1) + Math.Atan(m / n / Math.Sqrt(1 + m * m + n * n)) - m * n / Math.Sqrt(m * m + n * n));
                    }
                    else
                    {
                        k = 0.5 * m * n / (Math.PI) * (1 / Math.Sqrt(m * m + n * n) - n * n / (1 + n * n) / Math.Sqrt(1 + m * m + n * n));
                    }
                }
                else
                {
                    k = 0.5 * m / (Math.PI) * (1 / Math.Sqrt(m * m + n * n) - n * n / (1 + n * n) / Math.Sqrt(1 + m * m + n * n));
                }
            }
            else
            {
                if (PType == 0)
                {
                    // Example: at the surface (n = 1E-08), any 0 < m < 1 gives arctangents near
                    // π/2 and −π/2 and fractions near 0. So K ≈ 1, meaning the full load acts
                    // under the strip.
                    k = (1 / Math.PI) * (Math.Atan(m / n) + m * n / (m * m + n * n) - Math.Atan((m - 1) / n) - (m - 1) * n / ((m - 1) * (m - 1) + n * n));
                }
                else if (PType == 1)
                {
                    if (FlagTrianglePosition)
                    {
                        k = (1 / Math.PI) * ((m - 1) * Math.Atan((m - 1) / n) - (m - 1) * Math.Atan(m / n) + m * n / (m * m + n * n));
                    }
                    else
                    {
                        k = (1 / Math.PI) * (m * (Math.Atan(m / n) - Math.Atan((m - 1) / n)) - (m - 1) * n / ((m - 1) * (m - 1) + n * n));
                    }
                }
                else
                {
                    k = (1 / Math.PI) * (n * n / ((m - 1) * (m - 1) + n * n) - n * n / (m * m + n * n));
                }
            }
            return k;
        }
    }
    /// <summary>
    /// 最后计算值
    /// </summary>
    public double Sigmaz
    {
        get
        {
            return K * P;
        }
    }
    /// <summary>
    /// 保存计算结果
    /// </summary>
    /// <param name="ssLists">矩阵的结果</param>
    /// <param name="flagAppend">true 加到文章末尾，false新建文件</param>
    /// <param name="condition"></param>
    public static void SSTestWriteDate(List<List<SuperimposedStress>> ssLists, bool flagAppend = false, string condition = "------------------")
    {
        // Writes to SuperimposedStressTest.dat in the current working directory, appending when
        // flagAppend is true and replacing the file otherwise. ssLists and each inner list must be
        // non-empty, because the header reads ssLists[0] and each row reads item[0].
        StreamWriter file = new StreamWriter("SuperimposedStressTest.dat", flagAppend, Encoding.UTF8);
        file.WriteLine("-----------------");
        file.WriteLine(condition);
        file.WriteLine("-----------------");
        // The header row lists m from the first inner list. Each later row starts with that row's
        // n, followed by its K values, all to four decimals.
        string s = "n m\t";
        foreach (var item in ssLists[0])
        { s = s + item.m.ToString("F4") + "\t"; }
        file.WriteLine(s);
        foreach (var item in ssLists)
        {
            s = item[0].n.ToString("F4") + "\t";
            foreach (var item2 in item)
            { s = s + item2.K.ToString("F4") + "\t"; }
            file.WriteLine(s);
        }
        file.Close();
        file.Dispose();
    }
}
