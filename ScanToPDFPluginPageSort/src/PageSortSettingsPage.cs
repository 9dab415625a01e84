/*
 * A settings page for the page sort plugin that moves values between a PageSortSettings object
 * (editedSettings) and its WinForms controls. LoadData fills the controls from editedSettings,
 * FlushData copies them back, and OnApply flushes and then passes editedSettings to
 * plugInMain.SaveEditSettings, so nothing is stored until Apply. The advanced-mode toggle decides
 * whether the exclusion and child-sort group boxes are shown. The parent profile list is built
 * from the current document profile names, and an item is ticked when its name is in
 * ParentProfiles.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Vallator.Win32;
using ScanToPDF.UI;
using Vallator.Core.Localisation;
using ScanToPDFUI.WinForms.Controls;

namespace ScanToPDF.Plugin.PageSort
{
    /// <summary>
    /// PlugIn page to set settings 
    /// </summary>
        public partial class PageSortSettingsPage : PluginPropertyPageBase<PageSortSettings, PlugInMain>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="plugInMain"></param>
        public PageSortSettingsPage(PlugInMain plugInMain) : base(plugInMain)
        {
            try
            {
                InitializeComponent();
            }
            catch { }

            // The same ScanToPDF instance is passed to all three expression boxes, so the sort,
            // child sort and exclude expressions are edited against one scripting context.
            IScanToPDF scanToPDFForScripting = plugInMain.ScanToPDFInstance;
            sortExpressionTextBox.Initialise(scanToPDFForScripting);
            pageExcludeConditionTextBox.Initialise(scanToPDFForScripting);
            childSortExpressionTextBox.Initialise(scanToPDFForScripting);

            // Add event handler to show and hide elements when toggling
            advancedModeToggleSwitch.CheckedChanged += SetControlVisibility;

            // Runs once by hand so the group boxes match the toggle's starting state before any
            // settings are loaded.
            SetControlVisibility(this, null);
        }

        /// <summary>
        /// Load localised text for the controls
        /// </summary>
        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);

            // With a null localiser these controls keep the text set in InitializeComponent. No
            // Text is assigned there, so the labels stay blank.
            if (localiser != null)
            {
                sortExpressionLabel.Text = localiser.ResourceString("PageSort.SortExpression.Text");
                ascendingCheckBox.Text = localiser.ResourceString("PageSort.Ascending.Text");
                advancedModeLabel.Text = localiser.ResourceString("Standard.AdvancedMode.Label");
                // The toggle switch reads its own text from the localiser rather than from a
                // single resource key here.
                advancedModeToggleSwitch.LoadLanguageDependentResources(localiser);
                parentProfilesLabel.Text = localiser.ResourceString("PageSort.ParentProfiles.Text");
                childSortExpressionLabel.Text = localiser.ResourceString("PageSort.ChildSortExpression.Text");
                autoSortAfterCaptureCheckBox.Text = localiser.ResourceString("PageSort.Automatic.Text");
                pageExcludeLabel.Text = localiser.ResourceString("PageSort.ExcludePageCondition.Text");
                excludeOrphanPagesCheckBox.Text = localiser.ResourceString("PageSort.ExcludeOrphanPages.Text");
                showSortButtonOnUICheckBox.Text = localiser.ResourceString("PageSort.ShowSortButton.Text");
                sortGroupBox.Text = localiser.ResourceString("PageSort.SortTab.Text");
                exclusionGroupBox.Text = localiser.ResourceString("PageSort.ExclusionTab.Text");
                subSortGroupBox.Text = localiser.ResourceString("PageSort.ChildSortTab.Text");
            }
        }

        #region Base member overrides (includes essential)

        /// <summary>
        /// Flush settings back to object
        /// </summary>
        public override void OnApply()
        {
            // Flush changes
            FlushData();

            // Save Data
            plugInMain.SaveEditSettings(editedSettings);
        }

        /// <summary>
        /// Show or hide the advanced group boxes based on the mode toggle
        /// </summary>
        private void SetControlVisibility(object sender, EventArgs e)
        {
            // Only the exclusion and child-sort group boxes depend on the toggle. The sort group
            // box and the toggle stay visible in both modes.
            bool advancedMode = advancedModeToggleSwitch.Checked;
            exclusionGroupBox.Visible = advancedMode;
            subSortGroupBox.Visible = advancedMode;
        }

        /// <summary>
        /// Called when the sheet is enabled or disabled
        /// </summary>
        public override void OnDisabledChanged(bool disabled)
        {
            base.OnDisabledChanged(disabled);
            // Applies the toggle rule again after the base class handles the enable or disable.
            SetControlVisibility(this, null);
        }

        #endregion

        #region Update settings

        /// <summary>
        /// Load controls from data
        /// </summary>
        public override void LoadData()
        {
            // Base loading runs before any control is filled from editedSettings.
            base.LoadData();

            sortExpressionTextBox.Text = editedSettings.SortExpression;
            ascendingCheckBox.Checked = editedSettings.SortAscending;
            advancedModeToggleSwitch.Checked = editedSettings.AdvancedMode;
            childSortExpressionTextBox.Text = editedSettings.ChildSortExpression;
            autoSortAfterCaptureCheckBox.Checked = editedSettings.AutomaticSortAfterCapture;

            // Load child profiles
            List<string> choices = plugInMain.ScanToPDFInstance.DocumentProfiles.Names;
            try
            {
                // Items are added in the order of choices, so item index count in the loop below
                // refers to choices[count].
                WinformsHelper.LoadListControl(parentProfilesCheckedListBox,
                                                            choices.ToArray(), null);
            }
            catch { }

            // Check those items that are currently included
            for (int count = 0; count < choices.Count; count++)
            {
                string choice = choices[count];
                // Uses an exact string match with List.Contains. A saved name that no longer
                // exists gets no item and is lost on the next FlushData. For example,
                // ParentProfiles ["Invoices","Old"] with names ["Invoices","Letters"] ticks item 0
                // only, and a later flush writes ["Invoices"].
                if (editedSettings.ParentProfiles.Contains(choice))
                {
                    parentProfilesCheckedListBox.SetItemChecked(count, true);
                }
            }

            pageExcludeConditionTextBox.Text = editedSettings.ExcludeCondition;
            excludeOrphanPagesCheckBox.Checked = editedSettings.ExcludeOrphanPages;
            showSortButtonOnUICheckBox.Checked = editedSettings.ShowSortButtonOnUI;
        }

        /// <summary>
        /// Flush data to settings - update the editedsettings with data from controls
        /// Data will then be saved from the latest editedsettings when OnApply or 
        /// OnOK are called
        /// </summary>
        public override void FlushData()
        {
            // Base flushing runs first. Then each control value overwrites its editedSettings
            // property, which is held in memory until OnApply saves it.
            base.FlushData();

            editedSettings.SortExpression = sortExpressionTextBox.Text;
            editedSettings.SortAscending = ascendingCheckBox.Checked;
            editedSettings.AdvancedMode = advancedModeToggleSwitch.Checked;
            editedSettings.ChildSortExpression = childSortExpressionTextBox.Text;
            editedSettings.AutomaticSortAfterCapture = autoSortAfterCaptureCheckBox.Checked;

            // Capture set of enabled profiles
            editedSettings.ParentProfiles = new List<string>();
            // ParentProfiles gets a new list instead of having the old one cleared. CopyTo shares
            // the list reference, so a copy made earlier keeps its contents. Checked items are
            // added in display order, and with none checked the result is empty.
            for (int count = 0; count < parentProfilesCheckedListBox.Items.Count; count++)
            {
                if (parentProfilesCheckedListBox.GetItemChecked(count))
                {
                    try
                    {
                        // A checked item that is not a string fails the cast, the empty catch
                        // absorbs the exception, and the item is left out.
                        editedSettings.ParentProfiles.Add((string)parentProfilesCheckedListBox.Items[count]);
                    }
                    catch { }
                }
            }

            editedSettings.ExcludeCondition = pageExcludeConditionTextBox.Text;
            editedSettings.ExcludeOrphanPages = excludeOrphanPagesCheckBox.Checked;
            editedSettings.ShowSortButtonOnUI = showSortButtonOnUICheckBox.Checked;

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only when disposing is true, meaning an explicit
            // Dispose call. base.Dispose then releases the control itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
