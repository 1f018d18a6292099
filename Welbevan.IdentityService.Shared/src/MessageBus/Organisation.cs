/*
 * A snapshot of an organisation's data, used by the OrganisationCreated, OrganisationUpdated and
 * OrganisationDeleted types below; it has only settable properties and no logic.
 */
using System;

namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class Organisation
    {
        public Guid OrganisationId { get; set; }
        public Guid AddressId { get; set; }
        public int AddressNumber { get; set; }
        public string? Name { get; set; }
        public string? Token { get; set; }
        public bool IsRootServiceAg { get; set; }
        public bool HasRootSupportTenantAccess { get; set; }
        public bool UsersCanSendSms { get; set; }
        public string? SmsSenderName { get; set; }
        /// <summary>
        /// Non-nullable, so a snapshot that never sets it holds default(DateTimeOffset).
        /// </summary>
        public DateTimeOffset ValidThru { get; set; }
    }
}
