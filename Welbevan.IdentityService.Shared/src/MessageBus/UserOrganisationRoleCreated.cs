/*
 * Carries a newly created organisation role link; the property is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserOrganisationRoleCreated : IUserOrganisationRoleCreated
    {
        public UserOrganisationRole UserOrganisationRoleNew { get; set; } = null!;
    }
}
