/*
 * The entry point. Under the service manager it runs the service; when started interactively it
 * installs or uninstalls it instead. Install runs the assembly's installers only when no service
 * with this name exists, then registers the event-log source that ScantoPDFService writes to.
 * Uninstall reverses both steps only if the service exists. Errors creating or deleting the event
 * source are ignored.
 */
using System;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Linq;
using System.Reflection;
using System.Diagnostics;

namespace ScanToPDFService
{
    internal static class ServiceProgram
    {
        /// <summary>
        /// One name is shared by the installer, the event-log source and the running ServiceBase.
        /// Changing it changes all three.
        /// </summary>
        internal const String STR_ScanToPDFServiceName= "ScanToPDFService";
        internal const String STR_ScanToPDFServiceDescription= "ScanToPDF Service";
        internal const String STR_ScanToPDFServiceDisplayName = "ScanToPDF Service";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            if(Environment.UserInteractive)
            {
                // Arguments are joined without separators. {"--install"} matches, but
                // {"--install", "x"} becomes "--installx" and does nothing.
                string parameter = string.Concat(args);
                switch(parameter)
                {
                case "--install":
                    {
                        if (ServiceController.GetServices().Where(s => s.ServiceName == STR_ScanToPDFServiceName).FirstOrDefault() == null)
                        {
                            ManagedInstallerClass.InstallHelper(new string[] { Assembly.GetExecutingAssembly().Location });
                        }
                        try
                        {
                            EventLog.CreateEventSource(STR_ScanToPDFServiceName, "ScanToPDFServiceLog");
                        }
                        catch{}
                    }
                    break;
                case "--uninstall":
                    {
                        if (ServiceController.GetServices().Where(s => s.ServiceName == STR_ScanToPDFServiceName).FirstOrDefault() != null)
                        {
                            ManagedInstallerClass.InstallHelper(new string[] { "/u", Assembly.GetExecutingAssembly().Location });
                        }
                        try {
                                EventLog.DeleteEventSource(STR_ScanToPDFServiceName);
                        } 
                        catch{}
                    }
                    break;
                default:
                    break;
                }
            }
            else 
            {
                ServiceBase[] ServicesToRun;
                ServicesToRun = new ServiceBase[] { new ScantoPDFService(STR_ScanToPDFServiceName) };
                ServiceBase.Run(ServicesToRun);
            }
        }
    }
}
