// Stand-in for the licence server program: hosts the refusing licence server until Enter is pressed.
using System;
using System.ServiceModel;

namespace LicenceServer
{
    /// <summary>
    /// Runs the licence server stand-in: ScanToPDF.LicenceServer.exe [host:port], 127.0.0.1:8000 by default.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "127.0.0.1:8000";
            LicenceServerStandIn server = new LicenceServerStandIn();
            ServiceHost host = LicenceServerStandIn.Open(server, address);
            Console.WriteLine("Licence server stand-in at net.tcp://" + address + "/MyService: it refuses every request. Enter stops it.");
            if (Console.ReadLine() == null)
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            host.Close();
        }
    }
}
