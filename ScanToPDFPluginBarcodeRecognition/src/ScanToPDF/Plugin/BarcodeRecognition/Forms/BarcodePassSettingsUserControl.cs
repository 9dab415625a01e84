/*
 * Edits the recognition settings of one barcode pass by moving values between the designer
 * controls and a BarcodeRecognitionParameters object. The object is taken from the
 * BarcodeRecognitionSettings held in editedSettings. LoadData copies a pass into the controls, and
 * FlushData copies the controls back into the same settings object. The shared state is
 * editedSettings, CurrentPassIndex and barcodeEngineSupplier. Call SetEditedSettings before
 * LoadData or FlushData, because both return at once while it is null. Call SetEngineSupplier and
 * LoadLanguageDependentResources before LoadData, because they decide which barcode types are
 * offered, which controls are enabled and what the combo boxes and pass label show. Direction and
 * positioning flags map bit for bit onto their grids of toggle-style check boxes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Vallator.Core.Localisation;
using ScanToPDF;
using ScanToPDF.UI;

namespace ScanToPDF.Plugin.BarcodeRecognition.Forms
{
    public partial class BarcodePassSettingsUserControl : UserControl
    {
        /// <summary>
        /// Host instance stored by Initialise, which also passes it to the regex editor.
        /// </summary>
        private IScanToPDF ScanToPDFInstance;
        /// <summary>
        /// Keys fix the entries of onTimeoutProceedWithComboBox, and LoadLanguageDependentResources
        /// fills in their display texts before the combo is rebound.
        /// </summary>
        private readonly IDictionary<OnTimeoutProceedWithAction, string> onErrorProceedWithActionValueDictionary;
        /// <summary>
        /// Keys fix the entries of quietZoneSizeComboBox, and LoadLanguageDependentResources fills
        /// in their display texts.
        /// </summary>
        private readonly IDictionary<QuietZoneSizesEnum, string> quietZoneSizeValueDictionary;
        /// <summary>
        /// Settings object that LoadData reads and FlushData writes. While it is null, both methods
        /// return without touching controls or data.
        /// </summary>
        private BarcodeRecognitionSettings editedSettings;
        /// <summary>
        /// Set by SetEngineSupplier. It decides which controls are enabled, which barcode types
        /// LoadPassSpecificData offers, and the text of engineLabel.
        /// </summary>
        private BarcodeEngineType barcodeEngineSupplier;
        /// <summary>
        /// Built in code rather than by the designer. Its Checked state enables
        /// advancedOptionsPanel and is saved as UseAdvancedParameters.
        /// </summary>
        private ScanToPDFUI.WinForms.Controls.ToggleSwitch advancedModeToggleSwitch;
        /// <summary>
        /// Format string with one placeholder for the 1-based pass number. It stays null until
        /// LoadLanguageDependentResources runs, and until then LoadPassSpecificData leaves
        /// labelOnOff as it is.
        /// </summary>
        private string currentPassString;
        /// <summary>
        /// Backing field for MultiPass. The setter also updates layout and the enabled state of the
        /// tabs.
        /// </summary>
        private bool _multiPass;
        /// <summary>
        /// Created anew on each LoadLanguageDependentResources call. The previous instance is
        /// disposed first, and Dispose releases the last one.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip;

        /// <summary>
        /// Zero-based index of the pass last loaded. The one-argument FlushData writes back to this
        /// index.
        /// </summary>
        internal int CurrentPassIndex { get; private set; }

        /// <summary>
        /// Must be called before LoadData or FlushData, because FlushData writes the edited values
        /// into exactly this object.
        /// </summary>
        public void SetEditedSettings(BarcodeRecognitionSettings barcodeRecognitionSettings)
        {
            editedSettings = barcodeRecognitionSettings;
        }

        /// <summary>
        /// Hooks shared handlers so that icons and enabled states follow the check states, and adds
        /// the advanced toggle. The two dictionaries start with keys only.
        /// </summary>
        public BarcodePassSettingsUserControl()
        {
            InitializeComponent();
            CurrentPassIndex = 0;

            // Lets both parameter pages scroll when the control is smaller than their laid-out
            // content.
            bcParamsTabPage.AutoScroll = true;
            advancedTabPage.AutoScroll = true;

            // All four direction buttons share one handler, which picks the arrow image from the
            // sender's Name.
            directionTopToBottomCheckBox.CheckedChanged += DirectionCheckedChanged;
            directionBottomToTopCheckBox.CheckedChanged += DirectionCheckedChanged;
            directionLeftToRightCheckBox.CheckedChanged += DirectionCheckedChanged;
            directionRightToLeftCheckBox.CheckedChanged += DirectionCheckedChanged;

            //Positioning
            topLeftCheckBox.CheckedChanged += PositioningCheckedChanged;
            topCenterCheckBox.CheckedChanged += PositioningCheckedChanged;
            topRightCheckBox.CheckedChanged += PositioningCheckedChanged;
            middleLeftCheckBox.CheckedChanged += PositioningCheckedChanged;
            middleCenterCheckBox.CheckedChanged += PositioningCheckedChanged;
            middleRightCheckBox.CheckedChanged += PositioningCheckedChanged;
            bottomLeftCheckBox.CheckedChanged += PositioningCheckedChanged;
            bottomCenterCheckBox.CheckedChanged += PositioningCheckedChanged;
            bottomRightCheckBox.CheckedChanged += PositioningCheckedChanged;

            // All four threshold radios share one handler. A switch fires it for the radio losing
            // its check and again for the one gaining it, and the final call sees the new state.
            thresholdAutomaticRadioButton.CheckedChanged += ThresholdModeRadioButtonCheckedChanged;
            thresholdAdaptiveRadioButton.CheckedChanged += ThresholdModeRadioButtonCheckedChanged;
            thresholdFixedRadioButton.CheckedChanged += ThresholdModeRadioButtonCheckedChanged;
            thresholdMultipleRadioButton.CheckedChanged += ThresholdModeRadioButtonCheckedChanged;

            // Added to the flow panel after the designer's label, so it lines up to the right of
            // that label.
            advancedModeToggleSwitch = new ScanToPDFUI.WinForms.Controls.ToggleSwitch()
            {
                Checked = false,
                Location = new System.Drawing.Point(0, 0),
                Name = "advancedModeToggleSwitch",
                TabIndex = 1,
                TabStop = true,
                UseVisualStyleBackColor = true
            };
            // After this, flipping the switch runs SetAdvancedFrame, which enables or disables the
            // whole advanced options panel.
            advancedToggleSwitchFlowLayoutPanel.Controls.Add(advancedModeToggleSwitch);
            ((CheckBox)advancedModeToggleSwitch).CheckedChanged += (s, e) => { SetAdvancedFrame(); };

            // Only the keys are fixed here. LoadLanguageDependentResources replaces each text with
            // its localised wording.
            quietZoneSizeValueDictionary = new Dictionary<QuietZoneSizesEnum, string>()
            {
                {QuietZoneSizesEnum.Normal, string.Empty},
                {QuietZoneSizesEnum.Large, string.Empty},
                {QuietZoneSizesEnum.Small, string.Empty},
                {QuietZoneSizesEnum.ExtraSmall, string.Empty}
            };

            onErrorProceedWithActionValueDictionary = new Dictionary<OnTimeoutProceedWithAction, string>()
            {
                {OnTimeoutProceedWithAction.Proceed, string.Empty},
                {OnTimeoutProceedWithAction.Stop, string.Empty},
                {OnTimeoutProceedWithAction.ErrorCase, string.Empty}
            };

            // In multi-pass mode the tabs are usable only while this pass is switched on. In
            // single-pass mode they are always usable. The MultiPass setter applies the same rule,
            // so the two must change together.
            passToggleSwitch.CheckedChanged += (sender, e) =>
                barcodePassTabControl.Enabled = !MultiPass || passToggleSwitch.Checked;

            // Timeout range is 0 to 60. LoadPassSpecificData assigns RecognitionTimeout directly,
            // and the NumericUpDown setter throws ArgumentOutOfRangeException for a value outside
            // this range.
            timeoutNumericUpDown.Minimum = 0;
            timeoutNumericUpDown.Maximum = 60;
        }

        /// <summary>
        /// Shows an arrow while a direction button is checked and clears it when unchecked. Because
        /// the case is chosen by control Name, renaming a designer control drops its icon.
        /// </summary>
        private void DirectionCheckedChanged(object sender, EventArgs e)
        {
            var checkBox = (CheckBox)sender;
            switch (checkBox.Name)
            {
                case "directionTopToBottomCheckBox":
                    checkBox.Image = checkBox.Checked ? global::ScanToPDF.Plugin.BarcodeRecognition.Properties.Resources.Down_32x32 : null;
                    break;
                case "directionLeftToRightCheckBox":
                    checkBox.Image = checkBox.Checked ? global::ScanToPDF.Plugin.BarcodeRecognition.Properties.Resources.Right_32x32 : null;
                    break;
                case "directionRightToLeftCheckBox":
                    checkBox.Image = checkBox.Checked ? global::ScanToPDF.Plugin.BarcodeRecognition.Properties.Resources.Left_32x32 : null;
                    break;
                case "directionBottomToTopCheckBox":
                    checkBox.Image = checkBox.Checked ? global::ScanToPDF.Plugin.BarcodeRecognition.Properties.Resources.Up_32x32 : null;
                    break;
            }
        }

        /// <summary>
        /// Each of the nine positioning cells shows the same OK image while checked and none when
        /// unchecked.
        /// </summary>
        private void PositioningCheckedChanged(object sender, EventArgs e)
        {
            var checkBox = (CheckBox)sender;
            checkBox.Image = checkBox.Checked ? global::ScanToPDF.Plugin.BarcodeRecognition.Properties.Resources.OK_32x32 : null;
        }

        /// <summary>
        /// Keeps the host and hands it to the regex editor, which needs it before use.
        /// </summary>
        internal void Initialise(IScanToPDF scanToPDFInstance)
        {
            ScanToPDFInstance = scanToPDFInstance;
            regexCaptureTextBox.Initialise(scanToPDFInstance);
        }

        /// <summary>
        /// The components container disposes what was registered with it, such as the regex editor.
        /// The toggle and tooltip are created outside the designer, so they are released here. The
        /// null checks cover a tooltip that was never created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                advancedModeToggleSwitch?.Dispose();
                toolTip?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies three rules by engine: some features are off only for GdPicture, some are on
        /// only for DTK, and the TBR code is shown only for ClearImage. For example, with GdPicture
        /// the error check, barcode count, direction grid and granularity are disabled. The quiet
        /// zone, threshold and timeout controls are then disabled as well, since the engine is not
        /// DTK. The threshold number fields are governed separately by SetThresholdCtrls.
        /// </summary>
        public void SetEngineSupplier(BarcodeEngineType barcodeEngineType)
        {
            barcodeEngineSupplier = barcodeEngineType;

            // Features disabled only for the GdPicture engine.
            errorCheckCheckBox.Enabled = barcodeEngineSupplier != BarcodeEngineType.GdPicture;
            allowMissingStartStopMarkerCheckBox.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;
            noRequestedLabel.Enabled = barcodeEngineSupplier != BarcodeEngineType.GdPicture;
            noRequestedNumericUpDown.Enabled = barcodeEngineSupplier != BarcodeEngineType.GdPicture;
            barcodeDirectionLabel.Enabled = barcodeEngineSupplier != BarcodeEngineType.GdPicture;
            barcodeDirectionTableLayoutPanel.Enabled = barcodeEngineSupplier != BarcodeEngineType.GdPicture;
            granularityLabel.Enabled = barcodeEngineSupplier != BarcodeEngineType.GdPicture;
            granularityNumericUpDown.Enabled = barcodeEngineSupplier != BarcodeEngineType.GdPicture;

            // Features enabled only for the DTK engine. The advanced panel's own Enabled state can
            // still disable these controls as its children.
            quietZoneSizeLabel.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;
            quietZoneSizeComboBox.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;
            thresholdAutomaticRadioButton.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;
            thresholdAdaptiveRadioButton.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;
            thresholdFixedRadioButton.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;
            thresholdMultipleRadioButton.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;
            timeOutLabel.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;
            timeoutNumericUpDown.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;
            onTimeoutProceedWithLabel.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;
            onTimeoutProceedWithComboBox.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;

            erodeSizeLabel.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;
            erodeSizeNumericUpDown.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;
            dilateSizeLabel.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;
            dilateSizeNumericUpDown.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;
            despeckleSizeLabel.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;
            despeckleSizeNumericUpDown.Enabled = barcodeEngineSupplier == BarcodeEngineType.DTK;

            // The TBR code field is hidden as well as disabled for every engine other than
            // ClearImage.
            tbrCodeNumericUpDown.Enabled = barcodeEngineSupplier == BarcodeEngineType.ClearImage;
            tbrCodeNumericUpDown.Visible = barcodeEngineSupplier == BarcodeEngineType.ClearImage;
            tbrCodeLabel.Enabled = barcodeEngineSupplier == BarcodeEngineType.ClearImage;
            tbrCodeLabel.Visible = barcodeEngineSupplier == BarcodeEngineType.ClearImage;
        }

        /// <summary>
        /// Sets all visible texts and rebuilds the tooltip. It also rebinds both combo boxes with
        /// localised texts while keeping their current selection. It can run again on a language
        /// change, which is why selections and the tooltip are carried over or replaced.
        /// </summary>
        public void LoadLanguageDependentResources(ILocaliser localiser)
        {
            passToggleSwitch.LoadLanguageDependentResources(localiser);

            // LoadPassSpecificData formats this with CurrentPassIndex + 1, so index 2 shows "Pass:
            // 3".
            currentPassString = "Pass: {0}";
            bcParamsTabPage.Text = localiser.ResourceString("BarcodeRecognition.Barcode.Text");
            advancedTabPage.Text = localiser.ResourceString("BarcodeRecognition.AdvancedTab.Text");
            regexCaptureTabPage.Text = localiser.ResourceString("BarcodeRecognition.RegexCapture.Text");

            descriptionLabel.Text = localiser.ResourceString("BarcodeRecognition.PassDescription.Text");
            noRequestedLabel.Text = localiser.ResourceString("BarcodeRecognition.NumberOfBarcodeRequested.Text");
            barcodeTypesLabel.Text = localiser.ResourceString("BarcodeRecognition.BarcodeTypes.Text");
            barcodeDirectionLabel.Text = localiser.ResourceString("BarcodeRecognition.BarcodeDirection.Text");
            positioningLabel.Text = localiser.ResourceString("BarcodeRecognition.BarcodePositioning.Text");
            granularityLabel.Text = localiser.ResourceString("BarcodeRecognition.Granularity.Text");
            thresholdAutomaticRadioButton.Text = localiser.ResourceString("BarcodeRecognition.AutomaticThreshold.Text");
            thresholdAdaptiveRadioButton.Text = localiser.ResourceString("BarcodeRecognition.AdaptiveThreshold.Text");
            thresholdFixedRadioButton.Text = localiser.ResourceString("BarcodeRecognition.FixedThreshold.Text");
            thresholdMultipleRadioButton.Text = localiser.ResourceString("BarcodeRecognition.MultipleThreshold.Text");
            thresholdLevelLabel.Text = localiser.ResourceString("BarcodeRecognition.ThresholdLevel.Text");
            thresholdCountLabel.Text = localiser.ResourceString("BarcodeRecognition.ThresholdCount.Text");
            thresholdStepLabel.Text = localiser.ResourceString("BarcodeRecognition.ThresholdStep.Text");

            quietZoneSizeValueDictionary[QuietZoneSizesEnum.Normal] = localiser.ResourceString("BarcodeRecognition.QuietZoneSize.Normal");
            quietZoneSizeValueDictionary[QuietZoneSizesEnum.Large] = localiser.ResourceString("BarcodeRecognition.QuietZoneSize.Large");
            quietZoneSizeValueDictionary[QuietZoneSizesEnum.Small] = localiser.ResourceString("BarcodeRecognition.QuietZoneSize.Small");
            quietZoneSizeValueDictionary[QuietZoneSizesEnum.ExtraSmall] = localiser.ResourceString("BarcodeRecognition.QuietZoneSize.ExtraSmall");
            quietZoneSizeLabel.Text = localiser.ResourceString("BarcodeRecognition.QuietZoneSize.Text");
            // Keeps the user's choice across a language change. For example, Small stays selected
            // after the rebind, and Normal is used when nothing is selected yet.
            var selectedQuietZoneSize = QuietZoneSizesEnum.Normal;
            if (quietZoneSizeComboBox.SelectedValue != null)
            {
                // If SelectedValue is not a QuietZoneSizesEnum, for example before the combo was
                // first bound, the cast fails and Normal is kept.
                try { selectedQuietZoneSize = (QuietZoneSizesEnum)quietZoneSizeComboBox.SelectedValue; } catch { }
            }
            // Rebinds the combo with the new texts and passes the value to reselect.
            WinformsHelper.LoadListControl(quietZoneSizeComboBox, quietZoneSizeValueDictionary, selectedQuietZoneSize);

            errorCheckCheckBox.Text = localiser.ResourceString("BarcodeRecognition.ErrorCheck.Text");
            allowMissingStartStopMarkerCheckBox.Text = localiser.ResourceString("BarcodeRecognition.AllowMissingStartStopMarker.Text");

            regexSinequanonLabel.Text = localiser.ResourceString("BarcodeRecognition.RegexSinequanonLabel.Text");

            timeOutLabel.Text = localiser.ResourceString("BarcodeRecognition.RecognitionTimout.Text");
            onTimeoutProceedWithLabel.Text = localiser.ResourceString("BarcodeRecognition.ProceedWithActionLabel.Text");
            onErrorProceedWithActionValueDictionary[OnTimeoutProceedWithAction.Proceed] = localiser.ResourceString("BarcodeRecognition.ProceedWithAction.Proceed");
            onErrorProceedWithActionValueDictionary[OnTimeoutProceedWithAction.Stop] = localiser.ResourceString("BarcodeRecognition.ProceedWithAction.Stop");
            onErrorProceedWithActionValueDictionary[OnTimeoutProceedWithAction.ErrorCase] = localiser.ResourceString("BarcodeRecognition.ProceedWithAction.ErrorCase");
            // Same carry-over as for the quiet zone. It falls back to Proceed when nothing usable
            // is selected.
            var selectedTimeoutAction = OnTimeoutProceedWithAction.Proceed;
            if (onTimeoutProceedWithComboBox.SelectedValue != null)
            {
                try { selectedTimeoutAction = (OnTimeoutProceedWithAction)onTimeoutProceedWithComboBox.SelectedValue; } catch { }
            }
            WinformsHelper.LoadListControl(onTimeoutProceedWithComboBox, onErrorProceedWithActionValueDictionary, selectedTimeoutAction);

            // The label reuses the advanced tab's title with a colon appended.
            advancedToggleSwitchLabel.Text = localiser.ResourceString("BarcodeRecognition.AdvancedTab.Text") + ":";
            advancedModeToggleSwitch.LoadLanguageDependentResources(localiser);

            cbDilate.Text = localiser.ResourceString("BarcodeRecognition.ImageDilate.Text");
            cbDespeckle.Text = localiser.ResourceString("BarcodeRecognition.ImageDespeckle.Text");
            cbErode.Text = localiser.ResourceString("BarcodeRecognition.ImageErode.Text");
            cbSharp.Text = localiser.ResourceString("BarcodeRecognition.ImageSharpen.Text");
            erodeSizeLabel.Text = localiser.ResourceString("BarcodeRecognition.ImageErodeSize.Text");
            dilateSizeLabel.Text = localiser.ResourceString("BarcodeRecognition.ImageDilateSize.Text");
            despeckleSizeLabel.Text = localiser.ResourceString("BarcodeRecognition.ImageDespeckleSize.Text");
            cbProcessOnlyFile.Text = localiser.ResourceString("BarcodeRecognition.ProcessOnlyFile.Text");
            tbrCodeLabel.Text = localiser.ResourceString("BarcodeRecognition.TBRCode.Text");

            // Disposing before replacing means repeated language loads leave only one tooltip
            // alive. Only the direction buttons get tips, since they show images rather than text.
            toolTip?.Dispose();
            toolTip = new System.Windows.Forms.ToolTip()
            {
                AutoPopDelay = 3000,
                InitialDelay = 500,
                ReshowDelay = 500,
                ShowAlways = true
            };
            toolTip.SetToolTip(directionLeftToRightCheckBox, localiser.ResourceString("BarcodeRecognition.Direction.LeftToRight"));
            toolTip.SetToolTip(directionRightToLeftCheckBox, localiser.ResourceString("BarcodeRecognition.Direction.RightToLeft"));
            toolTip.SetToolTip(directionTopToBottomCheckBox, localiser.ResourceString("BarcodeRecognition.Direction.TopToBottom"));
            toolTip.SetToolTip(directionBottomToTopCheckBox, localiser.ResourceString("BarcodeRecognition.Direction.BottomToTop"));

        }

        /// <summary>
        /// Turning multi-pass off collapses the top panel, hiding the pass label and toggle, and
        /// enables the tabs. For example, setting true while the toggle is off disables the tabs.
        /// </summary>
        public bool MultiPass
        {
            get => _multiPass;
            set
            {
                _multiPass = value;
                barcodeSettingsSplitContainer.Panel1Collapsed = !value;
                passToggleSwitch.Visible = value;
                barcodePassTabControl.Enabled = !value || passToggleSwitch.Checked;
            }
        }

        /// <summary>
        /// Returns without change when no settings are set. For single-pass settings the index is
        /// forced to 0, so LoadData(plugInMain, 3) loads pass 0 and sets CurrentPassIndex to 0. A
        /// null pass still updates the engine label, ProcessOnlyFile and the advanced panel.
        /// </summary>
        public void LoadData(PlugInMain plugInMain, int index)
        {
            if (editedSettings == null) { return; }
            if (!editedSettings.MultiPass)
            { index = 0; }
            CurrentPassIndex = index;

            var passParams = editedSettings.GetPassSpecificBarcodeRecognitionSettings(index, true);
            if (passParams != null)
                LoadPassSpecificData(plugInMain, passParams);

            engineLabel.Text = barcodeEngineSupplier.ToString();
            cbProcessOnlyFile.Checked = editedSettings.ProcessOnlyFile;
            // Setting the toggle's Checked to its current value raises no CheckedChanged, so the
            // panel's enabled state is synced explicitly here.
            SetAdvancedFrame();
        }

        /// <summary>
        /// Fills every pass control from passParams. The barcode type list is rebuilt before the
        /// stored types are applied to it, and check changes fire the icon and threshold handlers
        /// as they are made.
        /// </summary>
        private void LoadPassSpecificData(PlugInMain plugInMain, BarcodeRecognitionParameters passParams)
        {
            if (!string.IsNullOrEmpty(currentPassString))
                labelOnOff.Text = string.Format(currentPassString, CurrentPassIndex + 1);
           
            // In single-pass mode the toggle is forced on. The tabs therefore stay enabled, and
            // FlushPassSpecificData saves Enabled as true.
            passToggleSwitch.Checked = !MultiPass || passParams.Enabled;
            descriptionTextBox.Text = passParams.Description;
            IDictionary<BarcodeType, string> barcodeTypes = new Dictionary<BarcodeType, string>();
            try
            {
                // Builds a type-to-text map from the engine's possible types, with one localised
                // key per type. Any exception in this block, such as Add rejecting a repeated key,
                // leaves the list as it was before.
                var possibleBarcodes = plugInMain.GetListOfPossibleBarcodeType(false, barcodeEngineSupplier);
                foreach (var possibleBarcode in possibleBarcodes)
                {
                    // None is the empty starting value that GetBarcodeTypeEnabled combines into,
                    // so it is never offered as a choice.
                    if (possibleBarcode == BarcodeType.None) continue;
                    var loString = plugInMain.ScanToPDFInstance.Localiser.ResourceString($"BarcodeRecognition.BC.{possibleBarcode}");
                    barcodeTypes.Add(possibleBarcode, loString);
                }

                WinformsHelper.LoadListControl(barcodeTypeComboBox, barcodeTypes);
                // Items are KeyValuePair<BarcodeType, string>, showing Value and returning Key.
                // GetBarcodeTypeEnabled casts items back to this exact type.
                barcodeTypeComboBox.DisplayMember = "Value";
                barcodeTypeComboBox.ValueMember = "Key";
            }
            catch
            {
                // ignored
            }
            // Applies the stored BarcodeType flags to the list. This call sits outside the try, so
            // its errors are not swallowed.
            PlugInMain.SetComboBox(plugInMain.GetListOfPossibleBarcodeType(false, barcodeEngineSupplier), barcodeTypeComboBox, passParams.BarcodeType);
            try
            {
                // Range is 0 to 10. A stored count outside it throws, and the catch leaves the
                // previous value in place.
                noRequestedNumericUpDown.Value = passParams.NumberOfBarcodeRequested;
            }
            catch
            {
                // ignored
            }

            // Each flag bit checks one button. For example, TopToBottom|LeftToRight checks two
            // buttons, whose handlers show the down and right arrows.
            directionTopToBottomCheckBox.Checked = (passParams.BarcodeDirection & BarcodeDirection.TopToBottom) != 0;
            directionBottomToTopCheckBox.Checked = (passParams.BarcodeDirection & BarcodeDirection.BottomToTop) != 0;
            directionLeftToRightCheckBox.Checked = (passParams.BarcodeDirection & BarcodeDirection.LeftToRight) != 0;
            directionRightToLeftCheckBox.Checked = (passParams.BarcodeDirection & BarcodeDirection.RightToLeft) != 0;

            // The nine BarcodePositioning bits map one-to-one onto the 3×3 grid, from top-left to
            // bottom-right.
            topLeftCheckBox.Checked = (passParams.BarcodePositioning & BarcodePositioning.TopLeft) != 0;
            topCenterCheckBox.Checked = (passParams.BarcodePositioning & BarcodePositioning.TopCenter) != 0;
            topRightCheckBox.Checked = (passParams.BarcodePositioning & BarcodePositioning.TopRight) != 0;
            middleLeftCheckBox.Checked = (passParams.BarcodePositioning & BarcodePositioning.MiddleLeft) != 0;
            middleCenterCheckBox.Checked = (passParams.BarcodePositioning & BarcodePositioning.MiddleCenter) != 0;
            middleRightCheckBox.Checked = (passParams.BarcodePositioning & BarcodePositioning.MiddleRight) != 0;
            bottomLeftCheckBox.Checked = (passParams.BarcodePositioning & BarcodePositioning.BottomLeft) != 0;
            bottomCenterCheckBox.Checked = (passParams.BarcodePositioning & BarcodePositioning.BottomCenter) != 0;
            bottomRightCheckBox.Checked = (passParams.BarcodePositioning & BarcodePositioning.BottomRight) != 0;

            // Rebinds using the localised texts and selects the stored quiet zone size.
            WinformsHelper.LoadListControl(quietZoneSizeComboBox, quietZoneSizeValueDictionary, passParams.QuietZoneSize);
            
            errorCheckCheckBox.Checked = passParams.ErrorCheck;
            allowMissingStartStopMarkerCheckBox.Checked = passParams.AllowMissing3of9StartStopMarkers;

            // Must lie within 0 to 60, the range set in the constructor.
            timeoutNumericUpDown.Value = passParams.RecognitionTimeout;

            WinformsHelper.LoadListControl(onTimeoutProceedWithComboBox, onErrorProceedWithActionValueDictionary, passParams.OnTimeoutProceedWithAction);

            // Set before the radios. LoadData calls SetAdvancedFrame afterwards, since this
            // assignment raises no event when the value is unchanged.
            advancedModeToggleSwitch.Checked = passParams.UseAdvancedParameters;
            // For any of the four modes exactly one radio ends up checked. SetThresholdCtrls is
            // called directly because the radio handler does not run when no check state changes.
            thresholdAutomaticRadioButton.Checked = passParams.ThresholdMode == ThresholdMode.Automatic;
            thresholdFixedRadioButton.Checked = passParams.ThresholdMode == ThresholdMode.Fixed;
            thresholdAdaptiveRadioButton.Checked = passParams.ThresholdMode == ThresholdMode.Adaptive;
            thresholdMultipleRadioButton.Checked = passParams.ThresholdMode == ThresholdMode.Multiple;
            SetThresholdCtrls(passParams.ThresholdMode);
            // Threshold, count and step each accept 0 to 255. Values outside that range throw
            // here, because there is no catch.
            thresholdLevelNumericUpDown.Value = passParams.Threshold;
            thresholdCountNumericUpDown.Value = passParams.ThresholdCount;
            thresholdStepNumericUpDown.Value = passParams.ThresholdStep;

            cbDilate.Checked = passParams.ImageDilate;
            cbDespeckle.Checked = passParams.ImageDespeckle;
            cbErode.Checked = passParams.ImageErode;
            cbSharp.Checked = passParams.ImageSharpen;
            // Size fields accept 2 to 5, so stored sizes outside that range throw.
            dilateSizeNumericUpDown.Value = passParams.ImageDilateSize;
            despeckleSizeNumericUpDown.Value = passParams.ImageDespeckleSize;
            erodeSizeNumericUpDown.Value = passParams.ImageErodeSize;
            // Granularity accepts 0 to 10.
            granularityNumericUpDown.Value = passParams.Granularity;

            regexCaptureTextBox.Text = passParams.RegexCaptureString;

            // The TBR code accepts 0 to 499, and the value is loaded even when the field is
            // hidden.
            tbrCodeNumericUpDown.Value = passParams.TBRCode;
        }

        /// <summary>
        /// Writes to the pass last loaded by LoadData.
        /// </summary>
        public void FlushData(PlugInMain plugInMain)
        {
            FlushData(plugInMain, CurrentPassIndex);
        }

        /// <summary>
        /// The index is used as given and is not forced to 0 as in LoadData. ProcessOnlyFile is
        /// saved even when no pass object is returned.
        /// </summary>
        public void FlushData(PlugInMain plugInMain, int index)
        {
            if (editedSettings == null) { return; }
            var passParams = editedSettings.GetPassSpecificBarcodeRecognitionSettings(index, false);
            if (passParams != null)
                FlushPassSpecificData(plugInMain, index, passParams);

            editedSettings.ProcessOnlyFile = cbProcessOnlyFile.Checked;
        }

        /// <summary>
        /// Reads every control whatever its Enabled state, so values of features disabled for the
        /// current engine are saved too. Flag fields are rebuilt from zero, so an unchecked button
        /// clears its bit.
        /// </summary>
        private void FlushPassSpecificData(PlugInMain plugInMain, int index, BarcodeRecognitionParameters passParams)
        {
            // Mirrors LoadPassSpecificData: outside multi-pass mode the pass is always saved as
            // enabled.
            passParams.Enabled = !MultiPass || passToggleSwitch.Checked;
            passParams.Description = descriptionTextBox.Text;
            passParams.BarcodeType = GetBarcodeTypeEnabled(barcodeTypeComboBox);
            // Starts empty. With top-to-bottom and right-to-left checked it ends as
            // TopToBottom|RightToLeft, and with none checked it stays 0.
            BarcodeDirection passParamsBarcodeDirection = 0;

            if (directionTopToBottomCheckBox.Checked)
                passParamsBarcodeDirection |= BarcodeDirection.TopToBottom;
            if (directionBottomToTopCheckBox.Checked)
                passParamsBarcodeDirection |= BarcodeDirection.BottomToTop;
            if (directionLeftToRightCheckBox.Checked)
                passParamsBarcodeDirection |= BarcodeDirection.LeftToRight;
            if (directionRightToLeftCheckBox.Checked)
                passParamsBarcodeDirection |= BarcodeDirection.RightToLeft;
            passParams.BarcodeDirection = passParamsBarcodeDirection;

            // Same build-up for the nine cells: each checked cell adds its bit, and no checked
            // cell gives 0.
            ScanToPDF.Plugin.BarcodeRecognition.BarcodePositioning barcodePositioning = 0;
            if (topLeftCheckBox.Checked)
                barcodePositioning |= global::ScanToPDF.Plugin.BarcodeRecognition.BarcodePositioning.TopLeft;

            if (topCenterCheckBox.Checked)
                barcodePositioning |= global::ScanToPDF.Plugin.BarcodeRecognition.BarcodePositioning.TopCenter;

            if (topRightCheckBox.Checked)
                barcodePositioning |= global::ScanToPDF.Plugin.BarcodeRecognition.BarcodePositioning.TopRight;

            if (middleLeftCheckBox.Checked)
                barcodePositioning |= global::ScanToPDF.Plugin.BarcodeRecognition.BarcodePositioning.MiddleLeft;

            if (middleCenterCheckBox.Checked)
                barcodePositioning |= global::ScanToPDF.Plugin.BarcodeRecognition.BarcodePositioning.MiddleCenter;

            if (middleRightCheckBox.Checked)
                barcodePositioning |= global::ScanToPDF.Plugin.BarcodeRecognition.BarcodePositioning.MiddleRight;

            if (bottomLeftCheckBox.Checked)
                barcodePositioning |= global::ScanToPDF.Plugin.BarcodeRecognition.BarcodePositioning.BottomLeft;

            if (bottomCenterCheckBox.Checked)
                barcodePositioning |= global::ScanToPDF.Plugin.BarcodeRecognition.BarcodePositioning.BottomCenter;

            if (bottomRightCheckBox.Checked)
                barcodePositioning |= global::ScanToPDF.Plugin.BarcodeRecognition.BarcodePositioning.BottomRight;

            passParams.BarcodePositioning = barcodePositioning;
            passParams.NumberOfBarcodeRequested = (int)noRequestedNumericUpDown.Value;
            passParams.RecognitionTimeout = (int)timeoutNumericUpDown.Value;
            // With nothing selected, the stored action is kept rather than overwritten.
            if (onTimeoutProceedWithComboBox.SelectedValue != null)
            {
                passParams.OnTimeoutProceedWithAction = (OnTimeoutProceedWithAction)this.onTimeoutProceedWithComboBox.SelectedValue;
            }

            passParams.UseAdvancedParameters = advancedModeToggleSwitch.Checked;

            // Radios are tested in order. If none is checked, the final branch saves Multiple.
            if (thresholdAutomaticRadioButton.Checked)
            {
                passParams.ThresholdMode = ThresholdMode.Automatic;
            }
            else if (thresholdAdaptiveRadioButton.Checked)
            {
                passParams.ThresholdMode = ThresholdMode.Adaptive;
            }
            else if (thresholdFixedRadioButton.Checked)
            {
                passParams.ThresholdMode = ThresholdMode.Fixed;
            }
            else
            {
                passParams.ThresholdMode = ThresholdMode.Multiple;
            }
            passParams.Threshold = (int)thresholdLevelNumericUpDown.Value;
            passParams.ThresholdCount = (int)thresholdCountNumericUpDown.Value;
            passParams.ThresholdStep = (int)thresholdStepNumericUpDown.Value;
            passParams.ErrorCheck = errorCheckCheckBox.Checked;
            passParams.AllowMissing3of9StartStopMarkers = allowMissingStartStopMarkerCheckBox.Checked;
            passParams.Granularity = (int)granularityNumericUpDown.Value;

            // As with the timeout action, an empty selection keeps the stored quiet zone size.
            if (quietZoneSizeComboBox.SelectedValue != null)
            {
                passParams.QuietZoneSize = (QuietZoneSizesEnum)quietZoneSizeComboBox.SelectedValue;
            }
            passParams.ImageDilate = cbDilate.Checked;
            passParams.ImageDespeckle = cbDespeckle.Checked;
            passParams.ImageErode = cbErode.Checked;
            passParams.ImageSharpen = cbSharp.Checked;
            passParams.ImageDilateSize = (int)dilateSizeNumericUpDown.Value;
            passParams.ImageDespeckleSize = (int)despeckleSizeNumericUpDown.Value;
            passParams.ImageErodeSize = (int)erodeSizeNumericUpDown.Value;

            passParams.RegexCaptureString = regexCaptureTextBox.Text;

            passParams.TBRCode = (int)tbrCodeNumericUpDown.Value;
        }

        /// <summary>
        /// Combines the keys of all fully checked items with bitwise OR; indeterminate items are
        /// ignored. No checked items gives None, and two checked items give both flags together.
        /// </summary>
        private BarcodeType GetBarcodeTypeEnabled(CheckedListBoxEx checkedListBoxEx)
        {

            BarcodeType barcodeType = BarcodeType.None;
            for (int i = 0; (i < checkedListBoxEx.Items.Count); i++)
            {
                if (checkedListBoxEx.GetItemCheckState(i) == System.Windows.Forms.CheckState.Checked)
                {
                    KeyValuePair<BarcodeType, string> kvp = (KeyValuePair<BarcodeType, string>)checkedListBoxEx.Items[i];
                    barcodeType |= kvp.Key;
                }
            }
            return barcodeType;

        }

        /// <summary>
        /// Fixed enables only the level field. Multiple enables level, count and step. Automatic
        /// and Adaptive disable all three.
        /// </summary>
        private void SetThresholdCtrls(ThresholdMode mode)
        {
            var selected = mode == ThresholdMode.Fixed;
            var multiple =  mode == ThresholdMode.Multiple;
            thresholdLevelLabel.Enabled = selected || multiple;
            thresholdLevelNumericUpDown.Enabled = selected || multiple;
            thresholdCountLabel.Enabled = multiple;
            thresholdCountNumericUpDown.Enabled = multiple;
            thresholdStepLabel.Enabled = multiple;
            thresholdStepNumericUpDown.Enabled = multiple;
        }

        /// <summary>
        /// Disabling the panel disables every child inside it, whatever SetEngineSupplier set for
        /// them.
        /// </summary>
        private void SetAdvancedFrame()
        {
            advancedOptionsPanel.Enabled = advancedModeToggleSwitch.Checked;
        }

        /// <summary>
        /// Ignores the sender and re-reads all radios. Multiple is tested after Fixed, so it wins
        /// if both are momentarily checked. Adaptive falls through to Automatic, which gives the
        /// same disabled fields.
        /// </summary>
        private void ThresholdModeRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            var mode = ThresholdMode.Automatic;
            if (thresholdFixedRadioButton.Checked)
            {
                mode = ThresholdMode.Fixed;
            }

            if (thresholdMultipleRadioButton.Checked)
            {
                mode = ThresholdMode.Multiple;
            }

            SetThresholdCtrls(mode);
        }
    }
}
