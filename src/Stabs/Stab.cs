/*
 * Reads a slope cross-section from the tab-separated file circle.int, cuts a circular slip surface
 * into vertical slices, works out each slice's weight, pore-pressure ratio and strength, and
 * iterates safety factors for that surface. ReadCircleData fills the private point, segment and
 * material lists and negates every coordinate into a working frame. It then calls StabCal, which
 * depends on those lists. StabCal finds where the circle meets the weak-layer segments, builds
 * slcList, writes AB4, AB2 and AB1 with a closed-form start and a Newton loop, and writes AB0 by
 * repeatedly calling DETE. WriteProfileData writes the lists back out as profile.int. S, SAFE2,
 * Circle, DD, PROFILE, PROFILE1, MP1 and DETE1 do the same kinds of work on arrays the caller
 * passes in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Sylavex.ClassLibrary;

namespace Sylavex.EngineeringService.Stabs;

/// <summary>
/// Holds one cross-section and its slip circle as mutable state. The lists are filled by
/// ReadCircleData and reused by StabCal, CircleCal and WriteProfileData, so a read must come before
/// any of those calls.
/// </summary>
public class Stab
{
    /// <summary>用于调试目的,默认<code>true</code>则保存数据文件<code>profiledebug.out</code></summary>
    public bool FlagDebug = true;
    /// <summary>
    /// Centre of the slip circle in the working frame. ReadCircleData sets it to (-CX, -CY), while
    /// CircleCal sets it to (CX, CY) without negating.
    /// </summary>
    public Point CircleCenter;

    /// <summary>
    /// Boundary and phreatic points in the working frame. A point numbered k in circle.int is
    /// stored at index k-1.
    /// </summary>
    private List<Point> pNList = [];
    /// <summary>
    /// One segment per boundary row, joining two points from pNList and tagged with that row's
    /// material number. StabCal intersects slice verticals with these.
    /// </summary>
    private List<SPline> spIcList = [];
    /// <summary>
    /// The same boundary rows kept as zero-based point indices in X and Y with the material in Z,
    /// so WriteProfileData can rebuild the rows with 1 added back.
    /// </summary>
    private List<Point> ptIcList = [];
    /// <summary>
    /// Weak-layer segments picked out of spIcList by the numbers in LNUM. They are the same
    /// objects, not copies. Only these segments are used to find where the slip circle starts and
    /// ends.
    /// </summary>
    private List<SPline> spWpList = [];
    /// <summary>
    /// Phreatic-line segments built from the ICPH rows in the same way as spIcList.
    /// </summary>
    private List<SPline> spPhList = [];
    /// <summary>
    /// Phreatic rows kept as zero-based index pairs plus material, for output.
    /// </summary>
    private List<Point> ptPhList = [];
    /// <summary>
    /// Division points along the slip arc: the left end, nn-1 interior arc points, and the right
    /// end.
    /// </summary>
    private List<Point> p2ArcList = [];
    /// <summary>
    /// Cleared on each read and written out by CircleCal's debug dump. No code shown here adds to
    /// it.
    /// </summary>
    private List<Point> pArcCenterList = [];
    /// <summary>
    /// Material table in row order of circle.int. Lookups by MatNo rely on MatNo being the row
    /// position plus 1.
    /// </summary>
    private List<MaterialPropertie> matList = [];
    /// <summary>
    /// Slices of the current slip surface, including one entry for each end point, so its count
    /// equals N after StabCal.
    /// </summary>
    private List<Slice> slcList = [];

    //7行其他参数 
    //1~2
    #region IWR5,YTENSION
    public int N { get; set; } //土条个数
    public int IN1 { get; set; } //边界点个数
    public int IN { get; set; } //土体材料编号数
    public int NN { get; set; } //点数个数
    public int IPH { get; set; } //浸润线编号数
    public int LSL { get; set; } //软弱层数
    public int IWR5 { get; set; } //如果有张裂面 IWR5=1 张裂深度
    public double YTENSION { get; set; } //张裂面的高度
    public double RW { get; set; } //黄河水的重度
    public double UWL { get; set; } //黄河水位
    public double DS { get; set; } //土条底部弧面半径
    public double CX { get; set; } //土条底部圆心坐标X
    public double CY { get; set; } //土条底部圆心坐标Y
    public int ID_C { get; set; } //地震力作用高度选项,0时系数取1
    /// <summary>
    /// Taken as an absolute difference, so negating both DS and CY in ReadCircleData leaves it
    /// unchanged. For example, CY = 20 and DS = 5 give a radius of 15.
    /// </summary>
    public double Radius => Math.Abs(DS - CY); //圆半径
    #endregion

    //3
    #region B,AB1,AB2,AB4,AB0,OPTION,ASP
    public double B { get; set; } //X方向土条的间隔宽度
    public double AB1 { get; set; } //安全系数
    public double AB2 { get; set; } //单宽内聚力之和
    public double AB4 { get; set; } //内聚力与阻力的比值
    /// <summary>
    /// Written only by the iteration loop at the end of StabCal that calls DETE.
    /// </summary>
    public double AB0 { get; set; } //安全系数【非循环】
    public int OPTION { get; set; } //计算方法
    /// <summary>
    /// Starting value read only when OPTION equals 3. StabCal assigns OPTION itself, so that branch
    /// is not taken there.
    /// </summary>
    private double ASP { get; set; } //OPTION=3时,迭代开始使用的安全系数
    #endregion

    /// <summary>
    /// 根据数据文件<code>circle.int</code>读取数据
    /// </summary>
    public void ReadCircleData()
    {
        // Receives the leading sequence number on point and material rows. Rows are stored by
        // their position in the file, not by that number.
        int b = 0;
        // The arrays have fixed sizes: 99 points, and 80 rows for boundaries, phreatic segments,
        // weak layers and materials. A file with more rows throws IndexOutOfRangeException while
        // reading.
        double[] XP = new double[99];
        double[] YP = new double[99];
        int[] LNUM = new int[80];
        int[,] IC = new int[80, 3];
        int[,] ICPH = new int[80, 3];
        double[] PF = new double[80];
        double[] PC = new double[80];
        double[] PF1 = new double[80];
        double[] PC1 = new double[80];
        double[] PDW = new double[80];
        double[] PDS = new double[80];
        int[] LRU = new int[80];

        //变量
        double[] X1 = new double[80];
        double[] Y1 = new double[80];
        double[] ALF = new double[80];
        double[] W = new double[80];
        double[] RU = new double[80];
        double[] C = new double[80];
        double[] BDA = new double[80];
        double[] F = new double[80];

        using StreamReader fp = new StreamReader("circle.int");
        // Row 1 holds IWR5, YTENSION, DS, CX and CY, in that order and separated by tabs. Row 2
        // holds N, and row 3 holds RW and UWL. Each block that follows is a count row and then
        // that many rows.
        string[] words = fp.ReadLine().Split('\t');
        IWR5 = Convert.ToInt32(words[0]);
        YTENSION = Convert.ToDouble(words[1]);
        DS = Convert.ToDouble(words[2]);
        CX = Convert.ToDouble(words[3]);
        CY = Convert.ToDouble(words[4]);
        words = fp.ReadLine().Split('\t');
        N = Convert.ToInt32(words[0]);
        words = fp.ReadLine().Split('\t');
        RW = Convert.ToDouble(words[0]);
        UWL = Convert.ToDouble(words[1]);
        words = fp.ReadLine().Split('\t');
        IN1 = Convert.ToInt32(words[0]);
        // Each boundary row gives the start point number, the end point number and the material
        // number, all 1-based.
        for (int i1 = 0; i1 < IN1; i1++)
        {
            words = fp.ReadLine().Split('\t');
            IC[i1, 0] = Convert.ToInt32(words[0]);
            IC[i1, 1] = Convert.ToInt32(words[1]);
            IC[i1, 2] = Convert.ToInt32(words[2]);
        }
        words = fp.ReadLine().Split('\t');
        LSL = Convert.ToInt32(words[0]);
        words = fp.ReadLine().Split('\t');
        // All weak-layer numbers sit on a single row. Each one is a 1-based index into the
        // boundary rows, not a point number.
        for (int i2 = 0; i2 < LSL; i2++) LNUM[i2] = Convert.ToInt32(words[i2]);
        words = fp.ReadLine().Split('\t');
        NN = Convert.ToInt32(words[0]);
        // Point rows are index, X and Y. Only X and Y are kept, in file order.
        for (int i = 0; i < NN; i++)
        {
            words = fp.ReadLine().Split('\t');
            b = Convert.ToInt32(words[0]);
            XP[i] = Convert.ToDouble(words[1]);
            YP[i] = Convert.ToDouble(words[2]);
        }
        words = fp.ReadLine().Split('\t');
        IPH = Convert.ToInt32(words[0]);
        int i4 = 0;
        // Phreatic rows have the same three-column layout as boundary rows.
        while (i4 < IPH)
        {
            words = fp.ReadLine().Split('\t');
            ICPH[i4, 0] = Convert.ToInt32(words[0]);
            ICPH[i4, 1] = Convert.ToInt32(words[1]);
            ICPH[i4, 2] = Convert.ToInt32(words[2]);
            i4++;
        }
        words = fp.ReadLine().Split('\t');
        IN = Convert.ToInt32(words[0]);
        // Each material row must have eight tab-separated columns. A shorter row throws
        // IndexOutOfRangeException on words.
        for (int i = 0; i < IN; i++)
        {
            words = fp.ReadLine().Split('\t');
            b = Convert.ToInt32(words[0]);
            PF[i] = Convert.ToDouble(words[1]);
            PC[i] = Convert.ToDouble(words[2]);
            PF1[i] = Convert.ToDouble(words[3]); //原文件中不存在
            PC1[i] = Convert.ToDouble(words[4]); //原文件中不存在
            PDW[i] = Convert.ToDouble(words[5]); //原文件中不存在
            PDS[i] = Convert.ToDouble(words[6]); //原文件中不存在
            LRU[i] = Convert.ToInt32(words[7]);  //原文件中不存在
        }

        //存储Point
        pNList.Clear();
        spIcList.Clear();
        ptIcList.Clear();
        spWpList.Clear();
        spPhList.Clear();
        ptPhList.Clear();
        p2ArcList.Clear();
        pArcCenterList.Clear();
        matList.Clear();

        //基准坐标点,载入数组中
        //note:这里为了符合逻辑将原Y轴向下改为向上,将X轴Y轴都取反【注意后期还得改回来】
        for (int i = 0; i < NN; i++)
        {
            // Both axes are negated so the geometry below can treat larger Y as higher.
            // WriteProfileData and the end of StabCal negate back.
            Point p = new Point(-XP[i], -YP[i]);
            pNList.Add(p);
        } 

        //土壤中的土类边界通过坐标点的拼接而成
        for (int i = 0; i < IN1; i++)
        {
            // Converts the 1-based point numbers into list indices. A number of 0 or one above NN
            // throws ArgumentOutOfRangeException here.
            int P1 = IC[i, 0] - 1;
            int P2 = IC[i, 1] - 1;
            Point Pt1 = pNList[P1];
            Point Pt2 = pNList[P2];
            var spline = new SPline(Pt1, Pt2, IC[i, 2]);
            spIcList.Add(spline);
        }

        //将上述数组切分为若干个Point
        for (int i = 0; i < IN1; i++)
        {
            ptIcList.Add(new Point(IC[i, 0] - 1, IC[i, 1] - 1, IC[i, 2]));
        }

        //软弱土层先从边界线段中获取软弱土层编号转为坐标点编号,再从上述数组中取出相应坐标点
        for (int i = 0; i < LSL; i++)
        {
            // LNUM values pick boundary segments, so a weak layer reuses the SPline from spIcList
            // together with its material.
            int P1 = LNUM[i] - 1;
            var spline = spIcList[P1];
            spWpList.Add(spline);
        }

        //浸润线
        for (int i = 0; i < IPH; i++)
        {
            int P1 = ICPH[i, 0] - 1;
            int P2 = ICPH[i, 1] - 1;
            Point Pt1 = pNList[P1];
            Point Pt2 = pNList[P2];
            var spline = new SPline(Pt1, Pt2, ICPH[i, 2]);
            spPhList.Add(spline);
        }

        //将上述数组切分为若干个Point
        for (int i = 0; i < IPH; i++)
        {
            ptPhList.Add(new Point(ICPH[i, 0] - 1, ICPH[i, 1] - 1, ICPH[i, 2]));
        }

        //土类在用到的属性记录载入材料属性
        for (int i = 0; i < IN; i++)
        {
            var mp = new MaterialPropertie();
            // The material number comes from row order. The sequence number read into b is
            // ignored, so the file's rows must already be numbered 1, 2, 3 and so on.
            mp.MatNo = i + 1;
            mp.PF = PF[i];
            mp.PC = PC[i];
            mp.PF1 = PF1[i];
            mp.PC1 = PC1[i];
            mp.PDW = PDW[i];
            mp.PDS = PDS[i];
            mp.LRU = LRU[i];
            matList.Add(mp);
        }

        fp.Close(); fp.Dispose();

        //基准圆心坐标
        CircleCenter = new Point(-CX, -CY);
        CX = -CX;
        CY = -CY;
        UWL = -UWL;
        DS = -DS;
        YTENSION = -YTENSION;

        //计算
        StabCal();
    }

    /// <summary>
    /// 输出文件为<code>profile.int</code>
    /// </summary>
    public void WriteProfileData()
    {
        // Writes profile.int in the same block order that ReadCircleData reads: N, then RW and
        // UWL, then boundaries, points, phreatic rows and materials. Point coordinates are negated
        // back.
        StreamWriter fp = new StreamWriter("profile.int");
        string outString = "";
        fp.WriteLine(N.ToString());
        // UWL was negated on read, so it is negated again here to restore the value read from the
        // file.
        outString = RW.ToString() + "\t" + (-UWL).ToString();
        fp.WriteLine(outString);
        outString = ptIcList.Count.ToString();
        fp.WriteLine(outString);
        foreach (var PT2 in (ptIcList))
        {
            // X and Y hold zero-based point indices, and 1 is added back to restore the file's
            // numbering. Z is the material number.
            outString = ((int)PT2.X + 1).ToString() + "\t" + ((int)PT2.Y + 1).ToString() + "\t" + ((int)PT2.Z).ToString();
            fp.WriteLine(outString);
        }
        outString = pNList.Count.ToString();
        fp.WriteLine(outString);
        int c = 0;
        // The points are renumbered from 1 in list order rather than by their original sequence
        // numbers.
        foreach (var PT in (pNList))
        {
            c++;
            outString = c.ToString() + "\t" + (-PT.X).ToString() + "\t" + (-PT.Y).ToString();
            fp.WriteLine(outString);
        }
        c = 0;
        // Slice rows come straight after the point rows, with no count line of their own. They run
        // from the last slice to the first, are numbered from 1, and are written with six
        // decimals.
        for (int i = slcList.Count - 1; i >= 0; i--)
        {
            Slice pt = slcList[i];
            c++;
            outString = c.ToString() + "\t" + (-pt.X).ToString("F6") + "\t" + (-pt.Y).ToString("F6");
            fp.WriteLine(outString);
        }
        outString = ptPhList.Count.ToString();
        fp.WriteLine(outString);
        foreach (var PT4 in (ptPhList))
        {
            outString = ((int)PT4.X + 1) + "\t" + ((int)PT4.Y + 1) + "\t" + (int)(PT4.Z);
            fp.WriteLine(outString);
        }

        outString = matList.Count.ToString();
        fp.WriteLine(outString);
        foreach (var MP in (matList))
        {
            // Same eight-column layout that ReadCircleData parses, so the material block can be
            // read back unchanged.
            outString = MP.MatNo + "\t" + MP.PF + "\t" + MP.PC + "\t" + MP.PF1 + "\t" + MP.PC1 + "\t" + MP.PDW + "\t" + MP.PDS + "\t" + MP.LRU;
            fp.WriteLine(outString);
        }

        fp.Close(); fp.Dispose();
    }

    /// <summary>
    /// A straight boundary or phreatic segment carrying the material number. StabCal copies that
    /// number into the Z of each intersection point.
    /// </summary>
    public class SPline : Pline
    {
        public SPline(Point A, Point B, int matNo, double bulge = 0)
        {
            PointStart = A;
            PointEnd = B;
            Bulge = bulge;
            MatNo = matNo;
        }
        public int MatNo { get; set; }
    }

    /// <summary>
    /// One material row. The PF and PC pair is what StabCal and PROFILE read for strength. PDW or
    /// PDS is picked per layer depending on the water line.
    /// </summary>
    public class MaterialPropertie
    {
        public int MatNo { get; set; }
        /// <summary>土壤饱和的内摩擦角</summary>
        public double PF { get; set; }
        /// <summary>土壤饱和的内聚力</summary>
        public double PC { get; set; }
        /// <summary>土壤非饱和的内摩擦角</summary>
        public double PF1 { get; set; }
        /// <summary>土壤非饱和的内聚力</summary>
        public double PC1 { get; set; }
        /// <summary>饱和重度</summary>
        public double PDW { get; set; }
        /// <summary>非饱和重度</summary>
        public double PDS { get; set; }
        /// <summary>0饱和重度100%;1非饱和重度100%;2饱和度系数r;3孔隙比与饱和度系数r;4非饱和重度和孔隙比系数e0</summary>
        public int LRU { get; set; }
    }

    /// <summary>
    /// One slice, or one end point of the slip surface. X and Y are the midpoint of the slice's
    /// chord on the arc, or the end point itself. Units follow the input file.
    /// </summary>
    public class Slice
    {
        /// <summary>行号,土条的行号#默认1起始</summary>
        public int No { get; set; }
        public int MatNo { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        /// <summary>
        /// Inclination of the base chord in radians, from Math.Atan of its slope, so it always lies
        /// strictly between -π/2 and π/2. End entries copy their neighbour's value.
        /// </summary>
        public double ALF { get; set; }
        /// <summary>土条的重量</summary>
        public double W { get; set; }
        /// <summary>孔压系数</summary>
        public double RU { get; set; }
        /// <summary>
        /// C is cohesion and F is the friction angle in degrees, both copied from the material's PC
        /// and PF.
        /// </summary>
        public double C { get; set; }
        public double F { get; set; }
        /// <summary>
        /// Converts F from degrees. For example, F = 30 gives a TanF of about 0.577.
        /// </summary>
        public double TanF => Math.Tan(F * Math.PI / 180);
        /// <summary>
        /// Weight divided by column height, which is the average unit weight of the column.
        /// </summary>
        public double BDA { get; set; }
        /// <summary>
        /// Water-line elevation at this slice. When no phreatic segment covers the slice, it is set
        /// to the lowest boundary endpoint minus 100.
        /// </summary>
        public double WL { get; set; }
        /// <summary>地震力【暂未使用】</summary>
        public double FQUH { get; set; }
        /// <summary>地震力加载到圆弧上距离底部的高度【从底部向圆心的距离】</summary>
        public double FDIS { get; set; }
        /// <summary>
        /// Read only by DETE and DETE1, and only into a local value there.
        /// </summary>
        public double YSF { get; set; }
    }

    /// <summary>
    /// 对<code>circle.int</code>数据进行计算
    /// </summary>
    public void StabCal()
    {
        /*假想加载在圆心水平线上的中段半径长度(直径长度)水平线*/
        Pline plineHalfRadiusH = new Pline(CircleCenter.X - Radius, CircleCenter.Y, CircleCenter.X + Radius, CircleCenter.Y);
        // The horizontal diameter through the circle centre gets a bulge computed from
        // CircleCenter by BulgeCal before it is intersected with each weak-layer segment.
        plineHalfRadiusH.BulgeCal(CircleCenter);//设置圆弧的隆起值

        /*获取圆心水平线与外部多段线(土壤边界线段集)的交点位置*/
        Point plJlt = null;
        Point plJrt = null;
        Point crossing;
        Point crossingOther = null;
        foreach (Pline pl in spWpList)
        {
            crossing = Pline.IntersectOfPLine(plineHalfRadiusH, pl, ref crossingOther, true);
            if (crossing != null)
            {
                // The first crossing is copied into a new Point. Later crossings replace it by
                // reference only if they lie further out. crossingOther, the optional second
                // crossing of the same pair, is tested the same way.
                if (plJrt == null) plJrt = new Point(crossing.X, crossing.Y); else if (crossing.X >= plJrt.X) plJrt = crossing;
                if (plJlt == null) plJlt = new Point(crossing.X, crossing.Y); else if (crossing.X <= plJlt.X) plJlt = crossing;
                if (crossingOther != null)
                {
                    if (crossingOther.X >= plJrt.X) plJrt = crossingOther;
                    if (crossingOther.X <= plJlt.X) plJlt = crossingOther;
                }
            }
        }

        /*状态变量*/
        int nn = N - 2;
        double X1 = plJlt.X;
        double X = plJrt.X;

        //拉裂面
        if (IWR5 != 0)
        {
            // With a tension crack, xt is the right-hand point where the circle reaches the height
            // YTENSION, and yt is the lower circle height at xt. When the right-hand crossing lies
            // above yt, only the span X is shortened to xt. The last arc point added below is
            // still plJrt.
            double xt = CircleCenter.X + Math.Sqrt(Radius * Radius - (YTENSION - CircleCenter.Y) * (YTENSION - CircleCenter.Y));
            double yt = CircleCenter.Y - Math.Sqrt(Radius * Radius - (xt - CircleCenter.X) * (xt - CircleCenter.X));
            if (plJrt.Y > yt) X = xt;
        }

        // Equal horizontal spacing of the division points. For example, ends at X1 = 0 and X = 30
        // with nn = 10 give DX = 3.
        double DX = (X - X1) / nn;


        /*土条的横向的均等N份长度,这应该就是基准圆弧线*/
        p2ArcList.Clear();//把点重新存在数组中,每一份的点(每一段的起点坐标)
        p2ArcList.Add(plJlt);
        for (int i = 1; i < nn; i++)
        {
            double XI = X1 + i * DX;
            // Takes the lower branch of the circle. For example, with centre (15, 20), radius 15
            // and XI = 3, YI = 20 - √(225 - 144) = 11.
            double YI = CircleCenter.Y - Math.Sqrt(Radius * Radius - (CircleCenter.X - XI) * (CircleCenter.X - XI));
            Point ptj = new Point(XI, YI);
            p2ArcList.Add(ptj);
        }
        p2ArcList.Add(plJrt);

        /*赋值结构体*/
        slcList.Clear();
        // The first entry is the left end point with slice number 1. It gets ALF, C and F from its
        // neighbour later and never gets a weight.
        Slice slc = new Slice();
        slc.X = plJlt.X;
        slc.Y = plJlt.Y;
        slc.No = 1;
        slcList.Add(slc);

        //土条的横向的均等N份长度的中间点位置,下列赋值结构体
        for (int j = 1; j <= nn; j++)
        {
            // Each slice sits at the midpoint of the chord between two consecutive division
            // points. Its ALF is the chord's angle, so slice j spans p2ArcList[j-1] to
            // p2ArcList[j].
            double xtj = (p2ArcList[j].X + p2ArcList[j - 1].X) / 2;
            double ytj = (p2ArcList[j].Y + p2ArcList[j - 1].Y) / 2;
            double aj = Math.Atan((p2ArcList[j].Y - p2ArcList[j - 1].Y) / (p2ArcList[j].X - p2ArcList[j - 1].X));
            slc = new Slice();
            slc.No = j + 1;
            slc.X = xtj;
            slc.Y = ytj;
            slc.ALF = aj;
            slcList.Add(slc);
        }

        // The right end point closes the list, so slcList now has nn + 2 = N entries and the index
        // N-1 used below is valid.
        slc = new Slice();
        slc.X = plJrt.X;
        slc.Y = plJrt.Y;
        slc.No = N; //始结束
        slcList.Add(slc);

        //imin法应该是指边界线段以后,土条的高度,以后首尾取边界的那一段
        slcList[0].ALF = slcList[1].ALF;
        slcList[N - 1].ALF = slcList[N - 2].ALF;

        // The lowest endpoint of all boundary segments. Subtracting 100 gives a water level below
        // every layer when no water line applies. An empty boundary list makes Min throw
        // InvalidOperationException.
        double imin = Math.Min(spIcList.Min(x => x.PointStart.Y), spIcList.Min(x => x.PointEnd.Y));

        //关于土类边界线
        Point ptOther = null;
        // Only interior slices get weight and water values. Entries 0 and N-1 stay as end markers.
        for (int i = 1; i < N - 1; i++)
        {
            slc = slcList[i];
            Point ptCenter = new Point(slc.X, slc.Y);
            // Vertical segment from the slice base up to the height of the circle centre. Each
            // boundary it crosses marks a layer interface in the column.
            Pline plv = new Pline(ptCenter, new Point(slc.X, CircleCenter.Y));
            List<Point> ptWithMat = new List<Point>();//直线上某点,以及与边界点的交点所构成的集合
            ptWithMat.Add(ptCenter);
            int all_Mat_Layers;
            foreach (var sp in spIcList)
            {
                crossing = Pline.IntersectOfPLine(plv, sp, ref ptOther, true);
                if (crossing != null)
                {
                    // The crossing point carries the material of the boundary it lies on, in Z.
                    crossing.Z = sp.MatNo;
                    ptWithMat.Add(crossing);
                }
            }

            // 按Y从小到大排序Mat
            ptWithMat.Sort((x, y) => x.Y.CompareTo(y.Y));

            //Pt0的土类编号,就是某点向下一点,土类就是第1个边界线的编号
            ptCenter.Z = ptWithMat[1].Z;
            slc.MatNo = (int)ptCenter.Z;

            //WL【计算浸润线】
            Point ptwl = null;
            if (spPhList.Count > 0)
            {
                double tolerance = 0.0001; //浮点误差容差
                foreach (var phPoint in spPhList)
                {
                    // A phreatic segment is only tried when the slice X lies within its X range,
                    // widened by 1e-4. The first segment that yields an intersection wins.
                    if ((slc.X >= Math.Min(phPoint.PointStart.X, phPoint.PointEnd.X) - tolerance) &&
                        (slc.X - tolerance <= Math.Max(phPoint.PointStart.X, phPoint.PointEnd.X)))
                        ptwl = Pline.IntersectOfPLine(plv, phPoint, ref ptOther, false);
                    if (ptwl != null) break;
                }

                if (ptwl != null)
                {
                    slc.WL = ptwl.Y;

                    //若Pt0坐标Y低于WL浸润线
                    if (slc.Y < slc.WL)
                    {
                        //浸润线所在土层,即其上第1个边界线的编号;其上无边界线时浸润线在地面以上,不入土柱
                        var itemAbove = ptWithMat.Find(item => item.Y > ptwl.Y);
                        if (itemAbove != null)
                        {
                            ptwl.Z = itemAbove.Z;
                            ptWithMat.Add(ptwl);
                            ptWithMat.Sort((x, y) => x.Y.CompareTo(y.Y));//重排序(从低到高)
                        }
                    }
                }
                else slc.WL = imin - 100;
            }
            else slc.WL = imin - 100;

            // 计算点集间直线长度
            all_Mat_Layers = ptWithMat.Count;
            double W = 0;

            if ((all_Mat_Layers - 1) > 0)
            {
                // If the column's top point lies below the river level UWL, the water above it is
                // added as weight. For example, RW = 9.8, UWL = 10 and a top at 8 add 19.6.
                if (ptWithMat[all_Mat_Layers - 1].Y < UWL) W = RW * (UWL - ptWithMat[all_Mat_Layers - 1].Y);//H为主堤涵高度，黄河水位-涵顶水柱高*RW=一侧涵顶水柱

                for (int i1 = 1; i1 < all_Mat_Layers; i1++)
                {
                    Point pt = ptWithMat[i1];
                    double tolerance = 0.0001; //浮点误差容差
                    // Each layer runs from the previous point up to pt and uses pt's material. PDW
                    // is used when pt lies more than 1e-4 above the slice's WL, and PDS otherwise.
                    // A material number missing from matList makes Find return null and throws
                    // here.
                    double PDWT = pt.Y > (slc.WL + tolerance) ? matList.Find(x => x.MatNo == pt.Z).PDW : matList.Find(x => x.MatNo == pt.Z).PDS;
                    // Layer weight is thickness times unit weight. For example, 2.5 m at 19 adds
                    // 47.5.
                    double deltaH = ptWithMat[i1].Y - ptWithMat[i1 - 1].Y;
                    double deltaW = deltaH * PDWT;
                    W += deltaW;
                }

                // 浸润线下饱和重度计算
                double DU = 0;
                if (spPhList.Count > 0)
                {
                    if (slc.Y < slc.WL)
                        DU = ptWithMat[all_Mat_Layers - 1].Y > UWL ? (slc.WL - slc.Y) * RW : (UWL - slc.Y) * RW;
                    // H is how far the base lies below UWL, and zero when the base is above it.
                    // RW·H is taken off both weight and pore pressure. For example, UWL = 10, base
                    // at 7 and RW = 9.8 remove 29.4. This adjustment, and all of DU, apply only
                    // when phreatic lines exist.
                    double H = slc.Y > UWL ? 0 : UWL - slc.Y; // 主堤涵高度-水柱高
                    W -= H * RW;
                    DU -= H * RW;
                }

                slc.W = W;
                // Pore-pressure ratio is pore force divided by weight. A zero weight gives
                // Infinity or NaN under double division, not an exception.
                slc.RU = DU / slc.W;
                // Divides by the column height from base to top point, so BDA is a weight per unit
                // height.
                slc.BDA = slc.W / (ptWithMat[all_Mat_Layers - 1].Y - ptWithMat[0].Y);//土条高度计算【==>目前变成实际高度】

            }
            else //===<验算后设置为0
            {
                slc.W = 0;
                slc.RU = 0;
                slc.BDA = 0;
            }
            // Strength comes from the base material's PF and PC values.
            slc.F = matList.Find(x => x.MatNo == slc.MatNo).PF;//内摩擦角
            slc.C = matList.Find(x => x.MatNo == slc.MatNo).PC;//内聚力C
        }
        // End entries borrow strength from their inner neighbour so the later loops can read TanF
        // at every index.
        slcList[0].C = slcList[1].C;
        slcList[0].F = slcList[1].F;
        slcList[N - 1].C = slcList[N - 2].C;
        slcList[N - 1].F = slcList[N - 2].F;

        //可能取反至-
        foreach (var pt in slcList)
        {
            // Returns slice coordinates and water levels to the sign convention of circle.int. The
            // following sort then reverses their order.
            pt.X = -pt.X;
            pt.Y = -pt.Y;
            pt.WL = -pt.WL;
        }

        //按X位置排列
        slcList.Sort((x, y) => x.X.CompareTo(y.X));

        if (FlagDebug)
        {
            StreamWriter fp = new StreamWriter("profiledebug.out");
            String outText = "";
            outText = "NO.\tSOIL\tX\tY\tW\tRU\tC\tF\tBDA\tWL";
            fp.WriteLine(outText);
            for (int i = 0; i < slcList.Count; i++)
            {
                slc = slcList[i];
                // Slice numbers are rewritten here to match the sorted order.
                slc.No = i + 1;
                outText = slc.No.ToString() + "\t" + slc.MatNo + "\t" + slc.X.ToString("F3") + "\t" + slc.Y.ToString("F3") + "\t" + slc.W.ToString("F3") + "\t" + slc.RU.ToString("F3") + "\t" + slc.C.ToString("F3")
                            + "\t" + slc.F.ToString("F3") + "\t" + slc.BDA.ToString("F3") + "\t" + slc.WL.ToString("F3");
                fp.WriteLine(outText);
            }
            fp.Close(); fp.Dispose();
        }

        // Builds N slice-boundary X values: the left end, then midpoints between neighbouring
        // entries, then the right end. For slices at 1.5, 4.5 and 7.5 after an end at 0, the
        // boundaries are 0, 3 and 6, so pt2List[i] - pt2List[i-1] is slice i's width.
        List<Point> pt2List = new List<Point>();
        pt2List.Add(new Point(slcList[0].X, slcList[0].Y));
        for (int k = 1; k <= nn; k++)
            pt2List.Add(new Point((slcList[k].X + slcList[k + 1].X) / 2, (slcList[k].Y + slcList[k + 1].Y) / 2));
        pt2List.Add(new Point(slcList[N - 1].X, slcList[N - 1].Y));

        double AX = 1;
        double B1 = 0;
        double D1 = 0;
        double F1 = 0;
        double IDET = 0;
        double[] AV = new double[200];

        AV[1] = 0;
        double AA2 = 0;
        double DX2 = 0;
        // AV accumulates changes in tanφ weighted by slope angle from slice to slice. AA2 sums
        // (tanφ·α + AV) times width, and is then averaged over the whole span.
        for (int i = 1; i < nn + 1; i++)
        {
            DX2 = pt2List[i].X - pt2List[i - 1].X;
            AV[i + 1] = AV[i] + (slcList[i].TanF - slcList[i + 1].TanF) * slcList[i].ALF;
            AA2 += ((slcList[i].TanF * slcList[i].ALF + AV[i]) * DX2);
        }

        AA2 /= slcList[N - 1].X - slcList[0].X;

        for (int i = 1; i < nn + 1; i++)
        {
            slc = slcList[i];
            // AX scales the seismic term FQUH. It is 1 unless ID_C is non-zero, in which case it
            // is FDIS's relative position between centre and DS.
            if (ID_C == 0) AX = 1;
            else AX = (slc.FDIS - CircleCenter.Y) / (DS - CircleCenter.Y);
            double ALFI = slc.ALF;
            double AA11 = ALFI * slc.TanF - AA2 + AV[i];
            // Width with its sign flipped. B1, D1 and F1 all carry the same sign, so the ratios
            // formed from them below are unaffected.
            DX2 = -(pt2List[i].X - pt2List[i - 1].X);
            double QUHS = slc.FQUH * Math.Sin(ALFI);
            // Effective normal weight W(cos α − RU/cos α). D32 is then the resisting term (c/cos α
            // + (normal − FQUH sin α)·tanφ) times width, and B31 the driving term (W sin α +
            // FQUH·AX) times width.
            double P1 = slc.W * (Math.Cos(ALFI) - slc.RU / Math.Cos(ALFI));
            double DFQU = (P1 - QUHS) * slc.TanF;
            double D31 = slc.C / Math.Cos(ALFI);
            double D32 = D31 + DFQU;
            D32 *= DX2;
            double B21 = slc.W * Math.Sin(ALFI);
            double CD = slc.FQUH * AX;
            double B31 = (B21 + CD) * DX2;
            B1 += B31;
            D1 += D32;
            double D21 = -D32 - Math.Sin(ALFI) * AA11 * slc.W * DX2;
            F1 += D21;
            double E1 = D32 * AA11;
            IDET += E1;
        }

        //第1种安全系数
        AB4 = -F1 / B1 + IDET / F1;
        AB2 = D1 / B1;
        AB1 = AB4;

        // OPTION is assigned right before the test, so this iteration runs on every call and the
        // later block always runs with OPTION 0.
        OPTION = 1;
        if (OPTION == 1)
        {
            bool flag = false;
            // Runs at most 9 passes. Convergence is checked before the update, so one more Newton
            // step is still applied after the tolerance is met.
            for (int i = 1; i < 10 && !flag; i++)
            {
                double aq = 0;
                B1 = 0;
                D1 = 0;
                for (int i1 = 1; i1 < nn + 1; i1++)
                {
                    slc = slcList[i1];
                    double ALFI = slc.ALF;
                    double DX1 = pt2List[i1].X - pt2List[i1 - 1].X;
                    double UU1 = slc.W * (1 - slc.RU) * slc.TanF;
                    double UUL = UU1 + slc.C;
                    // The denominator cos α (1 + tanφ tan α / F) is the m-alpha term of Bishop's
                    // simplified method. aq accumulates the derivative of the resisting sum with
                    // respect to F.
                    double UT = Math.Cos(ALFI) * (1 + slc.TanF * Math.Tan(ALFI) / AB1);
                    double UTL = DX1 * UUL / UT;
                    D1 += UTL;
                    double UV1 = slc.W * Math.Sin(ALFI);
                    double CD = slc.FQUH * AX;
                    double UV = (UV1 + CD) * DX1;
                    B1 += UV;
                    aq += UTL * Math.Tan(ALFI) * slc.TanF / (AB1 * AB1 + AB1 * slc.TanF * Math.Tan(ALFI));
                }

                double ABZ = D1 / B1;
                // A ratio that is negative or 15 or above is replaced by 9999.9 before the
                // comparison and the step.
                if (ABZ < 0 || ABZ >= 15) ABZ = 9999.9;
                if (Math.Abs(ABZ - AB1) < 0.0001) flag = true;

                double AQZ = 1 - aq / B1;
                // This local B hides the property B. It is the Newton step (F − ratio)/(1 −
                // aq/B1). For example, F = 1.2, ratio 1.25 and aq/B1 = 0.1 give a step of −0.0556,
                // so AB1 becomes about 1.2556.
                double B = (AB1 - ABZ) / AQZ;
                AB1 -= B;
            }
        }

        //其他条件的安全系数【可循环使用】
        OPTION = 0;
        if (OPTION == 0 || OPTION == 3)
        {
            // The general iteration starts from the AB4 estimate, not from the result of the
            // Bishop loop.
            double AB00 = AB4;
            double ASP1 = 0;
            if (OPTION == 3) ASP1 = ASP * 3.14159 / 180;

            // V starts at zero and FX at one for all 80 entries, so more than 80 slices overflow
            // these arrays.
            double[] V = new double[80];
            double[] FX = new double[80];
            for (int i = 0; i < 80; i++)
            {
                V[i] = 0;
                FX[i] = 1;
            }

            int KXYX = 0; if (OPTION == 0) KXYX = 0; if (OPTION == 3) KXYX = 1;

            // Local NN hides the property NN and holds the slice count here.
            int NN = slcList.Count;

            double A = 0, B = 0, AALF1 = 0, AALF2, C1R;

            if (KXYX == 0)
            {
                // With FX all 1 and A and B zero, AALF1 equals the total span and C1R reduces to
                // the chord slope of the whole surface. For example, ends at (0, 10) and (30, 4)
                // give C1R = -0.2, and DETE then turns that into an interslice angle of
                // atan(-0.2), about -0.197 rad.
                AALF2 = (slcList[NN - 1].Y - slcList[0].Y) / (slcList[NN - 1].X - slcList[0].X);
                for (int i = 1; i < NN; i++)
                {
                    AALF1 += ((slcList[i].X - slcList[i - 1].X) * (FX[i] + FX[i - 1]) / 2);
                }
                A = (A + B) * (slcList[NN - 1].X - slcList[0].X) / 2;
                C1R = (AALF2 * (slcList[NN - 1].X - slcList[0].X) - A) / AALF1;
            }
            else C1R = ASP; //使用给定的初始值

            //主循环
            int ITER = 1;
            double DB0 = 0, DR = 0;
            int H = 0;
            do
            {
                double DF = 0;
                // DETE returns its safety-factor correction through its DF parameter into DR and
                // its λ correction through DB into DB0. B1 receives DETE's moment sum. If DETE
                // returns early, DR and DB0 keep their previous values and are added again.
                DETE(slcList, pt2List, C1R, H, FX, V, KXYX, ref AB00, ref DF, ref B1, ref DB0, ref DR);
                AB00 += DR;
                if (KXYX == 0) C1R += DB0;
                ITER++;
            }
            while ((Math.Abs(DR) > 0.00001 || Math.Abs(DB0) > 0.0001) && ITER <= 20);
            AB0 = AB00;
        }
    }

    /// <summary>
    /// One Newton step for the safety factor AB0 and the interslice scale ALAM. It marches over the
    /// interior slices, building the interslice force Z and its angle C, and accumulating a force
    /// residual DQ and a moment residual DM. Alongside these it builds derivative sums SU1, SQ, SR
    /// and ST, which are solved as a 2×2 system at the end. Several guards return early and leave
    /// DF and DB unchanged.
    /// </summary>
    private void DETE(List<Slice> slcList, List<Point> pt2List, double ALAM, double KS, double[] FX, double[] FXO, int KXYX, ref double AB0, ref double DQ, ref double DM, ref double DB, ref double DF, double RW = 9.8)
    {
        double[] A = new double[80];
        double[] B = new double[80];
        double[] C = new double[80];
        double[] D = new double[80];
        double[] XR = new double[80];
        double[] P2 = new double[80];
        double[] Z = new double[80];
        double[] Q = new double[80];

        double F2 = 0;   //外加荷载
        double FALF = 0; //外加荷载作用高度
        double SN0 = 0, CB = 0, H4 = 0, FCB = 0, CA1 = 0, M3Y = 0, S1 = 0, AH3 = 0, BC = 0, ALFI = 0, PF1 = 0;

        // KS is reset here regardless of what was passed in.
        KS = 1;
        DM = 0;
        double SU1 = 0;
        double SFQ = F2;
        double SW = 0;
        double SUS5 = 0;
        double SUS6 = 0;
        double MW = -F2 * FALF / 3;
        double MR = 0;
        double P3 = 0;
        DQ = 0;
        double SQ = 0, SR = 0, ST = 0;
        double aa = 0;
        double VB = 0;
        double V = 0;
        double YU = 0;
        double TB = 0;
        double ZS = 0;
        double SA = 0, SAN = 0, SAS = 0;
        double AU = 0, BA = 0;
        double DDA = 0;
        double F3 = FALF / 3;
        P2[0] = slcList[0].Y - F3;
        DQ -= F2;
        Z[0] = -DQ;
        DM -= F2 * F3;

        Slice pt1;
        int count = slcList.Count;
        int N2 = count - 1;

        //计算圆心角
        for (int i = 0; i < count - 1; i++)
        {
            pt1 = slcList[i];
            // Interslice force angle for each entry: atan of FXO plus ALAM times FX. Entries with
            // almost no cohesion and almost no friction get angle 0.
            C[i] = Math.Atan(FXO[i] + ALAM * FX[i]);
            if (pt1.C < 0.001 && pt1.TanF < 0.001) C[i] = 0;
        }

        //取最底部的圆心角
        double M2 = C[N2];
        A[0] = Z[0] * Math.Cos(C[0]);
        B[0] = Z[0] * Math.Sin(C[0]);

        for (int i = 1; i < N2; i++)
        {
            pt1 = slcList[i];
            double US2 = slcList[i].X - slcList[i - 1].X;
            double DX = pt2List[i].X - pt2List[i - 1].X;
            double ALF0 = pt1.ALF;
            double B4 = slcList[0].ALF;
            ALFI = C[i];
            double C30 = C[0];
            double B30 = ALF0 - ALFI;
            // AL1 is the mobilised friction angle atan(tanφ/F), and D21 the mobilised cohesion
            // c/F, for the current trial F.
            double AL1 = Math.Atan(pt1.TanF / AB0);//增加圆弧形状计算
            double AL2 = Math.Atan(slcList[0].TanF / AB0);//增加圆弧形状计算
            double D21 = pt1.C / AB0;
            BC = AL1 - ALF0;
            double BKY = AL2 - B4;
            double C3 = Math.Sin(ALFI) * pt1.X - Math.Cos(ALFI) * pt1.Y - (Math.Sin(ALFI) * slcList[0].X - Math.Cos(ALFI) * slcList[0].Y);
            double AZ = 1;
            // AZ is the ratio of the previous slice width to this one. It weights the two-point
            // averages below, and equals 1 for equal widths, giving a plain mean.
            if (i > 1) AZ = (pt2List[i - 1].X - pt2List[i - 2].X) / (pt2List[i].X - pt2List[i - 1].X);
            // Angles over 1.5 rad, or a combined angle between 85 and 95 degrees, would put the
            // secants and divisions near cos = 0, so the step stops there.
            if (Math.Min(BC + ALFI, BKY + C30) > 1.5 || Math.Min(ALFI, C30) > 1.5) return;
            double H2 = 1.0d / Math.Cos(BC + ALFI) * (1.0d / Math.Cos(BC + ALFI));
            double HABQ = 1.0 / Math.Cos(BKY + C30) * (1.0 / Math.Cos(BKY + C30));
            P3 += pt1.FQUH * (pt1.Y - pt1.FDIS) * DX;
            double ALF01 = Math.Atan(slcList[i + 1].TanF / AB0);//增加圆弧形状计算
            double DAF = Math.Abs(AL1 - ALF01);//增加圆弧形状计算
            double DAFC = Math.Abs(BC + ALFI) * 180 / Math.PI;
            if (DAFC < 95 && DAFC > 85) return;
            double AAF1 = (pt1.W * Math.Sin(BC) + D21 * Math.Cos(AL1) / Math.Cos(ALF0) - pt1.RU * pt1.W * Math.Sin(AL1) / Math.Cos(ALF0) - pt1.FQUH * Math.Cos(BC)) / Math.Cos(BC + ALFI);
            double CA2 = 0;
            if (i <= 1)
            {
                TB = -Math.Tan(BKY + C30) * Math.Cos(C30) * Math.Cos(C30) * FX[0];
                CA2 = Math.Tan(BKY + C30);
            }
            double CA3 = Math.Tan(BC + ALFI);
            S1 = -CA3 * Math.Cos(ALFI) * Math.Cos(ALFI) * FX[i];
            double C1R1 = (CA2 * AZ + CA3) / (1 + AZ);
            CA2 = CA3;
            aa += C1R1 * (C[i] - C[i - 1]);
            DDA = aa + C1R1 * (C[i] - C[i - 1]) * (0.5 * DX) / US2;
            // Guards the exponentials built from aa. AH3 = e^−aa and AH4 = e^DDA use 2.71828 as e.
            if (-aa > 30 || DDA > 30) return;
            AH3 = Math.Pow(2.71828, -aa);
            double AH4 = Math.Pow(2.71828, DDA);
            if (i <= 1) SN0 = Math.Sin(C30) - Math.Tan(B4) * Math.Cos(C30);
            double SN1 = (Math.Sin(ALFI) - Math.Tan(ALF0) * Math.Cos(ALFI)) / AH3;
            double C1R2 = (SN0 * AZ + SN1) / (1 + AZ);
            SN0 = SN1;
            double Y2 = V + C1R2 * US2 * 0.5;
            V += C1R2 * (slcList[i].X - slcList[i - 1].X);
            double US4 = (-pt1.FQUH * Math.Sin(ALFI) * Math.Sin(AL1) + D21 * Math.Cos(B30) * Math.Cos(AL1) / Math.Cos(ALF0) + pt1.W * Math.Sin(AL1) * Math.Cos(ALFI) - pt1.RU * pt1.W * Math.Sin(AL1) * Math.Cos(B30)
                / Math.Cos(ALF0)) * Math.Cos(AL1) / (-AB0 * Math.Cos(BC + ALFI) * Math.Cos(BC + ALFI));
            double CA1R = US4 / AAF1;
            if (i <= 1) CA1 = -Math.Sin(AL2) * Math.Cos(AL2) * HABQ / AB0;
            double CA0 = -Math.Sin(AL1) * Math.Cos(AL1) * H2 / AB0;
            double B1R1 = (CA1 * AZ + CA0) / (1 + AZ);
            CA1 = CA0;
            double F31 = B1R1 * Y2;
            ZS += F31 * (C[i] - C[i - 1]);
            VB += B1R1 * (C[i] - C[i - 1]);
            // UST1 is this slice's contribution to the force residual. Z[i] is the running
            // interslice force, scaled by AH4, and A and B are its X and Y components.
            double UST1 = AAF1 * AH3 * DX;
            DQ += UST1;
            double U1 = UST1 * (CA1R - VB);
            SU1 += U1;
            Z[i] = -DQ * AH4;
            A[i] = Z[i] * Math.Cos(C[i]);
            B[i] = Z[i] * Math.Sin(C[i]);
            double BZ = (B[i] + B[i - 1]) / 2;
            double QDZ = (C[i] + C[i - 1]) / 2;
            double QHZ = A[i] - A[i - 1];
            double QZ = (A[i - 1] + A[i]) / 2;//中心点的X坐标
            double QZ1 = (B[i - 1] + B[i]) / 2;
            double YS1;//孔隙水压
            // Extra water term 0.5·(RU·W)²/RW, used only when the slice's WL lies below its base
            // point.
            if (pt1.WL >= pt1.Y) YS1 = 0; else YS1 = 0.5 * (pt1.RU * pt1.W) * (pt1.RU * pt1.W) / RW;
            double QT = QZ - YS1;
            D[i] = QT;
            double HE = 0;
            if (QT > 0) HE = pt1.Y - pt1.YSF;
            PF1 = Math.Cos(ALFI) * Math.Cos(ALFI) * FX[i];
            double QZ2 = (C[i + 1] + C[i]) / 2;
            double QZ3 = (C[i - 1] + C[i]) / 2;
            double QT2 = Z[i] * Math.Sin(ALF0 - QZ2) - Z[i - 1] * Math.Sin(ALF0 - QZ3);
            Q[i] = pt1.W * DX * Math.Cos(ALF0) + QT2 - pt1.FQUH * DX * Math.Sin(ALF0);
            // Q is the base normal force including the interslice difference QT2, and XR is the
            // mobilised shear resistance. Both are rescaled to per-unit-width values after the
            // moment sums use them.
            XR[i] = (Q[i] - pt1.RU * pt1.W * DX / Math.Cos(ALF0)) * Math.Tan(AL1) + D21 * DX / Math.Cos(ALF0);

            double US5 = Q[i] * Math.Sin(ALF0) - XR[i] * Math.Cos(ALF0);
            SUS5 += US5;
            double UST3 = pt1.FQUH * DX;
            SFQ += UST3;
            double US6 = -Q[i] * Math.Cos(ALF0) - XR[i] * Math.Sin(ALF0);
            SUS6 += US6;
            double B10 = pt1.W * DX;
            SW = (int)(SW + B10);
            double XX = slcList[0].X;
            double YY = slcList[0].Y;
            double XX2 = pt1.X - XX;
            double YY2 = pt1.Y - YY;
            MW = MW + UST3 * (pt1.FDIS - YY) - B10 * XX2;
            MR = MR + US5 * YY2 - US6 * XX2;
            // A slice narrower than 0.001 ends the pass before those divisions.
            if (Math.Abs(DX) < 0.001) return;
            Q[i] = Q[i] * Math.Cos(ALF0) / DX;
            XR[i] = XR[i] * Math.Cos(ALF0) / DX;

            //SEPARATE OUT PASSIVE PART
            if (KXYX == 0)
            {
                if (i <= 2) M3Y = HABQ * Math.Cos(C30) * Math.Cos(C30) * FX[0];
                double C1R3 = H2 * Math.Cos(ALFI) * Math.Cos(ALFI) * FX[i];
                double FC = (M3Y * AZ + C1R3) / (1 + AZ);
                M3Y = C1R3;
                double ALF1 = slcList[i - 1].ALF;
                SA -= FC * (pt1.ALF - ALF1);
                SAN -= FC * (pt1.ALF - ALF1) * Y2;
                //SEPARATE OUT DRIVING PART
                if (i <= 2) CB = Math.Cos(AL2) / (Math.Cos(B4) * Math.Cos(BKY + C30)) * Math.Cos(C30) * Math.Cos(C30) * FX[0];
                double CB1 = Math.Cos(AL1) / (Math.Cos(ALF0) * Math.Cos(BC + ALFI) * AH3) * Math.Cos(ALFI) * Math.Cos(ALFI) * FX[i];
                double fcb = ((CB * AZ + CB1) / (1 + AZ));
                CB = CB1;

                SAS += (fcb * US2);

                double US41 = UST1 * V;
                double US61 = UST1 * (CA1R * V - ZS);

                TB += BA;
                YU += AU;
                BA = 0;
                AU = 0;

                //SET RESULTS IN DERIVATIVES
                FCB = SA - TB;
                H4 = SAN + SAS - YU;
                double UST2 = UST1 * FCB;
                double DE = UST1 * H4;
                DM += US41;
                SQ += US61;
                SR += UST2;
                ST += DE;

                //INCLUDE DERIVATIVES FOR CONSTRAINT IF NECESSARY
                if (DAF - 0.005 > 0)
                {
                    double AL2C = ALF01 - ALF0;
                    if (AL2C + ALFI > 1.5) return;
                    double DAF1 = 1.0d / (Math.Cos(AL2C + ALFI) * Math.Cos(AL2C + ALFI));
                    M3Y = DAF1 * Math.Cos(ALFI) * Math.Cos(ALFI) * FX[i];
                    BA = -Math.Tan(ALF01 + C[i + 1] - ALF0) * Math.Cos(C[i + 1]) * Math.Cos(C[i + 1]) * FX[i + 1] +
                         Math.Tan(BC + ALFI) * Math.Cos(ALFI) * Math.Cos(ALFI) * FX[i];
                    AU = BA * V;
                }
            }
        }

        double DE1 = S1 + FCB;
        double H41 = H4 - V * Math.Tan(BC + ALFI) * PF1;
        if (Math.Abs(DM) > 1e+20 || Math.Abs(SQ) > 1e+20) return;
        DM -= P3;
        // FF1 is the determinant of the 2×2 system. DF and DB are Cramer's-rule corrections to F
        // and λ. A determinant of 0.01 or less ends the step without writing them.
        double FF1 = SR * SQ - SU1 * ST;
        if (KXYX == 1)
        {
            // With λ fixed, only a one-equation Newton step on the force residual is returned.
            DF = -DQ / SU1;
        }
        else
        {
            if (Math.Abs(FF1) <= 0.01) return;
            DF = ((DQ * ST) - (DM * SR)) / FF1;
            DB = ((-DQ * SQ) + (DM * SU1)) / FF1;
        }
    }

    /// <summary>
    /// Calls SAFE2 for OPTION 1, 2 or 4. Any other option leaves all three outputs at 0.
    /// </summary>
    public void S(int OPTION, int ID_C, int N, double[] X, double[] Y, double[] ALF, double[] W, double[] RU, double[] C, double[] F, double[] BDA, double[] WL, double[] FQUH, double[] FDIS, double[] YSF, out double AB1, out double AB2, out double AB4)
    {
        AB1 = 0;
        AB2 = 0;
        AB4 = 0;
        switch (OPTION)
        {
            case 1:
            case 2:
            case 4:
                SAFE2(N, X, ALF, W, RU, C, F, FQUH, FDIS, out AB1, out AB2, out AB4);
                break;
        }
    }

    /// <summary>
    /// Array form of StabCal's first safety-factor calculation for N entries, with interior indices
    /// 1 to N-2. F is multiplied in directly as a friction coefficient. Every slice gets the same
    /// width X[2] − X[1]. AX uses the CY and DS properties, not arguments.
    /// </summary>
    public void SAFE2(int N, double[] X, double[] ALF, double[] W, double[] RU, double[] C, double[] F, double[] FQUH, double[] FDIS, out double AB1, out double AB2, out double AB4)
    {
        double[] AV = new double[80];
        int NS = N - 1;
        double AX = 1;
        double B1 = 0;
        double D1 = 0;
        double F1 = 0;
        double IDET = 0;
        AV[1] = 0;
        double AA2 = 0;
        double DX2 = X[2] - X[1];
        for (int i = 1; i < NS; i++)
        {
            AV[i + 1] = AV[i] + (F[i] - F[i + 1]) * ALF[i];
            AA2 += (F[i] * ALF[i] + AV[i]) * DX2;
        }
        AA2 /= X[N - 1] - X[0];

        for (int i = 1; i < NS; i++)
        {
            if (ID_C == 0) AX = 1;
            else AX = (FDIS[i] - CY) / (DS - CY);
            double ALFI = ALF[i];
            double AA11 = ALFI * F[i] - AA2 + AV[i];
            double QUHS = FQUH[i] * Math.Sin(ALFI);
            double P1 = W[i] * (Math.Cos(ALFI) - RU[i] / Math.Cos(ALFI));
            double DFQU = (P1 - QUHS) * F[i];
            double D31 = C[i] / Math.Cos(ALFI);
            double D32 = D31 + DFQU;
            D32 *= DX2;
            double B21 = W[i] * Math.Sin(ALFI);
            double CD = FQUH[i] * AX;
            double B31 = (B21 + CD) * DX2;
            B1 += B31;
            D1 += D32;
            double D21 = -D32 - Math.Sin(ALFI) * AA11 * W[i] * DX2;
            F1 += D21;
            double E1 = D32 * AA11;
            IDET += E1;
        }

        // Same closed-form start as in StabCal: AB2 is resisting over driving, and AB4 seeds AB1.
        AB4 = -F1 / B1 + IDET / F1;
        AB2 = D1 / B1;
        AB1 = AB4;

        // Up to 9 Newton passes. The method returns as soon as the new ratio is within 1e-4 of
        // AB1, so AB1 keeps the last guess rather than that ratio.
        for (int k = 1; k < 10; k++)
        {
            double aq = 0;
            B1 = 0;
            D1 = 0;
            for (int i = 1; i < NS; i++)
            {
                double ALFI = ALF[i];
                double UU1 = W[i] * (1 - RU[i]) * F[i];
                double UUL = UU1 + C[i];
                double UT = Math.Cos(ALFI) * (1 + F[i] * Math.Tan(ALFI) / AB1);
                double UTL = DX2 * UUL / UT;
                D1 += UTL;
                double UV1 = W[i] * Math.Sin(ALFI);
                double CD = FQUH[i] * AX;
                double UV = (UV1 + CD) * DX2;
                B1 += UV;
                aq += UTL * Math.Tan(ALFI) * F[i] / (AB1 * AB1 + AB1 * F[i] * Math.Tan(ALFI));
            }

            double ABZ = D1 / B1;
            // A ratio outside 0 to 15 is replaced by 9999.9, as in StabCal.
            if (ABZ < 0 || ABZ >= 15) ABZ = 9999.9;
            if (Math.Abs(ABZ - AB1) < 0.0001) return;
            if (k < 10)
            {
                double AQZ = 1 - aq / B1;
                AB1 = AB1 - (AB1 - ABZ) / AQZ;
            }
        }
    }

    /// <summary>
    /// The outer loop of StabCal's general method in standalone form. It seeds λ from the chord
    /// slope when OPTION is not 3, or from ASP when OPTION is 3. It then calls DETE1 up to 20
    /// times, adding its corrections to AB1 and λ.
    /// </summary>
    private void MP1(List<Slice> slcList, List<Point> pt2List, int OPTION, ref double AB1, double ASP = 0, double RW = 9.8)
    {
        double[] V = new double[80];
        double[] FX = new double[80];
        for (int i = 0; i < 80; i++)
        {
            V[i] = 0;
            FX[i] = 1;
        }

        int KXYX = 0; if (OPTION == 0) KXYX = 0; if (OPTION == 3) KXYX = 1;

        int NN = slcList.Count;

        double A = 0, B = 0, AALF1 = 0, AALF2, C1R;
        if (KXYX == 0)
        {
            AALF2 = (slcList[NN - 1].Y - slcList[0].Y) / (slcList[NN - 1].X - slcList[0].X);
            for (int i = 1; i < NN; i++)
            {
                AALF1 += ((slcList[i].X - slcList[i - 1].X) * (FX[i] + FX[i - 1]) / 2);
            }
            A = (A + B) * (slcList[NN - 1].X - slcList[0].X) / 2;
            C1R = (AALF2 * (slcList[NN - 1].X - slcList[0].X) - A) / AALF1;
        }
        else C1R = ASP;

        //主循环
        int ITER = 1;
        double DB0 = 0, DR = 0;
        int H = 0;
        do
        {
            double DQ = 0;
            double DM = 0;
            // DQ and DM are reset to 0 before every call. The safety-factor correction comes back
            // in DR and the λ correction in DB0.
            DETE1(slcList, pt2List, RW, C1R, H, FX, V, KXYX, ref AB1, ref DQ, ref DM, ref DB0, ref DR);
            AB1 += DR;
            if (KXYX == 0) C1R += DB0;
            ITER++;
        }
        while ((Math.Abs(DR) > 0.00001 || Math.Abs(DB0) > 0.0001) && ITER <= 20);
    }

    /// <summary>
    /// The same calculation as DETE, with RW taken as the third argument and the safety factor
    /// named AB1. Each guard, sum and the final 2×2 solve match DETE step for step.
    /// </summary>
    private void DETE1(List<Slice> slcList, List<Point> pt2List, double RW, double ALAM, double KS, double[] FX, double[] FXO, int KXYX, ref double AB1, ref double DQ, ref double DM, ref double DB, ref double DF)
    {
        double[] A = new double[80];
        double[] B = new double[80];
        double[] C = new double[80];
        double[] D = new double[80];
        double[] XR = new double[80];
        double[] P2 = new double[80];
        double[] Z = new double[80];
        double[] Q = new double[80];

        double F2 = 0;   //外加荷载
        double FALF = 0; //外加荷载作用高度
        double SN0 = 0, CB = 0, H4 = 0, FCB = 0, CA1 = 0, M3Y = 0, S1 = 0, AH3 = 0, BC = 0, ALFI = 0, PF1 = 0;

        KS = 1;
        DM = 0;
        double SU1 = 0;
        double SFQ = F2;
        double SW = 0;
        double SUS5 = 0;
        double SUS6 = 0;
        double MW = -F2 * FALF / 3;
        double MR = 0;
        double P3 = 0;
        DQ = 0;
        double SQ = 0, SR = 0, ST = 0;
        double aa = 0;
        double VB = 0;
        double V = 0;
        double YU = 0;
        double TB = 0;
        double ZS = 0;
        double SA = 0, SAN = 0, SAS = 0;
        double AU = 0, BA = 0;
        double DDA = 0;
        double F3 = FALF / 3;
        P2[0] = slcList[0].Y - F3;
        DQ -= F2;
        Z[0] = -DQ;
        DM -= F2 * F3;

        Slice pt1 = slcList[0];
        int count = slcList.Count;
        int N2 = count - 1;

        //计算圆心角
        for (int i = 0; i < count - 1; i++)
        {
            pt1 = slcList[i];
            C[i] = Math.Atan(FXO[i] + ALAM * FX[i]);
            if (pt1.C < 0.001 && pt1.TanF < 0.001) C[i] = 0;
        }

        //取最底部的圆心角
        double M2 = C[N2];
        A[0] = Z[0] * Math.Cos(C[0]);
        B[0] = Z[0] * Math.Sin(C[0]);

        for (int i = 1; i < N2; i++)
        {
            pt1 = slcList[i];
            double US2 = slcList[i].X - slcList[i - 1].X;
            double DX = pt2List[i].X - pt2List[i - 1].X;
            double ALF0 = pt1.ALF;
            double B4 = slcList[0].ALF;
            ALFI = C[i];
            double C30 = C[0];
            double B30 = ALF0 - ALFI;
            // Mobilised friction and cohesion for the trial factor AB1, as in DETE.
            double AL1 = Math.Atan(pt1.TanF / AB1);//增加圆弧形状计算
            double AL2 = Math.Atan(slcList[0].TanF / AB1);//增加圆弧形状计算
            double D21 = pt1.C / AB1;
            BC = AL1 - ALF0;
            double BKY = AL2 - B4;
            double C3 = Math.Sin(ALFI) * pt1.X - Math.Cos(ALFI) * pt1.Y - (Math.Sin(ALFI) * slcList[0].X - Math.Cos(ALFI) * slcList[0].Y);
            double AZ = 1;
            if (i > 1) AZ = (pt2List[i - 1].X - pt2List[i - 2].X) / (pt2List[i].X - pt2List[i - 1].X);
            // Same near-vertical guards as in DETE. They return without writing DF or DB.
            if (Math.Min(BC + ALFI, BKY + C30) > 1.5 || Math.Min(ALFI, C30) > 1.5) return;
            double H2 = 1.0d / Math.Cos(BC + ALFI) * (1.0d / Math.Cos(BC + ALFI));
            double HABQ = 1.0 / Math.Cos(BKY + C30) * (1.0 / Math.Cos(BKY + C30));
            P3 += pt1.FQUH * (pt1.Y - pt1.FDIS) * DX;
            double ALF01 = Math.Atan(slcList[i + 1].TanF / AB1);//增加圆弧形状计算
            double DAF = Math.Abs(AL1 - ALF01);//增加圆弧形状计算
            double DAFC = Math.Abs(BC + ALFI) * 180 / Math.PI;
            if (DAFC < 95 && DAFC > 85) return;
            double AAF1 = (pt1.W * Math.Sin(BC) + D21 * Math.Cos(AL1) / Math.Cos(ALF0) - pt1.RU * pt1.W * Math.Sin(AL1) / Math.Cos(ALF0) - pt1.FQUH * Math.Cos(BC)) / Math.Cos(BC + ALFI);
            double CA2 = 0;
            if (i <= 1)
            {
                TB = -Math.Tan(BKY + C30) * Math.Cos(C30) * Math.Cos(C30) * FX[0];
                CA2 = Math.Tan(BKY + C30);
            }
            double CA3 = Math.Tan(BC + ALFI);
            S1 = -CA3 * Math.Cos(ALFI) * Math.Cos(ALFI) * FX[i];
            double C1R1 = (CA2 * AZ + CA3) / (1 + AZ);
            CA2 = CA3;
            aa += C1R1 * (C[i] - C[i - 1]);
            DDA = aa + C1R1 * (C[i] - C[i - 1]) * (0.5 * DX) / US2;
            if (-aa > 30 || DDA > 30) return;
            AH3 = Math.Pow(2.71828, -aa);
            double AH4 = Math.Pow(2.71828, DDA);
            if (i <= 1) SN0 = Math.Sin(C30) - Math.Tan(B4) * Math.Cos(C30);
            double SN1 = (Math.Sin(ALFI) - Math.Tan(ALF0) * Math.Cos(ALFI)) / AH3;
            double C1R2 = (SN0 * AZ + SN1) / (1 + AZ);
            SN0 = SN1;
            double Y2 = V + C1R2 * US2 * 0.5;
            V += C1R2 * (slcList[i].X - slcList[i - 1].X);
            double US4 = (-pt1.FQUH * Math.Sin(ALFI) * Math.Sin(AL1) + D21 * Math.Cos(B30) * Math.Cos(AL1) / Math.Cos(ALF0) + pt1.W * Math.Sin(AL1) * Math.Cos(ALFI) - pt1.RU * pt1.W * Math.Sin(AL1) * Math.Cos(B30)
                / Math.Cos(ALF0)) * Math.Cos(AL1) / (-AB1 * Math.Cos(BC + ALFI) * Math.Cos(BC + ALFI));
            double CA1R = US4 / AAF1;
            if (i <= 1) CA1 = -Math.Sin(AL2) * Math.Cos(AL2) * HABQ / AB1;
            double CA0 = -Math.Sin(AL1) * Math.Cos(AL1) * H2 / AB1;
            double B1R1 = (CA1 * AZ + CA0) / (1 + AZ);
            CA1 = CA0;
            double F31 = B1R1 * Y2;
            ZS += F31 * (C[i] - C[i - 1]);
            VB += B1R1 * (C[i] - C[i - 1]);
            double UST1 = AAF1 * AH3 * DX;
            DQ += UST1;
            double U1 = UST1 * (CA1R - VB);
            SU1 += U1;
            Z[i] = -DQ * AH4;
            A[i] = Z[i] * Math.Cos(C[i]);
            B[i] = Z[i] * Math.Sin(C[i]);
            double BZ = (B[i] + B[i - 1]) / 2;
            double QDZ = (C[i] + C[i - 1]) / 2;
            double QHZ = A[i] - A[i - 1];
            double QZ = (A[i - 1] + A[i]) / 2;//中心点的X坐标
            double QZ1 = (B[i - 1] + B[i]) / 2;
            double YS1;//孔隙水压
            // Extra water term, applied only when the slice's WL lies below its base point, as in
            // DETE.
            if (pt1.WL >= pt1.Y) YS1 = 0; else YS1 = 0.5 * (pt1.RU * pt1.W) * (pt1.RU * pt1.W) / RW;
            double QT = QZ - YS1;
            D[i] = QT;
            double HE = 0;
            if (QT > 0) HE = pt1.Y - pt1.YSF;
            PF1 = Math.Cos(ALFI) * Math.Cos(ALFI) * FX[i];
            double QZ2 = (C[i + 1] + C[i]) / 2;
            double QZ3 = (C[i - 1] + C[i]) / 2;
            double QT2 = Z[i] * Math.Sin(ALF0 - QZ2) - Z[i - 1] * Math.Sin(ALF0 - QZ3);
            Q[i] = pt1.W * DX * Math.Cos(ALF0) + QT2 - pt1.FQUH * DX * Math.Sin(ALF0);
            XR[i] = (Q[i] - pt1.RU * pt1.W * DX / Math.Cos(ALF0)) * Math.Tan(AL1) + D21 * DX / Math.Cos(ALF0);

            double US5 = Q[i] * Math.Sin(ALF0) - XR[i] * Math.Cos(ALF0);
            SUS5 += US5;
            double UST3 = pt1.FQUH * DX;
            SFQ += UST3;
            double US6 = -Q[i] * Math.Cos(ALF0) - XR[i] * Math.Sin(ALF0);
            SUS6 += US6;
            double B10 = pt1.W * DX;
            SW = (int)(SW + B10);
            double XX = slcList[0].X;
            double YY = slcList[0].Y;
            double XX2 = pt1.X - XX;
            double YY2 = pt1.Y - YY;
            MW = MW + UST3 * (pt1.FDIS - YY) - B10 * XX2;
            MR = MR + US5 * YY2 - US6 * XX2;
            if (Math.Abs(DX) < 0.001) return;
            Q[i] = Q[i] * Math.Cos(ALF0) / DX;
            XR[i] = XR[i] * Math.Cos(ALF0) / DX;

            //SEPARATE OUT PASSIVE PART
            if (KXYX == 0)
            {
                if (i <= 2) M3Y = HABQ * Math.Cos(C30) * Math.Cos(C30) * FX[0];
                double C1R3 = H2 * Math.Cos(ALFI) * Math.Cos(ALFI) * FX[i];
                double FC = (M3Y * AZ + C1R3) / (1 + AZ);
                M3Y = C1R3;
                double ALF1 = slcList[i - 1].ALF;
                SA -= FC * (pt1.ALF - ALF1);
                SAN -= FC * (pt1.ALF - ALF1) * Y2;
                //SEPARATE OUT DRIVING PART
                if (i <= 2) CB = Math.Cos(AL2) / (Math.Cos(B4) * Math.Cos(BKY + C30)) * Math.Cos(C30) * Math.Cos(C30) * FX[0];
                double CB1 = Math.Cos(AL1) / (Math.Cos(ALF0) * Math.Cos(BC + ALFI) * AH3) * Math.Cos(ALFI) * Math.Cos(ALFI) * FX[i];
                double fcb = ((CB * AZ + CB1) / (1 + AZ));
                CB = CB1;

                SAS += (fcb * US2);

                double US41 = UST1 * V;
                double US61 = UST1 * (CA1R * V - ZS);

                TB += BA;
                YU += AU;
                BA = 0;
                AU = 0;

                //SET RESULTS IN DERIVATIVES
                FCB = SA - TB;
                H4 = SAN + SAS - YU;
                double UST2 = UST1 * FCB;
                double DE = UST1 * H4;
                DM += US41;
                SQ += US61;
                SR += UST2;
                ST += DE;

                //INCLUDE DERIVATIVES FOR CONSTRAINT IF NECESSARY
                if (DAF - 0.005 > 0)
                {
                    double AL2C = ALF01 - ALF0;
                    if (AL2C + ALFI > 1.5) return;
                    double DAF1 = 1.0d / (Math.Cos(AL2C + ALFI) * Math.Cos(AL2C + ALFI));
                    M3Y = DAF1 * Math.Cos(ALFI) * Math.Cos(ALFI) * FX[i];
                    BA = -Math.Tan(ALF01 + C[i + 1] - ALF0) * Math.Cos(C[i + 1]) * Math.Cos(C[i + 1]) * FX[i + 1] +
                         Math.Tan(BC + ALFI) * Math.Cos(ALFI) * Math.Cos(ALFI) * FX[i];
                    AU = BA * V;
                }
            }
        }

        double DE1 = S1 + FCB;
        double H41 = H4 - V * Math.Tan(BC + ALFI) * PF1;
        if (Math.Abs(DM) > 1e+20 || Math.Abs(SQ) > 1e+20) return;
        DM -= P3;
        // Cramer's-rule solve for the factor and λ corrections, skipped when the determinant is
        // 0.01 or less.
        double FF1 = SR * SQ - SU1 * ST;
        if (KXYX == 1)
        {
            DF = -DQ / SU1;
        }
        else
        {
            if (Math.Abs(FF1) <= 0.01) return;
            DF = ((DQ * ST) - (DM * SR)) / FF1;
            DB = ((-DQ * SQ) + (DM * SU1)) / FF1;
        }
    }

    /// <summary>
    /// Works on 1-based point numbers in XN and YN. It finds the weak-layer segment the circle
    /// exits through (I2) and the one it enters through (I3), and the X where the circle meets
    /// each. It then places N-1 equally spaced points on the branch CY + √ between them. Slice
    /// midpoints, chord angles and the end points are written into X, Y and ALF, which must hold at
    /// least N entries. Several geometric checks return early and leave those arrays untouched.
    /// </summary>
    public void Circle(int IWR5, double YTENSION, double DS, double CX, double CY, int N, int IN1, int[,] IC, int LSL, int[] LNUM, int NN,
           int L, double[] XN, double[] YN, ref double[] X, ref double[] Y, ref double[] ALF)
    {
        int I2 = 0;
        int I3 = 0;
        int k = 1;
        int IN = 0;
        double C1;

        // For each weak layer, C1 is compared with A2 and C2, the distances from the centre to the
        // segment's two end points. This decides whether the circle passes inside or outside each
        // end.
        while (k <= LSL) //CALCULATES END POINTS OF THE CIRCLE
        {
            int J1 = LNUM[k - 1];//软弱层数组
            int L1 = IC[J1 - 1, 0];
            int L2 = IC[J1 - 1, 1];
            C1 = DS - CY;
            double C2 = Math.Sqrt((CX - XN[L2 - 1]) * (CX - XN[L2 - 1]) + (CY - YN[L2 - 1]) * (CY - YN[L2 - 1]));
            double A2 = Math.Sqrt((CX - XN[L1 - 1]) * (CX - XN[L1 - 1]) + (CY - YN[L1 - 1]) * (CY - YN[L1 - 1]));
            if (C1 != C2 || IN == 0) // GO TO 20
            {
                if (C1 <= A2 || C1 <= C2)
                {
                    // Both ends lie outside the circle. DD gives the perpendicular distance to the
                    // segment. If the foot of the perpendicular falls within the segment, the
                    // slope is positive and the circle reaches past it, then the circle cuts this
                    // one segment twice and it serves as both exit and entry.
                    if (C1 < A2 && C1 < C2)
                    {
                        DD(XN[L1 - 1], YN[L1 - 1], XN[L2 - 1], YN[L2 - 1], CX, CY, out double C0, out int N0);
                        double CH = XN[L2 - 1] - XN[L1 - 1];
                        double DRILL;
                        if (Math.Abs(CH) < 0.0001) DRILL = 0.000001; else DRILL = (YN[L2 - 1] - YN[L1 - 1]) / CH;
                        if (N0 != 1 && DRILL > 0 && C1 > C0)
                        {
                            I2 = LNUM[k - 1];
                            I3 = I2;
                        }
                    }
                    else
                    {
                        // One end is inside or on the circle. The first such segment becomes the
                        // exit segment I2. The next one becomes the entry segment I3 and ends the
                        // search.
                        if (IN != 0)
                        {
                            I3 = LNUM[k - 1];
                            break;
                        }
                        I2 = LNUM[k - 1];
                        IN++;
                    }
                }
            }
            // A first segment running from outside to inside the circle ends the search at once,
            // leaving I3 at 0.
            if (k == 1 && C1 < A2 && C1 > C2)
            {
                break;
            }

            k++;
            // With no entry segment found, the last weak layer is used for I3.
            if (k > LSL)
            {
                I3 = LNUM[LSL - 1];
                break;
            }
        }

        // 计算TRANSITION POINTS
        double C11, C22, CP, CU, U1, ALF1;
        int LP;
        double[] PXT = new double[80];
        double[] PYT = new double[80];
        C11 = 0; C22 = 0;
        int H = N - 1;
        C1 = DS - CY;
        // 俩边顺序排序  X座标大的放到前面
        int i1 = IC[I2 - 1, 0];
        int i2 = IC[I2 - 1, 1];
        if (XN[i1 - 1] <= XN[i2 - 1])
        {
            int i3 = i1;
            i1 = i2;
            i2 = i3;
        }

        if (Math.Abs(XN[i1 - 1] - XN[i2 - 1]) < 0.00005) CU = XN[i1 - 1];
        else
        {
            CP = (YN[i2 - 1] - YN[i1 - 1]) / (XN[i2 - 1] - XN[i1 - 1]);
            U1 = CP * XN[i1 - 1] - YN[i1 - 1] + CY;
            // Substituting the segment's line y − CY = CP·x − U1 into the circle gives a
            // quadratic. CU takes its larger-X root, and a near-vertical segment uses its X
            // directly.
            CU = (CX + CP * U1 + Math.Sqrt((1 + CP * CP) * C1 * C1 - (CP * CX - U1) * (CP * CX - U1))) / (1 + CP * CP);
        }//EOF一般定点

        if (IWR5 != 0)
        {
            // C11 is the left X where the circle reaches the crack height YTENSION, and C22 the
            // height on the branch CY + √ at that X.
            C11 = CX - Math.Sqrt(C1 * C1 - (YTENSION - CY) * (YTENSION - CY));
            C22 = CY + Math.Sqrt(C1 * C1 - (C11 - CX) * (C11 - CX));
        }//EOF是否为拉裂体

        LP = IC[I3 - 1, 0];
        i2 = IC[I3 - 1, 1];
        if (XN[LP - 1] <= XN[i2 - 1])
        {
            int j = LP;
            LP = i2;
            i2 = j;
        }

        // 俩断点需要组成直线
        if (Math.Abs(XN[LP - 1] - XN[i2 - 1]) >= 0.00005)
        {

            ALF1 = (YN[i2 - 1] - YN[LP - 1]) / (XN[i2 - 1] - XN[LP - 1]);
            U1 = ALF1 * XN[LP - 1] - YN[LP - 1] + CY;
            // The smaller-X root on the entry segment, found the same way as CU. A negative U2
            // means the circle does not reach that point and ends the method.
            CP = (CX + ALF1 * U1 - Math.Sqrt((1 + ALF1 * ALF1) * (C1 * C1) - (ALF1 * CX - U1) * (ALF1 * CX - U1))) / (1 + ALF1 * ALF1);
            double U2 = C1 * C1 - (CP - CX) * (CP - CX);
            if (U2 < 0) return;
            U1 = CY + Math.Sqrt(C1 * C1 - (CP - CX) * (CP - CX));
            if (CY > YN[LP - 1] && CY > YN[i2 - 1]) return;
            // With a tension crack, an entry point lower than C22 is replaced by the crack's X,
            // C11.
            if (IWR5 != 0 && U1 < C22) CP = C11;
        }
        else CP = XN[LP - 1];

        PXT[0] = CP;
        for (int i = 1; i <= H; i++)
        {
            // Spreads H points evenly from CP to CU. For example, CP = 2, CU = 32 and H = 11 give
            // X = 2, 5, 8 and so on up to 32.
            PXT[i - 1] = (i - 1) * (CU - CP) / (H - 1) + CP;
            PYT[i - 1] = CY + Math.Sqrt(C1 * C1 - (PXT[i - 1] - CX) * (PXT[i - 1] - CX));
        }//EOFH数组

        // If the arc's two ends are within 0.01 in height, the method returns with X, Y and ALF
        // unchanged.
        if (Math.Abs(PYT[H - 1] - PYT[0]) < 0.01) //THIS IS A PROBLEM-INSTANT CLOSURE OF CIRCLE
        {
            return;
        }

        // Since H is N-1, N keeps its value. The extra last point repeats the final arc point so
        // index N-1 exists.
        N = H + 1;
        PXT[N - 1] = PXT[H - 1];
        PYT[N - 1] = PYT[H - 1];

        for (int i = 2; i <= H; i++)
        {
            // Entries 1 to H-1 become chord midpoints and chord angles. Entries 0 and N-1 are then
            // overwritten with the end points, and their angles are copied from the neighbours.
            X[i - 1] = (PXT[i - 1] + PXT[i - 1 - 1]) / 2;
            Y[i - 1] = (PYT[i - 1] + PYT[i - 1 - 1]) / 2;
            ALF[i - 1] = Math.Atan((PYT[i - 1] - PYT[i - 1 - 1]) / (PXT[i - 1] - PXT[i - 1 - 1]));
        }
        ALF[0] = ALF[1];
        ALF[N - 1] = ALF[H - 1];
        X[N - 1] = PXT[N - 1];
        Y[N - 1] = PYT[N - 1];
        X[0] = PXT[0];
        Y[0] = PYT[0];

        //CAL_CIRCLE 调试信息
        if (FlagDebug)
        {
            StreamWriter fp = new StreamWriter("Circle.out", false);
            string outText = "\tX\tY\tALF";
            fp.WriteLine(outText);
            string outString;
            for (int i = 0; i < N; i++)
            {
                outString = i + "\t" + X[i].ToString("F3") + "\t" + Y[i].ToString("F3") + "\t" + ALF[i].ToString("F3");
                fp.WriteLine(outString);
            }
            outText = "\tX\tY\t";
            fp.WriteLine(outText);
            for (int i = 0; i < N; i++)
            {
                outString = i + "\t" + PXT[i].ToString("F3") + "\t" + PYT[i].ToString("F3");
                fp.WriteLine(outString);
            }
            fp.Close(); fp.Dispose();
        }
    }

    /// <summary>
    /// Distance from (XC, YC) to segment (X1, Y1)–(X2, Y2), measured to the foot of the
    /// perpendicular. A segment with slope magnitude 0.001 or less is skipped, leaving D at 9999
    /// and IN at 0.
    /// </summary>
    private void DD(double X1, double Y1, double X2, double Y2, double XC, double YC, out double D, out int IN)
    {
        D = 9999;
        IN = 0;
        double AF = X2 - X1;
        // A vertical segment gets a tiny run of 1e-6, so its slope becomes very large instead of
        // dividing by zero.
        if (Math.Abs(AF) < 0.001) AF = 0.000001;
        if (Math.Abs((Y2 - Y1) / AF) > 0.001)
        {
            double ALF = (Y2 - Y1) / AF;
            double ALF2 = 1.0d / ALF;
            // AW and AZ are where the segment's line meets the perpendicular through the centre,
            // whose slope is −1/ALF.
            double AW = (ALF * X1 - Y1 + ALF2 * XC + YC) / (ALF + ALF2);
            double AZ = ALF * AW - ALF * X1 + Y1;
            double AC = (AW - X1) * (AW - X2);
            double AJ = (AZ - Y1) * (AZ - Y2);
            // A negative product means the foot lies strictly between the end points in X or in Y,
            // and the distance is kept. Otherwise IN is set to 1 to mark the foot as outside the
            // segment.
            if (AC < 0 || AJ < 0) D = Math.Sqrt((AW - XC) * (AW - XC) + (AZ - YC) * (AZ - YC));
            else IN = 1;
        }
    }

    /// <summary>
    /// 计算圆弧基准圆心
    /// </summary>
    public void CircleCal()
    {
        // Repeats StabCal's end-point search and arc division, but uses (CX, CY) exactly as stored
        // and writes the spacing into property B. End slices keep ALF 0 and slices get no numbers
        // here.
        CircleCenter = new Point(CX, CY);
        Pline plineHalfRadiusH = new Pline(CircleCenter.X - Radius, CircleCenter.Y, CircleCenter.X + Radius, CircleCenter.Y);
        plineHalfRadiusH.BulgeCal(CircleCenter);
        Point plJlt = null;
        Point plJrt = null;
        Point crossing;
        Point crossingOther = null;
        foreach (Pline pl in spWpList)
        {
            crossing = Pline.IntersectOfPLine(plineHalfRadiusH, pl, ref crossingOther, true);
            if (crossing != null)
            {
                if (plJrt == null) plJrt = new Point(crossing.X, crossing.Y); else if (crossing.X >= plJrt.X) plJrt = crossing;
                if (plJlt == null) plJlt = new Point(crossing.X, crossing.Y); else if (crossing.X <= plJlt.X) plJlt = crossing;
                if (crossingOther != null)
                {
                    if (crossingOther.X >= plJrt.X) plJrt = crossingOther;
                    if (crossingOther.X <= plJlt.X) plJlt = crossingOther;
                }
            }
        }

        int nn = N - 2;
        double X1 = plJlt.X;
        double X = plJrt.X;

        if (IWR5 != 0)
        {
            double xt = CX + Math.Sqrt(Radius * Radius - (YTENSION - CY) * (YTENSION - CY));
            double yt = CY - Math.Sqrt(Radius * Radius - (xt - CX) * (xt - CX));
            // The tension-crack test here shortens the span when the right end lies below yt, the
            // reverse of the comparison in StabCal.
            if (plJrt.Y < yt) X = xt;
        }

        B = (X - X1) / nn;

        // 计算圆弧形状
        p2ArcList.Clear();//把点重新存在数组中
        p2ArcList.Add(plJlt);
        for (int i = 1; i < nn; i++)
        {
            double XI = X1 + i * B;
            double YI = CircleCenter.Y - Math.Sqrt(Radius * Radius - (CircleCenter.X - XI) * (CircleCenter.X - XI));
            Point ptj = new Point(XI, YI);
            p2ArcList.Add(ptj);
        }
        p2ArcList.Add(plJrt);

        slcList.Clear();
        Slice slc = new Slice();
        slc.X = plJlt.X;
        slc.Y = plJlt.Y;
        slcList.Add(slc);

        for (int i = 1; i <= nn; i++)
        {
            double XII = (p2ArcList[i].X + p2ArcList[i - 1].X) / 2;
            double YI = (p2ArcList[i].Y + p2ArcList[i - 1].Y) / 2;
            double ALFSF = Math.Atan((p2ArcList[i].Y - p2ArcList[i - 1].Y) / (p2ArcList[i].X - p2ArcList[i - 1].X));
            slc = new Slice();
            slc.X = XII;
            slc.Y = YI;
            slc.ALF = ALFSF;
            slcList.Add(slc);
        }

        slc = new Slice();
        slc.X = plJrt.X;
        slc.Y = plJrt.Y;
        slcList.Add(slc);

        //CAL_CIRCLE 调试信息
        if (FlagDebug)
        {
            StreamWriter fp = new StreamWriter("CircleCal.out", false);
            string outText = "\tX\tY\tALF";
            fp.WriteLine(outText);
            string outString;
            int c = 0;
            // Dumps pArcCenterList and then the arc division points to CircleCal.out. X2 and Y2
            // are the division points.
            foreach (var item in (pArcCenterList))
            {
                c++;
                outString = c.ToString() + "\t" + item.X.ToString("F3") + "\t" + item.Y.ToString("F3") + "\t" + item.Z.ToString("F3");
                fp.WriteLine(outString);
            }
            outText = "\tX2\tY2\t";
            fp.WriteLine(outText);
            c = 0;
            foreach (var item in (p2ArcList))
            {
                c++;
                outString = c.ToString() + "\t" + item.X.ToString("F3") + "\t" + item.Y.ToString("F3");
                fp.WriteLine(outString);
            }
            fp.Close(); fp.Dispose();
        }
    }

    /// <summary>
    /// Array form of the slice loading for slices 1 to N-1. IC and ICPH use columns 1 and 2 for
    /// 0-based endpoint indices into XN and YN and column 3 for the material. For each slice it
    /// builds the layer list under the base, then computes weight, pore ratio, thickness-weighted
    /// strength and unit weight. IC and ICPH are reordered in place.
    /// </summary>
    public void PROFILE(int N, double RW, double UWL, int IN1, double[,]? IC, int NN, double[]? XN, double[]? YN, int IPH, double[,]? ICPH,
                         double[] PF, double[] PC, double[] PDW, double[] PDS, double[] LRU, double[] X, double[] Y, ref double[] W, ref double[] RU,
                         ref double[] C, ref double[] F, ref double[] BDA, ref double[] WL)
    {
        //pt.x的排列【forward from left to right】,未减去imin值
        double[] ITL = new double[20];
        int[] ITL1 = new int[20];
        double[] PTZ = new double[20];
        double[] PZ = new double[20];
        double[] ZB = new double[80];
        double[] ZT = new double[80];
        double[] G = new double[80];
        double[] Z2 = new double[80];
        double[] H = new double[80];
        double[] Z1 = new double[80];
        double[] CAV = new double[80];
        double[] FAV = new double[80];
        double[] RUC = new double[80];
        double[] F4 = new double[80];

        // Swaps endpoints so column 1 always has the smaller X. The range tests below assume that
        // order.
        for (int k0 = 1; k0 < IN1; k0++)
        {
            int k1 = (int)IC[k0, 1];
            int k2 = (int)IC[k0, 2];
            if (XN[k1] >= XN[k2])
            {
                IC[k0, 1] = IC[k0, 2];
                IC[k0, 2] = k1;
            }
        }
        if (IPH != 0)
        {
            for (int k0 = 1; k0 < IPH; k0++)
            {
                int k1 = (int)ICPH[k0, 1];
                int k2 = (int)ICPH[k0, 2];
                if (XN[k1] >= XN[k2])
                {
                    ICPH[k0, 1] = ICPH[k0, 2];
                    ICPH[k0, 2] = k1;
                }
            }
        }
        int K0 = (int)IC[1, 1];
        double Y2 = YN[K0];
        for (int I = 1; I < IN1; I++)
        {
            for (int J = 0; J < 2; J++)
            {
                int K1 = (int)IC[I, J];
                if (YN[K1] > Y2) Y2 = YN[K1];
            }
        }
        // One more than 100 past the largest boundary Y. This is the default WL when no phreatic
        // segment covers a slice.
        Y2 += 100;//增加一个点

        H[1] = G[1];//水平增加边界点
        Z1[1] = Z2[1];
        for (int I = 1; I < N; I++)
        {
            W[I] = 0;
            double U6 = 0;
            WL[I] = Y2;
            int k4 = (int)IC[IN1, 3];

            if (IPH != 0) //UWL KCK=2
            {
                for (int k0 = 1; k0 < IPH; k0++)
                {
                    int k1 = (int)ICPH[k0, 1];
                    int k2 = (int)ICPH[k0, 2];
                    // The water level is interpolated on the phreatic segment whose X range
                    // contains the slice X. If more than one matches, the last one wins, and its
                    // material goes into k4.
                    if (X[I] >= XN[k1] && X[I] < XN[k2] && Math.Abs(XN[k2] - XN[k1]) >= 0.001)
                    {
                        WL[I] = YN[k1] + (X[I] - XN[k1]) * (YN[k2] - YN[k1]) / (XN[k2] - XN[k1]);
                        k4 = (int)ICPH[k0, 3];
                    }
                }
            }

            double AA1 = 0, AA2 = 0; //内聚力与内摩擦角的厚度加权和
            int m = 0;

            for (int k0 = 1; k0 < IN1; k0++)
            {
                int k1 = (int)IC[k0, 1];
                int k2 = (int)IC[k0, 2];
                int k3 = k0;
                if (X[I] >= XN[k1] && X[I] < XN[k2])
                {
                    double ANT = YN[k1] + (X[I] - XN[k1]) * (YN[k2] - YN[k1]) / (XN[k2] - XN[k1]);
                    double YUC = Math.Abs(Y[I] - ANT);      //土壤的厚度
                    double FUST = ANT - Y[I];               //土壤高度差值
                    // Keeps boundaries whose interpolated Y equals the base, or lies at least
                    // 0.001 below it in Y. These are the interfaces in the column.
                    if ((YUC < 0.00005) || (FUST < 0.001))
                    {
                        m++;
                        PTZ[m] = ANT;//*Y_SAT计算伊始高度
                        ITL1[m] = k3;
                    }
                }
            }

            int NNT = ITL1[1];
            if (m != 1)
            {
                double ZT_MIN_SAT = PTZ[1];
                for (int K = 2; K <= m; K++)
                {
                    // NNT ends up as the boundary with the smallest Y, with ties going to the
                    // later one.
                    if (PTZ[K] <= ZT_MIN_SAT)
                    {
                        NNT = ITL1[K];
                        ZT_MIN_SAT = PTZ[K];
                    }
                }
            }

            int j1 = (int)IC[NNT, 1];
            int j2 = (int)IC[NNT, 2];
            double CH = XN[j2] - XN[j1];
            double cw = 0;
            if (Math.Abs(CH) > 0.001) cw = (YN[j2] - YN[j1]) / (XN[j2] - XN[j1]);
            H[I] = G[I];
            Z1[I] = YN[j1] + (H[I] - XN[j1]) * cw;

            // Turns boundary indices into material numbers for every entry except the last
            // collected.
            for (int K = 1; K < m; K++)
            {
                int j3 = ITL1[K];
                ITL1[K] = (int)IC[j3, 3];
            }

            // A water level not beyond the base is added as an extra interface unless it matches
            // an existing one within 1e-5.
            if (WL[I] <= Y[I])
            {
                bool ccc = true;
                for (int KVB = 1; KVB < m & ccc; KVB++)
                {
                    if (Math.Abs(WL[I] - PTZ[KVB]) < 0.00001) ccc = false;
                }

                if (ccc)
                {
                    m++;
                    PTZ[m] = WL[I];
                    ITL1[m] = k4;
                }
            }

            //按高度排序
            for (int KV = 1; KV < m; KV++)
            {
                int IIN = 1;
                for (int KL = 1; KL < m; KL++)
                {
                    // Rank sort: each entry's position is 1 plus the number of other entries with
                    // equal or smaller Y. This orders PZ by increasing Y.
                    if (KV != KL && PTZ[KV] >= PTZ[KL]) IIN++;
                }

                PZ[IIN] = PTZ[KV];
                ITL[IIN] = ITL1[KV];
            }

            m++;
            PZ[m] = Y[I];
            F4[I] = PZ[1];
            ITL[m] = ITL[m - 1];
            // UST is the column height from the first interface to the base Y, which is added as
            // the last entry.
            double UST = PZ[m] - PZ[1];
            int IT = 0;
            if (m - 1 > 0)
            {
                double HS = 0; //无强度土层的厚度
                if (PZ[1] > UWL) W[I] = RW * (PZ[1] - UWL);

                for (int J = 2; J < m; J++)
                {
                    int JS = (int)ITL[J - 1];
                    var hz = WL[I] - 0.0001;
                    double WP = 0;
                    // Layers starting before WL − 1e-4 use PDW, and the rest use PDS. The layer's
                    // material is the one on its starting interface.
                    if (PZ[J - 1] < hz) WP = PDW[JS]; //full-saturate
                    if (PZ[J - 1] >= hz) WP = PDS[JS];//none-saturate

                    double DST1 = PZ[J] - PZ[J - 1];
                    double DW = DST1 * WP;
                    W[I] = W[I] + DW;
                    AA1 += DST1 * PC[JS];
                    // Layers with neither cohesion nor friction count toward HS, and are left out
                    // of the friction average's thickness.
                    if (PC[JS] < 0.00001 && PF[JS] < 0.00001)
                    {
                        HS += DST1;
                        U6 += DST1;
                    }
                    else AA2 += DST1 * PF[JS];
                }

                IT = (int)ITL[m];
                double SSS = 0;
                ZB[I] = PZ[1];
                ZT[I] = UST;
                if (IPH != 0)
                {
                    if (Y[I] >= WL[I])
                    {
                        double WLI = WL[I];
                        // Pore pressure is only set for interior slices of materials with LRU 0.
                        // It is measured to WL or to UWL depending on where the first interface
                        // lies.
                        if (I != 1 && I != N)
                        {
                            if (LRU[IT] == 0 && PZ[1] <= UWL) SSS = (Y[I] - WLI) * RW;
                            if (LRU[IT] == 0 && PZ[1] > UWL) SSS = (Y[I] - UWL) * RW;
                        }
                    }

                    //主堤涵高度-水柱高
                    double H4 = Y[I] - UWL;
                    if (H4 < 0) H4 = 0;
                    W[I] = W[I] - H4 * RW;
                    SSS -= H4 * RW;
                }

                // RU is only assigned when both column height and weight exceed 0.001 in size.
                // Otherwise the entry keeps whatever the caller passed in.
                if (!(Math.Abs(UST) < 0.001 || Math.Abs(W[I]) < 0.001))
                {
                    if (LRU[IT] > 0) RU[I] = SSS / W[I];
                    else if (Y[I] > WL[I] || IPH == 0) RU[I] = RUC[IT];
                    else RU[I] = 0;
                }

                //土条高度计算
                BDA[I] = W[I] / UST;
                CAV[I] = AA1 / UST;
                // Friction is averaged over the thickness that has strength. When every layer has
                // none, FAV is 0 instead of dividing by zero.
                if (Math.Abs(UST - HS) < 0.0001) FAV[I] = 0; else FAV[I] = AA2 / (UST - HS);
            }
            else
            {
                RU[I] = 0;
                W[I] = 0;
                BDA[I] = 0;
                CAV[I] = 0;
                FAV[I] = 0;
            }

            // F and C come from the material of the last interface, not from the averages CAV and
            // FAV.
            F[I] = PF[IT];
            C[I] = PC[IT];
        }

        // Raises a near-zero weight at index N to 0.001. Slice 1 takes slice 2's strength.
        if (Math.Abs(W[N]) <= 0.001) W[N] = 0.001;
        C[1] = C[2];
        F[1] = F[2];
    }

    /// <summary>
    /// A shorter form of PROFILE that computes weight, RU, BDA and WL without strength averaging,
    /// LRU checks or end-slice adjustments. The layer list is built, sorted and weighted in the
    /// same way.
    /// </summary>
    public void PROFILE1(int N, double RW, double UWL, int IN1, double[,]? IC, int NN, double[]? XN, double[]? YN, int IPH, double[,]? ICPH,
                         double[] PF, double[] PC, double[] PDW, double[] PDS, double[] LRU, double[] X, double[] Y, ref double[] W, ref double[] RU,
                         ref double[] C, ref double[] F, ref double[] BDA, ref double[] WL)
    {
        //pt.x的排列【forward from left to right】,未减去imin值
        double[] ITL = new double[20];
        int[] ITL1 = new int[20];
        double[] PTZ = new double[20];
        double[] PZ = new double[20];

        for (int k0 = 1; k0 < IN1; k0++)
        {
            int k1 = (int)IC[k0, 1];
            int k2 = (int)IC[k0, 2];
            if (XN[k1] >= XN[k2])
            {
                IC[k0, 1] = IC[k0, 2];
                IC[k0, 2] = k1;
            }
        }
        if (IPH != 0)
        {
            for (int k0 = 1; k0 < IPH; k0++)
            {
                int k1 = (int)ICPH[k0, 1];
                int k2 = (int)ICPH[k0, 2];
                if (XN[k1] >= XN[k2])
                {
                    ICPH[k0, 1] = ICPH[k0, 2];
                    ICPH[k0, 2] = k1;
                }
            }
        }
        int K0 = (int)IC[1, 1];
        double Y2 = YN[K0];
        for (int I = 1; I < IN1; I++)
        {
            for (int J = 0; J < 2; J++)
            {
                int K1 = (int)IC[I, J];
                if (YN[K1] > Y2) Y2 = YN[K1];
            }
        }
        Y2 += 100;//增加一个点

        for (int I = 1; I < N; I++)
        {
            W[I] = 0;
            WL[I] = Y2;
            int k4 = (int)IC[IN1, 3];

            if (IPH != 0) //UWL KCK=2
            {
                for (int k0 = 1; k0 < IPH; k0++)
                {
                    int k1 = (int)ICPH[k0, 1];
                    int k2 = (int)ICPH[k0, 2];
                    if (X[I] >= XN[k1] && X[I] < XN[k2] && Math.Abs(XN[k2] - XN[k1]) >= 0.001)
                    {
                        WL[I] = YN[k1] + (X[I] - XN[k1]) * (YN[k2] - YN[k1]) / (XN[k2] - XN[k1]);
                        k4 = (int)ICPH[k0, 3];
                    }
                }
            }

            int m = 0;

            for (int k0 = 1; k0 < IN1; k0++)
            {
                int k1 = (int)IC[k0, 1];
                int k2 = (int)IC[k0, 2];
                int k3 = k0;
                if (X[I] >= XN[k1] && X[I] < XN[k2])
                {
                    double ANT = YN[k1] + (X[I] - XN[k1]) * (YN[k2] - YN[k1]) / (XN[k2] - XN[k1]);
                    double YUC = Math.Abs(Y[I] - ANT);      //土壤的厚度
                    double FUST = ANT - Y[I];               //土壤高度差值
                    if ((YUC < 0.00005) || (FUST < 0.001))
                    {
                        m++;
                        PTZ[m] = ANT;//*Y_SAT计算伊始高度
                        ITL1[m] = k3;
                    }
                }
            }

            int NNT = ITL1[1];

            if (m != 1)
            {
                double ZT_MIN_SAT = PTZ[1];
                for (int K = 2; K <= m; K++)
                {
                    if (PTZ[K] <= ZT_MIN_SAT)
                    {
                        NNT = ITL1[K];
                        ZT_MIN_SAT = PTZ[K];
                    }
                }
            }

            for (int K = 1; K < m; K++)
            {
                int j3 = ITL1[K];
                ITL1[K] = (int)IC[j3, 3];
            }

            if (WL[I] <= Y[I])
            {
                bool ccc = true;
                for (int KVB = 1; KVB < m & ccc; KVB++)
                {
                    if (Math.Abs(WL[I] - PTZ[KVB]) < 0.00001) ccc = false;
                }

                if (ccc)
                {
                    m++;
                    PTZ[m] = WL[I];
                    ITL1[m] = k4;
                }
            }

            //按高度排序
            for (int KV = 1; KV < m; KV++)
            {
                int IIN = 1;
                for (int KL = 1; KL < m; KL++)
                {
                    if (KV != KL && PTZ[KV] >= PTZ[KL]) IIN++;
                }

                PZ[IIN] = PTZ[KV];
                ITL[IIN] = ITL1[KV];
            }

            //土
            m++;
            PZ[m] = Y[I];
            ITL[m] = ITL[m - 1];

            double UST = PZ[m] - PZ[1];
            int IT = 0;

            if (m - 1 > 0)
            {

                if (PZ[1] > UWL) W[I] = RW * (PZ[1] - UWL);

                for (int J = 2; J < m; J++)
                {
                    int JS = (int)ITL[J - 1];
                    var hz = WL[I] - 0.0001;
                    var pzj1 = PZ[J - 1];

                    double WP = 0;
                    if (pzj1 < hz) WP = PDW[JS];
                    else WP = PDS[JS];

                    double deltaH = PZ[J] - PZ[J - 1];
                    double deltaW = deltaH * WP;
                    W[I] = W[I] + (deltaW);
                }

                IT = (int)ITL[m];

                //浸润线下孔隙水压
                double SSS = 0;
                if (IPH != 0)
                {
                    // Pore pressure applies whenever the base Y is at or beyond WL. It is measured
                    // to WL if the first interface is at or before UWL, and to UWL otherwise.
                    if (Y[I] >= WL[I]) SSS = PZ[1] <= UWL ? (Y[I] - WL[I]) * RW : (Y[I] - UWL) * RW;

                    //主堤涵高度-水柱高
                    double H = Y[I] - UWL;
                    if (H < 0) H = 0;
                    W[I] = W[I] - H * RW;
                    SSS -= H * RW;
                }

                // Always divides by the weight, so a slice with zero weight gets Infinity or NaN
                // rather than an exception.
                RU[I] = SSS / W[I];
                BDA[I] = W[I] / UST;
            }
            else
            {
                RU[I] = 0;
                W[I] = 0;
                BDA[I] = 0;
            }

            // Strength again comes from the material of the last interface.
            F[I] = PF[IT];
            C[I] = PC[IT];
        }
    }
}
