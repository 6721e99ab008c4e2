namespace Sylavex.EngineeringService.LoadDesignSLs;

public class LoadExternalWaterPressure
{
    /// <summary>
    /// 水的重度
    /// </summary>
    public double GammaW { get; set; }
    /// <summary>
    /// 浸没深度
    /// </summary>
    public double He { get; set; }
    /// <summary>
    /// 是否自主输入Pe
    /// </summary>
    public bool FlagSetPe { get; set; }
    /// <summary>
    /// 动水压力折减系数
    /// </summary>
    public double Betae { get; set; }
    double _pe { get; set; }
    /// <summary>
    /// 作用在护坡墙上的动水压
    /// </summary>
    public double Pe
    {
        get
        {
            if (FlagSetPe)
                return _pe;
            else
                return Betae * GammaW * He;
        }
        set
        {
            if (FlagSetPe) _pe = value;
        }
    }
}
