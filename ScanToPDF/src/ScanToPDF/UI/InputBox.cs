/*
 * Shows a modal one-line text prompt and returns an InputBoxResult holding the DialogResult and
 * the accepted text. Clicking OK runs the optional Validation handler before the form closes. If
 * the handler rejects the input, preventClose is set and OnClosing cancels that one close, so the
 * dialog stays open for correction. Only an OK result carries a value; every other result carries
 * null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ScanToPDF.Plugin;

namespace ScanToPDF.UI
{
    public class InputBox : Form
    {
        /// <summary>
        /// Holds the text accepted by the last OK click: the raw text, or the Value the validator
        /// returned.
        /// </summary>
        private string stringResult = null;
        /// <summary>
        /// Set by a rejected OK click and read once by OnClosing, which clears it again.
        /// </summary>
        private bool preventClose = false;
        private System.ComponentModel.IContainer components;
        private Button cmdOK;
        private Button cmdCancel;
        private TableLayoutPanel tableLayoutPanel;
        private TextBox txtInputTextBox;
        public Label promptLabel;

        /// <summary>
        /// Builds, shows and disposes the form inside a delegate passed to ExecuteUIFunction, which
        /// returns the delegate's result. The result is read before the using block disposes the
        /// form. No Validation handler is set here, so text entered through Show is accepted as
        /// typed.
        /// </summary>
        public static InputBoxResult Show(
            ScanToPDFBaseEventArgs evArgs,
            string varType,
            string prompt,
            string title,
            string defaultValue)
        {
            Func<InputBoxResult> ipDel = delegate ()
            {
                using (InputBox ipForm = new InputBox(evArgs, varType))
                {
                    ipForm.Caption = title;
                    ipForm.Prompt = prompt;
                    // A null or empty default leaves the box empty.
                    if (!String.IsNullOrEmpty(defaultValue))
                    {
                        ipForm.txtInputTextBox.Text = defaultValue;
                    }
                    ipForm.ShowDialog();
                    return ipForm.InputBoxResult;
                }
            };
            return evArgs.ScanToPDFInstance.ScanToPDFUI.ExecuteUIFunction(ipDel);
        }

        /// <summary>
        /// The handler gets the text in Value with HasValue true. It can replace Value with the
        /// string to return, or set Cancel or clear HasValue to reject the input and keep the
        /// dialog open.
        /// </summary>
        public EventHandler<GetVariableValueEventArgs> Validation { get; set; }

        public InputBox()
        {
            InitializeComponent();
            ShowInTaskbar = false;
            stringResult = null;
        }

        public InputBox(
            ScanToPDFBaseEventArgs evArgs,
            string varType
        ) : this()
        {
            // The product name is the default title; a non-empty Caption replaces it.
            this.Text = evArgs.ScanToPDFInstance.VallatorProductName;
            cmdOK.Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("Standard.CmdOKText");
            cmdCancel.Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("Standard.CmdCancelText");
            // Minimum and maximum sizes share the height 120, so only the width can change, from
            // 450 to 1500.
            this.MinimumSize = new Size(450, 120);
            this.MaximumSize = new Size(1500, 120);

            // Click runs before the DialogResult.OK on the button closes the form, so preventClose
            // is ready by the time OnClosing reads it.
            cmdOK.Click += delegate (object sender, EventArgs e)
            {
                // Reset so that an earlier rejection does not block this attempt.
                preventClose = false;
                if (Validation != null)
                {
                    GetVariableValueEventArgs subEvArgs =
                        new GetVariableValueEventArgs(
                            evArgs.ScanToPDFInstance,
                            "InputBoxResult");
                    subEvArgs.EventTriggerId = evArgs.EventTriggerId;
                    subEvArgs.Value = txtInputTextBox.Text;
                    subEvArgs.HasValue = true;
                    Validation(sender, subEvArgs);
                    // A Value that cannot be cast to string leaves stringResult null, which is
                    // what an accepted OK then returns.
                    stringResult = null;
                    if (subEvArgs.HasValue && !subEvArgs.Cancel)
                    {
                        try
                        {
                            stringResult = (string)subEvArgs.Value;
                        }
                        catch
                        {
                            ;
                        }
                    }
                    else
                    {
                        preventClose = true;
                        return;
                    }
                }
                else
                {
                    // With no validator, the text is taken unchanged, including an empty string.
                    stringResult = txtInputTextBox.Text;
                }

            };
        }

        /// <summary>
        /// Cancels only one close. Example: a rejected OK keeps the dialog open and clears the
        /// flag, so a later Cancel click closes it.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (preventClose)
            {
                e.Cancel = true;
                preventClose = false;
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// A null or empty value keeps the current text; Prompt follows the same rule for the
        /// label.
        /// </summary>
        public String Caption
        {
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    this.Text = value;
                }
            }
        }

        public String Prompt
        {
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    promptLabel.Text = value;
                }
            }
        }

        /// <summary>
        /// On OK it returns stringResult; on Cancel or when the window is closed it returns null as
        /// the value.
        /// </summary>
        public InputBoxResult InputBoxResult
        {
            get
            {
                if (this.DialogResult == DialogResult.OK)
                {
                    return new InputBoxResult(
                        DialogResult,
                        stringResult
                    );
                }
                else
                {
                    return new InputBoxResult(
                        DialogResult,
                        null
                    );
                }
            }
        }

        #region Windows Forms Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The prompt label and the text box split one table row 50/50 across the top; both buttons
        /// are anchored to the bottom right.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.promptLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.txtInputTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(240, 48);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 1;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(320, 48);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 2;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel.Controls.Add(this.promptLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.txtInputTextBox, 1, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(1518, 32);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // promptLabel
            // 
            this.promptLabel.Location = new System.Drawing.Point(0, 0);
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.promptLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // txtInputTextBox
            // 
            this.txtInputTextBox.Location = new System.Drawing.Point(0, 0);
            this.txtInputTextBox.Name = "txtInputTextBox";
            this.txtInputTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.txtInputTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtInputTextBox.TabIndex = 0;
            // 
            // InputBox
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(407, 83);
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputBox";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Forms Designer generated code
    }

    /// <summary>
    /// Pairs the dialog's DialogResult with the accepted text, which is null unless the result is
    /// OK.
    /// </summary>
    public class InputBoxResult
    {
        public DialogResult ReturnCode;
        public String ReturnValue;

        public InputBoxResult(DialogResult returnCode, String returnValue)
        {
            ReturnCode = returnCode;
            ReturnValue = returnValue;
        }
    }
}
