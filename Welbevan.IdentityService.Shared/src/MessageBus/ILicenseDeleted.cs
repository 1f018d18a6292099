namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="LicenseDeleted"/>.
    /// </summary>
    public interface ILicenseDeleted
    {
        License LicenseOld { get; set; }
    }
}
