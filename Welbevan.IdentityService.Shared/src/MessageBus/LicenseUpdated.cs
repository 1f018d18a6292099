/*
 * Carries a License before and after a change; both start null.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class LicenseUpdated : ILicenseUpdated
    {
        public License LicenseOld { get; set; } = null!;

        public License LicenseNew { get; set; } = null!;
    }
}
