using System;

namespace Welbevan.IdentityService.Shared.Password
{
    /// <summary>
    /// Result of <see cref="WelbevanPasswordValidator.IsValid"/>; the error bits are combined.
    /// </summary>
    [Flags]
    public enum PasswordStrengthResult
    {
        Valid = 0,
        ErrorBlockListPassword = 1,
        ErrorLength = 2,
        ErrorNoUppercase = 4,
        ErrorNoLowercase = 8,
        ErrorNoNumber = 16,
        ErrorNoNonAlphanumeric = 32,
        ErrorWhitespace = 64
    }
}
