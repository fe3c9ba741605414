using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Eonevpn.Core.Security;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Eonevpn.Core.Tests
{
    /// <summary>
    /// Brand options of the tests' own, and the stand-ins started once in-process: the portal on
    /// a free 127.0.0.1 port, the VPN agent on a pipe name of the tests' own.
    /// </summary>
    public static class TestEnv
    {
        public const string PipeName = "EonevpnTestPipe";

        static TestEnv()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            SecureSettings.Options = new BrandOptions
            {
                AppName = "EonevpnTests-" + Guid.NewGuid().ToString("N"),
                Entropy = "test-entropy",
                HomeURL = "http://127.0.0.1",
                ApiURL = $"http://127.0.0.1:{port}/",
                PipeName = PipeName,
                ConnectCommand = "access",
                DisConnectCommand = "disconnect",
            };
            new PortalServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "portal-data.json"), port);
            VpnAgent.Start(PipeName, "access", "disconnect");
        }

        public static void Init() { }
    }
}
