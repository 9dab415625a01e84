/*
 * A one-row bar that shows a label, a drop-down of named profiles and a button, and passes the
 * chosen entry to PlugInInstance. LoadValues fills the drop-down with key/value pairs, showing
 * only the key. Changing the selection calls PlugInInstance.SelectSettings, unless the
 * ActOnSettingsComboBoxSelectedIndexChanged flag is false at that moment. The button hands the
 * selected pair to ShowPlugInSettingsDialog, with the main form as owner. On resize, the label is
 * blanked or restored depending on how wide the drop-down is.
 */
#region -=<Using Directives>=-
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Vallator.Core;
using Vallator.Core.Localisation;
#endregion

namespace ScanToPDF.Plugin.DeviceProfiles
{
	public class DeviceProfileFrame : UserControl, ILocalisable
	{
		#region Public
		#region Fields
		#endregion

		#region Constructors
		public DeviceProfileFrame(PlugInMain plugInInstance, IDictionary<string, string> devices, string defaultVal)
		{
			PlugInInstance = plugInInstance;
			InitializeComponent();
			cmdPropertiesButton.Image = ResourceHelper.LoadBitmap(this.GetType(), @"ScanToPDF.Plugin.DeviceProfiles.Resources.configure_16x16.png");

			components = new Container();
			toolTip = new ToolTip(components);
			toolTip.SetToolTip(cmdPropertiesButton, string.Empty);
			// Passing false means the initial selection does not reach SelectSettings, so building
			// the bar does not itself switch profiles.
			LoadValues(devices, defaultVal, false);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Rebuilds the list and selects the entry whose key equals defaultVal, ignoring case; the
		/// last match wins, and with no match index 0 is chosen. For example, keys "Office" and
		/// "Home" with defaultVal "home" select index 1. A null or empty devices leaves the list
		/// empty with nothing selected.
		/// </summary>
		public void LoadValues(IDictionary<string, string> devices, string defaultVal, bool actOnSettingsComboBoxSelectedIndexChanged = false)
		{
			settingsComboBox.BeginUpdate();
			settingsComboBox.DisplayMember = "Key";
			settingsComboBox.Items.Clear();
			int selectedIndex = 0;
			if (devices != null)
			{
				foreach (KeyValuePair<string, string> kvp in devices)
				{
					int newIndex = settingsComboBox.Items.Add(kvp);
					if (!string.IsNullOrEmpty(defaultVal) && string.Compare(kvp.Key, defaultVal, true) == 0)
					{
						selectedIndex = newIndex;
					}
				}
			}
			if (settingsComboBox.Items.Count > 0)
			{
				// Clear has reset the selection, so the assignment below raises
				// SelectedIndexChanged at once; the flag must already hold the caller's choice by
				// then.
				ActOnSettingsComboBoxSelectedIndexChanged = actOnSettingsComboBoxSelectedIndexChanged;
				settingsComboBox.SelectedIndex = selectedIndex;
			}

			settingsComboBox.EndUpdate();
			// Restored to true whatever was passed in, so later picks by the user always reach
			// SelectSettings.
			ActOnSettingsComboBoxSelectedIndexChanged = true;
		}

		#region ILocalisable Members
		public void LoadLanguageDependentResources(object sender, LanguageEventArgs e)
		{
			LoadLanguageDependentResources(e.Localiser);
		}

		/// <summary>
		/// STR_Label keeps the localised text so the resize handler can put it back after blanking
		/// the label; a null localiser leaves both texts unchanged.
		/// </summary>
		public void LoadLanguageDependentResources(ILocaliser localiser)
		{
			if (localiser != null)
			{
				toolTip.SetToolTip(cmdPropertiesButton, localiser.ResourceString("Standard.CmdOptionsText"));
				STR_Label = localiser.ResourceString("DeviceProfileSelector.DeviceProfileFrame.DeviceSettings.Text");
				labelDeviceSettings.Text = STR_Label;
			}
		}
		#endregion

		#region Eventhandler stubs
		/// <summary>
		/// Does nothing when no entry is selected; otherwise the dialog is opened for the selected
		/// key/value pair.
		/// </summary>
		private void CmdPropertiesButtonClick(object sender, EventArgs e)
		{
			if (settingsComboBox.SelectedItem == null)
			{
				return;
			}
			KeyValuePair<string, string> kvp = (KeyValuePair<string, string>)settingsComboBox.SelectedItem;
			PlugInInstance.ShowPlugInSettingsDialog(PlugInInstance.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.MainForm) as Form, kvp);
		}

		/// <summary>
		/// The cast relies on every item being a KeyValuePair&lt;string, string&gt;, as LoadValues
		/// adds them; DropDownList style stops free text from being entered.
		/// </summary>
		private void settingsComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			if (ActOnSettingsComboBoxSelectedIndexChanged)
			{
				PlugInInstance.SelectSettings((KeyValuePair<string, string>)((ComboBox)sender).SelectedItem);
			}
		}
		#endregion
		#endregion
		#endregion

		#region Internal
		#region Properties
		/// <summary>
		/// Gives the value of the first entry, not the selected one, and an empty string when the
		/// list is empty.
		/// </summary>
		internal string DefaultSettingsPath 
		{ 
			get 
			{ 
				var result = string.Empty;
				if (settingsComboBox.Items.Count > 0)
				{
					var kvp = (KeyValuePair<string, string>)settingsComboBox.Items[0];
					result = kvp.Value;
				}
				return result;
			}
		}
		#endregion

		#region Fields
		internal PlugInMain PlugInInstance;
		#endregion

		#region Methods
		#endregion
		#endregion

		#region Private
		#region Fields
		private Button cmdPropertiesButton;
		private Label labelDeviceSettings;
		private ComboBox settingsComboBox;
		private TableLayoutPanel tableLayoutPanel;
		private ToolTip toolTip;

		private string STR_Label = string.Empty;

		private IContainer components;

		public bool ActOnSettingsComboBoxSelectedIndexChanged = true;
		#endregion

		#region Methods
		#region Eventhandlers
		/// <summary>
		/// Column 0 is auto-sized, so blanking the label collapses it and gives its width to the
		/// drop-down. Below 60 pixels the label is cleared, and at 60 or more it is refilled from
		/// STR_Label. The text checks stop it being set again on every resize.
		/// </summary>
		private void tableLayoutPanel_Resize(object sender, EventArgs e)
		{
			if (	(settingsComboBox.Width < 60)
				&& (labelDeviceSettings.Text != string.Empty)
				)
			{
				labelDeviceSettings.Text = string.Empty;
			}
			else if (	(settingsComboBox.Width >= 60)
				&& (labelDeviceSettings.Text == string.Empty)
				)
			{
				labelDeviceSettings.Text = STR_Label;
			}
		}
		#endregion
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
			this.settingsComboBox = new System.Windows.Forms.ComboBox();
			this.labelDeviceSettings = new System.Windows.Forms.Label();
			this.cmdPropertiesButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// settingsComboBox
			// 
			this.settingsComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.settingsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.settingsComboBox.Location = new System.Drawing.Point(9, 3);
			this.settingsComboBox.Name = "settingsComboBox";
			this.settingsComboBox.Size = new System.Drawing.Size(283, 28);
			this.settingsComboBox.TabIndex = 1;
			this.settingsComboBox.SelectedIndexChanged += new System.EventHandler(this.settingsComboBoxSelectedIndexChanged);
			// 
			// labelDeviceSettings
			// 
			this.labelDeviceSettings.AutoSize = true;
			this.labelDeviceSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelDeviceSettings.Location = new System.Drawing.Point(3, 0);
			this.labelDeviceSettings.Name = "labelDeviceSettings";
			this.labelDeviceSettings.Size = new System.Drawing.Size(1, 27);
			this.labelDeviceSettings.TabIndex = 0;
			this.labelDeviceSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmdPropertiesButton
			// 
			this.cmdPropertiesButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmdPropertiesButton.Location = new System.Drawing.Point(298, 3);
			this.cmdPropertiesButton.Name = "cmdPropertiesButton";
			this.cmdPropertiesButton.Size = new System.Drawing.Size(21, 21);
			this.cmdPropertiesButton.TabIndex = 2;
			this.cmdPropertiesButton.Click += new System.EventHandler(this.CmdPropertiesButtonClick);
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.ColumnCount = 3;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.tableLayoutPanel.Controls.Add(this.labelDeviceSettings, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.cmdPropertiesButton, 2, 0);
			this.tableLayoutPanel.Controls.Add(this.settingsComboBox, 1, 0);
			this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 1;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel.Size = new System.Drawing.Size(322, 27);
			this.tableLayoutPanel.TabIndex = 5;
			this.tableLayoutPanel.Resize += new System.EventHandler(this.tableLayoutPanel_Resize);
			// 
			// DeviceProfileFrame
			// 
			this.Controls.Add(this.tableLayoutPanel);
			this.Name = "DeviceProfileFrame";
			this.Size = new System.Drawing.Size(322, 27);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
