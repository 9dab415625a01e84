using System;
using Vallator.Core.Localisation;

namespace ScanToPDF
{
    /// <summary>
    /// One activation key of the licence, or a row that the Activation page shows like one (trial, licence server).
    /// No key is recognised as valid: the program runs as an unregistered trial.
    /// </summary>
    public class ScanToPDFModule
    {
        /// <summary>
        /// The modules a key may license and a plug-in may require, one bit each.
        /// </summary>
        [Flags]
        public enum ScanToPDFModuleID : ulong
        {
            None = 0,
            TrialOrLicense = 1UL << 0,
            ModuleAPI = 1UL << 1,
            mWIA = 1UL << 2,
            PlugIn = 1UL << 3,
            PlugIn0 = 1UL << 4,
            PagePlugInBase = 1UL << 5,
            AbilityDependentPlugIn = 1UL << 6,
            PostprocessingModulePriority1 = 1UL << 7,
            Output = 1UL << 8,
            PDFdocument = 1UL << 9,
            PrintModule = 1UL << 10,
            ImageOutput = 1UL << 11,
            DocumentationAction = 1UL << 12,
            AutoPageReOrder = 1UL << 13,
            BarcodeRecognition = 1UL << 14,
            ClearImageSDK = 1UL << 15,
            BatchSeparation = 1UL << 16,
            Zone_PlugIns = 1UL << 17,
            DocumentIndexing = 1UL << 18,
            DocumentProfileSelector = 1UL << 19,
            flDynaCodePlugIn = 1UL << 20,
            OCR = 1UL << 21,
            Transparency = 1UL << 22,
            WebDAVFileSystem = 1UL << 23,
        }

        private readonly ScanToPDFLicence licence;

        /// <summary>A key entered by the user or read from the licence file.</summary>
        public ScanToPDFModule(ScanToPDFLicence licence, string serialNo, string name, string activationKey, string todaysDateSymb)
        {
            this.licence = licence;
            SerialNo = serialNo ?? string.Empty;
            Name = name ?? string.Empty;
            ModuleActivation = (activationKey ?? string.Empty).Trim();
            LicenseeName = string.Empty;
            FileName = string.Empty;
            Edition = ScanToPDFEdition.None;
        }

        /// <summary>A row of a given edition (trial, licence server) that has no key of its own.</summary>
        public ScanToPDFModule(ScanToPDFLicence licence, string serialNo, int edition, string licenseeName, string activationKey, string fileName)
        {
            this.licence = licence;
            SerialNo = serialNo ?? string.Empty;
            Name = string.Empty;
            Edition = (ScanToPDFEdition)edition;
            LicenseeName = licenseeName ?? string.Empty;
            ModuleActivation = activationKey ?? string.Empty;
            FileName = fileName ?? string.Empty;
        }

        public string SerialNo { get; private set; }
        public string Name { get; private set; }
        public string ModuleActivation { get; private set; }
        public string LicenseeName { get; private set; }
        public string FileName { get; private set; }
        public ScanToPDFEdition Edition { get; private set; }

        /// <summary>Whether the key entered has the form of a key for this serial number: never, in this program.</summary>
        public bool IsValidEnteredKey
        {
            get { return false; }
        }

        public bool IsValidKey
        {
            get { return false; }
        }

        public bool IsUniversalKey
        {
            get { return false; }
        }

        /// <summary>Whether the key gives a product edition (rather than a plug-in module).</summary>
        public bool IsProduct
        {
            get { return Edition != ScanToPDFEdition.None; }
        }

        public ScanToPDFModuleID LicensedModules
        {
            get { return ScanToPDFModuleID.None; }
        }

        public string ModuleLicenceStatusDesc(ILocaliser localiser)
        {
            string key;
            if (Edition == ScanToPDFEdition.Trial || Edition == ScanToPDFEdition.ScanToPDFUnregisteredTrial)
                key = "Licence.Status.TrialExpired";
            else
                key = IsValidKey ? "Licence.Status.Valid" : "Licence.Status.Invalid";
            return localiser == null ? key : localiser.ResourceString(key);
        }
    }
}
