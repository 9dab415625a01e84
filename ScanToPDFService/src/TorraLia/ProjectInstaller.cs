using System.Collections.Generic;
using System.Configuration.Install;
using System.ServiceProcess;
using ScanToPDFService;

namespace TorraLia
{
    /// <summary>
    /// Found through RunInstaller(true). It registers the service with the name, display name and
    /// description from ServiceProgram, so these match what Main checks and runs.
    /// </summary>
    [System.ComponentModel.RunInstallerAttribute(true)]
    public class ProjectInstaller : Installer
    {
        private ServiceProcessInstaller serviceProcessInstaller;
        private ServiceInstaller serviceInstaller;

        public ProjectInstaller()
        {
            serviceProcessInstaller = new ServiceProcessInstaller();
            serviceInstaller = new ServiceInstaller();

            // LocalSystem needs no credentials, so the user name and password stay null.
            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            serviceProcessInstaller.Password = null;
            serviceProcessInstaller.Username = null;

            serviceInstaller.Description = ServiceProgram.STR_ScanToPDFServiceDescription;
            serviceInstaller.DisplayName = ServiceProgram.STR_ScanToPDFServiceDisplayName;
            serviceInstaller.ServiceName = ServiceProgram.STR_ScanToPDFServiceName;

            this.Installers.AddRange(new Installer[] { serviceProcessInstaller, serviceInstaller });
        }

    }
}
