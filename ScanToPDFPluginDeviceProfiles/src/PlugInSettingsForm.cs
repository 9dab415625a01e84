/*
 * A fixed modal dialog that hosts a device-settings control for one CaptureDeviceSettings. The
 * constructor localises the texts, then initialises and loads the control. OK calls FlushData
 * before closing, so edits are written only on that path; Cancel just closes. Both buttons carry a
 * DialogResult, so ShowDialog reports which one was pressed. Errors while loading the control are
 * traced, not rethrown, and the dialog still opens.
 */
#region -=<Using Directives>=-
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Vallator.Core.Localisation;
using Vallator.Win32;
using Vallator.Capture;
#endregion

namespace ScanToPDF.Plugin.DeviceProfiles
{
	/// <summary>
	/// This Form encapsulates the UserControl that does all the work.
	/// The purpose of this is to not have to re-invent and re-mainatin all all its functionality.
	/// </summary>
	public class PlugInSettingsForm : Form, ILocalisable
	{
		#region Public
		#region Constructors
		public PlugInSettingsForm(PlugInMain plugInMain, CaptureDeviceSettings editedSettings)
		{
			try
			{
				InitializeComponent();
			}
			catch { throw; }

			// Must run before Initialize, which receives this.Text, the localised title.
			LoadLanguageDependentResources(plugInMain.ScanToPDFInstance.Localiser);

			cmdOK.Click += delegate(object sender, EventArgs e)
			{
				twainSettingsUserControl.FlushData();
				Close();
			};

			cmdCancel.Click += delegate(object sender, EventArgs e)
			{
				Close();
			};

			SuspendLayout();
			try
			{
				// A failure here leaves the dialog open with whatever the control managed to load;
				// the message is written only when error tracing is enabled.
				twainSettingsUserControl.Initialize(plugInMain.ScanToPDFInstance, this.Text, false, true, editedSettings, null);
				twainSettingsUserControl.LoadData(null);
			}
			catch (Exception ex)
			{
				if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
				{
					plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, "twainSettingsUserControl Exception: " + ex.Message);
				}
			}
			ResumeLayout();

		}
		#endregion

		#region ILocalisable Members
		public void LoadLanguageDependentResources(object sender, LanguageEventArgs languageEventArgs)
		{
			LoadLanguageDependentResources(languageEventArgs.Localiser);
		}

		/// <summary>
		/// There is no null check here, so the localiser must not be null.
		/// </summary>
		public void LoadLanguageDependentResources(ILocaliser localiser)
		{
			Text = localiser.ResourceString("DeviceProfileSelector.SettingsForm.Text");
			twainSettingsUserControl.LoadLanguageDependentResources(localiser);
			cmdOK.Text = localiser.ResourceString("Standard.CmdOKText");
			cmdCancel.Text = localiser.ResourceString("Standard.CmdCancelText");
		}
		#endregion
		#endregion

		#region Private
		#region Fields
		#endregion

		#region Methods
		#region Constructors
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.twainSettingsUserControl = new Vallator.Gui.DeviceSettingsUserControl();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// twainSettingsUserControl
			// 
			this.twainSettingsUserControl.Location = new System.Drawing.Point(0, 1);
			this.twainSettingsUserControl.Name = "twainSettingsUserControl";
			this.twainSettingsUserControl.Size = new System.Drawing.Size(517, 484);
			this.twainSettingsUserControl.TabIndex = 0;
			// 
			// cmdOK
			// 
			this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.Location = new System.Drawing.Point(383, 491);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.TabIndex = 3;
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(463, 491);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 4;
			// 
			// PlugInSettingsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(550, 519);
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.twainSettingsUserControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "PlugInSettingsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region Fields
		private IContainer components;
		/// <summary>
		/// Does all viewing and editing; the form only adds the title and the OK and Cancel
		/// buttons.
		/// </summary>
		private Vallator.Gui.DeviceSettingsUserControl twainSettingsUserControl;
		private Button cmdOK;
		private Button cmdCancel;
		#endregion
	}
}
