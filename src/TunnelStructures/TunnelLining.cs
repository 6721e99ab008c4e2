/*
 * Computes the internal forces and displacements of a tunnel lining with the transfer-matrix
 * method. The lining is built from up to ten straight or circular segments, and each segment is
 * split into steps. Over each step the six-component state (axial force, shear, moment, tangential
 * displacement, normal displacement, rotation) is integrated with fourth-order Runge-Kutta. Cal
 * alternates two kinds of pass: one composes the whole-lining transfer matrix and load vector and
 * solves the boundary conditions for the start state, and the other marches that start state node
 * by node. TransformAtJoint, which shares the working matrices through fields, rotates a state or
 * a step matrix wherever two segments meet. Elastic ground resistance acts only at nodes whose
 * normal displacement was positive, so rounds repeat until those flags settle, and the results are
 * written to a tab-separated text file.
 */
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System;
using System.Collections.Generic;
using System.IO;

namespace Sylavex.EngineeringService.TunnelStructures
{
    /// <summary>
    /// Inputs reach this class through the public per-segment arrays and the scalar properties
    /// before Cal runs. The arrays hold ten entries, so JZ must be at most 10, and the total of Msz
    /// over all segments must fit the 100 rows of XNsz. Odd JHsz values are treated as straight
    /// segments, where Rsz is a length. Even values are treated as arcs, where Rsz is a radius and
    /// FIsz and Fsz are start and swept angles in radians.
    /// </summary>
    public class TunnelLining
    {
        /// <summary>
        /// 间铰点个数
        /// </summary>
        private int Msum = 100;

        // JHsz――节段分块（1至8）
        public int[] JHsz = new int[10];
        // Rsz――节段半径
        public double[] Rsz = new double[10];
        // FIsz――节段起始角
        public double[] FIsz = new double[10];
        // Fsz――节段中心角
        public double[] Fsz = new double[10];
        // DOsz――起始地层常数
        public double[] DOsz = new double[10];
        // DNsz――结束地层常数
        public double[] DNsz = new double[10];
        // EOsz――起始弹性压力
        public double[] EOsz = new double[10];
        // E1sz――结束弹性压力
        public double[] E1sz = new double[10];
        // FOsz――起始松散压力
        public double[] FOsz = new double[10];
        // F1sz――结束松散压力
        public double[] F1sz = new double[10];
        // Ksz――节段地层系数
        public double[] Ksz = new double[10];
        // Msz――节段间铰点数
        public int[] Msz = new int[10];
        // HXsz――荷载是否给新位置重新计算（0-否；非0-是）
        public int[] HXsz = new int[10];

        /// <summary>
        /// 计算标志
        /// </summary>
        public bool FlagDebug;

        // Isz――单位阵
        private Matrix<double> Isz;
        // GNsz――刚度矩阵
        public Matrix<double> GNsz;
        // GIsz――刚度矩阵
        public Matrix<double> GIsz;
        // GJsz――刚度矩阵
        public Matrix<double> GJsz;
        // GJsz7――刚度矩阵(7)
        public Vector<double> GJsz7;
        // HNsz――合力
        public Vector<double> HNsz;
        // HIsz――合力
        public Vector<double> HIsz;
        // HJsz――合力
        public Vector<double> HJsz;
        // PNsz――综合荷载向量
        public Vector<double> PNsz;
        // ANsz――随机位置矩阵
        public Matrix<double> ANsz;
        // CLsz――转换矩阵
        public Matrix<double> CLsz;
        // Csz――边界条件向量系数矩阵
        public Matrix<double> Csz;
        // Dsz――边界条件向量系数矩阵
        public Matrix<double> Dsz;
        // DEsz――节段传递矩阵
        public Matrix<double> DEsz;
        // FEsz――节段传递矩阵(7)
        public Vector<double> FEsz;
        // XOsz――节点初始(左端点)位移向量
        public Vector<double> XOsz;
        // X1sz――节点新位移向量
        public Vector<double> X1sz;
        // ALsz――权重，积分系数
        public Vector<double> ALsz;
        // BTsz――权重，积分系数
        public Vector<double> BTsz;
        // DLsz――距离一点坐标
        public Vector<double> DLsz;

        // WOsz――原受压（松散）判别（老判别值）
        private int[] WOsz;
        // W1sz――受压（松散）判别（新判别值）
        private int[] W1sz;
        // XNsz――所有间铰点的位移向量
        private double[,] XNsz;
        // XCsz――所有节段左端点的位移向量
        private double[,] XCsz;

        /// <summary>
        /// ID
        /// </summary>
        public Guid ID { set; get; }
        /// <summary>
        /// 隧道衬砌计算ID
        /// </summary>
        public Guid? CalculationID { set; get; }
        /// <summary>
        /// 边界条件（0两端固定，1两端铰接，2刚铰连接）
        /// </summary>
        public bool JX { set; get; }
        /// <summary>
        /// 工作条件（0-封闭；1-有压；2-敞口；3-施工状态；）
        /// </summary>
        public int BX { set; get; }
        /// <summary>
        /// 高压洞段长（m）
        /// </summary>
        public double LK { set; get; }
        /// <summary>
        /// 低压洞段长（m）
        /// </summary>
        public double RK { set; get; }
        /// <summary>
        /// 节段数
        /// </summary>
        public int JZ { set; get; }
        /// <summary>
        /// 上部水头（m）
        /// </summary>
        public double HO { set; get; }
        /// <summary>
        /// 洞内是否充水（0充水计算地下水压力，非0不充水） 
        /// </summary>
        public int HX { set; get; }
        /// <summary>
        /// 内水压头（m）
        /// </summary>
        public double HJ { set; get; }
        /// <summary>
        /// 原受压区判别（0、1、2等）
        /// </summary>
        public int WO { set; get; }
        /// <summary>
        /// 弹性抗力系数最大值(Mpa/cm)
        /// </summary>
        public double RZ { set; get; }
        /// <summary>
        /// 衬砌壁厚（m）
        /// </summary>
        public double TM { set; get; }

        /// <summary>
        ///  节段交接处坐标转换
        /// </summary>
        public void TransformAtJoint(int i, int I0, int PR, int DS)
        {
            // When sign ends up true, no rotation is applied at this joint and CLsz, XOsz and GNsz
            // are left as they are.
            bool sign = false;
            //'***CLsz***
            double j1 = (JHsz[i - 1] + JHsz[i]) / 2.0;
            double j0 = 0;
            // The average is a whole number only when both block types have the same parity, that
            // is, both straight or both curved.
            if (j1 == (int)j1)
            {
                if (JHsz[i] / 2.0 == (int)(JHsz[i] / 2.0))
                {
                    // For two arcs the angle is the gap between where segment i-1 ends and segment
                    // i starts. For equal types π/2 is added, so a seamless continuation gives
                    // exactly π/2, which makes the rotation the identity and is skipped.
                    j0 = FIsz[i - 1] + Fsz[i - 1] - FIsz[i];
                    if (JHsz[i - 1] == JHsz[i]) j0 = Math.PI / 2 + j0;
                    if (j0 == Math.PI / 2) sign = true;
                }
                else
                {
                    // Two straight segments of the same type share axes. Two straight segments of
                    // different types get j0 = 0, and with sin 0 = 0 and cos 0 = 1 the in-plane
                    // pair turns by a quarter: the new first component is minus the old second.
                    if (JHsz[i - 1] == JHsz[i])
                    {
                        sign = true;
                    }
                    else
                        j0 = 0;
                }
            }
            else
            {
                // For a straight-to-arc joint the angle is π/2 minus the arc's start angle; for an
                // arc-to-straight joint it is the previous arc's end angle. A result of exactly
                // π/2 again means no rotation.
                if (JHsz[i] / 2.0 == (int)(JHsz[i] / 2.0)) j0 = Math.PI / 2 - FIsz[i]; else j0 = FIsz[i - 1] + Fsz[i - 1];
                if (j0 == Math.PI / 2) sign = true;
            }
            if (!sign)
            {
                // The same angle rotates the force pair (components 0, 1) and the displacement
                // pair (3, 4), while moment and rotation (2, 5) pass through unchanged. Entries
                // outside these blocks keep the zeros Cal gave CLsz when allocating it, so this
                // method needs Cal's allocations first.
                double CL1 = Math.Sin(j0);
                double CL2 = Math.Cos(j0);
                CLsz[0, 0] = CL1;
                CLsz[0, 1] = -CL2;
                CLsz[1, 0] = CL2;
                CLsz[1, 1] = CL1;
                CLsz[3, 3] = CL1;
                CLsz[3, 4] = -CL2;
                CLsz[4, 3] = CL2;
                CLsz[4, 4] = CL1;
                CLsz[2, 2] = 1;
                CLsz[5, 5] = 1;
                // DS 1 is a marching pass, which rotates the current state vector. PR 1 is the
                // final pass, which also re-derives the contact flag of the joint node from the
                // rotated normal displacement.
                if (DS == 1)
                {
                    //'***计算端点位移***
                    X1sz = CLsz * XOsz;
                    XOsz = X1sz.Clone();
                    if (PR == 1)
                    {
                        if (XOsz[4] > 0) W1sz[I0 + 1] = 1; else W1sz[I0 + 1] = 0;
                    }
                }
                else
                {
                    //'***计算刚度矩阵***
                    GJsz = GNsz * CLsz;
                    // In a transfer pass the rotation is folded into the new segment's first step
                    // matrix by right-multiplying it, so that step acts on the rotated state.
                    GNsz = GJsz.Clone();
                }
            }
        }

        /// <summary>
        /// Runs the whole computation and writes the results to G-5-1.out in the working directory,
        /// overwriting any earlier file of that name.
        /// </summary>
        public void Cal()
        {
            #region 变量参数初始化
            // All working arrays are reallocated on each call. Entries of ANsz, PNsz and CLsz that
            // the loops never write therefore stay zero.
            Isz = new DenseMatrix(6, 6);
            GNsz = new DenseMatrix(6, 6);
            GIsz = new DenseMatrix(6, 6);
            GJsz = new DenseMatrix(6, 6);
            GJsz7 = new DenseVector(6);
            ANsz = new DenseMatrix(6, 6);
            CLsz = new DenseMatrix(6, 6);
            Csz = new DenseMatrix(3, 6);
            Dsz = new DenseMatrix(3, 6);
            DEsz = new DenseMatrix(6, 6);
            FEsz = new DenseVector(6);
            HNsz = new DenseVector(6);
            HIsz = new DenseVector(6);
            HJsz = new DenseVector(6);
            PNsz = new DenseVector(6);
            XOsz = new DenseVector(6);
            X1sz = new DenseVector(6);
            // ALsz and BTsz are the classic fourth-order Runge-Kutta stage fractions and weights;
            // DLsz, set per segment, supplies the matching stage offsets 0, h/2, h/2 and h.
            ALsz = new DenseVector(new double[4] { 0.5, 0.5, 0.5, 1 });
            BTsz = new DenseVector(new double[4] { 1.0 / 6.0, 1.0 / 3.0, 1.0 / 3.0, 1.0 / 6.0 });

            // Flags are indexed by global node: node 0 is the lining start and node k+1 is the end
            // of step k. A flag of 1 marks positive normal displacement.
            WOsz = new int[101];
            W1sz = new int[101];
            XNsz = new double[100, 6];
            XCsz = new double[10, 6];
            #endregion

            #region 初始化边界条件
            // Isz is the 6×6 identity that seeds both the step matrices and the transfer matrix.
            for (int i = 0; i < 6; i++) Isz[i, i] = 1;
            var fp1 = new StreamWriter("G-5-1.out", false);
            FlagDebug = false;
            // Each case fills three rows of Csz (conditions on the start state) and of Dsz
            // (conditions on the end state), and most rows pick one state component that must
            // vanish. BX 0 with JX true sets no rows at all, because that combination is later
            // solved as a closed ring whose end state equals its start state.
            switch (BX)
            {
                case 0:
                    // With JX false, case 0 sets shear, tangential displacement and rotation to
                    // zero at both ends.
                    if (!JX)
                    {
                        Csz[0, 1] = 1;
                        Csz[1, 3] = 1;
                        Csz[2, 5] = 1;
                        Dsz[0, 1] = 1;
                        Dsz[1, 3] = 1;
                        Dsz[2, 5] = 1;
                    }
                    break;
                case 1:
                    // Case 1 holds moment and both displacements at zero at the start. The end
                    // matches the start when JX is true, and otherwise takes shear, tangential
                    // displacement and rotation.
                    Csz[0, 2] = 1;
                    Csz[1, 3] = 1;
                    Csz[2, 4] = 1;
                    if (JX)
                    {
                        Dsz[0, 2] = 1;
                        Dsz[1, 3] = 1;
                        Dsz[2, 4] = 1;
                    }
                    else
                    {
                        Dsz[0, 1] = 1;
                        Dsz[1, 3] = 1;
                        Dsz[2, 5] = 1;
                    }
                    break;
                case 2:
                    // Case 2 holds all three displacements at the start.
                    Csz[0, 3] = 1;
                    Csz[1, 4] = 1;
                    Csz[2, 5] = 1;
                    if (JX)
                    {
                        Dsz[0, 3] = 1;
                        Dsz[1, 4] = 1;
                        Dsz[2, 5] = 1;
                    }
                    else
                    {
                        Dsz[0, 1] = 1;
                        Dsz[1, 3] = 1;
                        Dsz[2, 5] = 1;
                    }
                    break;
                case 3:
                    // Case 3 ties axial force to tangential displacement and moment to rotation,
                    // using LK/TM times D and times D³/12, where D is the end value of DOsz, and
                    // also holds normal displacement at zero. For example, LK 2, TM 1 and DOsz[0]
                    // 0.5 give coefficients −1.0 and −2·0.125/12 ≈ −0.0208. The far end uses RK
                    // and the last DNsz with the opposite sign.
                    Csz[0, 0] = 1;
                    Csz[1, 2] = 1;
                    Csz[2, 4] = 1;
                    Csz[0, 3] = -LK / TM * DOsz[0];
                    Csz[1, 5] = -LK / TM * DOsz[0] * DOsz[0] * DOsz[0] / 12;
                    if (JX)
                    {
                        Dsz[0, 0] = 1;
                        Dsz[1, 2] = 1;
                        Dsz[2, 4] = 1;
                        Dsz[0, 3] = RK / TM * DNsz[JZ - 1];
                        Dsz[1, 5] = RK / TM * DNsz[JZ - 1] * DNsz[JZ - 1] * DNsz[JZ - 1] / 12;
                    }
                    else
                    {
                        Dsz[0, 1] = 1;
                        Dsz[1, 3] = 1;
                        Dsz[2, 5] = 1;
                    }
                    break;
            }

            // The flag multiplies the ground-resistance term in ANsz, so a WO of 0 starts the
            // first round with no resistance anywhere.
            for (int i = 0; i < Msum + 1; i++) WOsz[i] = WO;
            #endregion

            #region 求节段刚度矩阵
            // d turns 1 for the final recording pass, and d1 is 0 in a transfer pass and 1 in a
            // marching pass. sign keeps the loop going, sign1 skips resetting FEsz and DEsz, and
            // W2 counts passes.
            int d = 0;
            int d1 = 0;
            bool sign = true;
            bool sign1 = false;
            int W2 = 0;
            do
            {
                #region 计算初值
                W2++;
                //当sign1为0时，计算初值
                if (!sign1)
                {
                    // A transfer pass starts from the identity and a zero load vector, so after
                    // the last step x_end = DEsz·x_start + FEsz.
                    FEsz.Clear();
                    DEsz = Isz.Clone();
                }
                #endregion
                // d2 is the global step index across all segments. It is incremented before each
                // step, so the first step is 0.
                int d2 = -1;
                // g1 is the magnitude of HO, carried from segment to segment; g2 keeps its sign
                // for use in the water load.
                double g1 = Math.Abs(HO);
                int g2 = HO > 0 ? 1 : HO == 0 ? 0 : -1;
                for (int i = 0; i < JZ; i++)
                {
                    double dl1;
                    // Straight segments divide their length into Msz steps, and arcs divide the
                    // arc length R·F. For example, R 2, F π/2 and M 10 give dl1 = π/10 ≈ 0.314.
                    if (!(JHsz[i] / 2.0 == (int)(JHsz[i] / 2.0))) dl1 = Rsz[i] / Msz[i]; else dl1 = Rsz[i] * Fsz[i] / Msz[i];
                    DLsz = new DenseVector(new double[4] { 0, dl1 / 2.0, dl1 / 2.0, dl1 });

                    //沿衬砌的围岩弹性抗力系数逐点计算
                    double d1v = Ksz[i] / TM;
                    // d3 is the coordinate from the segment start. It is reset here and advances
                    // by dl1 per step, while d1v is Ksz scaled by 1/TM.
                    double d3 = 0;
                    // With HX nonzero, the head for segment i is carried over from segment i-1 by
                    // the height that segment spans. Types 2, 3 and 4 lower it, types 6, 7 and 8
                    // raise it by the same amounts, and types 1 and 5 leave it unchanged.
                    if ((HX != 0) && (i != 0))
                    {
                        switch (JHsz[i - 1])
                        {
                            case 2:
                                g1 -= Rsz[i - 1] * (Math.Cos(FIsz[i - 1]) - Math.Cos(FIsz[i - 1] + Fsz[i - 1]));
                                break;
                            case 6:
                                g1 += Rsz[i - 1] * (Math.Cos(FIsz[i - 1]) - Math.Cos(FIsz[i - 1] + Fsz[i - 1]));
                                break;
                            case 3:
                                g1 -= Rsz[i - 1];
                                break;
                            case 7:
                                g1 += Rsz[i - 1];
                                break;
                            case 4:
                                g1 -= Rsz[i - 1] * (Math.Sin(FIsz[i - 1] + Fsz[i - 1]) - Math.Sin(FIsz[i - 1]));
                                break;
                            case 8:
                                g1 += Rsz[i - 1] * (Math.Sin(FIsz[i - 1] + Fsz[i - 1]) - Math.Sin(FIsz[i - 1]));
                                break;
                            case 1:
                                break;
                            case 5:
                                break;
                        }
                    }
                    for (int i1 = 0; i1 < Msz[i]; i1++)
                    {
                        // In a marching pass, the first step of every segment after the first
                        // begins by rotating the state into the new axes. On the final pass that
                        // rotated state is stored as the segment's start row.
                        if ((i1 == 0) && (i != 0) && (d1 == 1))
                        {
                            TransformAtJoint(i, d2, d, d1);
                            if (d == 1)
                            {
                                for (int i2 = 0; i2 < 6; i2++) XCsz[i, i2] = XOsz[i2];
                            }
                        }
                        d2++;
                        // j0 and j1 are the contact flags at the start and end nodes of this step.
                        int j0 = WOsz[d2];
                        int j1 = WOsz[d2 + 1];
                        // d5 holds the coordinate at the step start, and the four stages sit at d5
                        // plus DLsz[j].
                        double d5 = d3;
                        // HNsz collects the weighted load stages, while GNsz starts at the
                        // identity and collects the weighted matrix stages, becoming the step's
                        // transfer matrix.
                        HNsz.Clear();
                        HIsz.Clear();
                        GNsz = Isz.Clone();
                        GIsz.Clear();
                        for (int j = 0; j < 4; j++)
                        {
                            d3 = d5 + DLsz[j];
                            double d13 = 0;
                            double d8, d17, d11;
                            double d12 = 0;
                            double d15 = 0;
                            // On an arc, d13 is the polar angle at the stage, and d8 grows
                            // quadratically in angle from DOsz to DNsz. For example, with FIsz 0
                            // and Fsz π/2, the midpoint d13 = π/4 gives a factor of 0.25, so d8 =
                            // DOsz + 0.25·(DNsz − DOsz). d17 interpolates by sine, d11 by cosine,
                            // and d12 and d15 resolve d11 and d17 by the angle.
                            if ((JHsz[i] / 2.0 == (int)(JHsz[i] / 2.0)))
                            {
                                d13 = FIsz[i] + d3 / Rsz[i];
                                d8 = DOsz[i] + (d13 - FIsz[i]) * (d13 - FIsz[i]) / (Fsz[i] * Fsz[i]) * (DNsz[i] - DOsz[i]);
                                d17 = EOsz[i] + (E1sz[i] - EOsz[i]) / (Math.Sin(FIsz[i] + Fsz[i]) - Math.Sin(FIsz[i])) * (Math.Sin(d13) - Math.Sin(FIsz[i]));
                                d11 = FOsz[i] + (F1sz[i] - FOsz[i]) / (Math.Cos(FIsz[i]) - Math.Cos(FIsz[i] + Fsz[i])) * (Math.Cos(FIsz[i]) - Math.Cos(d13));
                                d12 = (d11 - d17) * Math.Sin(d13) * Math.Cos(d13);
                                d15 = d11 * Math.Sin(d13) * Math.Sin(d13) + d17 * Math.Cos(d13) * Math.Cos(d13);
                            }
                            else
                            {
                                // On a straight part, d8 and d17 vary linearly with length. d13,
                                // d11, d12 and d15 stay zero, so d9 is zero and d10 equals d14.
                                d8 = DOsz[i] + (DNsz[i] - DOsz[i]) / Rsz[i] * d3;
                                d17 = EOsz[i] + (E1sz[i] - EOsz[i]) / Rsz[i] * d3;
                            }
                            // d14 is RZ scaled by d8, and d9 and d10 split it by the polar angle.
                            double d14 = RZ * d8;
                            double d9 = d14 * Math.Sin(d13);
                            double d10 = d14 * Math.Cos(d13);

                            // d4 is the local head at this stage, measured from g1 along the
                            // segment's geometry.
                            double d4 = 0;
                            // Each block type sets load components 0 and 1 and the local head.
                            // PNsz[2] to PNsz[5] are never written, so distributed loads enter
                            // only the first two equations. A type outside 1 to 8 keeps the
                            // previous PNsz and leaves d4 at zero.
                            switch (JHsz[i])
                            {
                                case 1:
                                    {
                                        //'** 圆顶以中心角0至90度段   
                                        PNsz[0] = 0;
                                        PNsz[1] = d17 - d14;
                                        d4 = g1;
                                        break;
                                    }
                                case 2:
                                    {
                                        //'** 圆顶以中心角90至180度段
                                        PNsz[0] = d12 + d9;
                                        PNsz[1] = d15 - d10;
                                        d4 = g1 - Rsz[i] * (Math.Cos(FIsz[i]) - Math.Cos(d13));
                                        break;
                                    }
                                case 3:
                                    {
                                        //'** 起拱线至边墙中心线段
                                        PNsz[0] = d14;
                                        PNsz[1] = d17;
                                        d4 = g1 - d3;
                                        break;
                                    }
                                case 4:
                                    {
                                        //'** 边墙中心线至基础段
                                        PNsz[0] = d12 + d10;
                                        PNsz[1] = d15 + d9;
                                        d4 = g1 - Rsz[i] * (Math.Sin(d13) - Math.Sin(FIsz[i]));
                                        break;
                                    }
                                case 5:
                                    {
                                        //'** 基础段(防止钢筋混凝土衬砌的双铰拱)
                                        PNsz[0] = 0;
                                        PNsz[1] = d17 + d14;
                                        d4 = g1;
                                        break;
                                    }
                                case 6:
                                    {
                                        //'** 底拱右对称段
                                        PNsz[0] = d12 - d9;
                                        PNsz[1] = d15 + d10;
                                        d4 = g1 + Rsz[i] * (Math.Cos(FIsz[i]) - Math.Cos(d13));
                                        break;
                                    }
                                case 7:
                                    {
                                        //'** 起拱线至边墙中心线段右部
                                        PNsz[0] = -d14;
                                        PNsz[1] = d17;
                                        d4 = g1 + d3;
                                        break;
                                    }
                                case 8:
                                    {
                                        //'** 边墙中心线至拱顶右部段
                                        PNsz[0] = d12 - d10;
                                        PNsz[1] = d15 - d9;
                                        d4 = g1 + Rsz[i] * (Math.Sin(d13) - Math.Sin(FIsz[i]));
                                        break;
                                    }
                            }
                            // Water load is added only where HXsz is nonzero. HX 0 adds a uniform
                            // HO + HJ; otherwise g2·d4 + HJ is added only where the local head is
                            // positive.
                            if (HXsz[i] != 0)
                            {
                                if (HX == 0) PNsz[1] = PNsz[1] + HO + HJ; else if (d4 > 0) PNsz[1] = PNsz[1] + g2 * d4 + HJ;
                            }
                            //'** 计算基本符号量（包括新ANsz）
                            if (JHsz[i] / 2.0 == (int)(JHsz[i] / 2.0))
                            {
                                // ANsz holds the state equations' coefficients. Arcs couple
                                // components 0 with 1 and 3 with 4 through 1/R, and straight parts
                                // clear those entries so no curvature carries over.
                                ANsz[0, 1] = -1 / Rsz[i];
                                ANsz[1, 0] = 1 / Rsz[i];
                                ANsz[3, 4] = -1 / Rsz[i];
                                ANsz[4, 3] = 1 / Rsz[i];
                            }
                            else
                            {
                                ANsz[0, 1] = 0;
                                ANsz[1, 0] = 0;
                                ANsz[3, 4] = 0;
                                ANsz[4, 3] = 0;
                            }
                            // These entries are the same for every segment type: moment from
                            // shear, normal displacement from rotation, tangential displacement
                            // from N/d8, rotation from 12·M/d8³, and the ground spring as flag
                            // times d1v.
                            ANsz[2, 1] = -1;
                            ANsz[4, 5] = 1;
                            ANsz[3, 0] = 1 / d8;
                            ANsz[5, 2] = 12 / (d8 * d8 * d8);
                            ANsz[1, 4] = j1 * d1v;
                            // The first stage sits at the step start, where DLsz[0] is 0, so it
                            // uses the start flag; the other three stages use the end flag.
                            if (d3 == d5) ANsz[1, 4] = j0 * d1v;
                            //'** 计算HIsz至hi-1的计算参量HJsz（包括新HJsz）
                            HJsz = ANsz * dl1 * HIsz * (ALsz[j]) + PNsz;
                            // The stage just formed is k_j = h·α_j·A·k_{j−1} + P with a zero
                            // starting value. Because HIsz was cleared, ALsz[0] has no effect at j
                            // = 0, and the step's load increment is HNsz·dl1.
                            HNsz = HNsz + BTsz[j] * HJsz;
                            HIsz = HJsz.Clone();
                            //'** 计算GIsz到gi-1的计算参量GJsz（包括新GJsz）
                            GJsz = ANsz * dl1 * (Isz + GIsz * ALsz[j]);
                            // The matrix stages are already scaled by h as K_j = h·A·(I +
                            // α_j·K_{j−1}), so I + Σβ_j·K_j is the fourth-order step matrix.
                            GNsz = GNsz + BTsz[j] * GJsz;
                            GIsz = GJsz.Clone();
                        }
                        //'**计算左端点的位移(no=1)及间铰链点中间选点位移(no=0)（正式计算）
                        if (d1 != 0)
                        {
                            // Marching pass: advance the state one step, then flag the end node
                            // when its normal displacement is positive.
                            X1sz = GNsz * XOsz + HNsz * dl1;
                            XOsz = X1sz.Clone();
                            if (XOsz[4] > 0) W1sz[d2 + 1] = 1; else W1sz[d2 + 1] = 0;
                            if (d == 1)
                            {
                                for (int i2 = 0; i2 < 6; i2++) XNsz[d2, i2] = XOsz[i2];
                            }
                        }
                        //'**计算FEsz、DEsz
                        else
                        {
                            // Transfer pass: rotate at the joint, then chain the step onto
                            // everything before it, so FEsz becomes GN·FEsz + HN·h and DEsz
                            // becomes GN·DEsz.
                            if ((i1 == 0) && (i != 0)) TransformAtJoint(i, d2, d, d1);
                            HJsz = GNsz * FEsz + HNsz * dl1;
                            FEsz = HJsz.Clone();
                            GJsz = GNsz * DEsz;
                            DEsz = GJsz.Clone();
                        }
                    }
                }
                //'** 成果输出及判别
                if (!(d == 1))
                {
                    if (d1 == 0)
                    {
                        // Closed ring: x_end = x_start gives (I − DEsz)·x = FEsz.
                        if ((BX == 0) && JX)
                        {
                            GJsz7 = FEsz.Clone();
                            GJsz = -DEsz;
                            for (int i = 0; i < 6; i++) GJsz[i, i] = 1 - DEsz[i, i];
                        }
                        else
                        {
                            // Rows 0 to 2 are the start conditions with a zero right side, and
                            // rows 3 to 5 require Dsz·DEsz·x = −Dsz·FEsz at the end.
                            GJsz7.Clear();
                            Matrix<double> d1j = Dsz * DEsz;
                            Vector<double> d1j1 = -Dsz * FEsz;
                            for (int j0 = 0; j0 < 3; j0++)
                            {
                                for (int j1 = 0; j1 < 6; j1++)
                                {
                                    GJsz[j0, j1] = Csz[j0, j1];
                                    GJsz[j0 + 3, j1] = d1j[j0, j1];
                                }
                                GJsz7[j0 + 3] = d1j1[j0];
                            }
                        }
                        // The solved start state is also kept in GJsz7 so that the final pass can
                        // restart from it.
                        XOsz = GJsz.LU().Solve(GJsz7);
                        GJsz7 = XOsz.Clone();
                        //'**  确定新的受压(松散)判别WOsz
                        if (XOsz[4] > 0) W1sz[0] = 1; else W1sz[0] = 0;
                        // Switch to a marching pass without resetting the transfer data.
                        d1 = 1;
                        sign1 = true;
                    }
                    else
                    {
                        double d13 = 0;
                        // Squared differences are summed over all 101 flags, including entries
                        // past the last node. W1sz stays 0 there while WOsz starts at WO, so
                        // unless the steps fill all nodes, a nonzero WO makes the first comparison
                        // always find a change.
                        for (int i = 0; i < Msum + 1; i++) d13 += (W1sz[i] - WOsz[i]) * (W1sz[i] - WOsz[i]);
                        // W2 counts both passes of a round, so this check runs on even counts and
                        // the cap of 100 allows up to 50 rounds.
                        if (d13 == 0 || W2 >= 100) //判别不再变化，或判别来回变化达到迭代次数上限时，按当前判别输出成果
                        {
                            // One more marching pass runs from the saved start state, this time
                            // storing node states in XNsz and segment-start states in XCsz.
                            d = 1;
                            XOsz = GJsz7.Clone();
                            //'**  确定新的受压(松散)判别WOsz
                            if (XOsz[4] > 0) W1sz[0] = 1; else W1sz[0] = 0;
                            for (int i = 0; i < 6; i++) XCsz[0, i] = XOsz[i];
                            sign1 = true;
                        }
                        else
                        {
                            // Adopt the new flags and rebuild the transfer matrix with the updated
                            // resistance.
                            for (int i = 0; i < Msum + 1; i++) WOsz[i] = W1sz[i];
                            //'** 清值，开始新轮计算
                            d1 = 0;
                            d = 0;
                            sign1 = false;
                        }
                    }
                }
                else
                {
                    // The recording pass has finished, so the loop ends.
                    sign = false;
                }
            } while (sign); 
            #endregion

            #region 输出
            // Each segment gives a start row from XCsz, then one row per step end from XNsz. The
            // start row reuses the number of the previous segment's last node, the same point in
            // the new axes: with Msz {4, 3}, rows are numbered 0 to 4, then 4 to 7.
            List<TunnelResult> TunnelResults = new List<TunnelResult>();
            TunnelResult tunnelResult;
            int t = -1;
            for (int j = 0; j < JZ; j++)
            {
                for (int i1 = 0; i1 < Msz[j]; i1++)
                {
                    if (i1 == 0)
                    {
                        tunnelResult = new TunnelResult();
                        tunnelResult.Part = JHsz[j].ToString();
                        tunnelResult.Number = t + 1;
                        tunnelResult.N = XCsz[j, 0];
                        tunnelResult.Q = XCsz[j, 1];
                        tunnelResult.M = XCsz[j, 2];
                        // Displacement components are divided by TM and multiplied by 1000 before
                        // output.
                        tunnelResult.U = XCsz[j, 3] / TM * 1000;
                        tunnelResult.V = XCsz[j, 4] / TM * 1000;
                        tunnelResult.O = XCsz[j, 5] / TM * 1000;
                        TunnelResults.Add(tunnelResult);
                    }
                    t++;
                    tunnelResult = new TunnelResult();
                    tunnelResult.Part = JHsz[j].ToString();
                    tunnelResult.Number = t + 1;
                    tunnelResult.N = XNsz[t, 0];
                    tunnelResult.Q = XNsz[t, 1];
                    tunnelResult.M = XNsz[t, 2];
                    tunnelResult.U = XNsz[t, 3] / TM * 1000;
                    tunnelResult.V = XNsz[t, 4] / TM * 1000;
                    tunnelResult.O = XNsz[t, 5] / TM * 1000;
                    TunnelResults.Add(tunnelResult);
                }
            }

            // The inputs are echoed first, so the file can be read without the calling code.
            string s = "\tJX=" + JX.ToString() + "\tBX=" + BX.ToString() + "\tLK=" + LK.ToString() + "\tRK=" + RK.ToString();
            fp1.WriteLine(s);
            s = "\tJZ=" + JZ.ToString() + "\tHO=" + HO.ToString() + "\tHX=" + HX.ToString() + "\tHJ=" + HJ.ToString();
            fp1.WriteLine(s);
            s = "\tWO=" + WO.ToString() + "\tRZ=" + RZ.ToString() + "\tTM=" + TM.ToString();
            fp1.WriteLine(s);
            for (int i = 0; i < JZ; i++)
            {
                s = "\tJH=" + JHsz[i].ToString() + "\tLorR=" + Rsz[i].ToString() + "\tD0=" + DOsz[i].ToString() + "\tDN=" + DNsz[i].ToString()
                    + "\tEO=" + EOsz[i].ToString() + "\tEN=" + E1sz[i].ToString() + "\tK=" + Ksz[i].ToString() + "\tHX=" + HXsz[i].ToString() + "\tM=" + Msz[i].ToString();
                fp1.WriteLine(s);
            }
            fp1.WriteLine();
            s = "";
            // Only the first Msum of the 101 flags are written: those of the last adopted round,
            // then those of the final pass.
            for (int i = 0; i < Msum; i++) s += WOsz[i].ToString();
            fp1.WriteLine(s);
            s = "";
            for (int i = 0; i < Msum; i++) s += W1sz[i].ToString();
            fp1.WriteLine(s);
            // Column headers follow the state order: axial force, shear, moment, tangential and
            // normal displacement, rotation.
            fp1.WriteLine("--------------------隧洞计算成果-----------------------");
            fp1.WriteLine("部位\t序号\t轴力\t剪力\t弯矩\t切向位移mm\t法向位移mm\t转角位移*1000");
            foreach (var item in TunnelResults)
            {
                s = item.Part + "\t" + item.Number.ToString() + "\t" + item.N.ToString("F3") + "\t" + item.Q.ToString("F3") + "\t"
                    + item.M.ToString("F3") + "\t" + item.U.ToString("F3") + "\t" + item.V.ToString("F3") + "\t" + item.O.ToString("F3");
                fp1.WriteLine(s);
            }
            // Closing flushes the buffered rows to the file.
            fp1.Close();
            #endregion
        }
    }


}
