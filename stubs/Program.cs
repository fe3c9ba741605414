// Console start for the stand-ins: the portal's web API on 127.0.0.1 and the VPN agent on the
// brand's pipe name, for running the app against them.
using System;
using System.IO;
using System.Threading;

namespace Stubs
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            new PortalServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "portal-data.json"), port);
            VpnAgent.Start("SelrabexCommandPipe", "access", "disconnect");
            Console.WriteLine($"portal: http://127.0.0.1:{port}/  agent pipe: SelrabexCommandPipe");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
