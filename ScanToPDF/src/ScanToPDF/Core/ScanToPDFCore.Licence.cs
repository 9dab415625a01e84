using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// The core's licence: serial number and first-run date, the licence files, the keys entered, the modules
    /// the plug-ins request, the plug-ins that supply a key (floating licence) and the licence server check.
    /// </summary>
    public partial class ScanToPDFCore
    {
        private const string STR_LicenceFileName = ProductName + ".lic";

        private ScanToPDFLicence scanToPDFLicence;
        private ActivationEventArgs activationEventArgs;

        /// <summary>Raised when the licence is needed (start, capture) so that a plug-in may supply a key (floating licence).</summary>
        public event EventHandler<ActivationEventArgs> plugInGetActivationKey;

        public string GlobalLicenceFilePath { get { return Path.Combine(ScanToPDFCommonApplicationDataFolder, STR_LicenceFileName); } }

        public string LocalLicenceFilePath { get { return Path.Combine(ScanToPDFUserApplicationDataFolder, STR_LicenceFileName); } }

        /// <summary>The language key of the purchase page's address.</summary>
        public string PurchaseUrlKey { get { return "Url.Purchase"; } }

        public string TodaysDateSymb { get { return DateTime.Today.ToString("yyyyMMdd", CultureInfo.InvariantCulture); } }

        public DateTime InstallDate { get { return ScanToPDFLicence.InstallDate; } }

        public ScanToPDFEdition Edition { get { return ScanToPDFLicence.Edition; } }

        public bool IsModuleLicensed(ScanToPDFModule.ScanToPDFModuleID moduleIds)
        {
            return ScanToPDFLicence.IsModuleLicensed(moduleIds);
        }

        /// <summary>True when the modules the loaded plug-ins request are not all licensed (and the trial is over).</summary>
        public bool HasLicenceIssue
        {
            get { return !IsModuleLicensed(ActivationEventArgs.ModulesToLicense); }
        }

        public void LoadModuleActivations()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The licence: read from the global licence file, else the user's one. On the first run a serial
        /// number is drawn and saved with the date; with /randomserial a new one is drawn for this run, and the first-run
        /// date stays the licence file's.
        /// An unreadable licence file gives an expired trial.
        /// </summary>
        public ScanToPDFLicence ScanToPDFLicence
        {
            get
            {
                if (scanToPDFLicence == null)
                    LoadLicenceData();
                return scanToPDFLicence;
            }
        }

        /// <summary>The licence request: serial number and the modules that the loaded plug-ins request.</summary>
        public ActivationEventArgs ActivationEventArgs
        {
            get
            {
                if (activationEventArgs == null)
                    LoadLicenceData();
                activationEventArgs.ModulesToLicense = scanToPDFLicence.RequestedModules;
                return activationEventArgs;
            }
        }

        private void LoadLicenceData()
        {
            bool randomSerial = CommandLineArguments != null && CommandLineArguments["randomserial"] != null;
            string serialNo;
            DateTime installDate;
            List<KeyValuePair<string, string>> keys;
            bool found = ScanToPDFLicence.TryLoad(GlobalLicenceFilePath, out serialNo, out installDate, out keys)
                || ScanToPDFLicence.TryLoad(LocalLicenceFilePath, out serialNo, out installDate, out keys);
            // A licence file that is there but can't be read doesn't start a new trial: the first-run date is
            // unknown, so the trial is over, and the file is left as it is (the serial number is not fixed).
            bool unreadable = !found && (File.Exists(GlobalLicenceFilePath) || File.Exists(LocalLicenceFilePath));
            if (unreadable && TraceSwitch.TraceError)
                WriteLine("Cannot read the licence file " + GlobalLicenceFilePath + " or " + LocalLicenceFilePath);
            if (!found || randomSerial)
            {
                serialNo = NewSerialNumber();
                if (!found)
                    installDate = unreadable ? DateTime.MinValue : DateTime.Today;
            }
            scanToPDFLicence = new ScanToPDFLicence(serialNo, installDate);
            scanToPDFLicence.IsAPIEnabled = IsAPI;
            foreach (KeyValuePair<string, string> k in keys)
                scanToPDFLicence.Add(k.Value, new ScanToPDFModule(scanToPDFLicence, serialNo, k.Key, k.Value, TodaysDateSymb));
            activationEventArgs = new ActivationEventArgs(this as IScanToPDF, serialNo, !randomSerial && !unreadable);
            if (!found && !unreadable)
            {
                string trace;
                if (!SaveLicenceData(GlobalLicenceFilePath, out trace))
                    SaveLicenceData(LocalLicenceFilePath, out trace);
            }
        }

        private static string NewSerialNumber()
        {
            byte[] b = Guid.NewGuid().ToByteArray();
            uint a = BitConverter.ToUInt32(b, 0) % 100000000u;
            uint c = BitConverter.ToUInt32(b, 4) % 100000000u;
            return string.Format(CultureInfo.InvariantCulture, "{0:D4}-{1:D4}-{2:D4}-{3:D4}", a / 10000, a % 10000, c / 10000, c % 10000);
        }

        /// <summary>Writes the licence (serial number, first-run date, keys) to the file; false with the reason in <paramref name="trace"/>.</summary>
        public bool SaveLicenceData(string path, out string trace)
        {
            trace = path;
            try
            {
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
                File.WriteAllText(path, ScanToPDFLicence.GetXMLRepresentation(), Encoding.Unicode);
                return true;
            }
            catch (Exception ex)
            {
                trace = path + ": " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Asks the licence server (<see cref="Core.AppSettings.LicenceServerAddress"/>) about a universal key:
        /// the code the server gives for an accepted key (1, 2), 0 when it refuses it, -99 when it can't be asked.
        /// </summary>
        public Task<int> ValidateUKeyAsync(string activationKey)
        {
            string serialNo = ActivationEventArgs.SerialNo;
            string address = "net.tcp://" + AppSettings.LicenceServerAddress + "/MyService";
            return Task.Run(() =>
            {
                try
                {
                    ILicenceServer server = ChannelFactory<ILicenceServer>.CreateChannel(new NetTcpBinding(SecurityMode.None), new EndpointAddress(address));
                    using (server as IDisposable)
                    {
                        int resultVersion;
                        string resultInfo;
                        int resultCode = server.Command("ValidateUKey", "3|" + serialNo + "|" + activationKey, out resultVersion, out resultInfo);
                        if (TraceSwitch.TraceInfo) WriteLine("Licence server " + address + ": " + resultCode + " " + resultInfo);
                        return resultCode == 0 ? resultVersion : 0;
                    }
                }
                catch (Exception ex)
                {
                    if (TraceSwitch.TraceError) WriteLine("Licence server " + address + ": " + ex.Message);
                    return -99;
                }
            });
        }

        /// <summary>
        /// Asks the plug-ins for a key (plugInGetActivationKey) for the modules requested; a key handed back
        /// in <see cref="Plugin.ActivationEventArgs.InnerXML"/> is taken when it is valid. False when a plug-in
        /// asks to stop.
        /// </summary>
        public bool GetActivationKeyFromPlugIns(EventTriggerId eventTriggerId)
        {
            ActivationEventArgs e = ActivationEventArgs;
            e.Cancel = false;
            e.InnerXML = null;
            TriggerSpecificPlugInEvent("plugInGetActivationKey", e, eventTriggerId);
            e.PreviouslyRequestedModules = e.ModulesToLicense;
            if (!string.IsNullOrEmpty(e.InnerXML))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(e.InnerXML);
                    foreach (XmlNode activation in doc.SelectNodes("/Licence/Activation"))
                    {
                        XmlNode name = activation.SelectSingleNode("Name");
                        XmlNode key = activation.SelectSingleNode("Key");
                        if (key == null)
                            continue;
                        ScanToPDFModule module = new ScanToPDFModule(ScanToPDFLicence, e.SerialNo, name == null ? string.Empty : name.InnerText, key.InnerText, TodaysDateSymb);
                        if (module.IsValidKey && !ScanToPDFLicence.ContainsKey(module.ModuleActivation))
                            ScanToPDFLicence.Add(module.ModuleActivation, module);
                        else if (TraceSwitch.TraceInfo)
                            WriteLine("Key from plug-in refused: " + module.ModuleActivation);
                    }
                }
                catch (XmlException ex)
                {
                    if (TraceSwitch.TraceError) WriteLine("Key from plug-in: " + ex.Message);
                }
            }
            return !e.Cancel;
        }

        /// <summary>The names of the modules a key licenses, for the Activation page.</summary>
        public string GetModuleNames(ScanToPDFModule module)
        {
            if (module == null)
                return string.Empty;
            if (module.IsProduct)
                return VallatorProductName + " " + Localiser.ResourceString("Licence.Edition." + module.Edition);
            if (!string.IsNullOrEmpty(module.Name))
                return module.Name;
            return Localiser.ResourceString("Licence.UnknownModule");
        }

        /// <summary>
        /// Rows "name\tlicensee\tkey\tstatus\tvalid" of licences held outside this program's licence file;
        /// there are none.
        /// </summary>
        public List<string> GetExternalModuleNames()
        {
            return new List<string>();
        }
    }
}
