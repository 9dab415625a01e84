using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ScanToPDF.Plugin;

namespace ScanToPDF
{
    /// <summary>
    /// The licence of this installation: its serial number, the activation keys entered, the first-run date
    /// and the modules the loaded plug-ins require. No key is valid, so the program is an unregistered trial
    /// that runs with every module for <see cref="TrialPeriodDays"/> days from the first run.
    /// </summary>
    public class ScanToPDFLicence
    {
        public const int TrialPeriodDays = 30;

        private readonly Dictionary<string, ScanToPDFModule> keys = new Dictionary<string, ScanToPDFModule>(StringComparer.OrdinalIgnoreCase);
        private readonly List<ModuleEventArgs> modules = new List<ModuleEventArgs>();

        public ScanToPDFLicence(string serialNo, DateTime installDate)
        {
            SerialNo = serialNo;
            InstallDate = installDate.Date;
            LicenceeName = string.Empty;
        }

        public string SerialNo { get; private set; }
        public DateTime InstallDate { get; private set; }
        public string LicenceeName { get; set; }
        /// <summary>Set by the core when it runs for a program that drives it through its API.</summary>
        public bool IsAPIEnabled { get; set; }

        public ScanToPDFEdition Edition
        {
            get
            {
                foreach (ScanToPDFModule m in keys.Values)
                {
                    if (m.IsValidKey && m.IsProduct)
                        return m.Edition;
                }
                return ScanToPDFEdition.ScanToPDFUnregisteredTrial;
            }
        }

        public int DaysRemaining
        {
            get { return Math.Max(0, TrialPeriodDays - (DateTime.Today - InstallDate).Days); }
        }

        private bool HasValidKey
        {
            get { return keys.Values.Any(m => m.IsValidKey); }
        }

        /// <summary>No key carries an expiry date (none is valid), so none is about to expire.</summary>
        public bool ExpiryDateSoonToExpire
        {
            get { return false; }
        }

        /// <summary>Days until the first valid key with an expiry date expires; -1 when there is none.</summary>
        public int DaysLeftUntilExpiryDateExpires
        {
            get { return -1; }
        }

        public bool DoesNotContainAPermanentValidLicenceNorAValidTemporaryOne
        {
            get { return !HasValidKey && DaysRemaining <= 0; }
        }

        public bool IsInvalid
        {
            get { return DoesNotContainAPermanentValidLicenceNorAValidTemporaryOne; }
        }

        public bool HasUnlicensedModules
        {
            get { return GetUnlicensedModules().Count > 0; }
        }

        public IEnumerable<ScanToPDFModule> DisplayActivationModules
        {
            get { return keys.Values.ToList(); }
        }

        public bool IsModuleLicensed(ScanToPDFModule.ScanToPDFModuleID moduleIds)
        {
            if (moduleIds == ScanToPDFModule.ScanToPDFModuleID.None)
                return true;
            if (DaysRemaining > 0)
                return true;
            ScanToPDFModule.ScanToPDFModuleID licensed = ScanToPDFModule.ScanToPDFModuleID.None;
            foreach (ScanToPDFModule m in keys.Values)
            {
                if (m.IsValidKey)
                    licensed |= m.LicensedModules;
            }
            return (licensed & moduleIds) == moduleIds;
        }

        /// <summary>Records a loaded plug-in's module, its licence requirement and comment.</summary>
        public void RegisterModule(ModuleEventArgs module)
        {
            if (module != null && !modules.Contains(module))
                modules.Add(module);
        }

        public void UnregisterModule(ModuleEventArgs module)
        {
            modules.Remove(module);
        }

        /// <summary>The modules the registered plug-ins request, together.</summary>
        public ScanToPDFModule.ScanToPDFModuleID RequestedModules
        {
            get
            {
                ScanToPDFModule.ScanToPDFModuleID ids = ScanToPDFModule.ScanToPDFModuleID.None;
                foreach (ModuleEventArgs m in modules)
                    ids |= m.LicenseRequirementModuleIDs;
                return ids;
            }
        }

        public List<ModuleEventArgs> GetModules()
        {
            return modules.Where(m => m.HasComment).ToList();
        }

        public List<ModuleEventArgs> GetUnlicensedModules()
        {
            List<ModuleEventArgs> result = new List<ModuleEventArgs>();
            foreach (ModuleEventArgs m in modules)
            {
                bool licensed = (m.LicenseRequirementModuleIDs == ScanToPDFModule.ScanToPDFModuleID.TrialOrLicense)
                    ? !DoesNotContainAPermanentValidLicenceNorAValidTemporaryOne
                    : IsModuleLicensed(m.LicenseRequirementModuleIDs);
                if (!licensed)
                    result.Add(m);
            }
            return result;
        }

        public List<string> GetUnlicensedModuleNames()
        {
            return GetUnlicensedModules().Select(m => m.Name).ToList();
        }

        public bool ContainsKey(string activationKey)
        {
            return !string.IsNullOrEmpty(activationKey) && keys.ContainsKey(activationKey.Trim());
        }

        public void Add(string activationKey, ScanToPDFModule module)
        {
            keys[activationKey.Trim()] = module;
        }

        public void Remove(string activationKey)
        {
            if (!string.IsNullOrEmpty(activationKey))
                keys.Remove(activationKey.Trim());
        }

        /// <summary>Drops the entries without a key.</summary>
        public void Consolidate()
        {
            foreach (string k in keys.Keys.ToList())
            {
                if (string.IsNullOrWhiteSpace(k) || string.IsNullOrWhiteSpace(keys[k].ModuleActivation))
                    keys.Remove(k);
            }
        }

        /// <summary>The licence file: &lt;Licence serialNo installDate&gt;&lt;Activation&gt;&lt;Name/&gt;&lt;Key/&gt;&lt;/Activation&gt;...&lt;/Licence&gt;.</summary>
        public string GetXMLRepresentation()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Licence");
            doc.AppendChild(root);
            root.SetAttribute("serialNo", SerialNo);
            root.SetAttribute("installDate", InstallDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            foreach (ScanToPDFModule m in keys.Values)
            {
                XmlElement activation = doc.CreateElement("Activation");
                XmlElement name = doc.CreateElement("Name");
                name.InnerText = m.Name;
                XmlElement key = doc.CreateElement("Key");
                key.InnerText = m.ModuleActivation;
                activation.AppendChild(name);
                activation.AppendChild(key);
                root.AppendChild(activation);
            }
            StringBuilder sb = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true }))
            {
                doc.Save(w);
            }
            return sb.ToString();
        }

        /// <summary>Reads a licence file written by <see cref="GetXMLRepresentation"/>; false when there is none or it cannot be read.</summary>
        public static bool TryLoad(string path, out string serialNo, out DateTime installDate, out List<KeyValuePair<string, string>> namesAndKeys)
        {
            serialNo = null;
            installDate = DateTime.Today;
            namesAndKeys = new List<KeyValuePair<string, string>>();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return false;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                XmlElement root = doc.DocumentElement;
                serialNo = root.GetAttribute("serialNo");
                DateTime d;
                if (DateTime.TryParseExact(root.GetAttribute("installDate"), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                    installDate = d;
                foreach (XmlNode node in root.SelectNodes("Activation"))
                {
                    XmlNode key = node.SelectSingleNode("Key");
                    XmlNode name = node.SelectSingleNode("Name");
                    if (key != null && !string.IsNullOrWhiteSpace(key.InnerText))
                        namesAndKeys.Add(new KeyValuePair<string, string>(name == null ? string.Empty : name.InnerText, key.InnerText.Trim()));
                }
                return !string.IsNullOrEmpty(serialNo);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
