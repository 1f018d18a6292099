/*
 * Rates a password in stages. First it checks a small fixed block list and the user name, with and
 * without its organisation token. Then it runs one combined regex, and a match returns Valid at
 * once. Only on a failed match does it run per-rule patterns, OR-ing one flag into
 * PasswordStrengthResult for every rule broken.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Welbevan.IdentityService.Shared.Password
{
    public class WelbevanPasswordValidator
    {
        /// <summary>
        /// The password must be 8 to 100 characters with no whitespace, and must contain one of
        /// three mixes: digit+lower+upper, digit+letter+symbol, or lower+upper+symbol. '_' counts
        /// as a symbol. "abcdefg1" fails (digit and lower only), while "Abcdefg1" passes.
        /// </summary>
        public const string PasswordPattern = @"^((?=.*\d)(?=.*[a-z])(?=.*[A-Z])|(?=.*\d)(?=.*[a-zA-Z])(?=.*[\W_])|(?=.*[a-z])(?=.*[A-Z])(?=.*[\W_]))(?!.*\s).{8,100}$";
        /// <summary>
        /// These two bounds must match the {8,100} quantifier in PasswordPattern.
        /// </summary>
        public const int PasswordMinLength = 8;
        public const int PasswordMaxLength = 100;

        private const string UppercasePattern = @"([A-Z])";
        private const string LowercasePattern = @"([a-z])";
        private const string NumberPattern = @"(\d)";
        private const string NonAlphanumericPattern = @"([\W_])";
        private const string WhitespacePattern = @"(\s)";
        /// <summary>
        /// An instance set using the default ordinal comparer, so entries match only exactly, case
        /// included.
        /// </summary>
        private readonly HashSet<string> _blockList = new HashSet<string>();

        public WelbevanPasswordValidator()
        {
            _blockList.Add("Intel123");
            _blockList.Add("Intel123!");
            _blockList.Add("intel123!");
        }

        public PasswordStrengthResult IsValid(string? password, string userName)
        {
            var result = PasswordStrengthResult.Valid;
            // A null password is treated as empty. "" fails the pattern and gets ErrorLength,
            // ErrorNoUppercase, ErrorNoLowercase, ErrorNoNumber and ErrorNoNonAlphanumeric.
            password = password ?? "";

            var userNameWithoutToken = userName;
            // userName must not be null, since IndexOf is called on it. For "user.org" the name
            // without its token is "user". A separator at index 0 keeps the whole name.
            var tokenIndex = userName.IndexOf(Constants.UserNameOrganisationTokenSeperator);
            if (tokenIndex > 0)
            {
                userNameWithoutToken = userName.Substring(0, tokenIndex);
            }

            // This test comes first, so a blocked password gets only ErrorBlockListPassword even
            // if it also breaks other rules.
            if (_blockList.Contains(password) ||
                password == userName ||
                password == userNameWithoutToken)
                return PasswordStrengthResult.ErrorBlockListPassword;

            var regexObj = new Regex(PasswordPattern);
            var matchResult = regexObj.IsMatch(password);
            if (matchResult)
                return result;

            // Reached only when the pattern failed. Each missing class, and any whitespace, is OR-ed
            // into the flags, so several errors can be reported at once.
            if (password.Length < PasswordMinLength || password.Length > PasswordMaxLength)
                result |= PasswordStrengthResult.ErrorLength;
            // A password that failed can still report several missing classes at once. For
            // example, "abcdefgh" gets ErrorNoUppercase, ErrorNoNumber and ErrorNoNonAlphanumeric
            // but no length error.
            regexObj = new Regex(UppercasePattern);
            if (!regexObj.IsMatch(password))
                result |= PasswordStrengthResult.ErrorNoUppercase;
            regexObj = new Regex(LowercasePattern);
            if (!regexObj.IsMatch(password))
                result |= PasswordStrengthResult.ErrorNoLowercase;
            regexObj = new Regex(NumberPattern);
            if (!regexObj.IsMatch(password))
                result |= PasswordStrengthResult.ErrorNoNumber;
            regexObj = new Regex(NonAlphanumericPattern);
            if (!regexObj.IsMatch(password))
                result |= PasswordStrengthResult.ErrorNoNonAlphanumeric;
            regexObj = new Regex(WhitespacePattern);
            // This test is inverted: the flag is set when whitespace is present.
            if (regexObj.IsMatch(password))
                result |= PasswordStrengthResult.ErrorWhitespace;

            return result;
        }
    }
}
