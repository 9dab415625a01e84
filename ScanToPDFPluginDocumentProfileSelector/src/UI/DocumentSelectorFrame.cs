/*
 * A table-layout panel with an optional caption column and a drop-down list of document profiles;
 * picking an entry sets the scanning instance's active profile name. A guard flag decides whether
 * a selection change is passed on. It is off from construction until LoadValues finishes a
 * non-empty load or ActivateProfileChange runs, and LoadValues and SetSelectedValue switch it off
 * while they pick an item themselves. LoadLanguageDependentResources sets the caption text, which
 * the Resize handler hides and restores.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Vallator.Core.Localisation;
using QWhale.Common.Parameters;
using QWhale.Editor;
using QWhale.Common;
using ScanToPDF.Plugin;
using ScanToPDFUI;


namespace ScanToPDF.UI
{
    public class DocumentSelectorFrame : TableLayoutPanel, ILocalisable, IDocumentProfileSelector
    {
        Label labelsettings;
        ComboBox settingsComboBox;
        string STR_Label;

        private IScanToPDF ScanToPDFInstance { get; set; }
        public bool PreventKeyControl { get; set; }

        internal DocumentSelectorFrame(IScanToPDF scanToPDFInstance)
            :this(scanToPDFInstance, true)
        {
        }

        private System.Boolean ShowLabel = true;
        /// <summary>
        /// Gates the SelectedIndexChanged handler, so selections made by code don't write back to
        /// ScanToPDFInstance.
        /// </summary>
        private System.Boolean triggerDocumentProfileChangedEventOnFrameChange = true;
        internal DocumentSelectorFrame(IScanToPDF scanToPDFInstance, System.Boolean showLabel)
        {
            ShowLabel = showLabel;

            // Stays off until LoadValues or ActivateProfileChange enables it, so selections made
            // before then leave the instance's profile unchanged.
            triggerDocumentProfileChangedEventOnFrameChange = false;

            ScanToPDFInstance = scanToPDFInstance;
            PreventKeyControl = false;

            InitializeComponent();

            this.Resize += delegate(object sender, EventArgs e)
            {
                // At a list width of 59 the caption is blanked, and at 60 or more STR_Label is put
                // back. The Text checks stop the assignment from repeating on every resize.
                // labelsettings is null when no caption was requested.
                if (settingsComboBox.Width < 60 && labelsettings != null && labelsettings.Text != string.Empty)
                {
                    labelsettings.Text = string.Empty;
                }
                else if (settingsComboBox.Width >= 60 && labelsettings != null && labelsettings.Text == string.Empty)
                {
                    labelsettings.Text = STR_Label;
                }
            };

            settingsComboBox.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (PreventKeyControl)
                {
                    // Marking these keys handled stops the keyboard from changing the selection,
                    // and so the active profile. The mouse can still change it.
                    if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
                    {
                        e.Handled = true;
                    }
                }
            };

            settingsComboBox.SelectedIndexChanged += delegate(object sender, EventArgs e)
            {
                if (triggerDocumentProfileChangedEventOnFrameChange && ((ComboBox)sender).SelectedItem != null)
                {
                    DocumentProfile documentProfile = (DocumentProfile)(((ComboBox)sender).SelectedItem);
                    if (ScanToPDFInstance != null && documentProfile != null)
                    {
                        // Only the profile's Name is passed to the instance.
                        this.ScanToPDFInstance.DocumentProfile = documentProfile.Name;
                    }
                }
            };

        }

        /// <summary>
        /// Creates the label only when ShowLabel is set, so the constructor must assign ShowLabel
        /// first. The caption column sizes to its content and the list fills the remaining width.
        /// </summary>
        private void InitializeComponent()
        {
            this.settingsComboBox = new System.Windows.Forms.ComboBox();

            if (ShowLabel)
                this.labelsettings = new System.Windows.Forms.Label();
            this.SuspendLayout();

            //////////////////////////////////////// 
            // settingsComboBox 
            //////////////////////////////////////// 
            this.settingsComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.settingsComboBox.DropDownWidth = 296;
            this.settingsComboBox.Location = new System.Drawing.Point(0, 0);
            this.settingsComboBox.Name = "settingsComboBox";
            this.settingsComboBox.TabIndex = 1;
            //////////////////////////////////////// 
            // labelsettings 
            //////////////////////////////////////// 
            if (ShowLabel)
            {
                this.labelsettings.AutoSize = true;
                this.labelsettings.Dock =System.Windows.Forms.DockStyle.Fill;
                this.labelsettings.Location = new System.Drawing.Point(0, 0);
                this.labelsettings.Name = "labelsettings";
                this.labelsettings.TabIndex = 0;
                this.labelsettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            }
            //////////////////////////////////////// 
            // DocumentSelectorFrame 
            //////////////////////////////////////// 
            this.Name ="DocumentSelectorFrame"; 
            this.ResumeLayout(false);
            this.PerformLayout();
            //////////////////////////////////////// 
            // fillColumn panel
            ////////////////////////////////////////
            if (ShowLabel)
            {
                this.ColumnCount = 2;
                this.ColumnStyles.Add(new ColumnStyle());
                this.ColumnStyles.Add(new ColumnStyle( System.Windows.Forms.SizeType.Percent , 100 ));
                this.ColumnStyles.Add( new ColumnStyle( System.Windows.Forms.SizeType.Absolute , 20 ));

                this.Controls.Add(this.labelsettings, 0, 0);
                this.Controls.Add(this.settingsComboBox, 1, 0);
                
            }
            else
            {
                this.ColumnCount = 1;
                this.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100));
                this.Controls.Add(this.settingsComboBox, 0, 0);

                
            }

            this.Margin = new Padding(0);

            this.RowCount = 1;
            this.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100));
           
           
            this.Size = new System.Drawing.Size(323, 27);

        }

        #region ILocalisable Members

        public void LoadLanguageDependentResources(ILocaliser localiser)
        {
            if (localiser != null && ShowLabel)
            {
                try
                {
                    // The colon is added to the localised text. Any exception from the localiser
                    // is swallowed, and the previous caption is kept.
                    STR_Label = localiser.ResourceString("Standard.DocumentName") + ":";
                    labelsettings.Text = STR_Label;
                }
                catch { }
            }
        }

        #endregion

       

        #region public methods

        public void LoadValues(List<DocumentProfile> documentProfileList, string displayMember, IComparer<DocumentProfile> documentProfileComparer)
        {
            // The active profile name is read before rebinding, so the same entry can be selected
            // again afterwards. Without an instance, "Default" is used.
            string oldprofileName = null;

            if (ScanToPDFInstance != null)
            {
                oldprofileName = ScanToPDFInstance.DocumentProfile;
            }
            else
            {
                oldprofileName = "Default";
            }

            if (documentProfileList.Count > 0)
            {
                // Sorting reorders the caller's list in place.
                if (documentProfileComparer != null) documentProfileList.Sort(documentProfileComparer);

                this.triggerDocumentProfileChangedEventOnFrameChange = false;

                ////reset the data source
                settingsComboBox.BindingContext = new BindingContext(); 
                // A fresh BindingContext and a null DataSource make the combo rebuild its items,
                // even when the same list object is passed again.
                settingsComboBox.DataSource = null; // Bind to null first
                settingsComboBox.DisplayMember = displayMember;
                // Next bind to the list again
                settingsComboBox.DataSource = documentProfileList;

                //set the selected item (presumes its already in the combobox)
                if (documentProfileList.Count > 0 && !string.IsNullOrEmpty(oldprofileName))
                {
                    for (int i = 0; i < settingsComboBox.Items.Count; i++)
                    {
                        DocumentProfile comparer = (DocumentProfile)settingsComboBox.Items[i];

                        // The match ignores case, so "default" selects a profile named "Default".
                        // If nothing matches, the selection is not changed here.
                        if (string.Compare(oldprofileName, comparer.Name, true) == 0)
                        {
                            settingsComboBox.SelectedItem = comparer;
                            break;
                        }
                    }
                }

                this.triggerDocumentProfileChangedEventOnFrameChange = true;
            }
            else
            {
                // An empty list clears the items and leaves the guard flag as it was.
                settingsComboBox.DataSource = null;
                settingsComboBox.Items.Clear();
            }
        }


        internal void SetSelectedValue(string profileName)
        {
            // Resolves the name through the instance's profile collection, so ScanToPDFInstance
            // must not be null.
            DocumentProfile selected = this.ScanToPDFInstance.DocumentProfiles.GetProfileFromName(profileName);
            SetSelectedValue(selected);
        }

        public void SetSelectedValue(DocumentProfile profile)
        {
            if (profile != null)
            {
                // The selection is made with the guard off, so it doesn't set the instance's
                // profile. The name match here is case-sensitive, unlike in LoadValues. Afterwards
                // the guard is on whatever its earlier state was. Calls from another thread are
                // marshalled onto the list's UI thread with Invoke.
                System.Action ac = new System.Action( () =>
                {
            		    this.triggerDocumentProfileChangedEventOnFrameChange = false;
                        if (this.settingsComboBox.Items.Count > 0)
                        {

                            foreach (object _dp in settingsComboBox.Items)
                            {
                                if (_dp != null && ((DocumentProfile)_dp).Name == profile.Name)
                                {
                                    this.settingsComboBox.SelectedItem = _dp;
                                    break;
                                }
                            }
                        }
                        
                        this.triggerDocumentProfileChangedEventOnFrameChange = true;
                });

                if (settingsComboBox.InvokeRequired)
                    settingsComboBox.Invoke(ac, null);
                else
                    ac();
            }
        }

        internal void ActivateProfileChange()
        {
            // Turns on forwarding without reloading the list.
            this.triggerDocumentProfileChangedEventOnFrameChange = true;
        }

        #endregion



        /// <summary>
        /// Maps the interface's Enabled onto the control's own Enabled.
        /// </summary>
        bool IDocumentProfileSelector.Enabled { get => this.Enabled; set => this.Enabled = value; }
    }
}
