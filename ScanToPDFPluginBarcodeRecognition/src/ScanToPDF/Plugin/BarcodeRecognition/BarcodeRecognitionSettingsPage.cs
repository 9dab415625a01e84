/*
 * Binds the barcode recognition settings held in editedSettings to a tabbed WinForms page, plus a
 * free mode switch stored on the plug-in. LoadData copies settings into the controls and FlushData
 * copies them back. The multi-pass control's events move one pass at a time in and out of the
 * shared pass editor. Every toggle change, and every change of the page's disabled state, runs
 * SetControlVisibility, which recomputes which controls are visible and enabled. The startup flag
 * keeps that method from resetting the pass index while the constructor is still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DTKBarReader;
using Vallator.Core.Localisation;
using ScanToPDF.UI;
using System.Windows.Forms;
using ScanToPDF.Plugin.BarcodeRecognition.Forms;
using ScanToPDFUI.WinForms.Controls;
using QWhale.Editor;

namespace ScanToPDF.Plugin.BarcodeRecognition
{
    /// <summary>
    /// BarcodeRecognitionSettingsPage provides a user interface for the barcode recognition settings.
    /// </summary>
    public partial class BarcodeRecognitionSettingsPage : PluginPropertyPageBase<BarcodeRecognitionSettings, PlugInMain>
    {
        #region class variables
        internal System.Collections.Generic.List<ScanToPDF.BarcodeType> bcTypes;
        #endregion

        #region private fields
        private bool startup = true;
        private bool syntaxProcessed = false;
        #endregion

        private ToolTip toolTip = new System.Windows.Forms.ToolTip();
        #region construction / de-construction 

        /// <summary>
        /// Wires the child editors to the scan instance and engine supplier, hooks the multi-pass
        /// events, and attaches SetControlVisibility to all four toggles before seeding two of them
        /// from plugInMain. Because the handlers are attached first, the seeding assignments can
        /// already run SetControlVisibility, and they do so while startup is still true.
        /// </summary>
        public BarcodeRecognitionSettingsPage(PlugInMain plugInMain) : base(plugInMain)
        {
            try
            {
                this.InitializeComponent();
            }
            catch (Exception)
            {
            }

            this.actionScriptTextBox.Initialise(this.plugInMain.ScanToPDFInstance);
            this.autoOrientationRegexTextBox.Initialise(this.plugInMain.ScanToPDFInstance);
            this.barcodePassSettingsCtrl.Initialise(this.plugInMain.ScanToPDFInstance);
            this.barcodePassSettingsCtrl.SetEngineSupplier(plugInMain.BarcodeEngineSupplier);
            this.barcodePassSettingsCtrl.SetEditedSettings(this.editedSettings);
            // Deactivate flushes the pass being left and Activate loads the pass being entered, so
            // the single pass editor below always reflects the pass selected in the list.
            this.multiPassUserControl.Activate += new EventHandler<MultiPassEventArgs>(this.ActivatePass);
            this.multiPassUserControl.Deactivate += new EventHandler<MultiPassEventArgs>(this.DeactivatePass);
            this.multiPassUserControl.Enable += new EventHandler<MultiPassEventArgs>(this.EnablePass);
            this.multiPassUserControl.Disable += new EventHandler<MultiPassEventArgs>(this.DisablePass);
            freeModeToggleSwitch.CheckedChanged += new EventHandler(SetControlVisibility);
            autoOrientationOnBarcodePageToggleSwitch.CheckedChanged += new EventHandler(SetControlVisibility);
            multiPassToggleSwitch.CheckedChanged += new EventHandler(SetControlVisibility);
            repeatBarcodeToggleSwitch.CheckedChanged += new EventHandler(SetControlVisibility);
            // The explicit SetControlVisibility call below makes the starting layout independent
            // of whether these assignments raise CheckedChanged.
            freeModeToggleSwitch.Checked = this.plugInMain.FreeMode;
            multiPassToggleSwitch.Checked = this.plugInMain.MultiPassMode;
            // Fixing the splitter keeps the pass list at its designer height of 90 pixels.
            multiPassSplitContainer.IsSplitterFixed = true;
            SetControlVisibility(this, null);
            // This box stays hidden, yet LoadData and FlushData still carry its value through
            // unchanged.
            showBarcodeZoneCheckBox.Visible = false;
            this.toolTip.InitialDelay = 1000;
            this.toolTip.ShowAlways = true;
            // startup is cleared only after this line, so any SetControlVisibility run during
            // construction leaves the pass index alone.
            this.multiPassUserControl.CurrentIndex = 0;
            this.startup = false;
        }
        #endregion

        #region public / protected methods 

        #region language dependency

        /// <summary>
        /// LoadLanguageDependentResources retrieves language dependent resources.
        /// </summary>
        /// <param name="localiser"></param>
        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
            // The base class runs first; a null localiser leaves every text on this page
            // unchanged.
            base.LoadLanguageDependentResources(localiser);

            if (localiser != null)
            {
                this.multiPassLabel.Text = localiser.ResourceString("BarcodeRecognition.MultiPass.Text");
                this.multiPassToggleSwitch.LoadLanguageDependentResources(localiser);
                this.freeModeToggleLabel.Text = localiser.ResourceString("BarcodeRecognition.FreeMode.Text");
                this.freeModeLabel.Text = localiser.ResourceString("BarcodeRecognition.FreeMode.Description");
                this.freeModeToggleSwitch.LoadLanguageDependentResources(localiser);

                this.recognitionTabPage.Text =
                    localiser.ResourceString("BarcodeRecognition.Recognition.Text");
                this.actionScriptTabPage.Text =
                    localiser.ResourceString("BarcodeRecognition.ActionScript.Text");
                this.uiTabPage.Text =
                    localiser.ResourceString("Standard.UI.Text");
                this.showEditBarcodesOnViewMenu.Text =
                    localiser.ResourceString("BarcodeRecognition.ShowEditBarcodes.Text");
                this.allowBarcodeEditingCheckBox.Text =
                    localiser.ResourceString("BarcodeRecognition.AllowBarcodeEdit.Text");
                this.showBarcodeZoneCheckBox.Text =
                    localiser.ResourceString("BarcodeRecognition.ShowBarcodeZone.Text");
                this.autoOrientationTabPage.Text =
                    localiser.ResourceString("BarcodeRecognition.AutoOrientation.Text");
                this.autoOrientationOnBarcodePageLabel.Text =
                    localiser.ResourceString("BarcodeRecognition.AutoOrientationOnBarcodePage.Text");
                this.autoOrientationOnSubsequentPagesCheckBox.Text =
                    localiser.ResourceString("BarcodeRecognition.AutoOrientationOnSubsequentPages.Text");
                this.autoOrientationBarcodeTypesLabel.Text =
                    localiser.ResourceString("BarcodeRecognition.BarcodeTypes.Text");
                this.autoOrientationRegexLabel.Text =
                    localiser.ResourceString("BarcodeRecognition.AutoOrientationRequiredRegex.Text");

                this.repeaterTabPage.Text =
                    localiser.ResourceString("BarcodeRecognition.Repeater.Text");
                this.repeatBarcodeLabel.Text =
                    localiser.ResourceString("BarcodeRecognition.RepeatBarcode.Text");
                // The tooltip is attached only when the resource is non-empty, and it goes on both
                // the label and the switch so that hovering over either one shows it.
                var tooltip = localiser.ResourceString("BarcodeRecognition.RepeatBarcode.Tooltip");
                if (!string.IsNullOrEmpty(tooltip))
                {
                    this.toolTip.SetToolTip(this.repeatBarcodeLabel, tooltip);
                    this.toolTip.SetToolTip(this.repeatBarcodeToggleSwitch, tooltip);
                }

                this.repeatBarcodeMaxCountLabel.Text =
                    localiser.ResourceString("BarcodeRecognition.RepeatBarcodeMax.Text");
                this.autoOrientationOnBarcodePageToggleSwitch.LoadLanguageDependentResources(localiser);
                this.repeatBarcodeToggleSwitch.LoadLanguageDependentResources(localiser);

                this.barcodePassSettingsCtrl.LoadLanguageDependentResources(localiser);
                this.multiPassUserControl.LoadLanguageDependentResources(localiser);
            }
        }

        #endregion

        #region event handlers


        /// <summary>
        /// Rerun because several Enabled states in SetControlVisibility combine the toggles with
        /// IsDisabled.
        /// </summary>
        public override void OnDisabledChanged(bool disabled)
        {
            base.OnDisabledChanged(disabled);

            this.SetControlVisibility(this, null);
        }

        /// <summary>
        /// LoadData loads the edited settings into the control's current state.
        /// </summary>
        public override void LoadData()
        {
            base.LoadData();

            // MultiPass is set on both the toggle and the pass editor before any pass is loaded.
            // With multi-pass off, the index is forced to 0 so that only the first pass is shown.
            this.multiPassToggleSwitch.Checked = this.editedSettings.MultiPass;
            this.barcodePassSettingsCtrl.MultiPass = this.editedSettings.MultiPass;
            if (!this.barcodePassSettingsCtrl.MultiPass)
            {
                this.multiPassUserControl.CurrentIndex = 0;
            }
            this.barcodePassSettingsCtrl.LoadData(this.plugInMain, this.multiPassUserControl.CurrentIndex);
            this.actionScriptTextBox.Text = this.editedSettings.ActionScript;
            repeatBarcodeToggleSwitch.Checked = this.editedSettings.RepeatBarcodeOnSubsequentPages;
            // The stored value must lie within the control's range, which is 0 to 10 here
            // (designer Maximum 10, default Minimum 0). The NumericUpDown.Value setter throws
            // ArgumentOutOfRangeException for anything outside that range.
            repeatBarcodeMaxCountNumericUpDown.Value = this.editedSettings.RepeatBarcodeOnSubsequentPagesMax;

            this.showEditBarcodesOnViewMenu.Checked = this.editedSettings.ShowEditBarcodesOnViewMenu;
            allowBarcodeEditingCheckBox.Checked = this.editedSettings.AllowBarcodeEditing;
            this.showBarcodeZoneCheckBox.Checked = this.editedSettings.ShowBarcodeZone;

            autoOrientationOnBarcodePageToggleSwitch.Checked = this.editedSettings.AutoOrientationOnBarcodePage;
            this.autoOrientationOnSubsequentPagesCheckBox.Checked = this.editedSettings.AutoOrientationOnSubsequentPages;

            // Maps each DTK barcode type other than 0 to its localised name, looked up under
            // "BarcodeRecognition.BC." followed by the enum's string form. For a type named X, the
            // key is "BarcodeRecognition.BC.X". A duplicate type would make Add throw, and the
            // catch then ends the loop early.
            IDictionary<BarcodeType, string> sourceList = new Dictionary<BarcodeType, string>();

            try
            {
                foreach (var barcodeType in plugInMain.GetListOfPossibleBarcodeType(false, BarcodeEngineType.DTK))
                {
                    if (barcodeType != 0)
                    {
                        var val = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString(
                            "BarcodeRecognition.BC." + barcodeType);
                        sourceList.Add(barcodeType, val);
                    }
                }

            }
            catch (Exception) { }

            try
            {
                // SetComboBox and GetBarcodeTypeEnabled cast every item to
                // KeyValuePair<BarcodeType, string>, so the list must hold those pairs.
                // DisplayMember shows the localised name and ValueMember carries the type.
                WinformsHelper.LoadListControl<BarcodeType>(
                    autoOrientationBarcodeTypeComboBox, sourceList,
                    null, false);
                this.autoOrientationBarcodeTypeComboBox.DisplayMember = "Value";
                this.autoOrientationBarcodeTypeComboBox.ValueMember = "Key";
            }
            catch (Exception) { }

            List<BarcodeType> types;
            // The engine exists only to report its supported types, and the using block disposes
            // it as soon as they are read.
            using (IBarcodeRecognitionEngine typesEngine = BarcodeEngineFactory.Create(plugInMain, BarcodeEngineType.DTK))
                types = typesEngine.SupportedBarcodeTypes(true);
            // The supported types decide which items can be ticked. Stored types that the engine
            // does not list end up Indeterminate.
            this.SetComboBox(types, this.autoOrientationBarcodeTypeComboBox, this.editedSettings.RequiredTypesForAutoOrientation);

            this.autoOrientationRegexTextBox.Text = this.editedSettings.RequiredRegexMatchForAutoOrientation;
        }

        /// <summary>
        /// FlushData writes the user interface state to the edited settings.
        /// </summary>
        public override void FlushData()
        {
            base.FlushData();

            this.editedSettings.MultiPass = this.multiPassToggleSwitch.Checked;
            // The pass editor writes back the pass it is currently showing. Other passes were
            // already flushed by DeactivatePass when the user left them.
            this.barcodePassSettingsCtrl.FlushData(this.plugInMain);
            this.editedSettings.ActionScript = this.actionScriptTextBox.Text;
            this.editedSettings.RepeatBarcodeOnSubsequentPages = repeatBarcodeToggleSwitch.Checked;
            // The control's range of 0 to 10 fits int. The cast drops any fractional part.
            this.editedSettings.RepeatBarcodeOnSubsequentPagesMax = (int)repeatBarcodeMaxCountNumericUpDown.Value;

            this.editedSettings.ShowEditBarcodesOnViewMenu = showEditBarcodesOnViewMenu.Checked;
            this.editedSettings.AllowBarcodeEditing = allowBarcodeEditingCheckBox.Checked;
            this.editedSettings.ShowBarcodeZone = this.showBarcodeZoneCheckBox.Checked;

            this.editedSettings.AutoOrientationOnBarcodePage = autoOrientationOnBarcodePageToggleSwitch.Checked;
            this.editedSettings.AutoOrientationOnSubsequentPages = this.autoOrientationOnSubsequentPagesCheckBox.Checked;
            // Only items in the Checked state count, so Indeterminate types are cleared from the
            // setting on every flush.
            this.editedSettings.RequiredTypesForAutoOrientation =
                this.GetBarcodeTypeEnabled(this.autoOrientationBarcodeTypeComboBox);
            this.editedSettings.RequiredRegexMatchForAutoOrientation = this.autoOrientationRegexTextBox.Text;
        }

        /// <summary>
        /// Set the check states of the check list box control from a list of BarcodeTypes
        /// </summary>
        /// <param name="bcTypes">
        /// List of possible barcode types
        /// </param>
        /// <param name="checkedListBoxEx">
        /// The control to be loaded.
        /// </param>
        /// <param name="bcType">
        /// The selected barcode type.
        /// </param>
        private void SetComboBox(List<BarcodeType> bcTypes, CheckedListBoxEx checkedListBoxEx, BarcodeType bcType)
        {
            // For each list item: unsupported keys become Indeterminate, and supported keys become
            // Checked when they share any bit with bcType. Example: bcType = A|C gives item A
            // Checked, item B Unchecked, and an unsupported D Indeterminate.
            for (var idx = 0; idx < checkedListBoxEx.Items.Count; idx++)
            {
                KeyValuePair<BarcodeType, string> kvp = (KeyValuePair<BarcodeType, string>)checkedListBoxEx.Items[idx];
                var state = CheckState.Indeterminate;
                if (bcTypes.Contains(kvp.Key))
                {
                    state = (0 == (bcType & kvp.Key)) ? CheckState.Unchecked : CheckState.Checked;
                }
                checkedListBoxEx.SetItemCheckState(idx, state);
            }
        }

        private BarcodeType GetBarcodeTypeEnabled(CheckedListBoxEx checkedListBoxEx)
        {
            // ORs together the keys of the Checked items. An empty list, or one with nothing
            // checked, returns 0. Example: A Checked, B Unchecked, D Indeterminate gives A.
            BarcodeType rv = 0;
            for (int idx = 0; idx < checkedListBoxEx.Items.Count; idx++)
            {
                if (checkedListBoxEx.GetItemCheckState(idx) == CheckState.Checked)
                {
                    KeyValuePair<BarcodeType, string> kvp = (KeyValuePair<BarcodeType, string>)checkedListBoxEx.Items[idx];
                    rv = rv | kvp.Key;
                }
            }
            return rv;
        }


        private void ActivatePass(object sender, MultiPassEventArgs e)
        {
            // Loads the newly selected pass's settings into the shared editor.
            this.barcodePassSettingsCtrl.LoadData(this.plugInMain, e.Index);
        }

        private void DeactivatePass(object sender, MultiPassEventArgs e)
        {
            // Saves the editor's contents into the pass identified by e.Index before another pass
            // replaces it.
            this.barcodePassSettingsCtrl.FlushData(this.plugInMain, e.Index);
        }

        private void EnablePass(object sender, MultiPassEventArgs e)
        {
            // The pass is taken from the control's CurrentIndex. When no pass-specific settings
            // come back, only the editor's Enabled state changes.
            var params1 = this.editedSettings.GetPassSpecificBarcodeRecognitionSettings(
                this.multiPassUserControl.CurrentIndex, false);
            if (params1 != null)
            {
                params1.Enabled = true;
            }

            this.barcodePassSettingsCtrl.Enabled = true;
        }

        private void DisablePass(object sender, MultiPassEventArgs e)
        {
            // Mirror of EnablePass: it clears the pass's Enabled flag when the settings exist and
            // always greys out the editor.
            var params1 = this.editedSettings.GetPassSpecificBarcodeRecognitionSettings(
                this.multiPassUserControl.CurrentIndex, false);
            if (params1 != null)
            {
                params1.Enabled = false;
            }

            this.barcodePassSettingsCtrl.Enabled = false;
        }

        private void SetControlVisibility(object sender, EventArgs e)
        {
            var freeMode = this.freeModeToggleSwitch.Checked;
            var multiPass = this.multiPassToggleSwitch.Checked;
            var repeatBarcode = this.repeatBarcodeToggleSwitch.Checked;
            this.freeModeLabel.Visible = freeMode;

            // Turning multi-pass off after construction snaps the list back to pass 0 and reloads
            // it, so the single-pass editor never keeps showing a later pass. Nothing happens when
            // the index is already 0 or when construction is still running.
            if (!multiPass && !this.startup && this.multiPassUserControl.CurrentIndex != 0)
            {
                this.multiPassUserControl.SetCurrentIndex(0);
                this.barcodePassSettingsCtrl.LoadData(this.plugInMain, 0);
            }

            this.barcodePassSettingsCtrl.MultiPass = multiPass;
            // With multi-pass off, the pass list panel collapses and the pass editor fills the
            // tab.
            this.multiPassSplitContainer.Panel1Collapsed = !multiPass;
            // Free mode hides the multi-pass switch and the whole options tab control. Each
            // Enabled state also requires that the page is not disabled.
            this.multiPassLabel.Visible = !freeMode;
            this.multiPassLabel.Enabled = !freeMode && !this.IsDisabled;
            this.multiPassToggleSwitch.Visible = !freeMode;
            this.multiPassToggleSwitch.Enabled = !freeMode && !this.IsDisabled;

            this.bcOptionsTabControl.Visible = !freeMode;
            this.bcOptionsTabControl.Enabled = !freeMode && !this.IsDisabled;
            this.multiPassUserControl.Visible = !freeMode;
            this.multiPassUserControl.Enabled = !freeMode && !this.IsDisabled;

            // The auto-orientation sub-controls follow their toggle only outside free mode. In
            // free mode they keep their last state, hidden along with the tab control.
            if (!freeMode)
            {
                var autoOrientation = this.autoOrientationOnBarcodePageToggleSwitch.Checked;
                this.autoOrientationOnSubsequentPagesCheckBox.Enabled = autoOrientation;
                this.autoOrientationBarcodeTypesLabel.Enabled = autoOrientation;
                this.autoOrientationBarcodeTypeComboBox.Enabled = autoOrientation;
                this.autoOrientationRegexLabel.Enabled = autoOrientation;
                this.autoOrientationRegexTextBox.Enabled = autoOrientation;
            }

            // The maximum repeat count can be edited only while repeating is on, whatever the free
            // mode state.
            this.repeatBarcodeMaxCountLabel.Enabled = repeatBarcode;
            this.repeatBarcodeMaxCountNumericUpDown.Enabled = repeatBarcode;
        }

        #endregion

        private void zoneSelectButton_Click(object sender, EventArgs e)
        {

        }

        private void bcOptionsTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tab index 2 is the auto-orientation page, going by the order the tabs are added. The
            // flag is set the first time it is selected and never cleared.
            if (this.bcOptionsTabControl.SelectedIndex == 2 && !this.syntaxProcessed)
            {
                this.syntaxProcessed = true;
            }
        }

        #endregion
        
        /// <summary>
        /// OnApply stores the free mode state on the plug-in and applies the settings.
        /// </summary>
        public override void OnApply()
        {
            // Free mode lives on plugInMain rather than in editedSettings, and FlushData does not
            // touch it. It is stored here before the base class applies the settings.
            this.plugInMain.FreeMode = freeModeToggleSwitch.Checked;
            base.OnApply();
        }

    }
}
