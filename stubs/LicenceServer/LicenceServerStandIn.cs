// Stand-in for the licence server: answers every command (Connect, Disconnect, ValidateUKey, ...) with a
// refusal, code 4 "no licence available", and records what it was asked.
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace LicenceServer
{
    /// <summary>
    /// The licence server stand-in: it refuses every request. <see cref="Open"/> hosts it on net.tcp at host:port/MyService.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class LicenceServerStandIn : IServiceLicenseServer
    {
        /// <summary>The answer to every command: no licence available.</summary>
        public const int NoLicenseAvailable = 4;

        private readonly List<string> requests = new List<string>();

        /// <summary>The commands received, "cmd param", in order.</summary>
        public IList<string> Requests
        {
            get { lock (requests) return requests.ToArray(); }
        }

        public int Command(string cmd, string param, out int resultVersion, out string resultInfo)
        {
            lock (requests)
                requests.Add(cmd + " " + param);
            resultVersion = 1;
            resultInfo = "Refused: no licence is available from this server.";
            return NoLicenseAvailable;
        }

        /// <summary>Hosts the stand-in at net.tcp://&lt;address&gt;/MyService (address: host:port), without security.</summary>
        public static ServiceHost Open(LicenceServerStandIn server, string address)
        {
            ServiceHost host = new ServiceHost(server, new Uri("net.tcp://" + address + "/MyService"));
            host.AddServiceEndpoint(typeof(IServiceLicenseServer), new NetTcpBinding(SecurityMode.None), string.Empty);
            host.Open();
            return host;
        }
    }
}
