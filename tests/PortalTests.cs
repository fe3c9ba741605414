using System.Linq;
using System.Threading.Tasks;
using Eonevpn.Core.Security;
using Eonevpn.Core.Services;
using Xunit;

namespace Eonevpn.Core.Tests
{
    public class PortalTests
    {
        public PortalTests() => TestEnv.Init();

        private static async Task SignIn(string userId, string password)
        {
            var result = await ApiClient.LoginAsync(userId, password);
            SecureSettings.Update(s => s.AccessToken = result.AccessToken);
        }

        [Fact]
        public async Task Login_GivesMemberTypeAndTokens_AndWrongPasswordIsUnauthorized()
        {
            var result = await ApiClient.LoginAsync("owner01", "owner-pass");
            Assert.Equal("normal", result.MemberType);
            Assert.False(string.IsNullOrEmpty(result.AccessToken));
            Assert.False(string.IsNullOrEmpty(result.RefreshToken));

            await Assert.ThrowsAsync<UnauthorizedException>(() => ApiClient.LoginAsync("owner01", "wrong"));
        }

        [Fact]
        public async Task Services_ListByPageAndOneBySubId_NeedAToken()
        {
            await SignIn("owner01", "owner-pass");
            // Pages are one-based. Page 1 of size 2 skips 0 items and takes 2. Page 2 skips 2, and
            // since owner01 owns three services in the data file, only sub0003 is left.
            var firstPage = await ApiClient.GetServicesAsync(1, 2);
            Assert.Equal(new[] { "sub0001", "sub0002" }, firstPage.Select(s => s.SubId));
            Assert.Equal("sub0003", (await ApiClient.GetServicesAsync(2, 2)).Single().SubId);

            var service = await ApiClient.GetServiceAsync("sub0003");
            Assert.Equal("static", service.ServiceType);
            Assert.False(service.IsUsed);

            SecureSettings.Update(s => s.AccessToken = string.Empty);
            await Assert.ThrowsAsync<UnauthorizedException>(() => ApiClient.GetServicesAsync(1, 20));
            await Assert.ThrowsAsync<UnauthorizedException>(() => ApiClient.GetServiceAsync("sub0001"));
        }

        [Fact]
        public async Task Notices_ComeInPages()
        {
            var first = await ApiClient.GetNoticesAsync(1, 2);
            var second = await ApiClient.GetNoticesAsync(2, 2);
            Assert.Equal(new[] { 3, 2 }, first.Select(n => n.No));
            Assert.Equal(new[] { 1 }, second.Select(n => n.No));
        }
    }
}
