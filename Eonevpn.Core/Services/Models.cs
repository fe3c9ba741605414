/*
 * Shapes of the JSON the portal returns, filled by Newtonsoft.Json in ApiClient: a login's member
 * type and tokens, a service, and a notice.
 */
namespace Eonevpn.Core.Services
{
    public class LoginResult
    {
        public string MemberType { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
    }

    public class ServiceItemModel
    {
        public string SubId { get; set; }
        /// <summary>"static" or "dynamic".</summary>
        public string ServiceType { get; set; }
        /// <summary>"normal" or "billing".</summary>
        public string PayType { get; set; }
        /// <summary>
        /// When false, ServiceTextConverter shows the service type as none and the pay type as
        /// empty.
        /// </summary>
        public bool IsUsed { get; set; }
    }

    public class NoticeItemModel
    {
        public int No { get; set; }
        public string Title { get; set; }
        public string Date { get; set; }
    }
}
