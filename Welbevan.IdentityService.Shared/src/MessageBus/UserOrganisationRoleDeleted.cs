/*
 * Carries the deleted organisation role link; the property is null until assigned.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserOrganisationRoleDeleted : IUserOrganisationRoleDeleted
    {
        public UserOrganisationRole UserOrganisationRoleOld { get; set; } = null!;
    }
}
