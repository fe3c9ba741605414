/*
 * Groups the app's fixed strings and numbers into nested static classes by use: popup texts, brand
 * and link values, label texts, login error texts, hotkey defaults and paging sizes. No member
 * holds state or logic. Callers read the members directly, as SettingViewModel does with
 * PopupMessages and SettingValue.
 */
namespace Selrabex.App.Constants
{
    class AppConstants
    {
        /// <summary>
        /// Each array holds two strings: a short heading first, then the message body.
        /// SettingViewModel passes DuplicateKey and SettingSaved whole to IDialogService.ShowAlert.
        /// </summary>
        public static class PopupMessages
        {
            public static string[] ConnectFailed = new string[] { "접속 실패", "접속에 실패하였습니다." };
            public static string[] ForceDisConnectFailed = new string[] { "접속 종료", "접속이 해제되었습니다." };
            /// <summary>
            /// Shown by SettingViewModel.SaveSettings when the connect and disconnect hotkeys match
            /// and neither is the unused placeholder.
            /// </summary>
            public static string[] DuplicateKey = new string[] { "단축키 설정", "접속, 해제는 동일한 단축키로\n 설정할 수 없습니다." };
            public static string[] SettingSaved = new string[] { "저장 완료", "변경사항을 저장했습니다." };
            public static string[] LogoutConfirm = new string[] { "로그아웃", "로그아웃 하시겠습니까?" };
            public static string[] NetworkError = new string[] { "네트워크 오류", "통신이 원활하지 않아\n연결이 불안정합니다." };
            /// <summary>
            /// The body starts with a particle and no subject, so it only reads as a full sentence
            /// once text is placed in front of it.
            /// </summary>
            public static string[] DulicateConnect = new string[] { "중복 접속" ,"로\n접속중입니다. 기존 접속 해제 후\n 새로 접속하시겠습니까?" };
        }

        public static class BrandInfo
        {
            public const string BrandName = "Selrabex";
            public const string AppName = "VALBEREL";
            public const string Entropy = "ENTROPY_PLACEHOLDER";
            public const string HomeURL = "https://service-portal.example";
            public const string AdmURL = "https://adm.service-portal.example";
            public const string SignupUrl = "https://service-portal.example/signup";
            public const string findIdUrl = "https://service-portal.example/find-id";
            public const string StaticNormalServiceExtendUrl = "https://service-portal.example/payment/static-normal";
            public const string StaticBillingServiceExtendUrl = "https://service-portal.example/payment/static-normal";
            public const string DynamicNormalServiceExtendUrl = "https://service-portal.example/payment/dynamic-normal";
            public const string DynamicBillingServiceExtendUrl = "https://service-portal.example/payment/dynamic-normal";
            public const string IpChangeUrl = "https://service-portal.example/my/ip-change";
            public const string PipeName = "SelrabexCommandPipe";
            public const string ConnectCommand = "access";
            public const string DisConnectCommand = "disconnect";
            public const string UpdaterExeName = "Updater";
        }

        public static class InitSettings
        {
            public static string[] DeleteFiles = new string[] { "SelraBex.exe" };
        }

        public static class DisplayTexts
        {
            public const string ServiceTypeStatic = "통신사 고정 VPN";
            public const string ServiceTypeDynamic = "통신사 유동 VPN";
            public const string ServiceTypeEmpty = "이용중 서비스 없음";

            public const string PayTypeNormal = "일반 결제";
            public const string PayTypeBilling = "정기 결제";

            public const string Connecting = "접속중";
            public const string Connected = "접속완료";
            public const string DisConnected = "접속해제";
        }

        /// <summary>
        /// These are login validation texts. Messages.Login holds near-identical strings with
        /// slightly different wording, so a change to one does not reach the other.
        /// </summary>
        public static class ErrorMessages
        {
            public const string UserIdMissing = "아이디를 입력하세요.";
            public const string PasswordMissing = "비밀번호를 입력하세요.";
            public const string LoginFailed = "아이디 / 비밀번호가 일치하지 않습니다.";
            public const string ServerError = "서버로부터의 통신이 원활하지 않습니다.";
        }

        /// <summary>
        /// This placeholder is shown when no hotkey is bound. SettingViewModel.LoadSettings writes
        /// the same literal for an empty stored key, and SaveSettings compares against
        /// defaultConnectSelected, so these values and that literal must stay equal.
        /// </summary>
        public static class SettingValue
        {
            public const string defaultConnectSelected = "사용안함";
            public const string defaultDisConnectSelected = "사용안함";
        }

        /// <summary>
        /// Paging starts at page 1 with 20 items per page for both the service and notice lists.
        /// </summary>
        public static class ViewPaging
        {
            public const int ServicePage = 1;
            public const int ServicePageSize = 20;
            public const int NoticePage = 1;
            public const int NoticePageSize = 20;
        }
    }
}
