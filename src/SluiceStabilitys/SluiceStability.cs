/*
 * Declares a public class with no members beyond an empty parameterless constructor.
 */
namespace Sylavex.EngineeringService.SluiceStabilitys
{
    public class SluiceStability
    {
        public SluiceStability()
        {
        }
    }
}
