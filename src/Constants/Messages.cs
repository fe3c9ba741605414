/*
 * Holds login error texts and service view element names as constants. The Service names repeat
 * TargetNames.Service exactly, so renaming an element means updating both classes.
 */
namespace Selrabex.App.Constants
{
    class Messages
    {
        public static class Login
        {
            public const string UserIdMissing = "아이디를 입력하세요.";
            public const string PasswordMissing = "비밀번호를 입력하세요.";
            public const string LoginFailed = "아이디 혹은 비밀번호가 일치하지 않습니다.";
            public const string ServerError = "서버와의 통신이 원활하지 않습니다.";
        }

        public static class Service
        {
            public const string Grid = "ServiceGrid";
            public const string RefreshBtn = "RefreshButton";
            public const string ErrorBlock = "ServiceErrorBlock";
        }
    }
}
