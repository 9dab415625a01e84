/*
 * Edits the file-import source settings stored in
 * CoreSettings.CapturePreferences.ImportSourceDefinition on an options page. LoadData copies the
 * stored values into the controls when the page initialises, and FlushData, run from OnApply,
 * writes the control values back. LoadLanguageDependentResources sets the captions and the
 * localised sort-mode names. It then asks plug-ins through the "plugInGetImportSource" event
 * whether they override the import source. When one does, its comment is shown in red and
 * OnSetActive disables the whole input panel.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Vallator.Gui.OptionsDialog;
using Vallator.Core.Localisation;

using ScanToPDF.Core;
using ScanToPDF.Plugin;
using ScanToPDFUI.WinForms.Controls;

namespace ScanToPDF.UI
{
	internal partial class PageImport : PropertyPage, IScanToPDFPropertyPage
	{
		/// <summary>
		/// Maps each FileCompareMode to its display text for the sort combo box; the keys are added
		/// with empty text in the constructor and filled with localised text later.
		/// </summary>
		IDictionary<FileCompareMode, string> fileCompareModeKeyValueDictionary;
		
		public ScanToPDFCore ParentInstance { get; set; }
		CoreSettings CoreSettings { get; set; }
		
		/// <summary>
		/// Only LoadLanguageDependentResources sets this, and only to true, so once a plug-in
		/// reports an override it stays in force for the lifetime of the page.
		/// </summary>
		bool overrideImportSource = false;
		public bool IsImportSourceOverriden { get { return overrideImportSource; } }
		
		// Language Dependent
		string VARSTR_ChooseScanFolder = string.Empty;
		
		/// <summary>
		/// showfolder controls only the folder box and its browse button; the other import settings
		/// stay visible either way.
		/// </summary>
		internal PageImport(ScanToPDFCore scanToPDFInstance, CoreSettings coreSettings, bool showfolder)
		{
			ParentInstance = scanToPDFInstance;
			CoreSettings = coreSettings;
			
			// All six modes are registered up front, so the combo box offers every mode even if no
			// localiser ever supplies names.
			fileCompareModeKeyValueDictionary = new Dictionary<FileCompareMode, string>();
			fileCompareModeKeyValueDictionary.Add(FileCompareMode.None, string.Empty);
			fileCompareModeKeyValueDictionary.Add(FileCompareMode.Name, string.Empty);
			fileCompareModeKeyValueDictionary.Add(FileCompareMode.Size, string.Empty);
			fileCompareModeKeyValueDictionary.Add(FileCompareMode.CreationDate, string.Empty);
			fileCompareModeKeyValueDictionary.Add(FileCompareMode.ModifiedDate, string.Empty);
			fileCompareModeKeyValueDictionary.Add(FileCompareMode.LastAccessDate, string.Empty);
			
			components = new System.ComponentModel.Container();
			InitializeComponent();
			
			// Must follow InitializeComponent, because the edit box only exists once the designer
			// code has created it.
			importFolderTextBox.Initialise(scanToPDFInstance);
			
			importFolderTextBox.Visible = showfolder;
			cmdBrowseScanFolder.Visible = showfolder;
		}
		
		#region IScanToPDFPropertyPage implementation
		/// <summary>
		/// These members return fixed values, so this page can never be disabled or tied to a
		/// document profile, and the IsDisabled setter ignores what it is given.
		/// </summary>
		public bool CanBeDisabled { get { return false; } }
		public bool IsDisabled { get { return false; } set { } }
		public bool CanBeDocumentProfileDependent { get { return false; } }
		public bool IsDocumentProfileDependent { get { return false; } }
		public EventHandler RepondToGlobalOptionCheckChange { get { return null; } }
		public bool ShouldFlush { get { return false; } }
		#endregion
		
		#region PropertyPage overrides
		public override void OnInit()
		{
			// Layout landmark: Suspend logic
			this.SuspendLayout();
			
			// Load
			LoadData();
			
			// Layout landmark: Resume logic
			this.ResumeLayout();
		}
		
		public override void LoadLanguageDependentResources(ILocaliser localiser)
		{
			// Initialise language specific components
			base.LoadLanguageDependentResources(localiser);
			
			// With a null localiser, the captions, the mode names and the plug-in override check
			// are all skipped.
			if(localiser != null)
			{
				// This is used by BrowseForFolder function
				VARSTR_ChooseScanFolder = localiser.ResourceString("Dialog.BrowseForFolder.ChooseScanFolder");
				
				cmdBrowseScanFolder.Text = localiser.ResourceString("Standard.CmdBrowseFolder.Text");
				fileSortAscendingCheckBox.Text = localiser.ResourceString("Options.PageImport.FileSortAscendingCheckBox.Text");
				labelSortFiles.Text = localiser.ResourceString("Options.PageImport.LabelSortFiles.Text");
				labelMaxNumberOfFiles.Text = localiser.ResourceString("Options.PageImport.LabelMaxNumberOfFiles.Text");
				labelFilter.Text = localiser.ResourceString("Options.PageImport.FileFilter.Text");
				subFoldersCheckBox.Text = localiser.ResourceString("Options.PageImport.Subfolders.Text");
				
				// Fill key-value Dictionarys for the sort file-mode combobox
				fileCompareModeKeyValueDictionary[FileCompareMode.None] = localiser.ResourceString("FileCompareMode.None.DisplayString");
				fileCompareModeKeyValueDictionary[FileCompareMode.Name] = localiser.ResourceString("FileCompareMode.Name.DisplayString");
				fileCompareModeKeyValueDictionary[FileCompareMode.Size] = localiser.ResourceString("FileCompareMode.Size.DisplayString");
				fileCompareModeKeyValueDictionary[FileCompareMode.CreationDate] = localiser.ResourceString("FileCompareMode.CreationDate.DisplayString");
				fileCompareModeKeyValueDictionary[FileCompareMode.ModifiedDate] = localiser.ResourceString("FileCompareMode.ModifiedDate.DisplayString");
				fileCompareModeKeyValueDictionary[FileCompareMode.LastAccessDate] = localiser.ResourceString("FileCompareMode.LastAccessDate.DisplayString");
				
				// Load the control with the Dictionary
				WinformsHelper.LoadListControl<FileCompareMode>(sortFileModeComboBox, fileCompareModeKeyValueDictionary, (FileCompareMode)sortFileModeComboBox.SelectedValue, false);
				
				// Notify the UI if the current scan settings are overriden by any PlugIn and show the comment texts that descripts the situation (PlugIn Name and possibly an description why and what is the result for the user)
				CaptureImportSourceEventArgs args = new CaptureImportSourceEventArgs(ParentInstance);
				
				// The override applies only when the event reports true and the plug-in also set
				// OverrideImportSource; a null comment becomes an empty label.
				if(ParentInstance.TriggerSpecificPlugInEvent<CaptureImportSourceEventArgs>("plugInGetImportSource", null, args, ScanToPDF.Plugin.EventTriggerId.AfterApplicationInit) == true)
				{
					if(args.OverrideImportSource == true)
					{
						string s = args.OverrideImportSourceComment;
						if(s == null)
							s = string.Empty;
						
						settingsOverrideCommentLabel.Text = s;
						settingsOverrideCommentLabel.Visible = true;
						
						overrideImportSource = true;
					}
				}
				
				// Hides the comment label whenever no override was reported.
				settingsOverrideCommentLabel.Visible = overrideImportSource;
			}
		}
		
		public override void OnSetActive()
		{
			// Help topics are initialised every time the page becomes active, not just once.
			ParentInstance.ScanToPDFUI.InitialiseHelpTopics(this);
			
			// If any PlugIn has forced application settings changes, disable GUI for this options page
			fileImportPanel.Enabled = !overrideImportSource;
		}
		
		public override void OnApply()
		{
			FlushData();
		}
		#endregion // PropertyPage overrides
		
		/// <summary>
		/// Settings flow into the controls here. The numeric box accepts 0 to 10000, so a stored
		/// maximum outside that range makes the Value assignment throw.
		/// </summary>
		public void LoadData()
		{
			ImportSourceDefinition isd = CoreSettings.CapturePreferences.ImportSourceDefinition;
			
			importFolderTextBox.Text = isd.Folder;
			WinformsHelper.LoadListControl<FileCompareMode>(sortFileModeComboBox, fileCompareModeKeyValueDictionary, isd.FileSortMode, false);
			fileSortAscendingCheckBox.Checked = isd.AscendingSort;
			maxNumberOfFilesNnumericUpDown.Value = isd.MaxNumberOfFilesToImport;
			fileFilterTextBox.Text = isd.FileFilter;
			subFoldersCheckBox.Checked = isd.ImportSubFolders;
		}
		
		public void FlushData()
		{
			CoreSettings.CapturePreferences.ImportSourceDefinition.Folder = importFolderTextBox.Text;
			CoreSettings.CapturePreferences.ImportSourceDefinition.FileSortMode = (FileCompareMode)sortFileModeComboBox.SelectedValue;
			CoreSettings.CapturePreferences.ImportSourceDefinition.AscendingSort = fileSortAscendingCheckBox.Checked;
			// The decimal from the numeric box is cast to int; for example 999 is stored as 999.
			CoreSettings.CapturePreferences.ImportSourceDefinition.MaxNumberOfFilesToImport = (int)maxNumberOfFilesNnumericUpDown.Value;
			CoreSettings.CapturePreferences.ImportSourceDefinition.FileFilter = fileFilterTextBox.Text;
			CoreSettings.CapturePreferences.ImportSourceDefinition.ImportSubFolders = subFoldersCheckBox.Checked;
		}
		
		void cmdBrowseScanFolder_Click(object sender, EventArgs e)
		{
			// Opens the folder picker with the localised prompt; the chosen path goes into
			// importFolderTextBox and is saved on the next FlushData.
			WinformsHelper.BrowseForFolder(this.ParentForm, VARSTR_ChooseScanFolder, importFolderTextBox);
		}
	}
}
