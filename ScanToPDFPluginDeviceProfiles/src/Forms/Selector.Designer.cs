namespace ScanToPDF.Plugin.DeviceProfiles.Forms
{
    partial class Selector
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox documentProfilesGroupBox;
        public System.Windows.Forms.ListView ProfileListView;
        private System.Windows.Forms.Button cmdDown;
        private System.Windows.Forms.Button cmdUp;
        private System.Windows.Forms.Button cmdSortAlphabetically;
        private System.Windows.Forms.Button cmdDelete;
        private System.Windows.Forms.Button cmdRename;
        private System.Windows.Forms.Button cmdAdd;
        private System.Windows.Forms.Button cmdCopy;
        private System.Windows.Forms.Button cmdCopyToExternalProfile;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.documentProfilesGroupBox = new System.Windows.Forms.GroupBox();
            this.ProfileListView = new System.Windows.Forms.ListView();
            this.cmdDown = new System.Windows.Forms.Button();
            this.cmdUp = new System.Windows.Forms.Button();
            this.cmdSortAlphabetically = new System.Windows.Forms.Button();
            this.cmdDelete = new System.Windows.Forms.Button();
            this.cmdRename = new System.Windows.Forms.Button();
            this.cmdAdd = new System.Windows.Forms.Button();
            this.cmdCopy = new System.Windows.Forms.Button();
            this.cmdCopyToExternalProfile = new System.Windows.Forms.Button();
            this.documentProfilesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // documentProfilesGroupBox
            // 
            this.documentProfilesGroupBox.Controls.Add(this.ProfileListView);
            this.documentProfilesGroupBox.Controls.Add(this.cmdDown);
            this.documentProfilesGroupBox.Controls.Add(this.cmdUp);
            this.documentProfilesGroupBox.Controls.Add(this.cmdSortAlphabetically);
            this.documentProfilesGroupBox.Controls.Add(this.cmdDelete);
            this.documentProfilesGroupBox.Controls.Add(this.cmdRename);
            this.documentProfilesGroupBox.Controls.Add(this.cmdAdd);
            this.documentProfilesGroupBox.Controls.Add(this.cmdCopyToExternalProfile);
            this.documentProfilesGroupBox.Controls.Add(this.cmdCopy);
            this.documentProfilesGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentProfilesGroupBox.Location = new System.Drawing.Point(0, 0);
            this.documentProfilesGroupBox.Name = "documentProfilesGroupBox";
            this.documentProfilesGroupBox.Size = new System.Drawing.Size(334, 465);
            this.documentProfilesGroupBox.TabIndex = 86;
            this.documentProfilesGroupBox.TabStop = false;
            // 
            // ProfileListView
            // 
            this.ProfileListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ProfileListView.FullRowSelect = true;
            this.ProfileListView.Location = new System.Drawing.Point(6, 19);
            this.ProfileListView.MultiSelect = false;
            this.ProfileListView.Name = "profileListView";
            this.ProfileListView.Size = new System.Drawing.Size(202, 437);
            this.ProfileListView.TabIndex = 8;
            this.ProfileListView.UseCompatibleStateImageBehavior = false;
            this.ProfileListView.SelectedIndexChanged += new System.EventHandler(this.profileListView_SelectedIndexChanged);
            // 
            // cmdDown
            // 
            this.cmdDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDown.Location = new System.Drawing.Point(258, 395);
            this.cmdDown.Name = "cmdDown";
            this.cmdDown.Size = new System.Drawing.Size(28, 28);
            this.cmdDown.TabIndex = 7;
            // 
            // cmdUp
            // 
            this.cmdUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdUp.Location = new System.Drawing.Point(258, 363);
            this.cmdUp.Name = "cmdUp";
            this.cmdUp.Size = new System.Drawing.Size(28, 28);
            this.cmdUp.TabIndex = 6;
            // 
            // cmdSortAlphabetically
            // 
            this.cmdSortAlphabetically.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSortAlphabetically.Location = new System.Drawing.Point(214, 433);
            this.cmdSortAlphabetically.Name = "cmdSortAlphabetically";
            this.cmdSortAlphabetically.Size = new System.Drawing.Size(114, 23);
            this.cmdSortAlphabetically.TabIndex = 0;
            this.cmdSortAlphabetically.UseVisualStyleBackColor = true;
            // 
            // cmdDelete
            // 
            this.cmdDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDelete.Location = new System.Drawing.Point(214, 110);
            this.cmdDelete.Name = "cmdDelete";
            this.cmdDelete.Size = new System.Drawing.Size(114, 23);
            this.cmdDelete.TabIndex = 0;
            this.cmdDelete.UseVisualStyleBackColor = true;
            // 
            // cmdRename
            // 
            this.cmdRename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdRename.Location = new System.Drawing.Point(214, 81);
            this.cmdRename.Name = "cmdRename";
            this.cmdRename.Size = new System.Drawing.Size(114, 23);
            this.cmdRename.TabIndex = 0;
            this.cmdRename.UseVisualStyleBackColor = true;
            // 
            // cmdAdd
            // 
            this.cmdAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdAdd.Location = new System.Drawing.Point(214, 23);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new System.Drawing.Size(114, 23);
            this.cmdAdd.TabIndex = 0;
            this.cmdAdd.UseVisualStyleBackColor = true;
            // 
            // cmdCopy
            // 
            this.cmdCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCopy.Location = new System.Drawing.Point(214, 52);
            this.cmdCopy.Name = "cmdCopy";
            this.cmdCopy.Size = new System.Drawing.Size(114, 23);
            this.cmdCopy.TabIndex = 0;
            this.cmdCopy.UseVisualStyleBackColor = true;
            // 
            // cmdCopyToExternalProfile
            // 
            this.cmdCopyToExternalProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCopyToExternalProfile.Location = new System.Drawing.Point(214, 165);
            this.cmdCopyToExternalProfile.Name = "cmdCopyToExternalProfile";
            this.cmdCopyToExternalProfile.Size = new System.Drawing.Size(114, 23);
            this.cmdCopyToExternalProfile.TabIndex = 0;
            this.cmdCopyToExternalProfile.UseVisualStyleBackColor = true;
            // 
            // Selector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.documentProfilesGroupBox);
            this.Name = "Selector";
            this.Size = new System.Drawing.Size(334, 465);
            this.documentProfilesGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
