/*
 * Exposes one string constant, the settings group name for this service.
 */
namespace Sylavex.EngineeringService.Settings;

public static class EngineeringServiceSettings
{
    public const string GroupName = "EngineeringService";
}
