namespace Sylavex.EngineeringService.LoadDesignSLs;

public class LoadWaterPressure
{
    /// <summary>
    /// 水的重度kn/m3
    /// </summary>
    public double GammaW { get; set; }
    /// <summary>
    /// 水的上下游水头
    /// </summary>
    public double Hwa { get; set; }
    /// <summary>
    /// 水的上下游水头
    /// </summary>
    public double Hwb { get; set; }
    /// <summary>
    /// 水压力的大小
    /// </summary>
    public double P
    {
        get
        {
            return GammaW * (Hwa + Hwb) / 2.0 * (Hwb - Hwa);
        }
    }

    /// <summary>
    /// 水压力的力臂
    /// </summary>
    public double Lx
    {
        get
        {
            return (Hwb - Hwa) / 3 * (2 * Hwa + Hwb) / (Hwa + Hwb);
        }
    }
}
