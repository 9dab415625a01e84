/*
 * Adds an optional deskew step to captured pages, straightening each page's image file in place
 * with Leptonica while the option is on. Load migrates old plugin data, creates the settings,
 * builds the menu and a main-window check box, and loads the native library. It then hooks the
 * document profile, UI build and file capture events, which Unload removes again. The on/off state
 * is read from the On menu item's checked flag and copied into the Off item, the check box and the
 * settings' DeskewON flag on every change. Visibility depends on VisibleOnUI and the plugin being
 * active; availability also depends on the library having loaded.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;
using Vallator.Core.Localisation;

using ScanToPDF.UI;
using Vallator;

namespace ScanToPDF.Plugin.PageDeskew
{
    /// <summary>
    /// Page deskew plugin based on the Leptonica library.
    /// </summary>
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<DeskewSettings, DeskewSettingsPage, PlugInMain>, IScanToPDFPlugInSettings, IPlugIn<DeskewSettings>, IScanToPDFPlugIn
	{
        #region Private fields

        /// <summary>
        /// Appended in Load to the plugin comment, after the localised engine line.
        /// </summary>
        private const string LeptonicaCopyright = " - Copyright (C) 2001 Leptonica.  All rights reserved.\r\n -  Redistribution and use in source and binary forms, with or without\r\n -  modification, are permitted provided that the following conditions\r\n -  are met:\r\n -  1. Redistributions of source code must retain the above copyright\r\n -     notice, this list of conditions and the following disclaimer.\r\n -  2. Redistributions in binary form must reproduce the above\r\n -     copyright notice, this list of conditions and the following\r\n -     disclaimer in the documentation and/or other materials\r\n -     provided with the distribution.\r\n -\r\n -  THIS SOFTWARE IS PROVIDED BY THE COPYRIGHT HOLDERS AND CONTRIBUTORS\r\n -  ``AS IS'' AND ANY EXPRESS OR IMPLIED WARRANTIES, INCLUDING, BUT NOT\r\n -  LIMITED TO, THE IMPLIED WARRANTIES OF MERCHANTABILITY AND FITNESS FOR\r\n -  A PARTICULAR PURPOSE ARE DISCLAIMED.  IN NO EVENT SHALL ANY\r\n -  CONTRIBUTORS BE LIABLE FOR ANY DIRECT, INDIRECT, INCIDENTAL, SPECIAL,\r\n -  EXEMPLARY, OR CONSEQUENTIAL DAMAGES (INCLUDING, BUT NOT LIMITED TO,\r\n -  PROCUREMENT OF SUBSTITUTE GOODS OR SERVICES; LOSS OF USE, DATA, OR\r\n -  PROFITS; OR BUSINESS INTERRUPTION) HOWEVER CAUSED AND ON ANY THEORY\r\n -  OF LIABILITY, WHETHER IN CONTRACT, STRICT LIABILITY, OR TORT (INCLUDING\r\n -  NEGLIGENCE OR OTHERWISE) ARISING IN ANY WAY OUT OF THE USE OF THIS\r\n -  SOFTWARE, EVEN IF ADVISED OF THE POSSIBILITY OF SUCH DAMAGE.\r\n *====================================================================*/";

        private CheckBox uiWindowCheckBox;
        private ToolStripMenuItem PlugInMainMenuItem;
        private ToolStripMenuItem deskewOptionOnMenuItem;
        private ToolStripMenuItem deskewOptionOffMenuItem;

        /// <summary>
        /// Localised on and off texts, refreshed by LoadLanguageStrings on each language change.
        /// </summary>
        private string activeString;
        private string inactiveString;

        // Is leptonica library initialisation successful
        private bool IsEngineAvailable {
		    // Set once in Load from Leptonica.Initialise; while false, FileCapture skips every
		    // page and EnableMe keeps the menu and check box disabled.
		    get; set;
        }
        
        #endregion

        /// <summary>
        /// Overridden constructor.
        /// </summary>
        public PlugInMain()
            : base(Assembly.GetExecutingAssembly(), "PageDeskew", "Page deskew",
                ScanToPDF.ScanToPDFModule.ScanToPDFModuleID.Output, true, true)
        {
        }

        #region plugIn events

        /// <summary>
        /// Overridden "plugInLoad()" function.
        /// </summary>
        /// <param name="sender">The sender<param>
        /// <param name="plugInLoadEventArgs">The event arguments</param>
        public override void Load(Object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            base.Load(sender, plugInLoadEventArgs);

            // compatibility function
            DirectoryInfo info = new DirectoryInfo(PlugInDataFolder);
            // Migration runs only when the data folder is missing or empty, so existing PageDeskew
            // data is never overwritten from the older folder.
            if (!info.Exists || info.GetFiles().Length == 0)
            {
                // Maps the new folder to the old one, e.g. ...\PageDeskew becomes ...\Deskew;
                // Replace changes every occurrence of that text in the path.
                string CompatibilityfolderPath = PlugInDataFolder.Replace("\\PageDeskew", "\\Deskew");
                if (Directory.Exists(CompatibilityfolderPath))
                {
                    try
                    {
                        Directory.CreateDirectory(this.PlugInDataFolder);
                        // Only top-level files are copied; the recursive delete below removes the
                        // old folder together with any subfolders.
                        string[] Files = Directory.GetFiles(CompatibilityfolderPath, "*.*", SearchOption.TopDirectoryOnly);
                        foreach (string File in Files)
                        {
                            // Each target is the source path with \Deskew turned back into
                            // \PageDeskew, so files land in the folder created above; Copy does
                            // not overwrite, so an existing target throws.
                            System.IO.File.Copy(File, File.Replace("\\Deskew", "\\PageDeskew"));
                        }
                        // Reached only after every copy succeeded, since any exception jumps to
                        // the catch first and the old folder stays.
                        Directory.Delete(CompatibilityfolderPath, true);
                    }
                    catch (Exception e)
                    {
                        // Migration failures are logged, and loading continues.
                        if (ScanToPDFInstance.TraceSwitch.TraceError)
                            ScanToPDFInstance.WriteLine(InternalName, "Exception: " + e.Message);
                    }
                }
            }

            // Initialise specific variables
            PlugInSettings = new DeskewSettings(this);

            // Load language dependent strings
            LoadLanguageStrings(plugInLoadEventArgs.ScanToPDFInstance.Localiser);
            
            // Try to load leptonica library
            IsEngineAvailable = Leptonica.Initialise(PlugInFolder);
	        // The comment is the localised engine line with the Leptonica version filled in,
	        // followed by the license text.
	        this.Comment = plugInLoadEventArgs.ScanToPDFInstance.Localiser.ResourceString("Standard.Engine.Comment", new object[] {Leptonica.Version}) + LeptonicaCopyright;

            // build UI components
            BuildField();
            // The menus and check box must exist before the events are hooked and before EnableMe
            // and DeskewOptionEnabled run below, which set properties on the menu items without
            // null checks.
            BuildMenus();

            // hook the necessary events
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged += new EventHandler<DocumentProfileEventArgs>(this.DocumentProfileChanged);
            // Unload removes these same three handlers; removing a new delegate for the same
            // method works because delegates compare by target and method.
            plugInLoadEventArgs.ScanToPDFInstance.plugInBuildUI += new EventHandler<UIEventArgs>(BuildUI);
            plugInLoadEventArgs.ScanToPDFInstance.plugInFileCapture += new EventHandler<ImageEventArgs>(FileCapture);

            // Enable menu et field according to plugin availability
            EnableMe(IsEngineAvailable);

            // The On and Off items and the check box are usable only while the plugin is active;
            // this is set only here, while profile changes go through EnableMe instead.
            DeskewOptionEnabled = this.IsActive;
        }

        /// <summary>
        /// Overridden "plugInUnload()" function.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="plugInUnloadEventArgs">The event arguments</param>
        public override void Unload(Object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            base.Unload(sender, plugInUnloadEventArgs);

            // unhook the events
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged -= new EventHandler<DocumentProfileEventArgs>(this.DocumentProfileChanged);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildUI -= new EventHandler<UIEventArgs>(this.BuildUI);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInFileCapture -= new EventHandler<ImageEventArgs>(this.FileCapture);

            // Goes through SaveEditSettings, which also recomputes the on/off state and refreshes
            // the UI before storing.
            SaveEditSettings(PlugInSettings);
        }

        /// <summary>
        /// Overridden "SaveEditSettings()" function.
        /// </summary>
        /// <param name="editSettings">The new settings</param>
        public override void SaveEditSettings(DeskewSettings editSettings)
        {
            // The state ends up on only if the plugin is active and DeskewON was already true; the
            // DeskewOptionActive setter writes the result back into DeskewON, so saving while
            // inactive turns it off.
            DeskewOptionActive = this.IsActive && PlugInSettings.DeskewON;
            SetUIFieldsVisibility();
            base.SaveEditSettings(editSettings);
        }

        /// <summary>
        /// Process the load parameters commands "-deskew 0|1".
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="evArgs">ParametersManagementEventArgs which contains the LoadCommandLineParser command.</param>
        protected override void ParametersManagement(object sender, ParametersManagementEventArgs evArgs)
        {
            base.ParametersManagement(sender, evArgs);
            // Only profile loads and command-line loads reapply the on/off state; other triggers
            // get just the base handling.
            if (evArgs.EventTriggerId == EventTriggerId.DocumentProfileLoad || evArgs.EventTriggerId == EventTriggerId.CommandLineLoad)
            {
                if (evArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    evArgs.ScanToPDFInstance.WriteLine("PageDeskew ParametersLoad");
                
                bool val = false;

                // Worked cases: "-deskew 0" gives false, "-deskew 1" or any other string gives
                // true, a non-string value throws in the cast and the catch leaves false, and with
                // no argument the saved DeskewON is kept.
                object valueget = evArgs.ScanToPDFInstance.CommandLineArguments["deskew"];
                if (valueget != null)
                    try
                    {
                        if ((string)valueget == "0")
                            val = false;
                        else
                            val = true;
                    }
                    catch {}
                else
                    val = PlugInSettings.DeskewON;
                
                // The setter also updates the menu items, the check box and DeskewON.
                DeskewOptionActive = val;
            }
        }

        #endregion

        #region private methods

        #region GUI management

        /// <summary>
        /// Builds the fields.
        /// </summary>
        private void BuildField()
        {
            try
            {
                // The check box is the field that BuildUI adds to the client area; its click goes
                // to the same handler as the menu items, where it falls to the toggle branch.
                uiWindowCheckBox = new CheckBox();
                
                uiWindowCheckBox.Name = "uiWindowCheckBox";
                uiWindowCheckBox.Dock = DockStyle.Fill;
                uiWindowCheckBox.Size = new System.Drawing.Size(536, 20);

                uiWindowCheckBox.Click += new System.EventHandler(this.deskewOptionMenuItem_Click);
            }
            catch (Exception e)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                    ScanToPDFInstance.WriteLine(InternalName, "Exception: " + e.Message);
            }
        }
        
        /// <summary>
        /// Builds main ToolStripMenuItems and EventHandlers.
        /// </summary>
        private void BuildMenus()
        {
			// These fixed texts stay until LoadLanguageDependentResources sets the localised ones.
			PlugInMainMenuItem = new ToolStripMenuItem("Deskew");
            
			deskewOptionOnMenuItem = new ToolStripMenuItem("On");
			deskewOptionOnMenuItem.Click += new System.EventHandler(this.deskewOptionMenuItem_Click);
			
			deskewOptionOffMenuItem = new ToolStripMenuItem("Off");
			deskewOptionOffMenuItem.Click += new System.EventHandler(this.deskewOptionMenuItem_Click);

			// The menu is only built here; BuildUI inserts it into the main menu strip.
			PlugInMainMenuItem.DropDownItems.AddRange(new ToolStripItem[] {deskewOptionOnMenuItem, deskewOptionOffMenuItem});
        }
     
        /// <summary>
        /// Updates UIFields properties according to settings.
        /// </summary>
        private void SetUIFieldsVisibility()
        {
            // The menu and check box appear only when VisibleOnUI is set and the plugin is active;
            // an inactive plugin hides them even with VisibleOnUI true.
            PlugInMainMenuItem.Visible = PlugInSettings.VisibleOnUI && this.IsActive;

            uiWindowCheckBox.Visible = PlugInSettings.VisibleOnUI && this.IsActive;

            // Force events to activate/deactivate some fields according to the PlugInSettings.DeskewON setting
            ScanToPDFInstance.ScanToPDFUI.ExecuteCommand(UICommand.RefreshUI);
        }
        
        /// <summary>
        /// A profile change can change IsActive, so visibility and enabled state are both
        /// recomputed; the controls are enabled only if the library also loaded.
        /// </summary>
        private void DocumentProfileChanged(Object sender, DocumentProfileEventArgs e)
        {
            SetUIFieldsVisibility();
            
            // Enable menu et field according to DocumentProfile
            EnableMe(IsActive && IsEngineAvailable);
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Deskew plugin Options Menu Item Click Event Handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event argument.</param>
        private void deskewOptionMenuItem_Click(object sender, EventArgs e)
        {
			// On and Off set the state directly; any other sender, here the main-window check box,
			// flips the current state.
			if (sender == deskewOptionOnMenuItem)
				DeskewOptionActive = true;
			else if (sender == deskewOptionOffMenuItem)
				DeskewOptionActive = false;
			else
				DeskewOptionActive = !DeskewOptionActive;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Activate/Deactivate plugin UI & menu
        /// </summary>
        /// <param name="flag"></param>
        private void EnableMe(bool flag)
        {
			// Affects the parent menu and the check box, not the On and Off items, which
			// DeskewOptionEnabled controls.
			PlugInMainMenuItem.Enabled = flag;
			uiWindowCheckBox.Enabled = flag;
        }
        
        /// <summary>
        /// Loads all the strings from resource file
        /// </summary>
        protected override void LoadLanguageDependentResources(Object sender, LanguageEventArgs e)
        {
            base.LoadLanguageDependentResources(sender, e);
            // The On and Off items below use the same resource keys that LoadLanguageStrings reads
            // into activeString and inactiveString.
            LoadLanguageStrings(e.Localiser);

            uiWindowCheckBox.Text = e.Localiser.ResourceString("PageDeskew.DeskewCheckBox.Text");
            
            PlugInMainMenuItem.Text = e.Localiser.ResourceString("PageDeskew.DeskewMenuItem.Text");
            deskewOptionOnMenuItem.Text = e.Localiser.ResourceString("Standard.OnText");
            deskewOptionOffMenuItem.Text = e.Localiser.ResourceString("Standard.OffText");
        }
        
        private void LoadLanguageStrings(ILocaliser localiser)
        {
            // A null localiser leaves both strings as they were.
            if (localiser != null)
            {
                activeString = localiser.ResourceString("Standard.OnText");
                inactiveString = localiser.ResourceString("Standard.OffText");
            }
        }

        private void BuildUI(object sender, UIEventArgs e)
        {
            // Runs on the first UI build and again on each language change.
            if (e.EventTriggerId == EventTriggerId.BuildUI || e.EventTriggerId == EventTriggerId.UILanguageChanged)
            {
                MenuStrip menuStrip = this.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.MenuStrip) as MenuStrip;
                if (menuStrip != null)
                    try
                    {
                        // Here the menu is enabled from the settings, whereas Load and
                        // DocumentProfileChanged base it on library availability and plugin
                        // activity.
                        this.PlugInMainMenuItem.Enabled = PlugInSettings.VisibleOnUI && PlugInSettings.Enabled;

                        // Index 2 makes Deskew the third entry of the menu strip; an exception,
                        // such as a strip with fewer than two items, is ignored and leaves the
                        // menu out.
                        menuStrip.Items.Insert(2, this.PlugInMainMenuItem);
                    }
                    catch
                    {}

                // Set even when no menu strip was found.
                PlugInMainMenuItem.Visible = PlugInSettings.VisibleOnUI;

                try
                {
                    this.uiWindowCheckBox.Visible = PlugInSettings.VisibleOnUI && PlugInSettings.Enabled;
                    // Failures to add the check box to the client panel are only logged.
                    e.ClientAreaPanel.AddClientControls(this.uiWindowCheckBox);
                }
                catch (Exception exp)
                {
                    if (ScanToPDFInstance.TraceSwitch.TraceError)
                        ScanToPDFInstance.WriteLine(InternalName, "Exception: " + exp.Message);
                }
            }
        }

        private void FileCapture(object sender, ImageEventArgs e)
        {
            // Pages pass through unchanged while the plugin is inactive or the engine did not
            // load; the trace names the skipped step and the current profile.
            if (!IsActive || !IsEngineAvailable)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", e.ScanToPDFInstance.DocumentProfile, "FileCapture"));
                
                return;
            }
            
            // Deskewing also needs the option on and a page with a file on disk; otherwise the
            // page stays as captured.
            if (this.DeskewOptionActive)
            {
                if ((e.Page != null) && (e.Page.HasExistingFile))
                {
                    string file = e.Page.FilePath;

                    if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                        ScanToPDFInstance.WriteLine(InternalName, string.Format("Deskewing {0}", file));
                    
                    // lockState records what this thread holds (0 none, 1 upgradeable read, 2
                    // write on top of it), so the finally block below releases exactly those
                    // locks.
                    int lockState = 0; // unlocked
                    if (e.Page.BitmapReaderWriterLockSlim != null)
                    {
                        // An upgradeable read lock lets other readers continue while Leptonica
                        // reads and deskews, and lets this thread take the write lock later
                        // without releasing first.
                        e.Page.BitmapReaderWriterLockSlim.EnterUpgradeableReadLock();
                        lockState = 1; // upgradable lock
                    }
                    try	{
                        IntPtr pixPtr = Leptonica.pixRead(file);
                        if (pixPtr != IntPtr.Zero)
                        {
                            try
                            {
                            IntPtr pixPtrRes = Leptonica.pixDeskew(pixPtr, 0);
                            // A zero result means no deskewed image was produced, and the file is
                            // left untouched.
                            if (pixPtrRes != IntPtr.Zero)
                            {
                                try
                                {
                                if (e.Page.BitmapReaderWriterLockSlim != null)
                                {
                                    // The write lock is held only while the file is rewritten,
                                    // keeping readers of the page bitmap out during the change.
                                    e.Page.BitmapReaderWriterLockSlim.EnterWriteLock();
                                    lockState = 2; // write lock
                                }
                                // Overwrites the source file in place; the original pixels are not
                                // kept.
                                Leptonica.pixWrite(
                                    file, // Same source file
                                    pixPtrRes, // Deskewed image data
                                    (int) Leptonica.FileFormat.IFF_DEFAULT // Same file format
                                );
                                // Releasing here and resetting lockState to 1 keeps the finally
                                // block from exiting the write lock a second time; the reload
                                // below runs under the upgradeable read lock only.
                                if (e.Page.BitmapReaderWriterLockSlim != null)
                                {
                                    e.Page.BitmapReaderWriterLockSlim.ExitWriteLock();
                                    lockState = 1; // upgradable lock
                                }

                                // Update image in Scan2Pdf Page object
                                e.Page.ForceReloadFromFile();
                                
                                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                                    ScanToPDFInstance.WriteLine(InternalName, string.Format("Deskewing done on {0}", file));

                                }
                                finally
                                {
                                    // Each native image is freed in its own finally, the deskewed
                                    // one before the source, even if writing or reloading throws.
                                    Leptonica.pixDestroy(ref pixPtrRes);
                                }
                            }
                            }
                            finally
                            {
                                Leptonica.pixDestroy(ref pixPtr);
                            }
                        }
                    }
                    finally {
                        if (e.Page.BitmapReaderWriterLockSlim != null)
                        {
                            // Example: if pixWrite throws while the write lock is held, lockState
                            // is 2, so the write lock is released first and then the upgradeable
                            // lock, the order ReaderWriterLockSlim requires.
                            if (lockState == 2)
                            {
                                e.Page.BitmapReaderWriterLockSlim.ExitWriteLock();
                                lockState = 1; // upgradable lock
                            }
                            if (lockState == 1)
                            {
                                e.Page.BitmapReaderWriterLockSlim.ExitUpgradeableReadLock();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Write-only; it enables or disables the On and Off items and the check box together,
        /// touching the check box only once BuildField has created it.
        /// </summary>
        private bool DeskewOptionEnabled
        {
			set
			{
				deskewOptionOnMenuItem.Enabled = value;
				deskewOptionOffMenuItem.Enabled = value;
                if (uiWindowCheckBox != null)
                    uiWindowCheckBox.Enabled = value;
            }
        }
        
		private bool DeskewOptionActive
		{
		    // The state is read back from the On item's Checked flag, so the menus must be built
		    // before this is read.
		    get {return deskewOptionOnMenuItem.Checked;}
			
		    set
		    {
				deskewOptionOnMenuItem.Checked = value;
				deskewOptionOffMenuItem.Checked = !value;
                if (uiWindowCheckBox != null)
                    uiWindowCheckBox.Checked = value;
                // Every change is written into the settings, so saving them keeps the last chosen
                // state.
                PlugInSettings.DeskewON = value;
            }
		}
		
        #endregion
        

        #endregion
	}
}
