// Stand-in for the local VPN agent: answers each command line on its named pipe with one line,
// "OK" for a connect with a sub id or a disconnect, "ERROR" for anything else.
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;

namespace Stubs
{
    public static class VpnAgent
    {
        public static void Start(string pipeName, string connectCommand, string disconnectCommand)
        {
            Task.Run(() =>
            {
                while (true)
                {
                    using (var pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1))
                    {
                        pipe.WaitForConnection();
                        var line = new StreamReader(pipe).ReadLine() ?? string.Empty;
                        var parts = line.Split(new[] { ' ' }, 2);
                        var ok = line == disconnectCommand
                            || (parts[0] == connectCommand && parts.Length == 2 && parts[1].Trim().Length > 0);
                        new StreamWriter(pipe) { AutoFlush = true }.WriteLine(ok ? "OK" : "ERROR");
                    }
                }
            });
        }
    }
}
