using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Vallator.Win32;
using ScanToPDF.UI;
using System.Collections.Generic;
using System.Linq;
using ScanToPDF.ScanManager.DTO;

namespace ScanToPDF.Plugin.PageSort
{
    /// <summary>
    /// Settings object for Page Sort PlugIn
    /// </summary>
    public class PageSortSettings : PlugInSettingsBase
    {
        #region Initialisation

        /// <summary>
        /// Constructor
        /// </summary>
        public PageSortSettings() : base()
        {
            // Advanced/Simple mode control
            AdvancedMode = false;
            ShowSortButtonOnUI = true;
            ExcludeOrphanPages = true;
            ParentProfiles = new List<string>();
            AutomaticSortAfterCapture = false;
            SortAscending = false;

            // Default sort on pages selected on command line
            SortExpression = "Parse(@js.sel)";
            ChildSortExpression = "";

            // Set child page to default exclude but only after orphans are discarded
            ExcludeCondition = "exists(cfv.Profile) and cfv.Profile=''";

            noOfScripts = 0;
            scripts = new Dictionary<string, string[]>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// True if advanced mode is required and all processing options to show
        /// </summary>
        public bool AdvancedMode { get; set; }

        /// <summary>
        /// Exclude page condition
        /// </summary>
        public string ExcludeCondition { get; set; }

        /// <summary>
        /// Exclude orphans
        /// </summary>
        public bool ExcludeOrphanPages { get; set; }

        /// <summary>
        /// Show sort button on UI
        /// </summary>
        public bool ShowSortButtonOnUI { get; set; }

        /// <summary>
        /// Automatically sort after capture
        /// </summary>
        public bool AutomaticSortAfterCapture { get; set; }

        /// <summary>
        /// If children expected to be in same profile as parent
        /// use this to name the profile - leave profiles empty
        /// to apply to all.
        /// </summary>
        public List<string> ParentProfiles { get; set; }

        /// <summary>
        /// Expression to sort on
        /// </summary>
        public string SortExpression { get; set; }

        /// <summary>
        /// Expression to sequence child pages on
        /// </summary>
        public string ChildSortExpression { get; set; }

        /// <summary>
        /// Whether to sort low to high.
        /// </summary>
        public bool SortAscending { get; set; }

        /// <summary>
        /// Total no. of scripts
        /// </summary>
        public int noOfScripts;

        /// <summary>
        /// Scripts at each processing step
        /// </summary>
        public Dictionary<string, string[]> scripts;

        #endregion

        #region FileState

        // Further state settings required due to ThumbnailDebug bug
        // Value persists for session only

        /// <summary>
        /// Anchor page for possible sorting within subsets.
        /// Intended as flag to allow manual sorting need to be repeated after 
        /// thumbnail aggregation viz. from folder or as moved from other profiles.
        /// </summary>
        [XmlIgnore]
        public int AnchorPage { get; set; }

        /// <summary>
        /// Cached expression value to allow multiple load / capture cycles
        /// </summary>
        [XmlIgnore]
        public int LocalExpressionCount { get; set; }

        /// <summary>
        /// MRU of pages split into child or orphan
        /// </summary>
        [XmlIgnore]
        internal List<PageStatusEnum> PageStatus { get; set; }

        /// <summary>
        /// Cached file ID
        /// </summary>
        [XmlIgnore]
        public string CachedFilePath { get; set; }

        #endregion

        #region Copy and Clone

        /// <summary>
        /// Initialise the values.
        /// </summary>
        /// <param name="templateSettings">storage</param>
        public override void CopyTo(PlugInSettingsBase templateSettings)
        {
            var destination = (PageSortSettings)templateSettings;
            base.CopyTo(destination);

            destination.AdvancedMode = AdvancedMode;
            destination.ExcludeCondition = ExcludeCondition;
            destination.ExcludeOrphanPages = ExcludeOrphanPages;
            destination.ShowSortButtonOnUI = ShowSortButtonOnUI;
            destination.AutomaticSortAfterCapture = AutomaticSortAfterCapture;
            destination.ParentProfiles = ParentProfiles;
            destination.SortExpression = SortExpression;
            destination.ChildSortExpression = ChildSortExpression;
            destination.SortAscending = SortAscending;
            destination.noOfScripts = noOfScripts;
            destination.scripts = scripts;
        }

        #endregion

    }
}
