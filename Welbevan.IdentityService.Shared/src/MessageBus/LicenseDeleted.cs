/*
 * Carries the deleted License; LicenseOld is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class LicenseDeleted : ILicenseDeleted
    {
        public License LicenseOld { get; set; } = null!;
    }
}
