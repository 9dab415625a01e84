using System.ServiceModel;

namespace ScanToPDF.Core
{
    /// <summary>
    /// The licence server's command operation (WCF contract IServiceLicenseServer), as the core asks it.
    /// </summary>
    [ServiceContract(Name = "IServiceLicenseServer", ConfigurationName = "IServiceLicenseServer")]
    public interface ILicenceServer
    {
        [OperationContract(Action = "http://tempuri.org/IServiceLicenseServer/Command", ReplyAction = "http://tempuri.org/IServiceLicenseServer/CommandResponse")]
        int Command(string cmd, string param, out int resultVersion, out string resultInfo);
    }
}
