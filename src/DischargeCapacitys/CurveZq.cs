namespace Sylavex.EngineeringService.DischargeCapacitys
{
    /// <summary>
    /// 过水能力曲线（水位-流量）
    /// </summary>
    public class CurveZq
    {
    }
}
