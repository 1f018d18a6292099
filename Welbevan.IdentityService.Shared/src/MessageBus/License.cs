/*
 * Holds one organisation's license state as a Guid and a flag, without logic.
 */
using System;

namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class License
    {
        public Guid OrganisationId { get; set; }
        public bool IsCaracalLicensed { get; set; }
    }
}
