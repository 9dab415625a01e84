namespace ScanToPDF.Plugin.PageStamper
{
    using System.Windows.Forms;

    partial class StampConfigForm
    {
        #region Fields and Properties

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private SplitContainer splitContainer;
        private ToolStripMenuItem menuZoneEditingMode;
        private ToolStripMenuItem menuZonesEdit;
        private ToolStripMenuItem menuZonesAdd;
        private ToolStripMenuItem menuLoadTemplate;
        private ToolStripSeparator toolStripSeparator1;

        private System.Windows.Forms.Label loadTemplateWarningLabel;

        private O2S.Components.PDFView4NET.PDFPageView pdfPageView;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.GroupBox zoneGroupBox;
        private System.Windows.Forms.PropertyGrid zonePropertyGrid;
        private System.Windows.Forms.OpenFileDialog ofd;
        private System.Windows.Forms.SaveFileDialog sfd;
        private System.Windows.Forms.ComboBox zoneListComboBox;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem menuStampText;
        private ToolStripMenuItem menuStampBarcode;
        private ToolStripMenuItem menuStampMask;
        private ToolStripComboBox tcbxZoom;
        private ToolStripLabel lblZoom;
        private Button cmdRemove;

        #endregion Fields and Properties

        #region Public methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Whether or not to dispose managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Private methods
        
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StampConfigForm));
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.loadTemplateWarningLabel = new System.Windows.Forms.Label();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.tcbxZoom = new System.Windows.Forms.ToolStripComboBox();
            this.lblZoom = new System.Windows.Forms.ToolStripLabel();
            this.menuLoadTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuZoneEditingMode = new System.Windows.Forms.ToolStripMenuItem();
            this.menuZonesEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuZonesAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStampText = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStampBarcode = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStampMask = new System.Windows.Forms.ToolStripMenuItem();
            this.pdfPageView = new O2S.Components.PDFView4NET.PDFPageView();
            this.zoneGroupBox = new System.Windows.Forms.GroupBox();
            this.cmdRemove = new System.Windows.Forms.Button();
            this.zoneListComboBox = new System.Windows.Forms.ComboBox();
            this.zonePropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            this.sfd = new System.Windows.Forms.SaveFileDialog();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.zoneGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.loadTemplateWarningLabel);
            this.splitContainer.Panel1.Controls.Add(this.mainMenuStrip);
            this.splitContainer.Panel1.Controls.Add(this.pdfPageView);
            this.splitContainer.Panel1MinSize = 50;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.zoneGroupBox);
            this.splitContainer.Panel2.Controls.Add(this.cmdOK);
            this.splitContainer.Panel2.Controls.Add(this.cmdCancel);
            this.splitContainer.Size = new System.Drawing.Size(1066, 768);
            this.splitContainer.SplitterDistance = 570;
            this.splitContainer.TabIndex = 0;
            // 
            // loadTemplateWarningLabel
            // 
            this.loadTemplateWarningLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.loadTemplateWarningLabel.ForeColor = System.Drawing.Color.DarkCyan;
            this.loadTemplateWarningLabel.Location = new System.Drawing.Point(0, 27);
            this.loadTemplateWarningLabel.Name = "loadTemplateWarningLabel";
            this.loadTemplateWarningLabel.Size = new System.Drawing.Size(570, 741);
            this.loadTemplateWarningLabel.TabIndex = 7;
            this.loadTemplateWarningLabel.Text = "load temp...";
            this.loadTemplateWarningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.loadTemplateWarningLabel.Visible = false;
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tcbxZoom,
            this.lblZoom,
            this.menuLoadTemplate,
            this.menuZoneEditingMode});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(570, 27);
            this.mainMenuStrip.TabIndex = 5;
            this.mainMenuStrip.Text = "menuStrip1";
            // 
            // tcbxZoom
            // 
            this.tcbxZoom.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tcbxZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tcbxZoom.Name = "tcbxZoom";
            this.tcbxZoom.Size = new System.Drawing.Size(75, 23);
            this.tcbxZoom.ToolTipText = "Zoom";
            this.tcbxZoom.SelectedIndexChanged += new System.EventHandler(this.tcbxZoom_SelectedIndexChanged);
            // 
            // lblZoom
            // 
            this.lblZoom.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblZoom.Name = "lblZoom";
            this.lblZoom.Size = new System.Drawing.Size(42, 20);
            this.lblZoom.Text = "Zoom:";
            // 
            // menuLoadTemplate
            // 
            this.menuLoadTemplate.Name = "menuLoadTemplate";
            this.menuLoadTemplate.Size = new System.Drawing.Size(12, 23);
            this.menuLoadTemplate.Click += new System.EventHandler(this.loadTemplateToolStripMenuItem_Click);
            // 
            // menuZoneEditingMode
            // 
            this.menuZoneEditingMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuZonesEdit,
            this.menuZonesAdd,
            this.toolStripSeparator1,
            this.menuStampText,
            this.menuStampBarcode,
            this.menuStampMask});
            this.menuZoneEditingMode.Name = "menuZoneEditingMode";
            this.menuZoneEditingMode.Size = new System.Drawing.Size(51, 23);
            this.menuZoneEditingMode.Text = "&Zones";
            // 
            // menuZonesEdit
            // 
            this.menuZonesEdit.Checked = true;
            this.menuZonesEdit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuZonesEdit.Name = "menuZonesEdit";
            this.menuZonesEdit.Size = new System.Drawing.Size(152, 22);
            this.menuZonesEdit.Text = "&Edit";
            this.menuZonesEdit.CheckedChanged += new System.EventHandler(this.menuZonesEdit_CheckedChanged);
            this.menuZonesEdit.Click += new System.EventHandler(this.menuZonesEdit_Click);
            // 
            // menuZonesAdd
            // 
            this.menuZonesAdd.Name = "menuZonesAdd";
            this.menuZonesAdd.Size = new System.Drawing.Size(152, 22);
            this.menuZonesAdd.Text = "&Add";
            this.menuZonesAdd.CheckedChanged += new System.EventHandler(this.menuZonesAdd_CheckedChanged);
            this.menuZonesAdd.Click += new System.EventHandler(this.menuZonesAdd_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // menuStampText
            // 
            this.menuStampText.Checked = true;
            this.menuStampText.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuStampText.Name = "menuStampText";
            this.menuStampText.Size = new System.Drawing.Size(152, 22);
            this.menuStampText.Text = "Text";
            this.menuStampText.Click += new System.EventHandler(this.menuStampText_Click);
            // 
            // menuStampBarcode
            // 
            this.menuStampBarcode.Name = "menuStampBarcode";
            this.menuStampBarcode.Size = new System.Drawing.Size(152, 22);
            this.menuStampBarcode.Text = "Barcode";
            this.menuStampBarcode.Click += new System.EventHandler(this.menuStampBarcode_Click);
            // 
            // menuStampMask
            // 
            this.menuStampMask.Name = "menuStampMask";
            this.menuStampMask.Size = new System.Drawing.Size(152, 22);
            this.menuStampMask.Text = "Mask";
            this.menuStampMask.Click += new System.EventHandler(this.menuStampMask_Click);
            // 
            // pdfPageView
            // 
            this.pdfPageView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pdfPageView.AutoScroll = true;
            this.pdfPageView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pdfPageView.Location = new System.Drawing.Point(3, 34);
            this.pdfPageView.Name = "pdfPageView";
            this.pdfPageView.PageNumber = 0;
            this.pdfPageView.ScrollPosition = new System.Drawing.Point(0, 0);
            this.pdfPageView.Size = new System.Drawing.Size(564, 731);
            this.pdfPageView.TabIndex = 2;
            this.pdfPageView.WorkMode = O2S.Components.PDFView4NET.UserInteractiveWorkMode.SelectAnnotation;
            // 
            // zoneGroupBox
            // 
            this.zoneGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.zoneGroupBox.Controls.Add(this.cmdRemove);
            this.zoneGroupBox.Controls.Add(this.zoneListComboBox);
            this.zoneGroupBox.Controls.Add(this.zonePropertyGrid);
            this.zoneGroupBox.Location = new System.Drawing.Point(5, 27);
            this.zoneGroupBox.Name = "zoneGroupBox";
            this.zoneGroupBox.Size = new System.Drawing.Size(480, 691);
            this.zoneGroupBox.TabIndex = 13;
            this.zoneGroupBox.TabStop = false;
            // 
            // cmdRemove
            // 
            this.cmdRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdRemove.Enabled = false;
            this.cmdRemove.Location = new System.Drawing.Point(359, 46);
            this.cmdRemove.Name = "cmdRemove";
            this.cmdRemove.Size = new System.Drawing.Size(115, 23);
            this.cmdRemove.TabIndex = 17;
            this.cmdRemove.Text = "Remove";
            this.cmdRemove.UseVisualStyleBackColor = true;
            this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
            // 
            // zoneListComboBox
            // 
            this.zoneListComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.zoneListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zoneListComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.zoneListComboBox.FormattingEnabled = true;
            this.zoneListComboBox.Location = new System.Drawing.Point(6, 19);
            this.zoneListComboBox.Name = "zoneListComboBox";
            this.zoneListComboBox.Size = new System.Drawing.Size(468, 21);
            this.zoneListComboBox.Sorted = true;
            this.zoneListComboBox.TabIndex = 14;
            // 
            // zonePropertyGrid
            // 
            this.zonePropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.zonePropertyGrid.Location = new System.Drawing.Point(3, 46);
            this.zonePropertyGrid.Name = "zonePropertyGrid";
            this.zonePropertyGrid.Size = new System.Drawing.Size(474, 642);
            this.zonePropertyGrid.TabIndex = 0;
            this.zonePropertyGrid.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.zonePropertyGrid_SelectedGridItemChanged);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(279, 738);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(100, 23);
            this.cmdOK.TabIndex = 11;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(385, 738);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(100, 23);
            this.cmdCancel.TabIndex = 10;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // ofd
            // 
            this.ofd.DefaultExt = "pdf";
            // 
            // sfd
            // 
            this.sfd.DefaultExt = "pdf";
            this.sfd.Filter = "PDF files (*.pdf)|*.pdf|All files (*.*)|*.*";
            // 
            // StampConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1066, 768);
            this.Controls.Add(this.splitContainer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "StampConfigForm";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.zoneGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Private methods
    }
}
