/*
 * Holds the set of URL strings returned by the discovery API, one property per service, plus a
 * tenant id and a timestamp. The disk cache writes and reads it as JSON with System.Text.Json's
 * default settings, so the property names make up the file format. Renaming a property leaves it
 * null when an older cached file is read.
 */
using System;

namespace Welbevan.DiscoveryService.Shared.Api
{
    /// <summary>
    /// returned Welbevan client instance of /api/Discovery request
    /// </summary>
    public class DiscoveryDocument
    {
        public Guid TenantId { get; set; }
        /// <summary>
        /// Set to the current local time when an instance is constructed. Deserialization
        /// overwrites it only when the JSON carries a DateTime value; otherwise it holds the load
        /// time.
        /// </summary>
        public DateTimeOffset DateTime { get; set; } = DateTimeOffset.Now;
        public string WelbevanHelloUrl { get; set; }
        public string SmsServiceUrl { get; set; }
        public string BesaReportUrl { get; set; }
        public string BesaServiceUrl { get; set; }
        public string MedicamentServiceUrl { get; set; }
        public string GeoRouterUrl { get; set; }
        public string GeocoderUrl { get; set; }
        public string ShipServiceUrl { get; set; }
        public string CaracalUrl { get; set; }
        public string CockpitUrl { get; set; }
        public string CockpitServiceUrl { get; set; }
        public string MailServiceUrl { get; set; }
        public string UserStatisticsUrl { get; set; }
        public string CareanesthUrl { get; set; }
        public string LauncherServiceUrl { get; set; }
        public string CoreServiceUrl { get; set; }
        public string DocsServiceUrl { get; set; }
        public string WelbevanMobileServiceUrl { get; set; }
        public string WelbevanCustomerPortalUrl { get; set; }
        public string WelbevanAgroServiceUrl { get; set; }
        public string CallCenterUrl { get; set; }
    }
}
