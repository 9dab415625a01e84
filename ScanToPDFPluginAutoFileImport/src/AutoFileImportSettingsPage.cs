/*
 * Builds the settings page for automatic file import and copies values between an edited settings
 * object and four tabs: mode, import source, backup and error handling. LoadData fills the
 * controls from editedSettings. FlushData writes them back, and OnApply flushes and then passes
 * the result to plugInMain.SaveEditSettings. The import source can be edited in two ways: through
 * simple controls bound to the first ImportSourceDefinition, or through an XML text box that holds
 * every source. advancedMode decides which of the two FlushData trusts, and AdvancedViewToggle
 * carries the first source across when the user switches views. The enum-to-label dictionaries
 * must be filled by LoadLanguageDependentResources before the combo boxes show readable options.
 */
#region Using directives

using System;
using System.Reflection;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ScanToPDFUI.WinForms;
using ScanToPDF;
using ScanToPDF.UI;
using ScanToPDFUI.WinForms.Controls;
using Vallator.Core.Localisation;

#endregion

namespace ScanToPDF.Plugin.AutoFileImport
{
	/// <summary>
	/// Property page for the plugin's AutoFileImportSettings. Nothing on it is saved until OnApply
	/// runs.
	/// </summary>
	public class AutoFileImportSettingsPage : PluginPropertyPageBase<AutoFileImportSettings, PlugInMain>
	{
		public AutoFileImportSettingsPage(PlugInMain plugInMain)
			: base(plugInMain)
		{
			// The keys added here are the options each combo box can offer. Their labels start
			// empty and only gain text in LoadLanguageDependentResources, so a combo loaded before
			// that shows blank entries.
			fileCompareModeKeyValueDictionary = new Dictionary<FileCompareMode, string>();
			fileCompareModeKeyValueDictionary.Add(FileCompareMode.None, string.Empty);
			fileCompareModeKeyValueDictionary.Add(FileCompareMode.Name, string.Empty);
			fileCompareModeKeyValueDictionary.Add(FileCompareMode.Size, string.Empty);
			fileCompareModeKeyValueDictionary.Add(FileCompareMode.CreationDate, string.Empty);
			fileCompareModeKeyValueDictionary.Add(FileCompareMode.ModifiedDate, string.Empty);
			fileCompareModeKeyValueDictionary.Add(FileCompareMode.LastAccessDate, string.Empty);

			operatingModeKeyValueDictionary = new Dictionary<OperatingMode, string>();
			operatingModeKeyValueDictionary.Add(OperatingMode.None, string.Empty);
			operatingModeKeyValueDictionary.Add(OperatingMode.Timer, string.Empty);

			copyModeKeyValueDictionary = new Dictionary<CopyMode, string>();
			copyModeKeyValueDictionary.Add(CopyMode.MakeUniqueFileNameUsingIncrementSuffix, string.Empty);
			copyModeKeyValueDictionary.Add(CopyMode.Overwrite, string.Empty);

			errorActionModeKeyValueDictionary = new Dictionary<ErrorActionMode, string>();
			errorActionModeKeyValueDictionary.Add(ErrorActionMode.None, string.Empty);
			errorActionModeKeyValueDictionary.Add(ErrorActionMode.Move, string.Empty);
			errorActionModeKeyValueDictionary.Add(ErrorActionMode.Delete, string.Empty);

			// Any exception raised while building the controls is discarded and construction
			// carries on.
			try
			{
				InitializeComponent();
			}
			catch
			{
			}

			// Initialize the script edit box to use the properties of the main program
			IScanToPDF scanToPDF = plugInMain.ScanToPDFInstance;
			// This has to come after InitializeComponent, because that is where the three
			// expression boxes are created.
			actionScriptTextBox.Initialise(scanToPDF);
			importFolderTextBox.Initialise(scanToPDF);
			backupFolderTextBox.Initialise(scanToPDF);

			// The link is wired here rather than in InitializeComponent. Clicks are ignored while
			// loading is true, which includes the time before the first LoadData finishes.
			this.advancedLinkLabel.LinkClicked += (sender, e) => AdvancedViewToggle();
		}

		/// <summary>
		/// After the base initialisation, sets which mode-tab controls are enabled, based on
		/// whatever operating mode the combo box currently holds.
		/// </summary>
		public override void OnInit()
		{
			base.OnInit();

			RefreshButtons();
		}

		/// <summary>
		/// Does nothing beyond the base call when localiser is null. Each combo box is reloaded
		/// right after its dictionary's labels change, and the current selection is passed in so
		/// the user's choice survives a change of language.
		/// </summary>
		public override void LoadLanguageDependentResources(ILocaliser localiser)
		{
			base.LoadLanguageDependentResources(localiser);

			if (localiser != null)
			{
				modeTabPage.Text = localiser.ResourceString("AutoFileImport.ModeGroup.Text");
				autoStartAtStartup.Text = localiser.ResourceString("AutoFileImport.Autostart.Text");
				autoImportAfterEndOfSaveBatch.Text = localiser.ResourceString("AutoFileImport.AutoImportAfterEndOfSaveBatch.Text");
				labelOperatingMode.Text = localiser.ResourceString("AutoFileImport.OperatingMode.Text");
				labelInterval.Text = localiser.ResourceString("AutoFileImport.Interval.Text");
				operatingModeKeyValueDictionary[OperatingMode.None] = localiser.ResourceString("AutoFileImport.ManualModeOption.Text");
				operatingModeKeyValueDictionary[OperatingMode.Timer] = localiser.ResourceString("AutoFileImport.TimerModeOption.Text");
				skipIfCannotAccessLabel.Text = localiser.ResourceString("AutoFileImport.SkipIfNoAccess.Text");
				// CurrentEditOperatingMode falls back to None when nothing is selected yet, so
				// this is safe to call before LoadData.
				WinformsHelper.LoadListControl(operatingModeComboBox, operatingModeKeyValueDictionary, CurrentEditOperatingMode, false);

				fileImportTabPage.Text = localiser.ResourceString("Module._Import.ShortDescription");
				importFolderLabel.Text = localiser.ResourceString("AutoFileImport.Folder.Text");
				fileCompareModeKeyValueDictionary[FileCompareMode.None] = localiser.ResourceString("FileCompareMode.None.DisplayString");
				fileCompareModeKeyValueDictionary[FileCompareMode.Name] = localiser.ResourceString("FileCompareMode.Name.DisplayString");
				fileCompareModeKeyValueDictionary[FileCompareMode.Size] = localiser.ResourceString("FileCompareMode.Size.DisplayString");
				fileCompareModeKeyValueDictionary[FileCompareMode.CreationDate] = localiser.ResourceString("FileCompareMode.CreationDate.DisplayString");
				fileCompareModeKeyValueDictionary[FileCompareMode.ModifiedDate] = localiser.ResourceString("FileCompareMode.ModifiedDate.DisplayString");
				fileCompareModeKeyValueDictionary[FileCompareMode.LastAccessDate] = localiser.ResourceString("FileCompareMode.LastAccessDate.DisplayString");
				// The sort-mode combo has no guarded helper property, so its selection is read
				// here with a null check that defaults to None.
				FileCompareMode currentFileCompareMode = FileCompareMode.None;
				if (sortFileModeComboBox.SelectedValue != null)
				{
					currentFileCompareMode = (FileCompareMode)sortFileModeComboBox.SelectedValue;
				}
				WinformsHelper.LoadListControl(sortFileModeComboBox, fileCompareModeKeyValueDictionary, currentFileCompareMode, false);
				cmdBrowseCaptureFolder.Text = localiser.ResourceString("Standard.CmdBrowseFolder.Text");
				fileSortAscendingCheckBox.Text = localiser.ResourceString("Options.PageImport.FileSortAscendingCheckBox.Text");
				labelSortFiles.Text = localiser.ResourceString("Options.PageImport.LabelSortFiles.Text");
				labelMaxNumberOfFiles.Text = localiser.ResourceString("Options.PageImport.LabelMaxNumberOfFiles.Text");
				labelFilter.Text = localiser.ResourceString("Options.PageImport.FileFilter.Text");
				subFoldersCheckBox.Text = localiser.ResourceString("Options.PageImport.Subfolders.Text");
				// In advanced mode the link offers the way back, so it shows the "Normal" text;
				// EnableImportDefinitionView applies the same rule.
				advancedLinkLabel.Text = this.advancedMode ? localiser.ResourceString("Standard.Normal") : localiser.ResourceString("Standard.Advanced");

				backupTabPage.Text = localiser.ResourceString("AutoFileImport.Backup.Text");
				labelBackupFolder.Text = localiser.ResourceString("AutoFileImport.BackupFolder.Text");
				cmdBrowseForFolderButton.Text = localiser.ResourceString("Standard.CmdBrowseFolder.Text");
				autoCreateFolderCheckBox.Text = localiser.ResourceString("Standard.AutoCreateFolderText");

				processDeleteMoveWhenSaveBatchIncompleteCheckBox.Text = localiser.ResourceString("AutoFileImport.ProcessDeleteMoveWhenSaveBatchIncomplete.Text");
				deleteFilesFromSourceFolderCheckBox.Text = localiser.ResourceString("AutoFileImport.DeleteFilesFromSourceFolder.Text");
				labelCopyMode.Text = localiser.ResourceString("AutoFileImport.CopyMode.Text");
				copyModeKeyValueDictionary[CopyMode.MakeUniqueFileNameUsingIncrementSuffix] = localiser.ResourceString("AutoFileImport.CopyModeMakeUniqueFileNameUsingIncrementSuffix.Text");
				copyModeKeyValueDictionary[CopyMode.Overwrite] = localiser.ResourceString("AutoFileImport.CopyModeOverwrite.Text");
				WinformsHelper.LoadListControl(copyModeComboBox, copyModeKeyValueDictionary , CurrentEditCopyMode, false);

				errorCaseTabPage.Text = localiser.ResourceString("AutoFileImport.Error.Text");
				actionLabel.Text = localiser.ResourceString("AutoFileImport.ErrorActionMode.Text");
				errorFolderLabel.Text = localiser.ResourceString("AutoFileImport.ErrorFolder.Text");
				cmdBrowseForErrorFolderButton.Text = localiser.ResourceString("Standard.CmdBrowseFolder.Text");
				autoCreateErrorFolderCheckBox.Text = localiser.ResourceString("Standard.AutoCreateFolderText");

				errorActionModeKeyValueDictionary[ErrorActionMode.None] = localiser.ResourceString("AutoFileImport.ErrorActionMode.None");
				errorActionModeKeyValueDictionary[ErrorActionMode.Move] = localiser.ResourceString("AutoFileImport.ErrorActionMode.Move");
				errorActionModeKeyValueDictionary[ErrorActionMode.Delete] = localiser.ResourceString("AutoFileImport.ErrorActionMode.Delete");
				WinformsHelper.LoadListControl(errorActionModeComboBox, errorActionModeKeyValueDictionary, CurrentEditErrorActionMode, false);

				errorDisplayCheckBox.Text = localiser.ResourceString("AutoFileImport.DisplayError.Text");
				actionScriptLabel.Text = localiser.ResourceString("AutoFileImport.ActionScript.Text");
			}
		}

		/// <summary>
		/// FlushData must run first, otherwise the save would receive settings that lack the user's
		/// latest edits.
		/// </summary>
		public override void OnApply()
		{
			FlushData();

			plugInMain.SaveEditSettings(editedSettings);
		}

		/// <summary>
		/// Only the exact, case-sensitive string "selectfoldertab" is acted on; every other command
		/// is ignored.
		/// </summary>
		public override void OnCommand(string command)
		{
			// Select the folder tab when requested
			if (command == "selectfoldertab")
			{
				paramsTabControl.SelectedTab = fileImportTabPage;
			}
		}


		/// <summary>
		/// loading stays true while the controls are filled and goes false before
		/// EnableImportDefinitionView runs. After that, the advanced link responds to clicks.
		/// </summary>
		public override void LoadData()
		{
			base.LoadData();

			loading = true;

			backupFolderTextBox.Text = editedSettings.UnresolvedBackupFolder;
			autoCreateFolderCheckBox.Checked = editedSettings.AutoCreateFolder;
			processDeleteMoveWhenSaveBatchIncompleteCheckBox.Checked = editedSettings.ProcessMoveCopyDeleteWhenSaveBatchIncomplete;
			deleteFilesFromSourceFolderCheckBox.Checked = editedSettings.DeleteFilesFromSourceFolder;
			WinformsHelper.LoadListControl(operatingModeComboBox, operatingModeKeyValueDictionary, editedSettings.OperatingMode, false);
			WinformsHelper.LoadListControl(copyModeComboBox, copyModeKeyValueDictionary,  editedSettings.CopyMode, false);
			// RefreshButtons sets this same flag from the combo selection; here it comes straight
			// from the stored settings.
			IntervalUpDown.Enabled = editedSettings.OperatingModeIsTimer;
			// NumericUpDown.Value throws when set outside Minimum..Maximum, which is 1..3600 here.
			// A stored interval such as 0 or 5000 is therefore skipped, and the control keeps its
			// previous value (30 on a fresh page).
			try
			{
				IntervalUpDown.Value = (decimal)(editedSettings.ImportTimerInterval);
			}
			catch
			{ }
			autoStartAtStartup.Checked = editedSettings.AutoStartOnStartup;
			autoImportAfterEndOfSaveBatch.Checked = editedSettings.AutoImportAfterEndOfSaveBatch;
			// No guard here: the stored timeout must lie in 0..3600, the control's default Minimum
			// and its set Maximum, or the assignment throws.
			skipIfCannotAccessNumericUpDown.Value = (decimal)editedSettings.SkipFileIfNoAccessForTimeout;

			WinformsHelper.LoadListControl(errorActionModeComboBox, errorActionModeKeyValueDictionary, editedSettings.ErrorAction, false);
			autoCreateErrorFolderCheckBox.Checked = editedSettings.AutoCreateErrorFolder;
			errorFolderTextBox.Text = editedSettings.UnresolvedErrorFolder;
			errorDisplayCheckBox.Checked = editedSettings.DisplayError;
			actionScriptTextBox.Text = editedSettings.ErrorActionScript;

			// The simple controls show only the source at index 0. Any further sources can be seen
			// and edited only in the XML box.
			ImportSourceDefinition modifier = editedSettings.GetImportSourceDefinition(0);
			importFolderTextBox.Text = modifier.Folder;
			WinformsHelper.LoadListControl(sortFileModeComboBox, fileCompareModeKeyValueDictionary, modifier.FileSortMode, false);
			fileSortAscendingCheckBox.Checked = modifier.AscendingSort;
			// The control accepts 0..10000, so a stored value outside that range throws here.
			maxNumberOfFilesNumericUpDown.Value = (decimal)modifier.MaxNumberOfFilesToImport;
			fileFilterTextBox.Text = modifier.FileFilter;
			subFoldersCheckBox.Checked = modifier.ImportSubFolders;

			// The XML box is filled with every source, even in simple mode, so that toggling views
			// or flushing can merge the simple fields into the full list.
			importSourceDefinitionAdvancedTextBox.Text = AutoFileImportSettings.ExportSourcesToXMLString(editedSettings.Sources, true);
			advancedMode = editedSettings.ImportSourceDefinitionAdvancedEnabled;
			loading = false;
			EnableImportDefinitionView(advancedMode);
		}

		/// <summary>
		/// Writes every control back into editedSettings. It is called by OnApply before saving.
		/// </summary>
		public override void FlushData()
		{
			base.FlushData();

			editedSettings.UnresolvedBackupFolder = backupFolderTextBox.Text;
			// These unboxing casts need a selection: a null SelectedValue throws here, unlike the
			// guarded Current… properties, which fall back to a default.
			editedSettings.OperatingMode = (OperatingMode)operatingModeComboBox.SelectedValue;
			editedSettings.CopyMode = (CopyMode)copyModeComboBox.SelectedValue;
			editedSettings.AutoCreateFolder = autoCreateFolderCheckBox.Checked;
			editedSettings.ProcessMoveCopyDeleteWhenSaveBatchIncomplete = processDeleteMoveWhenSaveBatchIncompleteCheckBox.Checked;
			editedSettings.DeleteFilesFromSourceFolder=deleteFilesFromSourceFolderCheckBox.Checked;
			// The decimal value is truncated to int. The controls use whole numbers, so nothing is
			// lost in practice.
			editedSettings.ImportTimerInterval = (int)IntervalUpDown.Value;
			editedSettings.AutoStartOnStartup = autoStartAtStartup.Checked;
			editedSettings.AutoImportAfterEndOfSaveBatch = autoImportAfterEndOfSaveBatch.Checked;
			editedSettings.SkipFileIfNoAccessForTimeout = (int)skipIfCannotAccessNumericUpDown.Value;

			editedSettings.ErrorAction = (ErrorActionMode)errorActionModeComboBox.SelectedValue;
			editedSettings.AutoCreateErrorFolder = autoCreateErrorFolderCheckBox.Checked;
			editedSettings.UnresolvedErrorFolder = errorFolderTextBox.Text;
			editedSettings.DisplayError = errorDisplayCheckBox.Checked;
			editedSettings.ErrorActionScript = actionScriptTextBox.Text;

			ImportSourceDefinition modifier = null;
			
			// The mode is stored first, and the branches below read it back from editedSettings to
			// choose which editor wins.
			editedSettings.ImportSourceDefinitionAdvancedEnabled = this.advancedMode;
			if (!editedSettings.ImportSourceDefinitionAdvancedEnabled)
			{
				// In simple mode the first source definition is updated in place from the simple
				// controls.
				modifier = editedSettings.GetImportSourceDefinition(0);
				modifier.Folder = importFolderTextBox.Text;
				modifier.FileSortMode =(FileCompareMode)sortFileModeComboBox.SelectedValue;
				modifier.AscendingSort = fileSortAscendingCheckBox.Checked;
				modifier.MaxNumberOfFilesToImport = (int)maxNumberOfFilesNumericUpDown.Value;
				modifier.FileFilter = fileFilterTextBox.Text;
				modifier.ImportSubFolders = subFoldersCheckBox.Checked;
			}

			try {
				// The XML box is always parsed. In advanced mode its list is taken as it stands.
				List<ImportSourceDefinition> sources = AutoFileImportSettings.GetSourcesFromXMlText(importSourceDefinitionAdvancedTextBox.Text);
				if (!editedSettings.ImportSourceDefinitionAdvancedEnabled)
				{
					// In simple mode the edited definition replaces element 0, or becomes the only
					// element when the XML lists none. Example: three sources in the XML produce
					// the edited first source followed by the XML's second and third.
					if (sources.Count > 0) sources[0] = modifier; else sources.Add(modifier);
				}
				// Clear empties the old list object itself, so anything else still holding that
				// list sees it empty.
				editedSettings.Sources.Clear();
				editedSettings.Sources = sources;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// One handler serves all three browse buttons. It picks the target text box and the prompt
		/// text by comparing the sender with each button in turn.
		/// </summary>
		private void CmdBrowseForFolderButtonClick(object sender, EventArgs e)
		{
			if ((Control) sender == cmdBrowseCaptureFolder)
			{
				WinformsHelper.BrowseForFolder(ParentForm, plugInMain.ScanToPDFInstance.Localiser.ResourceString("Dialog.BrowseForFolder.ChooseScanFolder"), importFolderTextBox);
			}
			else
				if ((Control) sender == cmdBrowseForFolderButton)
				{
					WinformsHelper.BrowseForFolder(ParentForm, plugInMain.ScanToPDFInstance.Localiser.ResourceString("Dialog.BrowseForFolder.ChooseSaveFolder"), backupFolderTextBox);
				}
				else
					if ((Control) sender == cmdBrowseForErrorFolderButton)
					{
						WinformsHelper.BrowseForFolder(ParentForm, plugInMain.ScanToPDFInstance.Localiser.ResourceString("Dialog.BrowseForFolder.SelectFolder"), errorFolderTextBox);
					}
		}

		/// <summary>
		/// Also wired to copyModeComboBox in InitializeComponent, so changing the copy mode reruns
		/// RefreshButtons, which only reads the operating mode.
		/// </summary>
		private void operatingModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.RefreshButtons();
		}

		/// <summary>
		/// The error-folder label, text box and auto-create box are enabled only when the error
		/// action is Move; None and Delete disable them.
		/// </summary>
		private void errorActionModeComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
			bool selected = this.CurrentEditErrorActionMode == ErrorActionMode.Move;
			errorFolderLabel.Enabled = selected;
			errorFolderTextBox.Enabled = selected;
			autoCreateErrorFolderCheckBox.Enabled = selected;
		}

		/// <summary>
		/// Each Current… property discards a failed cast, for example a null SelectedValue before
		/// the list is loaded, and returns a default instead. The default is None here and for the
		/// error action, and MakeUniqueFileNameUsingIncrementSuffix for the copy mode.
		/// </summary>
		private OperatingMode CurrentEditOperatingMode
		{
			get
			{
				OperatingMode mode = OperatingMode.None;
				try
				{
					mode = (OperatingMode)operatingModeComboBox.SelectedValue;
				}
				catch
				{
				}
				return mode;
			}
		}

		private CopyMode CurrentEditCopyMode
		{
			get
			{
				CopyMode mode = CopyMode.MakeUniqueFileNameUsingIncrementSuffix;
				try
				{
					mode = (CopyMode)copyModeComboBox.SelectedValue;
				}
				catch
				{
				}
				return mode;
			}
		}

	
		private ErrorActionMode CurrentEditErrorActionMode
		{
			get
			{
				ErrorActionMode mode = ErrorActionMode.None;
				try
				{
					mode = (ErrorActionMode)errorActionModeComboBox.SelectedValue;
				}
				catch
				{
				}
				return mode;
			}
		}

		/// <summary>
		/// Example: with Timer selected, auto-start and the interval are enabled and
		/// import-after-save-batch is disabled. With None, auto-start and the interval are disabled
		/// and import-after-save-batch is enabled.
		/// </summary>
		private void RefreshButtons()
		{
			autoStartAtStartup.Enabled = this.CurrentEditOperatingMode != OperatingMode.None;
			autoImportAfterEndOfSaveBatch.Enabled = this.CurrentEditOperatingMode == OperatingMode.None;
			IntervalUpDown.Enabled = this.CurrentEditOperatingMode == OperatingMode.Timer;
		}

		#region private methods

		/// <summary>
		/// Carries the first import source between the simple controls and the XML text when the
		/// view changes, so edits made in one view appear in the other.
		/// </summary>
		private void AdvancedViewToggle()
		{
			if (!loading)
			{
				// The flag is flipped first, so the branch below tests the view being entered, not
				// the one being left.
				this.advancedMode = !this.advancedMode;
				if (this.advancedMode)
				{
					// Entering advanced view: a fresh definition built from the simple controls
					// replaces element 0 of the parsed XML list, or is appended when the list is
					// empty, and the list is serialised back into the box.
					List<ImportSourceDefinition> sources = AutoFileImportSettings.GetSourcesFromXMlText(importSourceDefinitionAdvancedTextBox.Text);
					ImportSourceDefinition modifier = new ImportSourceDefinition();
					modifier.Folder = importFolderTextBox.Text;
					modifier.FileSortMode = (FileCompareMode)sortFileModeComboBox.SelectedValue;
					modifier.AscendingSort = fileSortAscendingCheckBox.Checked;
					modifier.MaxNumberOfFilesToImport = (int)maxNumberOfFilesNumericUpDown.Value;
					modifier.FileFilter = fileFilterTextBox.Text;
					modifier.ImportSubFolders = subFoldersCheckBox.Checked;
					if (sources.Count > 0)
					{
						sources[0] = modifier;
					}
					else
					{
						sources.Add(modifier);
					}
					importSourceDefinitionAdvancedTextBox.Text = AutoFileImportSettings.ExportSourcesToXMLString(sources, true);
				}
				else
				{
					// Returning to simple view: the first parsed source is loaded into the simple
					// controls. An empty list leaves those controls as they were.
					List<ImportSourceDefinition> sources = AutoFileImportSettings.GetSourcesFromXMlText(importSourceDefinitionAdvancedTextBox.Text);
					ImportSourceDefinition modifier = null;
					if (sources.Count > 0)
					{
						modifier = sources[0];
						importFolderTextBox.Text = modifier.Folder;
						WinformsHelper.LoadListControl(sortFileModeComboBox, fileCompareModeKeyValueDictionary, modifier.FileSortMode, false);
						fileSortAscendingCheckBox.Checked = modifier.AscendingSort;
						maxNumberOfFilesNumericUpDown.Value = (decimal)modifier.MaxNumberOfFilesToImport;
						fileFilterTextBox.Text = modifier.FileFilter;
						subFoldersCheckBox.Checked = modifier.ImportSubFolders;
					}
				}
				EnableImportDefinitionView(this.advancedMode);
			}
		}

		/// <summary>
		/// The simple controls and the XML box share simplePanel, and the XML box sits at 0,0 over
		/// them. Only visibility separates the two views, so exactly one set is shown at a time.
		/// </summary>
		private void EnableImportDefinitionView(bool advancedView)
		{
			importFolderLabel.Visible = !advancedView;
			labelFilter.Visible = !advancedView;
			labelSortFiles.Visible = !advancedView;
			labelMaxNumberOfFiles.Visible = !advancedView;
			importFolderTextBox.Visible = !advancedView;
			sortFileModeComboBox.Visible = !advancedView;
			fileSortAscendingCheckBox.Visible = !advancedView;
			maxNumberOfFilesNumericUpDown.Visible = !advancedView;
			fileFilterTextBox.Visible = !advancedView;
			subFoldersCheckBox.Visible = !advancedView;
			cmdBrowseCaptureFolder.Visible = !advancedView;

			importSourceDefinitionAdvancedTextBox.Visible = advancedView;
			
			// The link text is refreshed from the program's localiser so that it matches the view
			// just shown.
			ILocaliser localiser = plugInMain.ScanToPDFInstance.Localiser;
			advancedLinkLabel.Text = advancedView ? localiser.ResourceString("Standard.Normal") : localiser.ResourceString("Standard.Advanced");
		}

		/// <summary>
		/// Maps from enum values to display labels, filled in LoadLanguageDependentResources and
		/// loaded into the matching combo boxes.
		/// </summary>
		private IDictionary<FileCompareMode, string> fileCompareModeKeyValueDictionary;
		private IDictionary<OperatingMode, string> operatingModeKeyValueDictionary;
		private IDictionary<CopyMode, string> copyModeKeyValueDictionary;
		private IDictionary<ErrorActionMode, string> errorActionModeKeyValueDictionary;

		/// <summary>
		/// Holds which editor is active. It is read by FlushData and flipped only by
		/// AdvancedViewToggle.
		/// </summary>
		private bool advancedMode = false;

		#endregion

		#region Dispose
		/// <summary>
		/// The components container holds the edit boxes that were built with it, so disposing it
		/// releases them along with the page.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
				{
					components.Dispose();
				}

			base.Dispose(disposing);
		}
		#endregion

		#region Auto-generated code

		#region Class members
		/// <summary>
		/// Passed to the constructors of the expression and XML edit boxes in InitializeComponent,
		/// which ties their disposal to Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion
		private System.Windows.Forms.Button cmdBrowseForFolderButton;
		private ExpressionEditBox backupFolderTextBox;
		private System.Windows.Forms.CheckBox autoCreateFolderCheckBox;
		private System.Windows.Forms.Label labelBackupFolder;
		private System.Windows.Forms.CheckBox deleteFilesFromSourceFolderCheckBox;
		private System.Windows.Forms.ComboBox copyModeComboBox;
		private System.Windows.Forms.Label labelCopyMode;
		private System.Windows.Forms.ComboBox errorActionModeComboBox;
		private System.Windows.Forms.Button cmdBrowseForErrorFolderButton;
		private System.Windows.Forms.TextBox errorFolderTextBox;
		private System.Windows.Forms.CheckBox autoCreateErrorFolderCheckBox;
		private System.Windows.Forms.Label actionLabel;
		private System.Windows.Forms.Label errorFolderLabel;
		private System.Windows.Forms.CheckBox errorDisplayCheckBox;
		private System.Windows.Forms.TabControl paramsTabControl;
		private System.Windows.Forms.TabPage modeTabPage;
		private System.Windows.Forms.CheckBox autoStartAtStartup;
		private System.Windows.Forms.Label labelOperatingMode;
		private System.Windows.Forms.ComboBox operatingModeComboBox;
		private System.Windows.Forms.NumericUpDown skipIfCannotAccessNumericUpDown;
		private System.Windows.Forms.Label skipIfCannotAccessLabel;
		private System.Windows.Forms.NumericUpDown IntervalUpDown;
		private System.Windows.Forms.Label labelInterval;
		private System.Windows.Forms.TabPage fileImportTabPage;
		private System.Windows.Forms.CheckBox subFoldersCheckBox;
		private System.Windows.Forms.TextBox fileFilterTextBox;
		private System.Windows.Forms.Label labelFilter;
		private System.Windows.Forms.Label labelMaxNumberOfFiles;
		private System.Windows.Forms.NumericUpDown maxNumberOfFilesNumericUpDown;
		private System.Windows.Forms.CheckBox fileSortAscendingCheckBox;
		private System.Windows.Forms.ComboBox sortFileModeComboBox;
		private System.Windows.Forms.Label labelSortFiles;
		private System.Windows.Forms.Button cmdBrowseCaptureFolder;
		private ExpressionEditBox importFolderTextBox;
		private System.Windows.Forms.TabPage backupTabPage;
		private System.Windows.Forms.TabPage errorCaseTabPage;
		private ExpressionMultilineEditBox actionScriptTextBox;
		private System.Windows.Forms.Label importFolderLabel;
		private System.Windows.Forms.Label actionScriptLabel;
		private XmlEditBox importSourceDefinitionAdvancedTextBox;
		private System.Windows.Forms.Panel simplePanel;
		private System.Windows.Forms.LinkLabel advancedLinkLabel;
		private System.Windows.Forms.CheckBox autoImportAfterEndOfSaveBatch;
		private System.Windows.Forms.CheckBox processDeleteMoveWhenSaveBatchIncompleteCheckBox;
		/// <summary>
		/// Starts true, so the advanced toggle does nothing until LoadData has run once.
		/// </summary>
		private bool loading = true;
		/// <summary>
		/// Creates and lays out the four tabs and their controls. It wires the operating-mode and
		/// copy-mode combos to one selection handler, the three browse buttons to one click
		/// handler, and the error-action combo to its value-changed handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.paramsTabControl = new System.Windows.Forms.TabControl();
			this.modeTabPage = new System.Windows.Forms.TabPage();
			this.autoImportAfterEndOfSaveBatch = new System.Windows.Forms.CheckBox();
			this.autoStartAtStartup = new System.Windows.Forms.CheckBox();
			this.labelOperatingMode = new System.Windows.Forms.Label();
			this.operatingModeComboBox = new System.Windows.Forms.ComboBox();
			this.skipIfCannotAccessNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.skipIfCannotAccessLabel = new System.Windows.Forms.Label();
			this.IntervalUpDown = new System.Windows.Forms.NumericUpDown();
			this.labelInterval = new System.Windows.Forms.Label();
			this.fileImportTabPage = new System.Windows.Forms.TabPage();
			this.advancedLinkLabel = new System.Windows.Forms.LinkLabel();
			this.simplePanel = new System.Windows.Forms.Panel();
			this.importFolderTextBox = new ExpressionEditBox(this.components);
			this.cmdBrowseCaptureFolder = new System.Windows.Forms.Button();
			this.subFoldersCheckBox = new System.Windows.Forms.CheckBox();
			this.labelSortFiles = new System.Windows.Forms.Label();
			this.fileFilterTextBox = new System.Windows.Forms.TextBox();
			this.sortFileModeComboBox = new System.Windows.Forms.ComboBox();
			this.importFolderLabel = new System.Windows.Forms.Label();
			this.fileSortAscendingCheckBox = new System.Windows.Forms.CheckBox();
			this.labelFilter = new System.Windows.Forms.Label();
			this.maxNumberOfFilesNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.labelMaxNumberOfFiles = new System.Windows.Forms.Label();
			this.importSourceDefinitionAdvancedTextBox = new XmlEditBox(this.components);
			this.backupTabPage = new System.Windows.Forms.TabPage();
			this.copyModeComboBox = new System.Windows.Forms.ComboBox();
			this.labelBackupFolder = new System.Windows.Forms.Label();
			this.cmdBrowseForFolderButton = new System.Windows.Forms.Button();
			this.processDeleteMoveWhenSaveBatchIncompleteCheckBox = new System.Windows.Forms.CheckBox();
			this.deleteFilesFromSourceFolderCheckBox = new System.Windows.Forms.CheckBox();
			this.backupFolderTextBox = new ExpressionEditBox(this.components);
			this.labelCopyMode = new System.Windows.Forms.Label();
			this.autoCreateFolderCheckBox = new System.Windows.Forms.CheckBox();
			this.errorCaseTabPage = new System.Windows.Forms.TabPage();
			this.actionScriptLabel = new System.Windows.Forms.Label();
			this.actionScriptTextBox = new ExpressionMultilineEditBox(this.components);
			this.errorActionModeComboBox = new System.Windows.Forms.ComboBox();
			this.cmdBrowseForErrorFolderButton = new System.Windows.Forms.Button();
			this.errorFolderLabel = new System.Windows.Forms.Label();
			this.errorFolderTextBox = new System.Windows.Forms.TextBox();
			this.actionLabel = new System.Windows.Forms.Label();
			this.errorDisplayCheckBox = new System.Windows.Forms.CheckBox();
			this.autoCreateErrorFolderCheckBox = new System.Windows.Forms.CheckBox();
			this.paramsTabControl.SuspendLayout();
			this.modeTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.skipIfCannotAccessNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.IntervalUpDown)).BeginInit();
			this.fileImportTabPage.SuspendLayout();
			this.simplePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.maxNumberOfFilesNumericUpDown)).BeginInit();
			this.backupTabPage.SuspendLayout();
			this.errorCaseTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// paramsTabControl
			// 
			this.paramsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.paramsTabControl.Controls.Add(this.modeTabPage);
			this.paramsTabControl.Controls.Add(this.fileImportTabPage);
			this.paramsTabControl.Controls.Add(this.backupTabPage);
			this.paramsTabControl.Controls.Add(this.errorCaseTabPage);
			this.paramsTabControl.Location = new System.Drawing.Point(0, 0);
			this.paramsTabControl.Name = "paramsTabControl";
			this.paramsTabControl.SelectedIndex = 0;
			this.paramsTabControl.Size = new System.Drawing.Size(895, 399);
			this.paramsTabControl.TabIndex = 51;
			// 
			// modeTabPage
			// 
			this.modeTabPage.BackColor = System.Drawing.SystemColors.Control;
			this.modeTabPage.Controls.Add(this.autoImportAfterEndOfSaveBatch);
			this.modeTabPage.Controls.Add(this.autoStartAtStartup);
			this.modeTabPage.Controls.Add(this.labelOperatingMode);
			this.modeTabPage.Controls.Add(this.operatingModeComboBox);
			this.modeTabPage.Controls.Add(this.skipIfCannotAccessNumericUpDown);
			this.modeTabPage.Controls.Add(this.skipIfCannotAccessLabel);
			this.modeTabPage.Controls.Add(this.IntervalUpDown);
			this.modeTabPage.Controls.Add(this.labelInterval);
			this.modeTabPage.Location = new System.Drawing.Point(4, 33);
			this.modeTabPage.Name = "modeTabPage";
			this.modeTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.modeTabPage.Size = new System.Drawing.Size(887, 362);
			this.modeTabPage.TabIndex = 0;
			// 
			// autoImportAfterEndOfSaveBatch
			// 
			this.autoImportAfterEndOfSaveBatch.Location = new System.Drawing.Point(181, 134);
			this.autoImportAfterEndOfSaveBatch.Name = "autoImportAfterEndOfSaveBatch";
			this.autoImportAfterEndOfSaveBatch.Size = new System.Drawing.Size(671, 34);
			this.autoImportAfterEndOfSaveBatch.TabIndex = 1;
			// 
			// autoStartAtStartup
			// 
			this.autoStartAtStartup.Location = new System.Drawing.Point(181, 94);
			this.autoStartAtStartup.Name = "autoStartAtStartup";
			this.autoStartAtStartup.Size = new System.Drawing.Size(671, 34);
			this.autoStartAtStartup.TabIndex = 1;
			// 
			// labelOperatingMode
			// 
			this.labelOperatingMode.Location = new System.Drawing.Point(2, 41);
			this.labelOperatingMode.Name = "labelOperatingMode";
			this.labelOperatingMode.Size = new System.Drawing.Size(171, 20);
			this.labelOperatingMode.TabIndex = 56;
			this.labelOperatingMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// operatingModeComboBox
			// 
			this.operatingModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.operatingModeComboBox.FormattingEnabled = true;
			this.operatingModeComboBox.Location = new System.Drawing.Point(181, 42);
			this.operatingModeComboBox.Name = "operatingModeComboBox";
			this.operatingModeComboBox.Size = new System.Drawing.Size(267, 32);
			this.operatingModeComboBox.TabIndex = 2;
			this.operatingModeComboBox.SelectedIndexChanged += new System.EventHandler(this.operatingModeComboBox_SelectedIndexChanged);
			// 
			// skipIfCannotAccessNumericUpDown
			// 
			this.skipIfCannotAccessNumericUpDown.Location = new System.Drawing.Point(246, 222);
			this.skipIfCannotAccessNumericUpDown.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
			this.skipIfCannotAccessNumericUpDown.Name = "skipIfCannotAccessNumericUpDown";
			this.skipIfCannotAccessNumericUpDown.Size = new System.Drawing.Size(61, 29);
			this.skipIfCannotAccessNumericUpDown.TabIndex = 5;
			this.skipIfCannotAccessNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// skipIfCannotAccessLabel
			// 
			this.skipIfCannotAccessLabel.Location = new System.Drawing.Point(3, 226);
			this.skipIfCannotAccessLabel.Name = "skipIfCannotAccessLabel";
			this.skipIfCannotAccessLabel.Size = new System.Drawing.Size(237, 20);
			this.skipIfCannotAccessLabel.TabIndex = 57;
			this.skipIfCannotAccessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// IntervalUpDown
			// 
			this.IntervalUpDown.Location = new System.Drawing.Point(246, 187);
			this.IntervalUpDown.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
			this.IntervalUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.IntervalUpDown.Name = "IntervalUpDown";
			this.IntervalUpDown.Size = new System.Drawing.Size(61, 29);
			this.IntervalUpDown.TabIndex = 3;
			this.IntervalUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.IntervalUpDown.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
			// 
			// labelInterval
			// 
			this.labelInterval.Location = new System.Drawing.Point(3, 191);
			this.labelInterval.Name = "labelInterval";
			this.labelInterval.Size = new System.Drawing.Size(237, 20);
			this.labelInterval.TabIndex = 54;
			this.labelInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fileImportTabPage
			// 
			this.fileImportTabPage.BackColor = System.Drawing.SystemColors.Control;
			this.fileImportTabPage.Controls.Add(this.advancedLinkLabel);
			this.fileImportTabPage.Controls.Add(this.simplePanel);
			this.fileImportTabPage.Location = new System.Drawing.Point(4, 33);
			this.fileImportTabPage.Name = "fileImportTabPage";
			this.fileImportTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.fileImportTabPage.Size = new System.Drawing.Size(887, 362);
			this.fileImportTabPage.TabIndex = 1;
			// 
			// advancedLinkLabel
			// 
			this.advancedLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.advancedLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.advancedLinkLabel.Location = new System.Drawing.Point(688, 9);
			this.advancedLinkLabel.Name = "advancedLinkLabel";
			this.advancedLinkLabel.Size = new System.Drawing.Size(193, 27);
			this.advancedLinkLabel.TabIndex = 54;
			this.advancedLinkLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// simplePanel
			// 
			this.simplePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.simplePanel.Controls.Add(this.importFolderTextBox);
			this.simplePanel.Controls.Add(this.cmdBrowseCaptureFolder);
			this.simplePanel.Controls.Add(this.subFoldersCheckBox);
			this.simplePanel.Controls.Add(this.labelSortFiles);
			this.simplePanel.Controls.Add(this.fileFilterTextBox);
			this.simplePanel.Controls.Add(this.sortFileModeComboBox);
			this.simplePanel.Controls.Add(this.importFolderLabel);
			this.simplePanel.Controls.Add(this.fileSortAscendingCheckBox);
			this.simplePanel.Controls.Add(this.labelFilter);
			this.simplePanel.Controls.Add(this.maxNumberOfFilesNumericUpDown);
			this.simplePanel.Controls.Add(this.labelMaxNumberOfFiles);
			this.simplePanel.Controls.Add(this.importSourceDefinitionAdvancedTextBox);
			this.simplePanel.Location = new System.Drawing.Point(6, 39);
			this.simplePanel.Name = "simplePanel";
			this.simplePanel.Size = new System.Drawing.Size(875, 320);
			this.simplePanel.TabIndex = 53;
			// 
			// importFolderTextBox
			// 
			this.importFolderTextBox.AcceptReturns = false;
			this.importFolderTextBox.AcceptTabs = false;
			this.importFolderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.importFolderTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.importFolderTextBox.BorderStyle = QWhale.Common.EditBorderStyle.FixedSingle;
			this.importFolderTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.importFolderTextBox.Font = new System.Drawing.Font("Courier New", 10F);
			this.importFolderTextBox.Location = new System.Drawing.Point(147, 13);
			this.importFolderTextBox.Name = "importFolderTextBox";
			this.importFolderTextBox.SearchGlobal = false;
			this.importFolderTextBox.SingleLineMode = true;
			this.importFolderTextBox.Size = new System.Drawing.Size(557, 28);
			this.importFolderTextBox.TabIndex = 1;
			this.importFolderTextBox.Text = "";
			// 
			// cmdBrowseCaptureFolder
			// 
			this.cmdBrowseCaptureFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdBrowseCaptureFolder.Location = new System.Drawing.Point(710, 12);
			this.cmdBrowseCaptureFolder.Name = "cmdBrowseCaptureFolder";
			this.cmdBrowseCaptureFolder.Size = new System.Drawing.Size(159, 26);
			this.cmdBrowseCaptureFolder.TabIndex = 2;
			this.cmdBrowseCaptureFolder.Click += new System.EventHandler(this.CmdBrowseForFolderButtonClick);
			// 
			// subFoldersCheckBox
			// 
			this.subFoldersCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.subFoldersCheckBox.Location = new System.Drawing.Point(711, 43);
			this.subFoldersCheckBox.Name = "subFoldersCheckBox";
			this.subFoldersCheckBox.Size = new System.Drawing.Size(158, 23);
			this.subFoldersCheckBox.TabIndex = 4;
			this.subFoldersCheckBox.UseVisualStyleBackColor = true;
			// 
			// labelSortFiles
			// 
			this.labelSortFiles.Location = new System.Drawing.Point(6, 73);
			this.labelSortFiles.Name = "labelSortFiles";
			this.labelSortFiles.Size = new System.Drawing.Size(136, 23);
			this.labelSortFiles.TabIndex = 47;
			this.labelSortFiles.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fileFilterTextBox
			// 
			this.fileFilterTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fileFilterTextBox.Location = new System.Drawing.Point(147, 43);
			this.fileFilterTextBox.Name = "fileFilterTextBox";
			this.fileFilterTextBox.Size = new System.Drawing.Size(557, 29);
			this.fileFilterTextBox.TabIndex = 3;
			// 
			// sortFileModeComboBox
			// 
			this.sortFileModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sortFileModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.sortFileModeComboBox.Location = new System.Drawing.Point(147, 70);
			this.sortFileModeComboBox.MaxDropDownItems = 15;
			this.sortFileModeComboBox.Name = "sortFileModeComboBox";
			this.sortFileModeComboBox.Size = new System.Drawing.Size(557, 32);
			this.sortFileModeComboBox.TabIndex = 5;
			// 
			// importFolderLabel
			// 
			this.importFolderLabel.Location = new System.Drawing.Point(9, 13);
			this.importFolderLabel.Name = "importFolderLabel";
			this.importFolderLabel.Size = new System.Drawing.Size(137, 23);
			this.importFolderLabel.TabIndex = 49;
			// 
			// fileSortAscendingCheckBox
			// 
			this.fileSortAscendingCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fileSortAscendingCheckBox.Location = new System.Drawing.Point(710, 71);
			this.fileSortAscendingCheckBox.Name = "fileSortAscendingCheckBox";
			this.fileSortAscendingCheckBox.Size = new System.Drawing.Size(159, 23);
			this.fileSortAscendingCheckBox.TabIndex = 6;
			// 
			// labelFilter
			// 
			this.labelFilter.Location = new System.Drawing.Point(9, 43);
			this.labelFilter.Name = "labelFilter";
			this.labelFilter.Size = new System.Drawing.Size(137, 23);
			this.labelFilter.TabIndex = 49;
			// 
			// maxNumberOfFilesNumericUpDown
			// 
			this.maxNumberOfFilesNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.maxNumberOfFilesNumericUpDown.Location = new System.Drawing.Point(771, 107);
			this.maxNumberOfFilesNumericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.maxNumberOfFilesNumericUpDown.Name = "maxNumberOfFilesNumericUpDown";
			this.maxNumberOfFilesNumericUpDown.Size = new System.Drawing.Size(85, 29);
			this.maxNumberOfFilesNumericUpDown.TabIndex = 7;
			this.maxNumberOfFilesNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.maxNumberOfFilesNumericUpDown.Value = new decimal(new int[] {
            999,
            0,
            0,
            0});
			// 
			// labelMaxNumberOfFiles
			// 
			this.labelMaxNumberOfFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelMaxNumberOfFiles.Location = new System.Drawing.Point(3, 108);
			this.labelMaxNumberOfFiles.Name = "labelMaxNumberOfFiles";
			this.labelMaxNumberOfFiles.Size = new System.Drawing.Size(762, 70);
			this.labelMaxNumberOfFiles.TabIndex = 48;
			// 
			// importSourceDefinitionAdvancedTextBox
			// 
			this.importSourceDefinitionAdvancedTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.importSourceDefinitionAdvancedTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.importSourceDefinitionAdvancedTextBox.BorderStyle = QWhale.Common.EditBorderStyle.FixedSingle;
			this.importSourceDefinitionAdvancedTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.importSourceDefinitionAdvancedTextBox.Font = new System.Drawing.Font("Courier New", 10F);
			this.importSourceDefinitionAdvancedTextBox.Location = new System.Drawing.Point(0, 0);
			this.importSourceDefinitionAdvancedTextBox.Name = "importSourceDefinitionAdvancedTextBox";
			this.importSourceDefinitionAdvancedTextBox.SearchGlobal = false;
			this.importSourceDefinitionAdvancedTextBox.Size = new System.Drawing.Size(869, 317);
			this.importSourceDefinitionAdvancedTextBox.TabIndex = 0;
			this.importSourceDefinitionAdvancedTextBox.Text = "";
			// 
			// backupTabPage
			// 
			this.backupTabPage.BackColor = System.Drawing.SystemColors.Control;
			this.backupTabPage.Controls.Add(this.copyModeComboBox);
			this.backupTabPage.Controls.Add(this.labelBackupFolder);
			this.backupTabPage.Controls.Add(this.cmdBrowseForFolderButton);
			this.backupTabPage.Controls.Add(this.processDeleteMoveWhenSaveBatchIncompleteCheckBox);
			this.backupTabPage.Controls.Add(this.deleteFilesFromSourceFolderCheckBox);
			this.backupTabPage.Controls.Add(this.backupFolderTextBox);
			this.backupTabPage.Controls.Add(this.labelCopyMode);
			this.backupTabPage.Controls.Add(this.autoCreateFolderCheckBox);
			this.backupTabPage.Location = new System.Drawing.Point(4, 33);
			this.backupTabPage.Name = "backupTabPage";
			this.backupTabPage.Size = new System.Drawing.Size(887, 362);
			this.backupTabPage.TabIndex = 2;
			// 
			// copyModeComboBox
			// 
			this.copyModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.copyModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.copyModeComboBox.FormattingEnabled = true;
			this.copyModeComboBox.Location = new System.Drawing.Point(184, 67);
			this.copyModeComboBox.Name = "copyModeComboBox";
			this.copyModeComboBox.Size = new System.Drawing.Size(697, 32);
			this.copyModeComboBox.TabIndex = 4;
			this.copyModeComboBox.SelectedIndexChanged += new System.EventHandler(this.operatingModeComboBox_SelectedIndexChanged);
			// 
			// labelBackupFolder
			// 
			this.labelBackupFolder.Location = new System.Drawing.Point(4, 13);
			this.labelBackupFolder.Name = "labelBackupFolder";
			this.labelBackupFolder.Size = new System.Drawing.Size(174, 20);
			this.labelBackupFolder.TabIndex = 48;
			this.labelBackupFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmdBrowseForFolderButton
			// 
			this.cmdBrowseForFolderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdBrowseForFolderButton.Location = new System.Drawing.Point(769, 13);
			this.cmdBrowseForFolderButton.Name = "cmdBrowseForFolderButton";
			this.cmdBrowseForFolderButton.Size = new System.Drawing.Size(112, 26);
			this.cmdBrowseForFolderButton.TabIndex = 2;
			this.cmdBrowseForFolderButton.Click += new System.EventHandler(this.CmdBrowseForFolderButtonClick);
			// 
			// processDeleteMoveWhenSaveBatchIncompleteCheckBox
			// 
			this.processDeleteMoveWhenSaveBatchIncompleteCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.processDeleteMoveWhenSaveBatchIncompleteCheckBox.Location = new System.Drawing.Point(184, 129);
			this.processDeleteMoveWhenSaveBatchIncompleteCheckBox.Name = "processDeleteMoveWhenSaveBatchIncompleteCheckBox";
			this.processDeleteMoveWhenSaveBatchIncompleteCheckBox.Size = new System.Drawing.Size(697, 21);
			this.processDeleteMoveWhenSaveBatchIncompleteCheckBox.TabIndex = 6;
			// 
			// deleteFilesFromSourceFolderCheckBox
			// 
			this.deleteFilesFromSourceFolderCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.deleteFilesFromSourceFolderCheckBox.Location = new System.Drawing.Point(184, 102);
			this.deleteFilesFromSourceFolderCheckBox.Name = "deleteFilesFromSourceFolderCheckBox";
			this.deleteFilesFromSourceFolderCheckBox.Size = new System.Drawing.Size(697, 21);
			this.deleteFilesFromSourceFolderCheckBox.TabIndex = 5;
			// 
			// backupFolderTextBox
			// 
			this.backupFolderTextBox.AcceptReturns = false;
			this.backupFolderTextBox.AcceptTabs = false;
			this.backupFolderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.backupFolderTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.backupFolderTextBox.BorderStyle = QWhale.Common.EditBorderStyle.FixedSingle;
			this.backupFolderTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.backupFolderTextBox.Font = new System.Drawing.Font("Courier New", 10F);
			this.backupFolderTextBox.Location = new System.Drawing.Point(184, 13);
			this.backupFolderTextBox.Name = "backupFolderTextBox";
			this.backupFolderTextBox.SearchGlobal = false;
			this.backupFolderTextBox.SingleLineMode = true;
			this.backupFolderTextBox.Size = new System.Drawing.Size(579, 26);
			this.backupFolderTextBox.TabIndex = 1;
			this.backupFolderTextBox.Text = "";
			// 
			// labelCopyMode
			// 
			this.labelCopyMode.Location = new System.Drawing.Point(3, 66);
			this.labelCopyMode.Name = "labelCopyMode";
			this.labelCopyMode.Size = new System.Drawing.Size(171, 20);
			this.labelCopyMode.TabIndex = 48;
			this.labelCopyMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// autoCreateFolderCheckBox
			// 
			this.autoCreateFolderCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.autoCreateFolderCheckBox.Location = new System.Drawing.Point(184, 42);
			this.autoCreateFolderCheckBox.Name = "autoCreateFolderCheckBox";
			this.autoCreateFolderCheckBox.Size = new System.Drawing.Size(697, 20);
			this.autoCreateFolderCheckBox.TabIndex = 3;
			// 
			// errorCaseTabPage
			// 
			this.errorCaseTabPage.BackColor = System.Drawing.SystemColors.Control;
			this.errorCaseTabPage.Controls.Add(this.actionScriptLabel);
			this.errorCaseTabPage.Controls.Add(this.actionScriptTextBox);
			this.errorCaseTabPage.Controls.Add(this.errorActionModeComboBox);
			this.errorCaseTabPage.Controls.Add(this.cmdBrowseForErrorFolderButton);
			this.errorCaseTabPage.Controls.Add(this.errorFolderLabel);
			this.errorCaseTabPage.Controls.Add(this.errorFolderTextBox);
			this.errorCaseTabPage.Controls.Add(this.actionLabel);
			this.errorCaseTabPage.Controls.Add(this.errorDisplayCheckBox);
			this.errorCaseTabPage.Controls.Add(this.autoCreateErrorFolderCheckBox);
			this.errorCaseTabPage.Location = new System.Drawing.Point(4, 33);
			this.errorCaseTabPage.Name = "errorCaseTabPage";
			this.errorCaseTabPage.Size = new System.Drawing.Size(887, 362);
			this.errorCaseTabPage.TabIndex = 3;
			// 
			// actionScriptLabel
			// 
			this.actionScriptLabel.Location = new System.Drawing.Point(4, 121);
			this.actionScriptLabel.Name = "actionScriptLabel";
			this.actionScriptLabel.Size = new System.Drawing.Size(516, 29);
			this.actionScriptLabel.TabIndex = 54;
			// 
			// actionScriptTextBox
			// 
			this.actionScriptTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.actionScriptTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.actionScriptTextBox.BorderStyle = QWhale.Common.EditBorderStyle.FixedSingle;
			this.actionScriptTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.actionScriptTextBox.Font = new System.Drawing.Font("Courier New", 10F);
			this.actionScriptTextBox.Location = new System.Drawing.Point(3, 153);
			this.actionScriptTextBox.Name = "actionScriptTextBox";
			this.actionScriptTextBox.SearchGlobal = false;
			this.actionScriptTextBox.Size = new System.Drawing.Size(881, 206);
			this.actionScriptTextBox.TabIndex = 6;
			this.actionScriptTextBox.Text = "";
			// 
			// errorActionModeComboBox
			// 
			this.errorActionModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.errorActionModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.errorActionModeComboBox.FormattingEnabled = true;
			this.errorActionModeComboBox.Location = new System.Drawing.Point(185, 12);
			this.errorActionModeComboBox.Name = "errorActionModeComboBox";
			this.errorActionModeComboBox.Size = new System.Drawing.Size(699, 32);
			this.errorActionModeComboBox.TabIndex = 1;
			this.errorActionModeComboBox.SelectedValueChanged += new System.EventHandler(this.errorActionModeComboBox_SelectedValueChanged);
			// 
			// cmdBrowseForErrorFolderButton
			// 
			this.cmdBrowseForErrorFolderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdBrowseForErrorFolderButton.Location = new System.Drawing.Point(772, 43);
			this.cmdBrowseForErrorFolderButton.Name = "cmdBrowseForErrorFolderButton";
			this.cmdBrowseForErrorFolderButton.Size = new System.Drawing.Size(112, 24);
			this.cmdBrowseForErrorFolderButton.TabIndex = 3;
			this.cmdBrowseForErrorFolderButton.Click += new System.EventHandler(this.CmdBrowseForFolderButtonClick);
			// 
			// errorFolderLabel
			// 
			this.errorFolderLabel.Location = new System.Drawing.Point(8, 44);
			this.errorFolderLabel.Name = "errorFolderLabel";
			this.errorFolderLabel.Size = new System.Drawing.Size(170, 20);
			this.errorFolderLabel.TabIndex = 48;
			this.errorFolderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// errorFolderTextBox
			// 
			this.errorFolderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.errorFolderTextBox.Location = new System.Drawing.Point(184, 44);
			this.errorFolderTextBox.Name = "errorFolderTextBox";
			this.errorFolderTextBox.Size = new System.Drawing.Size(582, 29);
			this.errorFolderTextBox.TabIndex = 2;
			// 
			// actionLabel
			// 
			this.actionLabel.Location = new System.Drawing.Point(8, 11);
			this.actionLabel.Name = "actionLabel";
			this.actionLabel.Size = new System.Drawing.Size(171, 20);
			this.actionLabel.TabIndex = 48;
			this.actionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// errorDisplayCheckBox
			// 
			this.errorDisplayCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.errorDisplayCheckBox.Location = new System.Drawing.Point(184, 98);
			this.errorDisplayCheckBox.Name = "errorDisplayCheckBox";
			this.errorDisplayCheckBox.Size = new System.Drawing.Size(700, 20);
			this.errorDisplayCheckBox.TabIndex = 5;
			// 
			// autoCreateErrorFolderCheckBox
			// 
			this.autoCreateErrorFolderCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.autoCreateErrorFolderCheckBox.Location = new System.Drawing.Point(184, 72);
			this.autoCreateErrorFolderCheckBox.Name = "autoCreateErrorFolderCheckBox";
			this.autoCreateErrorFolderCheckBox.Size = new System.Drawing.Size(700, 20);
			this.autoCreateErrorFolderCheckBox.TabIndex = 4;
			// 
			// AutoFileImportSettingsPage
			// 
			this.Controls.Add(this.paramsTabControl);
			this.Name = "AutoFileImportSettingsPage";
			this.Size = new System.Drawing.Size(898, 402);
			this.paramsTabControl.ResumeLayout(false);
			this.modeTabPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.skipIfCannotAccessNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.IntervalUpDown)).EndInit();
			this.fileImportTabPage.ResumeLayout(false);
			this.simplePanel.ResumeLayout(false);
			this.simplePanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.maxNumberOfFilesNumericUpDown)).EndInit();
			this.backupTabPage.ResumeLayout(false);
			this.errorCaseTabPage.ResumeLayout(false);
			this.errorCaseTabPage.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
