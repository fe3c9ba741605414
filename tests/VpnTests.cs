using System.Collections.Generic;
using System.Threading.Tasks;
using Eonevpn.Core.Security;
using Eonevpn.Core.Services;
using Xunit;

namespace Eonevpn.Core.Tests
{
    public class VpnTests
    {
        public VpnTests() => TestEnv.Init();

        [Fact]
        public async Task Connect_SetsInstance_AndDisconnectClearsIt()
        {
            var states = new List<VpnState>();
            VpnConnection.StateChanged += (_, state) => states.Add(state);

            Assert.True(await VpnConnection.ConnectAsync("sub0001"));
            Assert.Equal("sub0001", VpnConnection.Instance.SubId);

            await VpnConnection.Instance.DisconnectAsync();
            Assert.Null(VpnConnection.Instance);
            // A successful connect and disconnect is expected to raise exactly these three states,
            // in this order.
            Assert.Equal(new[] { VpnState.Connecting, VpnState.Connected, VpnState.DisConnected }, states.ToArray());
        }

        [Fact]
        public async Task Connect_FailsWhenTheAgentRefusesOrIsNotThere()
        {
            // The agent answers ERROR to a connect without a non-blank sub id, so no Instance is
            // kept.
            Assert.False(await VpnConnection.ConnectAsync(""));
            Assert.Null(VpnConnection.Instance);

            // No server listens on this pipe name. Options is shared static state, so the finally
            // block restores the pipe name for later tests, which run one at a time.
            SecureSettings.Options.PipeName = "EonevpnNoAgentPipe";
            try
            {
                Assert.False(await VpnConnection.ConnectAsync("sub0001"));
                Assert.Null(VpnConnection.Instance);
            }
            finally { SecureSettings.Options.PipeName = TestEnv.PipeName; }
        }
    }
}
