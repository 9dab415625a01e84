using System;
using System.ComponentModel;
using System.Windows.Forms;

using Vallator.Core.Localisation;
using Vallator.Gui.OptionsDialog;

using ScanToPDF.Plugin;

namespace ScanToPDF.UI
{
	public class PageTwain : PropertyPage, IScanToPDFPropertyPage, ILocalisable
	{
		#region Construction
		public PageTwain(ScanToPDF.Plugin.IScanToPDF scanToPDFInstance)
		{
			ParentInstance = scanToPDFInstance;
			InitializeComponent();
		}
		#endregion

		#region Properties
		public ScanToPDF.Plugin.IScanToPDF ParentInstance { get; set; }

		private OptionsForm optionsForm
		{
			get { return (this.ParentForm as OptionsForm); }
		}
		#endregion

		#region IScanToPDFPropertyPage Implementation
		/// <summary>
		/// When added settings the property will be a full path, absolue or rleative to application settings path, 
		/// indentifying the settings folder which this class must use
		/// </summary>
		public string SettingsFolder
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Asccertains if a particular implemnetation can performed with a global application or document profile scope
		/// </summary>
		public bool CanBeDocumentProfileDependent
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Ascertains whether the current instance is performing with a With global application or document profile scope
		/// </summary>
		public bool IsDocumentProfileDependent
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Ascertains whether the responsibility for responding to check changes to the globa profile rests with this page or with someone else
		/// </summary>
		public EventHandler RepondToGlobalOptionCheckChange
		{
			get
			{
				// returning null means this page does not react to globl control checkboxes
				return null;
			}
		}

		/// <summary>
		/// Ascertains whether the result of this page should cause the scanning process to restart
		/// </summary>
		public bool ShouldFlush
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region PropertyPage Overrides
		/// <summary>
		/// Called once after the pages are created but before any dialog controls are created
		/// </summary>
		public override void OnInit()
		{
			SuspendLayout();

			twainSettingsUserControl.Initilialize(ParentInstance, DisplayName, ParentInstance.TwainInterface, false, false, ParentInstance.UserPreferences.TwainSettings, null);

			LoadData();

			ResumeLayout();
		}

		/// <summary>
		/// Method used to internationalise the resources as necessary for language dependent resources
		/// </summary>
		/// <param name="localiser">Localisation provider</param>
		public override void LoadLanguageDependentResources(ILocaliser localiser)
		{
			base.LoadLanguageDependentResources(localiser);
			if (localiser != null)
			{
				twainSettingsUserControl.LoadLanguageDependentResources(localiser);
			}
			if (ParentInstance.UIEventArgs.OverrideTwainOptions && !string.IsNullOrEmpty(ParentInstance.UIEventArgs.OverrideTwainOptionsComment))
			{
				settingsOverrideCommentLabel.Text = ParentInstance.UIEventArgs.OverrideTwainOptionsComment;
				settingsOverrideCommentLabel.Visible = true;
			}
			else
			{
				settingsOverrideCommentLabel.Visible = false;
			}
		}

		/// <summary>
		/// Called whenever a page is selected (often before the dialog box is created for the first page)
		/// </summary>
		public override void OnSetActive()
		{
			ParentInstance.ScanToPDFUI.InitialiseHelpTopics(this);

			SetControls(!ParentInstance.UIEventArgs.OverrideTwainOptions);
			settingsOverrideCommentLabel.Visible = ParentInstance.UIEventArgs.OverrideTwainOptions && !string.IsNullOrEmpty(ParentInstance.UIEventArgs.OverrideTwainOptionsComment);
		}

		private void SetControls(bool flag)
		{
			twainSettingsUserControl.Enabled = flag;
		}

		/// <summary>
		/// Called when the user clicks the OK or Apply buttons
		/// Also whenever the user selects a different page, after the current page passed validation
		/// </summary>
		public override void OnApply()
		{
			FlushData();
		}
		#endregion

		#region IOptionPropertyPage Implementation
		public void LoadData()
		{
			twainSettingsUserControl.LoadData();
		}

		public void FlushData()
		{
			twainSettingsUserControl.FlushData();
		}
		#endregion

		#region Private Vars
		bool IScanToPDFPropertyPage.IsDisposed
		{
			get
			{
				return IsDisposed;
			}
		}

		#endregion

		#region Component Designer generated code /// <summary> /// Required method for Designer support - do not modify /// the contents of this method with the code editor. /// </summary>
		private System.ComponentModel.IContainer components;
		private Vallator.Gui.TwainSettingsUserControl twainSettingsUserControl;
		private Label settingsOverrideCommentLabel;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.twainSettingsUserControl = new Vallator.Gui.TwainSettingsUserControl();
			this.settingsOverrideCommentLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// twainSettingsUserControl
			// 
			this.twainSettingsUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.twainSettingsUserControl.Location = new System.Drawing.Point(4, 4);
			this.twainSettingsUserControl.Name = "twainSettingsUserControl";
			this.twainSettingsUserControl.Size = new System.Drawing.Size(510, 448);
			this.twainSettingsUserControl.TabIndex = 0;
			// 
			// settingsOverrideCommentLabel
			// 
			this.settingsOverrideCommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.settingsOverrideCommentLabel.ForeColor = System.Drawing.Color.Red;
			this.settingsOverrideCommentLabel.Location = new System.Drawing.Point(3, 477);
			this.settingsOverrideCommentLabel.Name = "settingsOverrideCommentLabel";
			this.settingsOverrideCommentLabel.Size = new System.Drawing.Size(516, 67);
			this.settingsOverrideCommentLabel.TabIndex = 25;
			// 
			// PageTwain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.settingsOverrideCommentLabel);
			this.Controls.Add(this.twainSettingsUserControl);
			this.Name = "PageTwain";
			this.Size = new System.Drawing.Size(522, 555);
			this.ResumeLayout(false);
		}

		#endregion

	}
}
