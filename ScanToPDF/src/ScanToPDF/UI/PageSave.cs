/*
 * Edits save-related capture preferences in a WinForms property page: the default folder, which
 * append choices are available and which one is the default, automatic save, blank-page removal
 * with its noise and margin modes, and whether to launch the mail client. LoadData copies values
 * from OptionsForm.EditCoreSettings.CapturePreferences into the controls, and OnApply calls
 * FlushData to write them back, resolving the append choice against the checked items. Three
 * dictionaries map enum values to display text; the constructor fills them with empty text and
 * LoadLanguageDependentResources replaces it, reloading each list while keeping its selection. The
 * append list treats item index i as the i-th value returned by
 * Enum.GetValues(typeof(AppendChoice)).
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Vallator.Core.Localisation;
using Vallator.Gui.OptionsDialog;
using ScanToPDF.Plugin;

#endregion

namespace ScanToPDF.UI
{
	/// <summary>
	/// PageSave.
	/// </summary>
	internal class PageSave : PropertyPage, IScanToPDFPropertyPage, ILocalisable
	{
		#region Fields

		/// <summary>
		/// This CheckedListBox carries two settings at once: its check marks record which append
		/// choices are available, and its selected item is the default choice. FlushData reads
		/// both.
		/// </summary>
		CheckedListBox appendChoiceComboBox;
		/// <summary>
		/// Maps each AppendChoice to its localised display text. WarningBox also reads it to name a
		/// choice in a message.
		/// </summary>
		IDictionary<AppendChoice, string> appendChoiceKeyValueDictionary;
		CheckBox automaticSaveCheckBox;
		ComboBox blankPageMarginComboBox;
		Label blankPageMarginLabel;
		/// <summary>
		/// Maps each MarginMode to its localised display text for blankPageMarginComboBox.
		/// </summary>
		IDictionary<MarginMode, string> marginModeKeyValueDictionary;
		ComboBox blankPageNoiseComboBox;
		Label blankPageNoiseLabel;
		/// <summary>
		/// Maps each NoiseMode to its localised display text for blankPageNoiseComboBox.
		/// </summary>
		IDictionary<NoiseMode, string> noiseModeKeyValueDictionary;
		Button cmdBrowseDefaultFolder;
		IContainer components;
		TextBox defaultFolderTextBox;
		CheckBox launchEMailClientCheckBox;
		Label labelAppendChoice;
		Label labelDefaultFolder;
		CheckBox onlySubFoldersCheckBox;
		CheckBox removeBlankPagesCheckBox;
		/// <summary>
		/// Red label, visible only when UIState overrides the save options and supplies a non-empty
		/// comment.
		/// </summary>
		Label settingsOverrideCommentLabel;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the PageSave class.
		/// </summary>
		/// <param name="parentInstance">
		/// A <see cref="IScanToPDF"/>.
		/// </param>
		/// <param name="optionsForm">
		/// A <see cref="OptionsForm"/>.
		/// </param>
		internal PageSave(IScanToPDF parentInstance, OptionsForm optionsForm)
		{
			ParentInstance = parentInstance;
			OptionsForm = optionsForm;
			// Every enum key is added up front with empty text. Later indexer assignments then
			// only replace values, and the dictionaries already hold every key whenever a list
			// control is loaded from them.
			appendChoiceKeyValueDictionary = new Dictionary<AppendChoice, string>();
			appendChoiceKeyValueDictionary.Add(AppendChoice.InsertAtStart, string.Empty);
			appendChoiceKeyValueDictionary.Add(AppendChoice.InsertAtEnd, string.Empty);
			appendChoiceKeyValueDictionary.Add(AppendChoice.InsertAfterPage, string.Empty);
			appendChoiceKeyValueDictionary.Add(AppendChoice.OverWrite, string.Empty);
			this.noiseModeKeyValueDictionary = new Dictionary<NoiseMode, string>();
			this.noiseModeKeyValueDictionary.Add(NoiseMode.Low, string.Empty);
			this.noiseModeKeyValueDictionary.Add(NoiseMode.Normal, string.Empty);
			this.noiseModeKeyValueDictionary.Add(NoiseMode.High, string.Empty);
			this.marginModeKeyValueDictionary = new Dictionary<MarginMode, string>();
			this.marginModeKeyValueDictionary.Add(MarginMode.None, string.Empty);
			this.marginModeKeyValueDictionary.Add(MarginMode.Normal, string.Empty);
			this.marginModeKeyValueDictionary.Add(MarginMode.Large, string.Empty);
			InitializeComponent();
			// This handler can only be attached after InitializeComponent has created the check
			// box. Toggling the check box enables or disables the noise and margin controls
			// together.
			this.removeBlankPagesCheckBox.CheckedChanged += (sender, e) => this.EnabledBlankPageNoise(this.removeBlankPagesCheckBox.Checked);
			// The only-subfolders box stays hidden, and SetControls keeps it disabled, yet
			// LoadData and FlushData still copy its value to and from the settings.
			this.onlySubFoldersCheckBox.Visible = false;
		}
		#endregion

		#region IScanToPDFPropertyPage Members

		/// <summary>
		/// Can be disabled.
		///
		/// </summary>
		public bool CanBeDisabled
		{
			// This page is never disableable and never document-profile dependent. The related
			// getters below likewise return constant values.
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Is disabled.
		///
		/// </summary>
		public bool IsDisabled
		{
			get
			{
				return false;
			}
			// Assignments to IsDisabled are discarded, so the getter always keeps returning false.
			set
			{
			}
		}

		/// <summary>
		/// Can be dependent on a document profile.
		///
		/// </summary>
		public bool CanBeDocumentProfileDependent
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Is dependent on document profile.
		///
		/// </summary>
		public bool IsDocumentProfileDependent
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Should flush.
		///
		/// </summary>
		public bool ShouldFlush
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Respond to a change to the global options check box.
		///
		/// </summary>
		public EventHandler RepondToGlobalOptionCheckChange => null;

		#endregion

		#region IScanToPDFPropertyPage Members

		/// <summary>
		/// Is disposed.
		///
		/// </summary>
		bool IScanToPDFPropertyPage.IsDisposed
		{
			get
			{
				// The explicit interface member forwards to Control.IsDisposed.
				return this.IsDisposed;
			}
		}

		#endregion

		#region PropertyPage Overrides

		/// <summary>
		/// On Initialise
		/// </summary>
		public override void OnInit()
		{
			// Suspend layout so dynamic controls do not mess up.
			SuspendLayout();
			// Load data into the controls.
			LoadData();
			// Resume layout.
			ResumeLayout();
		}

		/// <summary>
		/// Loads language dependent resources.
		/// </summary>
		/// <param name="localiser">
		/// The localiser to be used.
		/// </param>
		public override void LoadLanguageDependentResources(ILocaliser localiser)
		{
			// With a null localiser all text updates are skipped, but the override comment label
			// below is still updated.
			if (localiser != null)
			{
				// Set language dependent resources.
				// No variables.
				this.automaticSaveCheckBox.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.AutomaticSaveCheckBox.Text");
				this.removeBlankPagesCheckBox.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.RemoveBlankPages.Text");
				this.blankPageNoiseLabel.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.BlankPageNoise.Text");
				this.blankPageMarginLabel.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.BlankPageMargin.Text");
				this.labelDefaultFolder.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.DefaultFolderLabel.Text");
				this.onlySubFoldersCheckBox.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.OnlySubFoldersCheckBox.Text");
				this.labelAppendChoice.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.LabelAppendChoice.Text");
				this.cmdBrowseDefaultFolder.Text = localiser.ResourceString("Standard.CmdBrowseFolder.Text");
				appendChoiceKeyValueDictionary[AppendChoice.InsertAtStart] = localiser.ResourceString("AppendChoice.InsertAtStart.DisplayString");
				appendChoiceKeyValueDictionary[AppendChoice.InsertAtEnd] = localiser.ResourceString("AppendChoice.InsertAtEnd.DisplayString");
				appendChoiceKeyValueDictionary[AppendChoice.InsertAfterPage] = localiser.ResourceString("AppendChoice.InsertAfterPage.DisplayString");
				appendChoiceKeyValueDictionary[AppendChoice.OverWrite] = localiser.ResourceString("AppendChoice.OverWrite.DisplayString");
				this.noiseModeKeyValueDictionary[NoiseMode.Low] = localiser.ResourceString("NoiseMode.Low.DisplayString");
				this.noiseModeKeyValueDictionary[NoiseMode.Normal] = localiser.ResourceString("NoiseMode.Normal.DisplayString");
				this.noiseModeKeyValueDictionary[NoiseMode.High] = localiser.ResourceString("NoiseMode.High.DisplayString");
				// Reloading the combo picks up the new display strings. The current SelectedValue
				// is unboxed to NoiseMode and passed back so the selection is kept, which expects
				// the combo to be bound already.
				WinformsHelper.LoadListControl(this.blankPageNoiseComboBox, this.noiseModeKeyValueDictionary, (NoiseMode)this.blankPageNoiseComboBox.SelectedValue);
				this.marginModeKeyValueDictionary[MarginMode.None] = localiser.ResourceString("MarginMode.None.DisplayString");
				this.marginModeKeyValueDictionary[MarginMode.Normal] = localiser.ResourceString("MarginMode.Normal.DisplayString");
				this.marginModeKeyValueDictionary[MarginMode.Large] = localiser.ResourceString("MarginMode.Large.DisplayString");
				WinformsHelper.LoadListControl(this.blankPageMarginComboBox, this.marginModeKeyValueDictionary, (MarginMode)this.blankPageMarginComboBox.SelectedValue);
				// Remember the old items and checked values.
				int tkCmbIndex = this.appendChoiceComboBox.SelectedIndex;
				int[] oldValues = null;
				int count = this.appendChoiceComboBox.CheckedIndices.Count;
				// hadItems is false only on the first fill. In that case the check marks come from
				// the settings rather than from the earlier state.
				bool hadItems = this.appendChoiceComboBox.Items.Count > 0;
				if (count > 0)
				{
					// The indices are copied into an array so they survive the reload.
					oldValues = new int[this.appendChoiceComboBox.CheckedIndices.Count];
					this.appendChoiceComboBox.CheckedIndices.CopyTo(oldValues, 0);
				}
				WinformsHelper.LoadListControl(this.appendChoiceComboBox, this.appendChoiceKeyValueDictionary, (AppendChoice)this.appendChoiceComboBox.SelectedValue);
				// Restoring by index relies on the reloaded items keeping the same order.
				if (tkCmbIndex >= 0)
				{
					this.appendChoiceComboBox.SelectedIndex = tkCmbIndex;
				}
				if (count > 0)
				{
					foreach (int index in oldValues)
					{
						appendChoiceComboBox.SetItemChecked(index, true);
					}
				}
				// Check which items in the list are available.
				Array eAppendChoices = Enum.GetValues(typeof(AppendChoice));
				// The !hadItems test sits in the loop condition, so the body runs only when the
				// list was empty before the reload.
				for (int i = 0; !hadItems && i < appendChoiceComboBox.Items.Count; i++)
				{
					// Item i is paired with the i-th enum value. For example, item 0 is checked
					// exactly when the first AppendChoice returned by Enum.GetValues is available.
					appendChoiceComboBox.SetItemChecked(i, this.OptionsForm.EditCoreSettings.CapturePreferences.SaveOptionsDefinition.IsAppendChoiceAvailable((AppendChoice)eAppendChoices.GetValue(i)));
				}
				// The email check box gets different text depending on whether the parent runs as
				// scan-to-email.
				this.launchEMailClientCheckBox.Text = this.ParentInstance.IsScanToEmail ? localiser.ResourceString("Dialog.Preferences.OptionsTab.LaunchEMailClientAfterCaptureCheckBox.Text") : localiser.ResourceString("Dialog.Preferences.OptionsTab.LaunchEMailClientCheckBox.Text");
			}
			// Set a comment about the default settings when they have been overridden.
			if (ParentInstance.ScanToPDFUI.UIState.OverrideSaveOptions && !string.IsNullOrEmpty(ParentInstance.ScanToPDFUI.UIState.OverrideSaveOptionsComment))
			{
				settingsOverrideCommentLabel.Text = ParentInstance.ScanToPDFUI.UIState.OverrideSaveOptionsComment;
				settingsOverrideCommentLabel.Visible = true;
			}
			else
			{
				settingsOverrideCommentLabel.Visible = false;
			}
		}

		/// <summary>
		/// On Set Active
		/// </summary>
		public override void OnSetActive()
		{
			// Help topics are set up first. SetControls then receives the inverted override flag,
			// so the folder controls are disabled while save options are overridden. The comment
			// label's visibility is recomputed on each activation.
			this.OptionsForm.scanToPDFCore.ScanToPDFUI.InitialiseHelpTopics(this);
			// Enable and disable groups as necessary.
			SetControls(!ParentInstance.ScanToPDFUI.UIState.OverrideSaveOptions);
			// Set a comment about the default settings when they have been overridden.
			settingsOverrideCommentLabel.Visible = ParentInstance.ScanToPDFUI.UIState.OverrideSaveOptions && !string.IsNullOrEmpty(ParentInstance.ScanToPDFUI.UIState.OverrideSaveOptionsComment);
		}
		#endregion

		#region Private Properties

		/// <summary>
		/// Supplies IsScanToEmail and the UIState override flag and comment.
		/// </summary>
		ScanToPDF.Plugin.IScanToPDF ParentInstance { get; set; }

		/// <summary>
		/// Holds EditCoreSettings, which LoadData reads and FlushData writes, plus scanToPDFCore
		/// for the localiser and message boxes.
		/// </summary>
		OptionsForm OptionsForm { get; set; }
		#endregion

		#region Private Methods

		/// <summary>
		/// Sets the controls.
		/// </summary>
		/// <param name="flag">
		/// The flag.
		/// </param>
		private void SetControls(bool flag)
		{
			// Only the three folder controls follow the flag. The subfolder box is forced off
			// regardless of the flag.
			labelDefaultFolder.Enabled = flag;
			defaultFolderTextBox.Enabled = flag;
			cmdBrowseDefaultFolder.Enabled = flag;
			onlySubFoldersCheckBox.Enabled = false;
		}

		/// <summary>
		/// Sets the enabled status of the blank page noise and margin controls
		/// </summary>
		/// <param name="flag">Enable it</param>
		private void EnabledBlankPageNoise(bool flag)
		{
			// The label and combo for both noise and margin are switched as one group.
			this.blankPageNoiseLabel.Enabled = flag;
			this.blankPageNoiseComboBox.Enabled = flag;
			this.blankPageMarginLabel.Enabled = flag;
			this.blankPageMarginComboBox.Enabled = flag;
		}
		#endregion

		#region Methods

		/// <summary>
		/// On Apply
		/// </summary>
		public override void OnApply()
		{
			// Flush the data to memory.
			FlushData();
		}

		/// <summary>
		/// Loads the data.
		/// </summary>
		public void LoadData()
		{
			// Load Save options
			this.defaultFolderTextBox.Text = this.OptionsForm.EditCoreSettings.CapturePreferences.SaveOptionsDefinition.DefaultFolder;
			// This writes the stored value even though the control is hidden.
			this.onlySubFoldersCheckBox.Checked = this.OptionsForm.EditCoreSettings.CapturePreferences.SaveOptionsDefinition.OnlySubFolders;
			// Binds the append list and selects the stored default AppendChoice.
			WinformsHelper.LoadListControl(this.appendChoiceComboBox, this.appendChoiceKeyValueDictionary, this.OptionsForm.EditCoreSettings.CapturePreferences.SaveOptionsDefinition.AppendChoice);
			// Check which items in the list are available.
			System.Array eAppendChoices = Enum.GetValues(typeof(AppendChoice));
			// Check marks are reset from the settings on every load. Availability is looked up for
			// the enum value at the same index.
			for (int i = 0; i < appendChoiceComboBox.Items.Count; i++)
			{
				appendChoiceComboBox.SetItemChecked(i, this.OptionsForm.EditCoreSettings.CapturePreferences.SaveOptionsDefinition.IsAppendChoiceAvailable((AppendChoice)eAppendChoices.GetValue(i)));
			}
			// Automatic save and remove blank pages options
			this.automaticSaveCheckBox.Checked = this.OptionsForm.EditCoreSettings.CapturePreferences.FixedSavedOptions.AutomaticSave;
            // Setting Checked to the value it already holds raises no CheckedChanged event.
            this.removeBlankPagesCheckBox.Checked = this.OptionsForm.EditCoreSettings.CapturePreferences.FixedSavedOptions.RemoveBlankPages;
			WinformsHelper.LoadListControl(this.blankPageNoiseComboBox, this.noiseModeKeyValueDictionary, this.OptionsForm.EditCoreSettings.CapturePreferences.FixedSavedOptions.BlankPagesNoiseMode);
			WinformsHelper.LoadListControl(this.blankPageMarginComboBox, this.marginModeKeyValueDictionary, this.OptionsForm.EditCoreSettings.CapturePreferences.FixedSavedOptions.BlankPagesMarginMode);
			// For that reason the noise and margin controls are enabled directly here instead of
			// relying on the event.
			this.EnabledBlankPageNoise(this.OptionsForm.EditCoreSettings.CapturePreferences.FixedSavedOptions.RemoveBlankPages);
			// Launch email client options
			this.launchEMailClientCheckBox.Checked = this.OptionsForm.EditCoreSettings.CapturePreferences.LaunchMailClient;
		}

		/// <summary>
		/// Updates internal data.
		/// Checks ensure minimum data descriptions etc. are correct.
		/// </summary>
		public void FlushData()
		{
			// Save Options
			this.OptionsForm.EditCoreSettings.CapturePreferences.SaveOptionsDefinition.DefaultFolder = defaultFolderTextBox.Text;
			this.OptionsForm.EditCoreSettings.CapturePreferences.SaveOptionsDefinition.OnlySubFolders = onlySubFoldersCheckBox.Checked;
			// With no selection, SelectedIndex is -1 and the default stays InsertAtEnd.
			int tempChoice = appendChoiceComboBox.SelectedIndex;
			AppendChoice appendChoice = AppendChoice.InsertAtEnd;
			if (tempChoice > -1)
			{
				// The selected index is mapped back to the enum value at the same position.
				appendChoice = (AppendChoice)System.Enum.GetValues(typeof(AppendChoice)).GetValue(tempChoice);
			}
			// The result is the bitwise OR of every checked choice, or 0 when none is checked.
			AppendChoice appendChoicesEnabled = this.GetAppendChoicesEnabledValue();
			// When nothing is checked, the user is warned and the selected choice becomes the only
			// enabled one, so the stored mask is never zero.
			if (appendChoicesEnabled == 0)
			{
				this.WarningBox("AppendChoice.Warning.NoneAvailable", appendChoice);
				appendChoicesEnabled = appendChoice;
			}
			// This runs when the selected default is not among the checked choices. The first
			// enabled choice in the order InsertAtStart, InsertAtEnd, InsertAfterPage, OverWrite
			// becomes the default. For example, if only InsertAfterPage and OverWrite are checked
			// and InsertAtStart is selected, InsertAfterPage is chosen.
			if ((appendChoice & appendChoicesEnabled) == 0)
			{
				if (((int)appendChoicesEnabled & (int)AppendChoice.InsertAtStart) != 0)
				{
					appendChoice = AppendChoice.InsertAtStart;
				}
				else if (((int)appendChoicesEnabled & (int)AppendChoice.InsertAtEnd) != 0)
				{
					appendChoice = AppendChoice.InsertAtEnd;
				}
				else if (((int)appendChoicesEnabled & (int)AppendChoice.InsertAfterPage) != 0)
				{
					appendChoice = AppendChoice.InsertAfterPage;
				}
				else if (((int)appendChoicesEnabled & (int)AppendChoice.OverWrite) != 0)
				{
					appendChoice = AppendChoice.OverWrite;
				}
				// The warning names the replacement default that was picked above.
				this.WarningBox("AppendChoice.Warning.DefaultNotAvailable", appendChoice);
			}
			// The enabled mask is stored as an int, next to the resolved default choice.
			this.OptionsForm.EditCoreSettings.CapturePreferences.SaveOptionsDefinition.AppendChoicesEnabled = (int)appendChoicesEnabled;
			this.OptionsForm.EditCoreSettings.CapturePreferences.SaveOptionsDefinition.AppendChoice = appendChoice;
			// Automatic save and remove blank page options
			this.OptionsForm.EditCoreSettings.CapturePreferences.FixedSavedOptions.AutomaticSave = this.automaticSaveCheckBox.Checked;
            this.OptionsForm.EditCoreSettings.CapturePreferences.FixedSavedOptions.RemoveBlankPages = this.removeBlankPagesCheckBox.Checked;
			// Both combos are unboxed from SelectedValue, so each needs a selected item at this
			// point.
			this.OptionsForm.EditCoreSettings.CapturePreferences.FixedSavedOptions.BlankPagesNoiseMode = (NoiseMode)this.blankPageNoiseComboBox.SelectedValue;
			this.OptionsForm.EditCoreSettings.CapturePreferences.FixedSavedOptions.BlankPagesMarginMode = (MarginMode)this.blankPageMarginComboBox.SelectedValue;
			// Launch email client
			this.OptionsForm.EditCoreSettings.CapturePreferences.LaunchMailClient = this.launchEMailClientCheckBox.Checked;
		}

		/// <summary>
		/// Shows a warning box.
		/// </summary>
		/// <param name="msgId">
		/// The message id.
		/// </param>
		/// <param name="defAppendChoice">
		/// The default append choice.
		/// </param>
		private void WarningBox(string msgId, AppendChoice defAppendChoice)
		{
			// The enum name is the fallback text. The catch below swallows any failed dictionary
			// lookup, so the warning still shows.
			string defAppendChoiceText = defAppendChoice.ToString();
			try
			{
				 defAppendChoiceText = appendChoiceKeyValueDictionary[defAppendChoice];
			}
			catch
			{
			}
			// The localised message is formatted with the default choice's text and the list's
			// current Text, then shown through the core's warning box.
			this.OptionsForm.scanToPDFCore.MessageBox(MessageBoxType.Warning, this.OptionsForm.scanToPDFCore.Localiser.ResourceString(msgId, defAppendChoiceText, appendChoiceComboBox.Text), null);
		}

		/// <summary>
		/// Gets the value of the Append choices that are enabled.
		/// </summary>
		/// <returns></returns>
		private AppendChoice GetAppendChoicesEnabledValue()
		{
			// Starts as 0, meaning no choice is enabled. Each checked item ORs in its flag.
			AppendChoice value = 0;
			for (int i = 0; i < appendChoiceComboBox.Items.Count; i++)
			{
				if (appendChoiceComboBox.GetItemChecked(i))
				{
					// Item i maps to the enum value at position i, the same mapping that LoadData
					// and FlushData use.
					AppendChoice eAppendChoice = (AppendChoice)System.Enum.GetValues(typeof(AppendChoice)).GetValue(i);
					value = value | eAppendChoice;
				}
			}
			return value;
		}

		/// <summary>
		/// Cmd browse default folder_ click.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The e.
		/// </param>
		private void cmdBrowseDefaultFolder_Click(object sender, EventArgs e)
		{
			// The folder text box is passed to the helper, and FlushData later reads its Text as
			// the default folder.
			WinformsHelper.BrowseForFolder(ParentForm, OptionsForm.scanToPDFCore.Localiser.ResourceString("Dialog.BrowseForFolder.ChooseSaveFolder"), defaultFolderTextBox);
		}

		/// <summary>
		/// Dispose the object.
		/// </summary>
		/// <param name="disposing">
		/// Is true if disposing.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on an explicit dispose and when it exists.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Initialise the components for the control.
		/// </summary>
		private void InitializeComponent()
		{
			this.settingsOverrideCommentLabel = new System.Windows.Forms.Label();
			this.automaticSaveCheckBox = new System.Windows.Forms.CheckBox();
			this.appendChoiceComboBox = new System.Windows.Forms.CheckedListBox();
			this.labelAppendChoice = new System.Windows.Forms.Label();
			this.onlySubFoldersCheckBox = new System.Windows.Forms.CheckBox();
			this.cmdBrowseDefaultFolder = new System.Windows.Forms.Button();
			this.defaultFolderTextBox = new System.Windows.Forms.TextBox();
			this.labelDefaultFolder = new System.Windows.Forms.Label();
			this.removeBlankPagesCheckBox = new System.Windows.Forms.CheckBox();
			this.blankPageNoiseComboBox = new System.Windows.Forms.ComboBox();
			this.blankPageNoiseLabel = new System.Windows.Forms.Label();
			this.launchEMailClientCheckBox = new System.Windows.Forms.CheckBox();
			this.blankPageMarginLabel = new System.Windows.Forms.Label();
			this.blankPageMarginComboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			//
			// settingsOverrideCommentLabel
			//
			this.settingsOverrideCommentLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.settingsOverrideCommentLabel.ForeColor = System.Drawing.Color.Red;
			this.settingsOverrideCommentLabel.Location = new System.Drawing.Point(6, 232);
			this.settingsOverrideCommentLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.settingsOverrideCommentLabel.Name = "settingsOverrideCommentLabel";
			this.settingsOverrideCommentLabel.Size = new System.Drawing.Size(1172, 72);
			this.settingsOverrideCommentLabel.TabIndex = 24;
			//
			// automaticSaveCheckBox
			//
			this.automaticSaveCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.automaticSaveCheckBox.Location = new System.Drawing.Point(6, 6);
			this.automaticSaveCheckBox.Margin = new System.Windows.Forms.Padding(6);
			this.automaticSaveCheckBox.Name = "automaticSaveCheckBox";
			this.automaticSaveCheckBox.Size = new System.Drawing.Size(1142, 44);
			this.automaticSaveCheckBox.TabIndex = 2;
			//
			// appendChoiceComboBox
			//
			this.appendChoiceComboBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.appendChoiceComboBox.Location = new System.Drawing.Point(682, 317);
			this.appendChoiceComboBox.Margin = new System.Windows.Forms.Padding(6);
			this.appendChoiceComboBox.Name = "appendChoiceComboBox";
			this.appendChoiceComboBox.Size = new System.Drawing.Size(481, 124);
			this.appendChoiceComboBox.TabIndex = 9;
			//
			// labelAppendChoice
			//
			this.labelAppendChoice.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.labelAppendChoice.Location = new System.Drawing.Point(6, 316);
			this.labelAppendChoice.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.labelAppendChoice.Name = "labelAppendChoice";
			this.labelAppendChoice.Size = new System.Drawing.Size(658, 148);
			this.labelAppendChoice.TabIndex = 31;
			//
			// onlySubFoldersCheckBox
			//
			this.onlySubFoldersCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.onlySubFoldersCheckBox.Location = new System.Drawing.Point(259, 184);
			this.onlySubFoldersCheckBox.Margin = new System.Windows.Forms.Padding(6);
			this.onlySubFoldersCheckBox.Name = "onlySubFoldersCheckBox";
			this.onlySubFoldersCheckBox.Size = new System.Drawing.Size(908, 44);
			this.onlySubFoldersCheckBox.TabIndex = 8;
			//
			// cmdBrowseDefaultFolder
			//
			this.cmdBrowseDefaultFolder.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.cmdBrowseDefaultFolder.Location = new System.Drawing.Point(917, 135);
			this.cmdBrowseDefaultFolder.Margin = new System.Windows.Forms.Padding(6);
			this.cmdBrowseDefaultFolder.Name = "cmdBrowseDefaultFolder";
			this.cmdBrowseDefaultFolder.Size = new System.Drawing.Size(249, 41);
			this.cmdBrowseDefaultFolder.TabIndex = 7;
			this.cmdBrowseDefaultFolder.Click += new System.EventHandler(this.cmdBrowseDefaultFolder_Click);
			//
			// defaultFolderTextBox
			//
			this.defaultFolderTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.defaultFolderTextBox.Location = new System.Drawing.Point(259, 141);
			this.defaultFolderTextBox.Margin = new System.Windows.Forms.Padding(6);
			this.defaultFolderTextBox.Name = "defaultFolderTextBox";
			this.defaultFolderTextBox.Size = new System.Drawing.Size(640, 29);
			this.defaultFolderTextBox.TabIndex = 6;
			//
			// labelDefaultFolder
			//
			this.labelDefaultFolder.Location = new System.Drawing.Point(4, 135);
			this.labelDefaultFolder.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.labelDefaultFolder.Name = "labelDefaultFolder";
			this.labelDefaultFolder.Size = new System.Drawing.Size(244, 37);
			this.labelDefaultFolder.TabIndex = 23;
			this.labelDefaultFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// removeBlankPagesCheckBox
			//
			this.removeBlankPagesCheckBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.removeBlankPagesCheckBox.Location = new System.Drawing.Point(6, 50);
			this.removeBlankPagesCheckBox.Margin = new System.Windows.Forms.Padding(6);
			this.removeBlankPagesCheckBox.Name = "removeBlankPagesCheckBox";
			this.removeBlankPagesCheckBox.Size = new System.Drawing.Size(699, 41);
			this.removeBlankPagesCheckBox.TabIndex = 3;
			//
			// blankPageNoiseComboBox
			//
			this.blankPageNoiseComboBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.blankPageNoiseComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.blankPageNoiseComboBox.FormattingEnabled = true;
			this.blankPageNoiseComboBox.Location = new System.Drawing.Point(917, 46);
			this.blankPageNoiseComboBox.Margin = new System.Windows.Forms.Padding(6);
			this.blankPageNoiseComboBox.Name = "blankPageNoiseComboBox";
			this.blankPageNoiseComboBox.Size = new System.Drawing.Size(246, 32);
			this.blankPageNoiseComboBox.TabIndex = 4;
			//
			// blankPageNoiseLabel
			//
			this.blankPageNoiseLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.blankPageNoiseLabel.Location = new System.Drawing.Point(715, 50);
			this.blankPageNoiseLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.blankPageNoiseLabel.Name = "blankPageNoiseLabel";
			this.blankPageNoiseLabel.Size = new System.Drawing.Size(183, 31);
			this.blankPageNoiseLabel.TabIndex = 36;
			this.blankPageNoiseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// launchEMailClientCheckBox
			//
			this.launchEMailClientCheckBox.Location = new System.Drawing.Point(6, 500);
			this.launchEMailClientCheckBox.Margin = new System.Windows.Forms.Padding(6);
			this.launchEMailClientCheckBox.Name = "launchEMailClientCheckBox";
			this.launchEMailClientCheckBox.Size = new System.Drawing.Size(997, 44);
			this.launchEMailClientCheckBox.TabIndex = 10;
			//
			// blankPageMarginLabel
			//
			this.blankPageMarginLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.blankPageMarginLabel.Location = new System.Drawing.Point(715, 91);
			this.blankPageMarginLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.blankPageMarginLabel.Name = "blankPageMarginLabel";
			this.blankPageMarginLabel.Size = new System.Drawing.Size(183, 31);
			this.blankPageMarginLabel.TabIndex = 39;
			this.blankPageMarginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// blankPageMarginComboBox
			//
			this.blankPageMarginComboBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.blankPageMarginComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.blankPageMarginComboBox.FormattingEnabled = true;
			this.blankPageMarginComboBox.Location = new System.Drawing.Point(917, 90);
			this.blankPageMarginComboBox.Margin = new System.Windows.Forms.Padding(6);
			this.blankPageMarginComboBox.Name = "blankPageMarginComboBox";
			this.blankPageMarginComboBox.Size = new System.Drawing.Size(246, 32);
			this.blankPageMarginComboBox.TabIndex = 5;
			//
			// PageSave
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.blankPageMarginLabel);
			this.Controls.Add(this.blankPageMarginComboBox);
			this.Controls.Add(this.launchEMailClientCheckBox);
			this.Controls.Add(this.blankPageNoiseLabel);
			this.Controls.Add(this.blankPageNoiseComboBox);
			this.Controls.Add(this.removeBlankPagesCheckBox);
			this.Controls.Add(this.settingsOverrideCommentLabel);
			this.Controls.Add(this.automaticSaveCheckBox);
			this.Controls.Add(this.appendChoiceComboBox);
			this.Controls.Add(this.labelDefaultFolder);
			this.Controls.Add(this.labelAppendChoice);
			this.Controls.Add(this.defaultFolderTextBox);
			this.Controls.Add(this.onlySubFoldersCheckBox);
			this.Controls.Add(this.cmdBrowseDefaultFolder);
			this.Margin = new System.Windows.Forms.Padding(6);
			this.Name = "PageSave";
			this.Size = new System.Drawing.Size(1199, 550);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
#endregion
	}
}
