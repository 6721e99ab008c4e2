/*
 * Stores the output of one pipe structural design calculation as an audited, multi-tenant
 * aggregate root keyed by Guid, with every computed quantity held as text.
 */
using System;
using Sylavex.EngineeringService.commons;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Sylavex.EngineeringService.PipeStructuralDesigns
{
    public class PipeStructuralDesignResult : FullAuditedAggregateRoot<Guid>, IMultiTenant, ICascadedId
    {
        /// <summary>
        /// Nullable, so a result row can exist without a calculation link; nothing here enforces
        /// one.
        /// </summary>
        public Guid? CalculationID { get; set; }
        public int Num { get; set; }

        /// <summary>
        /// From here to Gamma0sigmatm every value is a string, so numbers must be formatted on
        /// write and parsed on read; null or non-numeric text is not rejected.
        /// </summary>
        public string Fwk { get; set; }
        public string Hs { get; set; }
        public string T { get; set; }
        public string F { get; set; }
        public string Etasigmatheta { get; set; }
        public string Gamma0sigma { get; set; }
        public string Fcrk { get; set; }
        public string Fcul { get; set; }
        public string PhibD0 { get; set; }
        public string Wdmax { get; set; }
        public string FlagResult { get; set; }
        public string Apact { get; set; }
        public string Apcal { get; set; }
        public string Apcalps { get; set; }
        public string Sigmalssmax { get; set; }
        public string Sigmalss { get; set; }
        public string Sigmallsmax { get; set; }
        public string Sigmalls { get; set; }
        public string PN { get; set; }
        public string SN { get; set; }
        public string Fth { get; set; }
        public string Gamma0etasigma { get; set; }
        public string Gamma0sigmath { get; set; }
        public string Ftm { get; set; }
        public string Gamma0sigmatm { get; set; }
        /// <summary>
        /// Under ABP multi-tenancy, a null TenantId places the row with the host rather than a
        /// tenant.
        /// </summary>
        public Guid? TenantId { get; set; }
        public string CascadeId { get; set; }
    }
}
