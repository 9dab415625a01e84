using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The licence request the core sends to plug-ins (floating licence): the serial number, the modules
    /// to license, and what a plug-in did about it.
    /// </summary>
    public class ActivationEventArgs : ScanToPDFBaseEventArgs
    {
        public ActivationEventArgs(IScanToPDF scanToPDFInstance, string serialNo, bool fixedSerialNo)
            : base(scanToPDFInstance)
        {
            SerialNo = serialNo;
            FixedSerialNo = fixedSerialNo;
            FloatingLicenseServer = string.Empty;
            ModulesToLicense = ScanToPDFModule.ScanToPDFModuleID.None;
            PreviouslyRequestedModules = ScanToPDFModule.ScanToPDFModuleID.None;
        }

        public string SerialNo { get; set; }
        /// <summary>True when the serial number is the installation's own (not a random one for this run), so licence data is saved.</summary>
        public bool FixedSerialNo { get; set; }
        public Action FloatingLicenseAction { get; set; }
        public string FloatingLicenseServer { get; set; }
        public ScanToPDFModule.ScanToPDFModuleID ModulesToLicense { get; set; }
        public ScanToPDFModule.ScanToPDFModuleID PreviouslyRequestedModules { get; set; }
        /// <summary>Licence XML handed back by a plug-in.</summary>
        public string InnerXML { get; set; }
    }
}
