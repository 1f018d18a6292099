using System;
using System.Collections.Generic;
using System.Linq;

namespace Welbevan.Authorization.Shared.Model
{
    public class RoleGroup
    {
        private readonly Role[] _roles;

        /// <summary>
        /// Throws on a null or empty role list, or on roles that mix contexts.
        /// </summary>
        public RoleGroup(string name, params Role[] roles)
        {
            Name = name;

            if (roles == null || roles.Length < 1)
            {
                throw new ArgumentException("A role group must have at least one role.");
            }

            // A group has one context; Context below reads it from the first role.
            if (roles.Select(x => x.Context).Distinct().Count() != 1)
            {
                throw new ArgumentException("Roles of the same role group must in the same context.");
            }

            // The caller's array is stored without copying, so later changes to it show through
            // Roles.
            _roles = roles;
        }

        public IEnumerable<Role> Roles => _roles;
        public RoleContext Context => _roles[0].Context;
        public string Name { get; }
    }
}
