namespace ScanToPDF.Plugin.DeviceProfiles
{
	using System.Collections.Generic;
	using System.Windows.Forms;

	using Vallator.Core.Localisation;
	using Vallator.Gui.OptionsDialog;

	using ScanToPDF.Plugin.DeviceProfiles.Forms;
	using ScanToPDF.UI;

	/// <summary>
	/// Options page of the device profiles plugin.
	/// </summary>
	public partial class DeviceProfilesSettingsPage : PluginPropertyPageBase<DeviceProfilesSettings, PlugInMain>
	{
		/// <summary>
		/// Gets or sets a value of whether the Profile Selector Box was visible when the Option Dialog was last shown.
		/// </summary>
		private bool startupProfileSelectorVisibleOnUI;

		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceProfilesSettingsPage"/> class.
		/// </summary>
		/// <param name="plugInMain">Main class.</param>
		public DeviceProfilesSettingsPage(PlugInMain plugInMain)
			: base(plugInMain)
		{
			try
			{
				this.InitializeComponent();
			}
			catch
			{
			}
		}

		/// <inheritdoc />
		public override void OnInit()
		{
            this.profileSelector.Initialize(this.plugInMain.ScanToPDFInstance, this.plugInMain, string.Empty, new GetProfileList(this.plugInMain.GetProfileList));
			this.LoadLanguageDependentResources(this.plugInMain.ScanToPDFInstance.Localiser);

			this.LoadData();
		}

		/// <inheritdoc />
		public override void LoadLanguageDependentResources(ILocaliser localiser)
		{
			base.LoadLanguageDependentResources(localiser);

			if (localiser != null)
			{
				this.profileSelectorVisibleOnUICheckBox.Text = localiser.ResourceString("DeviceProfileSelector.ProfileSelectorVisible.Text");
		    
				this.profileSelector.LoadLanguageDependentResources(localiser);
			}
		}

		/// <inheritdoc />
		public override void OnSetActive()
		{
			this.plugInMain.ScanToPDFInstance.ScanToPDFUI.InitialiseHelpTopics(this, null, this.plugInMain.HelpTableResourceStream);
		}

		/// <inheritdoc />
		public override void OnApply()
		{
			this.FlushData();

			// Save option settings.
			this.plugInMain.SaveEditSettings(this.editedSettings);
		}

		/// <inheritdoc />
		public override void LoadData()
		{
			base.LoadData();
	    
			// Store the Profile Selector startup settings
			this.startupProfileSelectorVisibleOnUI = this.plugInMain.ProfileSelectorVisibleOnUI;

			// Populate controls
			this.profileSelectorVisibleOnUICheckBox.Checked = this.plugInMain.ProfileSelectorVisibleOnUI;
		}

		/// <inheritdoc />
		public override void FlushData()
		{
			base.FlushData();

			// Collect the User input
			this.plugInMain.ProfileSelectorVisibleOnUI = this.profileSelectorVisibleOnUICheckBox.Checked;
		}

		/// <summary>
		/// Reloads the profiles.
		/// </summary>
		/// <param name="profileList">The profile list.</param>
		/// <param name="defaultProfile">The default profile.</param>
		public void ReloadProfiles(IEnumerable<DocumentProfile> profileList, string defaultProfile = null)
		{
			this.profileSelector.LoadProfiles(profileList, defaultProfile);
		}

		/// <summary>
		/// Adds the new profile to list view.
		/// </summary>
		/// <param name="profile">The profile.</param>
		/// <param name="selectIt">if set to <c>true</c> [select it].</param>
		public void AddDocumentProfileToListview(DocumentProfile profile, bool selectIt)
		{
			ListViewItem lvi = this.profileSelector.ProfileListView.Items.Add(profile.Name);
			if (lvi != null)
			{
				lvi.Tag = profile;
				if (selectIt)
				{
					lvi.Selected = true;
				}

				this.profileSelector.ProfileListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
			}
		}

		/// <summary>
		/// Removes the DocumentProfile from list view.
		/// </summary>
		/// <param name="documentProfile">The XML entry.</param>
		public void RemoveDocumentProfileFromListview(DocumentProfile documentProfile)
		{
			ListViewItem lvi = this.GetLVI(documentProfile.Name);

			if (lvi != null)
			{
				this.profileSelector.ProfileListView.Items.Remove(lvi);
				this.profileSelector.ProfileListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
			}
		}

		/// <summary>
		/// Renames the XML entry in list view.
		/// </summary>
		/// <param name="documentProfile">The xml entry.</param>
		/// <param name="newProfile">The document profile with the new name.</param>
		public void RenameDocumentProfileInListview(DocumentProfile documentProfile, DocumentProfile newProfile)
		{
			ListViewItem lvi = this.GetLVI(documentProfile.Name);

			if (lvi != null)
			{
				lvi.Text = newProfile.Name;
				lvi.Tag = newProfile;

				this.profileSelector.ProfileListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
			}
		}

		/// <summary>
		/// Gets the lvi.
		/// </summary>
		/// <param name="entryName">Name of the entry.</param>
		/// <returns>ListViewItem.</returns>
		private ListViewItem GetLVI(string entryName)
		{
			foreach (ListViewItem item in this.profileSelector.ProfileListView.Items)
			{
				if (item.Text == entryName)
				{
					return item;
				}
			}

			return null;
		}
	}
}
