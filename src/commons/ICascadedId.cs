namespace Sylavex.EngineeringService.commons
{
    /// <summary>
    /// 使用点分隔符结构的投影ID，便于级联删除
    /// </summary>
    public interface ICascadedId
    {
        string CascadeId { get; set; }
    }
}
