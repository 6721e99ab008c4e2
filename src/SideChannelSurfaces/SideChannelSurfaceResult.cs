/*
 * Carries one row of results for an optional calculation, with Sw derived from other fields rather
 * than stored.
 */
using System;

namespace Sylavex.EngineeringService.SideChannelSurfaces
{
    public class SideChannelSurfaceResult
    {
        public Guid? CalculationID { get; set; }
        public double Num { get; set; }
        public double Xz { get; set; }
        public double Qz { get; set; }
        public double Hz { get; set; }
        public double Vz { get; set; }
        public double Dgc { get; set; }
        /// <summary>
        /// Recomputed on each read: Dgc 12.5 and Hz 3.0 give 15.5.
        /// </summary>
        public double Sw 
        {
            get
            {
                return Dgc + Hz;
            }
        }
    }
}
