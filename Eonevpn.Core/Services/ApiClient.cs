/*
 * Wraps the portal's REST calls. Each public method names a path and a result type and passes them
 * to SendAsync, which builds the URL from Options.ApiURL, attaches the saved access token, sends
 * any body as JSON, and deserializes the JSON answer into that type. A 401 becomes
 * UnauthorizedException; any other non-success status throws HttpRequestException from
 * EnsureSuccessStatusCode.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Eonevpn.Core.Security;
using Newtonsoft.Json;

namespace Eonevpn.Core.Services
{
    /// <summary>
    /// A 401 from the portal, so a caller can tell wrong credentials or a missing token from a
    /// server fault.
    /// </summary>
    public class UnauthorizedException : Exception { }

    /// <summary>
    /// The service portal's web API at Options.ApiURL; calls carry the saved access token.
    /// </summary>
    public static class ApiClient
    {
        /// <summary>
        /// One client serves every call; each request carries its own URL and header, so nothing on
        /// the client changes per call.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();

        public static Task<LoginResult> LoginAsync(string userId, string password)
            => SendAsync<LoginResult>(HttpMethod.Post, "api/login", new { userId, password });

        public static Task<List<ServiceItemModel>> GetServicesAsync(int page, int pageSize)
            => SendAsync<List<ServiceItemModel>>(HttpMethod.Get, $"api/services?page={page}&pageSize={pageSize}");

        public static Task<ServiceItemModel> GetServiceAsync(string subId)
            => SendAsync<ServiceItemModel>(HttpMethod.Get, "api/services/" + Uri.EscapeDataString(subId));

        public static Task<List<NoticeItemModel>> GetNoticesAsync(int page, int pageSize)
            => SendAsync<List<NoticeItemModel>>(HttpMethod.Get, $"api/notices?page={page}&pageSize={pageSize}");

        private static async Task<T> SendAsync<T>(HttpMethod method, string path, object body = null)
        {
            // TrimEnd gives exactly one slash before the path whether the base URL ends in a slash
            // or not.
            using (var request = new HttpRequestMessage(method, SecureSettings.Options.ApiURL.TrimEnd('/') + "/" + path))
            {
                // The token is read from the settings file on each request, so tokens saved at
                // login apply to the very next call; with no token the request goes without
                // Authorization.
                var token = SecureSettings.Load().AccessToken;
                if (!string.IsNullOrEmpty(token))
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                if (body != null)
                    request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");

                using (var response = await Http.SendAsync(request).ConfigureAwait(false))
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized) throw new UnauthorizedException();
                    response.EnsureSuccessStatusCode();
                    return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                }
            }
        }
    }
}
