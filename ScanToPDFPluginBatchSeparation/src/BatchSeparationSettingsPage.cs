/*
 * A settings page that edits a batch-separation settings object across three tabs. LoadData copies
 * the stored settings into the controls, and FlushData writes the control states back and passes
 * the blank-page option to the host instance. The separator types are bit flags shown as a checked
 * list: an item is checked when its bit is set in the stored value, and the checked items are
 * summed back into one value. The dictionary separatorTypeValueDictionary holds the caption for
 * each type and feeds both list reloads. Two handlers react to user input: one on the radio
 * buttons decides which panels are enabled, and one subscribed in OnInit decides which group boxes
 * are visible.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Vallator.Core.Localisation;
using ScanToPDF.UI;
using ScanToPDFUI.WinForms.Controls;

namespace ScanToPDF.Plugin.BatchSeparation
{
	/// <summary>
	/// Settings page for batch separation
	/// </summary>
	public class BatchSeparationSettingsPage : PluginPropertyPageBase<BatchSeparationSettings, PlugInMain>
	{
		#region " Construction and Finalization "
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="plugInMain">Main object of currently edited/tested plug-in.</param>
		public BatchSeparationSettingsPage(PlugInMain plugInMain)
			: base(plugInMain)
		{
			// Each of the five types is seeded with an empty caption. Later indexer assignments
			// then replace entries instead of adding them, and LoadData can fill the list even
			// when no localiser has supplied any text.
			this.separatorTypeValueDictionary = new Dictionary<SeparatorType, string>();
			this.separatorTypeValueDictionary.Add(SeparatorType.Barcoded, string.Empty);
			this.separatorTypeValueDictionary.Add(SeparatorType.Blank, string.Empty);
			this.separatorTypeValueDictionary.Add(SeparatorType.Condition, string.Empty);
			this.separatorTypeValueDictionary.Add(SeparatorType.SourceFileName, string.Empty);
			this.separatorTypeValueDictionary.Add(SeparatorType.ChangingExpression, string.Empty);
			// This call is required by the Windows Forms Designer.
			try
			{
				// Any exception thrown while the controls are being built is swallowed, and
				// construction continues.
				InitializeComponent();
			}
			catch
			{
				// Pass
			}

			// Let components know about their enviroment
			IScanToPDF scanToPDFSysteme = this.plugInMain.ScanToPDFInstance;
			// The four expression editors get the host instance before the page is used.
			this.expressionTextBox.Initialise(scanToPDFSysteme);
			this.separatorValueTextBox.Initialise(scanToPDFSysteme);
			this.actionScriptTextBox.Initialise(scanToPDFSysteme);
			this.conditionTextBox.Initialise(scanToPDFSysteme);

			// Assign events
			this.variablePagesRadioButton.CheckedChanged += this.EnableGroups;
			this.fixedPagesRadioButton.CheckedChanged += this.EnableGroups;
			// The max-pages number box stays enabled only while its check box is checked.
			this.maxPagesCheckBox.CheckedChanged += delegate { maxPagesNumericUpDown.Enabled = maxPagesCheckBox.Checked; };
		}
		#endregion


		#region " Methods "
		/// <summary>
		/// On Init, inherited from PluginPropertyPageBase
		/// </summary>
		public override void OnInit()
		{
			base.OnInit();

			// Ensure all togglebox are up to date
			EnableGroups(this, null);
			// Visibility here follows the stored flags, not the list, because at this point the
			// list may not yet reflect the settings.
			EnableGroupBox(this.editedSettings.SeparatorType);
			// Every selection change rebuilds the flag value from all checked items, so the group
			// boxes stay in step with the whole list and not only the clicked item.
			this.separatorTypeCheckedListBox.SelectedValueChanged += delegate
			{
				var sepValue = this.GetSeparatorTypeValue();
				EnableGroupBox(sepValue);
			};
		}

		/// <summary>
		/// Loads language dependent resources (e.g. texts)
		/// </summary>
		/// <param name="localiser">Localiser that holds required resources.</param>
		public override void LoadLanguageDependentResources(ILocaliser localiser)
		{
			base.LoadLanguageDependentResources(localiser);

			// With a null localiser only the base call runs, and captions and list texts stay as
			// they were.
			if (localiser != null)
			{
				// Load localised strings
				this.separationTabPage.Text = localiser.ResourceString("BatchSeparation.TabSeparation.Text");
				this.uiTabPage.Text = localiser.ResourceString("Standard.UI.Text");
				this.advancedTabPage.Text = localiser.ResourceString("Standard.Advanced");

				this.barcodeGroupBox.Text = localiser.ResourceString("BatchSeparation.BarcodeGroup.Text");
				this.expressionGroupBox.Text = localiser.ResourceString("BatchSeparation.ExpressionGroup.Text");
				this.conditionGroupbox.Text = localiser.ResourceString("BatchSeparation.ConditionGroup.Text");
				this.fixedPagesRadioButton.Text = localiser.ResourceString("BatchSeparation.FixedPages.Text");
				this.labelPageCount.Text = localiser.ResourceString("BatchSeparation.PageCount.Text");
				this.variablePagesRadioButton.Text = localiser.ResourceString("BatchSeparation.VariablePages.Text");
				this.separatorMarksEndOfDocumentCheckBox.Text = localiser.ResourceString("BatchSeparation.SeparatorMarksEndOfDocument.Text");
				this.includeSeparatorPageCheckBox.Text = localiser.ResourceString("BatchSeparation.IncludeSeparatorPage.Text");
				this.labelSeparatorIs.Text = localiser.ResourceString("BatchSeparation.SeparatorIs.Text");
				this.labelSeparatorValue.Text = localiser.ResourceString("BatchSeparation.SeparatorValue.Text");
				this.expressionLabel.Text = localiser.ResourceString("BatchSeparation.Expression.Text");
				this.varPromotionCheckBox.Text = localiser.ResourceString("BatchSeparation.ExpressionVariablePromotionPage.Text");
				// The condition label reads the same resource key as the expression label.
				this.conditionLabel.Text = localiser.ResourceString("BatchSeparation.Expression.Text");

				separatorTypeValueDictionary[SeparatorType.Barcoded] = localiser.ResourceString("BatchSeparation.SeparatorType.Barcoded");
				separatorTypeValueDictionary[SeparatorType.Blank] = localiser.ResourceString("BatchSeparation.SeparatorType.Blank");
				separatorTypeValueDictionary[SeparatorType.ChangingExpression] = localiser.ResourceString("BatchSeparation.SeparatorType.ChangingExpression");

				// Each type's caption is overwritten through the indexer, so keys are never
				// duplicated.
				separatorTypeValueDictionary[SeparatorType.Barcoded] = localiser.ResourceString("BatchSeparation.SeparatorType.Barcoded");
				separatorTypeValueDictionary[SeparatorType.Blank] = localiser.ResourceString("BatchSeparation.SeparatorType.Blank");
				separatorTypeValueDictionary[SeparatorType.Condition] = localiser.ResourceString("BatchSeparation.SeparatorType.Condition");
				separatorTypeValueDictionary[SeparatorType.ChangingExpression] = localiser.ResourceString("BatchSeparation.SeparatorType.ChangingExpression");
				separatorTypeValueDictionary[SeparatorType.SourceFileName] = localiser.ResourceString("BatchSeparation.SeparatorType.SourceFileName");

				// The current selection and the checked positions are recorded so they can be
				// restored after LoadListControl repopulates the list.
				int cSel = this.separatorTypeCheckedListBox.SelectedIndex;
				int[] items = null;
				var cCHecked = this.separatorTypeCheckedListBox.CheckedIndices.Count;
				if (cCHecked > 0)
				{
					// items stays null when nothing is checked; the restore loop below is guarded
					// by the same count.
					items = new int[this.separatorTypeCheckedListBox.CheckedIndices.Count];
					this.separatorTypeCheckedListBox.CheckedIndices.CopyTo(items, 0);
				}

				ScanToPDF.UI.WinformsHelper.LoadListControl<SeparatorType>(this.separatorTypeCheckedListBox, separatorTypeValueDictionary, null, false);

				// reselect, if not done so far
				if (cSel >= 0)
				{
					// The selection and checks are restored by position, which relies on the
					// reloaded list keeping the same item order.
					this.separatorTypeCheckedListBox.SelectedIndex = cSel;
				}
				if (cCHecked  > 0)
				{
					foreach (var item in items)
					{
						this.separatorTypeCheckedListBox.SetItemChecked(item, true);
					}
				}

				this.displayErrorOnEmptyDocumentCheckBox.Text = localiser.ResourceString("BatchSeparation.DisplayErrorOnEmptyDocument.Text");
				this.actionScriptLabel.Text = localiser.ResourceString("BatchSeparation.EmptyDocumentActionScript.Text");

				this.showManualDocumentBreakCheckBox.Text = localiser.ResourceString("BatchSeparation.ShowManualDocumentBreak.Text");
				this.showPreventDocumentBreakCheckBox.Text = localiser.ResourceString("BatchSeparation.ShowPreventDocumentBreak.Text");
				this.maxPagesCheckBox.Text = localiser.ResourceString("BatchSeparation.MaxPages.Text");

			}
		}


		/// <summary>
		/// Loads data to dialog control from PlugInMain.
		/// </summary>
		public override void LoadData()
		{
			base.LoadData();

			// Load data from configuration (from memory, probably copied from file by PlugInMain)
			this.fixedPagesRadioButton.Checked = this.editedSettings.FixedPages;
			// Both radio buttons are set explicitly, so the state is right whichever one was
			// checked before.
			this.variablePagesRadioButton.Checked = !this.editedSettings.FixedPages;
			this.separatorMarksEndOfDocumentCheckBox.Checked = this.editedSettings.SeparatorMarksEndOfDocument;
			this.includeSeparatorPageCheckBox.Checked = this.editedSettings.IncludeSeparatorPage;
			try
			{
				// NumericUpDown.Value throws when the value is outside Minimum..Maximum (1..50
				// here). For example, a stored count of 0 is rejected, and the box keeps its
				// current value.
				this.pageCountNumericUpDown.Value = this.editedSettings.ConcatenationCount;
			}
			catch
			{
				// Nothing to do
			}

			// The sign of MaximumPagesCount records whether the limit is active, and its magnitude
			// is the page count. For example, -25 leaves the box unchecked with 25 shown, and 25
			// checks it.
			this.maxPagesCheckBox.Checked = this.editedSettings.MaximumPagesCount>0;
			try
			{
				// A stored 0 gives Abs 0, which is below Minimum 1. The setter then throws and the
				// Enabled assignment after it is skipped.
				this.maxPagesNumericUpDown.Value = Math.Abs( this.editedSettings.MaximumPagesCount );
				this.maxPagesNumericUpDown.Enabled = this.editedSettings.MaximumPagesCount > 0;
			}
			catch
			{
				// Nothing to do
			}

			// The list is filled from the dictionary before the check states are applied, because
			// SetItemChecked works on item positions.
			ScanToPDF.UI.WinformsHelper.LoadListControl<SeparatorType>(this.separatorTypeCheckedListBox, separatorTypeValueDictionary, null, false);

			// Select all the proper checked items
			for (int i = 0; i < this.separatorTypeCheckedListBox.Items.Count; i++)
			{
				var curObj = this.separatorTypeCheckedListBox.Items[i];
				// Items that are not type/caption pairs are skipped, such as the placeholder
				// strings added by the designer.
				if (curObj is KeyValuePair<SeparatorType, string>)
				{
					var kvp = (KeyValuePair<SeparatorType, string>)curObj;
					// An item is checked when any of its key's bits appear in the stored flags.
					// For example, with the stored value Barcoded|Blank, those two items are
					// checked.
					var curVal = (this.editedSettings.SeparatorType & kvp.Key) != 0;
					this.separatorTypeCheckedListBox.SetItemChecked(i, curVal);
				}
			}

			// The group boxes are shown or hidden right away to match the flags just loaded.
			EnableGroupBox(this.editedSettings.SeparatorType);
			this.separatorValueTextBox.Text = this.editedSettings.BarcodeValue;
			this.expressionTextBox.Text = this.editedSettings.Expression;
			this.varPromotionCheckBox.Checked = this.editedSettings.PromoteVariables;
			this.conditionTextBox.Text = this.editedSettings.Condition;
			this.displayErrorOnEmptyDocumentCheckBox.Checked = this.editedSettings.EmptyDocumentOnDisplayError;
			this.actionScriptTextBox.Text = this.editedSettings.EmptyDocumentActionScript;

			this.showManualDocumentBreakCheckBox.Checked = this.editedSettings.PageMenuShowManualDocumentBreak;
			this.showPreventDocumentBreakCheckBox.Checked = this.editedSettings.PageMenuShowPreventDocumentBreak;
		}


		/// <summary>
		/// Flushes data from dialog control to PlugInMain.
		/// </summary>
		/// <remarks>
		/// If FlushData fails for some reason, an exception should be thrown. In that case, the PropertyPageDialog doesn't
		/// close, but continues to show. So the user has the possibility to correct his input, or choose <c>Cancel</c> button to
		/// abandon the operation.
		/// </remarks>
		public override void FlushData()
		{
			base.FlushData();

			// Transmit data to configuration (in memory, to be saved to file by PlugInMain)
			this.editedSettings.FixedPages = this.fixedPagesRadioButton.Checked;
			this.editedSettings.SeparatorMarksEndOfDocument = this.separatorMarksEndOfDocumentCheckBox.Checked;
			this.editedSettings.IncludeSeparatorPage = this.includeSeparatorPageCheckBox.Checked;
			this.editedSettings.ConcatenationCount = (int)this.pageCountNumericUpDown.Value;
			// This mirrors the sign scheme in LoadData. For example, checked with 30 stores 30,
			// and unchecked with 30 stores -30, which keeps the number for the next load.
			this.editedSettings.MaximumPagesCount = (int)(maxPagesCheckBox.Checked ? maxPagesNumericUpDown.Value : -maxPagesNumericUpDown.Value);
			this.editedSettings.SeparatorType = this.GetSeparatorTypeValue();
			this.editedSettings.BarcodeValue = this.separatorValueTextBox.Text;
			this.editedSettings.Expression = this.expressionTextBox.Text;
			this.editedSettings.Condition = this.conditionTextBox.Text;
			this.editedSettings.PromoteVariables = this.varPromotionCheckBox.Checked;
			this.editedSettings.EmptyDocumentOnDisplayError = this.displayErrorOnEmptyDocumentCheckBox.Checked;
			this.editedSettings.EmptyDocumentActionScript = this.actionScriptTextBox.Text;
			this.editedSettings.PageMenuShowManualDocumentBreak = this.showManualDocumentBreakCheckBox.Checked;
			this.editedSettings.PageMenuShowPreventDocumentBreak = this.showPreventDocumentBreakCheckBox.Checked;

			// The host's blank-page computation is switched according to the settings just written
			// above.
			this.plugInMain.ScanToPDFInstance.ComputeBlankPages = this.editedSettings.UseBlankPageAsSeparator;
		}

		/// <summary>
		///  gets the separator value
		/// </summary>
		/// <returns></returns>
		private SeparatorType GetSeparatorTypeValue()
		{
			// The checked keys are combined by addition, which matches a bitwise OR while each key
			// is a distinct single bit; the dictionary keys are unique. For example, items with
			// values 1 and 4 give 5, and no checked items give 0.
			var curValue = 0;
			for (int i = 0; i < this.separatorTypeCheckedListBox.Items.Count; i++)
			{
				if (this.separatorTypeCheckedListBox.GetItemChecked(i))
				{
					var curObj = this.separatorTypeCheckedListBox.Items[i];
					// Non-pair items, such as the designer placeholders, add nothing to the value.
					if (curObj is KeyValuePair<SeparatorType, string>)
					{
						var kvp = (KeyValuePair<SeparatorType, string>)curObj;
						curValue += (int)kvp.Key;
					}
				}
			}
			return (SeparatorType)curValue;
		}

		/// <summary>
		/// Enable or diable based on current state
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EnableGroups(object sender, EventArgs e)
		{
			// Ensure that the correct groups are enabled
			this.fixedPagesPanel.Enabled = this.fixedPagesRadioButton.Checked;
			// Choosing variable pages enables its panel, and that choice also drives the barcode
			// and expression group boxes. The condition group box is not set here.
			this.variablePagesPanel.Enabled = this.variablePagesRadioButton.Checked;
			this.barcodeGroupBox.Enabled = this.variablePagesRadioButton.Checked;
			this.expressionGroupBox.Enabled = this.variablePagesRadioButton.Checked;
		}

		/// <summary>
		/// Toogle boxes visibility
		/// </summary>
		/// <param name="sValue"></param>
		private void EnableGroupBox(SeparatorType sValue)
		{
			// Only three types have their own group box; Blank and SourceFileName have none. Each
			// box is shown only while its bit is set, and because the boxes sit in a
			// FlowLayoutPanel, hidden ones take no space and the rest move up.
			var enableBarcode = ( sValue & SeparatorType.Barcoded) != 0;
			var enableExpression = (sValue & SeparatorType.ChangingExpression) != 0;
			var enableCondition = (sValue & SeparatorType.Condition) != 0;

			barcodeGroupBox.Visible = enableBarcode;
			expressionGroupBox.Visible = enableExpression;
			conditionGroupbox.Visible = enableCondition;
		}
		#endregion




		#region " Private data "
		/// <summary>
		/// This container owns the expression editors created with it in InitializeComponent, and
		/// it is released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private TabPage uiTabPage;
		private CheckBox showPreventDocumentBreakCheckBox;
		private CheckBox showManualDocumentBreakCheckBox;
		private TabPage advancedTabPage;
		private TabPage separationTabPage;
		private Panel fixedPagesPanel;
		private Label labelPageCount;
		private NumericUpDown pageCountNumericUpDown;
		private RadioButton variablePagesRadioButton;
		private Panel variablePagesPanel;
		private CheckBox includeSeparatorPageCheckBox;
		private ExpressionEditBox separatorValueTextBox;
		private Label labelSeparatorValue;
		private ExpressionEditBox expressionTextBox;
		private CheckBox varPromotionCheckBox;
		private Label expressionLabel;
		private Label labelSeparatorIs;
		private RadioButton fixedPagesRadioButton;
		private TabControl settingsTabControl;
		/// <summary>
		/// Maps each separator type to its display caption. It is seeded in the constructor,
		/// localised in LoadLanguageDependentResources, and used as the data source of the checked
		/// list.
		/// </summary>
		private IDictionary<SeparatorType, string> separatorTypeValueDictionary;
		private CheckBox displayErrorOnEmptyDocumentCheckBox;
		private ExpressionMultilineEditBox actionScriptTextBox;
		private System.Windows.Forms.Label actionScriptLabel;
		private CheckedListBox separatorTypeCheckedListBox;
		private GroupBox expressionGroupBox;
		private GroupBox barcodeGroupBox;
		private CheckBox maxPagesCheckBox;
		private NumericUpDown maxPagesNumericUpDown;
		private CheckBox separatorMarksEndOfDocumentCheckBox;
		private GroupBox conditionGroupbox;
		private ExpressionEditBox conditionTextBox;
		private Label conditionLabel;
		private FlowLayoutPanel flowLayoutPanel;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on explicit disposal, not when called from
			// a finalizer. It can be null if InitializeComponent failed before creating it.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// The base class always gets its Dispose call, whether or not the container existed.
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.settingsTabControl = new System.Windows.Forms.TabControl();
            this.separationTabPage = new System.Windows.Forms.TabPage();
            this.fixedPagesPanel = new System.Windows.Forms.Panel();
            this.labelPageCount = new System.Windows.Forms.Label();
            this.pageCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.variablePagesRadioButton = new System.Windows.Forms.RadioButton();
            this.variablePagesPanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.barcodeGroupBox = new System.Windows.Forms.GroupBox();
            this.separatorValueTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox(this.components);
            this.labelSeparatorValue = new System.Windows.Forms.Label();
            this.expressionGroupBox = new System.Windows.Forms.GroupBox();
            this.expressionTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox(this.components);
            this.varPromotionCheckBox = new System.Windows.Forms.CheckBox();
            this.expressionLabel = new System.Windows.Forms.Label();
            this.conditionGroupbox = new System.Windows.Forms.GroupBox();
            this.conditionTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox(this.components);
            this.conditionLabel = new System.Windows.Forms.Label();
            this.separatorMarksEndOfDocumentCheckBox = new System.Windows.Forms.CheckBox();
            this.includeSeparatorPageCheckBox = new System.Windows.Forms.CheckBox();
            this.separatorTypeCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.labelSeparatorIs = new System.Windows.Forms.Label();
            this.fixedPagesRadioButton = new System.Windows.Forms.RadioButton();
            this.advancedTabPage = new System.Windows.Forms.TabPage();
            this.maxPagesCheckBox = new System.Windows.Forms.CheckBox();
            this.maxPagesNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.actionScriptLabel = new System.Windows.Forms.Label();
            this.actionScriptTextBox = new ScanToPDFUI.WinForms.Controls.ExpressionMultilineEditBox(this.components);
            this.displayErrorOnEmptyDocumentCheckBox = new System.Windows.Forms.CheckBox();
            this.uiTabPage = new System.Windows.Forms.TabPage();
            this.showPreventDocumentBreakCheckBox = new System.Windows.Forms.CheckBox();
            this.showManualDocumentBreakCheckBox = new System.Windows.Forms.CheckBox();
            this.settingsTabControl.SuspendLayout();
            this.separationTabPage.SuspendLayout();
            this.fixedPagesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageCountNumericUpDown)).BeginInit();
            this.variablePagesPanel.SuspendLayout();
            this.flowLayoutPanel.SuspendLayout();
            this.barcodeGroupBox.SuspendLayout();
            this.expressionGroupBox.SuspendLayout();
            this.conditionGroupbox.SuspendLayout();
            this.advancedTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxPagesNumericUpDown)).BeginInit();
            this.uiTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingsTabControl
            // 
            this.settingsTabControl.Controls.Add(this.separationTabPage);
            this.settingsTabControl.Controls.Add(this.advancedTabPage);
            this.settingsTabControl.Controls.Add(this.uiTabPage);
            this.settingsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsTabControl.Location = new System.Drawing.Point(0, 0);
            this.settingsTabControl.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.settingsTabControl.Name = "settingsTabControl";
            this.settingsTabControl.SelectedIndex = 0;
            this.settingsTabControl.Size = new System.Drawing.Size(1061, 1022);
            this.settingsTabControl.TabIndex = 40;
            // 
            // separationTabPage
            // 
            this.separationTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.separationTabPage.Controls.Add(this.fixedPagesPanel);
            this.separationTabPage.Controls.Add(this.variablePagesRadioButton);
            this.separationTabPage.Controls.Add(this.variablePagesPanel);
            this.separationTabPage.Controls.Add(this.fixedPagesRadioButton);
            this.separationTabPage.Location = new System.Drawing.Point(8, 39);
            this.separationTabPage.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.separationTabPage.Name = "separationTabPage";
            this.separationTabPage.Padding = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.separationTabPage.Size = new System.Drawing.Size(1045, 975);
            this.separationTabPage.TabIndex = 0;
            // 
            // fixedPagesPanel
            // 
            this.fixedPagesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fixedPagesPanel.Controls.Add(this.labelPageCount);
            this.fixedPagesPanel.Controls.Add(this.pageCountNumericUpDown);
            this.fixedPagesPanel.Location = new System.Drawing.Point(12, 65);
            this.fixedPagesPanel.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.fixedPagesPanel.Name = "fixedPagesPanel";
            this.fixedPagesPanel.Size = new System.Drawing.Size(1008, 61);
            this.fixedPagesPanel.TabIndex = 33;
            // 
            // labelPageCount
            // 
            this.labelPageCount.Location = new System.Drawing.Point(5, 11);
            this.labelPageCount.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelPageCount.Name = "labelPageCount";
            this.labelPageCount.Size = new System.Drawing.Size(272, 40);
            this.labelPageCount.TabIndex = 26;
            // 
            // pageCountNumericUpDown
            // 
            this.pageCountNumericUpDown.Location = new System.Drawing.Point(288, 14);
            this.pageCountNumericUpDown.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.pageCountNumericUpDown.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.pageCountNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.pageCountNumericUpDown.Name = "pageCountNumericUpDown";
            this.pageCountNumericUpDown.Size = new System.Drawing.Size(100, 31);
            this.pageCountNumericUpDown.TabIndex = 2;
            this.pageCountNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // variablePagesRadioButton
            // 
            this.variablePagesRadioButton.Location = new System.Drawing.Point(12, 160);
            this.variablePagesRadioButton.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.variablePagesRadioButton.Name = "variablePagesRadioButton";
            this.variablePagesRadioButton.Size = new System.Drawing.Size(640, 40);
            this.variablePagesRadioButton.TabIndex = 3;
            // 
            // variablePagesPanel
            // 
            this.variablePagesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.variablePagesPanel.Controls.Add(this.flowLayoutPanel);
            this.variablePagesPanel.Controls.Add(this.separatorMarksEndOfDocumentCheckBox);
            this.variablePagesPanel.Controls.Add(this.includeSeparatorPageCheckBox);
            this.variablePagesPanel.Controls.Add(this.separatorTypeCheckedListBox);
            this.variablePagesPanel.Controls.Add(this.labelSeparatorIs);
            this.variablePagesPanel.Location = new System.Drawing.Point(12, 210);
            this.variablePagesPanel.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.variablePagesPanel.Name = "variablePagesPanel";
            this.variablePagesPanel.Size = new System.Drawing.Size(1008, 733);
            this.variablePagesPanel.TabIndex = 34;
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel.Controls.Add(this.barcodeGroupBox);
            this.flowLayoutPanel.Controls.Add(this.expressionGroupBox);
            this.flowLayoutPanel.Controls.Add(this.conditionGroupbox);
            this.flowLayoutPanel.Location = new System.Drawing.Point(13, 288);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(995, 406);
            this.flowLayoutPanel.TabIndex = 46;
            // 
            // barcodeGroupBox
            // 
            this.barcodeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.barcodeGroupBox.Controls.Add(this.separatorValueTextBox);
            this.barcodeGroupBox.Controls.Add(this.labelSeparatorValue);
            this.barcodeGroupBox.Location = new System.Drawing.Point(5, 6);
            this.barcodeGroupBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.barcodeGroupBox.Name = "barcodeGroupBox";
            this.barcodeGroupBox.Padding = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.barcodeGroupBox.Size = new System.Drawing.Size(984, 97);
            this.barcodeGroupBox.TabIndex = 44;
            this.barcodeGroupBox.TabStop = false;
            // 
            // separatorValueTextBox
            // 
            this.separatorValueTextBox.AcceptReturns = false;
            this.separatorValueTextBox.AcceptTabs = false;
            this.separatorValueTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.separatorValueTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.separatorValueTextBox.BorderStyle = QWhale.Common.EditBorderStyle.BorderSingleFlat;
            this.separatorValueTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.separatorValueTextBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.separatorValueTextBox.Location = new System.Drawing.Point(348, 36);
            this.separatorValueTextBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.separatorValueTextBox.Name = "separatorValueTextBox";
            this.separatorValueTextBox.SearchGlobal = false;
            this.separatorValueTextBox.SingleLineMode = true;
            this.separatorValueTextBox.Size = new System.Drawing.Size(622, 37);
            this.separatorValueTextBox.TabIndex = 7;
            this.separatorValueTextBox.Text = "";
            // 
            // labelSeparatorValue
            // 
            this.labelSeparatorValue.Location = new System.Drawing.Point(24, 36);
            this.labelSeparatorValue.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelSeparatorValue.Name = "labelSeparatorValue";
            this.labelSeparatorValue.Size = new System.Drawing.Size(315, 40);
            this.labelSeparatorValue.TabIndex = 34;
            this.labelSeparatorValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // expressionGroupBox
            // 
            this.expressionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expressionGroupBox.Controls.Add(this.expressionTextBox);
            this.expressionGroupBox.Controls.Add(this.varPromotionCheckBox);
            this.expressionGroupBox.Controls.Add(this.expressionLabel);
            this.expressionGroupBox.Location = new System.Drawing.Point(5, 115);
            this.expressionGroupBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.expressionGroupBox.Name = "expressionGroupBox";
            this.expressionGroupBox.Padding = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.expressionGroupBox.Size = new System.Drawing.Size(984, 148);
            this.expressionGroupBox.TabIndex = 45;
            this.expressionGroupBox.TabStop = false;
            // 
            // expressionTextBox
            // 
            this.expressionTextBox.AcceptReturns = false;
            this.expressionTextBox.AcceptTabs = false;
            this.expressionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expressionTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.expressionTextBox.BorderStyle = QWhale.Common.EditBorderStyle.BorderSingleFlat;
            this.expressionTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.expressionTextBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.expressionTextBox.Location = new System.Drawing.Point(341, 36);
            this.expressionTextBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.expressionTextBox.Name = "expressionTextBox";
            this.expressionTextBox.SearchGlobal = false;
            this.expressionTextBox.SingleLineMode = true;
            this.expressionTextBox.Size = new System.Drawing.Size(629, 37);
            this.expressionTextBox.TabIndex = 8;
            this.expressionTextBox.Text = "";
            // 
            // varPromotionCheckBox
            // 
            this.varPromotionCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.varPromotionCheckBox.Location = new System.Drawing.Point(20, 89);
            this.varPromotionCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.varPromotionCheckBox.Name = "varPromotionCheckBox";
            this.varPromotionCheckBox.Size = new System.Drawing.Size(952, 42);
            this.varPromotionCheckBox.TabIndex = 9;
            // 
            // expressionLabel
            // 
            this.expressionLabel.Location = new System.Drawing.Point(20, 36);
            this.expressionLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.expressionLabel.Name = "expressionLabel";
            this.expressionLabel.Size = new System.Drawing.Size(309, 40);
            this.expressionLabel.TabIndex = 32;
            this.expressionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // conditionGroupbox
            // 
            this.conditionGroupbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.conditionGroupbox.Controls.Add(this.conditionTextBox);
            this.conditionGroupbox.Controls.Add(this.conditionLabel);
            this.conditionGroupbox.Location = new System.Drawing.Point(5, 275);
            this.conditionGroupbox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.conditionGroupbox.Name = "conditionGroupbox";
            this.conditionGroupbox.Padding = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.conditionGroupbox.Size = new System.Drawing.Size(984, 119);
            this.conditionGroupbox.TabIndex = 45;
            this.conditionGroupbox.TabStop = false;
            // 
            // conditionTextBox
            // 
            this.conditionTextBox.AcceptReturns = false;
            this.conditionTextBox.AcceptTabs = false;
            this.conditionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.conditionTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.conditionTextBox.BorderStyle = QWhale.Common.EditBorderStyle.BorderSingleFlat;
            this.conditionTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.conditionTextBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.conditionTextBox.Location = new System.Drawing.Point(341, 36);
            this.conditionTextBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.conditionTextBox.Name = "conditionTextBox";
            this.conditionTextBox.SearchGlobal = false;
            this.conditionTextBox.SingleLineMode = true;
            this.conditionTextBox.Size = new System.Drawing.Size(629, 37);
            this.conditionTextBox.TabIndex = 8;
            this.conditionTextBox.Text = "";
            // 
            // conditionLabel
            // 
            this.conditionLabel.Location = new System.Drawing.Point(20, 36);
            this.conditionLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.conditionLabel.Name = "conditionLabel";
            this.conditionLabel.Size = new System.Drawing.Size(309, 40);
            this.conditionLabel.TabIndex = 32;
            this.conditionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // separatorMarksEndOfDocumentCheckBox
            // 
            this.separatorMarksEndOfDocumentCheckBox.Location = new System.Drawing.Point(291, 240);
            this.separatorMarksEndOfDocumentCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.separatorMarksEndOfDocumentCheckBox.Name = "separatorMarksEndOfDocumentCheckBox";
            this.separatorMarksEndOfDocumentCheckBox.Size = new System.Drawing.Size(671, 34);
            this.separatorMarksEndOfDocumentCheckBox.TabIndex = 6;
            // 
            // includeSeparatorPageCheckBox
            // 
            this.includeSeparatorPageCheckBox.Location = new System.Drawing.Point(291, 183);
            this.includeSeparatorPageCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.includeSeparatorPageCheckBox.Name = "includeSeparatorPageCheckBox";
            this.includeSeparatorPageCheckBox.Size = new System.Drawing.Size(671, 42);
            this.includeSeparatorPageCheckBox.TabIndex = 5;
            // 
            // separatorTypeCheckedListBox
            // 
            this.separatorTypeCheckedListBox.CheckOnClick = true;
            this.separatorTypeCheckedListBox.Items.AddRange(new object[] {
            " ",
            " ",
            " ",
            " ",
            " "});
            this.separatorTypeCheckedListBox.Location = new System.Drawing.Point(288, 11);
            this.separatorTypeCheckedListBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.separatorTypeCheckedListBox.Name = "separatorTypeCheckedListBox";
            this.separatorTypeCheckedListBox.Size = new System.Drawing.Size(636, 160);
            this.separatorTypeCheckedListBox.TabIndex = 4;
            // 
            // labelSeparatorIs
            // 
            this.labelSeparatorIs.Location = new System.Drawing.Point(5, 6);
            this.labelSeparatorIs.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelSeparatorIs.Name = "labelSeparatorIs";
            this.labelSeparatorIs.Size = new System.Drawing.Size(269, 40);
            this.labelSeparatorIs.TabIndex = 37;
            this.labelSeparatorIs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fixedPagesRadioButton
            // 
            this.fixedPagesRadioButton.Location = new System.Drawing.Point(12, 8);
            this.fixedPagesRadioButton.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.fixedPagesRadioButton.Name = "fixedPagesRadioButton";
            this.fixedPagesRadioButton.Size = new System.Drawing.Size(640, 56);
            this.fixedPagesRadioButton.TabIndex = 1;
            // 
            // advancedTabPage
            // 
            this.advancedTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.advancedTabPage.Controls.Add(this.maxPagesCheckBox);
            this.advancedTabPage.Controls.Add(this.maxPagesNumericUpDown);
            this.advancedTabPage.Controls.Add(this.actionScriptLabel);
            this.advancedTabPage.Controls.Add(this.actionScriptTextBox);
            this.advancedTabPage.Controls.Add(this.displayErrorOnEmptyDocumentCheckBox);
            this.advancedTabPage.Location = new System.Drawing.Point(8, 39);
            this.advancedTabPage.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.advancedTabPage.Name = "advancedTabPage";
            this.advancedTabPage.Size = new System.Drawing.Size(1045, 975);
            this.advancedTabPage.TabIndex = 3;
            // 
            // maxPagesCheckBox
            // 
            this.maxPagesCheckBox.Location = new System.Drawing.Point(20, 11);
            this.maxPagesCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.maxPagesCheckBox.Name = "maxPagesCheckBox";
            this.maxPagesCheckBox.Size = new System.Drawing.Size(621, 46);
            this.maxPagesCheckBox.TabIndex = 1;
            this.maxPagesCheckBox.UseVisualStyleBackColor = true;
            // 
            // maxPagesNumericUpDown
            // 
            this.maxPagesNumericUpDown.Location = new System.Drawing.Point(651, 15);
            this.maxPagesNumericUpDown.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.maxPagesNumericUpDown.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.maxPagesNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.maxPagesNumericUpDown.Name = "maxPagesNumericUpDown";
            this.maxPagesNumericUpDown.Size = new System.Drawing.Size(100, 31);
            this.maxPagesNumericUpDown.TabIndex = 2;
            this.maxPagesNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // actionScriptLabel
            // 
            this.actionScriptLabel.Location = new System.Drawing.Point(19, 136);
            this.actionScriptLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.actionScriptLabel.Name = "actionScriptLabel";
            this.actionScriptLabel.Size = new System.Drawing.Size(1021, 44);
            this.actionScriptLabel.TabIndex = 15;
            // 
            // actionScriptTextBox
            // 
            this.actionScriptTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.actionScriptTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.actionScriptTextBox.BorderStyle = QWhale.Common.EditBorderStyle.BorderSingleFlat;
            this.actionScriptTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.actionScriptTextBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.actionScriptTextBox.Location = new System.Drawing.Point(16, 182);
            this.actionScriptTextBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.actionScriptTextBox.Name = "actionScriptTextBox";
            this.actionScriptTextBox.SearchGlobal = false;
            this.actionScriptTextBox.Size = new System.Drawing.Size(1007, 560);
            this.actionScriptTextBox.TabIndex = 4;
            this.actionScriptTextBox.Text = "";
            // 
            // displayErrorOnEmptyDocumentCheckBox
            // 
            this.displayErrorOnEmptyDocumentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.displayErrorOnEmptyDocumentCheckBox.Location = new System.Drawing.Point(19, 81);
            this.displayErrorOnEmptyDocumentCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.displayErrorOnEmptyDocumentCheckBox.Name = "displayErrorOnEmptyDocumentCheckBox";
            this.displayErrorOnEmptyDocumentCheckBox.Size = new System.Drawing.Size(1021, 42);
            this.displayErrorOnEmptyDocumentCheckBox.TabIndex = 3;
            // 
            // uiTabPage
            // 
            this.uiTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.uiTabPage.Controls.Add(this.showPreventDocumentBreakCheckBox);
            this.uiTabPage.Controls.Add(this.showManualDocumentBreakCheckBox);
            this.uiTabPage.Location = new System.Drawing.Point(8, 39);
            this.uiTabPage.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.uiTabPage.Name = "uiTabPage";
            this.uiTabPage.Size = new System.Drawing.Size(1045, 975);
            this.uiTabPage.TabIndex = 2;
            // 
            // showPreventDocumentBreakCheckBox
            // 
            this.showPreventDocumentBreakCheckBox.AutoSize = true;
            this.showPreventDocumentBreakCheckBox.Location = new System.Drawing.Point(24, 72);
            this.showPreventDocumentBreakCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.showPreventDocumentBreakCheckBox.Name = "showPreventDocumentBreakCheckBox";
            this.showPreventDocumentBreakCheckBox.Size = new System.Drawing.Size(28, 27);
            this.showPreventDocumentBreakCheckBox.TabIndex = 2;
            this.showPreventDocumentBreakCheckBox.UseVisualStyleBackColor = true;
            // 
            // showManualDocumentBreakCheckBox
            // 
            this.showManualDocumentBreakCheckBox.AutoSize = true;
            this.showManualDocumentBreakCheckBox.Location = new System.Drawing.Point(24, 31);
            this.showManualDocumentBreakCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.showManualDocumentBreakCheckBox.Name = "showManualDocumentBreakCheckBox";
            this.showManualDocumentBreakCheckBox.Size = new System.Drawing.Size(28, 27);
            this.showManualDocumentBreakCheckBox.TabIndex = 1;
            this.showManualDocumentBreakCheckBox.UseVisualStyleBackColor = true;
            // 
            // BatchSeparationSettingsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.settingsTabControl);
            this.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Name = "BatchSeparationSettingsPage";
            this.Size = new System.Drawing.Size(1061, 1022);
            this.settingsTabControl.ResumeLayout(false);
            this.separationTabPage.ResumeLayout(false);
            this.fixedPagesPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pageCountNumericUpDown)).EndInit();
            this.variablePagesPanel.ResumeLayout(false);
            this.flowLayoutPanel.ResumeLayout(false);
            this.barcodeGroupBox.ResumeLayout(false);
            this.expressionGroupBox.ResumeLayout(false);
            this.conditionGroupbox.ResumeLayout(false);
            this.advancedTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.maxPagesNumericUpDown)).EndInit();
            this.uiTabPage.ResumeLayout(false);
            this.uiTabPage.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
