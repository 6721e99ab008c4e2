/*
 * Works out the active earth pressure coefficient Ka and the resultant earth thrust Fa behind a
 * wall from soil properties, wall geometry and water level. EarthPressureMethod picks one of three
 * formulas (0 special-load, 1 Coulomb, 2 Rankine) in both Ka and Fa, and any other value yields 0.
 * h1 and h2 split HSoilbehind at the water level Hw into a dry part weighted by gammas and a
 * submerged part weighted by gammasp. Each instance method reads the current properties and
 * forwards them to a static overload that can also be called on its own. All angles are taken in
 * degrees and converted by Radian.
 */
namespace Sylavex.EngineeringService.LoadDesignSLs;

public class LoadEarthPressure
{
    /// <summary>
    /// 土压力种类，0 墙后，1 岸后
    /// </summary>

    public int EarthPressureType { get; set; }
    /// <summary>
    /// 计算方法，0 特定，1库仑，2 朗肯
    /// </summary>
    public int EarthPressureMethod { get; set; }
    /// <summary>
    /// 内摩擦角
    /// </summary>
    public double phi { get; set; }
    /// <summary>
    /// 粘性土的内聚力
    /// </summary>
    public double cohesion { get; set; }
    /// <summary>
    /// 活荷载[q]
    /// </summary>
    public double qLoad { get; set; }
    /// <summary>
    /// 土体的重力密度
    /// </summary>
    public double gammas { get; set; }
    /// <summary>
    /// 折减重力密度
    /// </summary>
    public double gammasp { get; set; }
    /// <summary>
    /// 墙后填土表面与墙底面延长线交点一侧，墙后填土表面的坡度
    /// </summary>
    public double betam { get; set; }
    /// <summary>
    /// 筑堤临水侧或背水侧填土顶面的倾角0度到90度，见图16
    /// </summary>
    public double beta { get; set; }

    /// <summary>
    /// 根据betam计算beta
    /// </summary>
    /// <param name="betam"></param>
    /// <returns></returns>
    public double betaCal(double betam)
    {
        double degrees = 0;
        // betam acts as a run-to-rise slope ratio: betam = 2 gives atan(0.5) ≈ 26.57°. A betam of
        // 0 skips the division and leaves beta at 0.
        if (betam != 0)
            degrees = Math.Atan(1 / betam) * 180 / Math.PI;
        // Calling betaCal overwrites beta, which Ka, theta1 and epsiloncr all read, so it must run
        // before those values are taken.
        beta = degrees;
        return degrees;
    }
    /// <summary>
    /// 土与墙的摩擦系数可取为下列范围，无经验时及中、小型工程，
    /// 土与墙的摩擦系数取0，中型以上，土与墙的摩擦系数可取土内摩擦角的0.33-0.5倍。
    /// </summary>
    public double deltascale { get; set; }
    /// <summary>
    /// 土与墙的摩擦力
    /// </summary>
    public double delta => deltascale * phi;
    /// <summary>
    /// 墙背和铅直线的夹角，墙背与铅垂线顺时针一侧的倾角为正，反之为负
    /// </summary>
    public double epsilon { get; set; }
    /// <summary>
    /// 挡墙墙背与土体间的摩擦角度，正常值在0.5phi左右
    /// </summary>
    public double deltar { get; set; }
    /// <summary>
    /// 墙胸与下游回填土之间的摩擦角度
    /// </summary>
    public double theta { get; set; }

    /// <summary>
    /// 墙顶到墙底的高度
    /// </summary>
    public double HSoilbehind { get; set; }
    /// <summary>
    /// 上游水的高度
    /// </summary>
    public double Hw { get; set; }

    /// <summary>
    /// 墙后填土干绝对高度
    /// </summary>
    public double h1
    {
        get
        {
            // Example: HSoilbehind 6 and Hw 2 give h1 = 4 dry and h2 = 2 submerged. With Hw 8 the
            // fill is fully submerged, so h1 = 0 and h2 = 6.
            if (HSoilbehind < Hw)
                return 0;
            else
                return HSoilbehind - Hw;
        }
    }
    /// <summary>
    /// 墙后计算填土高度
    /// </summary>
    public double h2
    {
        get
        {
            // For any Hw of 0 or more, h1 + h2 equals HSoilbehind, which is the height KaSpecLoad
            // and the Fa formulas use.
            if (Hw < 0)
                return 0;
            else if (HSoilbehind < Hw)
                return HSoilbehind;
            else
                return Hw;
        }
    }

    /// <summary>
    /// 计算的F0
    /// </summary>
    public double F0 { get; set; }
    /// <summary>
    /// 最后计算的土压力滑动角度theta 1，单位:度
    /// </summary>
    public double theta1
    {
        get
        {
            // f is the square-root ratio of the wall-friction and slope terms. Because the result
            // comes from Math.Atan converted to degrees, it lies between -90° and 90°. When beta
            // exceeds phi, sin(phi - beta) turns negative and f becomes NaN.
            double f = Math.Sqrt(Math.Cos(Radian(epsilon + delta)) * Math.Sin(Radian(phi + delta)) / (Math.Cos(Radian(epsilon - beta)) * Math.Sin(Radian(phi - beta))));
            return Math.Atan((Math.Sin(Radian(beta)) * f + Math.Cos(Radian(epsilon + phi + delta))) / (Math.Cos(Radian(beta)) * f - Math.Sin(Radian(epsilon + phi + delta)))) * 180.0 / Math.PI;
        }
    }
    /// <summary>
    /// 滑裂角theta2
    /// </summary>
    public double theta2
    {
        get
        {
            // The value is the tangent of epsiloncr, with epsiloncr read in degrees.
            return Math.Tan(Radian(epsiloncr));
        }
    }
    /// <summary>
    /// epsilon cr角，土压力墙后产生最大滑裂角临界值，
    /// </summary>
    public double epsiloncr
    {
        get
        {

            // Both Asin terms need their ratio within [-1, 1], so beta and deltascale * phi must
            // not exceed phi in size, or the result is NaN. Example: phi 30, beta 0 and deltascale
            // 0 give 90 − 0.5 × (0 + 0 + 0) = 90°.
            return 90.0 - 0.5 * ((Math.Asin(Math.Sin(Radian(beta)) / Math.Sin(Radian(phi))) * 180.0 / Math.PI) + (Math.Asin(Math.Sin(Radian(deltascale * phi)) / Math.Sin(Radian(phi))) * 180.0 / Math.PI) + (deltascale * phi - beta));
        }
    }

    /// <summary>
    /// 土压力系数
    /// </summary>
    public double Ka
    {
        get
        {
            switch (EarthPressureMethod)
            {
                case 0:
                    return KaSpecLoad;
                case 1:
                    return KaCoulomb;
                case 2:
                    return KaRankine;
                default:
                    return 0;
            }
        }
    }
    /// <summary>
    /// 朗肯公式计算土压力系数
    /// </summary>
    public double KaRankine { get { return kaRankine(); } }
    /// <summary>
    /// 朗肯公式计算土压力系数
    /// </summary>
    /// <param name="phi">土体内摩擦角,角度制</param>
    /// <param name="beta"></param>
    /// <returns></returns>
    public static double kaRankine(double phi, double beta = 0)
    {
        // Example: phi 30 and beta 0 give cos beta = 1 and sqrt(1 − 0.75) = 0.5, so Ka = 0.5 / 1.5
        // = 1/3. A beta larger than phi makes the square root NaN.
        phi = Radian(phi);
        beta = Radian(beta);
        var costb = Math.Cos(beta);
        var cosfi = Math.Cos(phi);
        return costb * (costb - Math.Sqrt(costb * costb - cosfi * cosfi)) / (costb + Math.Sqrt(costb * costb - cosfi * cosfi));

    }
    /// <summary>
    /// 朗肯公式计算土压力系数
    /// </summary>
    /// <returns></returns>
    public double kaRankine() { return kaRankine(phi, beta); }
    /// <summary>
    /// 库伦公式计算土压力系数
    /// </summary>
    public double KaCoulomb { get { return kaCoulomb(); } }
    /// <summary>
    /// 库仑公式计算土压力系数
    /// </summary>
    /// <param name="phi">土体内摩擦角,角度制</param>
    /// <param name="epsilon">挡土墙背相对于铅垂面的倾角,角度制</param>
    /// <param name="beta">墙后填土的水平倾角,角度制</param>
    /// <param name="deltascale">土与墙之间摩擦角的比例系数，geta=deltascale*phi，</param>
    /// <returns></returns>
    public static double kaCoulomb(double phi, double epsilon, double deltascale = 0, double beta = 0)
    {
        // With epsilon, deltascale and beta all 0, this reduces to cos²phi / (1 + sin phi)². For
        // phi 30 that is 0.75 / 2.25 = 1/3, the same value Rankine gives.
        double delta = deltascale * phi;
        return Math.Pow(Math.Cos(Radian(phi - epsilon)), 2) / (Math.Pow(Math.Cos(Radian(epsilon)), 2) * Math.Cos(Radian(epsilon + delta)) * Math.Pow((1 + Math.Sqrt(Math.Sin(Radian(phi + delta)) * Math.Sin((Radian(phi - beta))) / Math.Cos((Radian(epsilon + delta))) / Math.Cos(Radian(epsilon - beta)))), 2));

    }

    /// <summary>
    /// 库仑公式计算土压力系数
    /// </summary>
    /// <returns></returns>
    public double kaCoulomb()
    {
        return kaCoulomb(phi, epsilon, deltascale, beta);
    }

    /// <summary>
    /// 特定荷载情况下计算土压力系数
    /// </summary>
    /// <param name="gammas">土体重度</param>
    /// <param name="dmH">墙后土体计算高度</param>
    /// <param name="epsilon">挡土墙背相对于铅垂面的倾角,角度制</param>
    /// <param name="phi">土体内摩擦角,角度制</param>
    /// <param name="beta">墙后填土的水平倾角,角度制</param>
    /// <param name="deltascale">土与墙之间摩擦角的比例系数，geta=deltascale*phi，</param>
    /// <param name="cohesion">内聚力</param>
    /// <param name="qLoad">荷载</param>
    /// <returns></returns>
    public static double kaSpecLoad(double gammas, double dmH, double epsilon, double phi, double beta = 0, double deltascale = 0.5, double cohesion = 0, double qLoad = 0)
    {
        // Angles are converted to radians first, and zeta, the wall friction angle, is deltascale
        // times phi in radians. zq folds the surcharge qLoad into the coefficient and zc folds in
        // the cohesion. Both are scaled by gammas * dmH, so a zero unit weight or height divides
        // by zero.
        var alpha = Radian(epsilon);
        var rbeta = Radian(beta);
        var rphi = Radian(phi);
        var zeta = deltascale * rphi;
        var zq = 1 + 2 * qLoad / (gammas * dmH) * Math.Cos(alpha) * Math.Cos(rbeta) / Math.Cos(alpha - rbeta);
        // With qLoad 0, zq = 1, and with cohesion 0, zc = 0, which leaves a coefficient from soil
        // weight alone.
        var zc = 2 * cohesion / (gammas * dmH);
        var td = Math.Cos(alpha - rbeta) / (Math.Pow(Math.Cos(alpha), 2) * Math.Pow(Math.Cos(alpha - rbeta + rphi + zeta), 2));
        var p1 = (Math.Cos(alpha - rbeta) * Math.Cos(alpha + zeta) + Math.Sin(rphi + zeta) * Math.Sin(rphi - rbeta)) * zq;
        var p2 = 2 * zc * Math.Cos(alpha) * Math.Cos(rphi) * Math.Sin(alpha - rbeta + rphi + zeta);
        var p3 = zq * Math.Cos(alpha - rbeta) * Math.Sin(rphi - rbeta) + zc * Math.Cos(alpha) * Math.Cos(rphi);
        var p4 = zq * Math.Cos(alpha + zeta) * Math.Sin(rphi + zeta) + zc * Math.Cos(alpha) * Math.Cos(rphi);
        // p3 * p4 must be non-negative for the square root, or Ka becomes NaN.
        var p5 = -2 * Math.Sqrt(p3 * p4);
        return td * (p1 + p2 + p5);
    }

    /// <summary>
    /// 特定荷载情况下计算土压力系数
    /// </summary>
    public double KaSpecLoad
    {
        get
        {
            // The full backfill height h1 + h2 is passed as dmH.
            return kaSpecLoad(gammas, h1 + h2, epsilon, phi, beta, deltascale, cohesion, qLoad);
        }
    }

    /// <summary>
    /// 力矩臂长
    /// </summary>
    public double Lx
    {
        get; set;
    }

    /// <summary>
    /// 力矩臂长
    /// </summary>
    public double Ly
    {
        get; set;
    }

    /// <summary>
    /// 土压力大小
    /// </summary>
    public double Fa
    {
        get
        {
            switch (EarthPressureMethod)
            {
                case 0:
                    return FaSpecLoad();
                case 1:
                    return FaCoulomb();
                case 2:
                    return FaRankine();
                default:
                    return 0;
            }
        }
    }
    public static double FaSpecLoad(double Ka, double gammas, double h1, double gammasp = 0, double h2 = 0)
    {
        // The sum has three parts, each multiplied by Ka: the dry triangle 0.5·γ·h1², the dry soil
        // acting over the submerged depth γ·h1·h2, and the submerged triangle 0.5·γ'·h2².
        // Surcharge and cohesion enter only through KaSpecLoad. Example: Ka 1/3, γ 18, h1 4, γ' 8
        // and h2 2 give (144 + 144 + 16) / 3 ≈ 101.3.
        return 0.5 * gammas * h1 * h1 * Ka + gammas * h1 * h2 * Ka + 0.5 * gammasp * h2 * h2 * Ka;
    }
    public double FaSpecLoad()
    {
        return FaSpecLoad(KaSpecLoad, gammas, h1, gammasp, h2);
    }
    /// <summary>
    /// 库伦公式计算土压力
    /// </summary>
    /// <param name="Ka"></param>
    /// <param name="gammas"></param>
    /// <param name="h1"></param>
    /// <param name="gammasp"></param>
    /// <param name="h2"></param>
    /// <returns></returns>
    public static double FaCoulomb(double Ka, double gammas, double h1, double gammasp = 0, double h2 = 0, double qLoad = 0, double cohesion = 0)
    {
        var hall = h1 + h2;
        // Adds a surcharge band qLoad·H·Ka and the cohesion terms 2c²/γ − 2c·H·√Ka to the layered
        // weight terms. FaRankine uses this same expression, so the two differ only in the Ka
        // passed in. A nonzero cohesion with gammas 0 divides by zero.
        return qLoad * hall * Ka + 0.5 * gammas * h1 * h1 * Ka + gammas * h1 * h2 * Ka + 0.5 * gammasp * h2 * h2 * Ka + 2 * cohesion * cohesion / gammas - 2 * cohesion * hall * Math.Sqrt(Ka);
    }
    public double FaCoulomb()
    {
        return FaCoulomb(KaCoulomb, gammas, h1, gammasp, h2, qLoad, cohesion);
    }
    /// <summary>
    /// 朗肯公式计算土压力
    /// </summary>
    /// <param name="Ka"></param>
    /// <param name="gammas"></param>
    /// <param name="h1"></param>
    /// <param name="gammasp"></param>
    /// <param name="h2"></param>
    /// <returns></returns>
    public static double FaRankine(double Ka, double gammas, double h1, double gammasp = 0, double h2 = 0, double qLoad = 0, double cohesion = 0)
    {
        var hall = h1 + h2;
        return qLoad * hall * Ka + 0.5 * gammas * h1 * h1 * Ka + gammas * h1 * h2 * Ka + 0.5 * gammasp * h2 * h2 * Ka + 2 * cohesion * cohesion / gammas - 2 * cohesion * hall * Math.Sqrt(Ka);
    }
    public double FaRankine()
    {
        return FaRankine(KaRankine, gammas, h1, gammasp, h2, qLoad, cohesion);
    }
    /// <summary>
    /// Converts degrees to radians; every trigonometric call in the class goes through it.
    /// </summary>
    public static double Radian(double angle) { return angle * Math.PI / 180.0; }
}
