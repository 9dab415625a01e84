/*
 * Lets the user choose where images come from: a TWAIN device, a WIA device, or an import folder.
 * On load, ReloadSources calls Initialise, which calls RetrieveDeviceList once per engine, fills
 * the two owner-drawn list boxes and then lets EnableOptions set the core's availability flags and
 * the status text. List selections and radio buttons drive each other through SetEngine, with
 * triggerTypeEvent switched off while the code changes them itself. The Advanced buttons host a
 * lazily built property page in advancedTableLayout, and OK flushes those pages, saves the folder
 * and settings, stores CaptureDevice and raises PreferencesChanged. The dialog can block only its
 * owner through ShowDialogModalJustToParent, and it becomes a main-frame tab when maximized.
 */
using Vallator.Capture;
using Vallator.Core.Localisation;
using Vallator.Wia;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Win32Interop.User32;
using ScanToPDFUI.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ScanToPDF.UI
{
    /// <summary>
    ///     A Form to select the capture source: a TWAIN device, a WIA device or an import folder
    /// </summary>
    internal partial class CaptureSourceSelectionDialog : Form
    {
        /// <summary>
        /// Source of settings, localiser, plug-in events and the selected device; it stays null
        /// when only the parameterless constructor runs, which is why the UsedAsTabForm setter
        /// checks it.
        /// </summary>
        private ScanToPDFCore scanToPDFCore;
        private MainFrame mainFrame;

        /// <summary>
        /// Created on the first Advanced click for folders and reused after that; disposed in
        /// Dispose and flushed on OK.
        /// </summary>
        private PageImport pageImport;
        /// <summary>
        /// Created on the first Advanced click for TWAIN and reused after that; disposed in Dispose
        /// and flushed on OK.
        /// </summary>
        private PageDevice pageDevice;

        /// <summary>
        /// The page EnablePropertyPage last showed; the Back button hides it and calls its
        /// OnSetInactive.
        /// </summary>
        private IPropertyPage currentPage;

        /// <summary>
        /// While false, selecting a list item does not check that engine's radio button; it is
        /// cleared while Initialise, SetEngine and the plug-in Add handler change selections
        /// themselves.
        /// </summary>
        private bool triggerTypeEvent;
        /// <summary>
        /// Rebuilt by every EnableOptions call; when a plug-in sets OverrideImportSource, the
        /// folder Advanced button opens the main frame's options instead of the local import page.
        /// </summary>
        private CaptureImportSourceEventArgs getImportSourceEventArgs;

        /// <summary>
        ///     Whether the dialog is used as property page
        /// </summary>
        private bool _UsedAsTabForm;
        /// <summary>
        /// Besides changing the button captions, true stops OK from closing the dialog and ends the
        /// message loop in ShowDialogModalJustToParent.
        /// </summary>
        internal bool UsedAsTabForm
        {
            get
            {
                return _UsedAsTabForm;
            }
            set
            {
                _UsedAsTabForm = value;
                // Captions are refreshed only once the core and its localiser exist; the
                // constructor assigns the core before setting this property.
                if (this.scanToPDFCore != null && this.scanToPDFCore.Localiser != null)
                {
                    this.LoadTabSpecificity(this.scanToPDFCore.Localiser);
                }
            }
        }

        /// <summary>
        /// Registry save
        /// </summary>
        internal event EventHandler<ParametersManagementEventArgs> PreferencesChanged;

        #region Constructors

        /// <summary>
        ///     Constructs a new CaptureSourceSelectionDialog
        /// </summary>
        public CaptureSourceSelectionDialog()
        {
            // Failures in the designer code are swallowed, yet the lines below still assume every
            // control was created.
            try
            {
                this.InitializeComponent();
            }
            catch
            {
            }

            // The read-only, borderless RichTextBox with control background serves as a
            // scrollable, label-like area for the status text set by EnableOptions.
            this.deviceCommentLabel.BorderStyle = BorderStyle.None;
            this.deviceCommentLabel.BackColor = SystemColors.Control;
            this.deviceCommentLabel.Multiline = true;
            this.deviceCommentLabel.ReadOnly = true;
            this.deviceCommentLabel.ScrollBars = RichTextBoxScrollBars.Vertical;

            // The fixed item height of 20 overrides the designer's 31; each item is drawn by
            // ListBox_OwnerDrawItem, which expects KeyValuePair<CaptureDevice, string> items.
            this.twainListBox.ItemHeight = 20;
            this.twainListBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.twainListBox.DrawItem += ListBox_OwnerDrawItem;
            this.twainListBox.MouseMove += ListBox_MouseMove;

            this.wiaListBox.ItemHeight = 20;
            this.wiaListBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.wiaListBox.DrawItem += ListBox_OwnerDrawItem;
            this.wiaListBox.MouseMove += ListBox_MouseMove;
        }

        /// <summary>
        ///     Constructs a CaptureSourceSelectionDialog bound to the core and the main frame
        /// </summary>
        internal CaptureSourceSelectionDialog(ScanToPDFCore scanToPDFCore, MainFrame mainFrame, ScanToPDFCommand selectCmd, bool asTabForm)
            : this()
        {
            // The core must be assigned before UsedAsTabForm is set so that its setter can load
            // the localised captions.
            this.scanToPDFCore = scanToPDFCore;
            this.mainFrame = mainFrame;
            this.UsedAsTabForm = asTabForm;

            this.Icon = mainFrame.Icon;

            this.folderSelectionUserControl.ShowMyDocuments = true;
            this.folderSelectionUserControl.ShowMyFavorites = true;
            this.folderSelectionUserControl.ShowMyNetwork = true;

            // Fallback chain for the initial folder: the saved import folder, then the user's
            // Personal folder, then the application folder; for example, an empty saved value on a
            // machine where GetFolderPath throws ends at ApplicationFolder.
            string destFolder = this.scanToPDFCore.CoreSettings.CapturePreferences.ImportSourceDefinition.Folder;
            if (string.IsNullOrEmpty(destFolder))
            {
                try
                {
                    destFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                catch
                {
                }
                if (string.IsNullOrEmpty(destFolder))
                {
                    destFolder = this.scanToPDFCore.ApplicationFolder; // last desperated fallback
                }
            }
            this.folderSelectionUserControl.SelectedPath = destFolder;

            // The advanced area is hidden until an Advanced button is clicked; once shown, it is
            // docked to fill the form over the main layout.
            this.advancedTableLayout.Visible = false;

            // actions
            this.AcceptButton = this.cmdOK;   // need to be forced
            this.cmdOK.Click += this.CmdOK_Click;
            this.cmdRefresh.Click += this.CmdRefresh_Click;
            // Sets the result explicitly and closes, so the same path works whether the form was
            // opened by ShowDialog or by Show.
            this.cmdCancel.Click += delegate
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            };

            this.cmdAdvancedFolder.Click += delegate
            {
                // A plug-in that overrides the import source supplies its own options through the
                // main frame; otherwise the built-in import page is shown.
                if (getImportSourceEventArgs != null && getImportSourceEventArgs.OverrideImportSource)
                {
                    this.mainFrame.ShowOptions(this, getImportSourceEventArgs);
                }
                else
                {
                    this.EnablePropertyPage(true);
                }
            };

            this.cmdAvancedTwain.Click += delegate
            {
                this.EnablePropertyPage(false);
            };
            this.cmdBack.Click += delegate
            {
                // Hiding the page removes it from pagePanel and calls OnSetInactive before the
                // advanced area disappears.
                if (this.currentPage != null)
                    this.ShowPropertyPagePage(this.currentPage, false);
                this.advancedTableLayout.Visible = false;  // no, do not invert with cmdAdvanced click because its reset by layout manager
            };
            // when a source is selected, select the appropriate type
            this.wiaListBox.SelectedIndexChanged += delegate
            {
                // Choosing a device in a list also selects its engine, but only for user actions,
                // not while lists are being reloaded.
                if (this.triggerTypeEvent)
                    this.wiaSelector.Checked = true;
            };
            this.twainListBox.SelectedIndexChanged += delegate
            {
                if (this.triggerTypeEvent)
                    this.twainSelector.Checked = true;
            };
            // when a type is selected, trigger the local event
            this.twainSelector.CheckedChanged += delegate
            {
                // CheckedChanged fires on the unchecked button too; only the newly checked one
                // calls SetEngine.
                if (this.twainSelector.Checked)
                    this.SetEngine(ImageCaptureEngine.Twain);
            };
            this.wiaSelector.CheckedChanged += delegate
            {
                if (this.wiaSelector.Checked)
                    this.SetEngine(ImageCaptureEngine.Wia);
            };

            // Lets plug-ins report WIA devices being added or removed while the dialog is open;
            // the handler is detached again in Dispose.
            this.scanToPDFCore.plugInCaptureDevice += this.ScanToPDFCore_plugInCaptureDevice;   // used by application

            this.scanToPDFCore.plugInLoadLanguageDependentResources += this.LanguageDependentResources;
            // Applied at once so that captions and the status text are present before the first
            // load.
            LanguageDependentResources(this, new LanguageEventArgs(this.scanToPDFCore, this.scanToPDFCore.Localiser));

            // Help topics are wired in after the controls and captions are set up.
            scanToPDFCore.ScanToPDFUI.InitialiseHelpTopics(this);
        }
        #endregion

        /// <summary>
        ///     Cleanup resources, events and delegates
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Detaching the core's events first keeps the core from calling into this form after
            // it has been disposed.
            if (disposing)
            {
                this.scanToPDFCore.plugInCaptureDevice -= this.ScanToPDFCore_plugInCaptureDevice;   // user by application
                this.scanToPDFCore.plugInLoadLanguageDependentResources -= this.LanguageDependentResources;

                if (this.components != null)
                {
                    this.components.Dispose();
                }

                // The pages are not in components, so they are disposed here explicitly.
                this.currentPage = null;
                if (this.pageImport != null)
                {
                    this.pageImport.Dispose();
                }
                if (this.pageDevice != null)
                {
                    this.pageDevice.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// On load, the devices are picked from settings (the core's SelectedDevice) rather than
        /// from the lists, and both engines are rescanned.
        /// </summary>
        protected async override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            await this.ReloadSources(true, true, true);
        }


        /// <summary>
        /// Remembers the previous state so that only the change into Maximized turns the dialog
        /// into a tab, not each resize while it stays maximized.
        /// </summary>
        private FormWindowState prevWindowState = FormWindowState.Normal;
        protected override void OnResize(EventArgs e)
        {
            if ((this.WindowState == FormWindowState.Maximized) && (prevWindowState != FormWindowState.Maximized))
            {
                // When the main frame supports tabs, maximizing moves the dialog into a "_Source"
                // tab, switches to Save and no-Cancel captions, and re-enables the parent that
                // ShowDialogModalJustToParent had disabled.
                if ((this.mainFrame != null) && (!this.mainFrame.IsDisposed) && this.mainFrame.SupportsTabbedUI)
                {
                    this.WindowState = FormWindowState.Normal;
                    this.mainFrame.AddTab("_Source", this, true);
                    this.UsedAsTabForm = true;
                    NativeMethods.EnableWindow(this.mainFrame.Handle, true);
                }
            }
            prevWindowState = this.WindowState;
            base.OnResize(e);
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // Help requests go to the application-wide help and are marked handled.
            MainFrame.ShowHelp();
            hevent.Handled = true;
            base.OnHelpRequested(hevent);
        }


        /// <summary>
        ///     Shows this dialog, but only locks the owner, not others windows
        /// </summary>
        /// <param name="frmParent"></param>
        internal DialogResult ShowDialogModalJustToParent(Form frmParent)
        {
            // A modeless Show plus a disabled owner blocks only the owner window; the loop pumps
            // messages every 100 ms until the form is disposed, which Close does for a form shown
            // with Show, or until it becomes a tab.
            this.ShowInTaskbar = false; // Indicate that the form should not be displayed in the task bar.
            this.MinimizeBox = false;   // Remove the minimize box.
            this.Owner = frmParent;     // Set the owner

            NativeMethods.EnableWindow(frmParent.Handle, false);   // disable parent window, so only this can be interacted with

            this.Show();   // show this dialog

            while (!this.IsDisposed && !this.UsedAsTabForm)
            {
                Application.DoEvents();   // Handle any message queue items that might be arriving.
                System.Threading.Thread.Sleep(100);
            }

            // The owner is enabled again on both ways out of the loop; the returned DialogResult
            // is the one set by OK or Cancel.
            NativeMethods.EnableWindow(frmParent.Handle, true);    // Reenable the parent.

            return this.DialogResult;
        }

        #region Localisation
        private void LanguageDependentResources(object sender, LanguageEventArgs languageEventArgs)
        {
            // Called once at construction and again whenever the core raises its language-change
            // event.
            this.Text = this.scanToPDFCore.Localiser.ResourceString("Dialog.CaptureSourceSelection.Caption");
            this.LoadTabSpecificity(this.scanToPDFCore.Localiser);

            this.twainSelector.Text = this.scanToPDFCore.Localiser.ResourceString("Dialog.CaptureSourceSelection.TwainRadioButton");
            this.wiaSelector.Text = this.scanToPDFCore.Localiser.ResourceString("Dialog.CaptureSourceSelection.WiaRadioButton");
            this.importFolderLabel.Text = this.scanToPDFCore.Localiser.ResourceString("Dialog.CaptureSourceSelection.FileRadioButton");

            string advanced = this.scanToPDFCore.Localiser.ResourceString("Standard.Advanced");
            this.cmdAvancedTwain.Text = advanced;
            this.cmdAdvancedFolder.Text = advanced;
            this.cmdBack.Text = this.scanToPDFCore.Localiser.ResourceString("Standard.CmdBackText");

            this.cmdRefresh.Text = this.scanToPDFCore.Localiser.ResourceString("Standard.CmdRefreshText");

            this.folderSelectionUserControl.LoadResources(this.scanToPDFCore.Resourcer);

            // Recomputes the status text in the new language from the devices already listed,
            // without scanning again.
            this.EnableOptions(this.twainListBox.Items.Count > 0, this.wiaListBox.Items.Count > 0);
        }

        private void LoadTabSpecificity(ILocaliser localiser)
        {
            // As a tab, the dialog is never closed by its buttons, so OK reads "Save" and Cancel
            // is hidden.
            this.cmdOK.Text = this.UsedAsTabForm ? this.scanToPDFCore.Localiser.ResourceString("Standard.CmdSaveText") : this.scanToPDFCore.Localiser.ResourceString("Standard.CmdOKText");
            this.cmdCancel.Text = this.scanToPDFCore.Localiser.ResourceString("Standard.CmdCancelText");
            this.cmdCancel.Visible = !this.UsedAsTabForm;
        }
        #endregion

        #region Public Properties
        /// <summary>
        ///     Gets or sets the currently selected CaptureDevice
        /// </summary>
        private CaptureDeviceDescriptor _CaptureDevice;
        /// <summary>
        /// Null until OK is clicked; it then holds the device selected under the checked engine, or
        /// null if that list has no selection.
        /// </summary>
        internal CaptureDeviceDescriptor CaptureDevice
        {
            get
            {
                return this._CaptureDevice;
            }

            private set
            {
                this._CaptureDevice = value;
            }
        }
    #endregion

        #region Data (re)loading
        /// <summary>
        /// Fills the requested lists, keeps the previous device selected when it is still present,
        /// and returns which engine to select. For example, a previous TWAIN device with no TWAIN
        /// sources but some WIA sources gives Wia; a previous WIA device with no WIA sources gives
        /// Twain; no previous device gives Twain.
        /// </summary>
        private async Task<ImageCaptureEngine> Initialise(CaptureDevice currentSelectedDevice, bool reloadTwain, bool reloadWia)
        {
            this.triggerTypeEvent = false;

            bool wiaSourcesAvailable = false;
            bool twainSourcesAvailable = false;

            ImageCaptureEngine currentEngine = ImageCaptureEngine.Twain;    // select by default a Twain device

            if (reloadTwain)
            {
                // Forces a fresh TWAIN scan instead of reusing the last device list.
                TWAINManager.InvalidateSources();// this make it called OpenSourceManager and scanning available sources
                IDictionary<CaptureDevice, string> devices = await RetrieveDeviceList(false);
                twainSourcesAvailable = (devices != null) && (devices.Count > 0);

                if (twainSourcesAvailable)
                {
                    CaptureDevice currentDevice = null;
                    if (currentSelectedDevice != null && currentSelectedDevice.IsTWAIN)
                        currentDevice = currentSelectedDevice;

                    // Returns the list index of currentDevice, or -1 when it is absent or null, in
                    // which case no item is selected.
                    int lastIndex = WinformsHelper.LoadListControlWithIComparableObject<CaptureDevice>(this.twainListBox, devices, currentDevice);

                    // Restore selected 
                    if (lastIndex > -1)
                        twainListBox.SelectedIndex = lastIndex;
                }

                // Only the TWAIN controls are toggled here; the WIA controls are enabled in
                // EnableOptions.
                this.twainSelector.Enabled = twainSourcesAvailable;
                this.twainListBox.Enabled = twainSourcesAvailable;
                this.cmdAvancedTwain.Enabled = twainSourcesAvailable;
            }
            else
            {
                // When this engine is not reloaded, whether it is available is judged from the
                // items already in its list.
                twainSourcesAvailable = (this.twainListBox.Items.Count > 0);
            }

            if (reloadWia)
            {
                IDictionary<CaptureDevice, string> devices = await RetrieveDeviceList(true);
                wiaSourcesAvailable = (devices != null) && (devices.Count > 0);

                if (wiaSourcesAvailable)
                {
                    CaptureDevice currentDevice = null;
                    if (currentSelectedDevice != null && currentSelectedDevice.IsWIA)
                        currentDevice = currentSelectedDevice;

                    int lastIndex = WinformsHelper.LoadListControlWithIComparableObject<CaptureDevice>(this.wiaListBox, devices, currentDevice);

                    // Restore selected 
                    if (lastIndex > -1)
                        wiaListBox.SelectedIndex = lastIndex;
                }
            }
            else
            {
                wiaSourcesAvailable = (this.wiaListBox.Items.Count > 0);
            }

            this.EnableOptions(twainSourcesAvailable, wiaSourcesAvailable);

            // Turned back on before returning, so the radio set by ReloadSources and later user
            // clicks act normally again.
            this.triggerTypeEvent = true;
            if (currentSelectedDevice != null)
            {
                if (currentSelectedDevice.Engine == ImageCaptureEngine.Twain)
                {
                    currentEngine = ImageCaptureEngine.Twain;
                    if (!twainSourcesAvailable & wiaSourcesAvailable)
                        currentEngine = ImageCaptureEngine.Wia;
                }
                if (currentSelectedDevice.Engine == ImageCaptureEngine.Wia)
                {
                    currentEngine = ImageCaptureEngine.Wia;
                    if (!wiaSourcesAvailable)
                        currentEngine = ImageCaptureEngine.Twain;
                }
            }
            return currentEngine;
        }

        private void EnableOptions(bool twainSourcesAvailable, bool wiaSourcesAvailable)
        {
            // Manage override source
            this.getImportSourceEventArgs = new CaptureImportSourceEventArgs(this.scanToPDFCore);
            // Asks plug-ins through plugInGetImportSource whether they override the import source;
            // if one does, its comment is shown in the folder control and the folder label is
            // disabled.
            if (this.scanToPDFCore.TriggerSpecificPlugInEvent<CaptureImportSourceEventArgs>("plugInGetImportSource", null, this.getImportSourceEventArgs, EventTriggerId.plugInGetImportSource) &&
                this.getImportSourceEventArgs.OverrideImportSource)
            {
                this.folderSelectionUserControl.OverrideComment = this.getImportSourceEventArgs.OverrideImportSourceComment;
            }
            this.importFolderLabel.Enabled = !this.getImportSourceEventArgs.OverrideImportSource;

            // Twain
            this.scanToPDFCore._IsTwainAvailable = twainSourcesAvailable;

            // WIA
            this.scanToPDFCore._IsWiaAvailable = wiaSourcesAvailable;
            wiaSelector.Enabled = wiaSourcesAvailable;
            wiaListBox.Enabled = wiaSourcesAvailable;

            // comments
            bool showx64Warning = false;
            // Message choice: no sources at all, or no TWAIN sources, adds the 64-bit warning when
            // running as a 64-bit process; only WIA missing gives its own message without a
            // warning; both present gives the prompt to select a source.
            string myText = null;
            if (!wiaSourcesAvailable && !twainSourcesAvailable)
            {
                myText = this.scanToPDFCore.Localiser.ResourceString("Dialog.CaptureSourceSelection.NoDeviceSourcesPresent");
                showx64Warning = true;
            }
            else if (!twainSourcesAvailable)
            {
                myText = this.scanToPDFCore.Localiser.ResourceString("Dialog.CaptureSourceSelection.NoTwainDeviceSourcesPresent");
                showx64Warning = true;
            }
            else if (!wiaSourcesAvailable)
            {
                myText = this.scanToPDFCore.Localiser.ResourceString("Dialog.CaptureSourceSelection.NoWiaDeviceSourcesPresent");
            }
            else
            {
                myText = this.scanToPDFCore.Localiser.ResourceString("Dialog.CaptureSourceSelection.SelectSource");
            }

            if (!string.IsNullOrEmpty(myText))
            {
                if (showx64Warning && Environment.Is64BitProcess)
                {
                    string x64warning = scanToPDFCore.Localiser.ResourceString("Dialog.CaptureSourceSelection.x64Warning");
                    myText = myText + "\n" + x64warning;
                }
                // Literal backslash-n sequences in the resource text become real line breaks.
                myText = myText.Replace("\\n", Environment.NewLine);
                this.deviceCommentLabel.Text = myText;
            }
        }
        #endregion

        #region Array & Controls for Twain / Wia source listing
        /// <summary>
        ///     Returns a list for each input source list
        /// </summary>
        private async Task<IDictionary<CaptureDevice, string>> RetrieveDeviceList(bool wiaFlag)
        {
            // Returns a device-to-display-name map; an empty map means nothing was found for that
            // engine.
            IDictionary<CaptureDevice, string> devices = new Dictionary<CaptureDevice, string>();

            if (wiaFlag)
            {
                List<WiaDevice> sourceListWia = null;
                try
                {
                    // Any failure while listing WIA devices is treated as there being no WIA
                    // devices.
                    sourceListWia = WIAManager.Devices;
                }
                catch
                {
                }
                if (sourceListWia != null)
                {
                    foreach (CaptureDevice captureDevice in sourceListWia)
                    {
                        devices.Add(captureDevice, captureDevice.DisplayName);
                    }
                }
            }

            else
            {
                // TWAIN entries whose names start with "WIA-" are skipped, so a WIA scanner is
                // listed only under WIA.
                List<Vallator.Twain.TwainDevice> sourceListTwain = TWAINManager.Devices;
                if (sourceListTwain != null)
                {
                    foreach (CaptureDevice captureDevice in sourceListTwain)
                    {
                        // filter those wia devices reached via TWAIN
                        if (!captureDevice.DisplayName.StartsWith("WIA-"))
                        {
                            devices.Add(captureDevice, captureDevice.DisplayName);
                        }
                    }
                }
            }

            // wait for form creation if WIA work was shortest
            if (devices != null && devices.Count > 0)
            {
                // Polls every 10 ms until the form exists, but only when there is something to put
                // in the list; an empty result returns at once.
                while (!Created)
                {  // avoid loops with Created, Handle, IsHandleCreated
                    await Task.Delay(10);
                }
            }
            return devices;
        }
        #endregion

        #region Control management
        /// <summary>
        ///     Show the PropertyPage or hide it
        /// </summary>
        /// <param name="isFolder"></param>
        private void EnablePropertyPage(bool isFolder)
        {
            // Shows the folder page when isFolder is true and the TWAIN device page otherwise,
            // creating and loading each one on first use.
            if (isFolder)
            {
                if (this.pageImport == null)
                {
                    this.pageImport = new PageImport(this.scanToPDFCore, this.scanToPDFCore.CoreSettings, false);
                    this.pageImport.LoadData();
                }
                this.currentPage = this.pageImport;
            }
            else
            {
                if (this.pageDevice == null)
                {
                    this.pageDevice = new PageDevice(this.scanToPDFCore, false);
                    this.pageDevice.LoadData();
                }
                this.currentPage = this.pageDevice;
            }

            // Order: attach and show the page, run OnInit once, reload its texts if the language
            // changed, then show the advanced area over the main layout.
            this.ShowPropertyPagePage(this.currentPage, true);
            if (!currentPage.IsInit)
            {
                currentPage.OnInit();
                currentPage.IsInit = true;
            }
            if (!currentPage.IsUpToDateOnLanguage)
            {
                currentPage.LoadLanguageDependentResources(this.scanToPDFCore.Localiser);
                currentPage.IsUpToDateOnLanguage = true;
            }

            this.advancedTableLayout.Dock = DockStyle.Fill;
            this.advancedTableLayout.Visible = true;
        }

        /// <summary>
        /// Showing clears pagePanel first so that it holds one page at a time; hiding removes the
        /// page and notifies it. Each page must also be a Control.
        /// </summary>
        private void ShowPropertyPagePage(IPropertyPage page, bool visibleFlag)
        {
            if (page != null)
            {
                Control c = page as Control;
                if (visibleFlag)
                {
                    this.pagePanel.Controls.Clear();
                    if (!this.pagePanel.Controls.Contains(c))
                        this.pagePanel.Controls.Add(c);
                    c.Dock = DockStyle.Fill;
                    c.Visible = true;
                }
                else
                {
                    if (this.pagePanel.Controls.Contains(c))
                        this.pagePanel.Controls.Remove(c);
                    c.Visible = false;
                    page.OnSetInactive();
                }
            }
        }

        /// <summary>
        /// Select radio button
        /// </summary>
        /// <param name="engine"></param>
        private void SetEngine(ImageCaptureEngine engine)
        {
            // Event handling is suppressed while the radios change; both lists are repainted
            // because the owner-draw highlight depends on which radio is checked.
            this.triggerTypeEvent = false;

            if (engine == ImageCaptureEngine.Wia)
            {
                twainSelector.Checked = false;
                wiaSelector.Checked = true;
                this.wiaListBox.Invalidate();
                this.twainListBox.Invalidate();
            }
            else if (engine == ImageCaptureEngine.Twain)
            {
                wiaSelector.Checked = false;
                twainSelector.Checked = true;
                this.wiaListBox.Invalidate();
                this.twainListBox.Invalidate();
            }
            this.triggerTypeEvent = true;
        }
        #endregion

        #region Source management
        /// <summary>
        /// From settings or selection in datasource, than reload Twain and WIA datasources
        /// </summary>
        private async Task ReloadSources(bool fromSettings, bool reloadTwain, bool reloadWia)
        {
            // With fromSettings true, the lists are ignored and the core's SelectedDevice is used;
            // otherwise the current list selection is used, falling back to the core's device when
            // nothing is selected.
            CaptureDevice currentCaptureDevice = fromSettings ? null : this.GetCurrentCaptureDevice();
            if (currentCaptureDevice == null)
                currentCaptureDevice = this.scanToPDFCore.SelectedDevice;
            ImageCaptureEngine engine = await Initialise(currentCaptureDevice, reloadTwain, reloadWia);
            // Checking the radio here fires CheckedChanged, which calls SetEngine.
            if (engine == ImageCaptureEngine.Wia)
                (this.wiaSelector).Checked = true;
            else
                (this.twainSelector).Checked = true;
        }

        #endregion

        #region Event subscription
        private async void ScanToPDFCore_plugInCaptureDevice(object sender, CaptureDeviceEventArgs e)
        {
            // Only WIA devices are handled; TWAIN changes are picked up by the rescan that
            // follows. Any exception in these steps is swallowed.
            if (e.CaptureDevice.IsWIA)
            {
                try
                {
                    switch (e.Action)
                    {
                        case CaptureDeviceEventAction.Add:
                            KeyValuePair<CaptureDevice, string> dataItem = new KeyValuePair<CaptureDevice, string>(e.CaptureDevice, e.CaptureDevice.DisplayName);
                            this.wiaListBox.Items.Add(dataItem);
                            // The first WIA device is selected without switching the engine,
                            // because triggerTypeEvent is off around the selection.
                            if (this.wiaListBox.Items.Count == 1)
                            {
                                this.triggerTypeEvent = false;
                                this.wiaListBox.SelectedIndex = 0;
                                this.triggerTypeEvent = true;
                            }

                            // Rescans TWAIN only, keeping the current selection; the WIA list
                            // keeps the item just added.
                            await this.ReloadSources(false, true, false);
                            break;
                        case CaptureDeviceEventAction.Delete:
                            int index = -1;
                            // Matches by DeviceId rather than by object, because the event's
                            // device may be a different instance from the listed one.
                            for (int i = 0; i < this.wiaListBox.Items.Count; i++)
                            {
                                if (((KeyValuePair<CaptureDevice, string>)this.wiaListBox.Items[i]).Key.DeviceId == e.CaptureDevice.DeviceId)
                                {
                                    index = i;
                                    break;
                                }
                            }
                            if (index > -1)
                            {
                                // A ListBox with a DataSource does not allow its Items to be
                                // changed, so the binding is cleared before removing.
                                this.wiaListBox.DataSource = null;
                                this.wiaListBox.Items.RemoveAt(index);
                                this.EnableOptions(this.twainListBox.Items.Count > 0, this.wiaListBox.Items.Count > 0);
                                // If the last WIA device was removed, the WIA radio is now
                                // disabled and TWAIN is selected.
                                if (!this.wiaSelector.Enabled)
                                    this.twainSelector.Checked = true;
                            }
                            await this.ReloadSources(false, true, false);
                            break;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Each item is a KeyValuePair whose Value is drawn without wrapping; the highlight is
        /// shown only in the list whose engine radio is checked, so the inactive list shows no
        /// selection.
        /// </summary>
        private void ListBox_OwnerDrawItem(object sender, DrawItemEventArgs e)
        {
            ListBox listBox = (ListBox)sender;
            int index = e.Index;

            // draw background
            e.DrawBackground();

            // DrawItem can be raised with index -1, for example for an empty list, and then only
            // the background is drawn.
            if (index >= 0 && index < listBox.Items.Count)
            {
                KeyValuePair<CaptureDevice, string> dataItem = (KeyValuePair<CaptureDevice, string>)listBox.Items[e.Index];

                bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
                if (listBox == this.twainListBox && !this.twainSelector.Checked)    // avoid selection of something in list if source is not enabled
                    selected = false;
                else if (listBox == this.wiaListBox && !this.wiaSelector.Checked)    // avoid selection of something in list if source is not enabled
                    selected = false;

                Graphics g = e.Graphics;
                using (SolidBrush backColor = new SolidBrush((selected) ? SystemColors.Highlight : listBox.BackColor))
                {
                    g.FillRectangle(backColor, e.Bounds);
                }
                using (SolidBrush foreColor = new SolidBrush(selected ? SystemColors.HighlightText : SystemColors.ControlText))
                {
                    using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
                    {
                        g.DrawString(dataItem.Value, e.Font, foreColor, e.Bounds, sf);
                    }
                }
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// The tooltip shows the full name of the hovered item, since drawing without wrapping can
        /// clip long names; it is set only when the text differs from the current one.
        /// </summary>
        private void ListBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (sender is ListBox)
            {
                ListBox listBox = (ListBox)sender;
                int index = listBox.IndexFromPoint(new Point(e.X, e.Y));
                if (index >= 0)
                {
                    KeyValuePair<CaptureDevice, string> dataItem = (KeyValuePair<CaptureDevice, string>)listBox.Items[index];
                    if (this.toolTip.GetToolTip(listBox) != dataItem.Value)
                    {
                        this.toolTip.SetToolTip(listBox, dataItem.Value);
                    }
                }
                else
                {
                    // Off any item, the tooltip is cleared only if it is not already empty.
                    if (this.toolTip.GetToolTip(listBox) != string.Empty)
                    {
                        this.toolTip.SetToolTip(listBox, string.Empty);
                    }
                }
            }
        }

        #endregion

        #region User actions
        /// <summary>
        /// Rescans both engines while keeping what the user has selected in the lists.
        /// </summary>
        private async void CmdRefresh_Click(object sender, EventArgs e)
        {
            await ReloadSources(false, true, true);
        }

        private void CmdOK_Click(object sender, EventArgs e)
        {
            // manage PropertyPages
            if (this.pageDevice != null)
                this.pageDevice.FlushData();
            if (this.pageImport != null)
                this.pageImport.FlushData();

            // The folder is saved regardless of which engine is selected.
            string folder = this.folderSelectionUserControl.SelectedPath;
            this.scanToPDFCore.CoreSettings.CapturePreferences.ImportSourceDefinition.Folder = folder;

            this.scanToPDFCore.SaveSettings();

            // Read only after saving, from the checked engine's list selection.
            this._CaptureDevice = this.GetCurrentCaptureDevice();

            if (this.PreferencesChanged != null)    // Registry save
            {
                this.PreferencesChanged(this, new ParametersManagementEventArgs(this.scanToPDFCore, EventTriggerId.profilePrefsCommit, this.scanToPDFCore.DocumentProfile));
            }

            // As a tab, the dialog stays open after saving; otherwise OK ends the modal loop.
            if (!this.UsedAsTabForm)    // if used as tab this must bee manually closed
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
        #endregion

        /// <summary>
        /// Returns the key of the selected item in the checked engine's list; for example, WIA
        /// checked with no WIA item selected returns null, even if a TWAIN item is selected.
        /// </summary>
        private CaptureDevice GetCurrentCaptureDevice()
        {
            if (this.twainSelector.Checked)
            {
                if (this.twainListBox.SelectedItem != null)
                {
                    KeyValuePair<CaptureDevice, string> kvp = (KeyValuePair<CaptureDevice, string>)this.twainListBox.SelectedItem;
                    return kvp.Key;
                }
            }
            else if (this.wiaSelector.Checked)
            {
                if (this.wiaListBox.SelectedItem != null)
                    return ((KeyValuePair<CaptureDevice, string>)this.wiaListBox.SelectedItem).Key;
            }
            return null;
        }
    }
}
