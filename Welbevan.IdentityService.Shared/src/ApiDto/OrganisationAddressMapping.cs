namespace Welbevan.IdentityService.Shared.ApiDto
{
    public class OrganisationAddressMapping
    {
    }
}
