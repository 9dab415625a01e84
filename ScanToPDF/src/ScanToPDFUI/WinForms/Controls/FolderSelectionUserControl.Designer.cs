namespace ScanToPDFUI.WinForms.Controls
{
    partial class FolderSelectionUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.folderPath = new System.Windows.Forms.TextBox();
            this.folderTreeView = new System.Windows.Forms.TreeView();
            this.folderOverrideLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // folderPath
            // 
            this.folderPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.folderPath.Location = new System.Drawing.Point(2, 0);
            this.folderPath.Name = "folderPath";
            this.folderPath.Size = new System.Drawing.Size(946, 31);
            this.folderPath.TabIndex = 1;
            // 
            // folderTreeView
            // 
            this.folderTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.folderTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.folderTreeView.Location = new System.Drawing.Point(2, 42);
            this.folderTreeView.Name = "folderTreeView";
            this.folderTreeView.Size = new System.Drawing.Size(946, 123);
            this.folderTreeView.TabIndex = 2;
            // 
            // folderOverrideLabel
            // 
            this.folderOverrideLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.folderOverrideLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.125F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.folderOverrideLabel.Location = new System.Drawing.Point(3, 42);
            this.folderOverrideLabel.Name = "folderOverrideLabel";
            this.folderOverrideLabel.Size = new System.Drawing.Size(945, 111);
            this.folderOverrideLabel.TabIndex = 3;
            this.folderOverrideLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.folderOverrideLabel.Visible = false;
            // 
            // FolderSelectionUserControl
            // 
            this.Controls.Add(this.folderOverrideLabel);
            this.Controls.Add(this.folderTreeView);
            this.Controls.Add(this.folderPath);
            this.Name = "FolderSelectionUserControl";
            this.Size = new System.Drawing.Size(964, 168);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.TextBox folderPath;
        private System.Windows.Forms.TreeView folderTreeView;
        private System.Windows.Forms.TreeNode nodeMyComputer = null;

        /// <summary>
        /// Gets or sets a value indicating whether [show my documents].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show my documents]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowMyDocuments
        {
            get { return _ShowMyDocuments; }
            set
            {
                _ShowMyDocuments = value;
                this.Refresh();
            }
        }
        private bool _ShowMyDocuments = true;

        /// <summary>
        /// Gets or sets a value indicating whether [show my favorites].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show my favorites]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowMyFavorites
        {
            get { return _ShowMyFavorites; }
            set
            {
                _ShowMyFavorites = value;
                this.Refresh();
            }
        }
        private bool _ShowMyFavorites = true;

        /// <summary>
        /// Gets or sets a value indicating whether [show my network].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show my network]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowMyNetwork
        {
            get { return _ShowMyNetwork; }
            set
            {
                _ShowMyNetwork = value;
                this.Refresh();
            }
        }
        private bool _ShowMyNetwork = true;

        private bool triggerValueChangedEvent;
        /// <summary>
        /// Occurs when [selected path changed].
        /// </summary>
        public System.EventHandler ValueChanged;
        /// <summary>
        /// Gets or sets the selected path.
        /// </summary>
        /// <value>
        /// The selected path.
        /// </value>
        public string SelectedPath
        {
            get
            {
                return _SelectedPath;
            }
            set
            {
                _SelectedPath = value;

                EnsureNodeIsAvailableVisibleAndSelected(value );

                if (ValueChanged != null && triggerValueChangedEvent)
                    ValueChanged(this, new System.EventArgs());
            }
        }
        private string _SelectedPath = string.Empty;
        
        /// <summary>
        /// Gets or sets the override comment.
        /// </summary>
        /// <value>
        /// The override comment.
        /// </value>
        public string OverrideComment
        {
            set
            {
                bool visible = !string.IsNullOrEmpty(value);
                this.folderPath.Enabled = !visible;
                this.folderTreeView.Visible = !visible;
                if (visible)
                    this.folderOverrideLabel.Text = value;
                this.folderOverrideLabel.Visible = visible;
            }
        }
        private System.Windows.Forms.Label folderOverrideLabel;
    }
}
