/*
 * Holds the automatic document recognition settings of the plug-in and moves them to and from XML.
 * The constructor applies defaults. ImportFromXmlElement then overwrites only the values whose
 * attributes are present on the Profiles and Trigger child elements, and ExportToXmlElements
 * writes those two elements back. The profile switch mode can come from three Trigger attributes
 * read in a fixed order: PerformADREarly, then MultiProfileSwitch, then Mode. Mode is read last
 * and is the only one of the three that is exported, so it decides a round trip.
 */
using System;
using System.Linq;
using System.Xml;
using ScanToPDF;
using ScanToPDF.Plugin.AutoDocumentRecognition;
using Vallator.Toolkit.NaiveBayesianClassifier;

namespace ScanToPDF.Plugin.AutoDocumentRecognition
{
    public class ADRSettings : ScanToPDFPlugInSettings<
        PlugInMain, IScanToPDF>
    {
        #region public static XML element definitions

        /// <summary>
        /// Defines the element tag for profiles-related settings.
        /// </summary>
        private const string STR_Profiles = "Profiles";

        /// <summary>
        /// Defines the attibute tag for the filter element.
        /// </summary>
        private const string STR_ProfilesFilter = "Filter";

        /// <summary>
        /// Defines the attibute tag for the extraction element.
        /// </summary>
        private const string STR_ProfilesExtraction = "Extraction";
        
        /// <summary>
        /// Defines the element tag for trigger-related settings.
        /// </summary>
        private const string STR_Trigger = "Trigger";

        /// <summary>
        /// Defines the attribute tag for the page to trigger on.
        /// </summary>
        private const string STR_PerformADROnPageNo = "PerformADROnPageNo";
        
        /// <summary>
        /// The tag to perform automatic document recognition as soon as 
        /// possible (e.g. the first page is scanned).
        /// </summary>
        private const string STR_PerformADREarly = "PerformADREarly";


        /// <summary>
        /// Attribute that stores ProfileSwitchMode by its enum name. It is read last on import, so
        /// a valid value overrides both boolean flags.
        /// </summary>
        private const string STR_ADRMode = "Mode";

        /// <summary>
        /// Boolean flag that upgrades ProfileSwitchAfterCapture to
        /// MultipleProfileSwitchDuringPageAnalysis on import; export never writes it.
        /// </summary>
        private const string STR_MultiProfileSwitch = "MultiProfileSwitch";

        private const string STR_PerformADROnWholeDocument = "PerformADROnWholeDocument";



        private const string STR_TriggerId = "TriggerId";


        private const string STR_ProfileToUseWhenNoMatch = "ProfileToUseWhenNoMatch";



        #endregion
        #region Classifier

        internal Classifier Classifier;

        #endregion

        internal string ProfilesFilter { get; set; }

        internal ProfileSwitchMode ProfileSwitchMode { get; set; }

        internal int PerformADROnPageNo { get; set; }

        internal string ProfilesExtraction { get; set; }
        
        internal string ProfileToUseWhenNoMatch { get; set; }       

        #region Constructor and Settings Management
        
        public ADRSettings(PlugInMain plugInMain)
            : base(plugInMain.ScanToPDFInstance,
            plugInMain, plugInMain.ScanToPDFInstance)
        {
            SetDefaults();
        }

        /// <summary>
        /// Loads the default values.
        /// </summary>
        public override void SetDefaults()
        {
            base.SetDefaults();
            
            // Strings default to empty rather than null, so export always has text to write, and
            // PerformADROnPageNo starts at -1.
            ProfileSwitchMode = ProfileSwitchMode.None;
            ProfilesFilter = String.Empty;
            ProfilesExtraction = String.Empty;
            ProfileToUseWhenNoMatch = String.Empty;
            PerformADROnPageNo = -1;
        }

        /// <summary>
        /// Builds a new instance from the same master plug-in, so it starts from SetDefaults
        /// instead of copying this object's values.
        /// </summary>
        public override IPlugInSettings Create()
        {
            return new ADRSettings(MasterInstance);
        }

        /// <summary>
        /// Recognised children are applied in document order, and unrecognised children are
        /// ignored. A missing attribute keeps the current value, so settings absent from the XML
        /// keep their defaults or earlier values, and a null element changes nothing.
        /// </summary>
        public override void ImportFromXmlElement(XmlDocument xmlDocument, XmlElement element)
        {
            if (element != null)
            {
                foreach (XmlElement child in element.OfType<XmlElement>())
                {
                    if (child.Name == STR_Profiles)
                    {
                        XmlAttribute attribute = child.Attributes[STR_ProfilesFilter];
                        if (attribute != null)
                        {
                            ProfilesFilter = attribute.InnerText;
                        }
                        attribute = child.Attributes[STR_ProfilesExtraction];
                        if (attribute != null)
                        {
                            ProfilesExtraction = attribute.InnerText;
                        }
                        attribute = child.Attributes[STR_ProfileToUseWhenNoMatch];
                        if(attribute != null)
                        {
                            ProfileToUseWhenNoMatch = attribute.InnerText;
                        }
                    }
                    else if (child.Name == STR_Trigger)
                    {
                        XmlAttribute attribute =
                            child.Attributes[STR_PerformADROnPageNo];
                        if (attribute != null)
                        {
                            // Convert.ToInt16 throws on text that is not a number or lies outside
                            // -32768..32767. That exception leaves this method with the attributes
                            // read before it already applied.
                            PerformADROnPageNo = Convert.ToInt16(
                                attribute.InnerText);
                        }
                        attribute = child.Attributes[STR_PerformADREarly];
                        if (attribute != null)
                        {
                            // True selects ProfileSwitchDuringPageAnalysis and false selects
                            // ProfileSwitchAfterCapture. Convert.ToBoolean accepts only true or
                            // false, in any letter case, and throws on any other text.
                            ProfileSwitchMode =
                                Convert.ToBoolean(attribute.InnerText)
                                ? ProfileSwitchMode.ProfileSwitchDuringPageAnalysis
                                : ProfileSwitchMode.ProfileSwitchAfterCapture;
                        }
                        // Applies only when the mode is ProfileSwitchAfterCapture at this point.
                        // For example, PerformADREarly="False" with MultiProfileSwitch="True"
                        // yields MultipleProfileSwitchDuringPageAnalysis, while
                        // PerformADREarly="True" keeps ProfileSwitchDuringPageAnalysis.
                        attribute = child.Attributes[STR_MultiProfileSwitch];
                        if (attribute != null &&
                            (Convert.ToBoolean(attribute.InnerText) == true &&
                            ProfileSwitchMode == ProfileSwitchMode.ProfileSwitchAfterCapture
                            ))
                        {
                            ProfileSwitchMode =
                                ProfileSwitchMode.MultipleProfileSwitchDuringPageAnalysis;
                        }

                        attribute = child.Attributes[STR_ADRMode];
                        
                        ProfileSwitchMode doNotUse;
                        // Enum.TryParse matches names case-sensitively and also accepts numeric
                        // text. When it fails, the mode set by the flags above stays.
                        if (attribute != null &&
                            Enum.TryParse(attribute.InnerText, out doNotUse))
                        {
                            ProfileSwitchMode = doNotUse;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a Profiles element holding Filter, Extraction and ProfileToUseWhenNoMatch, and a
        /// Trigger element holding PerformADROnPageNo and Mode. Both elements are returned rather
        /// than appended to parentElement. The mode is written by enum name, which the Mode branch
        /// of the import reads back, so a round trip keeps it even though the boolean flags are not
        /// written.
        /// </summary>
        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            base.ExportToXmlElements(doc, parentElement);


            XmlElement profileSettingsElement = doc.CreateElement(STR_Profiles);

            XmlAttribute automaticProfilesFilterAttr = doc.CreateAttribute(
                STR_ProfilesFilter);
            automaticProfilesFilterAttr.InnerText = ProfilesFilter;
            profileSettingsElement.Attributes.Append(automaticProfilesFilterAttr);
            XmlAttribute extractionAttr = doc.CreateAttribute(STR_ProfilesExtraction);
            extractionAttr.InnerText = ProfilesExtraction;
            profileSettingsElement.Attributes.Append(
                extractionAttr);
            XmlAttribute profileToUseWhenNoMatchAttr = doc.CreateAttribute(
                STR_ProfileToUseWhenNoMatch);
            profileToUseWhenNoMatchAttr.InnerText = ProfileToUseWhenNoMatch;
            profileSettingsElement.Attributes.Append(
                profileToUseWhenNoMatchAttr);

            XmlElement triggerSettingsElement = doc.CreateElement(STR_Trigger);
            
            XmlAttribute automaticPageNoAttribute = doc.CreateAttribute(
                STR_PerformADROnPageNo);
            automaticPageNoAttribute.InnerText = PerformADROnPageNo.ToString();
            triggerSettingsElement.Attributes.Append(automaticPageNoAttribute);

            XmlAttribute autmaticMultipleAttribute = doc.CreateAttribute(
                STR_ADRMode);
            autmaticMultipleAttribute.InnerText = ProfileSwitchMode.ToString();
            triggerSettingsElement.Attributes.Append(autmaticMultipleAttribute);

            return new XmlElement[] {
                profileSettingsElement,
                triggerSettingsElement};
        }
    }

    #endregion
}
