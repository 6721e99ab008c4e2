/*
 * Models a beam of up to four width segments on an elastic foundation and solves for node
 * reactions, shears and moments. Inputs are stored on the entity, with loads kept as a JSON
 * string. EfbSub first calls ConvertMD, which splits the beam into Msum segments of length C,
 * counts the nodes in each beam slot and lumps point and distributed loads onto nodes (P) and onto
 * extra nodes past each end (LI, LY). EfbSub then builds foundation flexibility F and beam
 * flexibility W, adds two equilibrium rows and solves by Gauss-Jordan elimination. It derives
 * reactions, shears and moments from the solution and stores them in EfbResultList. The private
 * arrays and counters are written by ConvertMD and read by EfbSub, so ConvertMD has to run first;
 * EfbInit only fills sample inputs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text.Json;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;
using Sylavex.EngineeringService.commons;
using Sylavex.EngineeringService.Calculations;
using Sylavex.EngineeringService.LoadDesignSLs;

namespace Sylavex.EngineeringService.ElasticFoundationBeams;

/// <summary>
/// Aggregate holding both the stored inputs and the working arrays of one solve; the non-property
/// fields are not persisted state but scratch shared between ConvertMD and EfbSub.
/// </summary>
public class ElasticFoundationBeam : FullAuditedAggregateRoot<Guid>, IMultiTenant, ICascadedId
{
    /// <summary>
    /// Node counts for beam slots 0 to 3, set by ConvertMD; M4 takes whatever is left so that
    /// M1+M2+M3+M4 reaches Msum when the first three fall short.
    /// </summary>
    public int M1,M2,M3,M4;
    /// <summary>
    /// D1 and D2 are the offsets of the first node on each side of the slot 0/slot 1 junction and
    /// D3 the offset of the first node inside slot 2; L1 and L2 are the lengths of slots 1 and 2,
    /// read by the W terms for later slots.
    /// </summary>
    public double D1,D2,D3,L1,L2;
    /// <summary>
    /// Node loads from ConvertMD: LI holds N1 loads beyond the left end, P the Msum loads on beam
    /// nodes, LY the N2 loads beyond the right end.
    /// </summary>
    double[] LI,LY,P;
    /// <summary>
    /// Set by ConvertMD when any load reaches past either edge; EfbSub adds the LI and LY terms
    /// only while it is true.
    /// </summary>
    public bool FlagSideLoad;                                                   //板件是否受侧位水平荷载(0:无 1:有)
    /// <summary>
    /// Outputs of EfbSub: X is the solution vector (Msum node values plus two equilibrium
    /// unknowns), PP reaction per unit length, QZ and QY shears on the two sides of a node, M node
    /// moments.
    /// </summary>
    double[] X,PP,QZ,QY,M;
    public Guid? TenantId { get; set; } 
    public string CascadeId { get; set; }
    public Guid? CalculationID { get; set; }                                //对应计算书ID
    [NotMapped]
    public Calculation Calculation { get; set; } = null!;                       //计算书
    public Guid? CalculationLoadID { get; set; }                            //对应计算书的荷载ID
    [NotMapped]
    public List<Load> LoadList {
        get{
            if (LoadListStr=="" || LoadListStr == null)
                return new List<Load>();
            else {
                return JsonSerializer.Deserialize<List<Load>>(LoadListStr)!;
            }
        }
    }
    /// <summary>
    /// JSON form of the loads; EfbInit fills it by serializing a list, and LoadList is its reader.
    /// </summary>
    public string LoadListStr { get; set; } = null!;
    public Guid? CalculationElasticFoundationBeamResultID { get; set; }     //对应计算的结果数据
    [NotMapped]
    public List<ElasticFoundationBeamResult> EfbResultList { get; set; } = null!;  //计算结果数组
    public int CalMethod { get; set; }                                          //计算方法( 1:常规算法 )
    public int BeamSum { get; set; }                                            //梁的数量 
    public int RigidBarDivisionSum { get; set; }                                //刚性梁的分段数
    public bool   FlagLeftMargin { get; set; }                                  //边端处理（0:半跨 ; 1:整跨）
    public double BL0 { get; set; }                                             //梁BH0对应的长度
    public double BL1 { get; set; }                                             //梁BH1对应的长度
    public double BL2 { get; set; }                                             //梁BH2对应的长度
    public double BL3 { get; set; }                                             //梁BH3对应的长度
    public double BH0 { get; set; }                                             //梁宽0
    public double BH1 { get; set; }                                             //梁宽1	
    public double BH2 { get; set; }                                             //梁宽2
    public double BH3 { get; set; }                                             //梁宽3
    public double E0 { get; set; }                                              //地基刚度系数	
    public double U0 { get; set; }	                                            //地基泊松比
    public double E { get; set; }	                                            //梁刚度系数
    public double U { get; set; }	                                            //梁泊松比
    public bool   FlagPlaneStress { get; set; }	                                //平面应力问题则 True;平面应变则 False 
    public double T {                                                           //梁换算厚度
        get {
            // a is the total length and b the length-weighted sum of widths, so c = a²/(2b); one
            // slot of length 4.5 and width 0.75 gives 20.25 / 2 / 3.375 = 3.
            var a = BL0 + BL1 + BL2 + BL3;
            var b = BH0 * BL0 + BH1 * BL1 + BH2 * BL2 + BH3 * BL3;
            var c = 0.0;
            // With no widths or lengths b is zero and c stays 0, so t becomes 0 instead of
            // dividing by zero.
            if (b != 0)
                c = a * a / 2 / b;
            var t = 3 * Math.PI * E0 / E * Math.Pow(c, 3);   //梁换算厚度 
            var t2 = (1 - U * U) / (1 - U0 * U0);
            // Adding 0.005 before rounding to two decimals shifts the result up by half a
            // hundredth; plane strain also multiplies by (1-U²)/(1-U0²).
            if (FlagPlaneStress)
                return Math.Round(t + 0.005, 2);
            else
                return Math.Round(t * t2 + 0.005, 2);
        }
    }
    public double BeamLengthSum { get; set; }                                   //梁的总长
    public double C { 
        get {
            // Segment length shared by every node interval, 0 when no divisions are set;
            // BeamLengthSum 4.5 over 9 divisions gives C = 0.5.
            if (RigidBarDivisionSum == 0)
                return 0.0;
            else
                return BeamLengthSum / RigidBarDivisionSum; 
        }
    }
    public int Msum { 
        get {
            // With FlagLeftMargin the edge offset and D2 are zero, so nodes sit on the ends and
            // one more unknown is needed than the number of divisions.
            if (FlagLeftMargin)
                return RigidBarDivisionSum + 1;
            else
                return RigidBarDivisionSum;
        }
    }

    /// <summary>
    /// Parameterless constructor for materialization; all inputs keep their default values.
    /// </summary>
    protected ElasticFoundationBeam()
    {
    }

    /// <summary>
    /// Copies the stored inputs only; C, Msum, T, Mmax and Mmin are computed from them, and
    /// LoadList is read back from loadListStr.
    /// </summary>
    public ElasticFoundationBeam(Guid id, Guid? tenantId, string cascadeId, Guid? calculationID, Calculation calculation, Guid? calculationLoadID, List<Load> loadList, string loadListStr, Guid? calculationElasticFoundationBeamResultID, List<ElasticFoundationBeamResult> efbResultList, int beamSum, int rigidBarDivisionSum, bool flagLeftMargin, double bL0, double bL1, double bL2, double bL3, double bH0, double bH1, double bH2, double bH3, double e0, double u0, double e, double u, bool flagPlaneStress, double beamLengthSum, int calMethod, double c, int msum, double mmax, double mmin) : base(id)
    {
        TenantId = tenantId;
        CascadeId = cascadeId;
        CalculationID = calculationID;
        Calculation = calculation;
        CalculationLoadID = calculationLoadID;
        LoadListStr = loadListStr;
        CalculationElasticFoundationBeamResultID = calculationElasticFoundationBeamResultID;
        EfbResultList = efbResultList;
        BeamSum = beamSum;
        RigidBarDivisionSum = rigidBarDivisionSum;
        FlagLeftMargin = flagLeftMargin;
        BL0 = bL0;
        BL1 = bL1;
        BL2 = bL2;
        BL3 = bL3;
        BH0 = bH0;
        BH1 = bH1;
        BH2 = bH2;
        BH3 = bH3;
        E0 = e0;
        U0 = u0;
        E = e;
        U = u;
        FlagPlaneStress = flagPlaneStress;
        BeamLengthSum = beamLengthSum;
        CalMethod = calMethod;
    }

    /// <summary>
    /// Lays out beam slots, node counts and offsets, then lumps every load onto nodes by the lever
    /// rule; BeamLengthSum is reset here, while N1 and N2 are only assigned when a load lies past
    /// an edge.
    /// </summary>
    public void ConvertMD(List<Load> LoadList)                                 //直线多项荷载经转化后向刚性支座集中的结果
    {
        BeamLengthSum = 0;                                                     ////梁总长
        int beam1sum;                                                          //梁的起算段号
        // With four beams the inputs map to slots 0 to 3; otherwise they shift one slot right, so
        // slot 0 stays empty and BL0/BH0 land in slot 1.
        if (BeamSum == 4)                                                      ////梁的段数等于4 
            beam1sum = 0;                                                      //0段起算
        else                                                                   //1段起算
            beam1sum = 1;
        double[] H = new double[] { BH0, BH1, BH2, BH3 };                       //梁宽
        double[] L = new double[] { BL0, BL1, BL2, BL3 };                       //梁长
        double[] LL = new double[4];
        //梁长
        for (int j = 0; j < 4; j++)                                             //计算出实际梁总长
        {
            // Slot j is filled for beam1sum <= j <= BeamSum; BeamSum 1 fills only slot 1 with BL0
            // and BH0, giving BeamLengthSum = BL0.
            if (j >= beam1sum && j <= BeamSum)                              //梁的数量决定梁长生成
            {
                // this.H is the field EfbSub reads for AA, distinct from the local array H of
                // input widths.
                this.H[j] = H[j - beam1sum];                                //梁宽
                LL[j] = L[j - beam1sum];                                    //梁长
            }
            else                                                            //梁的数量不对应梁长没有生成
            {
                this.H[j] = 0;                                              //梁宽赋为0
                LL[j] = 0;                                                  //梁长赋为0
            }

            BeamLengthSum = BeamLengthSum + LL[j];                          //累加
        }
        // L1 and L2 feed the W terms for nodes lying in slots 2 and 3.
        L1 = LL[1];                                                        //梁2长
        L2 = LL[2];                                                        //梁3长
        if (BeamSum == 4)                                                  //如果是4段梁
        {
            // Slot 0 nodes start C/2 inside it and are counted to the nearest whole number:
            // LL[0]=1.2, C=0.5 gives M1 = (int)(1.9+0.5) = 2, D1 = 1.2-0.25-0.5 = 0.45 and D2 =
            // 0.05, so the two nodes beside the junction stay C apart.
            M1 = (int)((LL[0] - C / 2) / C + 0.5);                              //梁1划分段数
            D1 = LL[0] - C / 2 - (M1 - 1) * C;                                //梁1划分距离
            D2 = C - D1;                                                    //梁2划分距离
        }
        else                                                            //不是4段梁
        {
            // Without a slot 0 the first node sits D2 into slot 1, at 0 with FlagLeftMargin and
            // otherwise at C/2; D1 = C - D2 keeps the same spacing rule.
            M1 = 0;                                                     //梁1划分段数
            if (FlagLeftMargin)                                     //暂时设计为边端均有支座设计
                D2 = 0;                                                 //梁2划分距离
            else
                D2 = C / 2;                                             //梁2划分距离 
            D1 = C - D2;                                                //梁1划分距离 
        }
        // With EfbInit's values, LL[1]=4.5, C=0.5 and D2=0.25 give M2 = (int)8.5 + 1 = 9 = Msum,
        // so M3 and M4 both end at 0.
        M2 = (int)((LL[1] - D2) / C) + 1;                                  //梁2划分段数
        if ((M1 + M2) < Msum)                                             //梁1和梁2的划分段数小于未知量数
        {
            // D3 is the distance from the start of slot 2 to its first node: C minus the overhang
            // of slot 1 beyond its last node.
            D3 = C - (LL[1] - D2 - (M2 - 1) * C);                      //梁3划分距离
            M3 = (int)((LL[2] - D3) / C + 1);                              //梁3划分段数
        }
        else                                                                       //否则    
        {
            M3 = 0;                                                            //梁3划分段数
            D3 = 0;                                                            //梁3划分距离
        }
        // Slot 3 takes the remaining nodes so the total matches Msum; if the earlier counts
        // already reach Msum it gets none.
        if ((M1 + M2 + M3) < Msum)                                        //梁1和梁2和梁3的划分段数小于未知量数
            M4 = Msum - M1 - M2 - M3;                                    //梁4划分段数
        else                                                                       //否则 
            M4 = 0;                                                            //梁4划分段数

        //------------荷载作用区间的划分-----------   
        double DistMin = 0;
        // The range starts as [0, BeamLengthSum], so the right-edge test below passes for any
        // input and N2 is at least 1; with EdgeDist above 0 the left test passes too.
        double DistMax = BeamLengthSum;
        int NforceSum = LoadList.Count;                                                                 //集中力荷载个数 
        for (int i = 0; i < NforceSum; i++)                                                             //查找荷载的最小和最大距离
        {
            if (LoadList[i].DistOA < DistMin)                                                            //检查A-SB-SM
                DistMin = LoadList[i].DistOA;
            if (LoadList[i].DistOA > DistMax)
                DistMax = LoadList[i].DistOA;
            // ForceType 2 and above are distributed loads with a second end at DistOB; types 0 and
            // 1 use DistOA only.
            if (LoadList[i].ForceType >= 2)                                                              //检查S-SA
            {
                if (LoadList[i].DistOB < DistMin)
                    DistMin = LoadList[i].DistOB;
                if (LoadList[i].DistOB > DistMax)
                    DistMax = LoadList[i].DistOB;
            }
        }
        double EdgeDist = C / 2;                                                                    //边端距离
        if (FlagLeftMargin)                                                                         //如果设定端部截问题
            EdgeDist = 0;                                                                           //边端距离是0
        FlagSideLoad = false;                                                                       //默认板件不受侧位水平荷载
        if (DistMin < EdgeDist)                                                                    //用于确定荷载起始段左边相邻支座左边是否有荷载
        {
            FlagSideLoad = true;                                                                    //设定板件受侧位水平荷载
            // Counts extra nodes past the left end; subtracting 0.00001 keeps a load exactly on a
            // segment boundary from adding another node. EfbInit's values give (0 + 0.25 -
            // 0.00001)/0.5, which truncates to 0, so N1 = 1.
            N1 = (int)((Math.Abs(DistMin) + EdgeDist - 0.00001) / C) + 1;                  //确定侧位水平荷载所在的段数
        }
        if (DistMax >= BeamLengthSum)                                                              //用于确定荷载起始段右边相邻支座右边是否有荷载
        {
            FlagSideLoad = true;                                                                    //设定板件受侧位水平荷载
            // Same count past the right end; EfbInit's values give (4.5 - 4.5 + 0.25 -
            // 0.00001)/0.5, which truncates to 0, so N2 = 1.
            N2 = (int)((DistMax - BeamLengthSum + EdgeDist - 0.00001) / C) + 1;            //确定侧位水平荷载所在的段数
        }
        LI = new double[N1];                                                                     //初始化左侧位水平荷载
        LY = new double[N2];                                                                     //初始化右侧位水平荷载
        P = new double[Msum];                                                                     //简支梁结点荷载
        // Lf covers all nodes in order: N1 left side nodes, Msum beam nodes, then N2 right side
        // nodes. Positions are shifted by N1*C - EdgeDist so that index 0 is the leftmost side
        // node.
        var Lf = new double[N1 + Msum + N2];                                                               //荷载数组

        if (NforceSum > 0)                                                                        //有集中荷载            
        {
            //自动将左右边部侧位水平荷载化为支座上的集中荷载                          
            int x;
            double Lc;
            for (int i = 0; i < NforceSum; i++)
            {
                if (LoadList[i].ForceType == 0)                                                  //集中力
                {
                    // EfbInit's load at 2.25 with N1=1, C=0.5 and EdgeDist=0.25 gives (2.25 + 0.5
                    // - 0.25)/0.5 = 5, so x = 6 and Lc = 0. All 1000 goes to Lf[5], which becomes
                    // P[4] at Dist 0.25 + 4*0.5 = 2.25.
                    x = (int)((LoadList[i].DistOA + N1 * C - EdgeDist) / C) + 1;                       //集中荷载所在区间：N1表示左则多出的区段数
                    Lc = LoadList[i].DistOA + N1 * C - EdgeDist - (x - 1) * C;                           //集中荷载在起始点到区段左端点的距离
                    // Lever rule: the load splits between the interval's left node x-1 and right
                    // node x in proportion to Lc/C. The right share is skipped when Lc is 0, so a
                    // load on the last node does not index beyond Lf.
                    Lf[x - 1] = Lf[x - 1] + LoadList[i].ForceSingleValue * (1 - Lc / C);               //左端点集中荷载
                    if (Lc != 0)
                        Lf[x] = Lf[x] + LoadList[i].ForceSingleValue * (Lc / C);                     //右端点集中荷载
                }
                else                                                                            //均布荷载到等分布的转换
                {
                    // Type 1 is skipped and adds nothing to the node loads; type 2 copies A into B
                    // so the trapezoid code below also handles a uniform load.
                    if (LoadList[i].ForceType == 1)    //集中力偶
                        continue;
                    else if (LoadList[i].ForceType == 2)       //均布
                            LoadList[i].ForceBValue = LoadList[i].ForceAValue;
                    int Lx;                                                                         //初始区间
                    int Ly;                                                                         //终止区间
                    double L0;                                                                      //每段分布荷载起始点，为转换成等效集中荷载做准备
                    double L1;                                                                      //每段分布荷载终止点，为转换成等效集中荷载做准备
                    double Pl;                                                                      //每段分布荷载起始点的荷载值，已暂时预留改数组
                    double Pr;                                                                      //每段分布荷载终止点的荷载值 
                    double Q;                                                                       //每段分布荷载的等效集中荷载
                    double S;                                                                       //分布荷载的形心位置
                    // Lx is the 1-based interval holding DistOA; Ly is one interval beyond the one
                    // holding DistOB, so the exclusive loop still reaches the end interval.
                    Lx = (int)((LoadList[i].DistOA + N1 * C - EdgeDist) / C) + 1;                       //分布荷载起始点所在的区间
                    Ly = (int)((LoadList[i].DistOB + N1 * C - EdgeDist + C) / C) + 1;               //分布荷载终止点所在的区间的下一区间
                    for (int j = Lx; j < Ly; j++)                                               //计算均布荷载转化成均布集中荷载的对区间连续段
                    {
                        // Each pass clips [DistOA, DistOB] to interval j, whose nodes lie at
                        // (j-N1-1)*C+EdgeDist and (j-N1)*C+EdgeDist.
                        if (LoadList[i].DistOA < (j - N1 - 1) * C + EdgeDist)                       //对终止段进行限制，不能大于后一个区段
                            L0 = (j - N1 - 1) * C + EdgeDist;             //起始点转换成前一个区间的端点
                        else
                            L0 = LoadList[i].DistOA;                                //保持起始点不变
                        if (LoadList[i].DistOB > (j - N1) * C + EdgeDist)                           //对终止段进行限制，不能大于当前区段
                            L1 = (j - N1) * C + EdgeDist;                     //终止点转换成当前一个段的右端点    
                        else
                            L1 = LoadList[i].DistOB;                                //保持终止点不变                        
                        // Pl and Pr are linear interpolations between ForceAValue and ForceBValue
                        // at the clipped ends.
                        Pl = LoadList[i].ForceAValue + (L0 - LoadList[i].DistOA) * (LoadList[i].ForceBValue - LoadList[i].ForceAValue) / (LoadList[i].DistOB - LoadList[i].DistOA);    //起始点荷载
                        Pr = LoadList[i].ForceAValue + (L1 - LoadList[i].DistOA) * (LoadList[i].ForceBValue - LoadList[i].ForceAValue) / (LoadList[i].DistOB - LoadList[i].DistOA);    //终止点荷载                                                                                                            
                        // Trapezoid centroid, measured back from L1, and its area. A uniform 10
                        // over [0.25, 0.75] gives Q = 5 and S = 0.75 - 0.5*30/20/3 = 0.5, the
                        // midpoint.
                        S = L1 - (L1 - L0) * (2 * Pl + Pr) / (Pl + Pr) / 3;           //分布荷载的形心位置
                        Q = (L1 - L0) * (Pl + Pr) / 2;                                //每段分布荷载的等效集中荷载
                        // Lc is the centroid's distance from the interval's left node; Q is then
                        // split by the same lever rule used for point loads.
                        Lc = S + (N1 - j + 1) * C - EdgeDist;                                        //分布荷载在起始段左端点的距离                    
                        Lf[j - 1] = Lf[j - 1] + Q * (1 - Lc / C);                                    //左端点集中荷载      
                        if (Lc != 0)                                                           //可能有做非零判断
                            Lf[j] = (Lf[j] + Q * (Lc / C));                                          //右端点集中荷载
                    }
                }
            }//for
        }//if
        // Slices Lf back into the left side loads, the beam node loads and the right side loads,
        // in that order.
        for (int i = 0; i < N1; i++)
            LI[i] = Lf[i];

        for (int i = 0; i < Msum; i++)
            P[i] = Lf[N1 + i];

        for (int i = 0; i < N2; i++)
            LY[i] = Lf[N1 + Msum + i];
    }
    /// <summary>
    /// Per-slot widths written by ConvertMD and read by EfbSub for the section inertia.
    /// </summary>
    private double[] H = new double[4];
    /// <summary>
    /// Counts of extra nodes beyond the left and right ends; they size LI, LY and Lf and set the
    /// side-load distances in EfbSub.
    /// </summary>
    public int N1 = 0,N2 = 0;
    /// <summary>
    /// Flexibility factor per beam slot, recomputed by EfbSub; slots with zero width stay 0.
    /// </summary>
    public double[] AA = new double[4];
    
    public double Mmax {
        get{
            // 0 until EfbSub has allocated M, then the largest node moment.
            if (M != null)
                return M.Max();
            else
                return 0;
        }
    }
    public double Mmin {
        get{
            // 0 until EfbSub has allocated M, then the smallest node moment.
            if (M != null)
                return M.Min();
            else
                return 0;
        }
    }
    /// <summary>
    /// Runs ConvertMD on a fresh LoadList, solves the system and fills EfbResultList. Returns false
    /// only when elimination finds a column with no nonzero pivot, leaving EfbResultList as it was.
    /// </summary>
    public bool EfbSub()
    {
        ConvertMD(LoadList);
        //正常空间刚度法时编译模式
        bool FlagDebug = false;
        using System.IO.StreamWriter sw = new System.IO.StreamWriter("WinklerBeamOut.txt", false);
        //
        String s1 = "";
        // The writer creates or overwrites WinklerBeamOut.txt in the working directory; with
        // FlagDebug false, only a blank line is written to it here.
        String s2 = "";
        //
        // 初始化参数
        sw.WriteLine();
        // A is the augmented system: Msum node unknowns plus two equilibrium unknowns and a
        // constants column, hence Msum+2 rows and Msum+3 columns.
        double[,] F = new double[Msum, Msum];
        double[,] A = new double[(Msum + 2), (Msum + 2 + 1)];
        double[,] W = new double[Msum, Msum];
        double[] Y = new double[Msum];
        AA = new double[4];
        X = new double[Msum + 2];
        PP = new double[Msum];
        QZ = new double[Msum];
        QY = new double[Msum];
        M = new double[Msum];

        double p1, p2, p3, SumR, SumP;
        //求解弹性地基微分方程
        //求AA(i)
        for (int i = 0; i < 4; i++)                                                                                                                         //梁
        {
            // Second moment of a unit-width section, h³/12; zero-width slots leave AA[i] at 0 and
            // add no beam flexibility.
            p3 = Math.Pow(H[i], 3) / 12;                                                                                                                   //梁的截面惯质矩                
            if (p3 != 0)
            {
                // AA[i] = πE0C³/(6EI) weighs the slot's bending flexibility against the
                // foundation; plane strain multiplies by (1-U²)/(1-U0²), the same factor T uses.
                if (FlagPlaneStress)                                                                                                                       //平面应力为TRUE 
                    AA[i] = Math.PI * E0 * Math.Pow(C, 3) / (6 * E * p3);                                                                   //AA(i)=pai*E0*a^3/(6EJ) 梁                            
                else                                                                                                                                       //平面应变为FALSE 
                    AA[i] = Math.PI * E0 * (1 - U * U) * Math.Pow(C, 3) / (6 * E * p3 * (1 - U0 * U0));                                         //AA(i)=pai*E0*(1-u*u)*a^3/6/EJ/(1-ud*ud )  
            }
        }
        // Dumps like this one run only when FlagDebug is set, and it is fixed to false in this
        // method.
        if (FlagDebug)
        {
            s2 = "";
            s1 = "";
            for (int i = 0; i < 4; i++)
            {
                s1 = s1 + "\tAA[" + i + "]";
                s2 = s2 + "\t" + (AA[i]).ToString("F4");
            }
            sw.WriteLine(s1);
            sw.WriteLine(s2);
            sw.WriteLine();
        }

        //初始化F(System,System)
        for (int j = 0; j < Msum; j++)
        {
            for (int m = 0; m < Msum; m++)
            {
                // F[j,m] depends only on k = |m-j| and is filled symmetrically with a zero
                // diagonal; k = 1 gives -2·ln3 - ln3 ≈ -3.296.
                if (j == m)
                {
                    F[j, m] = 0;
                }
                if (j < m)
                {
                    p1 = -2 * (m - j) * Math.Log((2.0 * (m - j) + 1) / (2.0 * (m - j) - 1));
                    p2 = Math.Log((2.0 * (m - j) + 1) * (2.0 * (m - j) - 1));
                    F[j, m] = p1 - p2;
                    F[m, j] = F[j, m];
                }
            }
        }//m 

        //弹性地基巩系数矩阵输出
        if (FlagDebug)
        {
            s2 = "";
            s1 = "";
            for (int j = 0; j < Msum; j++)
            {
                for (int m = 0; m < Msum; m++)
                {
                    if (j == 0)
                        s1 = s1 + "\tF[" + m + "]";
                    s2 = s2 + "\t" + (F[j, m]).ToString("F4");
                }
                s2 = s2 + "\n";
            }
            sw.WriteLine(s1);
            sw.WriteLine(s2);
            sw.WriteLine();
        }

        //-------------------形成各段对应的方程式(M01---M04)----------------------------------0处标号意义：左侧所在位置 
        //M01(System)段方程              
        //M1为左侧跨过的段数
        if (M1 > 0)                                                 //梁1划分段数大于0
        {
            // Rows for slot 0 nodes use their distances ((M1-k-1)C + D1)/C from the slot 0/1
            // junction in the form a²(3b-a), with a taken from the node nearer the junction. Y[i]
            // accumulates P times these entries as the load term.
            for (int i = 0; i < M1; i++)                                                //梁
            {
                Y[i] = 0;                                                               //刚度法的常数项
                for (int j = 0; j < M1; j++)                                            //生成柔度矩阵的下半三角部分 
                {
                    if (i <= j)
                    {
                        W[i, j] = (AA[0] * (Math.Pow((((M1 - j - 1) * C + D1) / C), 2) * (3 * ((M1 - i - 1) * C + D1) / C - ((M1 - j - 1) * C + D1) / C)));        //AA(1)*M03((I-1)*a+a,2)*(3*M01(j,n)*a/a-M01(I,n)*a/a)   
                        W[j, i] = W[i, j];                                                                            //生成柔度矩阵的上半三角部分（因为是对称阵） 
                    }
                    Y[i] = Y[i] + P[j] * W[i, j];                                     //M1方程左端常数项荷载项
                }//j
            }//i 
            if (FlagDebug)                                                                  //梁1的柔度矩阵输出
            {
                sw.WriteLine("M1---Y");
                s2 = "";
                s1 = "";
                for (int i = 0; i < Msum; i++)
                {
                    s1 = s1 + "\tY[" + i + "]";
                    s2 = s2 + "\t" + (Y[i]).ToString("F4");
                }
                sw.WriteLine(s1);
                sw.WriteLine(s2);
                sw.WriteLine();
            }
        }
        //M02(System)段方程
        for (int i = 0; i < M2; i++)                                                              //梁2
        {
            Y[M1 + i] = 0;                                                                        //刚度法的常数项
            for (int j = 0; j < M2 + M3 + M4; j++)
            {
                if (i <= j)
                {
                    W[j + M1, i + M1] = AA[1] * (Math.Pow((i * C + D2) / C, 2) * (3 * (j * C + D2) / C - (i * C + D2) / C));    //AA(1)*M03((I-1)*a+a,2)*(3*M02(j,n)*a/a-M02(I,n)*a/a) 
                    W[i + M1, j + M1] = W[j + M1, i + M1];
                }
                // Entries with j < i were set by the symmetric copy during an earlier row, so Y
                // can read them here.
                Y[M1 + i] = Y[M1 + i] + P[M1 + j] * W[j + M1, i + M1];
            }
        }
        if (FlagDebug)
        {
            s2 = "";
            s1 = "";
            for (int i = 0; i < Msum; i++)
            {
                for (int j = 0; j < Msum; j++)
                {
                    if (i == 0)
                        s1 = s1 + "\tW[" + j + "]";
                    s2 = s2 + "\t" + (W[i, j]).ToString("F4");
                }
                s2 = s2 + "\n";
            }
            sw.WriteLine(s1);
            sw.WriteLine(s2);
            sw.WriteLine();

            sw.WriteLine("M2---Y");
            s2 = "";
            s1 = "";
            for (int i = 0; i < Msum; i++)
            {
                s1 = s1 + "\tY[" + i + "]";
                s2 = s2 + "\t" + (Y[i]).ToString("F4");
            }
            sw.WriteLine(s1);
            sw.WriteLine(s2);
            sw.WriteLine();
        }
        //M03(System)段方程
        if (M3 > 0)                                                                    //梁3划分段数大于0
        {
            for (int i = 0; i < M3; i++)                                                       //梁
            {
                for (int j = 0; j < (M3 + M4); j++)
                {
                    if (i <= j)
                    {
                        // p31 and p41 are the distances of nodes i and j from the junction, and
                        // p32 and p42 the parts lying beyond L1. p6 brings in slot 1's bending
                        // over L1 through AA[1], and p5 is slot 2's own a²(3b-a) term with offset
                        // D3.
                        double p31 = (M2 - 1 + i + 1) * C + D2;
                        double p32 = p31 - L1;
                        double p41 = (M2 - 1 + j + 1) * C + D2;
                        double p42 = p41 - L1;
                        double p5 = (AA[2] * (Math.Pow((i * C + D3) / C, 2)) * (3 * (j * C + D3) / C - (i * C + D3) / C));
                        double p6 = AA[1] * 6 / (C * C * C) * (p32 * L1 * (p42 + (p41 - p42) / 2) + (p31 - p32) * 1.0 / 2 * L1 * (2.0 / 3 * L1 + p42));
                        W[j + (M1 + M2), i + (M1 + M2)] = p6 + p5;
                        W[i + (M1 + M2), j + (M1 + M2)] = W[j + (M1 + M2), i + (M1 + M2)];
                    }
                }
            }
            if (FlagDebug)
            {
                sw.WriteLine("\nM3>0\n");
                s2 = "";
                s1 = "";
                for (int i = 0; i < Msum; i++)
                {
                    for (int j = 0; j < Msum; j++)
                    {
                        if (i == 0)
                            s1 = s1 + "\tW[" + j + "]";
                        s2 = s2 + "\t" + (W[i, j]).ToString("F4");
                    }
                    s2 = s2 + "\n";
                }
                sw.WriteLine(s1);
                sw.WriteLine(s2);
                sw.WriteLine();
            }
        }
        //M04(System)段方程
        if (M4 > 0)                                                                   //梁4划分段数大于0
        {
            for (int i = 0; i < M4; i++)                                                     //梁
            {
                for (int j = 0; j < M4; j++)
                {
                    if (i <= j)
                    {
                        // Same scheme for slot 3 nodes: p5, p6 and p7 are the contributions of
                        // slots 1, 2 and 3 through AA[1], AA[2] and AA[3]. The p3x and p4x values
                        // are distances past the junction, past L1 and past L1 + L2.
                        double p31 = (M2 + M3 - 1 + i + 1) * C + D2;
                        double p32 = p31 - L1;
                        double p33 = p31 - L1 - L2;
                        double p41 = (M2 + M3 - 1 + j + 1) * C + D2;
                        double p42 = p41 - L1;
                        double p43 = p42 - L2;
                        double p5 = AA[1] * (p32 * L1 * (p42 + (p41 - p42) / 2) + (p31 - p32) * 1.0 / 2 * L1 * (2.0 / 3 * L1 + p42)) * 6 / Math.Pow(C, 3);  //AA(2)*M01(L1,2)*(M01(L1,2)/C+M01(L1,2)/C/2+M01(L2,2)/C)*A+
                        double p6 = AA[2] * (p33 * L2 * (p43 + (p42 - p43) / 2) + (p32 - p33) * 1.0 / 2 * L2 * (0 * L2 + p43)) * 6 / Math.Pow(C, 3);          //AA(3)*M01(L2,2)*(M01(L1,2)/C+M01(L2,2)/C+M01(L3,2)/C/2)*A+ 
                        double p7 = AA[3] * Math.Pow((p33 / C), 2) * (3 * p43 / C - p33 / C);                                        //AA(4)*M01(L3,2)*(3*M01(L2,2)/C-M01(L3,2)/C)
                        W[M1 + M2 + M3 + j, M1 + M2 + M3 + i] = p6 + p7 + p5;
                        W[M1 + M2 + M3 + i, M1 + M2 + M3 + j] = W[M1 + M2 + M3 + j, M1 + M2 + M3 + i];
                    }//if (i <= j) 
                }
            }
        }//if(M4 > 0 )
        // Load terms for slot 2 and 3 rows are computed only here, after their W blocks exist. M3
        // is 0 only when M1+M2 already reach Msum, so in that case no such rows exist.
        if (M3 != 0)
        {
            for (int i = 0; i < (M3 + M4); i++)
            {
                Y[M1 + M2 + i] = 0;
                for (int j = 0; j < (M2 + M3 + M4); j++)
                {
                    Y[M1 + M2 + i] = Y[M1 + M2 + i] + P[M1 + j] * W[M1 + M2 + i, j + M1];
                }
            }
            if (FlagDebug)
            {
                sw.WriteLine("M---Y");
                s2 = "";
                s1 = "";
                for (int i = 0; i < Msum; i++)
                {
                    s1 = s1 + "\tY[" + i + "]";
                    s2 = s2 + "\t" + (Y[i]).ToString("F4");
                }
                sw.WriteLine(s1);
                sw.WriteLine(s2);
                sw.WriteLine();
            }
        }
        //---------各段方程组合成规划方程组-------
        //规划矩阵A的填写
        for (int i = 0; i < Msum; i++)
        {
            for (int j = 0; j < Msum; j++)
            {
                // The top-left block is F + W, copied before the side-load loops below reuse F's
                // leading columns as scratch.
                A[i, j] = F[i, j] + W[i, j];                  //规划矩阵左上角方阵后面作为集中力的部分
            }
        }
        if (FlagDebug)
        {
            s2 = "";
            s1 = "";
            for (int i = 0; i < (Msum + 2); i++)
            {
                for (int j = 0; j < (Msum + 3); j++)
                {
                    if (i == 0)
                        s1 = s1 + "\tA[" + j + "]";
                    s2 = s2 + "\t" + (A[i, j]).ToString("F4");
                }
                s2 = s2 + "\n";
            }
            sw.WriteLine(s1);
            sw.WriteLine(s2);
            sw.WriteLine();
        }
        //侧位荷载对常数项的影响
        if (FlagSideLoad)
        {
            // Left side loads act through the foundation only: the entry for LI[j] uses a distance
            // of j+i+1 intervals from node i, and its product with LI[j] is moved to the constant
            // side.
            if (N1 > 0)
            {
                for (int i = 0; i < Msum; i++)
                {
                    for (int j = 0; j < N1; j++)
                    {
                        p1 = -2 * (j + i + 1) * Math.Log((2.0 * (j + i + 1) + 1) / (2.0 * (j + i + 1) - 1));
                        p2 = Math.Log((2.0 * (j + i + 1) + 1) * (2.0 * (j + i + 1) - 1));
                        F[i, j] = p1 - p2;
                        Y[i] = Y[i] - F[i, j] * LI[j];
                    }
                }
                if (FlagDebug)
                {
                    sw.WriteLine("M---Y---L---N1");
                    s2 = "";
                    s1 = "";
                    for (int i = 0; i < Msum; i++)
                    {
                        s1 = s1 + "\tY[" + i + "]";
                        s2 = s2 + "\t" + (Y[i]).ToString("F4");
                    }
                    sw.WriteLine(s1);
                    sw.WriteLine(s2);
                    sw.WriteLine();
                }
            }
            if (N2 > 0)
            {
                for (int i = 0; i < Msum; i++)
                {
                    for (int j = 0; j < N2; j++)
                    {
                        // Right side loads use a distance of Msum+j-i intervals from node i in the
                        // same way.
                        p1 = -2 * (Msum + j - i) * Math.Log((2.0 * (Msum + j - i) + 1) / (2.0 * (Msum + j - i) - 1));
                        p2 = Math.Log((2.0 * (Msum + j - i) + 1) * (2.0 * (Msum + j - i) - 1));
                        F[i, j] = p1 - p2;
                        Y[i] = Y[i] - F[i, j] * LY[j];
                    }
                }
                if (FlagDebug)
                {
                    sw.WriteLine("M---Y---L---N2");
                    s2 = "";
                    s1 = "";
                    for (int i = 0; i < Msum; i++)
                    {
                        s1 = s1 + "\tY[" + i + "]";
                        s2 = s2 + "\t" + (Y[i]).ToString("F4");
                    }
                    sw.WriteLine(s1);
                    sw.WriteLine(s2);
                    sw.WriteLine();
                }
            }
        }
        //荷载合力及合力矩
        double ML = 0, MR = 0, Q = 0, MK;
        // ML and MR are load moments about the slot 0/1 junction, using the same lever arms as the
        // W rows; Q totals the beam node loads only, excluding LI and LY.
        if (M1 > 0)
        {
            for (int i = 0; i < M1; i++)
                ML = ML + P[i] * ((M1 - i - 1) * C + D1);
        }
        for (int i = 0; i < (M2 + M3 + M4); i++)
            MR = MR + P[i + M1] * (i * C + D2);
        MK = MR - ML;
        for (int i = 0; i < Msum; i++)
            Q = Q + P[i];
        //规划矩阵的力平衡行列及常数项设置
        for (int j = Msum; j < (Msum + 1); j++)
        {
            for (int i = 0; i < Msum; i++)
            {
                A[i, j] = -1;
                A[j, i] = -1;
                A[i, j + 2] = Y[i];
                A[Msum, j + 2] = -Q;
                A[Msum + 1, j + 2] = -MK;
            }
        }
        if (FlagDebug)
        {
            s2 = "";
            s1 = "";
            for (int i = 0; i < (Msum + 2); i++)
            {
                for (int j = 0; j < (Msum + 3); j++)
                {
                    if (i == 0)
                        s1 = s1 + "\tA[" + j + "]";
                    s2 = s2 + "\t" + (A[i, j]).ToString("F4");
                }
                s2 = s2 + "\n";
            }
            sw.WriteLine(s1);
            sw.WriteLine(s2);
            sw.WriteLine();
        }

        //规划矩阵的力矩平衡行列设置
        for (int j = (Msum + 1); j < (Msum + 2); j++)
        {
            if (M1 != 0)
            {
                for (int i = 0; i < M1; i++)
                {
                    A[i, j] = (M1 - i - 1) * C + D1;
                    A[j, i] = A[i, j];
                }
            }

            for (int i = 0; i < (M2 + M3 + M4); i++)
            {
                A[M1 + i, j] = -(i * C + D2);
                A[j, M1 + i] = A[M1 + i, j];
            }
        }
        if (FlagDebug)
        {
            s2 = "";
            s1 = "";
            for (int i = 0; i < (Msum + 2); i++)
            {
                for (int j = 0; j < (Msum + 3); j++)
                {
                    if (i == 0)
                        s1 = s1 + "\tA[" + j + "]";
                    s2 = s2 + "\t" + (A[i, j]).ToString("F4");
                }
                s2 = s2 + "\n";
            }
            sw.WriteLine(s1);
            sw.WriteLine(s2);
            sw.WriteLine();
        }
        //解方程组
        for (int j = 0; j < (Msum + 2); j++)
        {
            double temp, ratio;
            if (A[j, j] == 0)
            {
                bool swapped = false;
                for (int i = j; i < (Msum + 2) && swapped == false; i++)
                {
                    if (A[i, j] != 0)
                    {
                        for (int k = 0; k < Msum + 3; k++)
                        {
                            temp = A[j, k];
                            A[j, k] = A[i, k];
                            A[i, k] = temp;
                            swapped = true;
                        }
                    }//if(A[i,j]!=0)
                }
                if (swapped == false)
                {
                    sw.Close();
                    return false;
                }
            }
            // Scaling from column j is enough because earlier columns of row j are already zero.
            // Every other row then loses column j, so A ends as the identity with the solution in
            // column Msum+2.
            ratio = 1 / A[j, j];                                                 //按列求组数   
            for (int k = j; k < Msum + 3; k++)
            {                                                               //按行处理
                A[j, k] = A[j, k] * ratio;
            }
            for (int i = 0; i < Msum + 2; i++)                                 //消元
            {
                if (i != j)
                {
                    ratio = -A[i, j];
                    for (int k = 0; k < Msum + 3; k++)
                    {
                        A[i, k] = A[i, k] + A[j, k] * ratio;
                    }
                }
            }
            if (FlagDebug)
            {
                sw.WriteLine("\nj=" + j + "\n");
                s2 = "";
                s1 = "";
                for (int i = 0; i < (Msum + 2); i++)
                {
                    for (int k = 0; k < (Msum + 3); k++)
                    {
                        if (i == 0)
                            s1 = s1 + "\tA[" + k + "]";
                        s2 = s2 + "\t" + (A[i, k]).ToString("F4");
                    }
                    s2 = s2 + "\n";
                }
                sw.WriteLine(s1);
                sw.WriteLine(s2);
                sw.WriteLine();
            }
        }
        //求位移
        for (int i = 0; i < (Msum + 2); i++)
        {           //位移值
            // X holds the Msum node values followed by the two equilibrium unknowns.
            X[i] = A[i, Msum + 2];
        }
        if (FlagDebug)
        {
            s2 = "";
            s1 = "";
            for (int i = 0; i < (Msum + 2); i++)
            {
                s1 = s1 + "\tX[" + i + "]";
                s2 = s2 + "\t" + (X[i]).ToString("F4");
            }
            sw.WriteLine(s1);
            sw.WriteLine(s2);
            sw.WriteLine();
        }

        //求结点反力
        for (int i = 0; i < Msum; i++)
        {
            // Dividing by C turns each node's solved value into a reaction per unit length.
            PP[i] = A[i, Msum + 2] / C;
        }
        if (FlagDebug)
        {
            s2 = "";
            s1 = "";
            for (int i = 0; i < Msum; i++)
            {
                s1 = s1 + "\tPP[" + i + "]";
                s2 = s2 + "\t" + (PP[i]).ToString("F4");
            }
            sw.WriteLine(s1);
            sw.WriteLine(s2);
            sw.WriteLine();
        }
        //求截面剪力
        SumR = 0;
        SumP = 0;
        // Shear from running sums: QY[i] is the reactions up to i, minus the loads up to i, minus
        // half of R_i, and QZ adds P_i back. One node with R=10 and P=10 gives QY = 10-10-5 = -5
        // and QZ = 5.
        for (int i = 0; i < Msum; i++)
        {
            SumR = SumR + A[i, Msum + 2];        //累加支座反力
            SumP = SumP + P[i];
            QY[i] = SumR - SumP - 0.5 * A[i, Msum + 2];
            QZ[i] = QY[i] + P[i];
        }
        //求截面弯距
        for (int i = 0; i < Msum; i++)
        {
            double p = 0;
            if (i != Msum - 1)
            {
                for (int j = 0; j < (Msum - i - 1); j++)
                {
                    p = p + (A[j + i + 1, Msum + 2] - P[j + i + 1]) * (j + 1) * C;
                }
            }
            M[i] = p + C * A[i, Msum + 2] / 8;
        }
        if (FlagDebug)
        {
            s2 = "";
            s1 = "";
            for (int i = 0; i < Msum; i++)
            {
                s1 = s1 + "\tM[" + i + "]";
                s2 = s2 + "\t" + (M[i]).ToString("F4");
              }
            sw.WriteLine(s1);
            sw.WriteLine(s2);
            sw.WriteLine("Mmax=" + Mmax.ToString("F2") + "\t Mmin=" + Mmin.ToString("F2"));
        }
        sw.Close(); 
        // One result per beam node; Dist is D2 + i*C for every node, and CalculationID takes
        // CalculationElasticFoundationBeamResultID.
        EfbResultList = new List<ElasticFoundationBeamResult>(); 
        for(int i=0;i<Msum;i++) {
            var elasticFoundationBeamResult = new ElasticFoundationBeamResult();
            elasticFoundationBeamResult.CalculationID = this.CalculationElasticFoundationBeamResultID!;                              
            elasticFoundationBeamResult.Num = i;
            elasticFoundationBeamResult.Dist = D2 + i*C;
            elasticFoundationBeamResult.X = X[i];
            elasticFoundationBeamResult.Pp = PP[i];
            elasticFoundationBeamResult.Qz = QZ[i];
            elasticFoundationBeamResult.Qy = QY[i];
            elasticFoundationBeamResult.M = M[i];
            EfbResultList.Add(elasticFoundationBeamResult);
        }   
        return true;
    }
 
    /// <summary>
    /// Fills sample inputs and one point load into LoadListStr without solving. With these values
    /// ConvertMD gives C = 0.5, Msum = 9, N1 = N2 = 1 and a load of 1000 on P[4].
    /// </summary>
    public void EfbInit(){
        var loadList = new List<Load>();
        //加载数据
        BeamSum = 1;        //可能变化
        RigidBarDivisionSum = 9;               //可能变化
        FlagLeftMargin = false;        //可能变化
        BL1 = 0;        //可能变化
        BL0 = 4.5;        //可能变化
        BL2 = 0;        //可能变化
        BL3 = 0;        //可能变化
        BH1 = 0;        //可能变化
        BH0 = 0.75;        //可能变化
        BH2 = 0;        //可能变化
        BH3 = 0;        //可能变化
        E0 = 3000000;        //可能变化
        U0 = 0.35;        //可能变化
        E = 21000000;        //可能变化
        U = 0.167;        //可能变化
        FlagPlaneStress = true;        //可能变化

        //新增集中力
        loadList = new List<Load>(); 
        var load = new Load(); 
        load.ForceSingleValue = 1000;        //可能变化
        load.DistOA = 2.25;        //可能变化
        load.ForceType = 0;  

        loadList.Add(load);
        LoadListStr = JsonSerializer.Serialize(loadList);
    }

}  
