// Stand-in for the licence server's WCF contract (IServiceLicenseServer at http://tempuri.org/), as the
// clients of the program ask it: the core (universal keys) and plug-in 023 (floating licence).
using System.ServiceModel;

namespace LicenceServer
{
    /// <summary>
    /// The licence server's command operation.
    /// </summary>
    [ServiceContract(Name = "IServiceLicenseServer", ConfigurationName = "IServiceLicenseServer")]
    public interface IServiceLicenseServer
    {
        [OperationContract(Action = "http://tempuri.org/IServiceLicenseServer/Command", ReplyAction = "http://tempuri.org/IServiceLicenseServer/CommandResponse")]
        int Command(string cmd, string param, out int resultVersion, out string resultInfo);
    }
}
