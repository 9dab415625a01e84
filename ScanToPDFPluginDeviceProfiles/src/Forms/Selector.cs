/*
 * Shows the scanner settings profiles of a document profile in a one-column list and turns button
 * and right-click actions into requests to the plugin. Initialize must run before the control is
 * used. It stores the host and plugin, sets the captions and the localiser, fills the list from
 * the supplied delegate and decides whether the export button is shown. Each list item carries its
 * DocumentProfile in Tag, and the selection helpers read it back from there. Create, copy, rename
 * and export ask for a name through one shared dialog helper, refuse names already listed and pass
 * a ParametersManagementEventArgs to PlugInMain.ProfileParametersManagement, while delete asks for
 * confirmation first; none of these handlers edits the list itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ScanToPDF;
using IO = System.IO;

using ScanToPDF.UI;
using ScanToPDF.Plugin;
using Vallator.Core.Localisation;
using System.Drawing;

namespace ScanToPDF.Plugin.DeviceProfiles.Forms
{

    /// <summary>
    /// Supplies the profiles to list; LoadProfileList calls it once during Initialize, and a null
    /// delegate or a null result leaves the list as it was.
    /// </summary>
    public delegate List<DocumentProfile> GetProfileList();

    public partial class Selector : UserControl, ILocalisable
    {
        #region Public Properties

        /// <summary>
        /// Need the reference to the ScanToPDF instance that created the Form.
        /// </summary>
        /// <value>The scan to PDF instance.</value>
        public IScanToPDF ScanToPDFInstance { get; set; }

        /// <summary>
        /// Receives every create, copy, rename, delete and export request; only AddProfile checks
        /// it for null, so it must be set before the other actions run.
        /// </summary>
        public PlugInMain PlugInMain { get; set; }

        #endregion

        #region Private Properties

        /// <summary>
        /// Set by LoadLanguageDependentResources and read later by the name dialogs, the warnings
        /// and the context menu, so those follow the most recently applied language.
        /// </summary>
        ILocaliser Localiser { get; set; }
        /// <summary>
        /// May be null, in which case LoadProfileList adds nothing.
        /// </summary>
        GetProfileList getProfileList { get; set; }
        #endregion


        #region Constructor

        public Selector()
        {
            // The designer controls must exist before the handlers below are attached to them.
            InitializeComponent();

            this.cmdAdd.Click += new System.EventHandler(this.AddProfile);
            this.cmdCopy.Click += new System.EventHandler(this.CopyProfile);
            this.cmdRename.Click += new System.EventHandler(this.RenameProfile);
            this.cmdDelete.Click += new System.EventHandler(this.DeleteProfile);
            this.cmdUp.Click += new System.EventHandler(this.MoveUp);
            this.cmdDown.Click += new System.EventHandler(this.MoveDown);
            this.cmdCopyToExternalProfile.Click += new System.EventHandler(this.CopyToExternalProfile);

            //We hide the Sort button unless someone cares about
            cmdSortAlphabetically.Visible = false;
            //Unlike on the General Options Form, we hide the Arrow buttons until (if we do care, one day) someone shows them.
            this.cmdUp.Visible = false;
            this.cmdDown.Visible = false;

            //Handling right-handed clicks to feature a contextual menu on selected items
            this.ProfileListView.MouseUp += (object sender, MouseEventArgs e) =>
            {
                // The context menu only opens over an item; a right-click on empty space shows
                // nothing, so "New" is reached there only by the button.
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    ListViewHitTestInfo hit = this.ProfileListView.HitTest(e.X, e.Y);
                    if (hit != null)
                    {
                        if (hit.Item != null)
                        {
                            // Selecting the clicked row first makes the menu handlers, which all
                            // read CurrentSelectedProfile, act on the row under the cursor rather
                            // than on an earlier selection.
                            hit.Item.Selected = true;
                            this.ContextualRightHandClick(new System.Drawing.Point(e.X, e.Y), hit.Item);
                        }
                    }
                }
            };
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Initialize class attributes
        /// </summary>
        /// <param name="scanToPDFInstance">scan To PDF instance.</param>
        public void Initialize(IScanToPDF scanToPDFInstance, PlugInMain plugInMain, string currentProfile, GetProfileList getProfileList)
        {
            // Stored first because the image, localiser and export-visibility steps below all read
            // it.
            this.ScanToPDFInstance = scanToPDFInstance;
            this.PlugInMain = plugInMain;
            this.getProfileList = getProfileList;

            //Buttons
            List<Image> arrowImages = ScanToPDFInstance.Resourcer.GetImageList("Arrows", typeof(ScanToPDF.UI.ArrowsUpDowEnum), new Size(16, 16));
            // A non-null list must hold at least two images; index 1 goes to the up button and
            // index 0 to the down button.
            if (arrowImages != null)
            {
                this.cmdUp.Image = arrowImages[1];
                this.cmdDown.Image = arrowImages[0];
            }

            // Must run before the list is loaded and before any handler fires, since Localiser
            // stays null until this call.
            LoadLanguageDependentResources(ScanToPDFInstance.Localiser);

            //List View
            this.SetupProfileListView();
            this.LoadProfileList(currentProfile);

            // Runs last so that PlugInMain is already set when IsDocumentProfileDependent is read.
            this.UpdateExportFunctionVisibility();
        }

        /// <summary>
        /// Loads the language dependent resources.
        /// This method is called from Initialize and each time the 
        /// implementation is notified that the configured language has changed.
        /// </summary>
        public void LoadLanguageDependentResources(ILocaliser localiser)
        {
            // Kept so that dialogs and menus built later use the same localiser as these captions.
            Localiser = localiser;

            this.cmdAdd.Text = localiser.ResourceString("Standard.CmdNew");
            this.cmdCopy.Text = localiser.ResourceString("Standard.CmdCopy");
            this.cmdRename.Text = localiser.ResourceString("Standard.CmdRename");
            this.cmdDelete.Text = localiser.ResourceString("Standard.CmdDelete");
            this.cmdCopyToExternalProfile.Text = localiser.ResourceString("Standard.CmdExport");
        }
        #endregion

        #region profileListView

        /// <summary>
        /// Builds one header-less column, 500 pixels wide; LoadProfiles later resizes it to fit the
        /// names.
        /// </summary>
        void SetupProfileListView()
        {
            this.ProfileListView.View = View.Details;
            this.ProfileListView.HideSelection = false;
            this.ProfileListView.FullRowSelect = true;
            this.ProfileListView.MultiSelect = false;
            this.ProfileListView.HeaderStyle = ColumnHeaderStyle.None;
            this.ProfileListView.AllowColumnReorder = false;
            this.ProfileListView.ShowItemToolTips = false;
            // Any items present are discarded before the column is added.
            ProfileListView.Items.Clear();
            this.ProfileListView.Columns.Add(string.Empty, 500, HorizontalAlignment.Left);
        }
        #endregion

        #region Load Profile

        /// <summary>
        /// Joins the plugin data folder with the name plus ".xml"; for example "Office" becomes
        /// "Office.xml" inside PlugInDataFolder.
        /// </summary>
        private string GetProfilePath(string profileNameToAdd)
        {
            return IO.Path.Combine(this.PlugInMain.PlugInDataFolder, profileNameToAdd + ".xml");
        }

        /// <summary>
        /// Loads the profile list.
        /// </summary>
        void LoadProfileList(string defaultProfile)
        {
            List<DocumentProfile> profileList = null;
            if (getProfileList != null)
                profileList = getProfileList();

            // When no list is available, the items are kept as they are, but the buttons are still
            // refreshed below so they match the current selection.
            if (profileList != null)
            {
                LoadProfiles(profileList, defaultProfile);
            }
            RefreshButtonStatus();
        }

        public void LoadProfiles(IEnumerable<DocumentProfile> profileList, string defaultProfile)
        {
            // Clears the items first, so calling this again replaces the list instead of appending
            // to it.
            this.ProfileListView.Items.Clear();
            foreach (DocumentProfile profile in profileList)
            {
                // The default name is matched without regard to case, so "office" selects
                // "Office"; a null or empty default selects nothing.
                AddProfileToListview(profile, !string.IsNullOrEmpty(defaultProfile) && (string.Compare(defaultProfile, profile.Name, true) == 0));
            }
            // Resizing after all rows are added lets the column fit the longest name instead of
            // the fixed 500 pixels.
            ProfileListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        internal void UpdateExportFunctionVisibility()
        {
            // Without a host instance the button keeps its current visibility; export is shown
            // only when the host offers a document profile selector and the plugin is tied to
            // document profiles.
            if (this.ScanToPDFInstance != null)
            {
                this.cmdCopyToExternalProfile.Visible = this.ScanToPDFInstance.DocumentProfiles.IsSelectorAvailable && PlugInMain.IsDocumentProfileDependent;
            }
            RefreshButtonStatus();
        }

        #endregion

        #region Internal

        /// <summary>
        /// Ensures the add, copy, rename, delete, move up and down buttons are enabled depending upon profile selection
        /// </summary>
        /// <returns>The profile selected index.</returns>
        int RefreshButtonStatus()
        {
            // Read once so that every button and the returned value agree on the same index, which
            // is -1 when nothing is selected.
            int selectedProfileIndex = this.SelectedProfileIndex;
            // Creating a profile never depends on a selection, so only the other actions follow
            // the index.
            this.cmdAdd.Enabled = true;
            this.cmdCopy.Enabled = selectedProfileIndex > -1;
            this.cmdRename.Enabled = selectedProfileIndex > -1;
            this.cmdDelete.Enabled = selectedProfileIndex > -1;
            this.cmdCopyToExternalProfile.Enabled = selectedProfileIndex > -1;

            this.RefreshArrowButtons(selectedProfileIndex);
            return selectedProfileIndex;
        }

        void RefreshArrowButtons(int selectedIndex)
        {
            // Up needs a row above the selection; down needs a selection that is not the last row,
            // so with 3 rows an index of 2 disables down.
            this.cmdUp.Enabled = (selectedIndex > 0);
            this.cmdDown.Enabled = ((selectedIndex > -1) && (selectedIndex < (ProfileListView.Items.Count - 1)));
        }

        int SelectedProfileIndex
        {
            get
            {
                int selectedIndex = -1;
                // MultiSelect is off, so the first selected index is the only one.
                if (ProfileListView.SelectedIndices.Count > 0)
                {
                    selectedIndex = ProfileListView.SelectedIndices[0];
                }
                return selectedIndex;
            }
        }

        DocumentProfile CurrentSelectedProfile
        {
            get
            {
                int selectedProfileIndex = SelectedProfileIndex;
                if (selectedProfileIndex > -1)
                {
                    // The Tag was set by AddProfileToListview, so the DocumentProfile comes back
                    // without looking it up again.
                    return ProfileListView.Items[selectedProfileIndex].Tag as DocumentProfile;
                }
                return null;
            }
        }

        /// <summary>
        /// Tests whether a profile of given name already exists in the list
        /// </summary>
        /// <returns><c>true</c>, if it exists already, <c>false</c> otherwise</returns>
        /// <param name="profileName">Profile name.</param>
        bool ProfileExists(string profileName)
        {
            // Compares with ==, which is ordinal and case-sensitive, so "Office" and "office" are
            // not treated as the same name here, unlike the default-profile match in LoadProfiles.
            foreach (ListViewItem listViewItem in this.ProfileListView.Items)
            {
                if ((listViewItem.Tag as DocumentProfile).Name == profileName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the profile to listview.
        /// </summary>
        void AddProfileToListview(DocumentProfile profile, bool selectIt)
        {
            // The display text is the profile name, and the profile itself goes into Tag for
            // CurrentSelectedProfile and ProfileExists.
            ListViewItem item = ProfileListView.Items.Add(profile.Name);
            item.Tag = profile;
            if (selectIt)
                item.Selected = true;
        }

        /// <summary>
        /// Gets the name of the profile.
        /// </summary>
        /// <returns>The second profile name.</returns>
        /// <param name="triggerId">Trigger identifier.</param>
        /// <param name="sourceProfile">Source profile.</param>
        string GetSecondProfileName(EventTriggerId triggerId, DocumentProfile sourceProfile)
        {
            // All three stay null for a trigger not handled below, such as DeleteProfile, so the
            // method then returns null without showing a dialog.
            string defaultResponse = null;
            string dialogTitle = null;
            string dialogQuestion = null;
            switch (triggerId)
            {
                // Create has no source profile, so callers may pass null here and no default
                // answer is offered.
                case EventTriggerId.CreateProfile:
                    dialogTitle = Localiser.ResourceString("DeviceProfileSelector.ProfileSelector.ParametersCreate.Caption");
                    dialogQuestion = Localiser.ResourceString("DeviceProfileSelector.ProfileSelector.ParametersCreate.Question");
                    break;
                case EventTriggerId.RenameProfile:
                    dialogTitle = Localiser.ResourceString("DeviceProfileSelector.ProfileSelector.ParametersRename.Caption");
                    dialogQuestion = Localiser.ResourceString("DeviceProfileSelector.ProfileSelector.ParametersRename.Question", sourceProfile.Name);
                    // The current name is prefilled, so confirming it unchanged leads the caller
                    // to the duplicate warning, because that name is already listed.
                    defaultResponse = sourceProfile.Name;
                    break;
                case EventTriggerId.DuplicateProfile:
                    dialogTitle = Localiser.ResourceString("DeviceProfileSelector.ProfileSelector.ParametersCopy.Caption");
                    dialogQuestion = Localiser.ResourceString("DeviceProfileSelector.ProfileSelector.ParametersCopy.Question", sourceProfile.Name);
                    defaultResponse = sourceProfile.Name;                   
                    break;
                // No default name is offered here; the user types the target name.
                case EventTriggerId.ExportParametersProfile:
                    dialogTitle = Localiser.ResourceString("DeviceProfileSelector.ProfileSelector.ParametersCopyToDifferentDocumentProfile.Caption");
                    dialogQuestion = Localiser.ResourceString("DeviceProfileSelector.ProfileSelector.ParametersCopyToDifferentDocumentProfile.Question", sourceProfile.Name);
                    break;
            }
            if (!string.IsNullOrEmpty(dialogQuestion))
            {
                InputBoxResult result = InputBox.Show(new ScanToPDFBaseEventArgs(ScanToPDFInstance), "string", dialogQuestion, dialogTitle, defaultResponse);
                // A cancelled dialog and an empty answer both give null, so callers only need a
                // single IsNullOrEmpty check.
                if ((result.ReturnCode == DialogResult.OK) && !string.IsNullOrEmpty(result.ReturnValue))
                {
                    return result.ReturnValue;
                }
            }
            return null;
        }
        #endregion

        #region CopyToExternalProfile
        /// <summary>
        /// Copies to external profile.
        /// </summary>
        /// <param name="sender">regarding</param>
        /// <param name="e">event values</param>
        void CopyToExternalProfile(object sender, EventArgs e)
        {
            DocumentProfile sourceProfile = this.CurrentSelectedProfile;
            if (sourceProfile != null)
            {
                // The entered name is checked against this list's names, and the request sent
                // below names that document profile as the target.
                string targetDocumentProfileName = GetSecondProfileName(EventTriggerId.ExportParametersProfile, sourceProfile);

                if (!string.IsNullOrEmpty(targetDocumentProfileName))
                {
                    string msg = string.Empty;
                    ParametersManagementEventArgs args;

                    // A name already in this list is refused with a warning, and nothing is sent
                    // to the plugin.
                    if (ProfileExists(targetDocumentProfileName))
                    {
                        msg = Localiser.ResourceString("DeviceProfileSelector.ProfileSelector.ProfileAlreadyExists", targetDocumentProfileName);
                        ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Warning, msg, null);
                        return;
                    }
                    else
                    {
                        args = new ParametersManagementEventArgs(ScanToPDFInstance, EventTriggerId.ExportParametersProfile, sourceProfile, targetDocumentProfileName);
                        // The sender is passed as null, as in every request from this control.
                        this.PlugInMain.ProfileParametersManagement(null, args);
                    }
                }
            }
        }
        #endregion

        #region profileListView_SelectedIndexChanged
        void profileListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // RefreshButtonStatus returns the index it used, so no second read of the selection is
            // needed.
            int currentSelectedIndex = RefreshButtonStatus();
            if (currentSelectedIndex > -1)
            {
                // Scrolls the selected row into view, which matters when the selection was set in
                // code, as LoadProfiles does for the default profile.
                this.ProfileListView.EnsureVisible(currentSelectedIndex);
            }
        }
        #endregion

        #region Ascending sort

        /// <summary>
        /// Perform an ascending sort.
        /// </summary>
        /// <param name="sender">regarding</param>
        /// <param name="e">event values</param>
        void cmdSortAlphabetically_Click(object sender, EventArgs e)
        {
            // Sorting is set only for the duration of Sort and then reset to None, so items
            // inserted later by MoveUp or MoveDown stay at the index they are given.
            this.ProfileListView.Sorting = SortOrder.Ascending;
            this.ProfileListView.Sort();
            this.ProfileListView.Sorting = SortOrder.None;
        }
        #endregion

        #region Up/Down

        /// <summary>
        /// Item is moved up or down.
        /// </summary>
        /// <param name="sender">regarding</param>
        /// <param name="e">event values</param>
        void MoveUp(object sender, EventArgs e)
        {
            int selectedIndex = this.SelectedProfileIndex;
            // The first row (index 0) cannot move up, and -1 means nothing is selected.
            if (selectedIndex > 0)
            {
                ListViewItem item = ProfileListView.Items[selectedIndex];
                // The item is removed and reinserted one place higher; for example index 2 of 4
                // goes to index 1.
                ProfileListView.Items.Remove(item);
                ProfileListView.Items.Insert(selectedIndex - 1, item);
                // The new index is passed directly instead of being read back from the selection
                // after the remove and insert.
                RefreshArrowButtons(selectedIndex - 1);
            }
        }

        /// <summary>
        /// Item is moved up or down.
        /// </summary>
        /// <param name="sender">regarding</param>
        /// <param name="e">event values</param>
        void MoveDown(object sender, EventArgs e)
        {
            int selectedIndex = this.SelectedProfileIndex;
            // The last row cannot move down; for example, in 4 rows index 3 is refused.
            if ((selectedIndex > -1) && (selectedIndex < ProfileListView.Items.Count - 1))
            {
                ListViewItem item = ProfileListView.Items[selectedIndex];
                ProfileListView.Items.Remove(item);
                // The move only changes the order on screen; nothing is sent to the plugin.
                ProfileListView.Items.Insert(selectedIndex + 1, item);
                RefreshArrowButtons(selectedIndex + 1);
            }
        }
        #endregion

        #region Add New button

        /// <summary>
        /// Creates a new profile if a profile name is entered.
        /// </summary>
        /// <param name="sender">regarding</param>
        /// <param name="e">event values</param>
        void AddProfile(object sender, EventArgs e)
        {
            // No source profile exists yet, so null is passed; the create branch of
            // GetSecondProfileName does not read it.
            string newDocumentProfileName = GetSecondProfileName(EventTriggerId.CreateProfile, null);

            if (!string.IsNullOrEmpty(newDocumentProfileName))
            {
                // A listed name is refused with a warning before any profile object is built.
                if (ProfileExists(newDocumentProfileName))
                {
                    string localizedString5 = this.Localiser.ResourceString("DeviceProfileSelector.ProfileSelector.ProfileAlreadyExists", newDocumentProfileName);
                    ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Warning, localizedString5, null);
                    return;
                }

                // Without a plugin reference the entered name is silently dropped.
                if (this.PlugInMain != null)
                {
                    // The new profile is built from the device settings file path that the plugin
                    // derives from the host's current document profile and the entered name.
                    DocumentProfile profile = new DocumentProfile(PlugInMain.GetDeviceSettingsFilePath(this.ScanToPDFInstance.DocumentProfile, newDocumentProfileName, true));
                    ParametersManagementEventArgs args = new ParametersManagementEventArgs(ScanToPDFInstance, EventTriggerId.CreateProfile, profile);
                    PlugInMain.ProfileParametersManagement(null, args);
                }
            }
        }
        #endregion

        #region Copy button

        /// <summary>
        /// Copies the selected profile.
        /// </summary>
        /// <param name="sender">regarding</param>
        /// <param name="e">event values</param>
        void CopyProfile(object sender, EventArgs e)
        {
            DocumentProfile sourceProfile = this.CurrentSelectedProfile;
            if (sourceProfile != null)
            {
                // The dialog is prefilled with the source name, so the user must change it before
                // the duplicate check will let the request through.
                string targetProfileName = GetSecondProfileName(EventTriggerId.DuplicateProfile, sourceProfile);

                if (!string.IsNullOrEmpty(targetProfileName))
                {
                    // Copying to a name already in the list stops with a warning, so the request
                    // always names an unused target.
                    if (ProfileExists(targetProfileName))
                    {
                        string localizedString5 = this.Localiser.ResourceString("DeviceProfileSelector.ProfileSelector.ProfileAlreadyExists", targetProfileName);
                        ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Warning, localizedString5, null);
                        return;
                    }
                    // The source profile and the new name go together in one request; the plugin
                    // does the actual copy.
                    ParametersManagementEventArgs args = new ParametersManagementEventArgs(ScanToPDFInstance, EventTriggerId.DuplicateProfile, sourceProfile, targetProfileName);
                    PlugInMain.ProfileParametersManagement(null, args);
                }
            }
        }
        #endregion

        #region Rename button

        /// <summary>
        /// Renames the selected profile.
        /// </summary>
        /// <param name="sender">regarding</param>
        /// <param name="e">event values</param>
        void RenameProfile(object sender, EventArgs e)
        {
            DocumentProfile sourceProfile = this.CurrentSelectedProfile;
            if (sourceProfile != null)
            {
                // The current name is prefilled; confirming it unchanged ends in the duplicate
                // warning below.
                string targetProfileName = GetSecondProfileName(EventTriggerId.RenameProfile, sourceProfile);

                if (!string.IsNullOrEmpty(targetProfileName))
                {

                    if (ProfileExists(targetProfileName))
                    {
                        string localizedString5 = this.Localiser.ResourceString("DeviceProfileSelector.ProfileSelector.ProfileAlreadyExists", targetProfileName);
                        ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Warning, localizedString5, null);
                        return;
                    }
                    // The selected profile and its new name are handed over; this handler does not
                    // change the list row itself.
                    ParametersManagementEventArgs args = new ParametersManagementEventArgs(ScanToPDFInstance, EventTriggerId.RenameProfile, sourceProfile, targetProfileName);
                    PlugInMain.ProfileParametersManagement(null, args);
                }
            }
        }
        #endregion

        #region Delete Button

        /// <summary>
        /// Deletes the selected item.
        /// </summary>
        /// <param name="sender">regarding</param>
        /// <param name="e">event values</param>
        void DeleteProfile(object sender, EventArgs e)
        {
            DocumentProfile selectedProfile = this.CurrentSelectedProfile;
            if (selectedProfile != null)
            {
                string question = Localiser.ResourceString("DeviceProfileSelector.ProfileSelector.DeleteProfile.Question", selectedProfile.Name);
                // Any result above zero is taken as consent; otherwise nothing is sent and the
                // profile stays in the list.
                if (ScanToPDFInstance.ScanToPDFUI.MessageBoxQuestion(MessageBoxType.Information, question, null, MessageBoxButtonType.YesNo, true) > 0)
                {
                    // Delete carries only the selected profile, with no second name.
                    ParametersManagementEventArgs args = new ParametersManagementEventArgs(this.ScanToPDFInstance, EventTriggerId.DeleteProfile, selectedProfile);
                    PlugInMain.ProfileParametersManagement(null, args);
                }
            }
        }
        #endregion

        #region Right Handed Click

        private void ContextualRightHandClick(System.Drawing.Point pt, ListViewItem item)
        {
            // The menu is rebuilt on every right-click, so its captions follow the current
            // Localiser. It offers new, copy, rename and delete but not export.
            ContextMenu m = new ContextMenu();
            MenuItem itemNew = new MenuItem();
            itemNew.Text = this.Localiser.ResourceString("Standard.CmdNew");
            // Menu items reuse the button handlers, so the same name checks and confirmations
            // apply.
            itemNew.Click += new System.EventHandler(this.AddProfile);

            MenuItem itemCopy = new MenuItem();
            itemCopy.Text = this.Localiser.ResourceString("Standard.CmdCopy");
            itemCopy.Click += new System.EventHandler(this.CopyProfile);

            MenuItem itemRename = new MenuItem();
            itemRename.Text = this.Localiser.ResourceString("Standard.CmdRename");
            itemRename.Click += new System.EventHandler(this.RenameProfile);

            m.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { itemNew, itemCopy, itemRename });

            MenuItem itemDelete = new MenuItem();
            itemDelete.Text = this.Localiser.ResourceString("Standard.CmdDelete");
            itemDelete.Click += new System.EventHandler(this.DeleteProfile);
            m.MenuItems.Add(itemDelete);

            if (m != null && m.MenuItems.Count > 0)
            {
                // The point is in ProfileListView coordinates, as received from its MouseUp event,
                // so the menu opens where the click happened.
                m.Show(this.ProfileListView, pt);
            }
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the container created by the designer is released here; the context menus built
            // per click are not added to it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
