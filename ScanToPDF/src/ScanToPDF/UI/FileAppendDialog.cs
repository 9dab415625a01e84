/*
 * Shows a dialog that asks how newly scanned pages should go into an existing output file: at its
 * start, at its end, after a given page, or by overwriting it. The constructor localises the
 * texts, enables only the choices that both the document's output format and the save options
 * allow, and then preselects the document's current choice. Callers read the result back from
 * AppendChoice and InsertAfterPageNumber after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ScanToPDF.Plugin;

namespace ScanToPDF.UI
{
    internal class FileAppendDialog : Form
    {
        private IContainer components;
        private RadioButton sofInsertRadioButton;
        private RadioButton pageInsertRadioButton;
        private Label insertAfterPageLabel;
        private NumericUpDown insertAfterPageNumber;
        private Label dialogMessage;
        private RadioButton eofInsertRadioButton;
        private RadioButton overWriteRadioButton;
        private Button cmdOK;
        private Button cmdCancel;

        internal FileAppendDialog(DocumentProductionEventArgs evArgs, SaveOptionsDefinition saveOptionsDefinition)
        {
            InitializeComponent();
            // Without an instance the captions keep the empty text from InitializeComponent.
            if (evArgs.ScanToPDFInstance != null)
            {
                Icon = evArgs.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.Icon) as Icon;
                Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("Dialog.FileAppend.Caption");
                dialogMessage.Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("Dialog.FileAppend.Message", evArgs.Document.OutputFilePath);
                insertAfterPageLabel.Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("Dialog.FileAppend.InsertAfterPageLabel");
                cmdOK.Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("Standard.CmdOKText");
                cmdCancel.Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("Standard.CmdCancelText");
                eofInsertRadioButton.Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("AppendChoice.InsertAtEnd.DisplayString");
                sofInsertRadioButton.Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("AppendChoice.InsertAtStart.DisplayString");
                pageInsertRadioButton.Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("AppendChoice.InsertAfterPage.DisplayString");
                overWriteRadioButton.Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("AppendChoice.OverWrite.DisplayString");
            }
            // Each insert option needs both an output format that can append and a save options
            // definition that offers that choice; otherwise it stays disabled as the designer left
            // it.
            sofInsertRadioButton.Enabled = evArgs.Document.OutputFormatSupportsAppend &&
                saveOptionsDefinition.IsAppendChoiceAvailable(AppendChoice.InsertAtStart);
            eofInsertRadioButton.Enabled = evArgs.Document.OutputFormatSupportsAppend &&
                saveOptionsDefinition.IsAppendChoiceAvailable(AppendChoice.InsertAtEnd);
            bool pageInsertPossible = evArgs.Document.OutputFormatSupportsAppend &&
                saveOptionsDefinition.IsAppendChoiceAvailable(AppendChoice.InsertAfterPage);
            pageInsertRadioButton.Enabled = pageInsertPossible;
            insertAfterPageLabel.Enabled = pageInsertPossible;
            insertAfterPageNumber.Enabled = pageInsertPossible;
            // Overwrite does not depend on append support, so it can be the only enabled option.
            overWriteRadioButton.Enabled = saveOptionsDefinition.IsAppendChoiceAvailable(AppendChoice.OverWrite);
            if (evArgs.ScanToPDFInstance != null)
                evArgs.ScanToPDFInstance.ScanToPDFUI.InitialiseHelpTopics(this);
            // The setter reads the Enabled flags set above, so it must run after them: a choice
            // whose button is disabled falls back to overwrite.
            AppendChoice = evArgs.Document.AppendChoice;
            // A negative number is skipped, because NumericUpDown rejects values below its minimum
            // of 0; the box then keeps its starting value.
            if (evArgs.Document.InsertionPageNumber >= 0)
            {
                insertAfterPageNumber.Value = evArgs.Document.InsertionPageNumber;
            }
            // Moving into the page box selects the page-insert option, so typing a page number
            // also picks that choice.
            insertAfterPageNumber.Enter += delegate (object sender, EventArgs e)
            {
                pageInsertRadioButton.Checked = true;
            };
            // The button already carries DialogResult.OK; the explicit Close also closes the form
            // when it is not shown modally.
            cmdOK.Click += delegate (object sender, EventArgs e)
            {
                Close();
            };
        }

        /// <summary>
        /// Truncates the decimal to a whole page number between 0 and 10000. The value is returned
        /// whichever option is checked.
        /// </summary>
        internal int InsertAfterPageNumber
        {
            get
            {
                return (int)insertAfterPageNumber.Value;
            }
        }

        /// <summary>
        /// Reads the choice from the checked radio button. The setter checks the button for the
        /// given value, or falls back to overwrite.
        /// </summary>
        internal AppendChoice AppendChoice
        {
            get
            {
                if (sofInsertRadioButton.Checked)
                {
                    return AppendChoice.InsertAtStart;
                }
                if (eofInsertRadioButton.Checked)
                {
                    return AppendChoice.InsertAtEnd;
                }
                if (overWriteRadioButton.Checked)
                {
                    return AppendChoice.OverWrite;
                }
                if (pageInsertRadioButton.Checked)
                {
                    return AppendChoice.InsertAfterPage;
                }
                // If no button is checked, the result is start of file.
                return AppendChoice.InsertAtStart;
            }
            set
            {
                // Example: AppendAtPageN for a format that cannot append finds
                // pageInsertRadioButton disabled, breaks out of the switch, and checks overwrite.
                switch (value)
                {
                    case AppendChoice.InsertAtEnd:
                        if (eofInsertRadioButton.Enabled)
                        {
                            eofInsertRadioButton.Checked = true;
                            return;
                        }
                        break;
                    case AppendChoice.OverWrite:
                        if (overWriteRadioButton.Enabled)
                        {
                            overWriteRadioButton.Checked = true;
                            return;
                        }
                        break;
                    case AppendChoice.InsertAfterPage:
                        if (pageInsertRadioButton.Enabled)
                        {
                            pageInsertRadioButton.Checked = true;
                            return;
                        }
                        break;
                    case AppendChoice.InsertAtStart:
                        if (sofInsertRadioButton.Enabled)
                        {
                            sofInsertRadioButton.Checked = true;
                            return;
                        }
                        break;
                }
                // Reached for a disabled choice or an unknown value; overwrite is checked even if
                // its own button is disabled.
                overWriteRadioButton.Checked = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All insert options, the page label and the page box start disabled; only overwrite
        /// starts enabled. The page box allows 0 to 10000.
        /// </summary>
        private void InitializeComponent()
        {
            this.dialogMessage = new System.Windows.Forms.Label();
            this.eofInsertRadioButton = new System.Windows.Forms.RadioButton();
            this.sofInsertRadioButton = new System.Windows.Forms.RadioButton();
            this.pageInsertRadioButton = new System.Windows.Forms.RadioButton();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.insertAfterPageNumber = new System.Windows.Forms.NumericUpDown();
            this.insertAfterPageLabel = new System.Windows.Forms.Label();
            this.overWriteRadioButton = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.insertAfterPageNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // dialogMessage
            // 
            this.dialogMessage.Location = new System.Drawing.Point(0, 10);
            this.dialogMessage.Name = "dialogMessage";
            this.dialogMessage.Size = new System.Drawing.Size(472, 72);
            this.dialogMessage.TabIndex = 0;
            // 
            // eofInsertRadioButton
            // 
            this.eofInsertRadioButton.Enabled = false;
            this.eofInsertRadioButton.Location = new System.Drawing.Point(8, 88);
            this.eofInsertRadioButton.Name = "eofInsertRadioButton";
            this.eofInsertRadioButton.Size = new System.Drawing.Size(344, 24);
            this.eofInsertRadioButton.TabIndex = 1;
            // 
            // sofInsertRadioButton
            // 
            this.sofInsertRadioButton.Enabled = false;
            this.sofInsertRadioButton.Location = new System.Drawing.Point(8, 112);
            this.sofInsertRadioButton.Name = "sofInsertRadioButton";
            this.sofInsertRadioButton.Size = new System.Drawing.Size(344, 24);
            this.sofInsertRadioButton.TabIndex = 1;
            // 
            // pageInsertRadioButton
            // 
            this.pageInsertRadioButton.Enabled = false;
            this.pageInsertRadioButton.Location = new System.Drawing.Point(8, 136);
            this.pageInsertRadioButton.Name = "pageInsertRadioButton";
            this.pageInsertRadioButton.Size = new System.Drawing.Size(344, 24);
            this.pageInsertRadioButton.TabIndex = 1;
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(312, 184);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 2;
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(392, 184);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 2;
            // 
            // insertAfterPageNumber
            // 
            this.insertAfterPageNumber.Enabled = false;
            this.insertAfterPageNumber.Location = new System.Drawing.Point(208, 160);
            this.insertAfterPageNumber.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.insertAfterPageNumber.Name = "insertAfterPageNumber";
            this.insertAfterPageNumber.Size = new System.Drawing.Size(48, 20);
            this.insertAfterPageNumber.TabIndex = 3;
            this.insertAfterPageNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // insertAfterPageLabel
            // 
            this.insertAfterPageLabel.Enabled = false;
            this.insertAfterPageLabel.Location = new System.Drawing.Point(24, 160);
            this.insertAfterPageLabel.Name = "insertAfterPageLabel";
            this.insertAfterPageLabel.Size = new System.Drawing.Size(176, 20);
            this.insertAfterPageLabel.TabIndex = 4;
            this.insertAfterPageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // overWriteRadioButton
            // 
            this.overWriteRadioButton.Location = new System.Drawing.Point(8, 184);
            this.overWriteRadioButton.Name = "overWriteRadioButton";
            this.overWriteRadioButton.Size = new System.Drawing.Size(192, 24);
            this.overWriteRadioButton.TabIndex = 1;
            // 
            // FileAppendDialog
            // 
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(474, 215);
            this.Controls.Add(this.insertAfterPageLabel);
            this.Controls.Add(this.insertAfterPageNumber);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.eofInsertRadioButton);
            this.Controls.Add(this.dialogMessage);
            this.Controls.Add(this.sofInsertRadioButton);
            this.Controls.Add(this.pageInsertRadioButton);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.overWriteRadioButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FileAppendDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.insertAfterPageNumber)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
