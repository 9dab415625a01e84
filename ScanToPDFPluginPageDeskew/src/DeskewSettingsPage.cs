/*
 * Provides the options page where a user edits one deskew setting: whether the deskew controls
 * show on the main window. The base page supplies an edited copy of the settings. LoadData copies
 * that copy's VisibleOnUI flag into the check box, and FlushData writes the box state back, so
 * edits reach the copy only when FlushData runs.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ScanToPDF.UI;


namespace ScanToPDF.Plugin.PageDeskew
{
    /// <summary>
    /// Deskew options property page.
    /// </summary>
    public class DeskewSettingsPage: PluginPropertyPageBase<DeskewSettings, PlugInMain>
    {
        private System.ComponentModel.IContainer components;
        private GroupBox deskewGroupBox;
        private CheckBox visibleOnUICheckBox;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DeskewSettingsPage(PlugInMain plugInMain)
            : base(plugInMain)
        {
            try {
                InitializeComponent();
            }
            catch {
            }
        }

        public override void LoadLanguageDependentResources(Vallator.Core.Localisation.ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);

            // With no localiser, the group box and check box keep the text the designer gave them,
            // which is none.
            if (localiser != null)
            {
                this.deskewGroupBox.Text = localiser.ResourceString("PageDeskew.Group.Text");
                this.visibleOnUICheckBox.Text = localiser.ResourceString("PageDeskew.VisibleOnUICheckBox.Text");
            }
        }

        /// <summary>
        /// Load options from store.
        /// </summary>
        public override void LoadData()
        {
            base.LoadData();
            // Only VisibleOnUI is edited on this page; the DeskewON flag is changed through the
            // plugin's menu and main-window check box.
            this.visibleOnUICheckBox.Checked = base.editedSettings.VisibleOnUI;
        }

        /// <summary>
        /// Save options to store.
        /// </summary>
        public override void FlushData()
        {
            base.FlushData();
            // Copies the check box state into the edited settings copy, the reverse of LoadData.
            base.editedSettings.VisibleOnUI = this.visibleOnUICheckBox.Checked;
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.deskewGroupBox = new System.Windows.Forms.GroupBox();
			this.visibleOnUICheckBox = new System.Windows.Forms.CheckBox();
            this.deskewGroupBox.SuspendLayout();
            this.SuspendLayout();
			// 
			// deskewGroupBox
			// 
			this.deskewGroupBox.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) 
						| AnchorStyles.Right)));
			this.deskewGroupBox.Controls.AddRange(new Control[] {
				this.visibleOnUICheckBox});
            this.deskewGroupBox.Location = new System.Drawing.Point(0, 0);
            this.deskewGroupBox.Name = "deskewGroupBox";
            this.deskewGroupBox.Size = new System.Drawing.Size(385, 62);
            this.deskewGroupBox.TabIndex = 44;
            this.deskewGroupBox.TabStop = false;
			// 
			// visibleOnUICheckBox
			// 
			this.visibleOnUICheckBox.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) 
						| AnchorStyles.Right)));
            this.visibleOnUICheckBox.Location = new System.Drawing.Point(9, 19);
            this.visibleOnUICheckBox.Name = "visibleOnUICheckBox";
            this.visibleOnUICheckBox.Size = new System.Drawing.Size(364, 24);
            this.visibleOnUICheckBox.TabIndex = 40;
			// 
			// DeskewSettingsPage
			// 
			this.Controls.AddRange(new Control[] {
                        this.deskewGroupBox});
            this.Name = "DeskewSettingsPage";
            this.Size = new System.Drawing.Size(396, 74);
            this.deskewGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

    }
}
