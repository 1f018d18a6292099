using Welbevan.Authorization.Shared;
using Welbevan.Authorization.Shared.Model;

namespace Security.Tests;

public class AuthorizationSharedTests
{
    [Fact]
    public void GetPermissionsRoute_SendsMissingIdsAsEmptyValues()
    {
        var user = Guid.NewGuid();
        var tenant = Guid.NewGuid();
        var organisation = Guid.NewGuid();

        Assert.Equal($"Permissions?userId={user}&tenantId={tenant}&organisationId={organisation}",
            Constants.GetPermissionsRoute(user, tenant, organisation));
        Assert.Equal($"Permissions?userId={user}&tenantId=&organisationId=",
            Constants.GetPermissionsRoute(user, null, null));
    }

    [Fact]
    public void RoleGroup_RefusesEmptyAndMixedContexts()
    {
        Assert.Throws<ArgumentException>(() => new RoleGroup("empty"));
        Assert.Throws<ArgumentException>(() => new RoleGroup("null", null!));
        Assert.Throws<ArgumentException>(() => new RoleGroup("mixed",
            new Role("a", "A"), new Role("b", "B", RoleContext.Tenant)));

        var group = new RoleGroup("tenant", new Role("a", "A", RoleContext.Tenant), new Role("b", "B", RoleContext.Tenant));
        Assert.Equal(RoleContext.Tenant, group.Context);
    }
}
