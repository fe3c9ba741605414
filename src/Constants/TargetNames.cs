/*
 * Keeps the element name strings for login and service screen controls in one place. Service
 * duplicates Messages.Service, so a renamed element needs both classes updated.
 */
namespace Selrabex.App.Constants
{
    class TargetNames
    {
        public static class Login
        {
            public const string ErrorBlock = "ErrorMessageBlock";
            public const string UserIdInput = "UserIdBox";
            public const string PasswordInput = "PasswordBox";
            public const string AutoLoginCheck = "AutoLoginCheck";
            public const string RememberIdCheck = "RememberIdCheck";
        }

        public static class Service
        {
            public const string Grid = "ServiceGrid";
            public const string RefreshBtn = "RefreshButton";
            public const string ErrorBlock = "ServiceErrorBlock";
        }
    }
}
