/*
 * Carries a newly created License; LicenseNew is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class LicenseCreated : ILicenseCreated
    {
        public License LicenseNew { get; set; } = null!;
    }
}
