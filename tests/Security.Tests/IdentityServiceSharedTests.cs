using Welbevan.Authorization.Shared.Model;
using Welbevan.IdentityService.Shared;
using Welbevan.IdentityService.Shared.ApiDto.Enum;
using Welbevan.IdentityService.Shared.Password;
using Welbevan.IdentityService.Shared.Roles;

namespace Security.Tests;

public class IdentityServiceSharedTests
{
    [Fact]
    public void RoleRepository_ListsEachRoleOnceAndBuildsItsGroups()
    {
        var repository = new RoleRepository();

        var roles = repository.GetRoles().ToList();
        // These counts pin the role catalogue, so adding a role or group means updating 16, 9 and
        // 6 here.
        Assert.Equal(16, roles.Count);
        Assert.Equal(roles.Count, roles.Select(x => x.Identifier).Distinct().Count());
        Assert.Equal(RoleContext.None, RoleRepository.MigrateRole.Context);

        var groups = repository.GetRoleGroups().ToList();
        Assert.Equal(9, groups.Count);
        // The group sizes add up to the number of distinct roles, which holds when each role sits
        // in exactly one group.
        Assert.Equal(roles.Count, groups.SelectMany(x => x.Roles).Count());

        // Every role allowed by root support access has a context, so MigrateRole, with
        // RoleContext.None, is never among them.
        Assert.All(repository.GetRolesAllowedByRootSupportAccess(), x => Assert.NotEqual(RoleContext.None, x.Context));
        Assert.Equal(6, repository.GetRolesAllowedByRootSupportAccess().Count());

        Assert.Same(RoleRepository.UsersManageRole, repository.GetPermissionReadRole());
        Assert.Same(RoleRepository.UsersManageRole, repository.GetPermissionModifyRole());
        Assert.Same(RoleRepository.OrganisationUsersManageRole, repository.GetOrganisationPermissionReadRole());
        Assert.Same(RoleRepository.OrganisationUsersManageRole, repository.GetOrganisationPermissionModifyRole());
        // The repository names no role for reading or changing tenant permissions.
        Assert.Null(repository.GetTenantPermissionReadRole());
        Assert.Null(repository.GetTenantPermissionModifyRole());
    }

    [Fact]
    public void PasswordValidator_AcceptsAStrongPassword()
    {
        // This password has no non-alphanumeric character yet passes, so one missing class alone
        // does not fail it.
        Assert.Equal(PasswordStrengthResult.Valid, new WelbevanPasswordValidator().IsValid("Sommer2024x", "max.ACME"));
    }

    /// <summary>
    /// A password equal to or contained in the user name is refused with the block-list result,
    /// just like a listed password.
    /// </summary>
    [Theory]
    [InlineData("Intel123!", "max.ACME")]
    [InlineData("Maxwell.Acme1", "Maxwell.Acme1")]
    [InlineData("Maxwell1", "Maxwell1.ACME")]
    public void PasswordValidator_RefusesBlockListAndUserName(string password, string userName)
    {
        Assert.Equal(PasswordStrengthResult.ErrorBlockListPassword, new WelbevanPasswordValidator().IsValid(password, userName));
    }

    [Fact]
    public void PasswordValidator_ReportsEveryMissingClassTogether()
    {
        var validator = new WelbevanPasswordValidator();

        Assert.Equal(PasswordStrengthResult.ErrorLength | PasswordStrengthResult.ErrorNoUppercase | PasswordStrengthResult.ErrorNoNumber | PasswordStrengthResult.ErrorNoNonAlphanumeric,
            validator.IsValid("abc", "max"));
        Assert.Equal(PasswordStrengthResult.ErrorNoUppercase | PasswordStrengthResult.ErrorNoNumber | PasswordStrengthResult.ErrorNoNonAlphanumeric,
            validator.IsValid("abcdefghij", "max"));
        // A null password reports the length error and every class, lowercase included.
        Assert.Equal(PasswordStrengthResult.ErrorLength | PasswordStrengthResult.ErrorNoUppercase | PasswordStrengthResult.ErrorNoLowercase | PasswordStrengthResult.ErrorNoNumber | PasswordStrengthResult.ErrorNoNonAlphanumeric,
            validator.IsValid(null, "max"));
        // Apart from the space this password would be valid, so the space yields ErrorWhitespace
        // alone.
        Assert.Equal(PasswordStrengthResult.ErrorWhitespace, validator.IsValid("Sommer 2024x", "max"));
    }

    [Fact]
    public void Constants_RouteBuilders()
    {
        var id = Guid.NewGuid();
        Assert.Equal($"api/LoginLog/{id}", Constants.GetLoginLogsByIdRoute(id));
        // The optional count becomes a second path segment.
        Assert.Equal($"api/LoginLog/{id}/20", Constants.GetLoginLogsByIdRoute(id, 20));

        var start = new DateTimeOffset(2024, 1, 1, 0, 0, 0, TimeSpan.FromHours(1));
        var end = new DateTimeOffset(2024, 2, 1, 0, 0, 0, TimeSpan.FromHours(-2));
        // These routes keep each offset in the round-trip form, unlike the client's UTC "u" form,
        // so +01:00 and -02:00 stay in the URL.
        Assert.Equal("api/MfaInvoice/?startInclusive=2024-01-01T00%3a00%3a00.0000000%2b01%3a00&endExclusive=2024-02-01T00%3a00%3a00.0000000-02%3a00&userCategory=None",
            Constants.GetMfaInvoiceStatsByDateRangeRoute(start, end, UserCategory.None));
        Assert.Equal("api/CustomerPortalInvoice/UsersWithActivity/?startInclusive=2024-01-01T00%3a00%3a00.0000000%2b01%3a00&endExclusive=2024-02-01T00%3a00%3a00.0000000-02%3a00",
            Constants.GetCustomerPortalEffectiveInvoiceStatsByDateRangeRoute(start, end));

        // A null organisation id keeps the key with an empty value instead of omitting it.
        Assert.Equal("Users?organisationId=", Constants.GetUserListRoute(null));
        Assert.Equal($"Users?organisationId={id}", Constants.GetUserListRoute(id));
    }
}
