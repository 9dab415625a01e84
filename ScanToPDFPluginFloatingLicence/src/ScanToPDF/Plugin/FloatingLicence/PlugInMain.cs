/*
 * Acts as a floating-licence client plug-in. When a licence settings file exists beside the
 * plug-in, it hooks the host's activation-key request and requests a licence from a remote server
 * instead of using a local key. Load decides the mode and subscribes the handlers.
 * GetActivationKey records the serial number and modules, calls Connect, and on success returns
 * the server-supplied key as activation XML; otherwise ProcessConnectStatus shows an error and
 * decides whether to stop. Connect and Disconnect build pipe-separated command strings and send
 * them through CallServer over a WCF net.tcp channel, and Unload releases the licence using the
 * shared connection state.
 */
using LicenseServer;
using ServiceReference1;
using static ScanToPDF.ScanToPDFModule;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Xml;

namespace ScanToPDF.Plugin.FloatingLicence
{
    public class PlugInMain : ScanToPDFPlugInBase
    {
        /// <summary>
        /// A relative file name, so File.Exists checks it against the process's current working
        /// directory, not the plug-in folder.
        /// </summary>
        private const string STR_OICSelectServerExeName = "OiCSelectServer.exe";

        // The private bool to indicate whether a floating licence settings file was found
        private bool floatingLicenceMode; // A normal workstation client
        /// <summary>
        /// Full path of the settings file, set in Load; its existence switches floating mode on.
        /// </summary>
        private string floatingLicenceXMLFilePath;

        // The private string member to hold the name of the licence server
        private string serverName;

        // The private FloatingLicenceSettings to hold a reference to the FloatingLicenceSettings
        private FloatingLicenceSettings floatingLicenceSettings;

        //
        // Constructor
        //
        public PlugInMain()
            :
            base(Assembly.GetExecutingAssembly(), "FloatingLicence", "Floating Licence")
        {
        }

        //
        // 'Essential' methods
        //
        public override void Load(Object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            base.Load(sender, plugInLoadEventArgs);

            // GetSettingsFilePath ignores its argument, so null is passed; the result is always
            // stpe-lic.xml inside the plug-in folder.
            this.floatingLicenceXMLFilePath = this.GetSettingsFilePath(null);
            if (string.IsNullOrEmpty(floatingLicenceXMLFilePath))
            {
                if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    plugInLoadEventArgs.ScanToPDFInstance.WriteLine(InternalName, string.Format("floatingLicenceXMLFilePathis null!"));
                }
            }
            else
            {
                if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    plugInLoadEventArgs.ScanToPDFInstance.WriteLine(InternalName, string.Format("floatingLicenceXMLFilePath {0}", floatingLicenceXMLFilePath));
                }
            }

            // Floating mode needs both a non-empty path and an existing file. When it is false no
            // handlers are subscribed, so this plug-in takes no part in activation and Unload
            // skips the unsubscription.
            this.floatingLicenceMode = !string.IsNullOrEmpty(floatingLicenceXMLFilePath) && File.Exists(floatingLicenceXMLFilePath);
            if (this.floatingLicenceMode)
            {
                // Prepare the FloatingLicenceSettings that will be used for floating licence as a client
                this.floatingLicenceSettings = new FloatingLicenceSettings(this);
                // The loaded server name is copied into this.serverName on each GetActivationKey
                // call, not here.
                this.floatingLicenceSettings.LoadFromXMLFile(floatingLicenceXMLFilePath);

                // Both handlers are attached only in floating mode: BuildUI locks the
                // activation-key editor and GetActivationKey supplies the key.
                plugInLoadEventArgs.ScanToPDFInstance.plugInBuildUI += this.BuildUI;
                plugInLoadEventArgs.ScanToPDFInstance.plugInGetActivationKey += this.GetActivationKey;
            }
            else
            {
                if (plugInLoadEventArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    plugInLoadEventArgs.ScanToPDFInstance.WriteLine(InternalName, string.Format("{0} does not exist", floatingLicenceXMLFilePath));
                }
            }
        }

        public override void Unload(Object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            base.Unload(sender, plugInUnloadEventArgs);

            // Uses the same flag as Load, so handlers are removed only if they were added.
            if (this.floatingLicenceMode)
            {
                plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildUI -= this.BuildUI;
                plugInUnloadEventArgs.ScanToPDFInstance.plugInGetActivationKey -= this.GetActivationKey;
            }

            // A licence obtained by a successful Connect is handed back to the server before the
            // plug-in is unloaded.
            if (_isConnected)
            {
                if (plugInUnloadEventArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    plugInUnloadEventArgs.ScanToPDFInstance.WriteLine(InternalName, string.Format("Disconnect {0} ({1})", _SerialNo, (ulong)_requestedModules));
                }

                Disconnect();
            }
        }

        //
        // Utility methods
        //
        private void BuildUI(Object sender, UIEventArgs evArgs)
        {
            // Disable activation key serial no. editing (not relevant for floating licences)
            evArgs.UIState.AllowActivationKeyEditing = false;
        }


        /// <summary>
        /// Serial number and modules of the latest request. Connect and Disconnect both send them,
        /// so Disconnect releases exactly what was last requested.
        /// </summary>
        string _SerialNo;
        string BundleName;
        private bool _isConnected;
        ScanToPDF.ScanToPDFModule.ScanToPDFModuleID _requestedModules;
        /// <summary>
        /// Set from the third field of the server's first successful reply.
        /// </summary>
        private bool _isFloating; // Not fixed serial number
        private bool _isFixedSerial; // Fixed serial number
        /// <summary>
        /// Activation key from the first successful version-1 reply. It is kept for later requests
        /// because Connect parses the reply only once.
        /// </summary>
        private string returnedKey;
        /// <summary>
        /// Set when a final licence error happens outside standby. The button-click handler added
        /// in ProcessConnectStatus then exits the application.
        /// </summary>
        private bool mustTerminate;

        /// <summary>
        /// Only LoadDocument and PoolImages triggers are handled; for any other trigger evArgs is
        /// left untouched. On success InnerXML carries the key, and Cancel is set from the stop
        /// decision.
        /// </summary>
        private void GetActivationKey(Object sender, ActivationEventArgs evArgs)
        {        
            bool requestScanToPDFInterruption;
            if (evArgs.EventTriggerId == EventTriggerId.LoadDocument || evArgs.EventTriggerId == EventTriggerId.PoolImages)
            {
                requestScanToPDFInterruption = false;
                _SerialNo = evArgs.SerialNo;
                _isFixedSerial = evArgs.FixedSerialNo;
                if (this.floatingLicenceSettings != null)
                {
                    // The name is re-read from the settings each time, so a local host name filled
                    // in by CallServer is replaced on the next request.
                    this.serverName = this.floatingLicenceSettings.serverName;
                }
                _requestedModules = evArgs.ModulesToLicense;
                int connectionResult;

                if (evArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    evArgs.ScanToPDFInstance.WriteLine(InternalName, string.Format("GetActivationKey {0} ({1}) [{2}]", _SerialNo, (ulong)_requestedModules, serverName));
                }

                // Prevent file activation plugin from attempting to do its work.
                evArgs.FloatingLicenseServer = this.serverName;
                // Set before any server call, so it stays set even when the connection fails.
                evArgs.JobDoneByPlugIn = true;

                // When the module set differs from a previous non-None set, the current licence is
                // released first so that Connect requests the new set. For example, a previous 3
                // and a new 7 trigger Disconnect.
                if (evArgs.PreviouslyRequestedModules != ScanToPDFModuleID.None && evArgs.PreviouslyRequestedModules != evArgs.ModulesToLicense)
                {
                    if (_isConnected)
                    {
                        if (evArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                        {
                            evArgs.ScanToPDFInstance.WriteLine(InternalName, string.Format("Disconnect because module have changed {0} ({1} => {2})", _SerialNo, (ulong)evArgs.PreviouslyRequestedModules, (ulong)_requestedModules));
                        }
                        Disconnect();
                    }
                }
                else
                    if (!evArgs.ScanToPDFInstance.IsService)
                {
                    // The acquiring message is shown only for a first or unchanged request, and
                    // only when not running as a service.
                    string strSetMsg = this.ScanToPDFInstance.Localiser.ResourceString("FloatingLicense.AquireLicense");
                    object result;
                    evArgs.ScanToPDFInstance.ScanToPDFUI.ExecuteCommand(UICommand.SetError, out result, new object[] { "setmsg", strSetMsg });
                }

                // With no server configured, no connection is attempted. The user is told, and the
                // server-selection helper is launched if it exists.
                if (string.IsNullOrEmpty(serverName))
                {
                    if (System.IO.File.Exists(STR_OICSelectServerExeName))
                    {
                        // canIgnoreStop is false here, so DisplayError returns true and the
                        // request is cancelled.
                        requestScanToPDFInterruption = NotificationWindow.DisplayError(this, "FloatingLicense.UndefinedServer", false, serverName);
                        try
                        {
                            // Failures to start the helper are swallowed; the request has already
                            // been marked for cancellation.
                            Process.Start(new ProcessStartInfo(STR_OICSelectServerExeName));
                        }
                        catch (Exception) { }
                    }
                    else
                        requestScanToPDFInterruption = NotificationWindow.DisplayError(this, "FloatingLicense.MissingSelectServer", true, serverName);
                }
                else
                {
                    // Connect returns the server's result code, or 1 when the call itself fails;
                    // only 0 counts as success.
                    connectionResult = Connect(EventTriggerId.JobBegun);
                    if (connectionResult == 0) // OK
                    {                       
                        if (firstTime && Timer == null)
                        {
                            // An interval of 300 seconds, that is 300000 milliseconds.
                            Timer = new System.Timers.Timer(refresh_frequency_seconds * 1000);
                            Timer.Elapsed += (Object s, ElapsedEventArgs ev) =>
                            {
                                // The timed reconnection runs only while the application is idle
                                // in StandbyNoProcessing.
                                if (base.ScanToPDFInstance.CurrentApplicationState == ApplicationState.StandbyNoProcessing)
                                { 
                                    connectionResult = Connect(EventTriggerId.LoadDocument);
                                    requestScanToPDFInterruption = ProcessConnectStatus(connectionResult, true);
                                }                                
                            };

                            Timer.Enabled = true;
                            Timer.Start();
                        }
                                               
                        // The key XML is returned only when a key was received; otherwise InnerXML
                        // is left unchanged and the request is not cancelled.
                        if (!string.IsNullOrEmpty(returnedKey))
                        {
                            string xml = string.Empty;

                            // Construct xml string
                            using (StringWriter sw = new StringWriter())
                            {
                                using (XmlTextWriter w = new XmlTextWriter(sw))
                                {
                                    w.Formatting = Formatting.Indented;

                                    w.WriteStartDocument();

                                    // Writes an indented Licence element with a serialNo
                                    // attribute. It contains one Activation element with Name (the
                                    // bundle name) and Key children.
                                    w.WriteStartElement("Licence");
                                    // evArgs.SerialNo is the same value that was stored in
                                    // _SerialNo above.
                                    w.WriteAttributeString("serialNo", evArgs.SerialNo);


                                    w.WriteStartElement("Activation");
                                    w.WriteElementString("Name", this.BundleName);
                                    w.WriteElementString("Key", returnedKey);
                                    w.WriteEndElement();

                                    w.WriteEndElement();

                                    // Flush pushes the buffered output into the StringWriter
                                    // before its text is read. All elements are already closed, so
                                    // Close writes nothing afterwards.
                                    w.Flush();
                                    xml = sw.ToString();
                                    w.Close();
                                }
                                sw.Close();
                            }

                            // Use the innerXML property on the ActivationEventArgs to pass this back to
                            // the core sSTPE application.
                            evArgs.InnerXML = xml;
                        }
                    }
                    else
                    {
                        // fromTimer is false, so the dialog offers the ignore check box.
                        requestScanToPDFInterruption = ProcessConnectStatus(connectionResult, false);
                    }
                }
                
                // Cancel is false on success, when the user ticked the ignore box, or when the
                // failure code has no message.
                evArgs.Cancel = requestScanToPDFInterruption;
            }
        }

        /// <summary>
        /// Maps a Connect result code to a localised error and decides whether to stop. Codes 1, 4
        /// and 3 get messages; any other code shows nothing and returns false. Dialogs raised from
        /// the timer cannot be ignored.
        /// </summary>
        private bool ProcessConnectStatus(int connectionResult, bool fromTimer)
        {
            bool bFinalError = false;
            string strDisplayError = null;
            switch (connectionResult)
            {
                case 1:
                    strDisplayError = "FloatingLicense.NoConnectionWithServer";
                    break;
                case 4:
                    strDisplayError = "FloatingLicense.NoLicenseAvailable";
                    break;
                // Code 3 is SerialNoLockedOut. It is treated as final, shown as an expired
                // licence, and marks the client disconnected.
                case 3:
                    _isConnected = false;
                    strDisplayError = "FloatingLicense.ExpiredLicense";
                    bFinalError = true;
                    break;
            }

            // The timer is stopped on every timer-driven call, whatever the code.
            if (fromTimer && Timer != null)
                Timer.Stop();

            // False with no dialog when there is no message. Otherwise the dialog decides, and
            // with canIgnoreStop false it returns true.
            bool requestScanToPDFInterruption = !string.IsNullOrEmpty(strDisplayError) && NotificationWindow.DisplayError(this, strDisplayError, !fromTimer, serverName);

            // A final error that was not ignored ends the application with
            // TerminationMode.Expired. This happens immediately when idle, otherwise on the next
            // plug-in button click through mustTerminate.
            if (requestScanToPDFInterruption && bFinalError)
            {
                if (base.ScanToPDFInstance.CurrentApplicationState == ApplicationState.StandbyNoProcessing)
                    base.ScanToPDFInstance.ExitApplication(TerminationMode.Expired);
                else
                {
                    base.ScanToPDFInstance.plugInButtonClick += (object s, ButtonClickEventArgs e) =>
                    {
                        if (this.mustTerminate)
                            base.ScanToPDFInstance.ExitApplication(TerminationMode.Expired);
                    };

                    this.mustTerminate = true;
                    
                }
            }

            return requestScanToPDFInterruption;
        }
        const int refresh_frequency_seconds = 300 ;//Production значение
        bool firstTime = true;
        int Connect(EventTriggerId eventTriggerId)
        {
            int resultCode;

            string param = "1|" 
                    + _SerialNo + "|" 
                    + ((ulong)_requestedModules).ToString() + "|"
                    + GetIPaddress() + "|"
                    + Dns.GetHostName() + " (" + Environment.UserName + ")|"
                    + this._isFixedSerial.ToString();
            int resultVersion;
            string resultBundleName;

            resultCode = CallServer("Connect", param, out resultVersion, out resultBundleName);

            switch (resultCode)
            {
                case 0:
                    _isConnected = true;

                    if (firstTime)
                    {
                        // A version-1 reply packs the bundle name, key and floating flag as
                        // name|key|True. _isFloating is true only when the third field equals
                        // "True".
                        string[] s = resultBundleName.Split('|');
                        if (resultVersion == 1)
                        {
                            this.BundleName = s[0];
                            this.returnedKey = s[1];
                            _isFloating = s[2]  == true.ToString();
                        }
                        // firstTime is cleared even for other reply versions, so later successful
                        // calls never re-read the bundle name or key.
                        firstTime = false;
                    }

                    break;

                // Losing the server after the first success leaves _isConnected unchanged; only a
                // failure before any success clears it.
                case (int)LicenseServerErrors.ErrorID.NoConnectionWithServer:
                    if (firstTime)
                    {
                        _isConnected = false;
                    }
                    break;

                // No free licence and a locked-out serial both mark the client disconnected; other
                // codes leave the flag as it was.
                case (int)LicenseServerErrors.ErrorID.NoLicenseAvailable:
                    _isConnected = false;
                    break;

                case (int)LicenseServerErrors.ErrorID.SerialNoLockedOut:
                    _isConnected = false;
                    break;
            }

            return resultCode;
        }

        /// <summary>
        /// Releases the licence with command 2 and the last serial and modules, for example
        /// 2|ABC|5. The server's result is ignored, the client is marked disconnected, and the
        /// method returns true.
        /// </summary>
        private bool Disconnect()
        {
            string param = "2|"
                            + _SerialNo + "|"
                            + ((ulong)_requestedModules).ToString();

            int resultVersion;
            string resultInfo;

            CallServer("Disconnect", param, out resultVersion, out resultInfo);
            // Stops timed reconnection once the licence has been released.
            if (this.Timer != null)
                this.Timer.Stop();

            _isConnected = false;
            return true;
        }

        /// <summary>
        /// Sends one command to port 8000 of the server and returns its integer result. Any
        /// exception becomes code 1 (NoConnectionWithServer), with resultVersion 0 and the
        /// exception text in resultInfo.
        /// </summary>
        private int CallServer(string cmd, string param, out int resultVersion, out string resultInfo)
        {
            try
            {
                // An empty server name falls back to this machine's host name and is stored in the
                // field. It therefore appears in later messages until GetActivationKey re-reads
                // the settings.
                if (string.IsNullOrEmpty(this.serverName))
                {
                    this.serverName = Dns.GetHostName();
                }

                string endPointName = @"net.tcp://" + this.serverName + ":8000/MyService";

                NetTcpBinding binding = new NetTcpBinding();
                binding.TransactionFlow = false;
                binding.Security.Transport.ProtectionLevel = ProtectionLevel.EncryptAndSign;
                binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
                binding.Security.Mode = SecurityMode.None;

                EndpointAddress endpoint = new EndpointAddress(endPointName);
                // A fresh channel is created for each call; the cast to IDisposable lets the using
                // block close it after the command returns.
                IServiceLicenseServer wcfClient = ChannelFactory<IServiceLicenseServer>.CreateChannel(binding, endpoint);

                using (wcfClient as IDisposable)
                {
                    return wcfClient.Command(cmd, param
                                     , out resultVersion
                                     , out resultInfo);
                }
            }
            catch (Exception ex)
            {
                resultVersion = 0;
                resultInfo = ex.ToString();
            }

            return (int)LicenseServerErrors.ErrorID.NoConnectionWithServer;
        }

        private string GetIPaddress()
        {
            IPAddress[] addresses = Dns.GetHostAddresses(Dns.GetHostName());
            foreach (IPAddress address in addresses)
            {
                if (address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    return address.ToString();
                }
            }

            return "127.0.0.1";
        }

        /// <summary>
        /// Refresh timer; Disconnect and ProcessConnectStatus stop it when it exists.
        /// </summary>
        private System.Timers.Timer Timer;

        /// <summary>
        /// documentProfileName is ignored; the path is always stpe-lic.xml in PlugInFolder.
        /// </summary>
        public string GetSettingsFilePath(string documentProfileName)
        {
            return Path.Combine(this.PlugInFolder, "stpe-lic.xml");
        }


    }
}
