/*
 * Provides the shared plumbing behind plug-in option pages and the plug-in list.
 * PluginPropertyPageBase ties a page to its plug-in and that plug-in's settings object. OnInit
 * loads localised text and then the settings into the controls, and OnApply flushes the controls
 * back into the settings before asking the plug-in to save them. ListViewColumnSorter orders
 * list-view rows by one column, as dates, as product codes or as case-insensitive text.
 * PluginHolder describes one plug-in, either a built-in entry made from a key or a module file
 * read by reflection-only loading for its name, version, title and icon. It also forwards disable
 * requests to the plug-in's property page once one is attached.
 */
using Vallator.Core.Localisation;
using Vallator.Gui.OptionsDialog;
using QWhale.Editor;
using QWhale.Syntax;
using ScanToPDF.Plugin;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ScanToPDF.UI
{
    /// <summary>
    /// Base for a settings page bound to one plug-in (MASTER) and the settings type it edits
    /// (PLUGINSETTINGS); derived pages override LoadData and FlushData and call the base versions
    /// to keep the enabled flag and the load/change markers in step.
    /// </summary>
    public abstract class PluginPropertyPageBase<
        PLUGINSETTINGS, 
        MASTER> : PropertyPage, IScanToPDFPropertyPage, ILocalisable 
        where PLUGINSETTINGS : IPlugInSettings
        where MASTER : IPlugIn<PLUGINSETTINGS>
    {
        public PluginPropertyPageBase(MASTER plugInMain) 
        {
            // The page edits the plug-in's current settings object taken here, and OnApply hands
            // that same reference back to SaveEditSettings.
            this.editedSettings = plugInMain.PlugInSettings;

            this.plugInMain = plugInMain;

            DataChanged = false;
            this.AutoScroll = true;
        }

        protected MASTER plugInMain { get; set; }

        protected PLUGINSETTINGS editedSettings { get; set; }

        public bool CanBeDisabled { get { return plugInMain.CanBeDisabled; } }

        private bool _IsDisabled;
        /// <summary>
        /// The page's view of whether the plug-in is switched off: LoadData sets it from the
        /// settings and FlushData writes its inverse to Enabled.
        /// </summary>
        public bool IsDisabled 
        { 
            get { return _IsDisabled; }
            set 
            {
                // A true request is kept only when CanBeDisabled is true: value true with
                // CanBeDisabled false stores false, and value false always stores false.
                if (CanBeDisabled & value)
                    _IsDisabled = true; 
                else
                    _IsDisabled = false; 
            }
        }

        public virtual bool CanBeDocumentProfileDependent { get { return plugInMain.CanBeDocumentDependent; } }

        public bool IsDocumentProfileDependent
        { 
            get 
            {
                // Reports the plug-in's own flag only when the page allows profile dependence, so
                // a derived page that overrides CanBeDocumentProfileDependent to false forces this
                // to false.
                if (CanBeDocumentProfileDependent)
                    return plugInMain.IsDocumentProfileDependent;
                else 
                    return false;
            }
        }

        /// <summary>
        /// Each read builds a new handler that passes a checkbox's Checked state to the plug-in's
        /// ChangeGlobalFlag; the sender must be a CheckBox or the cast throws.
        /// </summary>
        public EventHandler RepondToGlobalOptionCheckChange
        {
            get 
            {
                return  new EventHandler(
                    (sender, e) => 
                    {
                        var isChecked = ((CheckBox)sender).Checked;

                        plugInMain.ChangeGlobalFlag(isChecked);
                    }
                );
            }
        }

        public override void OnInit()
        {
            LoadLanguageDependentResources(plugInMain.ScanToPDFInstance.Localiser);

            // Any exception from LoadData is shown in a stop box and, when error tracing is on,
            // traced under the plug-in's name; it is not rethrown.
            try
            {
                LoadData();
            }
            catch (Exception x)
            {
                // Concatenating a null InnerException adds nothing, so the message then ends with
                // a trailing space.
                string s = x.Message + " " + x.InnerException;

                plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Stop, s, null);

                if (((Vallator.ITracer)plugInMain.ScanToPDFInstance).TraceSwitch.TraceError)
                    ((Vallator.ITracer)plugInMain.ScanToPDFInstance).WriteLine(plugInMain.Name, s);
            }
        }

		public override void OnSetActive()
		{
            // Runs each time the page is activated, passing this page and the plug-in's help-table
            // stream to the UI's help set-up.
            plugInMain.ScanToPDFInstance.ScanToPDFUI.InitialiseHelpTopics(this, null, plugInMain.HelpTableResourceStream);
		}

        public override void OnApply()
        {
            // FlushData must run first so the controls' values, including the enabled flag, are in
            // editedSettings before it is saved.
            FlushData();

            plugInMain.SaveEditSettings(editedSettings); 
        }

        protected bool DataLoaded { get; set; }

        /// <summary>
        /// Set by every FlushData call regardless of whether any value actually differs.
        /// </summary>
        protected bool DataChanged { get; set; }

        /// <summary>
        /// Lets callers skip flushing a page whose data was never loaded.
        /// </summary>
        public bool ShouldFlush { get { return DataLoaded; } }

        public virtual void LoadData()
        {
            DataLoaded = true;

            // If the settings say disabled but the plug-in cannot be disabled, the IsDisabled
            // setter drops the request and the page shows it as enabled.
            IsDisabled = !editedSettings.Enabled;
        }

        public virtual void FlushData()
        {
            DataChanged = true;

            PLUGINSETTINGS settings = editedSettings;
            // As a result, a plug-in that cannot be disabled is always written back with Enabled
            // true.
            settings.Enabled = !IsDisabled;
        }

        /// <summary>
        /// Explicit interface member exposing the control's own IsDisposed through
        /// IScanToPDFPropertyPage.
        /// </summary>
        bool IScanToPDFPropertyPage.IsDisposed { get { return this.IsDisposed; } }
    }

    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    class ListViewColumnSorter : System.Collections.IComparer
    {
        /// <summary>
        /// Compares the two specified values
        /// </summary>
        internal Comparison Comparison { get; set; }

        /// <summary>
        /// Specifies the column to be sorted
        /// </summary>
        internal int SortColumn { get; set; }
        /// <summary>
        /// Specifies the order in which to sort (i.e. 'Ascending').
        /// </summary>
        internal SortOrder Order { get; set; }
        /// <summary>
        /// Case insensitive comparer object
        /// </summary>
        private System.Collections.CaseInsensitiveComparer objectCompare;

        /// <summary>
        /// Class constructor.  Initializes various elements
        /// </summary>
        internal ListViewColumnSorter(Comparison comparison)
        {
            this.Comparison = comparison;
            // Initialize the column to '0'
            SortColumn = 0;

            // Initialize the sort order to 'none'
            Order = SortOrder.None;

            // Initialize the CaseInsensitiveComparer object
            objectCompare = new System.Collections.CaseInsensitiveComparer();
        }

        /// <summary>
        /// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
        /// </summary>
        /// <param name="x">First object to be compared</param>
        /// <param name="y">Second object to be compared</param>
        /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
        public int Compare(object x, object y)
        {
            int compareResult = 0;
            ListViewItem listviewX, listviewY;

            // Cast the objects to be compared to ListViewItem objects
            listviewX = (ListViewItem)x;
            listviewY = (ListViewItem)y;

            // Date mode: if either cell fails DateTime.TryParse, compareResult stays 0 and the two
            // rows count as equal.
            if(Comparison == Comparison.Date)
            {
                string dateString1 = listviewX.SubItems[SortColumn].Text,
                   dateString2 = listviewY.SubItems[SortColumn].Text;

                DateTime dt1, dt2;

                if (DateTime.TryParse(dateString1, out dt1) &&
                   DateTime.TryParse(dateString2, out dt2))
                {
                    // Compare the two items
                    compareResult = DateTime.Compare(dt1, dt2);
                }

            }
            else if(Comparison == Comparison.Product)
            {
                string string0 = listviewX.SubItems[SortColumn].Text;
                string string1 = listviewY.SubItems[SortColumn].Text;

                try
                {
                    // Keeps the text before the first space and strips STPDF, so "STPDF12 Pro"
                    // gives 12 and sorts before "STPDF100 Pro" (100), whereas plain text would put
                    // 100 first.
                    string0 = string0.Substring(0, string0.IndexOf(' '));
                    string0 = string0.Replace("STPDF", "");
                    string1 = string1.Substring(0, string1.IndexOf(' '));
                    string1 = string1.Replace("STPDF", "");

                    var i0 = int.Parse(string0);
                    var i1 = int.Parse(string1);
                    compareResult = i0.CompareTo(i1);
                }
                catch
                {
                    // Reached when a text has no space (IndexOf returns -1 and Substring throws)
                    // or the code is not numeric; if the second text fails, the first has already
                    // been cut and stripped before this comparison.
                    compareResult = objectCompare.Compare(
                        string0,
                        string1);
                }
            }
            else
            {
                // Compare the two items
                compareResult = objectCompare.Compare(listviewX.SubItems[SortColumn].Text, listviewY.SubItems[SortColumn].Text);
            }

            // Calculate correct return value based on object comparison
            if (Order == SortOrder.Descending)
            {
                // Descending flips the sign; SortOrder.None is handled the same as ascending.
                return -compareResult;
            }
            else
            {
                return compareResult;
            }
        }
    }

    /// <summary>
    /// One plug-in entry: identity (Key, Name, Path), display data (title, icon index, description)
    /// and, once set from outside, its property page and runtime plug-in object.
    /// </summary>
    public class PluginHolder
    {
        private string _AssemblyTitle;

        private AssemblyName assemblyName;

        /// <summary>
        /// Every constructor chains here, so Key, Name and ResourceReferenceName start empty and
        /// ImageIndex starts at -1 (no icon).
        /// </summary>
        private PluginHolder()
        {
            // Init to Null
            ScanToPDFPlugIn = null;
            Key = string.Empty; // so can never be null
            Name = string.Empty; // so can never be null
            Path = null;
            ImageIndex = -1;
            ResourceReferenceName = string.Empty; // so can never be null
            ModuleType = ModuleType.Internal;
        }

        /// <summary>
        /// Built-in entry with no module file: Name equals the key, the display name is both
        /// description and resource name, and it counts as loaded; assemblyName stays null, so
        /// Version is null.
        /// </summary>
        internal PluginHolder(string key, string displayName, int imageIndex)
            : this()
        {
            Key = key;
            Name = key;
            Description = displayName;
            ResourceReferenceName = displayName;
            ImageIndex = imageIndex;
            Loaded = true;
        }

        internal PluginHolder(ILocaliser localiser, ModuleType moduleType, string path, ImageList imList, System.Drawing.Size iconSize)
            : this()
        {
            Path = path;
            ModuleType = moduleType;

            Valid = false;
            ImageIndex = -1;

            // When the path is empty or the file is missing, only Path and ModuleType are set and
            // Valid stays false.
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                // The resolver is attached only while the file is inspected and is removed
                // afterwards even on failure, because the catch below swallows the exception
                // before the removal line.
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += CurrentDomain_ReflectionOnlyAssemblyResolve;

                try
                {
                    assemblyName = AssemblyName.GetAssemblyName(path);

                    Name = assemblyName.Name;

                    // Key is the lower-cased file name without extension, e.g. "Foo.DLL" gives
                    // "foo".
                    Key = System.IO.Path.GetFileNameWithoutExtension(Path).ToLower();

                    ResourceReferenceName = Name;

                    // Set once the assembly name is read, so a later failure in the attribute or
                    // icon steps still leaves the entry valid.
                    Valid = true;
                    IList<CustomAttributeData> attribs = CustomAttributeData.GetCustomAttributes(Assembly.ReflectionOnlyLoadFrom(path));
                    if (attribs != null)
                    {
                        foreach (CustomAttributeData data in attribs)
                        {
                            // Matches the title attribute by the text form of its data; if several
                            // match, the last one wins.
                            if (data.ToString().StartsWith("[System.Reflection.AssemblyTitleAttribute("))
                            {
                                _AssemblyTitle = data.ConstructorArguments[0].Value.ToString();
                            }
                        }
                    }

                    // Icon failures are swallowed at two levels, leaving ImageIndex -1 and Icon
                    // null without affecting Valid.
                    try
                    {
                        using (IconExtractor ie = new IconExtractor(path))
                        {
                            if (ie.IconCount >= 1)
                            {
                                System.Drawing.Icon icon0 = ie.GetIcon(0);
                                if (icon0 != null)
                                {
                                    // Asks for the requested size at 32-bit depth and falls back
                                    // to the first extracted icon when no sized variant exists.
                                    System.Drawing.Icon icon1 = GetPreferedIcon(icon0, iconSize, 32);
                                    if (icon1 == null)
                                        icon1 = icon0;

                                    try
                                    {
                                        imList.Images.Add(icon1);
                                        // The image was just appended, so its index is the last
                                        // one in the list passed in.
                                        ImageIndex = imList.Images.Count - 1;
                                        Icon = imList.Images[ImageIndex];
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                catch (Exception e)
                {
                    if (ScanToPDF.Core.ScanToPDFCore.StaticTraceSwitch.TraceError)
                        ScanToPDF.Core.ScanToPDFCore.StaticWriteLine(String.Format("Exception thrown creating PluginHolder\n{0}", e.Message));
                }

                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= CurrentDomain_ReflectionOnlyAssemblyResolve;
            }
        }

        // The older plug-in page's form: an optional module with its own image list; Enabled is Loaded.
        internal PluginHolder(string path, System.Drawing.Size iconSize)
            : this(null, ModuleType.Optional, path, new ImageList { ImageSize = iconSize, ColorDepth = ColorDepth.Depth32Bit }, iconSize)
        {
        }

        /// <summary>
        /// Returns null when a dependency cannot be loaded reflection-only, so resolution of that
        /// name fails.
        /// </summary>
        private static Assembly CurrentDomain_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args)
        {

            Assembly loadedAssembly = null;
            try
            {
                loadedAssembly = Assembly.ReflectionOnlyLoad(args.Name);
            }
            catch
            {
            }

            return loadedAssembly;
        }

        internal string ResourceReferenceName { get; private set; }

        internal string DisplayName
        {
            get
            {
                // Prefers the assembly title read from the file's attributes; otherwise uses Name,
                // which is the assembly name or the key.
                if (!string.IsNullOrEmpty(_AssemblyTitle)) return _AssemblyTitle;
                return Name;
            }
        }

        /// <summary>
        /// Property ModuleType.
        /// </summary>
        internal ModuleType ModuleType { get; set; }

        internal string Key { get; private set; }
        internal string Name { get; set; }
        internal string Path { get; private set; }
        internal int ImageIndex { get; set; }
        internal bool Valid { get; private set; }

        internal bool Removable { get { return ModuleType == ModuleType.Optional; } }

        internal bool Loaded { get; set; }

        internal bool Enabled { get { return Loaded; } set { Loaded = value; } }

        internal System.Drawing.Image Icon { get; private set; }

        internal bool CanBeDisabled
        {
            get 
            {
                // True only for an optional, loaded module whose property page exists and itself
                // reports that it can be disabled.
                if (ModuleType != ModuleType.Optional) 
                    return false;

                if (!Loaded || PropertyPage == null) 
                    return false;

                switch (ModuleType)
                {
                    case UI.ModuleType.Optional:
                        return ((IScanToPDFPropertyPage)PropertyPage).CanBeDisabled;
                    default:
                        break;
                }

                return false;
            }
        }
        
        public bool IsFree
        {
            get
            {
                // True only for two fixed module names, compared case-sensitively.
                return (Name == "DocumentVisualisation" || Name == "PDFImport");
            }
        }

        internal bool IsDisabled
        {
            get
            {
                if (!CanBeDisabled || PropertyPage == null) return false;

                return ((IScanToPDFPropertyPage)PropertyPage).IsDisabled;
            }
            set
            {
                // A disable request is dropped when the entry cannot be disabled, while enabling
                // is always forwarded; the page also receives OnDisabledChanged with the requested
                // value.
                if (value && !CanBeDisabled)
                    return;

                if (PropertyPage != null)
                {
                    ((IScanToPDFPropertyPage)PropertyPage).IsDisabled = value;
                    PropertyPage.OnDisabledChanged(value);
                }
            }
        }

        /// <summary>
        /// Shared by all holders; RelativePath converts Path against this base folder.
        /// </summary>
        public static string PathRelativeTo { get; set; }

        public ScanToPDF.Plugin.IPropertyPage PropertyPage { get; set; }

        public ScanToPDF.Core.ScanToPDFPlugIn ScanToPDFPlugIn { get; set; }

        internal string NameAndVersion
        {
            get
            {
                // When Version is null this gives the name followed by a trailing space.
                return Name + " " + Version;
            }
        }

        internal string RelativePath { get { return Vallator.Core.GlobalHelper.AbsoluteToRelativePath(PathRelativeTo, Path); } }

        internal string Version
        {
            get
            {
                // assemblyName is only set by a successful file inspection.
                if (assemblyName != null)
                    return assemblyName.Version.ToString();

                return null;
            }
        }

        internal string Description { get; set; }

        /// <summary>
        /// Tries the requested size, then 64, 48 and 32 pixels, skipping any size equal to the
        /// request: asking for 48×48 tries 48, 64, then 32. Returns null if none of these sizes is
        /// found.
        /// </summary>
        private System.Drawing.Icon GetPreferedIcon(System.Drawing.Icon icon0, System.Drawing.Size iconSize, int bitDepth)
        {
            var icon1 = IconExtractor.GetSpecificIcon(
                icon0,
                iconSize, bitDepth);
            if (icon1 == null && iconSize != new System.Drawing.Size(64, 64))
            {
                icon1 = IconExtractor.GetSpecificIcon(
                icon0,
                new System.Drawing.Size(64, 64), bitDepth);
            }
            if (icon1 == null && iconSize != new System.Drawing.Size(48, 48))
            {
                icon1 = IconExtractor.GetSpecificIcon(
                icon0,
                new System.Drawing.Size(48, 48), bitDepth);
            }
            if (icon1 == null && iconSize != new System.Drawing.Size(32, 32))
            {
                icon1 = IconExtractor.GetSpecificIcon(
                icon0,
                new System.Drawing.Size(32, 32), bitDepth);
            }
            return icon1;
        }

        /// <summary>
        /// Method ToString.
        /// </summary>
        public override string ToString()
        {
            // Gives the name and the Loaded flag, e.g. "Foo True".
            return Name + " " + Loaded;
        }
    }
}
