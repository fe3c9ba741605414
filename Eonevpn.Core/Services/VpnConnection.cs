using System;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;
using Eonevpn.Core.Security;
using Eonevpn.Core.Utils;

namespace Eonevpn.Core.Services
{
    public enum VpnState { Connecting, Connected, DisConnected }

    /// <summary>
    /// The VPN that the local agent holds up. Commands go as one line on the named pipe
    /// Options.PipeName, and the agent answers "OK" or a refusal. Instance is null while no VPN
    /// is up.
    /// </summary>
    public class VpnConnection
    {
        public static VpnConnection Instance { get; private set; }

        /// <summary>
        /// Raised with the sub id whenever a connection changes state, whoever changed it.
        /// </summary>
        public static event Action<string, VpnState> StateChanged;

        public string SubId { get; }

        private VpnConnection(string subId) => SubId = subId;

        public static async Task<bool> ConnectAsync(string subId)
        {
            StateChanged?.Invoke(subId, VpnState.Connecting);
            var ok = await SendAsync($"{SecureSettings.Options.ConnectCommand} {subId}") == "OK";
            if (ok) Instance = new VpnConnection(subId);
            StateChanged?.Invoke(subId, ok ? VpnState.Connected : VpnState.DisConnected);
            return ok;
        }

        public async Task DisconnectAsync()
        {
            await SendAsync(SecureSettings.Options.DisConnectCommand);
            if (Instance == this) Instance = null;
            StateChanged?.Invoke(SubId, VpnState.DisConnected);
        }

        private static async Task<string> SendAsync(string command)
        {
            try
            {
                using (var pipe = new NamedPipeClientStream(".", SecureSettings.Options.PipeName, PipeDirection.InOut))
                {
                    await Task.Run(() => pipe.Connect(3000));
                    var writer = new StreamWriter(pipe) { AutoFlush = true };
                    await writer.WriteLineAsync(command);
                    return await new StreamReader(pipe).ReadLineAsync();
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.Log($"VPN pipe error {ex.Message}");
                return null;
            }
        }
    }
}
