namespace Sylavex.EngineeringService.LoadDesignSLs;
public class LoadDeadWeight
{
    /// <summary>
    /// 体积/面积
    /// </summary>
    public double Area { get; set; }
    /// <summary>
    /// 长度
    /// </summary>
    public double Length { get; set; }
    /// <summary>
    /// 宽度
    /// </summary>
    public double Width { get; set; }
    /// <summary>
    /// 高度或厚度
    /// </summary>
    public double Height { get; set; }

    /// <summary>
    /// 自重
    /// </summary>
    public double Gamma

    {
        get; set;
    }
    /// <summary>
    /// 自重
    /// </summary>
    public double G
    {
        get; set;
    }
    /// <summary>
    /// 自重力臂
    /// </summary>
    public double Ly { get; set; }
    /// <summary>
    /// 计算自重
    /// </summary>
    /// <param name="Gamma">自重</param>
    /// <param name="Width">宽度</param>
    /// <param name="Height">高度</param>
    /// <param name="Length">长度</param>
    /// <returns></returns>
    public static double DeadWeight(double Gamma, double Width, double Height, double Length)
    {
        return Gamma * Length * Width * Height;
    }
    /// <summary>
    /// 计算自重
    /// </summary>
    /// <param name="Gamma">重量</param>
    /// <param name="Width">宽度</param>
    /// <param name="Height">高度</param>
    /// <returns></returns>
    public static double DeadWeight(double Gamma, double Width, double Height)
    {
        return Gamma * Width * Height;
    }
    /// <summary>
    /// 计算自重
    /// </summary>
    /// <param name="Gamma">重量</param>
    /// <param name="Area">面积/体积</param>
    /// <returns></returns>
    public static double DeadWeight(double Gamma, double Area)
    {
        return Gamma * Area;
    }
}
