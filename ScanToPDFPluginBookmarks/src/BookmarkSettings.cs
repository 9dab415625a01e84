/*
 * Holds the bookmark plug-in's default bookmark appearance, sort mode and auto-create options, and
 * moves them to and from XML. The constructor and SetDefaults give every property a value, and
 * Create makes a fresh defaulted instance. ImportFromXmlElement overlays values read from a
 * Defaults child element onto whatever is already set, and ExportToXmlElements writes them back as
 * one Defaults element. Unreadable values are skipped, so a partly broken file leaves the affected
 * settings at their prior values.
 */
using JetBrains.Annotations;
using ScanToPDF.UI;
using System;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using O2S.Components.PDF4NET;

namespace ScanToPDF.Plugin.Bookmarks
{
    public class BookmarkSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
    {
        #region Constant Strings
        /// <summary>
        /// Element and attribute names are shared by import and export, so renaming one stops files
        /// written under the old name from being read.
        /// </summary>
        private const string STR_Defaults = "Defaults";
        private const string STR_Color = "Color";
        private const string STR_BookmarkDisplayStyle = "BookmarkDisplayStyle";
        private const string STR_ExpandedState = "ExpandedState";
        /// <summary>
        /// Sorted is only read, never written: export emits the mode element instead, and import
        /// maps Sorted true to PathTitle and false to None.
        /// </summary>
        private const string STR_SortedBookmarks = "Sorted";
        private const string STR_BookmarkSortMode = "mode";
        private const string STR_Enabled = "enabled";
        private const string STR_AutoCreateBookmark = "AutoCreateBookmark";
        #endregion

        #region Settings
        public Color DefaultColor { get; set; }
        public PDFBookmarkDisplayStyle DefaultBookmarkDisplayStyle { get; set; }
        public bool DefaultExpandedState { get; set; }
        public BookmarkSortMode SortMode { get; set; }
        /// <summary>
        /// Derived rather than stored: it is true for every SortMode other than None, so it follows
        /// SortMode with no separate state.
        /// </summary>
        public bool SortedBookmarks { get { return !(SortMode == BookmarkSortMode.None); } }
        public bool AutoCreateBookmarkEnabled { get; set; }
        public string AutoCreateBookmarkTitle { get; set; }
        #endregion

        #region Constructors
        public BookmarkSettings([NotNull] PlugInMain plugInMain)
            : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
        {
            // Runs after the base constructor, so every property has a value before any import
            // overlays it.
            SetDefaults();
        }
        #endregion

        #region Set Defaults
        public override void SetDefaults()
        {
            base.SetDefaults();
            DefaultColor = Color.Black;
            DefaultBookmarkDisplayStyle = PDFBookmarkDisplayStyle.Regular;
            DefaultExpandedState = false;
            SortMode = BookmarkSortMode.None;
            AutoCreateBookmarkEnabled = false;
            // The braces are kept as literal text; nothing in this class expands them.
            AutoCreateBookmarkTitle = "Page {Count}";
        }
        #endregion

        #region Create
        public override IPlugInSettings Create()
        {
            // Returns a new instance carrying only defaults; none of this instance's values are
            // copied.
            return new BookmarkSettings(MasterInstance);
        }
        #endregion

        #region Import
        public override void ImportFromXmlElement([NotNull] XmlDocument doc, [NotNull] XmlElement element)
        {
            base.ImportFromXmlElement(doc, element);
            if (element != null)
            {
                // Only direct children named Defaults are examined, and only their direct element
                // children; unknown names are ignored, and a repeated name is applied again, so
                // its last occurrence wins.
                foreach (XmlElement child in element.OfType<XmlElement>())
                {
                    if (child.Name == STR_Defaults)
                    {
                        foreach (XmlElement displaySettingsElement in child.OfType<XmlElement>())
                        {
                            if (displaySettingsElement.Name == STR_Color)
                            {
                                string s = displaySettingsElement.InnerText;
                                if (!string.IsNullOrEmpty(s))
                                {
                                    try
                                    {
                                        // Parses the hex text written by export as a signed ARGB
                                        // value. For example, "FF000000" gives -16777216, which
                                        // FromArgb turns back into opaque black; bad text is
                                        // swallowed and the colour stays as it was.
                                        int val = Int32.Parse(s, System.Globalization.NumberStyles.AllowHexSpecifier);
                                        DefaultColor = Color.FromArgb(val);
                                    }
                                    catch { }
                                }
                            }
                            else if (displaySettingsElement.Name == STR_BookmarkDisplayStyle)
                            {
                                try
                                {
                                    DefaultBookmarkDisplayStyle = (PDFBookmarkDisplayStyle)Enum.Parse(typeof(PDFBookmarkDisplayStyle), displaySettingsElement.InnerText);
                                }
                                catch { }
                            }
                            else if (displaySettingsElement.Name == STR_ExpandedState)
                            {
                                try
                                {
                                    // Convert.ToBoolean accepts True or False in any letter case,
                                    // which matches what bool.ToString writes on export.
                                    DefaultExpandedState = Convert.ToBoolean(displaySettingsElement.InnerText);
                                }
                                catch { }
                            }
                            else if (displaySettingsElement.Name == STR_SortedBookmarks)
                            {
                                bool flag = false;
                                try
                                {
                                    flag = Convert.ToBoolean(displaySettingsElement.InnerText);
                                }
                                catch { }
                                // Text that is not a boolean leaves flag false, so a malformed
                                // Sorted element turns sorting off.
                                SortMode = flag ? BookmarkSortMode.PathTitle : BookmarkSortMode.None;
                            }
                            else if (displaySettingsElement.Name == STR_BookmarkSortMode)
                            {
                                // Reset first so that text TryParse rejects yields None rather
                                // than the previous mode; because children are read in order,
                                // whichever of Sorted or mode comes last decides SortMode.
                                SortMode = BookmarkSortMode.None;
                                try
                                {
                                    BookmarkSortMode mode;
                                    if (Enum.TryParse(displaySettingsElement.InnerText, out mode))
                                    {
                                        SortMode = mode;
                                    }
                                }
                                catch
                                {

                                }

                            }
                            else if (displaySettingsElement.Name == STR_AutoCreateBookmark)
                            {
                                try
                                {
                                    // A missing enabled attribute makes the indexer return null;
                                    // the exception is swallowed and the previous flag is kept.
                                    // The title below is still taken from the element text, so an
                                    // empty element gives an empty title.
                                    AutoCreateBookmarkEnabled = Convert.ToBoolean(displaySettingsElement.Attributes[STR_Enabled].InnerText);
                                }
                                catch { }
                                AutoCreateBookmarkTitle = displaySettingsElement.InnerText;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Export
        public override XmlElement[] ExportToXmlElements([NotNull] XmlDocument doc, [NotNull] XmlElement parentElement)
        {
            // The base call's returned elements are not included; the array returned here holds
            // only the Defaults element.
            base.ExportToXmlElements(doc, parentElement);
            // Nothing is appended to parentElement here; the caller receives the element through
            // the return value.
            XmlElement element = doc.CreateElement(STR_Defaults);
            XmlElement displaySettingsElement = doc.CreateElement(STR_Color);
            // For opaque colours, ToString("X") of the signed ARGB gives eight hex digits; for
            // example, Color.Black becomes FF000000, which import reads back.
            displaySettingsElement.InnerText = DefaultColor.ToArgb().ToString("X");
            element.AppendChild(displaySettingsElement);
            displaySettingsElement = doc.CreateElement(STR_BookmarkDisplayStyle);
            displaySettingsElement.InnerText = DefaultBookmarkDisplayStyle.ToString();
            element.AppendChild(displaySettingsElement);
            displaySettingsElement = doc.CreateElement(STR_ExpandedState);
            displaySettingsElement.InnerText = DefaultExpandedState.ToString();
            element.AppendChild(displaySettingsElement);

            // Only the enum name is written, never the legacy Sorted flag.
            displaySettingsElement = doc.CreateElement(STR_BookmarkSortMode);
            displaySettingsElement.InnerText = (SortMode.ToString());
            element.AppendChild(displaySettingsElement);

            displaySettingsElement = doc.CreateElement(STR_AutoCreateBookmark);
            displaySettingsElement.InnerText = AutoCreateBookmarkTitle;
            XmlAttribute attr = doc.CreateAttribute(STR_Enabled);
            attr.InnerText = AutoCreateBookmarkEnabled.ToString();
            displaySettingsElement.Attributes.Append(attr);
            element.AppendChild(displaySettingsElement);

            return new[] { element };
        }
        #endregion
    }
}
