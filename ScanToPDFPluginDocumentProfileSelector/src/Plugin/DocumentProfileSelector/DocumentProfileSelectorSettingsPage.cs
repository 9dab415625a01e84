/*
 * A WinForms settings page for a plugin, covering a trigger, a per-settings action script, a
 * plugin-wide global action script, a "visible on UI" flag and the display order of document
 * profiles. LoadData copies values from plugInMain and editedSettings into the controls, and
 * FlushData writes them back, with the profile order saved as the list of item texts. The add,
 * copy, rename and delete handlers ask for a name through InputBox and reject names already in the
 * list. They then pass a ParametersManagementEventArgs to ScanToPDFInstance.ParameterManagement.
 * The public list-view helpers add, remove or rename items by profile name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Vallator.Core;
using Vallator.Core.Localisation;
using ScanToPDF;
using ScanToPDF.Plugin;
using ScanToPDF.UI;
using ScanToPDFUI.WinForms.Controls;

namespace ScanToPDF.Plugin.DocumentProfileSelector
{
    /// <summary>
    /// The generic base supplies the plugInMain and editedSettings members that every load, flush
    /// and profile handler here reads.
    /// </summary>
    public class DocumentProfileSelectorSettingsPage : PluginPropertyPageBase<DocumentProfileSelectorSettings, PlugInMain>
    {
        public DocumentProfileSelectorSettingsPage(PlugInMain plugInMain)
            : base(plugInMain)
        {
            // Any exception while building the controls is swallowed, so construction carries on
            // with whatever controls were created.
            try
            {
                InitializeComponent();
            }
            catch { }  // defend against duff controls installation

            // Both expression edit boxes are given the ScanToPDF instance before LoadData puts any
            // script text into them.
            IScanToPDF sc = plugInMain.ScanToPDFInstance;
            globalActionScriptIntelliTextBox.Initialise(sc);
            actionScriptTextBox.Initialise(sc);

            // The "Arrows" image list is indexed by ArrowsUpDowEnum values at 16x16; a null list
            // leaves both arrow buttons without images.
            List<Image> images = base.plugInMain.ScanToPDFInstance.Resourcer.GetImageList("Arrows", typeof(ArrowsUpDowEnum), new Size(16, 16));
            if (images != null)
            {
                // Each image is assigned in its own try, so a short or faulty list that breaks one
                // assignment still lets the other go through.
                try
                {
                    cmdUp.Image = images[(int)ArrowsUpDowEnum.arrow_up];
                }
                catch { }
                try
                {
                    cmdDown.Image = images[(int)ArrowsUpDowEnum.arrow_down];
                }
                catch { }
            }

            // The single column and list options must exist before LoadData fills the list and
            // before the handlers below can fire.
            SetupDocumentProfileListView();

            // settings buttons
            cmdAddProfile.Click += AddProfile;
            cmdDeleteProfile.Click += DeleteProfile;
            cmdRenameProfile.Click += RenameProfile;
            cmdCopyProfile.Click += CopyProfile;
            cmdUp.Click += MoveUp;
            cmdDown.Click += MoveDown;
            // Sorting is set back to None after the one-off sort, because a ListView that keeps
            // Sorting set re-sorts inserted items, and that would undo the positions MoveUp and
            // MoveDown insert at. The new order is only stored when FlushData runs.
            cmdSortAlphabetically.Click += delegate (object sender, EventArgs e)
            {
                documentProfileListView.Sorting = SortOrder.Ascending;
                documentProfileListView.Sort();
                documentProfileListView.Sorting = SortOrder.None;
            };
            // SelectedIndexChanged also fires when the selection is cleared, and then
            // RefreshButtonStatus returns -1 and nothing is scrolled.
            documentProfileListView.SelectedIndexChanged += delegate (object sender, EventArgs e)
            {
                int index = RefreshButtonStatus();
                if (index > -1)
                {
                    documentProfileListView.EnsureVisible(index);
                }
            };
            // A right click first selects the item under the pointer, so the menu actions then
            // work on that item through CurrentSelectedDocumentProfile; a click on empty space
            // shows no menu.
            documentProfileListView.MouseUp += delegate (object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Right)
                {
                    ListViewHitTestInfo itemHitted = documentProfileListView.HitTest(e.X, e.Y);
                    if (itemHitted != null && itemHitted.Item != null)  // can be null if you right click and nothing is selected
                    {
                        itemHitted.Item.Selected = true;
                        ContextualRightHandClick(new Point(e.X, e.Y), itemHitted.Item);
                    }
                }
            };
        }

        /// <summary>
        /// The base class loads its resources first; with a null localiser every label and button
        /// keeps its current text.
        /// </summary>
        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);

            if (localiser != null)
            {
                this.visibleOnUICheckBox.Text = localiser.ResourceString("DocumentProfileSelector.VisibleOnUICheckBox");

                this.triggerLabel.Text = localiser.ResourceString("Standard.TriggerLabelText");
                this.actionScriptLabel.Text = localiser.ResourceString("Standard.ActionScriptLabelText");
                this.globalActionScriptLabel.Text = localiser.ResourceString("DocumentProfileSelector.GlobalActionScriptLabel.Text");

                cmdSortAlphabetically.Text = localiser.ResourceString("DocumentProfileSelector.SortProfilesAlphabetically.Text");

                SetLabelButtons(localiser);
            }
        }

        /// <summary>
        /// The localiser must not be null here, since it is dereferenced for each of the four
        /// button captions.
        /// </summary>
        internal void SetLabelButtons(ILocaliser localiser)
        {
            cmdAddProfile.Text = localiser.ResourceString("Standard.CmdNew");
            cmdCopyProfile.Text = localiser.ResourceString("Standard.CmdCopy");
            cmdRenameProfile.Text = localiser.ResourceString("Standard.CmdRename");
            cmdDeleteProfile.Text = localiser.ResourceString("Standard.CmdDelete");
        }

        /// <summary>
        /// Two sources feed the page: plugin-wide values on plugInMain (visibility flag, global
        /// script) and per-settings values on editedSettings (trigger, action script).
        /// </summary>
        public override void LoadData()
        {
            base.LoadData();

            // load checkbox
            visibleOnUICheckBox.Checked = base.plugInMain.ProfileSelectorVisibleOnUI;

            // load trigger combo
            WinformsHelper.LoadListControl(this.triggerComboBox, base.plugInMain.ValidTriggers, base.editedSettings.Trigger.ToString());
            // then action script
            this.actionScriptTextBox.Text = base.editedSettings.ActionScript;

            // loadglobal action script
            this.globalActionScriptIntelliTextBox.Text = base.plugInMain.GlobalActionScript;

            // The profile list is rebuilt with the instance's current document profile name
            // preselected.
            LoadDocumentProfileList(this.plugInMain.ScanToPDFInstance.DocumentProfile);
        }

        /// <summary>
        /// Mirrors LoadData, writing each control back to the same owner it was read from:
        /// plugInMain or editedSettings.
        /// </summary>
        public override void FlushData()
        {
            base.FlushData();

            // flush visible on UI
            base.plugInMain.ProfileSelectorVisibleOnUI = visibleOnUICheckBox.Checked;

            // flush trigger
            try
            {
                // If the combo text is not an EventTriggerId name, for example empty when nothing
                // is chosen, Enum.Parse throws, the exception is swallowed, and Trigger keeps its
                // earlier value.
                base.editedSettings.Trigger = (EventTriggerId)Enum.Parse(typeof(EventTriggerId), this.triggerComboBox.Text);
            }
            catch { }
            // flush action script
            base.editedSettings.ActionScript = this.actionScriptTextBox.Text;

            // flush global action script
            base.plugInMain.GlobalActionScript = this.globalActionScriptIntelliTextBox.Text;

            // flush sort order
            base.plugInMain.DocumentProfileSorter.SortList = new List<string>();
            // SortList is replaced with the item texts in their current display order, so a list
            // showing B, A, C becomes ["B", "A", "C"]. LoadDocumentProfileList later passes the
            // same sorter to List.Sort.
            foreach (ListViewItem oItem in documentProfileListView.Items)
            {
                base.plugInMain.DocumentProfileSorter.SortList.Add(oItem.Text);
            }

            // document profiles are not flushed in here, just altered on the fly, as we do them, when
            // doing changes, so have too refresh the list of values for LVAttachedFrames
            base.plugInMain.ScanToPDFInstance.DocumentProfiles.RefreshAttachedFramesListOfValues();
        }

        #region display lib profiles
        /// <summary>
        /// Rebuilds the list view from DocumentProfiles.List, ordered by the plugin's
        /// DocumentProfileSorter, and selects the profile named by defaultDocumentProfile. A null
        /// or empty name selects nothing.
        /// </summary>
        internal void LoadDocumentProfileList(string defaultDocumentProfile)
        {
            List<DocumentProfile> oLib = this.plugInMain.ScanToPDFInstance.DocumentProfiles.List;
            if (oLib != null)
            {
                // List.Sort reorders the list returned by DocumentProfiles.List in place, before
                // the view is cleared and refilled from it.
                oLib.Sort(base.plugInMain.DocumentProfileSorter);
                this.documentProfileListView.Items.Clear();
                foreach (DocumentProfile oDocumentProfile in oLib)
                {
                    // The name match ignores case, so a default of "invoices" selects an item
                    // named "Invoices".
                    AddDocumentProfileToListview(oDocumentProfile, !string.IsNullOrEmpty(defaultDocumentProfile) && string.Compare(defaultDocumentProfile, oDocumentProfile.Name, true) == 0);
                }
                documentProfileListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
            // Runs even when the profile list is null, so the buttons always reflect the current
            // selection.
            RefreshButtonStatus();
        }
        
        /// <summary>
        /// The item text is the profile name, and Tag holds the profile object that
        /// CurrentSelectedDocumentProfile and ProfileExists read back. The item is appended at the
        /// end of the list.
        /// </summary>
        public void AddDocumentProfileToListview(DocumentProfile profile, bool selectIt)
        {
            ListViewItem oLvi = this.documentProfileListView.Items.Add(profile.Name);
            oLvi.Tag = profile as DocumentProfile;
            if (selectIt)
            {
                oLvi.Selected = true;
            }
        }

        /// <summary>
        /// Finds the item by its displayed text with an exact, case-sensitive match; nothing
        /// happens when no item matches.
        /// </summary>
        public void RemoveDocumentProfileFromListview(DocumentProfile documentProfile)
        {
            ListViewItem oLvi = GetLVI(documentProfile.Name);
            if (oLvi != null)
            {
                this.documentProfileListView.Items.Remove(oLvi);
            }
        }

        /// <summary>
        /// Finds the item by the old profile's name, then swaps in the new name and profile object,
        /// so the item keeps its position in the list.
        /// </summary>
        public void RenameDocumentProfileInListview(DocumentProfile documentProfile, DocumentProfile newProfile)
        {
            ListViewItem oLvi = GetLVI(documentProfile.Name);
            if (oLvi != null)
            {
                oLvi.Text = newProfile.Name;
                oLvi.Tag = newProfile as DocumentProfile;
                // no refresh needed
            }
        }
        #endregion

        #region action handlers
        /// <summary>
        /// Linear scan comparing item text with ==, which is ordinal and case-sensitive; returns
        /// the first match or null.
        /// </summary>
        private ListViewItem GetLVI(string entryName)
        {
            foreach (ListViewItem oLvi in this.documentProfileListView.Items)
            {
                if (oLvi.Text == entryName)
                {
                    return oLvi;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the profile stored in the Tag of the first selected item, or null when nothing
        /// is selected.
        /// </summary>
        private DocumentProfile CurrentSelectedDocumentProfile
        {
            get
            {
                int index = SelectedDocumentProfileIndex;
                if (index > -1)
                {
                    return this.documentProfileListView.Items[index].Tag as DocumentProfile;
                }
                return null;
            }
        }

        /// <summary>
        /// Compares profile names with ==, so "Invoice" and "invoice" count as different. Every
        /// item's Tag must hold a DocumentProfile, as AddDocumentProfileToListview and
        /// RenameDocumentProfileInListview ensure.
        /// </summary>
        private bool ProfileExists(string profileName)
        {
            foreach (ListViewItem oLvi in documentProfileListView.Items)
            {
                if ((oLvi.Tag as DocumentProfile).Name == profileName)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Picks the dialog caption and question for create, rename or copy. For rename and copy
        /// the source name also prefills the input. Create never reads sourceProfile, so null is
        /// accepted there, while rename and copy need a source profile. Any other trigger leaves
        /// question null and returns null without showing a dialog.
        /// </summary>
        private string GetSecondProfileName(EventTriggerId triggerId, DocumentProfile sourceProfile)
        {
            string oldName = null;
            string title = null;
            string question = null;
            switch (triggerId)
            {
                case EventTriggerId.DOCUMENT_PROFILE_MANAGEMENT_CREATE:
                    title = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("DocumentProfileSelector.ParametersCreate.Caption");
                    question = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("DocumentProfileSelector.ParametersCreate.Question");
                    break;
                case EventTriggerId.DOCUMENT_PROFILE_MANAGEMENT_RENAME:
                    title = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("DocumentProfileSelector.ParametersRename.Caption");
                    question = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("DocumentProfileSelector.ParametersRename.Question", sourceProfile.Name);
                    oldName = sourceProfile.Name;
                    break;
                case EventTriggerId.DOCUMENT_PROFILE_MANAGEMENT_COPY:
                    title = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("DocumentProfileSelector.ParametersCopy.Caption");
                    question = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("DocumentProfileSelector.ParametersCopy.Question", sourceProfile.Name);
                    oldName = sourceProfile.Name;
                    break;
            }
            if (!string.IsNullOrEmpty(question))
            {
                // Cancel, or OK with an empty value, falls through to the null return, and every
                // caller treats null as "do nothing".
                InputBoxResult secondProfileName = InputBox.Show(new ScanToPDFBaseEventArgs(this.plugInMain.ScanToPDFInstance), "string", question, title, oldName);
                if (secondProfileName.ReturnCode == DialogResult.OK && !string.IsNullOrEmpty(secondProfileName.ReturnValue))
                {
                    return secondProfileName.ReturnValue;
                }
            }
            return null;
        }
        #endregion

        #region button management
        /// <summary>
        /// Delete is disabled when the selected profile's name equals the instance's current
        /// DocumentProfile under the case-sensitive != operator. The index is returned so the
        /// SelectedIndexChanged handler can scroll to it.
        /// </summary>
        private int RefreshButtonStatus()
        {
            int index = SelectedDocumentProfileIndex;
            this.cmdAddProfile.Enabled = true;
            this.cmdCopyProfile.Enabled = index > -1;
            this.cmdRenameProfile.Enabled = index > -1;
            this.cmdDeleteProfile.Enabled =
                (index > -1) &&
                (this.CurrentSelectedDocumentProfile.Name != this.plugInMain.ScanToPDFInstance.DocumentProfile);    // can  not delete selected profile

            RefreshArrowButtons(index);

            return index;
        }

        /// <summary>
        /// With three items and index 2 selected, up is enabled (2 &gt; 0) and down is disabled (2
        /// &lt; 2 is false). With no selection (-1), both are disabled.
        /// </summary>
        private void RefreshArrowButtons(int selectedIndex)
        {
            this.cmdUp.Enabled = (selectedIndex > 0);
            this.cmdDown.Enabled = (selectedIndex > -1) && (selectedIndex < this.documentProfileListView.Items.Count - 1);
        }
        #endregion

        #region list management
        /// <summary>
        /// The item is taken out and reinserted one slot earlier, and the arrows are refreshed for
        /// its new index. The move only lasts past the page when FlushData saves the order.
        /// </summary>
        private void MoveUp(object sender, EventArgs e)
        {
            int oldIndex = SelectedDocumentProfileIndex;
            if (oldIndex > 0)
            {
                ListViewItem item = documentProfileListView.Items[oldIndex];
                documentProfileListView.Items.Remove(item);
                documentProfileListView.Items.Insert(oldIndex - 1, item);
                RefreshArrowButtons(oldIndex - 1);
            }
        }

        /// <summary>
        /// The Count bound allows the last index, but RefreshArrowButtons disables the down button
        /// on the last item.
        /// </summary>
        private void MoveDown(object sender, EventArgs e)
        {
            int oldIndex = SelectedDocumentProfileIndex;
            if (oldIndex > -1 && oldIndex < documentProfileListView.Items.Count)
            {
                ListViewItem item = documentProfileListView.Items[oldIndex];

                documentProfileListView.Items.Remove(item);
                documentProfileListView.Items.Insert(oldIndex + 1, item);
                RefreshArrowButtons(oldIndex + 1);
            }
        }

        /// <summary>
        /// MultiSelect is off, so at most one index is selected; -1 means none.
        /// </summary>
        private int SelectedDocumentProfileIndex
        {
            get
            {
                int indexSelected = -1;
                if (this.documentProfileListView.SelectedIndices.Count > 0)
                {
                    indexSelected = this.documentProfileListView.SelectedIndices[0];
                }
                return indexSelected;
            }
        }

        /// <summary>
        /// HideSelection is false so the selected profile stays highlighted while focus is on the
        /// side buttons. The header is hidden and there is one wide column holding the profile
        /// name. Each call adds another column, and the constructor calls it once.
        /// </summary>
        private void SetupDocumentProfileListView()
        {
            // setup listview
            documentProfileListView.View = System.Windows.Forms.View.Details;
            documentProfileListView.HideSelection = false;
            documentProfileListView.FullRowSelect = true;
            documentProfileListView.MultiSelect = false;
            documentProfileListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            documentProfileListView.AllowColumnReorder = false;
            documentProfileListView.ShowItemToolTips = false;
            // populate
            documentProfileListView.Items.Clear();

            documentProfileListView.Columns.Add(string.Empty, 600, HorizontalAlignment.Left);
        }

        /// <summary>
        /// Builds a new profile object from the settings file path for the entered name and hands
        /// it to ParameterManagement with the create trigger. Apart from resizing the column, the
        /// list view is not changed here.
        /// </summary>
        private void AddProfile(object sender, EventArgs e)
        {
            // first dup profile name
            string secondProfileName = GetSecondProfileName(EventTriggerId.DOCUMENT_PROFILE_MANAGEMENT_CREATE, null);

            // display dialog box asking for new name
            if (!string.IsNullOrEmpty(secondProfileName))
            {
                // Create, copy and rename all check for duplicates against the names shown in the
                // list view, not against DocumentProfiles.List.
                if (ProfileExists(secondProfileName))
                {
                    string message = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("DocumentProfileSelector.ProfileAlreadyExists", secondProfileName);
                    this.plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Error, message);
                    return;
                }

                // do the usual calls
                DocumentProfile docProfile = new DocumentProfile(base.plugInMain.GetSettingsFilePath(secondProfileName));
                ParametersManagementEventArgs managementEventArgs = new ParametersManagementEventArgs(this.plugInMain.ScanToPDFInstance, EventTriggerId.DOCUMENT_PROFILE_MANAGEMENT_CREATE, docProfile);
                this.plugInMain.ScanToPDFInstance.ParameterManagement(null, managementEventArgs, true);

                // refresh the listview
                documentProfileListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            }
        }

        /// <summary>
        /// Passes both the selected source profile and the new name, so ParameterManagement gets
        /// everything the copy needs.
        /// </summary>
        private void CopyProfile(object sender, EventArgs e)
        {
            // security
            DocumentProfile currentDocumentProfile = this.CurrentSelectedDocumentProfile;
            if (currentDocumentProfile != null)
            {
                // firstly display dialogboxt asking for execution parameter
                // first dup profile name
                string secondProfileName = GetSecondProfileName(EventTriggerId.DOCUMENT_PROFILE_MANAGEMENT_COPY, currentDocumentProfile);

                // display dialog box asking for new name
                if (!string.IsNullOrEmpty(secondProfileName))
                {
                    if (ProfileExists(secondProfileName))
                    {
                        string message = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("DocumentProfileSelector.ProfileAlreadyExists", secondProfileName);
                        this.plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Error, message);
                        return;
                    }

                    // do the usual calls
                    ParametersManagementEventArgs managementEventArgs = new ParametersManagementEventArgs(
                        this.plugInMain.ScanToPDFInstance, EventTriggerId.DOCUMENT_PROFILE_MANAGEMENT_COPY, currentDocumentProfile, secondProfileName);
                    this.plugInMain.ScanToPDFInstance.ParameterManagement(null, managementEventArgs, true);
                }
            }
        }

        /// <summary>
        /// Asks a yes/no warning question; any response above zero is taken as yes and sends the
        /// delete trigger for the selected profile.
        /// </summary>
        private void DeleteProfile(object sender, EventArgs e)
        {
            // security
            DocumentProfile currentDocumentProfile = this.CurrentSelectedDocumentProfile;
            if (currentDocumentProfile != null)
            {
                // display dialog box asking for confirmation
                string message = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("DocumentProfileSelector.DeleteProfile.Question", currentDocumentProfile.Name);
                int response = this.plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBoxQuestion(MessageBoxType.Warning, message,
                    null, MessageBoxButtonType.YesNo, true);
                if (response > 0)
                {
                    // do the usual calls
                    ParametersManagementEventArgs managementEventArgs = new ParametersManagementEventArgs(
                        this.plugInMain.ScanToPDFInstance, EventTriggerId.DOCUMENT_PROFILE_MANAGEMENT_DELETE, currentDocumentProfile);
                    this.plugInMain.ScanToPDFInstance.ParameterManagement(null, managementEventArgs, true);
                }
            }
        }

        /// <summary>
        /// Since the dialog is prefilled with the old name, pressing OK without changing it fails
        /// ProfileExists and shows the already-exists error instead of renaming.
        /// </summary>
        private void RenameProfile(object sender, EventArgs e)
        {           
            // security
            DocumentProfile currentDocumentProfile = this.CurrentSelectedDocumentProfile;
            if (currentDocumentProfile != null)
            {
                // firstly display dialogboxt asking for execution parameter
                // first dup profile name
                string secondProfileName = GetSecondProfileName(EventTriggerId.DOCUMENT_PROFILE_MANAGEMENT_RENAME, currentDocumentProfile);

                // display dialog box asking for new name
                if (!string.IsNullOrEmpty(secondProfileName))
                {
                    if (ProfileExists(secondProfileName))
                    {
                        string message = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("DocumentProfileSelector.ProfileAlreadyExists", secondProfileName);
                        this.plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Error, message);
                        return;
                    }

                    // do the usual calls
                    ParametersManagementEventArgs managementEventArgs = new ParametersManagementEventArgs(
                        this.plugInMain.ScanToPDFInstance, EventTriggerId.DOCUMENT_PROFILE_MANAGEMENT_RENAME, currentDocumentProfile, secondProfileName);
                    this.plugInMain.ScanToPDFInstance.ParameterManagement(null, managementEventArgs, true);
                }
            }
        }

        /// <summary>
        /// A new menu is built on each right click, with Add, Copy and Rename always present.
        /// Delete is added only when the selected profile is not the instance's current profile,
        /// matching the rule in RefreshButtonStatus.
        /// </summary>
        private void ContextualRightHandClick(Point pt, ListViewItem item)
        {
            // Create a new ContextMenu control.
            ContextMenu oCM = new ContextMenu();

            // Create some custom menu items for the ContextMenu.
            MenuItem oMiAdd = new MenuItem();
            oMiAdd.Text = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("Standard.CmdNew");
            oMiAdd.Click += AddProfile;

            MenuItem oMiCopy = new MenuItem();
            oMiCopy.Text = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("Standard.CmdCopy");
            oMiCopy.Click += CopyProfile;

            MenuItem oMiRename = new MenuItem();
            oMiRename.Text = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("Standard.CmdRename");
            oMiRename.Click += RenameProfile;

            oCM.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { oMiAdd, oMiCopy, oMiRename });

            // CurrentSelectedDocumentProfile is not null here because the MouseUp handler selected
            // the clicked item just before calling this method.
            if (this.CurrentSelectedDocumentProfile.Name != this.plugInMain.ScanToPDFInstance.DocumentProfile)      // can not delete current profile
            {
                MenuItem oMiDelete = new MenuItem();
                oMiDelete.Text = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("Standard.CmdDelete");
                oMiDelete.Click += DeleteProfile;
                oCM.MenuItems.Add(oMiDelete);
            }

            if (oCM != null && oCM.MenuItems.Count > 0)
            {
                // Display ContextMenu and send request on the user have choosen an option
                oCM.Show(this.documentProfileListView, pt);
            }
        }
        #endregion

        #region SYSTEM
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the two expression edit boxes, which received it in
            // their constructors, so disposing it disposes them too.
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
            this.docActionScriptGroupBox = new System.Windows.Forms.GroupBox();
            this.visibleOnUICheckBox = new System.Windows.Forms.CheckBox();
            this.globalActionScriptIntelliTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox(this.components);
            this.actionScriptTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox(this.components);
            this.triggerComboBox = new System.Windows.Forms.ComboBox();
            this.globalActionScriptLabel = new System.Windows.Forms.Label();
            this.triggerLabel = new System.Windows.Forms.Label();
            this.actionScriptLabel = new System.Windows.Forms.Label();
            this.documentProfilesGroupBox = new System.Windows.Forms.GroupBox();
            this.documentProfileListView = new System.Windows.Forms.ListView();
            this.cmdDown = new System.Windows.Forms.Button();
            this.cmdUp = new System.Windows.Forms.Button();
            this.cmdSortAlphabetically = new System.Windows.Forms.Button();
            this.cmdDeleteProfile = new System.Windows.Forms.Button();
            this.cmdRenameProfile = new System.Windows.Forms.Button();
            this.cmdAddProfile = new System.Windows.Forms.Button();
            this.cmdCopyProfile = new System.Windows.Forms.Button();
            this.docActionScriptGroupBox.SuspendLayout();
            this.documentProfilesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // docActionScriptGroupBox
            // 
            this.docActionScriptGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.docActionScriptGroupBox.Controls.Add(this.visibleOnUICheckBox);
            this.docActionScriptGroupBox.Controls.Add(this.globalActionScriptIntelliTextBox);
            this.docActionScriptGroupBox.Controls.Add(this.actionScriptTextBox);
            this.docActionScriptGroupBox.Controls.Add(this.triggerComboBox);
            this.docActionScriptGroupBox.Controls.Add(this.globalActionScriptLabel);
            this.docActionScriptGroupBox.Controls.Add(this.triggerLabel);
            this.docActionScriptGroupBox.Controls.Add(this.actionScriptLabel);
            this.docActionScriptGroupBox.Location = new System.Drawing.Point(0, 0);
            this.docActionScriptGroupBox.Name = "docActionScriptGroupBox";
            this.docActionScriptGroupBox.Size = new System.Drawing.Size(617, 143);
            this.docActionScriptGroupBox.TabIndex = 45;
            this.docActionScriptGroupBox.TabStop = false;
            // 
            // visibleOnUICheckBox
            // 
            this.visibleOnUICheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.visibleOnUICheckBox.Location = new System.Drawing.Point(12, 19);
            this.visibleOnUICheckBox.Name = "visibleOnUICheckBox";
            this.visibleOnUICheckBox.Size = new System.Drawing.Size(512, 24);
            this.visibleOnUICheckBox.TabIndex = 23;
            // 
            // globalActionScriptIntelliTextBox
            // 
            this.globalActionScriptIntelliTextBox.AcceptReturns = false;
            this.globalActionScriptIntelliTextBox.AcceptTabs = false;
            this.globalActionScriptIntelliTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.globalActionScriptIntelliTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.globalActionScriptIntelliTextBox.BorderStyle = QWhale.Common.EditBorderStyle.Single;
            this.globalActionScriptIntelliTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.globalActionScriptIntelliTextBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.globalActionScriptIntelliTextBox.Location = new System.Drawing.Point(216, 113);
            this.globalActionScriptIntelliTextBox.Name = "globalActionScriptIntelliTextBox";
            this.globalActionScriptIntelliTextBox.SearchGlobal = false;
            this.globalActionScriptIntelliTextBox.SingleLineMode = true;
            this.globalActionScriptIntelliTextBox.Size = new System.Drawing.Size(395, 20);
            this.globalActionScriptIntelliTextBox.TabIndex = 22;
            this.globalActionScriptIntelliTextBox.Text = "";
            // 
            // actionScriptTextBox
            // 
            this.actionScriptTextBox.AcceptReturns = false;
            this.actionScriptTextBox.AcceptTabs = false;
            this.actionScriptTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.actionScriptTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.actionScriptTextBox.BorderStyle = QWhale.Common.EditBorderStyle.Single;
            this.actionScriptTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.actionScriptTextBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.actionScriptTextBox.Location = new System.Drawing.Point(216, 85);
            this.actionScriptTextBox.Name = "actionScriptTextBox";
            this.actionScriptTextBox.SearchGlobal = false;
            this.actionScriptTextBox.SingleLineMode = true;
            this.actionScriptTextBox.Size = new System.Drawing.Size(395, 20);
            this.actionScriptTextBox.TabIndex = 22;
            this.actionScriptTextBox.Text = "";
            // 
            // triggerComboBox
            // 
            this.triggerComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.triggerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.triggerComboBox.Location = new System.Drawing.Point(216, 54);
            this.triggerComboBox.Name = "triggerComboBox";
            this.triggerComboBox.Size = new System.Drawing.Size(395, 33);
            this.triggerComboBox.TabIndex = 0;
            // 
            // globalActionScriptLabel
            // 
            this.globalActionScriptLabel.Location = new System.Drawing.Point(9, 113);
            this.globalActionScriptLabel.Name = "globalActionScriptLabel";
            this.globalActionScriptLabel.Size = new System.Drawing.Size(201, 20);
            this.globalActionScriptLabel.TabIndex = 20;
            // 
            // triggerLabel
            // 
            this.triggerLabel.Location = new System.Drawing.Point(9, 54);
            this.triggerLabel.Name = "triggerLabel";
            this.triggerLabel.Size = new System.Drawing.Size(201, 23);
            this.triggerLabel.TabIndex = 21;
            this.triggerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // actionScriptLabel
            // 
            this.actionScriptLabel.Location = new System.Drawing.Point(9, 85);
            this.actionScriptLabel.Name = "actionScriptLabel";
            this.actionScriptLabel.Size = new System.Drawing.Size(201, 20);
            this.actionScriptLabel.TabIndex = 20;
            // 
            // documentProfilesGroupBox
            // 
            this.documentProfilesGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.documentProfilesGroupBox.Controls.Add(this.documentProfileListView);
            this.documentProfilesGroupBox.Controls.Add(this.cmdDown);
            this.documentProfilesGroupBox.Controls.Add(this.cmdUp);
            this.documentProfilesGroupBox.Controls.Add(this.cmdSortAlphabetically);
            this.documentProfilesGroupBox.Controls.Add(this.cmdDeleteProfile);
            this.documentProfilesGroupBox.Controls.Add(this.cmdRenameProfile);
            this.documentProfilesGroupBox.Controls.Add(this.cmdAddProfile);
            this.documentProfilesGroupBox.Controls.Add(this.cmdCopyProfile);
            this.documentProfilesGroupBox.Location = new System.Drawing.Point(0, 149);
            this.documentProfilesGroupBox.Name = "documentProfilesGroupBox";
            this.documentProfilesGroupBox.Size = new System.Drawing.Size(617, 355);
            this.documentProfilesGroupBox.TabIndex = 46;
            this.documentProfilesGroupBox.TabStop = false;
            // 
            // documentProfileListView
            // 
            this.documentProfileListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.documentProfileListView.FullRowSelect = true;
            this.documentProfileListView.Location = new System.Drawing.Point(6, 19);
            this.documentProfileListView.MultiSelect = false;
            this.documentProfileListView.Name = "documentProfileListView";
            this.documentProfileListView.Size = new System.Drawing.Size(485, 327);
            this.documentProfileListView.TabIndex = 8;
            this.documentProfileListView.UseCompatibleStateImageBehavior = false;
            // 
            // cmdDown
            // 
            this.cmdDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDown.Location = new System.Drawing.Point(541, 269);
            this.cmdDown.Name = "cmdDown";
            this.cmdDown.Size = new System.Drawing.Size(24, 24);
            this.cmdDown.TabIndex = 7;
            // 
            // cmdUp
            // 
            this.cmdUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdUp.Location = new System.Drawing.Point(541, 241);
            this.cmdUp.Name = "cmdUp";
            this.cmdUp.Size = new System.Drawing.Size(24, 24);
            this.cmdUp.TabIndex = 6;
            // 
            // cmdSortAlphabetically
            // 
            this.cmdSortAlphabetically.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSortAlphabetically.Location = new System.Drawing.Point(497, 299);
            this.cmdSortAlphabetically.Name = "cmdSortAlphabetically";
            this.cmdSortAlphabetically.Size = new System.Drawing.Size(114, 47);
            this.cmdSortAlphabetically.TabIndex = 0;
            this.cmdSortAlphabetically.UseVisualStyleBackColor = true;
            // 
            // cmdDeleteProfile
            // 
            this.cmdDeleteProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDeleteProfile.Location = new System.Drawing.Point(497, 110);
            this.cmdDeleteProfile.Name = "cmdDeleteProfile";
            this.cmdDeleteProfile.Size = new System.Drawing.Size(114, 23);
            this.cmdDeleteProfile.TabIndex = 0;
            this.cmdDeleteProfile.UseVisualStyleBackColor = true;
            // 
            // cmdRenameProfile
            // 
            this.cmdRenameProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdRenameProfile.Location = new System.Drawing.Point(497, 81);
            this.cmdRenameProfile.Name = "cmdRenameProfile";
            this.cmdRenameProfile.Size = new System.Drawing.Size(114, 23);
            this.cmdRenameProfile.TabIndex = 0;
            this.cmdRenameProfile.UseVisualStyleBackColor = true;
            // 
            // cmdAddProfile
            // 
            this.cmdAddProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdAddProfile.Location = new System.Drawing.Point(497, 23);
            this.cmdAddProfile.Name = "cmdAddProfile";
            this.cmdAddProfile.Size = new System.Drawing.Size(114, 23);
            this.cmdAddProfile.TabIndex = 0;
            this.cmdAddProfile.UseVisualStyleBackColor = true;
            // 
            // cmdCopyProfile
            // 
            this.cmdCopyProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCopyProfile.Location = new System.Drawing.Point(497, 52);
            this.cmdCopyProfile.Name = "cmdCopyProfile";
            this.cmdCopyProfile.Size = new System.Drawing.Size(114, 23);
            this.cmdCopyProfile.TabIndex = 0;
            this.cmdCopyProfile.UseVisualStyleBackColor = true;
            // 
            // DocumentProfileSelectorSettingsPage
            // 
            this.Controls.Add(this.documentProfilesGroupBox);
            this.Controls.Add(this.docActionScriptGroupBox);
            this.Name = "DocumentProfileSelectorSettingsPage";
            this.Size = new System.Drawing.Size(620, 507);
            this.docActionScriptGroupBox.ResumeLayout(false);
            this.documentProfilesGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.ColumnHeader columnHeader1;
        /// <summary>
        /// Container that gets the designer components and is disposed together with the page in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox docActionScriptGroupBox;
        /// <summary>
        /// DropDownList style means the text is either one of the loaded ValidTriggers entries or
        /// empty, and FlushData parses that text back into EventTriggerId.
        /// </summary>
        private System.Windows.Forms.ComboBox triggerComboBox;
        private System.Windows.Forms.Label triggerLabel;
        private System.Windows.Forms.Label actionScriptLabel;
        /// <summary>
        /// Single-line expression editor for editedSettings.ActionScript.
        /// </summary>
        private ScanToPDFUI.WinForms.Controls.ExpressionEditBox actionScriptTextBox;
        private System.Windows.Forms.GroupBox documentProfilesGroupBox;
        private System.Windows.Forms.Button cmdDeleteProfile;
        private System.Windows.Forms.Button cmdRenameProfile;
        private System.Windows.Forms.Button cmdCopyProfile;
        private System.Windows.Forms.Button cmdAddProfile;
        private System.Windows.Forms.Button cmdDown;
        private System.Windows.Forms.Button cmdUp;
        /// <summary>
        /// Item order is the order saved into DocumentProfileSorter.SortList, and each item's Tag
        /// holds its DocumentProfile.
        /// </summary>
        private System.Windows.Forms.ListView documentProfileListView;
        private System.Windows.Forms.Button cmdSortAlphabetically;
        private System.Windows.Forms.CheckBox visibleOnUICheckBox;
        /// <summary>
        /// Single-line expression editor for the plugin-wide GlobalActionScript on plugInMain.
        /// </summary>
        private ScanToPDFUI.WinForms.Controls.ExpressionEditBox globalActionScriptIntelliTextBox;
        private System.Windows.Forms.Label globalActionScriptLabel;
        #endregion
    }
}
