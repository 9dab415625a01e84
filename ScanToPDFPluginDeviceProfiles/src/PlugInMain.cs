/*
 * The plug-in keeps named device-settings XML files, one per device profile, in a data folder that
 * is either shared or split by document profile, and hands the selected file's settings to capture
 * when scanning starts. Load subscribes the host events and registers one variable and two
 * functions, and Unload removes the event handlers again. ParametersManagement reacts to
 * document-profile events, either choosing and loading a device profile or creating, copying,
 * renaming or deleting the per-document folder. ProfileParametersManagement does the matching work
 * on single device files. CurrentSettingsFilePath is the shared state behind CurrentProfile, the
 * DeviceProfile variable and the frame's selected entry, and the frame and property page lists are
 * re-read from disk after each change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using ScanToPDF;
using ScanToPDF.UI;
using Vallator.Capture;

namespace ScanToPDF.Plugin.DeviceProfiles
{
	/// <summary>
	/// PlugInSettings is created in Load and is overwritten from disk by ParametersLoad or
	/// LoadFromXMLFile whenever a device profile is selected or edited, so it always reflects the
	/// most recently loaded file.
	/// </summary>
	public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<DeviceProfilesSettings, DeviceProfilesSettingsPage, PlugInMain>, IScanToPDFPlugInSettings, IPlugIn<DeviceProfilesSettings>
	{
        #region Data definitions - private members

        #region Variable names
        /// <summary>
        /// Name of the expression variable answered by GetVariableValue, matched
        /// case-insensitively.
        /// </summary>
        const string STR_ProfileName = "DeviceProfile";
        #endregion Variable names

        #region Function names
        /// <summary>
        /// Both function names are handled the same way by EvaluateFunction: their single argument
        /// is a settings file path that becomes the selected device profile.
        /// </summary>
        const string STR_Func_LoadDeviceProfile = "LoadDeviceProfile";
        const string STR_Func_LoadTwainProfile = "LoadTwainProfile";
        #endregion Function names

        #region Structures
        /// <summary>
        /// Key format for the machine-level stored device profile: host internal name, plug-in
        /// internal name, then the document profile or STR_Global. For example, document profile
        /// "My Docs" fills the last slot with "My_Docs".
        /// </summary>
        const string STR_Profiles = "/{0}/Profiles/{1}/{2}";
        const string STR_Global = "Global";
        #endregion Structures

        /// <summary>
        /// Read from the command line in Load; while true, EnableOptionButton keeps the frame
        /// disabled whatever devices are available.
        /// </summary>
        bool deviceSettingsLocked;
		/// <summary>
		/// Persisted per person by Load/SaveFixedPluginSettings and applied to the frame's Visible
		/// flag in SetUIFieldsVisibility.
		/// </summary>
		internal bool ProfileSelectorVisibleOnUI { get; set; }

		/// <summary>
		/// Bare file name from /devicesettings, for example "C:\Scan\Duplex.xml" becomes "Duplex";
		/// it wins over the stored choice only on LoadingProfile, not on reloads.
		/// </summary>
		string defaultCmdlineDevice;

		/// <summary>
		/// Created lazily by SetupFrame during UI building, so every method that touches it except
		/// EnableOptionButton first checks for null.
		/// </summary>
		DeviceProfileFrame settingsFrame;
		#endregion Data definitions - private members

		#region Constructor
		public PlugInMain(): base(Assembly.GetExecutingAssembly(), "DeviceProfiles", "Device Profiles", ScanToPDFModule.ScanToPDFModuleID.PlugIn0, true, true)
		{
			this.ProfileSelectorVisibleOnUI = true;
		}
		#endregion Constructor

		#region Interface IPlugIn
		public override void Load(Object sender, PlugInLoadEventArgs plugInLoadEventArgs)
		{
			base.Load(sender, plugInLoadEventArgs);

			// The settings object must exist before any profile load or capture uses
			// PlugInSettings.
			base.PlugInSettings = new DeviceProfilesSettings(ScanToPDFInstance);

			// A missing argument yields null or empty, and both leave no command-line default.
			defaultCmdlineDevice = Convert.ToString(ScanToPDFInstance.CommandLineArguments["devicesettings"]);
			if (!string.IsNullOrEmpty(defaultCmdlineDevice))
			{
				defaultCmdlineDevice = Path.GetFileNameWithoutExtension(defaultCmdlineDevice);
			}

			// "/devicesettingslocked", "=true" or "=1" lock the settings
			string locked = this.ScanToPDFInstance.CommandLineArguments["devicesettingslocked"];
			// Traces: "1" short-circuits to true; "true" parses to true; "false", "0" or a missing
			// value end as false. The TryParse out argument writes into the same field before the
			// outer assignment sets the final value.
			this.deviceSettingsLocked = locked == "1" || (bool.TryParse(locked, out this.deviceSettingsLocked) && this.deviceSettingsLocked);

			// Each handler added here is removed in Unload, so the two lists must be kept in step.
			plugInLoadEventArgs.ScanToPDFInstance.plugInBuildUI += this.BuildUI;
			plugInLoadEventArgs.ScanToPDFInstance.plugInCaptureStart += this.CaptureStart;
			plugInLoadEventArgs.ScanToPDFInstance.plugInButtonClick += this.ButtonClick;

			plugInLoadEventArgs.ScanToPDFInstance.plugInGetVariableValue += this.GetVariableValue;
			plugInLoadEventArgs.ScanToPDFInstance.plugInEvaluateFunction += this.EvaluateFunction;

			// Declared as a string so expressions can read the current device profile name.
			plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_ProfileName] = new VariableDefinition(STR_ProfileName, VariableDataType.VariableString);

			plugInLoadEventArgs.ScanToPDFInstance.AddFunction(STR_Func_LoadDeviceProfile, 1, 1);
			plugInLoadEventArgs.ScanToPDFInstance.AddFunction(STR_Func_LoadTwainProfile, 1, 1);
		}

		public override void Unload(Object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
		{
			base.Unload(sender, plugInUnloadEventArgs);
			plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildUI -= BuildUI;
			plugInUnloadEventArgs.ScanToPDFInstance.plugInCaptureStart -= CaptureStart;
			plugInUnloadEventArgs.ScanToPDFInstance.plugInButtonClick -= ButtonClick;
			plugInUnloadEventArgs.ScanToPDFInstance.plugInGetVariableValue -= this.GetVariableValue;
			plugInUnloadEventArgs.ScanToPDFInstance.plugInEvaluateFunction -= EvaluateFunction;
		}

		/// <summary>
		/// Bare file name of the current settings file, e.g. ".../Scanner A.xml" gives "Scanner A";
		/// empty when no file has been chosen yet.
		/// </summary>
		public string CurrentProfile
		{
			get
			{
				if (!string.IsNullOrEmpty(CurrentSettingsFilePath))
				{
					return Path.GetFileNameWithoutExtension(CurrentSettingsFilePath);
				}
				return string.Empty;
			}
		}
		#endregion Interface IPlugIn

		#region Extended ScanToPDF events
		protected override void ParametersManagement(Object sender, ParametersManagementEventArgs evArgs)
		{
			// Loading and reloading pick a device profile by priority: command-line name (first
			// load only), then the stored machine value, then the current profile.
			if ((evArgs.EventTriggerId == EventTriggerId.LoadingProfile) || (evArgs.EventTriggerId == EventTriggerId.ReloadingProfile))
			{
				string profileName = null;
				if (evArgs.EventTriggerId == EventTriggerId.LoadingProfile)
				{
                    // Fixed settings such as ProfileSelectorVisibleOnUI are read only on the first
                    // load, not on a reload.
                    LoadFixedPluginSettings();
					if (!string.IsNullOrEmpty(this.defaultCmdlineDevice))
					{
						profileName = this.defaultCmdlineDevice;
					}
				}
				if (string.IsNullOrEmpty(profileName))
				{
					profileName = LoadInitialProfileValue();
				}
				if (string.IsNullOrEmpty(profileName))
				{
					profileName = CurrentProfile;
				}
				// An empty or unknown name still yields a path, because GetSettingsFilePath falls
				// back to Default.xml or the first XML file in the folder.
				CurrentSettingsFilePath = GetDeviceSettingsFilePath(evArgs.Profile.Name, profileName);
				ParametersLoad(evArgs, CurrentSettingsFilePath);
				string directory = Path.GetDirectoryName(CurrentSettingsFilePath);
				// Re-reads the frame list from the folder of the file just loaded.
				ReloadSettingsFrameListFromFolder(directory);
			}
			else if (evArgs.EventTriggerId == EventTriggerId.FlushingCurrentProfile)
			{
				// Flushing writes the settings back to the current device profile's file within
				// the document profile being flushed.
				string settingsPath = GetDeviceSettingsFilePath(evArgs.Profile.Name, CurrentProfile);
				ParametersFlush(evArgs, settingsPath);
			}
			else
			{
				// The remaining events are document-profile operations, which only matter when
				// device files are kept in per-document folders.
				if (evArgs.Profile == null || string.IsNullOrEmpty(evArgs.Profile.Name) || !this.IsDocumentProfileDependent)
				{
					return;
				}
				// newItem is true only for NewDocumentProfile, so that path points at the named
				// file even before it exists.
				string profilePath = GetDeviceSettingsFilePath(evArgs.Profile.Name, CurrentProfile, (evArgs.EventTriggerId == EventTriggerId.NewDocumentProfile));
				FileInfo profileInfo = new FileInfo(profilePath);
				// If the source settings file is missing there is nothing to copy, rename or
				// delete.
				if ((evArgs.EventTriggerId == EventTriggerId.CopyDocumentProfile ||
					evArgs.EventTriggerId == EventTriggerId.RenameDocumentProfile ||
					evArgs.EventTriggerId == EventTriggerId.DeleteDocumentProfile) &&
					!profileInfo.Exists)
				{
					return;
				}
				string profileDestinationPath = string.Empty;
				if (!string.IsNullOrEmpty(evArgs.DestinationProfileName))
				{
					// Built with newItem true inside the source document's folder, so it is always
					// "<destination>.xml" there; it is used only for the empty and same-path
					// checks below.
					profileDestinationPath = GetSettingsFilePath(GetDevicesFolderPath(evArgs.Profile.Name), evArgs.DestinationProfileName, true);
					FileInfo profileDestinationInfo = new FileInfo(profileDestinationPath);
				}
				if (evArgs.EventTriggerId == EventTriggerId.CopyDocumentProfile || evArgs.EventTriggerId == EventTriggerId.RenameDocumentProfile)
				{
					if (string.IsNullOrEmpty(profileDestinationPath))
					{
						return;
					}
				}
				// Source and destination resolving to one path means the operation would act on
				// itself, so nothing is done.
				if (!string.IsNullOrEmpty(profilePath) && !string.IsNullOrEmpty(profileDestinationPath) && (profilePath == profileDestinationPath))
				{
					return;
				}
				if (!string.IsNullOrEmpty(profilePath))
				{
					try
					{
						// Each case acts on the folder that holds the settings file, that is the
						// whole document profile folder, not the single file.
						switch (evArgs.EventTriggerId)
						{
							case EventTriggerId.NewDocumentProfile:
								if (!profileInfo.Directory.Exists)
								{
									profileInfo.Directory.Create();
								}
								break;
							case EventTriggerId.CopyDocumentProfile:
								if (profileInfo.Directory.Exists)
								{
									// The folder is copied to a sibling named after the
									// destination profile, e.g. Data/Invoices to Data/Receipts; an
									// error such as an existing target file is caught below and
									// ignored.
									CopyFilesRecursively(profileInfo.Directory, new DirectoryInfo(Path.Combine(profileInfo.Directory.Parent.FullName, evArgs.DestinationProfileName)));
								}
								break;
							case EventTriggerId.RenameDocumentProfile:
								if (profileInfo.Directory.Exists)
								{
									profileInfo.Directory.MoveTo(Path.Combine(profileInfo.Directory.Parent.FullName, evArgs.DestinationProfileName));
								}
								break;
							case EventTriggerId.DeleteDocumentProfile:
								// DeleteDirectory does nothing when the folder is already gone.
								DeleteDirectory(profileInfo.Directory);
								break;
						}
					}
					catch
					{
					}
					// the list shows the current document profile's folder (reading a folder moved or deleted would make it again)
					ReloadSettingsFrameListFromFolder(GetDevicesFolderPath(ScanToPDFInstance.DocumentProfile));
				}
			}
		}

		/// <summary>
		/// Device-profile operations on single XML files in the current document profile's folder;
		/// evArgs.Profile.Path is taken as the file path of the source device profile.
		/// </summary>
		internal void ProfileParametersManagement(Object sender, ParametersManagementEventArgs evArgs)
		{
			string deviceProfileName = null;
			if (evArgs.Profile != null)
			{
				deviceProfileName = evArgs.Profile.Path;
			}
			else
			{
				deviceProfileName = GetDeviceSettingsFilePath(this.ScanToPDFInstance.DocumentProfile, evArgs.Profile.Name, (evArgs.EventTriggerId == EventTriggerId.NewDeviceProfile));
			}
			FileInfo profileInfo = new FileInfo(deviceProfileName);
			string deviceProfileDestinationName = string.Empty;
			FileInfo profileDestinationInfo = null;
			if (!string.IsNullOrEmpty(evArgs.DestinationProfileName))
			{
				// Destination is built with newItem true, so it is the "<name>.xml" path even
				// though the file does not exist yet.
				deviceProfileDestinationName = GetDeviceSettingsFilePath(this.ScanToPDFInstance.DocumentProfile, evArgs.DestinationProfileName, true);
				profileDestinationInfo = new FileInfo(deviceProfileDestinationName);
			}
			// Set by the cases that change the folder's contents, so the frame list is re-read at
			// the end; selection and export leave it false.
			bool saveToXML = false;
			switch (evArgs.EventTriggerId)
			{
				case EventTriggerId.SelectingDeviceProfile:
					// Selecting makes the file current, loads it into PlugInSettings, refreshes
					// the list and stores the name per machine so LoadInitialProfileValue returns
					// it on the next start.
					CurrentSettingsFilePath = deviceProfileName;
					// The load receives args carrying the current document profile rather than the
					// device profile held by evArgs.
					ParametersManagementEventArgs evArgsLoad = new ParametersManagementEventArgs(evArgs.ScanToPDFInstance, evArgs.EventTriggerId, evArgs.ScanToPDFInstance.DocumentProfile);
					ParametersLoad(evArgsLoad, CurrentSettingsFilePath);
					string directory = Path.GetDirectoryName(CurrentSettingsFilePath);
					ReloadSettingsFrameListFromFolder(directory);
					FlushCurrentProfileValue(CurrentProfile);
					break;
				case EventTriggerId.NewDeviceProfile:
					// A new device profile starts from a fresh settings object saved to the new
					// path, after its folder is made to exist.
					IPlugInSettings settings = ((ScanToPDFPlugInSettings<IScanToPDF, IScanToPDF>)this.PlugInSettings).Create();
					if (settings != null && EnsureFolderExist(profileInfo.DirectoryName))
					{
						settings.SaveToXMLFile(deviceProfileName);
					}
					if (SettingsPageValid)
					{
						PropertyPage.AddDocumentProfileToListview(evArgs.Profile, true);
					}
					saveToXML = true;
					break;
				case EventTriggerId.CopyDeviceProfile:
					IPlugInSettings settingsCopy = ((ScanToPDFPlugInSettings<IScanToPDF, IScanToPDF>)this.PlugInSettings).Create();
					if (settingsCopy != null && EnsureFolderExist(profileDestinationInfo.DirectoryName))
					{
						// Copying loads the source file into a fresh object and saves it under the
						// destination name, rather than copying the file on disk.
						settingsCopy.LoadFromXMLFile(deviceProfileName);
						settingsCopy.SaveToXMLFile(deviceProfileDestinationName);
					}
					if (SettingsPageValid)
					{
						ScanToPDF.DocumentProfile destinationProfile = new ScanToPDF.DocumentProfile(deviceProfileDestinationName);
						PropertyPage.AddDocumentProfileToListview(destinationProfile, true);
					}
					saveToXML = true;
					break;
				case EventTriggerId.RenameDeviceProfile:
					if (!string.IsNullOrEmpty(deviceProfileDestinationName) && EnsureFolderExist(profileDestinationInfo.DirectoryName))
					{
						// Renaming is a plain file move, skipped when no destination name was
						// given.
						profileInfo.MoveTo(deviceProfileDestinationName);
					}
					if (SettingsPageValid)
					{
						ScanToPDF.DocumentProfile destinationProfile = new ScanToPDF.DocumentProfile(deviceProfileDestinationName);
						PropertyPage.RenameDocumentProfileInListview(evArgs.Profile, destinationProfile);
					}
					saveToXML = true;
					break;
				// Here DestinationProfileName names another document profile and Profile.Name the
				// device file, so the settings are written into that document's folder under the
				// same device name.
				case EventTriggerId.ExportParametersProfile:
					IPlugInSettings settingsExport = ((ScanToPDFPlugInSettings<IScanToPDF, IScanToPDF>)this.PlugInSettings).Create();
					settingsExport.LoadFromXMLFile(deviceProfileName);
					settingsExport.SaveToXMLFile(GetDeviceSettingsFilePath(evArgs.DestinationProfileName, evArgs.Profile.Name, true));
					break;
				case EventTriggerId.DeleteDeviceProfile:
					File.Delete(deviceProfileName);
					if (SettingsPageValid)
					{
						PropertyPage.RemoveDocumentProfileFromListview(evArgs.Profile);
					}
					saveToXML = true;
					break;
			}
			if (saveToXML)
			{
				// Re-read from the source file's folder, which is also the destination folder for
				// copy and rename.
				ReloadSettingsFrameListFromFolder(profileInfo.Directory.FullName);
			}
		}

		/// <summary>
		/// The frame is refreshed from the folder of the current settings file, while the property
		/// page list comes from the newly chosen document profile's folder.
		/// </summary>
		void DocumentProfileChanged(Object sender, DocumentProfileEventArgs e)
		{
			if (this.settingsFrame != null)
			{
				string settingsFileDirectory = Path.GetDirectoryName(CurrentSettingsFilePath);
				Dictionary<string, string> deviceList = GetDeviceList(settingsFileDirectory);
				settingsFrame.LoadValues(deviceList, Path.GetFileNameWithoutExtension(CurrentSettingsFilePath), true);
			}
			if (SettingsPageValid)
			{
				var profileList = GetProfileList(e.DocumentProfile);
				PropertyPage.ReloadProfiles(profileList);
			}
			SetUIFieldsVisibility();
		}

		/// <summary>
		/// The frame only exists after UI building, so before that only the base resources are
		/// loaded.
		/// </summary>
		protected override void LoadLanguageDependentResources(Object sender, LanguageEventArgs e)
		{
			base.LoadLanguageDependentResources(sender, e);
			if (this.settingsFrame != null)
			{
				this.settingsFrame.LoadLanguageDependentResources(this, e);
			}
		}
		#endregion Extended ScanToPDF events

		#region Interface IScanToPDFPlugInSettings
		/// <summary>
		/// The page is created on first request or whenever SettingsPageValid reports it unusable.
		/// </summary>
		public IPropertyPage[] PropertyPages
		{
			get
			{
				if (!SettingsPageValid)
				{
					PropertyPage = new DeviceProfilesSettingsPage(this);
				}
				IPropertyPage[] pages = new Vallator.Gui.OptionsDialog.PropertyPage[]{PropertyPage};
				return pages;
			}
		}
		#endregion Interface IScanToPDFPlugInSettings

		#region Settings dialog management
		/// <summary>
		/// Writes PlugInSettings to the current device profile's file in the current document's
		/// folder, reapplies frame visibility and persists the selector flag.
		/// </summary>
		public override void SaveEditSettings(DeviceProfilesSettings editSettings)
		{
			//update the XMLSettings incl. frame
			string settingsFileFolder = GetDeviceSettingsFilePath(this.ScanToPDFInstance.DocumentProfile, CurrentProfile);
			this.PlugInSettings.SaveToXMLFile(settingsFileFolder);
			SetUIFieldsVisibility();
            SaveFixedPluginSettings();
        }

        /// <summary>
        /// The flag is reset to true first, so a missing stored value means the selector is shown.
        /// </summary>
        protected override bool LoadFixedPluginSettings()
        {
            bool result = base.LoadFixedPluginSettings();
            ProfileSelectorVisibleOnUI = true;
            bool visible;
            if (ScanToPDFInstance.GetApplicationData(DataType.Person, ProfileSelectorVisibleOnUIPath, out visible))
            {
                ProfileSelectorVisibleOnUI = visible;
            }
            return result;
        }

        /// <summary>
        /// Reports false if either the base save or the flag save fails.
        /// </summary>
        protected override bool SaveFixedPluginSettings()
        {
            bool result = base.SaveFixedPluginSettings();
            if (!ScanToPDFInstance.SaveApplicationData(DataType.Person, ProfileSelectorVisibleOnUIPath, ProfileSelectorVisibleOnUI))
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Per-person key such as "/{host}/{plug-in}/ProfileSelectorVisible".
        /// </summary>
        private string ProfileSelectorVisibleOnUIPath
        {
            get
            {
                return string.Format("/{0}/{1}/ProfileSelectorVisible", ScanToPDFInstance.InternalName, InternalName);
            }
        }
        #endregion Settings dialog management

        #region PlugIn user interface management
        /// <summary>
        /// The frame is built once; later calls only reload its list. Errors are traced, not
        /// thrown, so settingsFrame can stay null.
        /// </summary>
        private void SetupFrame(bool visible, string defaultDeviceName)
		{
			Dictionary<string, string> deviceList = null;
			try
			{
				deviceList = GetDeviceList(GetDevicesFolderPath(ScanToPDFInstance.DocumentProfile));
				if (this.settingsFrame == null)
				{
					this.settingsFrame = new DeviceProfileFrame(this, deviceList, defaultDeviceName);
					this.settingsFrame.Dock = DockStyle.Fill;
					this.settingsFrame.Name = "settingsFrame";
				}
				else
				{
					this.settingsFrame.LoadValues(deviceList, defaultDeviceName);
				}
			}
			catch (Exception ex)
			{
				if (ScanToPDFInstance.TraceSwitch.TraceError)
				{
					ScanToPDFInstance.WriteLine(InternalName, ex.Message);
				}
			}
		}

		/// <summary>
		/// Maps each "*.xml" file's bare name to its full path, creating the folder first if it
		/// can. The result is never empty: with no files it holds one "Default" entry for a
		/// Default.xml that may not exist yet.
		/// </summary>
		Dictionary<string, string> GetDeviceList(string xmlSettingsFileFolder)
		{
			Dictionary<string, string> deviceSettings = new Dictionary<string, string>();
			if (!Directory.Exists(xmlSettingsFileFolder))
			{
				try
				{
					Directory.CreateDirectory(xmlSettingsFileFolder);
				}
				catch
				{
				}
			}
			if (Directory.Exists(xmlSettingsFileFolder))
			{
				var profiles = Directory.GetFiles(xmlSettingsFileFolder, "*.xml");
				if (profiles != null && profiles.Length > 0)
				{
					foreach (var profilePath in profiles)
					{
						deviceSettings.Add(Path.GetFileNameWithoutExtension(profilePath), profilePath);
					}
				}
			}
			if (deviceSettings.Count < 1)
			{
				string defaultFileName = Path.Combine(xmlSettingsFileFolder, "Default.xml");
				deviceSettings.Add(Path.GetFileNameWithoutExtension(defaultFileName), defaultFileName);
			}
			return deviceSettings;
		}

		internal List<ScanToPDF.DocumentProfile> GetProfileList()
		{
			return GetProfileList(null);
		}

		/// <summary>
		/// A null or empty name means the current document profile.
		/// </summary>
		internal List<ScanToPDF.DocumentProfile> GetProfileList(string profileName)
		{
			List<ScanToPDF.DocumentProfile> profileList = new List<ScanToPDF.DocumentProfile>();
			if (string.IsNullOrEmpty(profileName))
			{
				profileName = ScanToPDFInstance.DocumentProfile;
			}
			var folder = GetDevicesFolderPath(profileName);
			foreach (var fp in GetDeviceList(folder))
			{
				var p = new ScanToPDF.DocumentProfile(fp.Value);
				profileList.Add(p);
			}
			return profileList;
		}

		/// <summary>
		/// Does nothing until the frame exists; the selected entry is the current file's name, and
		/// the page list is rebuilt from the current document profile's folder, not from
		/// settingsFolder.
		/// </summary>
		void ReloadSettingsFrameListFromFolder(string settingsFolder)
		{
			if (!string.IsNullOrEmpty(settingsFolder))
			{
				if (this.settingsFrame != null)
				{
					string defaultDeviceName = null;
					if (!string.IsNullOrEmpty(CurrentSettingsFilePath))
					{
						defaultDeviceName = Path.GetFileNameWithoutExtension(CurrentSettingsFilePath);
					}
					var deviceProfiles = GetDeviceList(settingsFolder);
					this.settingsFrame.LoadValues(deviceProfiles, defaultDeviceName);
					if (SettingsPageValid)
					{
						var profileList = GetProfileList();
						PropertyPage.ReloadProfiles(profileList);
					}
				}
			}
		}

		/// <summary>
		/// Edits a separate settings object loaded from the chosen file; on OK it is saved to that
		/// file and PlugInSettings is reloaded from it, so the edited file's values become active.
		/// The method returns true whatever the dialog result.
		/// </summary>
		internal bool ShowPlugInSettingsDialog(IWin32Window owner, KeyValuePair<string, string> vPair)
		{
			var settingsFilePath = vPair.Value;
			DeviceProfilesSettings editSettingSettings = new DeviceProfilesSettings(ScanToPDFInstance);
			((ScanToPDFPlugInSettings<IScanToPDF, IScanToPDF>)editSettingSettings).LoadFromXMLFile(settingsFilePath);
			using (PlugInSettingsForm dlg = new PlugInSettingsForm(this, editSettingSettings))
			{
				try
				{
					if (dlg.ShowDialog() == DialogResult.OK)
					{
                        ((ScanToPDFPlugInSettings<IScanToPDF, IScanToPDF>)editSettingSettings).SaveToXMLFile(settingsFilePath);

                        //apply
                        ((ScanToPDFPlugInSettings<IScanToPDF, IScanToPDF>)this.PlugInSettings).LoadFromXMLFile(settingsFilePath);
					}
				}
				catch (System.Runtime.InteropServices.SEHException)
				{
					//ignore this exception because sometimes a 
					//External component has thrown an exception.
				}
			}
			return true;
		}

		/// <summary>
		/// EnableOptionButton ignores its argument, so a device UI toggle only re-evaluates the
		/// frame's enabled state.
		/// </summary>
		void ButtonClick(Object sender, ButtonClickEventArgs e)
		{
			if (e.ButtonName == "tbShowDeviceUI")
			{
				EnableOptionButton(!this.ScanToPDFInstance.ScanToPDFUI.DeviceUI);
			}
		}

		void BuildUI(Object sender, UIEventArgs e)
		{
			if (e.EventTriggerId == EventTriggerId.BuildingUI || e.EventTriggerId == EventTriggerId.ReBuildingUI)
			{
				// The frame is created or refreshed before being added, with the current profile
				// preselected.
				SetupFrame(ProfileSelectorVisibleOnUI, CurrentProfile);
				if (settingsFrame != null)
				{
					this.settingsFrame.LoadLanguageDependentResources(e.ScanToPDFInstance.Localiser);
					try
					{
						// A failure to add the frame to the client area is ignored, and the
						// remaining setup still runs.
						e.ClientAreaPanel.AddClientControls(new Control[] { this.settingsFrame });
					}
					catch
					{
					}
					SetUIFieldsVisibility();
					EnableOptionButton(ScanToPDFInstance.ScanToPDFUI.DeviceUI);
					if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
					{
						ScanToPDFInstance.WriteLine(InternalName, "OverrideDeviceOptions set to true!");
					}
					// With the frame present the plug-in supplies device options itself through
					// CaptureStart.
					e.UIState.OverrideDeviceOptions = true;
				}
				if (this.PropertyPage != null && this.PropertyPage.profileSelector != null)
				{
					this.PropertyPage.profileSelector.UpdateExportFunctionVisibility();
				}
			}
		}
		#endregion PlugIn user interface management

		#region ScanToPDF capture and transfer image logic
		/// <summary>
		/// Only in the Scanning state the loaded settings are passed as device parameters and the
		/// host is asked to apply them, while the capture job itself stays with the host.
		/// </summary>
		void CaptureStart(Object sender, ImageCaptureEventArgs e)
		{
			if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
			{
				ScanToPDFInstance.WriteLine(InternalName, "CaptureStart");
			}

			if (ScanToPDFInstance.CurrentApplicationState == ApplicationState.Scanning)
			{
				e.DeviceParameters = this.PlugInSettings;
				e.DoSetParameters = true;
				e.JobDoneByPlugIn = false;
			}
		}
		#endregion ScanToPDF capture and transfer image logic

		#region Frame and Options button management
		void SetUIFieldsVisibility()
		{
			if (this.settingsFrame != null)
			{
				this.settingsFrame.Visible = this.ProfileSelectorVisibleOnUI;
			}
			// The toolbar hide command is sent on every call, whether or not a frame exists.
			ScanToPDFInstance.ScanToPDFUI.ExecuteCommand(UICommand.ToolBar_Hide);
		}

		void EnableOptionButton(bool showDeviceUI)
		{
			// Enabled only when a TWAIN or WIA device manager is available and the settings are
			// not locked.
			this.settingsFrame.Enabled = (TWAINManager.IsAvailable || Vallator.Wia.WIAManager.IsAvailable) && !this.deviceSettingsLocked;
		}

		/// <summary>
		/// The pair's value is the settings file path; the key is not used here.
		/// </summary>
		internal void SelectSettings(KeyValuePair<string, string> keyValuePair)
		{
			ScanToPDF.DocumentProfile profile = new ScanToPDF.DocumentProfile(keyValuePair.Value);
			ParametersManagementEventArgs evArgs = new ParametersManagementEventArgs(ScanToPDFInstance, EventTriggerId.SelectingDeviceProfile, profile);
			ProfileParametersManagement(this, evArgs);
		}
		#endregion Frame and Options button management

		#region Device settings files management
		string GetDeviceSettingsFilePath(string documentProfileName, string deviceProfileName)
		{
			return GetDeviceSettingsFilePath(documentProfileName, deviceProfileName, false);
		}

		/// <summary>
		/// newItem true returns the named path even if the file is missing, which is needed when
		/// creating or renaming.
		/// </summary>
		internal string GetDeviceSettingsFilePath(string documentProfileName, string deviceProfileName, bool newItem)
		{
			var xmlSettingsFileFolder = GetDevicesFolderPath(documentProfileName);
			return GetSettingsFilePath(xmlSettingsFileFolder, deviceProfileName, newItem);
		}

		/// <summary>
		/// Per-document subfolders are used only when the host offers a document profile selector
		/// and the plug-in can be and is document dependent; otherwise all device files share
		/// PlugInDataFolder.
		/// </summary>
		string GetDevicesFolderPath(string documentProfileName)
		{
			string xmlSettingsFileFolder = null;
			if (ScanToPDFInstance.DocumentProfiles.IsSelectorAvailable && this.CanBeDocumentDependent && this.IsDocumentProfileDependent)
			{
				xmlSettingsFileFolder = Path.Combine(PlugInDataFolder, documentProfileName);
			}
			else
			{
				xmlSettingsFileFolder = PlugInDataFolder;
			}
			return xmlSettingsFileFolder;
		}

		/// <summary>
		/// Lookup order: named file, Default.xml, first XML file found, else the Default.xml path.
		/// Example: profile "Color" in a folder holding only Gray.xml returns Gray.xml. GetFiles
		/// yields rooted paths, so Path.Combine returns profiles[0] unchanged.
		/// </summary>
		string GetSettingsFilePath(string folder, string profile, bool newItem)
		{
			string settingsPath = null;
			if (!string.IsNullOrEmpty(profile))
			{
				settingsPath = System.IO.Path.Combine(folder, profile + ".xml");
				if (newItem || File.Exists(settingsPath))
				{
					return settingsPath;
				}
			}
			settingsPath = Path.Combine(folder, "Default.xml");
			if (newItem || File.Exists(settingsPath))
			{
				return settingsPath;
			}
			if (Directory.Exists(folder))
			{
				var profiles = Directory.GetFiles(folder, "*.xml");
				if (profiles != null && profiles.Length > 0)
				{
					return Path.Combine(folder, profiles[0]);
				}
			}
			return Path.Combine(folder, "Default.xml");
		}
		#endregion Device settings files management

		#region File and Directory management
		/// <summary>
		/// CopyTo is called without overwrite, so an existing target file throws and stops the
		/// copy.
		/// </summary>
		void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
		{
			target.Create();
			foreach (DirectoryInfo dir in source.GetDirectories())
			{
				CopyFilesRecursively(dir, target.CreateSubdirectory(dir.Name));
			}
			foreach (FileInfo file in source.GetFiles())
			{
				file.CopyTo(Path.Combine(target.FullName, file.Name));
			}
		}

		bool DeleteDirectory(DirectoryInfo directoryInfo)
		{
			return directoryInfo.Exists && DeleteDirectory(directoryInfo.FullName);
		}

		/// <summary>
		/// Files and subfolders are removed first because Directory.Delete with recursive false
		/// needs an empty folder.
		/// </summary>
		bool DeleteDirectory(string folderPath)
		{
			bool result = false;
			foreach (var file in Directory.GetFiles(folderPath))
			{
				File.Delete(file);
			}
			var folders = Directory.GetDirectories(folderPath);
			foreach (var folder in folders)
			{
				DeleteDirectory(folder);
			}
			Directory.Delete(folderPath, false);
			return result;
		}
		#endregion File and Directory management

		#region function and variable management
		/// <summary>
		/// Function names match case-insensitively; the first parameter is the file path, and its
		/// bare name becomes the key.
		/// </summary>
		void EvaluateFunction(Object sender, EvaluateFunctionEventArgs e)
		{
			if ((string.Compare(e.FunctionName, STR_Func_LoadDeviceProfile, true) == 0) ||
				(string.Compare(e.FunctionName, STR_Func_LoadTwainProfile, true) == 0))
			{
                string path = e.FunctionParameters.GetStringParameter(1);
				if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
				{
					ScanToPDFInstance.WriteLine(InternalName, string.Format("{0} load device profile from:{1}", e.FunctionName, path));
				}
				SelectSettings(new KeyValuePair<string, string>(Path.GetFileNameWithoutExtension(path), path));
			}
		}

		/// <summary>
		/// Reports the bare file name of the current settings file, matched case-insensitively.
		/// </summary>
		void GetVariableValue(Object sender, GetVariableValueEventArgs e)
		{
			if (string.Compare(e.VariableName, STR_ProfileName, true) == 0)
			{
				e.Value = Path.GetFileNameWithoutExtension(CurrentSettingsFilePath);
				e.HasValue = true;
			}
		}

		/// <summary>
		/// Reads the stored choice from machine data; callers treat a null or empty result as no
		/// stored choice.
		/// </summary>
		string LoadInitialProfileValue()
		{
			string profilePath = null;
			if (ScanToPDFInstance.GetApplicationData(DataType.Machine, this.XMLCurrentProfilePath, out profilePath))
			{
				if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
				{
                    ScanToPDFInstance.WriteLine(InternalName, "load current profile=" + profilePath);
				}
			}
			return profilePath;
		}

		/// <summary>
		/// A failed save is only traced, so the next start falls back to the current or default
		/// profile.
		/// </summary>
		void FlushCurrentProfileValue(string currentProfile)
		{
			if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
			{
				ScanToPDFInstance.WriteLine(InternalName, "save current profile=" + currentProfile);
			}
			if (!ScanToPDFInstance.SaveApplicationData(DataType.Machine, XMLCurrentProfilePath, currentProfile))
			{
				if (ScanToPDFInstance.TraceSwitch.TraceError)
				{
					ScanToPDFInstance.WriteLine(InternalName, "Error writing current profile!");
				}
			}
		}

		string XMLCurrentProfilePath
		{
			get
			{
				// Depends only on IsDocumentProfileDependent, not on the selector check used by
				// GetDevicesFolderPath, with spaces replaced by underscores in the key.
				string path = this.IsDocumentProfileDependent ? ScanToPDFInstance.DocumentProfile.Replace(" ", "_") : STR_Global;
				return string.Format(STR_Profiles, ScanToPDFInstance.InternalName, InternalName, path);
			}
		}
		#endregion function and variable management

		#region IPlugIn<DeviceProfilesSettings> Members

		/// <summary>
		/// The explicit IPlugIn members below forward to the inherited members of the same name.
		/// </summary>
		IScanToPDF IPlugIn<DeviceProfilesSettings>.ScanToPDFInstance
		{
			get
			{
				return ScanToPDFInstance;
			}
		}

		DeviceProfilesSettings IPlugIn<DeviceProfilesSettings>.PlugInSettings
		{
			get
			{
				return PlugInSettings;
			}
		}

		string IPlugIn<DeviceProfilesSettings>.PlugInDataFolder
		{
			get
			{
				return PlugInDataFolder;
			}
		}

		bool IPlugIn<DeviceProfilesSettings>.CanBeDocumentDependent
		{
			get
			{
				return CanBeDocumentDependent;
			}
		}

		bool IPlugIn<DeviceProfilesSettings>.IsDocumentProfileDependent
		{
			get
			{
				return IsDocumentProfileDependent;
			}
			set
			{
				IsDocumentProfileDependent = value;
			}
		}

		System.IO.Stream IPlugIn<DeviceProfilesSettings>.HelpTableResourceStream
		{
			get
			{
                return this.HelpTableResourceStream;
			}
		}

		void IPlugIn<DeviceProfilesSettings>.ChangeGlobalFlag(bool isDocumentProfileDependent)
		{
            this.ChangeGlobalFlag(isDocumentProfileDependent);
		}
		#endregion
	}
}
