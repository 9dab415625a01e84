/*
 * Holds the page sort options and round-trips them through XML. The constructor runs SetDefaults,
 * so every option has a value before import, and an element missing from the XML leaves its
 * default in place. ImportFromXmlElement reads only the direct child elements it recognises and
 * ignores the rest. ExportToXmlElements writes the options back as five elements for the caller to
 * place. Boolean attributes are written with bool.ToString, and Convert.ToBoolean accepts that
 * "True"/"False" text on import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ScanToPDF.Plugin.PageSort {
    /// <summary>
    /// Strongly typed settings class.
    /// </summary>
    public class PageSortSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF> {
        #region Internal properties

        internal string SortExpression { get; set; }
        internal bool SortAscending { get; set; }
        internal bool AdvancedMode { get; set; }
        internal bool AutomaticSortAfterCapture { get; set; }
        /// <summary>
        /// Names of stored profiles whose pages count as parents in advanced sorting; import
        /// appends to this list as it stands.
        /// </summary>
        internal List<string> ParentProfiles { get; set; }
        /// <summary>
        /// Evaluated per page in advanced mode; a page is placed under the parent whose evaluated
        /// value matches its own.
        /// </summary>
        internal string ChildSortExpression { get; set; }
        /// <summary>
        /// Evaluated per page after sorting in advanced mode; pages for which it is true are left
        /// out of the output.
        /// </summary>
        internal string ExcludeCondition { get; set; }
        internal bool ExcludeOrphanPages { get; set; }
        internal bool ShowSortButtonOnUI { get; set; }
        #endregion

        /// <summary>
        /// Constructor for the settings of the plugin.
        /// </summary>
        /// <param name="plugInMain">The plugin main class.
        /// </param>
        public PageSortSettings(PlugInMain plugInMain)
            : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance) {
            this.SetDefaults();
        }

        #region ScanToPDFPlugInSettings implementation

        public override void SetDefaults() {
            base.SetDefaults();
            this.SortExpression = String.Empty;
            this.SortAscending = true;
            this.AdvancedMode = false;
            this.AutomaticSortAfterCapture = true;
            this.ParentProfiles = new List<string>();
            this.ChildSortExpression = String.Empty;
            this.ExcludeCondition = string.Empty;
            this.ExcludeOrphanPages = false;
            this.ShowSortButtonOnUI = false;
        }

        /// <summary>
        /// Returns a fresh instance with defaults for the same plugin, not a copy of the current
        /// values.
        /// </summary>
        public override IPlugInSettings Create() {
            return new PageSortSettings(this.MasterInstance);
        }

        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element) {
            base.ImportFromXmlElement(doc, element);
            // The base import has already run, even when the element is null.
            if (element == null) { return; }
            foreach (XmlElement e in element.OfType<XmlElement>()) {
                if (e.Name == "PageSortExpression") {
                    // An invalid ascending or advanced value throws inside this try and is
                    // swallowed. SortExpression has then already been read, and any attribute
                    // after the failing one stays unread.
                    try {
                        this.SortExpression = e.InnerText;
                        XmlAttribute ascendingAttr = e.Attributes["ascending"];
                        if (ascendingAttr != null) {
                            this.SortAscending = Convert.ToBoolean(ascendingAttr.InnerText);
                        }
                        XmlAttribute advancedAttr = e.Attributes["advanced"];
                        if (advancedAttr != null) {
                            this.AdvancedMode = Convert.ToBoolean(advancedAttr.InnerText);
                        }
                    } catch { }
                } else if ((e.Name == "ChildSortExpression") || (e.Name == "PageMergeExpression")) {
                        // PageMergeExpression is read as a second name for the child sort
                        // expression; export writes only ChildSortExpression.
                        try { this.ChildSortExpression = e.InnerText;
                    } catch { }
                    XmlAttribute boolAttr;

                    // Unlike the sort expression attributes, an unparsable automatic value is not
                    // caught here and propagates out of the import; the same holds for
                    // excludeorphans and showSortButton below.
                    boolAttr = e.Attributes["automatic"];
                    if (boolAttr != null) {
                        this.AutomaticSortAfterCapture = Convert.ToBoolean(boolAttr.InnerText);
                    }
                } else if (e.Name == "PageExclude") {
                    try {
                        this.ExcludeCondition = e.InnerText;
                    } catch { }
                    XmlAttribute boolAttr = e.Attributes["excludeorphans"];
                    if (boolAttr != null) {
                        this.ExcludeOrphanPages = Convert.ToBoolean(boolAttr.InnerText);
                    }
                } else if (e.Name == "UI") {
                    XmlAttribute boolAttr;

                    boolAttr = e.Attributes["showSortButton"];
                    if (boolAttr != null) {
                        this.ShowSortButtonOnUI = Convert.ToBoolean(boolAttr.InnerText);
                    }
                } else if ((e.Name == "ParentDefinition") && e.HasChildNodes) {
                    // Only Profile children are read, each adding its text as one profile name;
                    // other children are skipped.
                    foreach (XmlElement profileElement in e.ChildNodes.OfType<XmlElement>()) {
                        if (profileElement.Name == "Profile") {
                            this.ParentProfiles.Add(profileElement.InnerText);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Elements are created on doc but not appended to parentElement; the caller receives them
        /// in the order of the returned array.
        /// </summary>
        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement) {
            base.ExportToXmlElements(doc, parentElement);

            XmlElement SortExpressionElement = doc.CreateElement("PageSortExpression");

            SortExpressionElement.InnerText = this.SortExpression;

            XmlAttribute ascendingAttr = doc.CreateAttribute("ascending");
            ascendingAttr.InnerText = this.SortAscending.ToString();
            SortExpressionElement.Attributes.Append(ascendingAttr);


            XmlAttribute advancedAttr = doc.CreateAttribute("advanced");
            advancedAttr.InnerText = this.AdvancedMode.ToString();
            SortExpressionElement.Attributes.Append(advancedAttr);

            XmlElement ChildSortExpressionElement = doc.CreateElement("ChildSortExpression");
            ChildSortExpressionElement.InnerText = this.ChildSortExpression;

            XmlAttribute automaticAttr = doc.CreateAttribute("automatic");
            automaticAttr.InnerText = this.AutomaticSortAfterCapture.ToString();
            ChildSortExpressionElement.Attributes.Append(automaticAttr);

            XmlElement exclusionElement = doc.CreateElement("PageExclude");
            exclusionElement.InnerText = this.ExcludeCondition;
            XmlAttribute orphanExclusionAttr = doc.CreateAttribute("excludeorphans");
            orphanExclusionAttr.InnerText = this.ExcludeOrphanPages.ToString();
            exclusionElement.Attributes.Append(orphanExclusionAttr);

            XmlElement uiElement = doc.CreateElement("UI");
            XmlAttribute sortButtonElement = doc.CreateAttribute("showSortButton");
            sortButtonElement.InnerText = this.ShowSortButtonOnUI.ToString();
            uiElement.Attributes.Append(sortButtonElement);


            // Always emitted, and empty when no profiles are set, so importing it back adds
            // nothing.
            XmlElement ParentElement = doc.CreateElement("ParentDefinition");
            if (this.ParentProfiles.Count > 0) { 
                foreach (string p in this.ParentProfiles) {
                    XmlElement ProfileElement = doc.CreateElement("Profile");
                    ProfileElement.InnerText = p;
                    ParentElement.AppendChild(ProfileElement);
                }
            }
            return new XmlElement[] { SortExpressionElement
                , ChildSortExpressionElement
                , ParentElement
                , exclusionElement
                , uiElement
            };
        }

        #endregion
    }
}
