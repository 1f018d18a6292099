namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="LicenseUpdated"/>.
    /// </summary>
    public interface ILicenseUpdated
    {
        License LicenseOld { get; set; }
        License LicenseNew { get; set; }
    }
}
