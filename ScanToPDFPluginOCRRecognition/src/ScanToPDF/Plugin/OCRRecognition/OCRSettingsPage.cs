/*
 * Provides a property page for editing OCR recognition settings. The page holds a checkable,
 * grouped list of recognition flags, a color conversion algorithm combo box, a color page
 * threshold track bar and a per-page time limit. LoadData copies the edited settings into the
 * controls through SetCtrlValues. FlushData reads the controls back and folds the checked list
 * items into one flag value. Each list item carries its flag in Tag, and the flag collection, the
 * ItemCheck handler and the status bar warning all depend on that. Display texts start empty and
 * are filled in by LoadLanguageDependentResources, which also rebuilds item texts and re-evaluates
 * the warning.
 */
namespace ScanToPDF.Plugin.OCRRecognition
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	using ScanToPDF.UI;

	public class OCRSettingsPage : PluginPropertyPageBase<OCRRecognitionSettings, PlugInMain>
	{
		#region private fields

		/// <summary>
		/// Highest combined flag value that does not trigger the complex options warning.
		/// </summary>
		private const long SimpleOptionsLimit = 4096;

		/// <summary>
		/// Maps each flag shown in the list to its localised text. Its keys are exactly the items
		/// SetCtrlValues creates. SetLviText throws KeyNotFoundException for any flag not added
		/// here.
		/// </summary>
		private readonly IDictionary<OCRRecognitionFlag, string> ocrSettingsKeyValueDictionary;

		/// <summary>
		/// Maps each algorithm to its localised text. Its keys are what
		/// WinformsHelper.LoadListControl receives for the combo box.
		/// </summary>
		private readonly IDictionary<ColorConversionAlgorithm, string> colorConversionAlgorithmValueDictionary;

		private ListViewGroup uiGroup;

		private ListViewGroup outputGroup;

		private ListViewGroup preprocessingGroup;

		private ListViewGroup performanceGroup;

		private ListViewGroup miscellaneousgroup;

		/// <summary>
		/// Localised word substituted into the EarlyTermination item text when that item is
		/// checked; null until LoadLanguageDependentResources has run.
		/// </summary>
		private string finishEarly;

		/// <summary>
		/// Counterpart of finishEarly, substituted when EarlyTermination is unchecked.
		/// </summary>
		private string finishLate;

		private OCRRecognitionFlag savedOCRProcessFlags;

		#endregion

		public OCRSettingsPage(PlugInMain plugInMain)
			: base(plugInMain)
		{
			this.Removable = true;

			this.ocrSettingsKeyValueDictionary = new Dictionary<OCRRecognitionFlag, string>();

			// Texts stay empty here and are replaced by LoadLanguageDependentResources; a flag
			// must be added as a key to appear in the list at all.
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.Silent, string.Empty);
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.DoNotEmbedTextInOutputDocument, string.Empty);
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.IgnorePagesWithText, string.Empty);
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.FavourOCRB, string.Empty);
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.FavourSpeedOverAccuracy, string.Empty);
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.OptimiseTextExtraction, string.Empty);
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.Sectioning, string.Empty);
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.PreventLineRemoval, string.Empty);
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.PreventDeskew, string.Empty);
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.PreventRemoveNoise, string.Empty);
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.InvertWholeImage, string.Empty);
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.AttemptSecondPass, string.Empty);
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.UsePDFFormat, string.Empty);
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.EarlyTermination, string.Empty);
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.PageAutoRotation, string.Empty);
			this.ocrSettingsKeyValueDictionary.Add(OCRRecognitionFlag.VisibleOnUI, string.Empty);

			this.colorConversionAlgorithmValueDictionary = new Dictionary<ColorConversionAlgorithm, string>();

			this.colorConversionAlgorithmValueDictionary.Add(ColorConversionAlgorithm.Average, string.Empty);
			this.colorConversionAlgorithmValueDictionary.Add(ColorConversionAlgorithm.Luma_BT601, string.Empty);
			this.colorConversionAlgorithmValueDictionary.Add(ColorConversionAlgorithm.Luma_BT709, string.Empty);
			this.colorConversionAlgorithmValueDictionary.Add(ColorConversionAlgorithm.Desaturation, string.Empty);
			this.colorConversionAlgorithmValueDictionary.Add(ColorConversionAlgorithm.DecompositionMax, string.Empty);
			this.colorConversionAlgorithmValueDictionary.Add(ColorConversionAlgorithm.DecompositionMin, string.Empty);
			this.colorConversionAlgorithmValueDictionary.Add(ColorConversionAlgorithm.Red, string.Empty);
			this.colorConversionAlgorithmValueDictionary.Add(ColorConversionAlgorithm.Green, string.Empty);
			this.colorConversionAlgorithmValueDictionary.Add(ColorConversionAlgorithm.Blue, string.Empty);

			try
			{
				this.InitializeComponent();
			}
			catch
			{
				// Eat any nasty exceptions thrown when the designer wrongfully comes to life. :)
			}

			this.ocrRecognitionFlagListView.View = View.Details;
			this.ocrRecognitionFlagListView.CheckBoxes = true;
			this.ocrRecognitionFlagListView.HeaderStyle = ColumnHeaderStyle.None;
			this.ocrRecognitionFlagListView.ShowGroups = true;

			ColumnHeader columnHeader = new ColumnHeader();

			columnHeader.Text = "Title";
			// A width of -2 asks WinForms to auto-size the single column to its header text.
			columnHeader.Width = -2;

			this.ocrRecognitionFlagListView.Columns.Add(columnHeader);

			// Groups start with empty headers; LoadLanguageDependentResources sets the localised
			// headers, and GetListViewGroup places items in them.
			this.uiGroup = this.ocrRecognitionFlagListView.Groups.Add("uiGroup", string.Empty);
			this.outputGroup = this.ocrRecognitionFlagListView.Groups.Add("outputGroup", string.Empty);
			this.preprocessingGroup = this.ocrRecognitionFlagListView.Groups.Add("preprocessingGroup", string.Empty);
			this.performanceGroup = this.ocrRecognitionFlagListView.Groups.Add("performanceGroup", string.Empty);
			this.miscellaneousgroup = this.ocrRecognitionFlagListView.Groups.Add("miscellaneousgroup", string.Empty);

			this.colorPageConversionThresholdTrackBar.ValueChanged += (sender, e) =>
			{
				// The track bar runs 0 to 100, so a value of 35 is passed as 0.35 to the localised
				// display string.
				float threshold = ((float)this.colorPageConversionThresholdTrackBar.Value / 100f);
				this.colorPageThresholdPercentLabel.Text = this.plugInMain.ScanToPDFInstance.Localiser.ResourceString(
					"OCRRecognition.ColorPageConversionThresholdDisplay.Text", threshold);
			};

			this.resetToDefaultsButton.Click += (sender, e) =>
			{
				// Any result above zero counts as confirmation.
				if (this.plugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBoxQuestion(MessageBoxType.OkCancel,
						this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("OCRRecognition.CmdResetToDefaults.Question"),
						this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("OCRRecognition.Name")) > 0)
				{
					// A freshly constructed settings object supplies the values. Only the controls
					// change here; editedSettings is updated only when FlushData later reads them.
					OCRRecognitionSettings settings = new OCRRecognitionSettings(this.plugInMain);

					this.SetCtrlValues(settings);
				}
			};

			// ItemCheck fires before the item's Checked property changes, so e.NewValue, not
			// item.Checked, drives both the item text and the warning.
			this.ocrRecognitionFlagListView.ItemCheck += (sender, e) =>
			{
				ListViewItem item = this.ocrRecognitionFlagListView.Items[e.Index];
				OCRRecognitionFlag flag = (OCRRecognitionFlag)item.Tag;

				if (flag == OCRRecognitionFlag.EarlyTermination)
				{
					this.SetLviText(item, flag, e.NewValue == CheckState.Checked);
				}

				// CheckWarning applies the pending state on top of the flags currently collected
				// from the list.
				this.CheckWarning(flag, e.NewValue);
			};
		}

		/// <summary>
		/// Loads language dependent resources base don current language.
		/// </summary>
		/// <param name="localiser">The localiser.</param>
		public override void LoadLanguageDependentResources(Vallator.Core.Localisation.ILocaliser localiser)
		{
			base.LoadLanguageDependentResources(localiser);

			// With a null localiser nothing is relabelled and all texts keep their previous
			// values.
			if (localiser != null)
			{
				this.colorConversionAlgorithmLabel.Text = localiser.ResourceString("OCRRecognition.ColorConversionAlgorithm");
				this.conversionThresholdLabel.Text = localiser.ResourceString("OCRRecognition.ColorPageConversionThreshold.Text");
				this.labelMaxTimeToOCROnePage.Text = localiser.ResourceString("OCRRecognition.MaxTimeToOCROnePage");
				this.resetToDefaultsButton.Text = localiser.ResourceString("OCRRecognition.CmdResetToDefaults.Text");

				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.Silent] = localiser.ResourceString("OCRRecognition.SilentCheckBox");
				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.DoNotEmbedTextInOutputDocument] = localiser.ResourceString("OCRRecognition.DoNotEmbedTextInOutputDocument");
				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.IgnorePagesWithText] = localiser.ResourceString("OCRRecognition.IgnorePagesWithText.Text");
				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.FavourOCRB] = localiser.ResourceString("OCRRecognition.FavourOCRB");
				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.FavourSpeedOverAccuracy] = localiser.ResourceString("OCRRecognition.FavourSpeedOverAccuracy");
				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.OptimiseTextExtraction] = localiser.ResourceString("OCRRecognition.OptimiseTextExtraction");
				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.Sectioning] = localiser.ResourceString("OCRRecognition.Sectioning");
				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.PreventLineRemoval] = localiser.ResourceString("OCRRecognition.PreventLineRemoval");
				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.PreventDeskew] = localiser.ResourceString("OCRRecognition.PreventDeskew");
				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.PreventRemoveNoise] = localiser.ResourceString("OCRRecognition.PreventRemoveNoise");
				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.InvertWholeImage] = localiser.ResourceString("OCRRecognition.InvertWholeImage");
				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.AttemptSecondPass] = localiser.ResourceString("OCRRecognition.AttemptSecondPass");
				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.UsePDFFormat] = localiser.ResourceString("OCRRecognition.UsePDFFormat");
				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.EarlyTermination] = localiser.ResourceString("OCRRecognition.TerminationMode");
				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.PageAutoRotation] = localiser.ResourceString("OCRRecognition.PageAutoRotation");
				this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.VisibleOnUI] = localiser.ResourceString("OCRRecognition.VisibleOnUICheckBox");

				this.colorConversionAlgorithmValueDictionary[ColorConversionAlgorithm.Average] = localiser.ResourceString("OCRRecognition.ColorConversionAlgorithm.Average");
				this.colorConversionAlgorithmValueDictionary[ColorConversionAlgorithm.Luma_BT601] = localiser.ResourceString("OCRRecognition.ColorConversionAlgorithm.Luma_BT601");
				this.colorConversionAlgorithmValueDictionary[ColorConversionAlgorithm.Luma_BT709] = localiser.ResourceString("OCRRecognition.ColorConversionAlgorithm.Luma_BT709");
				this.colorConversionAlgorithmValueDictionary[ColorConversionAlgorithm.Desaturation] = localiser.ResourceString("OCRRecognition.ColorConversionAlgorithm.Desaturation");
				this.colorConversionAlgorithmValueDictionary[ColorConversionAlgorithm.DecompositionMax] = localiser.ResourceString("OCRRecognition.ColorConversionAlgorithm.DecompositionMax");
				this.colorConversionAlgorithmValueDictionary[ColorConversionAlgorithm.DecompositionMin] = localiser.ResourceString("OCRRecognition.ColorConversionAlgorithm.DecompositionMin");
				this.colorConversionAlgorithmValueDictionary[ColorConversionAlgorithm.Red] = localiser.ResourceString("OCRRecognition.ColorConversionAlgorithm.Red");
				this.colorConversionAlgorithmValueDictionary[ColorConversionAlgorithm.Green] = localiser.ResourceString("OCRRecognition.ColorConversionAlgorithm.Green");
				this.colorConversionAlgorithmValueDictionary[ColorConversionAlgorithm.Blue] = localiser.ResourceString("OCRRecognition.ColorConversionAlgorithm.Blue");

				// Keeps the user's current algorithm across the reload; Average is used when the
				// combo box has no selection yet, such as on the first language load.
				ColorConversionAlgorithm selectedAlgorithm = ColorConversionAlgorithm.Average;

				if(this.colorConversionAlgorithmComboBox.SelectedValue != null)
				{
					selectedAlgorithm = (ColorConversionAlgorithm)this.colorConversionAlgorithmComboBox.SelectedValue;
				}

				WinformsHelper.LoadListControl(this.colorConversionAlgorithmComboBox, this.colorConversionAlgorithmValueDictionary, selectedAlgorithm);

				this.uiGroup.Header = localiser.ResourceString("OCRRecognition.UIGroup");
				this.outputGroup.Header = localiser.ResourceString("OCRRecognition.OutputGroup");
				this.preprocessingGroup.Header = localiser.ResourceString("OCRRecognition.PreprocessingGroup");
				this.miscellaneousgroup.Header = localiser.ResourceString("OCRRecognition.MiscellaneousGroup");
				this.performanceGroup.Header = localiser.ResourceString("OCRRecognition.PerformanceGroup");

				// These must be set before the loop below, because SetLviText formats the
				// EarlyTermination text with them.
				this.finishEarly = localiser.ResourceString("OCRRecognition.FinishEarly.Text");
				this.finishLate = localiser.ResourceString("OCRRecognition.FinishLate.Text");

				// Items hold the texts known when they were created, so each one is rebuilt from
				// the refreshed dictionary and its current check state.
				foreach (ListViewItem item in this.ocrRecognitionFlagListView.Items)
				{
					this.SetLviText(item, (OCRRecognitionFlag)item.Tag, item.Checked);
				}

				// Refreshes the status bar message in the new language.
				this.CheckWarning();
			}
		}

		public override void OnSetActive()
		{
			base.OnSetActive();
			// Sends the warning state for this page's current flags whenever the page becomes
			// active.
			this.CheckWarning();
		}

		public override void LoadData()
		{
			base.LoadData();

			this.SetCtrlValues(this.editedSettings);
			this.savedOCRProcessFlags = this.editedSettings.OCRProcessFlags;
		}

		public override void FlushData()
		{
			base.FlushData();

			this.plugInMain.OCROptionActive = this.editedSettings.Enabled;
			// The checked items replace the stored flags entirely, so any flag bit without a list
			// item ends up cleared.
			this.editedSettings.OCRProcessFlags = this.CollectFlagsFromListView();
			// A track bar value of 35 is stored as 0.35, the inverse of the multiplication by 100
			// in SetCtrlValues.
			this.editedSettings.Threshold = this.colorPageConversionThresholdTrackBar.Value / 100f;
			// The unboxing cast needs the combo box to have a selected value.
			this.editedSettings.CCAlgorithm = (ColorConversionAlgorithm)this.colorConversionAlgorithmComboBox.SelectedValue;
			this.editedSettings.MaxTimeToOCROnePage = Convert.ToInt32(this.maxTimeToOCROnePageNumericUpDown.Value);
		}

		private OCRRecognitionFlag CollectFlagsFromListView()
		{
			// Returns None when nothing is checked; otherwise, for example, two checked items
			// yield the bitwise OR of their two flags.
			OCRRecognitionFlag flags = OCRRecognitionFlag.None;

			if (this.ocrRecognitionFlagListView != null && this.ocrRecognitionFlagListView.Items != null)
			{
				foreach (ListViewItem item in this.ocrRecognitionFlagListView.Items)
				{
					if (item != null && item.Checked)
					{
						flags |= (OCRRecognitionFlag)item.Tag;
					}
				}
			}

			return flags;
		}

		/// <summary>
		/// Rebuilds every control from the given settings without touching editedSettings; LoadData
		/// and the reset button both rely on this.
		/// </summary>
		private void SetCtrlValues(OCRRecognitionSettings recognitionSettings)
		{
			WinformsHelper.LoadListControl(this.colorConversionAlgorithmComboBox, this.colorConversionAlgorithmValueDictionary, recognitionSettings.CCAlgorithm);

			try
			{
				// TrackBar.Value throws ArgumentOutOfRangeException outside 0 to 100. A Threshold
				// of 1.5 (150) is therefore ignored and the bar keeps its previous position. A
				// Threshold of 0.35 becomes 35, and the cast truncates any fraction.
				this.colorPageConversionThresholdTrackBar.Value = (int)(recognitionSettings.Threshold * 100f);
			}
			catch
			{
			}

			this.maxTimeToOCROnePageNumericUpDown.Text = recognitionSettings.MaxTimeToOCROnePage.ToString();

			// The list is cleared and rebuilt each time, so its items match the dictionary keys
			// and the given settings.
			this.ocrRecognitionFlagListView.Items.Clear();

			foreach (KeyValuePair<OCRRecognitionFlag, string> kvp in this.ocrSettingsKeyValueDictionary)
			{
				bool isChecked = recognitionSettings.IsFlagSet(kvp.Key);

				ListViewItem lvi = new ListViewItem();

				this.SetLviText(lvi, kvp.Key, isChecked);

				lvi.Tag = kvp.Key;
				// Checked is set before the item joins the list view, so no ItemCheck event fires
				// for this initial state.
				lvi.Checked = isChecked;
				lvi.Group = this.GetListViewGroup(kvp.Key);

				this.ocrRecognitionFlagListView.Items.Add(lvi);
			}
		}

		/// <summary>
		/// Only EarlyTermination has a changing text: its localised format string receives
		/// finishEarly when checked and finishLate otherwise. Every other flag uses its dictionary
		/// text unchanged.
		/// </summary>
		private void SetLviText(ListViewItem lvi, OCRRecognitionFlag flag, bool isChecked)
		{
			if (flag == OCRRecognitionFlag.EarlyTermination)
			{
				lvi.Text = string.Format(this.ocrSettingsKeyValueDictionary[OCRRecognitionFlag.EarlyTermination],
					isChecked ? this.finishEarly : this.finishLate);
			}
			else
			{
				lvi.Text = this.ocrSettingsKeyValueDictionary[flag];
			}
		}

		/// <summary>
		/// Flags without a case here land in the miscellaneous group; among the listed flags these
		/// are FavourOCRB, UsePDFFormat and EarlyTermination.
		/// </summary>
		private ListViewGroup GetListViewGroup(OCRRecognitionFlag flag)
		{
			switch (flag)
			{
				case OCRRecognitionFlag.Silent:
				case OCRRecognitionFlag.VisibleOnUI:
					return this.uiGroup;
				case OCRRecognitionFlag.DoNotEmbedTextInOutputDocument:
				case OCRRecognitionFlag.PageAutoRotation:
					return this.outputGroup;
				case OCRRecognitionFlag.IgnorePagesWithText:
				case OCRRecognitionFlag.FavourSpeedOverAccuracy:
				case OCRRecognitionFlag.OptimiseTextExtraction:
				case OCRRecognitionFlag.AttemptSecondPass:
					return this.performanceGroup;
				case OCRRecognitionFlag.Sectioning:
				case OCRRecognitionFlag.PreventLineRemoval:
				case OCRRecognitionFlag.PreventDeskew:
				case OCRRecognitionFlag.PreventRemoveNoise:
				case OCRRecognitionFlag.InvertWholeImage:
					return this.preprocessingGroup;
			}

			return this.miscellaneousgroup;
		}

		/// <summary>
		/// Called with no arguments, it checks the list as it stands. From ItemCheck it receives
		/// the changing flag and its new state, because the list still shows the old one.
		/// </summary>
		private void CheckWarning(OCRRecognitionFlag flag = OCRRecognitionFlag.None, CheckState checkState = CheckState.Indeterminate)
		{
			OCRRecognitionFlag ocrPostProcessFlags = this.CollectFlagsFromListView();

			if (flag != OCRRecognitionFlag.None)
			{
				switch (checkState)
				{
					case CheckState.Unchecked:
						// Unchecked removes the flag and Checked adds it; Indeterminate, the
						// default, leaves the collected flags unchanged.
						ocrPostProcessFlags &= ~flag;
						break;
					case CheckState.Checked:
						ocrPostProcessFlags |= flag;
						break;
				}
			}

			// Without a plug-in or ScanToPDF instance, no status bar command is sent.
			if (this.plugInMain != null && this.plugInMain.ScanToPDFInstance != null)
			{
				// The combined flags are compared as a number. A value of 4096 or less sends null,
				// while 4097 or more sends the localised complex options warning.
				string message = (long)ocrPostProcessFlags <= SimpleOptionsLimit
					? null
					: this.plugInMain.ScanToPDFInstance.Localiser.ResourceString("OCRRecognition.WarningComplexOptions");

				this.plugInMain.ScanToPDFInstance.ScanToPDFUI.ExecuteCommand(UICommand.SetStatusBarText, message);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// The track bar Maximum of 100 set here matches the division by 100 in the value handler
		/// and in FlushData.
		/// </summary>
		private void InitializeComponent()
		{
			this.maxTimeToOCROnePageNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.conversionThresholdLabel = new System.Windows.Forms.Label();
			this.resetToDefaultsButton = new System.Windows.Forms.Button();
			this.colorPageThresholdPercentLabel = new System.Windows.Forms.Label();
			this.labelMaxTimeToOCROnePage = new System.Windows.Forms.Label();
			this.colorPageConversionThresholdTrackBar = new System.Windows.Forms.TrackBar();
			this.ocrRecognitionFlagListView = new System.Windows.Forms.ListView();
			this.colorConversionAlgorithmComboBox = new System.Windows.Forms.ComboBox();
			this.colorConversionAlgorithmLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.maxTimeToOCROnePageNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPageConversionThresholdTrackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// maxTimeToOCROnePageNumericUpDown
			// 
			this.maxTimeToOCROnePageNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.maxTimeToOCROnePageNumericUpDown.Location = new System.Drawing.Point(225, 787);
			this.maxTimeToOCROnePageNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.maxTimeToOCROnePageNumericUpDown.Name = "maxTimeToOCROnePageNumericUpDown";
			this.maxTimeToOCROnePageNumericUpDown.Size = new System.Drawing.Size(83, 31);
			this.maxTimeToOCROnePageNumericUpDown.TabIndex = 4;
			this.maxTimeToOCROnePageNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.maxTimeToOCROnePageNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// conversionThresholdLabel
			// 
			this.conversionThresholdLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.conversionThresholdLabel.Location = new System.Drawing.Point(7, 751);
			this.conversionThresholdLabel.Name = "conversionThresholdLabel";
			this.conversionThresholdLabel.Size = new System.Drawing.Size(215, 32);
			this.conversionThresholdLabel.TabIndex = 2;
			// 
			// resetToDefaultsButton
			// 
			this.resetToDefaultsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.resetToDefaultsButton.Location = new System.Drawing.Point(726, 814);
			this.resetToDefaultsButton.Name = "resetToDefaultsButton";
			this.resetToDefaultsButton.Size = new System.Drawing.Size(188, 23);
			this.resetToDefaultsButton.TabIndex = 5;
			this.resetToDefaultsButton.UseVisualStyleBackColor = true;
			// 
			// colorPageThresholdPercentLabel
			// 
			this.colorPageThresholdPercentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.colorPageThresholdPercentLabel.Location = new System.Drawing.Point(831, 753);
			this.colorPageThresholdPercentLabel.Name = "colorPageThresholdPercentLabel";
			this.colorPageThresholdPercentLabel.Size = new System.Drawing.Size(83, 32);
			this.colorPageThresholdPercentLabel.TabIndex = 1;
			this.colorPageThresholdPercentLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelMaxTimeToOCROnePage
			// 
			this.labelMaxTimeToOCROnePage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelMaxTimeToOCROnePage.Location = new System.Drawing.Point(7, 793);
			this.labelMaxTimeToOCROnePage.Name = "labelMaxTimeToOCROnePage";
			this.labelMaxTimeToOCROnePage.Size = new System.Drawing.Size(212, 36);
			this.labelMaxTimeToOCROnePage.TabIndex = 20;
			// 
			// colorPageConversionThresholdTrackBar
			// 
			this.colorPageConversionThresholdTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.colorPageConversionThresholdTrackBar.LargeChange = 10;
			this.colorPageConversionThresholdTrackBar.Location = new System.Drawing.Point(215, 750);
			this.colorPageConversionThresholdTrackBar.Maximum = 100;
			this.colorPageConversionThresholdTrackBar.Name = "colorPageConversionThresholdTrackBar";
			this.colorPageConversionThresholdTrackBar.Size = new System.Drawing.Size(614, 90);
			this.colorPageConversionThresholdTrackBar.TabIndex = 3;
			this.colorPageConversionThresholdTrackBar.TickFrequency = 10;
			this.colorPageConversionThresholdTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
			// 
			// ocrRecognitionFlagListView
			// 
			this.ocrRecognitionFlagListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ocrRecognitionFlagListView.Location = new System.Drawing.Point(3, 3);
			this.ocrRecognitionFlagListView.Name = "ocrRecognitionFlagListView";
			this.ocrRecognitionFlagListView.Size = new System.Drawing.Size(920, 697);
			this.ocrRecognitionFlagListView.TabIndex = 1;
			this.ocrRecognitionFlagListView.UseCompatibleStateImageBehavior = false;
			// 
			// colorConversionAlgorithmComboBox
			// 
			this.colorConversionAlgorithmComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.colorConversionAlgorithmComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.colorConversionAlgorithmComboBox.FormattingEnabled = true;
			this.colorConversionAlgorithmComboBox.Location = new System.Drawing.Point(225, 719);
			this.colorConversionAlgorithmComboBox.Name = "colorConversionAlgorithmComboBox";
			this.colorConversionAlgorithmComboBox.Size = new System.Drawing.Size(604, 33);
			this.colorConversionAlgorithmComboBox.TabIndex = 2;
			// 
			// colorConversionAlgorithmLabel
			// 
			this.colorConversionAlgorithmLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.colorConversionAlgorithmLabel.Location = new System.Drawing.Point(7, 719);
			this.colorConversionAlgorithmLabel.Name = "colorConversionAlgorithmLabel";
			this.colorConversionAlgorithmLabel.Size = new System.Drawing.Size(215, 33);
			this.colorConversionAlgorithmLabel.TabIndex = 58;
			// 
			// OCRSettingsPage
			// 
			this.Controls.Add(this.colorConversionAlgorithmLabel);
			this.Controls.Add(this.colorConversionAlgorithmComboBox);
			this.Controls.Add(this.maxTimeToOCROnePageNumericUpDown);
			this.Controls.Add(this.conversionThresholdLabel);
			this.Controls.Add(this.resetToDefaultsButton);
			this.Controls.Add(this.colorPageThresholdPercentLabel);
			this.Controls.Add(this.labelMaxTimeToOCROnePage);
			this.Controls.Add(this.colorPageConversionThresholdTrackBar);
			this.Controls.Add(this.ocrRecognitionFlagListView);
			this.Name = "OCRSettingsPage";
			this.Size = new System.Drawing.Size(926, 845);
			((System.ComponentModel.ISupportInitialize)(this.maxTimeToOCROnePageNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorPageConversionThresholdTrackBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.NumericUpDown maxTimeToOCROnePageNumericUpDown;
		private System.Windows.Forms.Label labelMaxTimeToOCROnePage;
		/// <summary>
		/// Each item's Tag holds its OCRRecognitionFlag, which CollectFlagsFromListView, the
		/// ItemCheck handler and LoadLanguageDependentResources cast back.
		/// </summary>
		private System.Windows.Forms.ListView ocrRecognitionFlagListView;
		private System.Windows.Forms.Button resetToDefaultsButton;
		private System.Windows.Forms.TrackBar colorPageConversionThresholdTrackBar;
		private System.Windows.Forms.Label colorPageThresholdPercentLabel;
		private System.Windows.Forms.Label conversionThresholdLabel;
		private System.Windows.Forms.ComboBox colorConversionAlgorithmComboBox;
		private System.Windows.Forms.Label colorConversionAlgorithmLabel;
	}
}
