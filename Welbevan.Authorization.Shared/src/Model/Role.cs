namespace Welbevan.Authorization.Shared.Model
{
    public class Role
    {
        /// <summary>
        /// Context defaults to None, so a role built without one is not tied to a tenant or
        /// organisation.
        /// </summary>
        public Role(string identifier, string displayName, RoleContext context = RoleContext.None)
        {
            Identifier = identifier;
            DisplayName = displayName;
            Context = context;
        }

        public string Identifier { get; }
        public string DisplayName { get; }
        public RoleContext Context { get; }
    }
}
