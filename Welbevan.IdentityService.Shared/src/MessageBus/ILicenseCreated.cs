namespace Welbevan.IdentityService.Shared.MessageBus
{
    /// <summary>
    /// Message contract of <see cref="LicenseCreated"/>.
    /// </summary>
    public interface ILicenseCreated
    {
        License LicenseNew { get; set; }
    }
}
