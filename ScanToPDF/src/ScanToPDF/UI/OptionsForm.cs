/*
 * Builds the preferences window around an OptionsDialog control. The constructor first registers
 * every settings page in one of three lists by module type: plugin files found in the plugins
 * folder, the built-in pages, and invisible plugins from the core. It then hands those lists to
 * the dialog, which gets a list entry for each one that has a property page. When settings are
 * saved, the optional modules the user has switched on are compared with the stored plugin paths.
 * Plugins are then unloaded or loaded to match, the settings are saved, and a restart is attempted
 * if one is needed. Dispose and the FormClosed handler release the pages that the holders still
 * own.
 */
using System;
using System.IO;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using System.Windows.Forms;
using System.Drawing;
using Vallator.Gui.OptionsDialog;
using System.Diagnostics;
using System.ComponentModel;
using System.Resources;
using System.Collections.Generic;
using Vallator.Core.Localisation;
using WinformsHelper = ScanToPDF.UI.WinformsHelper;
//
// This is the options dialog UI
//
namespace ScanToPDF.UI
{	
	internal class OptionsForm : Form, ILocalisable
	{
		/// <summary>
		/// Raised after a save has reconciled the plugin list, with the PlugInActivated trigger and
		/// the current document profile.
		/// </summary>
		internal event EventHandler<ParametersManagementEventArgs> PreferencesChanged;			
		/// <summary>
		/// Holders are sorted into these three lists by RegisterModule according to their
		/// ModuleType; the same holder objects are later appended to optionsDialog.PluginHolders.
		/// </summary>
		internal List<PluginHolder> _InternalModules { get; private set;	}
		internal List<PluginHolder> _InvisibleModules { get; private set;	}
		internal List<PluginHolder> _OptionalModules { get; private set; }
		internal ScanToPDFCore scanToPDFCore { get; private set; }
		
		public CoreSettings EditCoreSettings { get; set; }
		/// <summary>
		/// Set when a plugin is unloaded or loaded, when unlicensed plugins are removed, or when
		/// Restart is clicked; the save handler clears it once it has called AttemptRestart.
		/// </summary>
		public bool RestartRequired { get; set; }
		
		const string STR_UI = "_UI";
		const string STR_Import = "_Import";
		const string STR_PDF = "_PDF";
		const string STR_DEVICE = "_Device";
		const string STR_Save = "_Save";
		internal const string STR_Activation = "_Activation";
		internal const string STR_SettingsVault = "_SettingsVault";
		const string STR_Application = "_Application";
		
		MainFrame mainFrame;
		/// <summary>
		/// Only when true does RemoveUnlicensedPlugins actually remove anything after the user
		/// confirms.
		/// </summary>
		bool AsTabForm;
		PageActivation pageActivation;
		PageUI pageUI;
        private System.ComponentModel.IContainer components;
		private Vallator.Gui.OptionsDialog.OptionsDialog optionsDialog;
        
		internal OptionsForm(ScanToPDFCore scanToPDFCore, bool asTabForm)
		{
			RestartRequired = false;
			this.scanToPDFCore = scanToPDFCore;
			this.AsTabForm = asTabForm;
			// The main frame is fetched before anything else because ShowInTaskbar,
			// ButtonsSaveOnly and the licence warning all read from it.
			mainFrame = this.scanToPDFCore.ScanToPDFUI.GetUIElement(UIElement.MainFrame) as MainFrame;
            //
            // Required designer variable.
            //
            components = new System.ComponentModel.Container();
			// NOTE: The InitializeComponent call is required for Windows Forms designer support.
			try {
				// A failure here is only traced, so the rest of the constructor runs even if the
				// dialog control was not built.
				InitializeComponent();
			} catch (Exception x) {
                if (this.scanToPDFCore.TraceSwitch.TraceError) this.scanToPDFCore.WriteLine("Exception in OptionsForm InitializeComponent: " + x.Message);
			}		
			EditCoreSettings = this.scanToPDFCore.CoreSettings;
		    this.Icon = this.scanToPDFCore.Resourcer.GetResource(ResourceTypes.Icon, "Settings.ico") as Icon;
			this.ShowInTaskbar = ! mainFrame.SupportsTabbedUI;

			// LOAD IMAGES:		
			try {
				Size iconSize = new Size(48, 48);
	      		// The images are loaded at 48x48. If this fails, the image list stays null, and
	      		// the plugin holders below are built with that null list.
	      		List<Image> images = this.scanToPDFCore.Resourcer.GetImageList("OptionsBar", typeof(OptionsResourcesIndexEnum), iconSize);
				optionsDialog.ImageList = WinformsHelper.GetImageListFromListOfImages(images, iconSize);
			} catch (Exception x) {
				if (this.scanToPDFCore.TraceSwitch.TraceError) this.scanToPDFCore.WriteLine("Exception reading resource OptionsBar imagelist: "+x.Message);
			}
			try {
	      		optionsDialog.PluginActionImageList = this.scanToPDFCore.Resourcer.GetImageList("Plugins", typeof(PluginsAddRemoveEnum), new Size(16, 16));
			} catch (Exception x) {
				if (this.scanToPDFCore.TraceSwitch.TraceError) this.scanToPDFCore.WriteLine("Exception reading resource PluginAction imagelist: "+x.Message);
			}		

			optionsDialog.scanToPDFCore = scanToPDFCore;
			
			try {
				if (this.scanToPDFCore.TraceSwitch.TraceVerbose) this.scanToPDFCore.WriteLine("Collecting DocumentSelectorFrame from plugins");
				// Any failure leaves DocTypeSettingsFrame at the null set by InitializeComponent.
				optionsDialog.DocTypeSettingsFrame = this.scanToPDFCore.GetDocumentSelectorFrame();
			} catch { } // ignore error - we'll go with default-values

			optionsDialog.ButtonsSaveOnly = mainFrame.SupportsTabbedUI;

			// BUILD PAGE-STRUCTURE:		
			if (this.scanToPDFCore.TraceSwitch.TraceVerbose) this.scanToPDFCore.WriteLine("Adding PageUIs");
			_InternalModules = new List<PluginHolder>();
			_InvisibleModules = new List<PluginHolder>();
			_OptionalModules = new List<PluginHolder>();
			PluginHolder moduleUI = new PluginHolder(STR_UI, string.Empty, 0);
			PluginHolder moduleDevice = new PluginHolder(STR_DEVICE, string.Empty, 4);
			PluginHolder moduleImport = new PluginHolder(STR_Import, string.Empty, 1);
			PluginHolder modulePdf = new PluginHolder(STR_PDF, string.Empty, 2);
			PluginHolder moduleSave = new PluginHolder(STR_Save, string.Empty, 3);
			PluginHolder moduleActivation = new PluginHolder(STR_Activation, string.Empty, 5);
			PluginHolder moduleSettingsVault = new PluginHolder(STR_SettingsVault, string.Empty, 6);
			PluginHolder moduleApplication = new PluginHolder(STR_Application, string.Empty, 7);

			// This is set before any holder is built from a file path, so each plugin's
			// RelativePath can be matched against the relative form that IsPluginEnabled computes.
			PluginHolder.PathRelativeTo = this.scanToPDFCore.ApplicationFolder;
			// Add plugins:
			string[] pluginFiles = null;
			try {
				// If the folder cannot be read, pluginFiles stays null and the finally block skips
				// the scan. A file whose holder constructor throws is skipped, and the next file
				// is tried.
				pluginFiles = System.IO.Directory.GetFiles(ScanToPDFCore.StaticPluginsFolder, "*.xtm");
			} catch { } finally {
				if (pluginFiles != null) {
					foreach (string s in pluginFiles) {
						try {
							PluginHolder pluginHolder = new PluginHolder(this.scanToPDFCore.Localiser, ModuleType.Optional, s, optionsDialog.ImageList, optionsDialog.IconSize);
							// A plugin file starts out ticked only if its path is already in
							// AppSettings.PlugInPaths.
							pluginHolder.Loaded = IsPluginEnabled(pluginHolder.RelativePath);
							RegisterModule(pluginHolder, null);
						} catch { } // invalid plugin file...
					}
				}
			}
			
			// LAST BUT NOT LEAST:
			pageUI = new PageUI(this.scanToPDFCore, mainFrame, this);
			// Subscribed in this order, so the core is notified of a language change before this
			// form reloads its own texts.
			pageUI.LanguageChanged += (this.scanToPDFCore.LanguageChangeNotification);
			pageUI.LanguageChanged += LanguageChangeNotification;
			RegisterModule(moduleUI, pageUI);
			RegisterModule(modulePdf, new PagePDF(this));
			// The save page is left out entirely in scan-to-email mode.
			if (!(this.scanToPDFCore.IsScanToEmail))
			{
				RegisterModule(moduleSave, new PageSave(this.scanToPDFCore, this));
			}
			this.pageActivation = new PageActivation(this.scanToPDFCore, mainFrame, this);
			RegisterModule(moduleActivation, this.pageActivation);
			// This check runs after the plugin folder scan, so the SettingsVault page appears only
			// if at least one plugin file produced a holder.
			if (_OptionalModules.Count > 0) RegisterModule(moduleSettingsVault, new PageSettingsVault(this.scanToPDFCore, this)); // only show SettingsVault when there are any plugins
			RegisterModule(moduleApplication, new PageApplication(this.scanToPDFCore, mainFrame, this));
			
			
			// MAKE THE "INVISIBLE-PAGE OBJECTS":
			foreach(System.IO.FileInfo fi in this.scanToPDFCore.GetInvisiblePluginsFileInfos()) {
				// Invisible plugins are always marked Loaded, so LoadPluginList processes them
				// even though it is called with onlyLoadIfEnabled set to true.
				PluginHolder pluginHolder = new PluginHolder(this.scanToPDFCore.Localiser, ModuleType.Invisible, fi.FullName, optionsDialog.ImageList, optionsDialog.IconSize);
				pluginHolder.Loaded = true;
				RegisterModule(pluginHolder, null);
			}
			
			// setup event handling:
			optionsDialog.SaveEventNotification += optionsDialog_SaveEventNotification;
			// The flag is set before applying. optionsDialog_SaveEventNotification attempts a
			// restart whenever it finds the flag set, and then clears it.
			optionsDialog.RestartClicked += (delegate(object sender, EventArgs e) {
				RestartRequired = true;
				SaveAllSettings(sender, e);
			});
			// Selecting a module that is not loaded clears the scan-side warning; selecting a
			// loaded one shows the main frame's activation warning.
			optionsDialog.ItemSelectEvent += (delegate(object sender, ItemSelectEventArgs e) {
                if (!e.PluginHolder.Loaded)
                    DisplayLicenseWarning(false);
                else
                    DisplayLicenseWarning(true);
			});
			

			// This runs only after every page has been registered, because LoadPluginList needs
			// each holder's PropertyPage. Optional modules are filtered by Loaded only when the
			// core has plugins; otherwise none of them is found in the collection, and none gets a
			// page.
			LoadPluginList(_InternalModules, false);
			LoadPluginList(_InvisibleModules, true);
			LoadPluginList(_OptionalModules, this.scanToPDFCore.PlugInCollection.Count > 0);
			
			// When settings cannot be updated, OK and Apply are disabled, and the save handler
			// also returns straight away.
			bool allow = this.scanToPDFCore.SettingsUpdatable;
			optionsDialog.cmdOK.Enabled = allow;
			optionsDialog.cmdApply.Enabled = allow;
			
			LoadLanguageDependentResources(this.scanToPDFCore.Localiser);
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The property page of each holder is disposed and set to null before the lists
				// are cleared. Pages already released by OptionsForm_FormClosed are therefore
				// skipped.
				DisposeOfPluginHolder(_InternalModules);
				DisposeOfPluginHolder(_InvisibleModules);
				DisposeOfPluginHolder(_OptionalModules);
				if (pageActivation != null) pageActivation.Dispose();
				if (pageUI != null) pageUI.Dispose();
				if (optionsDialog != null) {
					optionsDialog.Dispose();
					optionsDialog = null;
				}
			}
			base.Dispose( disposing );
		}
		
		private void DisposeOfPluginHolder(List<PluginHolder> list)
		{
			if (list != null) {
				for (int i=0; i < list.Count; i++) {
					PluginHolder ph = list[i];
					if (ph != null) {
						if (ph.PropertyPage != null) {
							ph.PropertyPage.Dispose();
							ph.PropertyPage = null;
						}
						ph = null;
					}
				}
				list.Clear();
			}
		}
		
        protected override void OnHandleCreated(EventArgs e)
        {
        	base.OnHandleCreated(e);
        	
        	// The initial item is selected through BeginInvoke, so it runs later from the message
        	// queue after handle creation has finished. The UI page is chosen on every opening.
        	this.BeginInvoke(new MethodInvoker(delegate {
		        optionsDialog.ActivateInitialItem(STR_UI); // select this as startup-page always
        	}));
	        
	        this.Visible = true;
			DisplayLicenseWarning(true);
        }
        
		/// <summary>
		/// The list is picked from ModuleType; the page is attached before the holder is added. A
		/// null holder is ignored.
		/// </summary>
		void RegisterModule(PluginHolder moduleHolder, IPropertyPage page)
		{
			if (moduleHolder != null)
			{
				List<PluginHolder> list = null;	
				switch (moduleHolder.ModuleType) {
					case ModuleType.Internal:
						list = this._InternalModules;
						break;
					case ModuleType.Invisible:
						list = this._InvisibleModules;
						break;
					case ModuleType.Optional:
						list = this._OptionalModules;
						break;
				}
				moduleHolder.PropertyPage = page;
		        list.Add(moduleHolder);
        	}
		}
		
		void LoadPluginList(List<PluginHolder> pluginHolderList, bool onlyLoadIfEnabled)
		{
			// Every holder goes into the dialog's collection, even those that end up without a
			// list entry. This lets ReloadPages and OptionsForm_FormClosed reach them all.
			optionsDialog.PluginHolders.AddRange(pluginHolderList);			
			foreach (PluginHolder pluginHolder in pluginHolderList)
			{
				// we only want to add the page if the plugin is either enabled
				// or it is a default-dll, which means that onlyLoadIfEnabled is set to false...
				if (! onlyLoadIfEnabled || pluginHolder.Loaded) {
					try
					{
						IPropertyPage page = null;
						if (pluginHolder.ModuleType == ModuleType.Internal)
						{
							// Internal (AKA Default) modules	
							page = pluginHolder.PropertyPage;
						}
						else 
						{	
							// External (Custom) modules
							ScanToPDFPlugIn foundPlugin = null;
							// External holders are matched to loaded plugins by Key. The page
							// comes from the plugin only if it is loaded, has an activated
							// instance, and implements IScanToPDFPlugInSettings.
							if (scanToPDFCore.PlugInCollection.ContainsKey(pluginHolder.Key))
							{
								foundPlugin = scanToPDFCore.PlugInCollection[pluginHolder.Key];
								pluginHolder.ScanToPDFPlugIn = foundPlugin;
							}
							IPropertyPage[] propertyPages = null; // NOTE: Hack --- supporting only a single page for each module
							if (foundPlugin != null && foundPlugin.Loaded && foundPlugin.ActivatedInstance != null) {
								try {
									if (foundPlugin.ActivatedInstance is IScanToPDFPlugInSettings) { // require settings
										propertyPages = ((IScanToPDFPlugInSettings)foundPlugin.ActivatedInstance).PropertyPages;
									}
								} catch (System.InvalidCastException x) {
									if (scanToPDFCore.TraceSwitch.TraceError) scanToPDFCore.WriteLine(x.Message);
								} catch (Exception x) {
									if (scanToPDFCore.TraceSwitch.TraceError) scanToPDFCore.WriteLine(x.Message);
								}
							}
							if (propertyPages != null) {
								// Only the first page is used. An empty array makes this throw,
								// and the catch below then skips the holder.
								page = propertyPages[0];
							}
							if (page != null) {
								// The page's Tag is set to the holder key so the page can be
								// traced back to its module.
								page.Tag = pluginHolder.Key;
							}
							pluginHolder.PropertyPage = page;
						}
						if (page != null) {
							optionsDialog.AddListViewItem(pluginHolder);
						}
					} catch { }
				}
			}
		}
		
		internal void LanguageChangeNotification(object sender, LanguageChangeEventArgs e)
		{
			LoadLanguageDependentResources(this.scanToPDFCore.Localiser);
		}
		
		bool IsPluginEnabled(string plugInPath)
		{
			List<string> list = scanToPDFCore.AppSettings.PlugInPaths;
			foreach (string s in list) {
				// Each stored path is converted relative to the application folder and compared
				// without regard to case. For example, a stored absolute path under
				// ApplicationFolder matches a holder whose RelativePath differs only in letter
				// case.
				if (String.Compare(Vallator.Core.GlobalHelper.AbsoluteToRelativePath(scanToPDFCore.ApplicationFolder, s), plugInPath, true) == 0) return true;
			}
			return false;
		}
		
		public void LoadLanguageDependentResources(ILocaliser localiser)
		{
			if (localiser != null)
			{
				optionsDialog.LoadLanguageDependentResources(localiser);
				
				this.Text = localiser.ResourceString("Dialog.Preferences.Caption");	
				
				// Internal modules take both name and description from "Module.<Key>…" resources.
				// Optional modules only take a description, keyed by ResourceReferenceName.
				// Invisible modules are not relabelled.
				foreach (PluginHolder ph in _InternalModules) {
					ph.Name = localiser.ResourceString("Module."+ph.Key+".Name");
					ph.Description = localiser.ResourceString("Module."+ph.Key+".ShortDescription", scanToPDFCore.VallatorProductName);
					optionsDialog.SetListViewItemText(ph);
				}
				foreach (PluginHolder ph in _OptionalModules) {
					ph.Description = localiser.ResourceString("Module."+ph.ResourceReferenceName+".Description", scanToPDFCore.VallatorProductName);
					optionsDialog.SetListViewItemText(ph);
				}
			}
		}
			
		
		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			MainFrame.ShowHelp();
			// The event is marked handled before calling the base, so that help is not handled a
			// second time elsewhere.
			hevent.Handled = true;
			base.OnHelpRequested(hevent);
		}
		
		void optionsDialog_SaveEventNotification(object sender, OptionsDialogEventArgs e)
		{
			if (!scanToPDFCore.SettingsUpdatable) return;
			List<string> newPlugInPaths = new List<string>();
			List<string> loadPlugins = new List<string>();
			List<string> unloadPlugins = new List<string>();
			// This rebuilds the enabled list. For example, with stored {A,B} and holders A ticked,
			// B unticked and C ticked, the new paths become {A,C}, C is loaded, and B is unloaded.
			// A holder that is not Valid counts as unticked.
			foreach (PluginHolder p in _OptionalModules) {
				if (p.Valid && p.Loaded) {
					newPlugInPaths.Add(p.RelativePath);
					if (!scanToPDFCore.AppSettings.PlugInPaths.Contains(p.RelativePath)) {
						loadPlugins.Add(p.Path);
					}
				} else if (scanToPDFCore.AppSettings.PlugInPaths.Contains(p.RelativePath)) {
					unloadPlugins.Add(p.Path);
				}
			}
			// The stored list is replaced before the unload and load steps. A plugin that then
			// fails to load or unload stays in the new list anyway, because those errors are
			// swallowed.
			scanToPDFCore.AppSettings.PlugInPaths = newPlugInPaths;
			// first unload then load the plugins:
			foreach (string path in unloadPlugins) {
				RestartRequired = true; // by removing the plugin we should restart the application.
				try {
					scanToPDFCore.PlugInCollection.UnloadPlugInByPath(path);
				} catch {}
			}
			try {
				foreach (string path in loadPlugins) {
					ScanToPDFPlugIn plugin = new ScanToPDFPlugIn(scanToPDFCore, path);
					if (plugin != null) {
						scanToPDFCore.PlugInCollection.AddPlugIn(plugin);
						RestartRequired = true; // we should - but it is a controversial choice from the user's point of view
					}
				}
			} catch {}
			// update event & save settings:
			if (PreferencesChanged != null) PreferencesChanged(this, new ParametersManagementEventArgs(scanToPDFCore, EventTriggerId.PlugInActivated, scanToPDFCore.DocumentProfile));
			// Settings are saved after the event, so listeners can still adjust the core before it
			// is written out.
			scanToPDFCore.SaveSettings();
			if (RestartRequired) {
				RestartRequired = false;
				if (mainFrame != null) {
					mainFrame.AttemptRestart(null);
				}
			}
		}
				
		/// <summary>
		/// After a restore: each page reads the settings again when it is next shown, and until then OK leaves them as they are.
		/// </summary>
		internal void ReloadPages()
		{
			// IsInit is cleared on every page that exists; holders without a page are skipped.
			foreach (PluginHolder ph in optionsDialog.PluginHolders) {
				if (ph.PropertyPage != null) ph.PropertyPage.IsInit = false;
			}
		}
		
		internal void SaveAllSettings(object sender, EventArgs e)
		{
			optionsDialog.Apply(true);
		}
		
		internal void RemoveUnlicensedPlugins()
		{
			// The question lists the unlicensed module names one per line. Any result greater than
			// zero is taken as confirmation.
			List<string> nameList = scanToPDFCore.ScanToPDFLicence.GetUnlicensedModuleNames();
			if (nameList != null && nameList.Count > 0) {
				string pluginNames = string.Join("\n", nameList.ToArray());
				string text = scanToPDFCore.Localiser.ResourceString("MessageBox.RemoveUnlicencedPluginsQuestion.Text", pluginNames);
				if (scanToPDFCore.ScanToPDFUI.MessageBoxQuestion(MessageBoxType.Default, text, scanToPDFCore.Localiser.ResourceString("MessageBox.RemoveUnlicencedPluginsQuestion.Caption"), MessageBoxButtonType.OK_Cancel, false) > 0) {
					List<string> paths = new List<string>();
					foreach (ModuleEventArgs m in scanToPDFCore.ScanToPDFLicence.GetUnlicensedModules()) {
						paths.Add(m.AssemblyFilePath);
					}
					if (AsTabForm) {
						foreach (PluginHolder p in _OptionalModules) {
							// Holders are matched by full Path against the licence's assembly
							// paths. Only Removable ones are deselected, removed from the
							// collection by Key, and removed from the stored paths by
							// RelativePath.
							if (paths.Contains(p.Path)) {
								if (p.Removable) {
									optionsDialog.SelectPluginHolder(p, false); // set plugin holder
                                    scanToPDFCore.PlugInCollection.Remove(p.Key);
									scanToPDFCore.AppSettings.PlugInPaths.Remove(p.RelativePath);
									RestartRequired = true;
								}
							}
						}
					}
				}
			}
		}
		
		void OptionsForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (optionsDialog != null) {
				// The dialog's collection holds the same holder objects as the three lists.
				// Setting each page to null here therefore stops Dispose from disposing those
				// pages again.
				foreach (PluginHolder ph in optionsDialog.PluginHolders) {
					if (ph.PropertyPage != null) {
						ph.PropertyPage.Dispose();
						ph.PropertyPage = null;
					}
				}
			}
		}
		
		
		internal void ReloadActivations()
		{
			if (pageActivation != null) pageActivation.ReloadActivations();
		}
		
		internal void ReloadGeneralSettings()
		{
			if (optionsDialog != null) {
				optionsDialog.RefreshGeneralSettings();
			}
		}
		
		internal void ReloadCoreSettings()
		{
			if (optionsDialog != null) {
				optionsDialog.ReloadCoreSettings();
			}
		}
		
		void DisplayLicenseWarning(bool flag)
		{
			// When flag is false the command gets null, which the ItemSelectEvent handler uses for
			// modules that are not loaded.
			string warningTxt = flag ? mainFrame.GetActivationWarning() : null;
            scanToPDFCore.ScanToPDFUI.ExecuteCommand(UICommand.SetScanSideButtonWarningMessage, warningTxt);
		}
		
		internal void ShowWarning(string warningText)
		{
			// A null or empty text hides the warning instead of showing an empty one.
			if (string.IsNullOrEmpty(warningText)) {
				optionsDialog.HideWarning();
			} else {
				optionsDialog.DisplayWarning(warningText);
			}
		}
		
		internal void LockProfileChange(bool allowIt)
		{
			optionsDialog.LockProfileChange(allowIt);
		}
		
		internal void SelectAutoFileFolder()
		{
			// The page is looked up by the key "autofileimport". The folder tab command is sent
			// only if that activation left an active holder with a page.
			optionsDialog.ActivateItem("autofileimport", true);
			if (optionsDialog.ActivePluginHolder != null && optionsDialog.ActivePluginHolder.PropertyPage != null) {
				optionsDialog.ActivePluginHolder.PropertyPage.OnCommand("selectfoldertab");
			}
		}

		#region Windows Forms Designer generated code
        /// <summary>
        /// The constructor wraps this call in a try/catch. Its values for ButtonsSaveOnly,
        /// DocTypeSettingsFrame and ImageList are defaults that the constructor overwrites
        /// afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.optionsDialog = new Vallator.Gui.OptionsDialog.OptionsDialog();
            this.SuspendLayout();
            // 
            // optionsDialog
            // 
            this.optionsDialog.ButtonsSaveOnly = false;
            this.optionsDialog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsDialog.DocTypeSettingsFrame = null;
            this.optionsDialog.ImageList = null;
            this.optionsDialog.IncludeAllPlugins = false;
            this.optionsDialog.Location = new System.Drawing.Point(0, 0);
            this.optionsDialog.Name = "optionsDialog";
            this.optionsDialog.Size = new System.Drawing.Size(1075, 476);
            this.optionsDialog.TabIndex = 0;
            // 
            // OptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1075, 476);
            this.Controls.Add(this.optionsDialog);
            this.MinimumSize = new System.Drawing.Size(660, 420);
            this.Name = "OptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OptionsForm_FormClosed);
            this.ResumeLayout(false);

        }
		#endregion
    }
}
