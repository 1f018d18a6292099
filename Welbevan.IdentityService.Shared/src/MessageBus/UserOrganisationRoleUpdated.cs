/*
 * Carries an organisation role link before and after a change; both properties start null.
 */
namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class UserOrganisationRoleUpdated : IUserOrganisationRoleUpdated
    {
        public UserOrganisationRole UserOrganisationRoleOld { get; set; } = null!;
        public UserOrganisationRole UserOrganisationRoleNew { get; set; } = null!;
    }
}
