namespace Sylavex.EngineeringService.LoadDesignSLs;

public class LoadRockPressure
{
    /// <summary>
    /// 岩石重度
    /// </summary>
    public double GammaR { get; set; }
    /// <summary>
    /// 岸墙护坡水平段划弧段长度
    /// </summary>
    public double Length { get; set; }
    /// <summary>
    /// 是否设置Q值
    /// </summary>
    public bool FlagSetQ { get; set; }
    /// <summary>
    /// 削减系数
    /// </summary>
    public double Coefficient { get; set; }
    double _q { get; set; }
    /// <summary>
    /// 作用在岸墙上的岩石压力
    /// </summary>
    public double Q
    {
        get
        {
            if (FlagSetQ)
                return _q;
            else
                return Coefficient * GammaR * Length;
        }
        set
        {
            if (FlagSetQ) _q = value;
        }
    }
}
