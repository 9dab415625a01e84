/*
 * Connects the settings of a FileNamer object to a WinForms panel where the user edits them: a
 * file-name format box, an append choice, a post-format expression and an on-error action.
 * LoadFromFilenamer copies the settings into the controls and records the mode.
 * LoadLanguageDependentResources fills the label and combo-box texts. SaveToFilenamer writes the
 * settings back. The mode decides which options are shown and which on-error actions are offered.
 * A horizontal split container lets the format box be collapsed to one line or expanded to several
 * lines, and the "+"/"-" text of the expand button records which of the two states it is in.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using QWhale.Editor;
using Vallator.Core.Localisation;
using ScanToPDF.UI;

namespace ScanToPDF.Plugin.FileNamer
{
    public partial class FileNamerUserControl : UserControl, ILocalisable
    {
        /// <summary>
        /// Set only by LoadFromFilenamer. It decides which on-error dictionary fills the combo box
        /// and which controls EnableButtons shows, so later reloads of the list use the mode of the
        /// most recent load.
        /// </summary>
        private FileNamerUserControlMode _FileNamerUserControlMode;
        /// <summary>
        /// Public delegate field raised from onErrorProceedWithComboBox_SelectedIndexChanged with
        /// the combo box as sender. It stays null until a caller assigns it.
        /// </summary>
        public EventHandler OnErrorProceedWithSelectedIndexChanged;
        #region FileNamerUserControl constructors

        public FileNamerUserControl()
        {
            // Each key is added here with an empty display text. LoadLanguageDependentResources
            // replaces the texts later, so the key set is fixed before any list control is bound
            // to it.
            this.appendChoiceKeyValueDictionary = new Dictionary<AppendChoice, string>();
            this.appendChoiceKeyValueDictionary.Add(AppendChoice.InsertAtStart, string.Empty);
            this.appendChoiceKeyValueDictionary.Add(AppendChoice.InsertAfterPage, string.Empty);
            this.appendChoiceKeyValueDictionary.Add(AppendChoice.InsertAtEnd, string.Empty);
            this.appendChoiceKeyValueDictionary.Add(AppendChoice.OverWrite, string.Empty);

            this.onErrorProceedWithActionValueDictionary = new Dictionary<ProceedWithAction, string>();
            this.onErrorProceedWithActionValueDictionary.Add(ProceedWithAction.ErrorCase, string.Empty);
            this.onErrorProceedWithActionValueDictionary.Add(ProceedWithAction.SaveAsDialog, string.Empty);
            this.onErrorProceedWithActionValueDictionary.Add(ProceedWithAction.CancelSave, string.Empty);

            // This second on-error list leaves out ErrorCase and is used in Error mode, so the
            // user can choose only SaveAsDialog or CancelSave there.
            this.onErrorProceedWithAction2ValueDictionary = new Dictionary<ProceedWithAction, string>();
            this.onErrorProceedWithAction2ValueDictionary.Add(ProceedWithAction.SaveAsDialog, string.Empty);
            this.onErrorProceedWithAction2ValueDictionary.Add(ProceedWithAction.CancelSave, string.Empty);

            InitializeComponent();
        }

        #endregion FileNamerUserControl constructors

        #region FileNamerUserControl Methods

        #region FileNamerUserControl Methods : ILocalizable interface

        /// <summary>
        /// Does nothing when localiser is null. Otherwise it sets every caption and rebuilds both
        /// combo boxes with the new display texts.
        /// </summary>
        public void LoadLanguageDependentResources(ILocaliser localiser)
        {
            if ( localiser != null ) {
                labelFileFormat.Text = localiser.ResourceString("FileNamer.FileFormat.Text");
                autoCreateFolderCheckBox.Text = localiser.ResourceString("Standard.AutoCreateFolderText");
                showFileSaveDialogCheckBox.Text = localiser.ResourceString("FileNamer.ShowFileSaveDialogCheck.Text");
                cmdBrowseForFolderButton.Text = localiser.ResourceString("Standard.CmdBrowseFolder.Text");
                this.labelAppendChoice.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.LabelAppendChoice.Text");
                this.showAppendChoiceDialogCheckBox.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.ShowAppendChoiceDialog.Text");
                this.forceErrorOnFilenameExistsCheckBox.Text = localiser.ResourceString("FileNamer.ForceErrorOnFilenameAlreadyExists.Text");
                this.postFormattingCheckBox.Text = localiser.ResourceString("FileNamer.PostFormatOption.Text");
                this.postFormatLabel.Text = localiser.ResourceString("FileNamer.PostFormat.Text");

                this.appendChoiceKeyValueDictionary[AppendChoice.InsertAtStart] = localiser.ResourceString("AppendChoice.InsertAtStart.DisplayString");
                this.appendChoiceKeyValueDictionary[AppendChoice.InsertAfterPage] = localiser.ResourceString("AppendChoice.InsertAfterPage.DisplayString");
                this.appendChoiceKeyValueDictionary[AppendChoice.InsertAtEnd] = localiser.ResourceString("AppendChoice.InsertAtEnd.DisplayString");
                this.appendChoiceKeyValueDictionary[AppendChoice.OverWrite] = localiser.ResourceString("AppendChoice.OverWrite.DisplayString");
                // Remembers the current selection before the list is reloaded, so a language
                // change keeps it. InsertAtEnd is used when nothing is selected, and a failed cast
                // is swallowed, which also falls back to InsertAtEnd.
                AppendChoice appendChoiceOptionTarget = AppendChoice.InsertAtEnd;
                try {
                    if(this.appendChoiceComboBox.SelectedValue != null) {
                        appendChoiceOptionTarget = (AppendChoice)appendChoiceComboBox.SelectedValue;
                    }
                } catch { }

                WinformsHelper.LoadListControl<AppendChoice>(appendChoiceComboBox, appendChoiceKeyValueDictionary, appendChoiceOptionTarget, false);

                this.onErrorProceedWithLabel.Text = localiser.ResourceString("FileNamer.ProceedWithActionLabel.Text");
                this.onErrorProceedWithActionValueDictionary[ProceedWithAction.ErrorCase] = localiser.ResourceString("FileNamer.ProceedWithAction.ErrorCase");
                this.onErrorProceedWithActionValueDictionary[ProceedWithAction.SaveAsDialog] = localiser.ResourceString("FileNamer.ProceedWithAction.SaveAsDialog");
                this.onErrorProceedWithActionValueDictionary[ProceedWithAction.CancelSave] = localiser.ResourceString("FileNamer.ProceedWithAction.CancelSave");

                this.onErrorProceedWithAction2ValueDictionary[ProceedWithAction.SaveAsDialog] = localiser.ResourceString("FileNamer.ProceedWithAction.SaveAsDialog");
                this.onErrorProceedWithAction2ValueDictionary[ProceedWithAction.CancelSave] = localiser.ResourceString("FileNamer.ProceedWithAction.CancelSave");

                // The fallback must belong to the dictionary that will be bound: Error mode offers
                // no ErrorCase, so it falls back to SaveAsDialog, while other modes fall back to
                // ErrorCase.
                ProceedWithAction onErrorProceedWithActionTarget = _FileNamerUserControlMode == FileNamerUserControlMode.Error ? ProceedWithAction.SaveAsDialog : ProceedWithAction.ErrorCase;
                try {
                    if (this.onErrorProceedWithComboBox.SelectedValue != null) {
                        onErrorProceedWithActionTarget = (ProceedWithAction)onErrorProceedWithComboBox.SelectedValue;
                    }
                } catch { }
                WinformsHelper.LoadListControl<ProceedWithAction>(onErrorProceedWithComboBox, _FileNamerUserControlMode == FileNamerUserControlMode.Error ? onErrorProceedWithAction2ValueDictionary : onErrorProceedWithActionValueDictionary, onErrorProceedWithActionTarget, false);

            }
        }

        #endregion FileNamerUserControl Methods : ILocalizable interface

        /// <summary>
        /// The mode is stored first because the choice of on-error dictionary and EnableButtons
        /// both read it. FileNameFormat must not be null, since Contains is called on it to decide
        /// whether the format box opens expanded.
        /// </summary>
        public void LoadFromFilenamer(FileNamer fNamer, FileNamerUserControlMode userControlMode)
        {                        
            this._FileNamerUserControlMode = userControlMode;
            showFileSaveDialogCheckBox.Checked = fNamer.ShowFileSaveDialog;
            autoCreateFolderCheckBox.Checked = fNamer.AutoCreateFolder;
            fileFormatTextBox.Text = fNamer.FileNameFormat;
            this.postFormattingCheckBox.Checked = fNamer.FileNamePostFormatEnabled;
            this.postFormatExpressionEditBox.Text = fNamer.FileNamePostFormat;
            this.showAppendChoiceDialogCheckBox.Checked = fNamer.ShowAppendChoiceDialog;
            this.forceErrorOnFilenameExistsCheckBox.Checked = fNamer.ForceErrorIfGeneratedFilenameAlreadyExist;
            WinformsHelper.LoadListControl<AppendChoice>(this.appendChoiceComboBox, this.appendChoiceKeyValueDictionary, fNamer.AppendChoice, false);
            WinformsHelper.LoadListControl<ProceedWithAction>(this.onErrorProceedWithComboBox, _FileNamerUserControlMode == FileNamerUserControlMode.Error ? onErrorProceedWithAction2ValueDictionary : onErrorProceedWithActionValueDictionary , fNamer.OnErrorProceedWith, false);
            EnableButtons();
            ExpandTextbox(fNamer.FileNameFormat.Contains(Environment.NewLine));
        }

        /// <summary>
        /// Both combo boxes must hold a selection, for example after LoadFromFilenamer has run,
        /// because a null SelectedValue cannot be unboxed to the enum casts used here.
        /// </summary>
        public void SaveToFilenamer(FileNamer fNamer)
        {
            fNamer.ShowFileSaveDialog = showFileSaveDialogCheckBox.Checked;
            fNamer.AutoCreateFolder = autoCreateFolderCheckBox.Checked;
            fNamer.FileNameFormat = fileFormatTextBox.Text;
            fNamer.FileNamePostFormat = postFormatExpressionEditBox.Text;
            fNamer.FileNamePostFormatEnabled = postFormattingCheckBox.Checked;
            fNamer.AppendChoice = (AppendChoice)appendChoiceComboBox.SelectedValue;
            fNamer.ShowAppendChoiceDialog = this.showAppendChoiceDialogCheckBox.Checked;
            fNamer.ForceErrorIfGeneratedFilenameAlreadyExist = this.forceErrorOnFilenameExistsCheckBox.Checked;
            fNamer.OnErrorProceedWith = (ProceedWithAction)onErrorProceedWithComboBox.SelectedValue;
        }

        /// <summary>
        /// Accepts SelectedValue either as a KeyValuePair or as a bare enum value. It returns
        /// SaveAsDialog when nothing is selected, when the value is of neither type, or when
        /// reading it throws.
        /// </summary>
        public ProceedWithAction OnErrorProceedWith
        {
            get
            {
                ProceedWithAction retProceedWithAction = ProceedWithAction.SaveAsDialog;
                try
                {
                    if (onErrorProceedWithComboBox.SelectedValue != null)
                    {
                        object item = onErrorProceedWithComboBox.SelectedValue;
                        if (item is KeyValuePair<ProceedWithAction, string>)
                        {
                            retProceedWithAction = ((KeyValuePair<ProceedWithAction, string>)item).Key;
                        }
                        else if (item is ProceedWithAction)
                        {
                            retProceedWithAction = (ProceedWithAction)item;
                        }
                    }
                }
                catch { }
                return retProceedWithAction;
            }
        }

        /// <summary>
        /// Backup mode hides everything except the folder and format controls. Error mode shows the
        /// same controls as Normal, but the force-error check box appears only in Normal mode. The
        /// post-format box can be edited only while its check box is ticked.
        /// </summary>
        void EnableButtons()
        {
            this.postFormatExpressionEditBox.Enabled = this.postFormattingCheckBox.Checked;
            bool normalBackupMode = _FileNamerUserControlMode != FileNamerUserControlMode.Backup;
            showFileSaveDialogCheckBox.Visible = normalBackupMode;
            Debug.WriteLine(string.Format("showFileSaveDialogCheckBox.Visible = {0}",showFileSaveDialogCheckBox.Visible));
            labelAppendChoice.Visible = normalBackupMode;
            appendChoiceComboBox.Visible = normalBackupMode;
            showAppendChoiceDialogCheckBox.Visible = normalBackupMode;
            this.postFormattingCheckBox.Visible = normalBackupMode;
            this.postFormatLabel.Visible = normalBackupMode;
            this.postFormatExpressionEditBox.Visible = normalBackupMode;
            this.onErrorProceedWithLabel.Visible = normalBackupMode;
            this.onErrorProceedWithComboBox.Visible = normalBackupMode;
            this.forceErrorOnFilenameExistsCheckBox.Visible = _FileNamerUserControlMode == FileNamerUserControlMode.Normal;
        }

        /// <summary>
        /// Needs plugInMain to be set first, because the prompt text comes from its localiser. The
        /// chosen folder goes into fileFormatTextBox.
        /// </summary>
        void CmdBrowseForFolderButtonClick(object sender, EventArgs e)
        {
            WinformsHelper.BrowseForFolder(this.Parent, this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("Dialog.BrowseForFolder.ChooseSaveFolder"), fileFormatTextBox);
        }
        /// <summary>
        /// Runs EnableButtons again so the post-format box is enabled or disabled together with its
        /// check box.
        /// </summary>
        void postFormattingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableButtons();
        }

        void onErrorProceedWithComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.OnErrorProceedWithSelectedIndexChanged != null)
                this.OnErrorProceedWithSelectedIndexChanged(sender, e);
        }
        #endregion FileNamerUserControl Methods

        void EnableAppend1orLastOptions(bool flag)
        {
            o = this.appendChoiceComboBox.Items[0];
            this.appendChoiceComboBox.Items.Remove(o);
        }

        #region FileNamerUserControl Properties

        PlugInMain _plugInMain;
        /// <summary>
        /// Assigning a non-null value connects both expression boxes to the ScanToPDF instance.
        /// Assigning null keeps the earlier setup.
        /// </summary>
        public PlugInMain plugInMain {
            get {
                return _plugInMain;
            }
            set {
                _plugInMain = value;
                if(_plugInMain != null) {
                    this.fileFormatTextBox.Initialise(_plugInMain.ScanToPDFInstance);
                    this.postFormatExpressionEditBox.Initialise(_plugInMain.ScanToPDFInstance);
                }
            }
        }

        #endregion FileNamerUserControl Properties

        object o;
        /// <summary>
        /// Cancels a drag that goes below 250 pixels from the top. It also cancels a drag down to
        /// Panel1MinSize (35) while the format text holds a line break. For example, Y=300 is
        /// cancelled, Y=30 with a line break is cancelled, and Y=30 without one is allowed.
        /// </summary>
        private void splitContainer_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            if (e.MouseCursorY > 250 ||
                (e.MouseCursorY <= splitContainer.Panel1MinSize && 
                fileFormatTextBox.Text.Contains(Environment.NewLine) )
               )
                e.Cancel = true;
        }

        /// <summary>
        /// Any split position above Panel1MinSize makes the format box multi-line. For example,
        /// SplitY=200 selects multi-line mode and SplitY=35 selects single-line mode.
        /// </summary>
        private void splitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            SetAdvancedMode((e.SplitY > splitContainer.Panel1MinSize));
        }

        private void SetAdvancedMode(bool advanced)
        {
            fileFormatTextBox.SetMultilineMode(advanced);
        }

        /// <summary>
        /// Expanding sets the split to 200 and the button text to "-". The button is disabled while
        /// the text holds a line break, so the text cannot be squeezed into one line. Collapsing
        /// sets the split back to the minimum of 35 and the text back to "+".
        /// </summary>
        private void ExpandTextbox(bool expand)
        {
            if (expand) {
                splitContainer.SplitterDistance = 200;
                expandButton.Text = "-";
                expandButton.Enabled = !fileFormatTextBox.Text.Contains(Environment.NewLine);
            } else {
                splitContainer.SplitterDistance = splitContainer.Panel1MinSize;
                expandButton.Text = "+";
            }
        }

        /// <summary>
        /// The button text is the expanded/collapsed state. Collapsing is ignored while the format
        /// contains a line break.
        /// </summary>
        private void expandButton_Click(object sender, EventArgs e)
        {
            if (expandButton.Text == "+")
                ExpandTextbox(true);
            else {
                if (!fileFormatTextBox.Text.Contains(Environment.NewLine))
                    ExpandTextbox(false);
            }
        }

        /// <summary>
        /// While the box is expanded, each edit checks the text again: typing a line break locks
        /// the button, and removing all line breaks unlocks it.
        /// </summary>
        private void fileFormatTextBox_TextChanged(object sender, EventArgs e)
        {
            if (expandButton.Text != "+")
                expandButton.Enabled = !fileFormatTextBox.Text.Contains(Environment.NewLine);
        }
    }
}
