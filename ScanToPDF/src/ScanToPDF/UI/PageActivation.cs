/*
 * Shows the product serial number and a checkable, grouped list of activation keys, unlicensed
 * modules, a floating licence server and module comments, and lets the user add, import, remove
 * and export keys. Keys arrive through the Add dialog, an XML file picked in a dialog, or an XML
 * file dropped on the page. All three routes go through AddKeys, which calls AddActivationKey for
 * each key, tallies the outcomes and reloads the list, and then DisplayKeyAdditionResult reports
 * the tally. Removals update the core's licence object first and then rebuild the list from it.
 * The groups that the Remove menu and the add methods read are created in OnInit's
 * SetupActivations, so OnInit has to run first.
 */
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using ScanToPDFUI.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ScanToPDF.UI
{
    /// <summary>
    /// Implements the options page contract with fixed answers: the page cannot be disabled, is not
    /// tied to a document profile and never asks to be flushed.
    /// </summary>
    internal class PageActivation
        : Vallator.Gui.OptionsDialog.PropertyPage, IScanToPDFPropertyPage, Vallator.Core.Localisation.ILocalisable
    {
        #region Constants

        /// <summary>
        /// Extension appended to the exported licence file name in CopyLicenseToFile.
        /// </summary>
        private const string STR_XmlExt = ".xml";
        /// <summary>
        /// Joined after the localized description and a '|' to form the open-file dialog filter in
        /// ImportKeys.
        /// </summary>
        private const string STR_XmlFilter = "*.xml";

        #endregion Constants

        #region Fields

        // copy button
        private ContextMenuStrip menuCopy;

        /// <summary>
        /// Copy menu entries; their text is empty at construction and is filled in
        /// LoadLanguageDependentResources.
        /// </summary>
        private ToolStripMenuItem menuCopySerialNumberToClipboard;
        private ToolStripMenuItem menuCopyLicensesToFile;

        // add button
        private ContextMenuStrip menuAdd;

        /// <summary>
        /// Add menu entries; both end in AddKeys, one through ActivationDialog and one through an
        /// XML file chosen in a dialog.
        /// </summary>
        private ToolStripMenuItem menuAddManually;
        private ToolStripMenuItem menuImport;

        // remove button
        private ContextMenuStrip menuRemove;

        /// <summary>
        /// Remove menu entries; their Enabled state is recomputed each time the menu opens.
        /// </summary>
        private ToolStripMenuItem menuRemoveKey;
        private ToolStripMenuItem menuRemoveAll;
        private ToolStripItem menuRemoveUnlicensedPlugins;

        // listview grouping
        private ListViewGroup activationsKeysListViewGroup;

        /// <summary>
        /// Created in SetupActivations; the add methods compare the target group by reference to
        /// decide which columns, image and Name a row gets.
        /// </summary>
        private ListViewGroup unlicensedModulesListViewGroup;
        private ListViewGroup licenceServerListViewGroup;
        private ListViewGroup commentListViewGroup;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Keeps the core, main frame and owning options form, builds the three button menus, and
        /// decides whether the buy and register links appear.
        /// </summary>
        internal PageActivation(ScanToPDFCore parentInstance, MainFrame mainFrame, OptionsForm optionsForm)
        {
            // cache the core class
            scanToPDFCore = parentInstance;
            this.mainFrame = mainFrame;

            // set the parent form
            this.parentForm = optionsForm;

            // Created before InitializeComponent because the context menus below are registered in
            // this container, so Dispose releases them with it.
            components = new Container();

            // designer generated controls
            InitializeComponent();

            // link labels
            cmdBuyLinkLabel.LinkClicked += cmdBuyLinkLabel_LinkClicked;
            cmdRegisterLinkLabel.LinkClicked += cmdRegisterLinkLabel_LinkClicked;

            // copy menu
            {
                menuCopy = new ContextMenuStrip(components);
                // The third argument is the click handler; the empty text is replaced once
                // localized resources load.
                menuCopySerialNumberToClipboard = new ToolStripMenuItem(string.Empty, null, CopySerialNumberToClipboard);
                menuCopyLicensesToFile = new ToolStripMenuItem(string.Empty, null, CopyLicenseToFile);
                menuCopy.Items.AddRange(new ToolStripItem[] { menuCopySerialNumberToClipboard, menuCopyLicensesToFile });
                this.cmdCopy.ContextMenuStrip = menuCopy;
            }

            // add menu
            {
                menuAdd = new ContextMenuStrip(components);
                menuAddManually = new ToolStripMenuItem(string.Empty, null, AddManualKey);
                menuImport = new ToolStripMenuItem(string.Empty, null, ImportKeys);
                menuAdd.Items.AddRange(new ToolStripItem[] { menuAddManually, menuImport });
                this.cmdAdd.ContextMenuStrip = menuAdd;
            }

            // remove menu
            {
                menuRemove = new ContextMenuStrip(components);
                menuRemoveKey = new ToolStripMenuItem(string.Empty, null, RemoveKey);
                menuRemoveAll = new ToolStripMenuItem(string.Empty, null, RemoveAllKeys);
                menuRemoveUnlicensedPlugins = new ToolStripMenuItem(string.Empty, null, RemoveUnlicensedPlugins);
                menuRemove.Items.AddRange(new ToolStripItem[] { menuRemoveKey, menuRemoveAll, menuRemoveUnlicensedPlugins });
                this.cmdRemove.ContextMenuStrip = menuRemove;
                // Each entry is enabled when the menu opens. Removing selected keys needs at least
                // one checked row, removing all needs any row in the keys group, and removing
                // plugins needs any row in the unlicensed group.
                menuRemove.Opening +=
                    (sender, e) =>
                    {
                        menuRemoveKey.Enabled = activationListView.CheckedIndices.Count > 0;
                        menuRemoveAll.Enabled = activationsKeysListViewGroup.Items.Count > 0;
                        menuRemoveUnlicensedPlugins.Enabled = unlicensedModulesListViewGroup.Items.Count > 0;
                    };
            }

            // Starts as hidden. If the internal value is missing or cannot be converted to a
            // boolean, the exception is swallowed and both links stay hidden.
            bool hideAboutMarketing = true;
            try
            {
                hideAboutMarketing = Convert.ToBoolean(scanToPDFCore.GetInternalValue("<=HideAboutMarketingButtons"));
            }
            catch
            {
            }

            if (hideAboutMarketing)
            {
                this.cmdBuyLinkLabel.Visible = false;
                this.cmdBuyLinkLabel.Enabled = false;
                this.cmdRegisterLinkLabel.Visible = false;
                this.cmdRegisterLinkLabel.Enabled = false;
            }
            else
            {
                // The product name is the single format argument, so it fills the caption's first
                // placeholder; an empty caption hides and disables the link instead.
                LoadControlText(this.cmdBuyLinkLabel, "Dialog.About.Buy", scanToPDFCore.VallatorProductName);

                // Without plugin handling the register link still gets its text, but it is then
                // forced hidden after LoadControlText has made it visible.
                if (!scanToPDFCore.ActivationEventArgs.JobDoneByPlugIn)
                {
                    LoadControlText(this.cmdRegisterLinkLabel, "Dialog.About.Register", null);
                    this.cmdRegisterLinkLabel.Visible = false;
                }
                else
                {
                    // With plugin handling the link is shown only when a floating licence action
                    // exists, and clicking it then runs that action.
                    if (scanToPDFCore.ActivationEventArgs.FloatingLicenseAction != null)
                    {
                        LoadControlText(this.cmdRegisterLinkLabel, "Dialog.About.FloatingLicenseAction", null);
                    }

                    this.cmdRegisterLinkLabel.Visible = (scanToPDFCore.ActivationEventArgs.FloatingLicenseAction != null);
                }
            }
        }

        #endregion Constructors

        #region Properties

        #region UI

        /// <summary>
        /// Localized page title, used as the caption of message boxes and of the import file
        /// dialog.
        /// </summary>
        private string Title => scanToPDFCore.Localiser.ResourceString("Module._Activation.ShortDescription");

        #endregion UI

        #region ScanToPDFCore Full Specification

        private ScanToPDFCore scanToPDFCore { get; set; }

        #endregion ScanToPDFCore Full Specification

        #region IScanToPDFPropertyPage Interface

        public bool CanBeDisabled => false;

        /// <summary>
        /// Always reports enabled; assignments are ignored.
        /// </summary>
        public bool IsDisabled { get => false; set { } }

        public bool CanBeDocumentProfileDependent => false;

        public bool IsDocumentProfileDependent => false;

        public EventHandler RepondToGlobalOptionCheckChange => null;

        public bool ShouldFlush => false;

        #endregion IScanToPDFPropertyPage Interface

        #region Parent Form

        private OptionsForm parentForm
        {
            get;
            set;
        }

        #endregion Parent Form

        #region MainFrame

        private MainFrame mainFrame
        {
            get;
            set;
        }

        #endregion MainFrame

        #endregion Properties

        #region Methods

        #region Inherited Methods

        #region Dispose

        /// <summary>
        /// Disposes the container that holds the three context menus, then lets the base class
        /// dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Initialise

        /// <summary>
        /// Builds the columns and groups, shows the serial number, and attaches drag handlers to
        /// the page, the owning form and each direct child control, so a file dropped over any of
        /// them reaches this page. A drop only happens while AllowDrop is set, and OnSetActive and
        /// OnSetInactive switch it on and off.
        /// </summary>
        public override void OnInit()
        {
            SuspendLayout();

            this.SetupActivations();
            LoadData();
            UpdateCmdRemovedEnabled();

            DragEnter += ActivationDragEnter;
            DragDrop += ActivationDropFiles;
            parentForm.DragEnter += ActivationDragEnter;
            parentForm.DragDrop += ActivationDropFiles;

            foreach (Control ctrl in Controls)
            {
                ctrl.DragEnter += ActivationDragEnter;
                ctrl.DragDrop += ActivationDropFiles;
            }

            ResumeLayout();
        }

        /// <summary>
        /// Fills in localized text for the label, the three buttons and all seven menu entries.
        /// When localiser is null, only the base handling runs and the texts stay as they were.
        /// </summary>
        public override void LoadLanguageDependentResources(Vallator.Core.Localisation.ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);

            if (localiser != null)
            {
                labelSerialNumber.Text = localiser.ResourceString("Dialog.About.SerialNumber");
                cmdCopy.Text = localiser.ResourceString("Standard.CmdCopy");
                cmdRemove.Text = localiser.ResourceString("Standard.CmdRemoveText");
                cmdAdd.Text = localiser.ResourceString("Standard.CmdAddText");

                menuCopySerialNumberToClipboard.Text = localiser.ResourceString("Dialog.Activation.CopySerialNumberToClipboard");
                menuCopyLicensesToFile.Text = localiser.ResourceString("Dialog.Activation.CopyLicenseToFile");
                menuAddManually.Text = localiser.ResourceString("Dialog.Activation.AddManualKey");
                menuImport.Text = localiser.ResourceString("Dialog.Activation.ImportLicenseFile");
                menuRemoveKey.Text = localiser.ResourceString("Dialog.Activation.RemoveSelectKeys");
                menuRemoveAll.Text = localiser.ResourceString("Dialog.Activation.RemoveAllKeys");
                menuRemoveUnlicensedPlugins.Text = localiser.ResourceString("Dialog.Activation.RemoveUnlicensedPlugins");
            }
        }

        #endregion Initialise

        #region Page Activation

        /// <summary>
        /// Each time the page is shown, it re-registers help topics, tells the rest of the UI that
        /// this page is selected, refreshes the Remove button and turns on dropping.
        /// </summary>
        public override void OnSetActive()
        {
            // help initialisation
            this.scanToPDFCore.ScanToPDFUI.InitialiseHelpTopics(this);

            // broadcast updated info
            this.scanToPDFCore.BroadcastUICommand(UICommand.ActivationPageSelected);
            this.UpdateCmdRemovedEnabled();

            // enable drag & drop
            this.RegisterDragDrop(true);
        }

        /// <summary>
        /// With AllowDrop off, dragged files are refused while another page is shown, even though
        /// the drag handlers stay attached.
        /// </summary>
        public override void OnSetInactive()
        {
            // disable drag & drop
            this.RegisterDragDrop(false);

            // Load keywords for help button selection
            this.scanToPDFCore.ScanToPDFUI.InitialiseHelpTopics(this);
        }

        /// <summary>
        /// Applying the options saves licence data through FlushData.
        /// </summary>
        public override void OnApply()
        {
            FlushData();
        }

        #endregion Page Activation

        #endregion Inherited Methods

        #region Drag and Drop

        /// <summary>
        /// Sets AllowDrop on the page, the owning form and each direct child; nested controls keep
        /// their own setting.
        /// </summary>
        private void RegisterDragDrop(bool flag)
        {
            AllowDrop = flag;
            parentForm.AllowDrop = flag;
            foreach (Control ctrl in this.Controls)
            {
                ctrl.AllowDrop = flag;
            }
        }

        #endregion Drag and Drop

        #region Data

        /// <summary>
        /// Shows only the serial number; within this class the key list is filled through
        /// ReloadActivations.
        /// </summary>
        public void LoadData()
        {
            serialNumberTextBox.Text = scanToPDFCore.ActivationEventArgs.SerialNo;
            UpdateCmdRemovedEnabled();
        }

        /// <summary>
        /// Saves licence data only when the serial number is fixed. The global licence file is
        /// tried first and the local one only if that fails. The error message names the path
        /// reported by the second attempt, and the message is written to the trace only when info
        /// tracing is on.
        /// </summary>
        public void FlushData()
        {
            if (scanToPDFCore.ActivationEventArgs.FixedSerialNo)
            {
                string resultPath = string.Empty;
                if (!scanToPDFCore.SaveLicenceData(scanToPDFCore.GlobalLicenceFilePath, out resultPath))
                {
                    if (!scanToPDFCore.SaveLicenceData(scanToPDFCore.LocalLicenceFilePath, out resultPath))
                    {
                        string message = scanToPDFCore.Localiser.ResourceString("Error.CannotSaveLicenceData", resultPath);
                        if (scanToPDFCore.TraceSwitch.TraceInfo)
                        {
                            scanToPDFCore.WriteLine(message);
                        }
                        scanToPDFCore.MessageBox(MessageBoxType.Error, message);
                    }
                }
            }
        }

        #endregion Data

        #region Control Text

        /// <summary>
        /// Looks up the caption for resourcekey. An empty caption hides and disables the control;
        /// otherwise the control gets the text and is shown and enabled. Passing a literal null for
        /// p skips formatting, so the caption is used as is. Otherwise the arguments fill the
        /// caption's placeholders, for example caption 'Buy {0}' with argument 'X' gives 'Buy X'.
        /// </summary>
        private void LoadControlText(Control ctrl, string resourcekey, params object[] p)
        {
            string caption = scanToPDFCore.Localiser.ResourceString(resourcekey);
            if (string.IsNullOrEmpty(caption))
            {
                ctrl.Visible = false;
                ctrl.Enabled = false;
            }
            else
            {
                if (p != null)
                {
                    ctrl.Text = string.Format(caption, p);
                }
                else
                {
                    ctrl.Text = caption;
                }
                ctrl.Visible = true;
                ctrl.Enabled = true;
            }
        }

        #endregion Control Text

        #region Activation

        /// <summary>
        /// Sets up a details view with checkboxes and fixed headers, loads the status images and
        /// creates the four groups. Selection is cancelled on every change, so the checkboxes are
        /// the only way to mark rows for removal.
        /// </summary>
        private void SetupActivations()
        {
            activationListView.View = View.Details;
            activationListView.HideSelection = true;
            activationListView.FullRowSelect = false;
            activationListView.MultiSelect = false;
            activationListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            activationListView.AllowColumnReorder = false;
            activationListView.CheckBoxes = true;

            // load in the resource images
            Size imageSize = new Size(16, 16);
            // Images are loaded per KeyStatusEnum value; rows use index 0 or 1 to show a key's
            // status.
            List<Image> imgList = this.scanToPDFCore.Resourcer.GetImageList("KeyStatus", typeof(KeyStatusEnum), imageSize);
            if (imgList != null)
            {
                activationListView.SmallImageList = WinformsHelper.GetImageListFromListOfImages(imgList, imageSize);
            }

            activationListView.Items.Clear();
            activationListView.Columns.Add(scanToPDFCore.Localiser.ResourceString("Dialog.About.Keys.Module"), 375, HorizontalAlignment.Left);
            activationListView.Columns.Add(scanToPDFCore.Localiser.ResourceString("Dialog.About.Keys.Activation"), 255, HorizontalAlignment.Left);
            // A width of -2 lets the list view size this last column automatically instead of
            // using a fixed pixel width.
            activationListView.Columns.Add(scanToPDFCore.Localiser.ResourceString("Dialog.About.Keys.Status"), -2, HorizontalAlignment.Left);

            // The first argument is the group's key and the second is its localized header text.
            this.activationsKeysListViewGroup = new ListViewGroup("ACT", scanToPDFCore.Localiser.ResourceString("Dialog.About.Group.ActivationKeys"));
            this.unlicensedModulesListViewGroup = new ListViewGroup("UNLIC", scanToPDFCore.Localiser.ResourceString("Dialog.About.Group.UnlicensedModules"));
            this.licenceServerListViewGroup = new ListViewGroup("LICSERV", scanToPDFCore.Localiser.ResourceString("Dialog.About.Group.LicenseServer"));
            this.commentListViewGroup = new ListViewGroup("COMMENT", scanToPDFCore.Localiser.ResourceString("Dialog.About.Group.Comments"));

            activationListView.Groups.AddRange(new ListViewGroup[] { activationsKeysListViewGroup, unlicensedModulesListViewGroup, licenceServerListViewGroup, commentListViewGroup });

            activationListView.ItemSelectionChanged +=
                (sender, e) =>
                {
                    // Any row that becomes selected is deselected at once, which keeps the
                    // highlight off rows.
                    if (e.IsSelected)
                        e.Item.Selected = false;
                };
        }

        /// <summary>
        /// Appends rows in five passes. External entries and licence modules go into the keys
        /// group. An expired-trial row and unlicensed plugins go into the unlicensed group. The
        /// floating licence server gets its own group, and module comments go into the comments
        /// group. Existing rows are not cleared, so ReloadActivations clears them first.
        /// </summary>
        private void LoadActivations()
        {
            List<string> serialNumbers = scanToPDFCore.GetExternalModuleNames();
            if (serialNumbers != null)
            {
                foreach (string serialAndDesc in serialNumbers)
                {
                    // Entries are tab-separated. With five or more fields, fields 0 to 3 are
                    // module, licensee, activation and status text, and field 4 is a boolean;
                    // 'M\tL\tK\tS\tTrue' gives a row named K with image 1. With fewer fields the
                    // whole string goes in the first column and the row gets an empty Name, so
                    // RemoveKeys skips it.
                    string[] s = serialAndDesc.Split(new char[] { '\t' });
                    if (s.Length > 4)
                    {
                        bool status = false;
                        // A field that does not parse as a boolean leaves status false, which
                        // gives image 0.
                        bool.TryParse(s[4], out status);

                        AddLicenceToListview(s[0], s[1], s[2], s[3], status, activationsKeysListViewGroup);
                    }
                    else
                    {
                        AddLicenceToListview(serialAndDesc, "", "", "", false, activationsKeysListViewGroup);
                    }
                }
            }

            foreach (ScanToPDFModule module in scanToPDFCore.ScanToPDFLicence.DisplayActivationModules)
            {
                AddModuleToListview(module, activationsKeysListViewGroup);
            }

            ScanToPDFEdition ed = scanToPDFCore.ScanToPDFLicence.Edition;
            // Starts positive, so only a Trial edition can fail the days test below.
            int daysLeft = 99;
            if (ed == ScanToPDFEdition.Trial)
            {
                daysLeft = scanToPDFCore.ScanToPDFLicence.DaysRemaining;
            }

            // Because daysLeft stays 99 for every edition except Trial, this row is added only for
            // a Trial whose DaysRemaining is 0 or less; a Trial with 5 days left adds nothing.
            if (!((ed == ScanToPDFEdition.SingleLicence)
                || (ed == ScanToPDFEdition.SiteLicence)
                || (ed == ScanToPDFEdition.SitePlus1YearSoftwareWarrantyAndRenewalsAndSupport)
                || (daysLeft > 0)))
            {
                // This module only produces a row in the unlicensed group; it is not passed to the
                // licence's Add here.
                ScanToPDFModule module = new ScanToPDFModule(
                    scanToPDFCore.ScanToPDFLicence,
                    scanToPDFCore.ActivationEventArgs.SerialNo,
                    (int)ScanToPDFEdition.Trial,
                    scanToPDFCore.ScanToPDFLicence.LicenceeName,
                    string.Empty,
                    string.Empty);
                AddModuleToListview(module, unlicensedModulesListViewGroup);
            }

            // Only plugins found to be unlicensed produce a row; AddUnlicensedPluginToListview
            // makes that test.
            foreach (ModuleEventArgs module in scanToPDFCore.ScanToPDFLicence.GetUnlicensedModules())
            {
                AddUnlicensedPluginToListview(module, unlicensedModulesListViewGroup);
            }

            // For the server group, AddModuleToListview uses the module's ModuleActivation as the
            // row text and leaves the second column blank.
            if (!string.IsNullOrEmpty(scanToPDFCore.ActivationEventArgs.FloatingLicenseServer))
            {
                string name = string.Empty;
                string fileName = string.Empty;
                ScanToPDFModule module = new ScanToPDFModule(scanToPDFCore.ScanToPDFLicence, scanToPDFCore.ActivationEventArgs.FloatingLicenseServer, 0, name, scanToPDFCore.ActivationEventArgs.FloatingLicenseServer, fileName);
                AddModuleToListview(module, licenceServerListViewGroup);
            }

            // Every module is offered, but only named modules with a comment produce a row.
            foreach (ModuleEventArgs e in scanToPDFCore.ScanToPDFLicence.GetModules())
            {
                AddCommentToListview(e, commentListViewGroup);
            }
        }

        /// <summary>
        /// Adds one row. Only rows in the keys group get a status image, a Name equal to the
        /// activation key (which RemoveByKey later matches) and a third status column.
        /// </summary>
        private void AddLicenceToListview(string licence, string licenseeName, string activation, string moduleLicenceStatusDesc, bool status, ListViewGroup group)
        {
            ListViewItem item = new ListViewItem(licence);
            item.Group = group;

            if (group == activationsKeysListViewGroup)
            {
                item.ImageIndex = (status) ? 1 : 0;
                item.Name = activation;
            }
            item.SubItems.Add(activation);

            if (group == activationsKeysListViewGroup)
            {
                item.SubItems.Add(moduleLicenceStatusDesc);
            }

            activationListView.Items.Add(item);
        }

        /// <summary>
        /// Uses the same column rules as AddLicenceToListview, except in the licence server group,
        /// where the first column is ModuleActivation and the second is blank. Keys-group rows take
        /// image 1 for a valid key and 0 otherwise.
        /// </summary>
        private void AddModuleToListview(ScanToPDFModule module, ListViewGroup group)
        {
            ListViewItem item = null;
            if (group == licenceServerListViewGroup)
            {
                item = new ListViewItem(module.ModuleActivation);
            }
            else
            {
                item = new ListViewItem(scanToPDFCore.GetModuleNames(module));
            }
            item.Group = group;
            if (group == activationsKeysListViewGroup)
            {
                item.ImageIndex = (module.IsValidKey) ? 1 : 0;
                item.Name = module.ModuleActivation;
            }
            if (group == licenceServerListViewGroup)
            {
                item.SubItems.Add(string.Empty);
            }
            else
            {
                item.SubItems.Add(module.ModuleActivation);
            }
            if (group == activationsKeysListViewGroup)
            {
                string licenceStatus = module.ModuleLicenceStatusDesc(scanToPDFCore.Localiser);
                item.SubItems.Add(licenceStatus);
            }

            activationListView.Items.Add(item);
        }

        /// <summary>
        /// Adds a row only when the plugin is unlicensed. A plugin that needs a trial or licence
        /// counts as licensed unless the licence holds neither a permanent valid licence nor a
        /// valid temporary one. Any other requirement is checked with IsModuleLicensed, and an
        /// exception from that call leaves the plugin counted as unlicensed.
        /// </summary>
        private void AddUnlicensedPluginToListview(ModuleEventArgs module, ListViewGroup group)
        {
            string name = module.Name;
            bool status = false;
            ScanToPDFModule.ScanToPDFModuleID modID = module.LicenseRequirementModuleIDs;
            if (modID == ScanToPDFModule.ScanToPDFModuleID.TrialOrLicense)
            {
                status = !scanToPDFCore.ScanToPDFLicence.DoesNotContainAPermanentValidLicenceNorAValidTemporaryOne;
            }
            else
            {
                try
                {
                    status = scanToPDFCore.ScanToPDFLicence.IsModuleLicensed(modID);
                }
                catch
                {
                }
            }
            if (!status)
            {
                ListViewItem item = new ListViewItem(name);
                item.Group = group;
                if (group == activationsKeysListViewGroup)
                {
                    item.ImageIndex = (status) ? 0 : 1;
                }
                // The second column stays blank and the assembly file name goes in the third.
                item.SubItems.Add(string.Empty);
                item.SubItems.Add(module.AssemblyFileName);

                activationListView.Items.Add(item);
            }
        }

        /// <summary>
        /// Comment rows always take image 1 and put the comment in the second column; modules with
        /// no name or no comment are skipped.
        /// </summary>
        private void AddCommentToListview(ModuleEventArgs module, ListViewGroup group)
        {
            if (!string.IsNullOrEmpty(module.Name))
            {
                if (module.HasComment)
                {
                    ListViewItem item = new ListViewItem(module.Name);
                    item.Group = group;
                    item.ImageIndex = 1;
                    item.SubItems.Add(module.Comment);

                    activationListView.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Enabled when the list holds a row in any group; which Remove entries work is decided
        /// when the menu opens.
        /// </summary>
        private void UpdateCmdRemovedEnabled()
        {
            cmdRemove.Enabled = activationListView.Items.Count > 0;
        }

        /// <summary>
        /// Acts only when DragEnter accepted the data with a Copy effect, and imports the first
        /// dropped file.
        /// </summary>
        private async void ActivationDropFiles(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop) && e.Effect == DragDropEffects.Copy)
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                await ImportKeyFile(files[0]);
            }
        }

        /// <summary>
        /// Accepts a drop only for exactly one file with at least one Key under any Activation
        /// element. Validation mode ignores the serial attribute, so a file for another serial is
        /// accepted here but yields no keys on drop, which ends in the no-licence error.
        /// </summary>
        private void ActivationDragEnter(object sender, DragEventArgs e)
        {
            bool any = false;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if ((files != null) && files.Length == 1)
                {
                    string inxml = files[0];
                    List<string> keys = ExtractKeyListFromFile(inxml, scanToPDFCore.ActivationEventArgs.SerialNo, true);
                    any = (keys != null) && keys.Count > 0;
                }
            }
            e.Effect = (any) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// Reads the keys for the current serial number from the file, adds them and reports the
        /// tally. An empty or missing path gives a null list, which AddKeys counts as zero keys and
        /// which ends in an error message.
        /// </summary>
        private async Task ImportKeyFile(string xmlKeyFileToImport)
        {
            string serial = scanToPDFCore.ActivationEventArgs.SerialNo;
            List<string> newKeys = ExtractKeyListFromFile(xmlKeyFileToImport, serial);
            ActivationKeyAdditionResult result = await AddKeys(newKeys);
            DisplayKeyAdditionResult(serial, result);
        }

        /// <summary>
        /// Returns null when the serial number or path is empty or the file does not exist;
        /// otherwise returns a list that may be empty. Validation mode takes every Key under every
        /// Activation and stays silent on load errors. Import mode searches only Activation
        /// elements whose serial attribute equals serialNo and shows load errors. Each key is the
        /// element's untrimmed text.
        /// </summary>
        private List<string> ExtractKeyListFromFile(string path, string serialNo, bool validation = false)
        {
            List<string> keys = null;

            if ((!string.IsNullOrEmpty(serialNo)) && (!string.IsNullOrEmpty(path)) && (File.Exists(path)))
            {
                keys = new List<string>();
                XDocument doc = null;
                try
                {
                    doc = XDocument.Load(path);
                }
                catch (Exception e)
                {
                    if (!validation)
                    {
                        string msg = scanToPDFCore.Localiser.ResourceString("Error.CannotImportLicenceData", e.Message);
                        scanToPDFCore.ScanToPDFUI.MessageBox(MessageBoxType.Error, msg, Title);
                    }
                }
                if (doc != null)
                {
                    IEnumerable<XElement> activations;
                    if (validation)
                    {
                        activations = from r in doc.Descendants(XName.Get("Activation")).Descendants(XName.Get("Key")) select r;
                    }
                    else
                    {
                        activations = from r in doc.Descendants(XName.Get("Activation")).Where(r => (r.Attribute("serial").Value == serialNo))
                                          .Descendants(XName.Get("Key")) select r;
                    }
                    foreach (var activation in activations)
                    {
                        string key = activation.Value;
                        keys.Add(key);
                    }
                }
            }

            return keys;
        }

        /// <summary>
        /// Adds the keys in order and counts the outcomes. OK counts as added, AlreadyExist as
        /// merged, and the three failure states as invalid; Empty is not counted. key and status
        /// end up holding the last key processed. For example, keys [good, duplicate, bad] give
        /// total 3, added 1, merged 1, invalid 1 and status Invalid. The list is reloaded only when
        /// something was added.
        /// </summary>
        private async Task<ActivationKeyAdditionResult> AddKeys(List<string> newKeys)
        {
            int total = 0;
            int added = 0;
            int merged = 0;
            int invalid = 0;
            ActivationKeyAdditionStatus status = ActivationKeyAdditionStatus.OK;
            string key = string.Empty;

            if (newKeys != null && newKeys.Count > 0)
            {
                total = newKeys.Count;
                foreach (string newKey in newKeys)
                {
                    // Trailing whitespace is removed first, so a key ending in a newline is
                    // checked as if it had none.
                    string trimmedKey = newKey.TrimEnd();
                    key = trimmedKey;
                    status = await AddActivationKey(trimmedKey);
                    switch (status)
                    {
                        case ActivationKeyAdditionStatus.OK:
                            added++;
                            break;

                        case ActivationKeyAdditionStatus.AlreadyExist:
                            merged++;
                            break;

                        case ActivationKeyAdditionStatus.Invalid:
                        case ActivationKeyAdditionStatus.AlreadyUsedElsewhere:
                        case ActivationKeyAdditionStatus.CannotVerifyWithServer:
                            invalid++;
                            break;

                        default:
                            break;
                    }
                }
                if (added > 0)
                {
                    ReloadActivations();
                }
            }

            return new ActivationKeyAdditionResult(total, added, merged, invalid, key, status);
        }

        /// <summary>
        /// Picks one message. If any key was added, it shows information and saves all settings.
        /// Else, if every key already existed, it shows information. Otherwise it shows an error
        /// chosen by the last key's status. With [duplicate, bad], neither test passes and the last
        /// status, Invalid, gives the no-licence error; zero keys also ends there.
        /// </summary>
        private void DisplayKeyAdditionResult(string serial, ActivationKeyAdditionResult result)
        {
            bool processed = false;
            string message = null;
            MessageBoxType form = MessageBoxType.Information;

            if (result.total > 0)
            {
                if (result.added > 0)
                {
                    processed = true;
                    form = MessageBoxType.Information;
                    message = scanToPDFCore.Localiser.ResourceString("Activation.LicencesAdded.Message", result.total, result.added);
                    // The owning form saves all settings right after keys are added.
                    parentForm.SaveAllSettings(this, new EventArgs());
                }
                else if (result.total == result.merged)
                {
                    processed = true;
                    form = MessageBoxType.Information;
                    message = scanToPDFCore.Localiser.ResourceString("Activation.LicencesMerged.Message", result.total, result.merged);
                }
            }
            if (!processed)
            {
                processed = true;
                form = MessageBoxType.Error;
                if (result.status == ActivationKeyAdditionStatus.AlreadyUsedElsewhere)
                {
                    message = scanToPDFCore.Localiser.ResourceString("Activation.UniversalAlreadyUsedElsewhere.Error", result.key, serial);
                }
                else if (result.status == ActivationKeyAdditionStatus.CannotVerifyWithServer)
                {
                    message = scanToPDFCore.Localiser.ResourceString("Activation.CannotVerifyWithServer.Error", serial);
                }
                else
                {
                    message = scanToPDFCore.Localiser.ResourceString("Activation.NoLicence.Error", serial);
                }
            }
            if (!string.IsNullOrEmpty(message))
            {
                scanToPDFCore.MessageBox(form, message);
            }
        }

        /// <summary>
        /// Returns Empty for a blank key and AlreadyExist when the licence already holds it.
        /// Otherwise a module is built from the serial number, the key and today's date token, and
        /// an invalid key gives Invalid. Universal keys are also checked with the server before
        /// anything is added. A valid key is shown in the keys group and then added to the licence.
        /// </summary>
        private async Task<ActivationKeyAdditionStatus> AddActivationKey(string activationKey)
        {
            ActivationKeyAdditionStatus result = ActivationKeyAdditionStatus.Empty;
            if (string.IsNullOrWhiteSpace(activationKey))
            {
                result = ActivationKeyAdditionStatus.Empty;
            }
            else if (scanToPDFCore.ScanToPDFLicence.ContainsKey(activationKey))
            {
                result = ActivationKeyAdditionStatus.AlreadyExist;
            }
            else
            {
                ScanToPDFModule module = new ScanToPDFModule(scanToPDFCore.ScanToPDFLicence, scanToPDFCore.ActivationEventArgs.SerialNo, string.Empty, activationKey, scanToPDFCore.TodaysDateSymb);
                if (module.IsValidEnteredKey)
                {
                    if (module.IsUniversalKey)
                    {
                        int validationResult = await scanToPDFCore.ValidateUKeyAsync(activationKey);
                        // Only a positive result lets a universal key through; for example, 1
                        // continues, 0 returns AlreadyUsedElsewhere and -1 returns
                        // CannotVerifyWithServer.
                        if (validationResult <= 0)
                        {
                            if (validationResult == 0)
                            {
                                result = ActivationKeyAdditionStatus.AlreadyUsedElsewhere;
                            }
                            else if (validationResult < 0)
                            {
                                result = ActivationKeyAdditionStatus.CannotVerifyWithServer;
                            }
                            return result;
                        }
                    }
                    AddModuleToListview(module, activationsKeysListViewGroup);
                    scanToPDFCore.ScanToPDFLicence.Add(activationKey, module);
                    result = ActivationKeyAdditionStatus.OK;

                    // Adding a product key of the site, super or single editions removes every
                    // Trial product key through RemoveTemporaryKeys.
                    if (module.IsProduct)
                    {
                        switch (module.Edition)
                        {
                            case ScanToPDFEdition.SiteLicence:
                            case ScanToPDFEdition.Super:
                            case ScanToPDFEdition.SitePlus1YearSoftwareWarrantyAndRenewalsAndSupport:
                            case ScanToPDFEdition.SingleLicence:
                                RemoveTemporaryKeys();
                                break;

                            default:
                                break;
                        }
                    }
                }
                else
                {
                    result = ActivationKeyAdditionStatus.Invalid;
                }
            }

            return result;
        }

        /// <summary>
        /// Removes each key from the licence and the list row whose Name matches. An exception for
        /// one key is swallowed so the remaining keys are still removed. The licence is
        /// consolidated once after all removals, and the Remove button is refreshed.
        /// </summary>
        private void RemoveActivationKeys(List<string> keysToRemove)
        {
            if (keysToRemove != null)
            {
                foreach (string activationKey in keysToRemove)
                {
                    try
                    {
                        scanToPDFCore.ScanToPDFLicence.Remove(activationKey);
                        this.activationListView.Items.RemoveByKey(activationKey);
                    }
                    catch
                    {
                    }
                }

                scanToPDFCore.ScanToPDFLicence.Consolidate();
                this.UpdateCmdRemovedEnabled();
            }
        }

        /// <summary>
        /// Collects the Name of rows in the keys group: every named row when all is true, or only
        /// the checked ones otherwise. Rows with an empty Name, such as external entries without
        /// activation data, are never removed.
        /// </summary>
        private void RemoveKeys(bool all)
        {
            List<string> removeKeys = new List<string>();
            foreach (ListViewItem item in activationsKeysListViewGroup.Items)
            {
                bool remove = (!string.IsNullOrEmpty(item.Name));
                if (remove && !all)
                {
                    remove = item.Checked;
                }
                if (remove)
                {
                    removeKeys.Add(item.Name);
                }
            }
            RemoveActivationKeys(removeKeys);
        }

        /// <summary>
        /// Gathers ModuleActivation of each Trial product module and removes them through the same
        /// path as a user removal.
        /// </summary>
        private void RemoveTemporaryKeys()
        {
            List<string> removeKeys = new List<string>();
            foreach (ScanToPDFModule module in scanToPDFCore.ScanToPDFLicence.DisplayActivationModules)
            {
                if (module.IsProduct)
                {
                    if (module.Edition == ScanToPDFEdition.Trial)
                    {
                        removeKeys.Add(module.ModuleActivation);
                    }
                }
            }
            RemoveActivationKeys(removeKeys);
        }

        /// <summary>
        /// Clears the rows of every group and rebuilds them from the current licence state.
        /// </summary>
        internal void ReloadActivations()
        {
            activationListView.Items.Clear();
            this.LoadActivations();
        }

        #endregion Activation

        #region Licencing

        /// <summary>
        /// Builds a registration e-mail from localized templates. The body holds product, licensee,
        /// serial number, version and install date, followed by the existing activations and one
        /// line per unlicensed module that is a loaded plugin. The mail goes to the main frame's
        /// mailto sender, and a false result shows a mail-client error.
        /// </summary>
        private void SendRegistration()
        {
            string registrationAddress = scanToPDFCore.Localiser.ResourceString("Licence.Request.Address");
            string registrationSubject = scanToPDFCore.Localiser.ResourceString("Licence.Request.Subject", scanToPDFCore.VallatorProductName);

            string bodyTxt = scanToPDFCore.Localiser.ResourceString("Licence.Request.Bodytext",
                        scanToPDFCore.VallatorProductName,
                        scanToPDFCore.ScanToPDFLicence.LicenceeName,
                        scanToPDFCore.ActivationEventArgs.SerialNo,
                        string.Empty,
                        Core.ScanToPDFCore.ProductVersion,
                        scanToPDFCore.InstallDate,
                        string.Empty,
                        string.Empty
                        );

            string pluginsString = string.Empty;
            // Formatted once per plugin with id, name and two empty fields.
            string pluginStrTemplate = scanToPDFCore.Localiser.ResourceString("Licence.Request.Plugins");

            // unlicensed modules
            foreach (ModuleEventArgs unModule in scanToPDFCore.ScanToPDFLicence.GetUnlicensedModules())
            {
                // Is this an ScanToPDFPlugin ?
                if (scanToPDFCore.PlugInCollection.ContainsKey(unModule.Id))
                {
                    // Unlicensed modules not found in the plugin collection are left out of the
                    // list.
                    ScanToPDFPlugIn plugin = scanToPDFCore.PlugInCollection[unModule.Id];
                    if (plugin != null)
                    {
                        string id = plugin.Id;
                        string name = plugin.Name;
                        string accuracy = string.Empty;
                        string description = string.Empty;

                        string str = string.Format(pluginStrTemplate, id, name, accuracy, description);
                        pluginsString += str;
                    }
                }
            }

            string str2 = scanToPDFCore.Localiser.ResourceString("Licence.Request.BodytextPart2", ExistingActivations(), pluginsString, string.Empty, string.Empty);
            bool isContent = mainFrame.SendEmailUsingMailto(registrationAddress, registrationSubject, bodyTxt + str2, null);
            if (!isContent)
            {
                scanToPDFCore.MessageBox(MessageBoxType.Error, scanToPDFCore.Localiser.ResourceString("Error.MailClientLaunch"));
            }
        }

        /// <summary>
        /// Concatenates one formatted template per displayed activation module: module name,
        /// licensee, activation key and localized status.
        /// </summary>
        private string ExistingActivations()
        {
            string resultTxt = string.Empty;

            string strTemplate = scanToPDFCore.Localiser.ResourceString("Licence.Request.Modules");
            foreach (ScanToPDFModule module in scanToPDFCore.ScanToPDFLicence.DisplayActivationModules)
            {
                string modulename = scanToPDFCore.GetModuleNames(module);
                string licensedTo = module.LicenseeName;
                string serialNumber = module.ModuleActivation;
                string licenceTxt = module.ModuleLicenceStatusDesc(scanToPDFCore.Localiser);

                string str = string.Format(strTemplate, modulename, licensedTo, serialNumber, licenceTxt);
                resultTxt += str;
            }

            return resultTxt;
        }

        /// <summary>
        /// Opens a file dialog in the user's documents folder with the XML filter. The returned
        /// path goes straight to ImportKeyFile, where an empty or missing path yields no keys and
        /// an error message.
        /// </summary>
        private async void ImportKeys(object sender, EventArgs e)
        {
            string fileExt = scanToPDFCore.Localiser.ResourceString("Dialog.Activation.XmlKeyFile", scanToPDFCore.VallatorProductName) + "|" + STR_XmlFilter;
            string xmlPath = scanToPDFCore.ScanToPDFUI.OpenFileDialogBrowseForFile(Title, fileExt, Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            await ImportKeyFile(xmlPath);
        }

        /// <summary>
        /// Shows ActivationDialog for the current serial number. Cancel returns without any
        /// message; any other result adds the dialog's ActivationNumbers and reports the tally. The
        /// numbers are read before the dialog is disposed.
        /// </summary>
        private async void AddManualKey(object sender, EventArgs e)
        {
            List<string> newKeys = null;
            string serial = scanToPDFCore.ActivationEventArgs.SerialNo;
            using (ActivationDialog dialog = new ActivationDialog(scanToPDFCore, serial))
            {
                if (dialog.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }
                newKeys = dialog.ActivationNumbers;
            }
            ActivationKeyAdditionResult result = await AddKeys(newKeys);
            DisplayKeyAdditionResult(serial, result);
        }

        /// <summary>
        /// Delegates removal of unlicensed plugins to the owning form.
        /// </summary>
        private void RemoveUnlicensedPlugins(object sender, EventArgs e)
        {
            parentForm.RemoveUnlicensedPlugins();
        }

        /// <summary>
        /// A positive answer to the Yes/No question removes the checked keys and then rebuilds the
        /// whole list, so the other groups reflect the change.
        /// </summary>
        private void RemoveKey(object sender, EventArgs e)
        {
            string question = scanToPDFCore.Localiser.ResourceString("Dialog.Activation.MessageBox.RemoveSelectedKeysQuestion.Text");
            if (scanToPDFCore.ScanToPDFUI.MessageBoxQuestion(MessageBoxType.Question, question, Title, MessageBoxButtonType.YesNo, false) > 0)
            {
                RemoveKeys(false);
                ReloadActivations();
            }
        }

        /// <summary>
        /// Works like RemoveKey, but removes every named row in the keys group.
        /// </summary>
        private void RemoveAllKeys(object sender, EventArgs e)
        {
            string question = scanToPDFCore.Localiser.ResourceString("Dialog.Activation.MessageBox.RemoveAllKeysQuestion.Text");
            if (scanToPDFCore.ScanToPDFUI.MessageBoxQuestion(MessageBoxType.Question, question, Title, MessageBoxButtonType.YesNo, false) > 0)
            {
                RemoveKeys(true);
                ReloadActivations();
            }
        }

        /// <summary>
        /// Puts the serial number on the clipboard as text.
        /// </summary>
        private void CopySerialNumberToClipboard(object sender, EventArgs e)
        {
            Clipboard.SetText(scanToPDFCore.ActivationEventArgs.SerialNo);
        }

        /// <summary>
        /// Writes the licence XML to the documents folder, or to the application folder when that
        /// lookup fails or returns empty.
        /// </summary>
        private void CopyLicenseToFile(object sender, EventArgs e)
        {
            string folder = null;
            try
            {
                folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            catch
            {
            }

            if (string.IsNullOrEmpty(folder))
            {
                folder = scanToPDFCore.ApplicationFolder;
            }

            StringBuilder sb = new StringBuilder();
            // The name follows product_License_serial_dd-MM-yyyy.xml, using today's date.
            sb.AppendFormat("{0}_License_{1}_{2:dd-MM-yyyy}", scanToPDFCore.VallatorProductName, scanToPDFCore.ActivationEventArgs.SerialNo, DateTime.Today);
            sb.Append(STR_XmlExt);
            string file = sb.ToString();

            string filepath = Path.Combine(folder, file);

            string xml = scanToPDFCore.ScanToPDFLicence.GetXMLRepresentation();
            // Blank licence XML writes nothing and shows no message.
            if (!string.IsNullOrWhiteSpace(xml))
            {
                try
                {
                    // Overwrites any file of the same name and writes the text as UTF-16.
                    using (StreamWriter sw = new StreamWriter(filepath, false, Encoding.Unicode))
                    {
                        sw.Write(xml);
                    }

                    string message = scanToPDFCore.Localiser.ResourceString("Dialog.Activation.KeysExported", file, folder);
                    scanToPDFCore.MessageBox(MessageBoxType.Information, message, scanToPDFCore.VallatorProductName);
                }
                catch (Exception ex)
                {
                    string message = scanToPDFCore.Localiser.ResourceString("Dialog.Activation.Error.Cannot ExportKeys", file, folder, ex.Message);
                    scanToPDFCore.MessageBox(MessageBoxType.Error, message, scanToPDFCore.VallatorProductName);
                }
            }
        }

        /// <summary>
        /// The purchase address comes from a resource whose key the core supplies; nothing happens
        /// when it resolves to empty.
        /// </summary>
        private void cmdBuyLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string purchaseUrl = scanToPDFCore.Localiser.ResourceString(scanToPDFCore.PurchaseUrlKey);
            if (!string.IsNullOrEmpty(purchaseUrl))
            {
                this.scanToPDFCore.BroadcastUICommand(UICommand.NavigateTo, purchaseUrl);
            }
        }

        /// <summary>
        /// Runs the floating licence action when one exists, otherwise sends the registration
        /// e-mail.
        /// </summary>
        private void cmdRegisterLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (scanToPDFCore.ActivationEventArgs.FloatingLicenseAction != null)
            {
                scanToPDFCore.ActivationEventArgs.FloatingLicenseAction();
            }
            else
            {
                this.SendRegistration();
            }
        }

        #endregion Licencing

        #endregion Methods

        #region Designer generated Code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private TransparentLabel labelSerialNumber;

        /// <summary>
        /// The three menu buttons get their context menus in the constructor, and the list is
        /// configured in SetupActivations.
        /// </summary>
        private ListView activationListView;
        private ScanToPDFUI.WinForms.Controls.MenuButton cmdCopy;
        private ScanToPDFUI.WinForms.Controls.MenuButton cmdRemove;
        private ScanToPDFUI.WinForms.Controls.MenuButton cmdAdd;
        /// <summary>
        /// Read-only; LoadData copies the serial number into it.
        /// </summary>
        private TextBox serialNumberTextBox;
        private TransparentLinkLabel cmdBuyLinkLabel;
        private TransparentLinkLabel cmdRegisterLinkLabel;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdCopy = new MenuButton();
            this.cmdAdd = new MenuButton();
            this.cmdRemove = new MenuButton();
            this.activationListView = new ListView();
            this.serialNumberTextBox = new TextBox();
            this.labelSerialNumber = new TransparentLabel();
            this.cmdBuyLinkLabel = new TransparentLinkLabel();
            this.cmdRegisterLinkLabel = new TransparentLinkLabel();
            base.SuspendLayout();
            this.cmdCopy.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdCopy.Location = new Point(0x22b, 9);
            this.cmdCopy.Margin = new Padding(4, 5, 4, 5);
            this.cmdCopy.Name = "cmdCopy";
            this.cmdCopy.Size = new Size(0x94, 0x23);
            this.cmdCopy.TabIndex = 0;
            this.cmdAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdAdd.Location = new Point(0x2c0, 9);
            this.cmdAdd.Margin = new Padding(4, 5, 4, 5);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new Size(0x94, 0x23);
            this.cmdAdd.TabIndex = 1;
            this.cmdRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdRemove.Location = new Point(0x354, 9);
            this.cmdRemove.Margin = new Padding(4, 5, 4, 5);
            this.cmdRemove.Name = "cmdRemove";
            this.cmdRemove.Size = new Size(0x94, 0x23);
            this.cmdRemove.TabIndex = 2;
            this.activationListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.activationListView.Font = new Font("Courier New", 9.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.activationListView.Location = new Point(4, 0x36);
            this.activationListView.Margin = new Padding(4, 5, 4, 5);
            this.activationListView.Name = "activationListView";
            this.activationListView.Size = new Size(0x3ea, 0x16f);
            this.activationListView.TabIndex = 3;
            this.activationListView.UseCompatibleStateImageBehavior = false;
            this.serialNumberTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.serialNumberTextBox.BackColor = SystemColors.Control;
            this.serialNumberTextBox.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.serialNumberTextBox.Location = new Point(180, 9);
            this.serialNumberTextBox.Margin = new Padding(4, 5, 4, 5);
            this.serialNumberTextBox.Name = "serialNumberTextBox";
            this.serialNumberTextBox.ReadOnly = true;
            this.serialNumberTextBox.Size = new Size(0x16c, 0x23);
            this.serialNumberTextBox.TabIndex = 0x2a;
            this.cmdBuyLinkLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdBuyLinkLabel.BackColor = SystemColors.Control;
            this.cmdBuyLinkLabel.LinkColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.cmdBuyLinkLabel.Location = new Point(0x90, 0x1c1);
            this.cmdBuyLinkLabel.Margin = new Padding(4, 0, 4, 0);
            this.cmdBuyLinkLabel.Name = "cmdBuyLinkLabel";
            this.cmdBuyLinkLabel.Size = new Size(420, 0x25);
            this.cmdBuyLinkLabel.TabIndex = 0x2f;
            this.cmdBuyLinkLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.cmdRegisterLinkLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdRegisterLinkLabel.BackColor = SystemColors.Control;
            this.cmdRegisterLinkLabel.LinkColor = Color.FromArgb(0x40, 0x40, 0x40);
            this.cmdRegisterLinkLabel.Location = new Point(0x24a, 0x1c1);
            this.cmdRegisterLinkLabel.Margin = new Padding(4, 0, 4, 0);
            this.cmdRegisterLinkLabel.Name = "cmdRegisterLinkLabel";
            this.cmdRegisterLinkLabel.Size = new Size(420, 0x25);
            this.cmdRegisterLinkLabel.TabIndex = 0x2f;
            this.cmdRegisterLinkLabel.TextAlign = ContentAlignment.MiddleRight;
            this.labelSerialNumber.Location = new Point(4, 8);
            this.labelSerialNumber.Margin = new Padding(4, 0, 4, 0);
            this.labelSerialNumber.Name = "labelSerialNumber";
            this.labelSerialNumber.Size = new Size(0xac, 0x25);
            this.labelSerialNumber.TabIndex = 0x1b;
            this.labelSerialNumber.TextAlign = ContentAlignment.MiddleLeft;
            base.AutoScaleDimensions = new SizeF(9f, 20f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.cmdRegisterLinkLabel);
            base.Controls.Add(this.cmdBuyLinkLabel);
            base.Controls.Add(this.cmdCopy);
            base.Controls.Add(this.cmdRemove);
            base.Controls.Add(this.cmdAdd);
            base.Controls.Add(this.labelSerialNumber);
            base.Controls.Add(this.activationListView);
            base.Controls.Add(this.serialNumberTextBox);
            base.Margin = new Padding(4, 5, 4, 5);
            base.Name = "PageActivation";
            base.Size = new Size(0x3f4, 0x1fc);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        #endregion Designer generated Code

        /// <summary>
        /// Tally returned by AddKeys: the count for each outcome plus the key and status of the
        /// last key processed, which DisplayKeyAdditionResult uses to choose and fill its error
        /// text.
        /// </summary>
        private class ActivationKeyAdditionResult
        {
            internal int total;
            internal int added;
            internal int merged;
            internal int invalid;
            internal string key;
            internal ActivationKeyAdditionStatus status;

            public ActivationKeyAdditionResult(int total, int added, int merged, int invalid, string key, ActivationKeyAdditionStatus status)
            {
                this.total = total;
                this.added = added;
                this.merged = merged;
                this.invalid = invalid;
                this.key = key;
                this.status = status;
            }
        }
    }
}
