/*
 * Holds a region in four four-decimal numeric fields plus a whole-page check box, and the
 * Coordinates property converts between these controls and a RectangleF in both directions. A
 * caller typically assigns Coordinates, may relabel the form through
 * LoadLanguageDependentResources, and reads Coordinates back after OK closes the dialog with
 * DialogResult.OK. An empty rectangle stands for the whole page.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Vallator.Core.Localisation;
using System.Drawing;
using System.Windows.Forms.Design;

namespace ScanToPDF.Plugin.PageStamper
{
    public class CoordinatesEditorForm : Form
    {

        private IWindowsFormsEditorService editorService = null;
        private IContainer components;
        private CheckBox allPageCheckBox;
        private GroupBox coordinatesGroupBox;
        private NumericUpDown entryH;
        private Label HeightLabel;
        private NumericUpDown entryW;
        private Label WidthLabel;
        private NumericUpDown entryY;
        private Label YLabel;
        private NumericUpDown entryX;
        private Label XLabel;
        private Button cmdOK;
        private Button cmdCancel;

        /// <summary>
        /// Chains to the parameterless constructor, so the controls exist before the service is
        /// stored.
        /// </summary>
        public CoordinatesEditorForm(IWindowsFormsEditorService editorService) : this()
        {
            this.editorService = editorService;
        }

        public CoordinatesEditorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads all label resources.
        /// </summary>
        public void LoadLanguageDependentResources(ILocaliser localiser)
        {
            // With a null localiser, the designer's default texts stay in place.
            if (localiser != null)
            {
                Text = localiser.ResourceString("Standard.Coordinates");

                allPageCheckBox.Text = localiser.ResourceString("Standard.EntirePageOption");
                WidthLabel.Text = localiser.ResourceString("Standard.Width");
                HeightLabel.Text = localiser.ResourceString("Standard.Height");

                cmdOK.Text = localiser.ResourceString("Standard.CmdOKText");
                cmdCancel.Text = localiser.ResourceString("Standard.CmdCancelText");
            }
        }

        public RectangleF Coordinates
        {
            get
            {
                // A ticked box returns RectangleF.Empty whatever the fields hold.
                if (allPageCheckBox.Checked)
                    return RectangleF.Empty;
                else
                {
                    // Decimal field values become floats; for example, 10.5, 20, 30, 40 gives a
                    // rectangle at (10.5, 20) that is 30 wide and 40 high.
                    return new RectangleF((float)entryX.Value, (float)entryY.Value, (float)entryW.Value, (float)entryH.Value);
                }
            }
            set
            {
                // CheckedChanged fires only when this changes the box, and its handler then
                // updates whether the fields are enabled.
                allPageCheckBox.Checked = value.IsEmpty;
                // The fields are filled even for an empty rectangle. NumericUpDown throws if a
                // value falls outside the field's Minimum and Maximum, which default to 0 and 100.
                entryX.Value = (decimal)value.Left;
                entryY.Value = (decimal)value.Top;
                entryW.Value = (decimal)value.Width;
                entryH.Value = (decimal)value.Height;
            }
        }

        private void allPageCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // While the whole page is chosen, the fields are disabled.
            coordinatesGroupBox.Enabled = !allPageCheckBox.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.allPageCheckBox = new System.Windows.Forms.CheckBox();
            this.coordinatesGroupBox = new System.Windows.Forms.GroupBox();
            this.entryH = new System.Windows.Forms.NumericUpDown();
            this.HeightLabel = new System.Windows.Forms.Label();
            this.entryW = new System.Windows.Forms.NumericUpDown();
            this.WidthLabel = new System.Windows.Forms.Label();
            this.entryY = new System.Windows.Forms.NumericUpDown();
            this.YLabel = new System.Windows.Forms.Label();
            this.entryX = new System.Windows.Forms.NumericUpDown();
            this.XLabel = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.coordinatesGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.entryH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryX)).BeginInit();
            this.SuspendLayout();
            // 
            // allPageCheckBox
            // 
            this.allPageCheckBox.Location = new System.Drawing.Point(15, 8);
            this.allPageCheckBox.Name = "allPageCheckBox";
            this.allPageCheckBox.Size = new System.Drawing.Size(83, 24);
            this.allPageCheckBox.TabIndex = 0;
            this.allPageCheckBox.Text = "Entire page";
            this.allPageCheckBox.UseVisualStyleBackColor = true;
            this.allPageCheckBox.CheckedChanged += new System.EventHandler(this.allPageCheckBox_CheckedChanged);
            // 
            // coordinatesGroupBox
            // 
            this.coordinatesGroupBox.Controls.Add(this.entryH);
            this.coordinatesGroupBox.Controls.Add(this.HeightLabel);
            this.coordinatesGroupBox.Controls.Add(this.entryW);
            this.coordinatesGroupBox.Controls.Add(this.WidthLabel);
            this.coordinatesGroupBox.Controls.Add(this.entryY);
            this.coordinatesGroupBox.Controls.Add(this.YLabel);
            this.coordinatesGroupBox.Controls.Add(this.entryX);
            this.coordinatesGroupBox.Controls.Add(this.XLabel);
            this.coordinatesGroupBox.Location = new System.Drawing.Point(8, 11);
            this.coordinatesGroupBox.Name = "coordinatesGroupBox";
            this.coordinatesGroupBox.Size = new System.Drawing.Size(247, 136);
            this.coordinatesGroupBox.TabIndex = 9;
            this.coordinatesGroupBox.TabStop = false;
            // 
            // entryH
            // 
            this.entryH.DecimalPlaces = 4;
            this.entryH.Location = new System.Drawing.Point(130, 103);
            this.entryH.Name = "entryH";
            this.entryH.Size = new System.Drawing.Size(93, 20);
            this.entryH.TabIndex = 16;
            this.entryH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // HeightLabel
            // 
            this.HeightLabel.Location = new System.Drawing.Point(19, 105);
            this.HeightLabel.Name = "HeightLabel";
            this.HeightLabel.Size = new System.Drawing.Size(109, 17);
            this.HeightLabel.TabIndex = 15;
            this.HeightLabel.Text = "Height:";
            // 
            // entryW
            // 
            this.entryW.DecimalPlaces = 4;
            this.entryW.Location = new System.Drawing.Point(130, 78);
            this.entryW.Name = "entryW";
            this.entryW.Size = new System.Drawing.Size(93, 20);
            this.entryW.TabIndex = 14;
            this.entryW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // WidthLabel
            // 
            this.WidthLabel.Location = new System.Drawing.Point(19, 80);
            this.WidthLabel.Name = "WidthLabel";
            this.WidthLabel.Size = new System.Drawing.Size(109, 17);
            this.WidthLabel.TabIndex = 13;
            this.WidthLabel.Text = "Width:";
            // 
            // entryY
            // 
            this.entryY.DecimalPlaces = 4;
            this.entryY.Location = new System.Drawing.Point(130, 51);
            this.entryY.Name = "entryY";
            this.entryY.Size = new System.Drawing.Size(93, 20);
            this.entryY.TabIndex = 12;
            this.entryY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // YLabel
            // 
            this.YLabel.AutoSize = true;
            this.YLabel.Location = new System.Drawing.Point(19, 54);
            this.YLabel.Name = "YLabel";
            this.YLabel.Size = new System.Drawing.Size(17, 13);
            this.YLabel.TabIndex = 11;
            this.YLabel.Text = "Y:";
            // 
            // entryX
            // 
            this.entryX.DecimalPlaces = 4;
            this.entryX.Location = new System.Drawing.Point(130, 25);
            this.entryX.Name = "entryX";
            this.entryX.Size = new System.Drawing.Size(93, 20);
            this.entryX.TabIndex = 10;
            this.entryX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // XLabel
            // 
            this.XLabel.AutoSize = true;
            this.XLabel.Location = new System.Drawing.Point(19, 28);
            this.XLabel.Name = "XLabel";
            this.XLabel.Size = new System.Drawing.Size(17, 13);
            this.XLabel.TabIndex = 9;
            this.XLabel.Text = "X:";
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(95, 154);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 10;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(176, 154);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 10;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // CoordinatesEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(263, 184);
            this.Controls.Add(this.allPageCheckBox);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.coordinatesGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CoordinatesEditorForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Coordinates";
            this.coordinatesGroupBox.ResumeLayout(false);
            this.coordinatesGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.entryH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entryX)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
