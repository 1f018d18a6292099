/*
 * A snapshot of a user account, used by the UserCreated, UserUpdated and UserDeleted types; it has
 * only settable properties and no logic.
 */
using System;
using Welbevan.IdentityService.Shared.ApiDto.Enum;

namespace Welbevan.IdentityService.Shared.MessageBus
{
    public class User
    {
        public Guid Id { get; set; }
        /// <summary>
        /// Starts as null with the nullable warning suppressed, so it stays null until a sender
        /// assigns it, even though the type claims non-null.
        /// </summary>
        public string UserName { get; set; } = null!;
        public string? Email { get; set; }
        public bool EmailConfirmed { get; set; }
        public string? PhoneNumber { get; set; }
        public bool PhoneNumberConfirmed { get; set; }
        public Guid? OwnerOrganisationId { get; set; }
        public string? LastName { get; set; }
        public string? FirstName { get; set; }
        public bool IsRootSupport { get; set; }
        public bool IsActive { get; set; }
        public string? DefaultCultureName { get; set; }
        public UserCategory UserCategory { get; set; }
    }
}
