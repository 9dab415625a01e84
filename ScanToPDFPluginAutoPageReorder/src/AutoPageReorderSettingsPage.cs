/*
 * Edits the plugin's AutoPageReorderSettings on a WinForms property page. The constructor builds
 * the controls, wires handlers that enable, disable, show or hide dependent controls, and creates
 * three enum-to-caption maps whose captions start empty. LoadLanguageDependentResources fills
 * those captions and the label texts from the localiser, then reloads the combo boxes without
 * losing their selection. LoadData copies editedSettings into the controls, FlushData copies the
 * controls back, and OnApply flushes and then hands editedSettings to the plugin to save. The maps
 * must hold their keys before any of these methods loads a combo box, and the constructor makes
 * sure of that.
 */
using System;
using System.Collections.Generic;
using ScanToPDF.UI;
using Vallator.Core.Localisation;
using System.Windows.Forms;
using ScanToPDFUI.WinForms.Controls;

namespace ScanToPDF.Plugin.AutoPageReorder
{
    /// <summary>
    /// The generic base supplies plugInMain and editedSettings, which every method below reads or
    /// writes; its type arguments tie the page to AutoPageReorderSettings and PlugInMain.
    /// </summary>
    public class AutoPageReorderSettingsPage : PluginPropertyPageBase<AutoPageReorderSettings, PlugInMain>
    {
        /// <summary>
        /// Each map links an enum value to its display caption and is the data source passed to
        /// LoadListControl; the keys are fixed in the constructor, and only the captions change
        /// afterwards.
        /// </summary>
        private IDictionary<PageSplitMode, string> pageSplitModeDictionary = null;
        private IDictionary<AutopageReoderMode, string> autopageReoderModeDictionary = null;
        private IDictionary<SplitPositioning, string> splitPositioningDictionary = null;

        public AutoPageReorderSettingsPage(PlugInMain plugInMain)
            : base(plugInMain)
        {
            //
            // Required for Windows Form Designer support
            //
            try
            {
                InitializeComponent();
            }
            catch
            {
                throw;
            }

            // Puts the dynamic panel exactly over the fixed one (the designer places it at 145,201
            // against 158,190), so the two panels swap in the same spot when the positioning
            // handler toggles their visibility.
            this.dynamicPositioningPanel.Location = this.fixedPositioningPanel.Location;

            this.headerSizeEditBox.Initialise(this.plugInMain.ScanToPDFInstance);
            this.footerSizeEditBox.Initialise(this.plugInMain.ScanToPDFInstance);
            this.bcRegexExpressionEditBox.Initialise(this.plugInMain.ScanToPDFInstance);
            this.maxSizeExpressionEditBox.Initialise(this.plugInMain.ScanToPDFInstance);


            // The whole split group box, including the header and footer options, is usable only
            // while a split mode other than None is chosen.
            this.pageSplittingComboBox.SelectedIndexChanged += delegate(object sender, EventArgs e)
            { this.pageSplittingGroupBox.Enabled = (PageSplitMode)this.pageSplittingComboBox.SelectedValue != PageSplitMode.None; };

            // Exactly one positioning panel is visible at a time: DynamicFromBarcode shows the
            // barcode regex, offset and max size fields, and Fixed shows the zone count.
            this.splitPositioningComboBox.SelectedIndexChanged += delegate(object sender, EventArgs e)
            {
                bool autoPositioning = (SplitPositioning)this.splitPositioningComboBox.SelectedValue == SplitPositioning.DynamicFromBarcode;

                this.fixedPositioningPanel.Visible = !autoPositioning;
                this.dynamicPositioningPanel.Visible = autoPositioning;
            };

            // Keys are added with empty captions so that LoadData and
            // LoadLanguageDependentResources can fill the combo boxes in either order; Add throws
            // on a duplicate key, so each enum value is listed once.
            this.pageSplitModeDictionary = new Dictionary<PageSplitMode, string>();
            this.pageSplitModeDictionary.Add(PageSplitMode.None, string.Empty);
            this.pageSplitModeDictionary.Add(PageSplitMode.HorizontalSplit, string.Empty);
            this.pageSplitModeDictionary.Add(PageSplitMode.VerticalSplit, string.Empty);

            this.autopageReoderModeDictionary = new Dictionary<AutopageReoderMode, string>();
            this.autopageReoderModeDictionary.Add(AutopageReoderMode.None, string.Empty);
            this.autopageReoderModeDictionary.Add(AutopageReoderMode.InterleavePages, string.Empty);
            this.autopageReoderModeDictionary.Add(AutopageReoderMode.InterleavePagesReverseOrder, string.Empty);
            this.autopageReoderModeDictionary.Add(AutopageReoderMode.Booklet, string.Empty);

            this.splitPositioningDictionary = new Dictionary<SplitPositioning, string>();
            this.splitPositioningDictionary.Add(SplitPositioning.Fixed, string.Empty);
            this.splitPositioningDictionary.Add(SplitPositioning.DynamicFromBarcode, string.Empty);

            // An output checkbox only applies when its matching capture checkbox is ticked, so its
            // Enabled state follows that box; its own Checked value is left unchanged.
            this.includeHdrInCaptureCheckBox.CheckedChanged += delegate(object sender, EventArgs e)
            { this.includeHdrInOutputCheckBox.Enabled = this.includeHdrInCaptureCheckBox.Checked; };

            this.includeFtrInCaptureCheckBox.CheckedChanged += delegate(object sender, EventArgs e)
            { this.includeFtrInOutputCheckBox.Enabled = this.includeFtrInCaptureCheckBox.Checked; };


        }

        /// <summary>
        /// Captions are written through the indexer into the same maps, and each combo box is then
        /// reloaded from its map so the new text appears.
        /// </summary>
        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
			base.LoadLanguageDependentResources(localiser);
            // With a null localiser only the base class runs, and every caption keeps its previous
            // text, which is empty on first use.
            if (localiser != null)
            {
                this.pageSplittingLabel.Text = localiser.ResourceString("AutoPageReorder.PageSplitLabel.Text");
                this.autopageReorderModeLabel.Text = localiser.ResourceString("AutoPageReorder.ModeLabel.Text");
                this.pageSplitModeDictionary[PageSplitMode.None] = localiser.ResourceString("AutoPageReorder.PageSplitMode.None");
                this.pageSplitModeDictionary[PageSplitMode.HorizontalSplit] = localiser.ResourceString("AutoPageReorder.PageSplitMode.HorizontalSplit");
                this.pageSplitModeDictionary[PageSplitMode.VerticalSplit] = localiser.ResourceString("AutoPageReorder.PageSplitMode.VerticalSplit");
                
                
                // The current choice is captured before the reload so that a language change keeps
                // it; for example, VerticalSplit stays selected and only its caption changes. With
                // nothing selected yet, the choice falls back to None.
                PageSplitMode selectedPageSplitMode = PageSplitMode.None;
                if (this.pageSplittingComboBox.SelectedValue != null)
                {
                    selectedPageSplitMode = (PageSplitMode)this.pageSplittingComboBox.SelectedValue;
                }
                this.pageSplittingComboBox.LoadListControl(this.pageSplitModeDictionary, selectedPageSplitMode, false);

                this.autopageReoderModeDictionary[AutopageReoderMode.None] = localiser.ResourceString("AutoPageReorder.AutoPageReorderMode.None");
                this.autopageReoderModeDictionary[AutopageReoderMode.InterleavePages] = localiser.ResourceString("AutoPageReorder.AutoPageReorderMode.InterleavePages");
                this.autopageReoderModeDictionary[AutopageReoderMode.InterleavePagesReverseOrder] = localiser.ResourceString("AutoPageReorder.AutoPageReorderMode.InterleavePagesReverseOrder");
                this.autopageReoderModeDictionary[AutopageReoderMode.Booklet] = localiser.ResourceString("AutoPageReorder.AutoPageReorderMode.Booklet");


                AutopageReoderMode selectedAutoRotateMode = AutopageReoderMode.None;
                if (this.autopageReorderModeComboBox.SelectedValue != null)
                {
                    selectedAutoRotateMode = (AutopageReoderMode)this.autopageReorderModeComboBox.SelectedValue;
                }
                this.autopageReorderModeComboBox.LoadListControl(this.autopageReoderModeDictionary, selectedAutoRotateMode, false);

                this.splitPositioningLabel.Text = localiser.ResourceString("AutoPageReorder.SplitPositioning.Label");
                this.splitPositioningDictionary[SplitPositioning.Fixed] = localiser.ResourceString("AutoPageReorder.SplitPositioning.Fixed");
                this.splitPositioningDictionary[SplitPositioning.DynamicFromBarcode] = localiser.ResourceString("AutoPageReorder.SplitPositioning.DynamicFromBarcode");

                // Fixed is the fallback here, the same positioning that shows the fixed panel.
                SplitPositioning selectedSplitPositioning = SplitPositioning.Fixed;
                if (this.splitPositioningComboBox.SelectedValue != null)
                {
                    selectedSplitPositioning = (SplitPositioning)this.splitPositioningComboBox.SelectedValue;
                }
                this.splitPositioningComboBox.LoadListControl(this.splitPositioningDictionary, selectedSplitPositioning, false);

                this.splitZoneCountLabel.Text = localiser.ResourceString("AutoPageReorder.SplitZoneCount.Text");
                this.dynamicPositioningOffsetLabel.Text = localiser.ResourceString("AutoPageReorder.DynamicPositioningOffset.Text");
                this.bcRegexLabel.Text = localiser.ResourceString("AutoPageReorder.DynamicPositioningBCRegex.Text");
                this.maxSizeLabel.Text = localiser.ResourceString("AutoPageReorder.DynamicPositioningMaxSize.Text");
                this.headerSizeLabel.Text = localiser.ResourceString("AutoPageReorder.HeaderSize.Text");
                this.footerSizeLabel.Text = localiser.ResourceString("AutoPageReorder.FooterSize.Text");
                this.includeHdrInCaptureCheckBox.Text = localiser.ResourceString("AutoPageReorder.IncludeHdrInCapture.Text");
                this.includeHdrInOutputCheckBox.Text = localiser.ResourceString("AutoPageReorder.IncludeHdrInOutput.Text");
                this.includeFtrInCaptureCheckBox.Text = localiser.ResourceString("AutoPageReorder.IncludeFtrInCapture.Text");
                this.includeFtrInOutputCheckBox.Text = localiser.ResourceString("AutoPageReorder.IncludeFtrInOutput.Text");
            }
        }

		/// <summary>
		/// FlushData must run first, otherwise SaveEditSettings would receive editedSettings
		/// without the latest control values.
		/// </summary>
		public override void OnApply()
		{
            // Flush combo box selections back to settings object
            FlushData();
			this.plugInMain.SaveEditSettings(this.editedSettings);
		}

		public override void LoadData()
		{
			base.LoadData();

            // Load the app specific dropdown too
            this.pageSplittingComboBox.LoadListControl(this.pageSplitModeDictionary, this.editedSettings.PageSplitMode, false);
            this.autopageReorderModeComboBox.LoadListControl(this.autopageReoderModeDictionary, this.editedSettings.AutopageReoderMode, false);
            this.splitPositioningComboBox.LoadListControl(this.splitPositioningDictionary, this.editedSettings.SplitPositioning, false);
            // Both numeric boxes accept 1 to 1000, as set in the designer; assigning a stored
            // value outside that range makes NumericUpDown throw ArgumentOutOfRangeException.
            this.splitZoneCountNumericUpDown.Value = this.editedSettings.SplitZoneCount;
            this.dynamicPositioningOffsetNumericUpDown.Value = this.editedSettings.SplitOffset;
            this.bcRegexExpressionEditBox.Text = this.editedSettings.BCRegexExpression;
            this.maxSizeExpressionEditBox.Text = this.editedSettings.MaxSizeExpression;
            this.headerSizeEditBox.Text = this.editedSettings.HeaderSizeExpression;
            this.footerSizeEditBox.Text = this.editedSettings.FooterSizeExpression;
            // Enabled is set directly because assigning Checked on a capture box raises
            // CheckedChanged only when the value actually changes. If the box already matches the
            // stored value, the handler would not run, and the output box could keep an Enabled
            // state that no longer fits.
            this.includeHdrInOutputCheckBox.Enabled = this.editedSettings.IncludeHeaderInCapture;
            this.includeFtrInOutputCheckBox.Enabled = this.editedSettings.IncludeFooterInCapture;
            this.includeHdrInCaptureCheckBox.Checked = this.editedSettings.IncludeHeaderInCapture;
            this.includeHdrInOutputCheckBox.Checked = this.editedSettings.IncludeHeaderInOutputDocument;
            this.includeFtrInCaptureCheckBox.Checked = this.editedSettings.IncludeFooterInCapture;
            this.includeFtrInOutputCheckBox.Checked = this.editedSettings.IncludeFooterInOutputDocument;

		}

        /// <summary>
        /// Reverse of LoadData: every control is read back into editedSettings, which stays in
        /// memory until OnApply passes it on.
        /// </summary>
        public override void FlushData()
        {
            base.FlushData();

            // Flush the app specific dropdown too
            this.editedSettings.PageSplitMode = (PageSplitMode)this.pageSplittingComboBox.SelectedValue;
            this.editedSettings.AutopageReoderMode = (AutopageReoderMode)this.autopageReorderModeComboBox.SelectedValue;
            this.editedSettings.SplitPositioning = (SplitPositioning)this.splitPositioningComboBox.SelectedValue;
            // Converting decimal to int would drop fractions, but the boxes show no decimal
            // places, so the values are whole numbers from 1 to 1000.
            this.editedSettings.SplitZoneCount = (int)this.splitZoneCountNumericUpDown.Value;
            this.editedSettings.SplitOffset = (int)this.dynamicPositioningOffsetNumericUpDown.Value;
            this.editedSettings.BCRegexExpression = this.bcRegexExpressionEditBox.Text;
            this.editedSettings.MaxSizeExpression = this.maxSizeExpressionEditBox.Text;
            this.editedSettings.HeaderSizeExpression = this.headerSizeEditBox.Text;
            this.editedSettings.FooterSizeExpression = this.footerSizeEditBox.Text;
            // Output flags are stored even while their checkbox is disabled, so an output box that
            // is ticked but disabled still saves as true.
            this.editedSettings.IncludeHeaderInCapture = this.includeHdrInCaptureCheckBox.Checked;
            this.editedSettings.IncludeHeaderInOutputDocument = this.includeHdrInOutputCheckBox.Checked;
            this.editedSettings.IncludeFooterInCapture = this.includeFtrInCaptureCheckBox.Checked;
            this.editedSettings.IncludeFooterInOutputDocument = this.includeFtrInOutputCheckBox.Checked;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on explicit disposal; it holds the three
            // ExpressionEditBox controls and the regex edit box that InitializeComponent built
            // with it.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Form Designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.autopageReorderModeComboBox = new System.Windows.Forms.ComboBox();
            this.autopageReorderModeLabel = new System.Windows.Forms.Label();
            this.pageSplittingLabel = new System.Windows.Forms.Label();
            this.pageSplittingComboBox = new System.Windows.Forms.ComboBox();
            this.splitZoneCountLabel = new System.Windows.Forms.Label();
            this.headerSizeLabel = new System.Windows.Forms.Label();
            this.splitZoneCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.footerSizeLabel = new System.Windows.Forms.Label();
            this.pageSplittingGroupBox = new System.Windows.Forms.GroupBox();
            this.dynamicPositioningPanel = new System.Windows.Forms.Panel();
            this.maxSizeExpressionEditBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox(this.components);
            this.maxSizeLabel = new System.Windows.Forms.Label();
            this.bcRegexExpressionEditBox = new ScanToPDFUI.WinForms.Controls.RegularExpressionMultilineEditBox(this.components);
            this.bcRegexLabel = new System.Windows.Forms.Label();
            this.dynamicPositioningOffsetNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.dynamicPositioningOffsetLabel = new System.Windows.Forms.Label();
            this.fixedPositioningPanel = new System.Windows.Forms.Panel();
            this.splitPositioningComboBox = new System.Windows.Forms.ComboBox();
            this.splitPositioningLabel = new System.Windows.Forms.Label();
            this.footerSizeEditBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox(this.components);
            this.headerSizeEditBox = new ScanToPDFUI.WinForms.Controls.ExpressionEditBox(this.components);
            this.includeHdrInOutputCheckBox = new System.Windows.Forms.CheckBox();
            this.includeFtrInOutputCheckBox = new System.Windows.Forms.CheckBox();
            this.includeHdrInCaptureCheckBox = new System.Windows.Forms.CheckBox();
            this.includeFtrInCaptureCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitZoneCountNumericUpDown)).BeginInit();
            this.pageSplittingGroupBox.SuspendLayout();
            this.dynamicPositioningPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dynamicPositioningOffsetNumericUpDown)).BeginInit();
            this.fixedPositioningPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // autopageReorderModeComboBox
            // 
            this.autopageReorderModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.autopageReorderModeComboBox.Items.AddRange(new object[] {
            "0",
            "90",
            "180",
            "270"});
            this.autopageReorderModeComboBox.Location = new System.Drawing.Point(148, 10);
            this.autopageReorderModeComboBox.MaxDropDownItems = 4;
            this.autopageReorderModeComboBox.Name = "autopageReorderModeComboBox";
            this.autopageReorderModeComboBox.Size = new System.Drawing.Size(464, 33);
            this.autopageReorderModeComboBox.TabIndex = 0;
            // 
            // autopageReorderModeLabel
            // 
            this.autopageReorderModeLabel.Location = new System.Drawing.Point(12, 13);
            this.autopageReorderModeLabel.Name = "autopageReorderModeLabel";
            this.autopageReorderModeLabel.Size = new System.Drawing.Size(130, 27);
            this.autopageReorderModeLabel.TabIndex = 38;
            this.autopageReorderModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pageSplittingLabel
            // 
            this.pageSplittingLabel.Location = new System.Drawing.Point(12, 82);
            this.pageSplittingLabel.Name = "pageSplittingLabel";
            this.pageSplittingLabel.Size = new System.Drawing.Size(130, 27);
            this.pageSplittingLabel.TabIndex = 38;
            this.pageSplittingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pageSplittingComboBox
            // 
            this.pageSplittingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pageSplittingComboBox.Items.AddRange(new object[] {
            "0",
            "90",
            "180",
            "270"});
            this.pageSplittingComboBox.Location = new System.Drawing.Point(148, 79);
            this.pageSplittingComboBox.MaxDropDownItems = 4;
            this.pageSplittingComboBox.Name = "pageSplittingComboBox";
            this.pageSplittingComboBox.Size = new System.Drawing.Size(464, 33);
            this.pageSplittingComboBox.TabIndex = 1;
            // 
            // splitZoneCountLabel
            // 
            this.splitZoneCountLabel.Location = new System.Drawing.Point(3, 21);
            this.splitZoneCountLabel.Name = "splitZoneCountLabel";
            this.splitZoneCountLabel.Size = new System.Drawing.Size(197, 23);
            this.splitZoneCountLabel.TabIndex = 41;
            this.splitZoneCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // headerSizeLabel
            // 
            this.headerSizeLabel.Location = new System.Drawing.Point(9, 22);
            this.headerSizeLabel.Name = "headerSizeLabel";
            this.headerSizeLabel.Size = new System.Drawing.Size(142, 23);
            this.headerSizeLabel.TabIndex = 43;
            this.headerSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitZoneCountNumericUpDown
            // 
            this.splitZoneCountNumericUpDown.Location = new System.Drawing.Point(214, 21);
            this.splitZoneCountNumericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.splitZoneCountNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.splitZoneCountNumericUpDown.Name = "splitZoneCountNumericUpDown";
            this.splitZoneCountNumericUpDown.Size = new System.Drawing.Size(42, 31);
            this.splitZoneCountNumericUpDown.TabIndex = 42;
            this.splitZoneCountNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.splitZoneCountNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // footerSizeLabel
            // 
            this.footerSizeLabel.Location = new System.Drawing.Point(9, 367);
            this.footerSizeLabel.Name = "footerSizeLabel";
            this.footerSizeLabel.Size = new System.Drawing.Size(142, 23);
            this.footerSizeLabel.TabIndex = 45;
            this.footerSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pageSplittingGroupBox
            // 
            this.pageSplittingGroupBox.Controls.Add(this.dynamicPositioningPanel);
            this.pageSplittingGroupBox.Controls.Add(this.fixedPositioningPanel);
            this.pageSplittingGroupBox.Controls.Add(this.splitPositioningComboBox);
            this.pageSplittingGroupBox.Controls.Add(this.splitPositioningLabel);
            this.pageSplittingGroupBox.Controls.Add(this.footerSizeEditBox);
            this.pageSplittingGroupBox.Controls.Add(this.headerSizeEditBox);
            this.pageSplittingGroupBox.Controls.Add(this.includeHdrInOutputCheckBox);
            this.pageSplittingGroupBox.Controls.Add(this.includeFtrInOutputCheckBox);
            this.pageSplittingGroupBox.Controls.Add(this.includeHdrInCaptureCheckBox);
            this.pageSplittingGroupBox.Controls.Add(this.includeFtrInCaptureCheckBox);
            this.pageSplittingGroupBox.Controls.Add(this.footerSizeLabel);
            this.pageSplittingGroupBox.Controls.Add(this.headerSizeLabel);
            this.pageSplittingGroupBox.Location = new System.Drawing.Point(3, 124);
            this.pageSplittingGroupBox.Name = "pageSplittingGroupBox";
            this.pageSplittingGroupBox.Size = new System.Drawing.Size(657, 529);
            this.pageSplittingGroupBox.TabIndex = 46;
            this.pageSplittingGroupBox.TabStop = false;
            // 
            // dynamicPositioningPanel
            // 
            this.dynamicPositioningPanel.Controls.Add(this.maxSizeExpressionEditBox);
            this.dynamicPositioningPanel.Controls.Add(this.maxSizeLabel);
            this.dynamicPositioningPanel.Controls.Add(this.bcRegexExpressionEditBox);
            this.dynamicPositioningPanel.Controls.Add(this.bcRegexLabel);
            this.dynamicPositioningPanel.Controls.Add(this.dynamicPositioningOffsetNumericUpDown);
            this.dynamicPositioningPanel.Controls.Add(this.dynamicPositioningOffsetLabel);
            this.dynamicPositioningPanel.Location = new System.Drawing.Point(145, 201);
            this.dynamicPositioningPanel.Name = "dynamicPositioningPanel";
            this.dynamicPositioningPanel.Size = new System.Drawing.Size(494, 163);
            this.dynamicPositioningPanel.TabIndex = 51;
            // 
            // maxSizeExpressionEditBox
            // 
            this.maxSizeExpressionEditBox.AcceptReturns = false;
            this.maxSizeExpressionEditBox.AcceptTabs = false;
            this.maxSizeExpressionEditBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.maxSizeExpressionEditBox.BackColor = System.Drawing.SystemColors.Window;
            this.maxSizeExpressionEditBox.BorderStyle = QWhale.Common.EditBorderStyle.Fixed3D;
            this.maxSizeExpressionEditBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.maxSizeExpressionEditBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.maxSizeExpressionEditBox.Location = new System.Drawing.Point(164, 111);
            this.maxSizeExpressionEditBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.maxSizeExpressionEditBox.Name = "maxSizeExpressionEditBox";
            this.maxSizeExpressionEditBox.SearchGlobal = false;
            this.maxSizeExpressionEditBox.SingleLineMode = true;
            this.maxSizeExpressionEditBox.Size = new System.Drawing.Size(313, 30);
            this.maxSizeExpressionEditBox.TabIndex = 49;
            this.maxSizeExpressionEditBox.Text = "";
            // 
            // maxSizeLabel
            // 
            this.maxSizeLabel.Location = new System.Drawing.Point(16, 114);
            this.maxSizeLabel.Name = "maxSizeLabel";
            this.maxSizeLabel.Size = new System.Drawing.Size(141, 23);
            this.maxSizeLabel.TabIndex = 48;
            this.maxSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bcRegexExpressionEditBox
            // 
            this.bcRegexExpressionEditBox.AcceptReturns = false;
            this.bcRegexExpressionEditBox.AcceptTabs = false;
            this.bcRegexExpressionEditBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.bcRegexExpressionEditBox.BackColor = System.Drawing.SystemColors.Window;
            this.bcRegexExpressionEditBox.BorderStyle = QWhale.Common.EditBorderStyle.Fixed3D;
            this.bcRegexExpressionEditBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.bcRegexExpressionEditBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.bcRegexExpressionEditBox.Location = new System.Drawing.Point(164, 5);
            this.bcRegexExpressionEditBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.bcRegexExpressionEditBox.Name = "bcRegexExpressionEditBox";
            this.bcRegexExpressionEditBox.SearchGlobal = false;
            this.bcRegexExpressionEditBox.SingleLineMode = true;
            this.bcRegexExpressionEditBox.Size = new System.Drawing.Size(313, 30);
            this.bcRegexExpressionEditBox.TabIndex = 49;
            this.bcRegexExpressionEditBox.Text = "";
            // 
            // bcRegexLabel
            // 
            this.bcRegexLabel.Location = new System.Drawing.Point(16, 8);
            this.bcRegexLabel.Name = "bcRegexLabel";
            this.bcRegexLabel.Size = new System.Drawing.Size(141, 23);
            this.bcRegexLabel.TabIndex = 48;
            this.bcRegexLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dynamicPositioningOffsetNumericUpDown
            // 
            this.dynamicPositioningOffsetNumericUpDown.Location = new System.Drawing.Point(228, 55);
            this.dynamicPositioningOffsetNumericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.dynamicPositioningOffsetNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dynamicPositioningOffsetNumericUpDown.Name = "dynamicPositioningOffsetNumericUpDown";
            this.dynamicPositioningOffsetNumericUpDown.Size = new System.Drawing.Size(42, 31);
            this.dynamicPositioningOffsetNumericUpDown.TabIndex = 42;
            this.dynamicPositioningOffsetNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dynamicPositioningOffsetNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // dynamicPositioningOffsetLabel
            // 
            this.dynamicPositioningOffsetLabel.Location = new System.Drawing.Point(17, 55);
            this.dynamicPositioningOffsetLabel.Name = "dynamicPositioningOffsetLabel";
            this.dynamicPositioningOffsetLabel.Size = new System.Drawing.Size(197, 23);
            this.dynamicPositioningOffsetLabel.TabIndex = 41;
            this.dynamicPositioningOffsetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fixedPositioningPanel
            // 
            this.fixedPositioningPanel.Controls.Add(this.splitZoneCountNumericUpDown);
            this.fixedPositioningPanel.Controls.Add(this.splitZoneCountLabel);
            this.fixedPositioningPanel.Location = new System.Drawing.Point(158, 190);
            this.fixedPositioningPanel.Name = "fixedPositioningPanel";
            this.fixedPositioningPanel.Size = new System.Drawing.Size(492, 63);
            this.fixedPositioningPanel.TabIndex = 50;
            // 
            // splitPositioningComboBox
            // 
            this.splitPositioningComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.splitPositioningComboBox.Items.AddRange(new object[] {
            "0",
            "90",
            "180",
            "270"});
            this.splitPositioningComboBox.Location = new System.Drawing.Point(158, 147);
            this.splitPositioningComboBox.MaxDropDownItems = 4;
            this.splitPositioningComboBox.Name = "splitPositioningComboBox";
            this.splitPositioningComboBox.Size = new System.Drawing.Size(365, 33);
            this.splitPositioningComboBox.TabIndex = 48;
            // 
            // splitPositioningLabel
            // 
            this.splitPositioningLabel.Location = new System.Drawing.Point(10, 148);
            this.splitPositioningLabel.Name = "splitPositioningLabel";
            this.splitPositioningLabel.Size = new System.Drawing.Size(141, 27);
            this.splitPositioningLabel.TabIndex = 49;
            this.splitPositioningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // footerSizeEditBox
            // 
            this.footerSizeEditBox.AcceptReturns = false;
            this.footerSizeEditBox.AcceptTabs = false;
            this.footerSizeEditBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.footerSizeEditBox.BackColor = System.Drawing.SystemColors.Window;
            this.footerSizeEditBox.BorderStyle = QWhale.Common.EditBorderStyle.Fixed3D;
            this.footerSizeEditBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.footerSizeEditBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.footerSizeEditBox.Location = new System.Drawing.Point(158, 367);
            this.footerSizeEditBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.footerSizeEditBox.Name = "footerSizeEditBox";
            this.footerSizeEditBox.SearchGlobal = false;
            this.footerSizeEditBox.SingleLineMode = true;
            this.footerSizeEditBox.Size = new System.Drawing.Size(492, 30);
            this.footerSizeEditBox.TabIndex = 47;
            this.footerSizeEditBox.Text = "";
            // 
            // headerSizeEditBox
            // 
            this.headerSizeEditBox.AcceptReturns = false;
            this.headerSizeEditBox.AcceptTabs = false;
            this.headerSizeEditBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.headerSizeEditBox.BackColor = System.Drawing.SystemColors.Window;
            this.headerSizeEditBox.BorderStyle = QWhale.Common.EditBorderStyle.Fixed3D;
            this.headerSizeEditBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.headerSizeEditBox.Font = new System.Drawing.Font("Courier New", 10F);
            this.headerSizeEditBox.Location = new System.Drawing.Point(157, 19);
            this.headerSizeEditBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.headerSizeEditBox.Name = "headerSizeEditBox";
            this.headerSizeEditBox.SearchGlobal = false;
            this.headerSizeEditBox.SingleLineMode = true;
            this.headerSizeEditBox.Size = new System.Drawing.Size(493, 30);
            this.headerSizeEditBox.TabIndex = 47;
            this.headerSizeEditBox.Text = "";
            // 
            // includeHdrInOutputCheckBox
            // 
            this.includeHdrInOutputCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.includeHdrInOutputCheckBox.Location = new System.Drawing.Point(157, 102);
            this.includeHdrInOutputCheckBox.Name = "includeHdrInOutputCheckBox";
            this.includeHdrInOutputCheckBox.Size = new System.Drawing.Size(430, 39);
            this.includeHdrInOutputCheckBox.TabIndex = 46;
            this.includeHdrInOutputCheckBox.UseVisualStyleBackColor = true;
            // 
            // includeFtrInOutputCheckBox
            // 
            this.includeFtrInOutputCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.includeFtrInOutputCheckBox.Location = new System.Drawing.Point(158, 465);
            this.includeFtrInOutputCheckBox.Name = "includeFtrInOutputCheckBox";
            this.includeFtrInOutputCheckBox.Size = new System.Drawing.Size(430, 39);
            this.includeFtrInOutputCheckBox.TabIndex = 46;
            this.includeFtrInOutputCheckBox.UseVisualStyleBackColor = true;
            // 
            // includeHdrInCaptureCheckBox
            // 
            this.includeHdrInCaptureCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.includeHdrInCaptureCheckBox.Location = new System.Drawing.Point(157, 57);
            this.includeHdrInCaptureCheckBox.Name = "includeHdrInCaptureCheckBox";
            this.includeHdrInCaptureCheckBox.Size = new System.Drawing.Size(430, 39);
            this.includeHdrInCaptureCheckBox.TabIndex = 46;
            this.includeHdrInCaptureCheckBox.UseVisualStyleBackColor = true;
            // 
            // includeFtrInCaptureCheckBox
            // 
            this.includeFtrInCaptureCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.includeFtrInCaptureCheckBox.Location = new System.Drawing.Point(158, 420);
            this.includeFtrInCaptureCheckBox.Name = "includeFtrInCaptureCheckBox";
            this.includeFtrInCaptureCheckBox.Size = new System.Drawing.Size(430, 39);
            this.includeFtrInCaptureCheckBox.TabIndex = 46;
            this.includeFtrInCaptureCheckBox.UseVisualStyleBackColor = true;
            // 
            // AutoPageReorderSettingsPage
            // 
            this.Controls.Add(this.pageSplittingGroupBox);
            this.Controls.Add(this.pageSplittingComboBox);
            this.Controls.Add(this.pageSplittingLabel);
            this.Controls.Add(this.autopageReorderModeComboBox);
            this.Controls.Add(this.autopageReorderModeLabel);
            this.Name = "AutoPageReorderSettingsPage";
            this.Size = new System.Drawing.Size(704, 669);
            ((System.ComponentModel.ISupportInitialize)(this.splitZoneCountNumericUpDown)).EndInit();
            this.pageSplittingGroupBox.ResumeLayout(false);
            this.dynamicPositioningPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dynamicPositioningOffsetNumericUpDown)).EndInit();
            this.fixedPositioningPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Created first in InitializeComponent and passed to the expression and regex edit box
        /// constructors; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ComboBox autopageReorderModeComboBox;
        private System.Windows.Forms.Label autopageReorderModeLabel;
        private System.Windows.Forms.Label pageSplittingLabel;
        private System.Windows.Forms.ComboBox pageSplittingComboBox;
        private System.Windows.Forms.Label splitZoneCountLabel;
        private System.Windows.Forms.Label headerSizeLabel;
        private System.Windows.Forms.NumericUpDown splitZoneCountNumericUpDown;
        private System.Windows.Forms.Label footerSizeLabel;
        private System.Windows.Forms.GroupBox pageSplittingGroupBox;
        private System.Windows.Forms.CheckBox includeHdrInOutputCheckBox;
        private System.Windows.Forms.CheckBox includeFtrInOutputCheckBox;
        private System.Windows.Forms.CheckBox includeHdrInCaptureCheckBox;
        private System.Windows.Forms.CheckBox includeFtrInCaptureCheckBox;
        private ExpressionEditBox footerSizeEditBox;
        private ExpressionEditBox headerSizeEditBox;
        private System.Windows.Forms.ComboBox splitPositioningComboBox;
        private System.Windows.Forms.Label splitPositioningLabel;
        private System.Windows.Forms.Label dynamicPositioningOffsetLabel;
        private System.Windows.Forms.NumericUpDown dynamicPositioningOffsetNumericUpDown;
        /// <summary>
        /// Both panels share one location at run time, and the split positioning handler keeps
        /// exactly one of them visible.
        /// </summary>
        private System.Windows.Forms.Panel fixedPositioningPanel;
        private System.Windows.Forms.Panel dynamicPositioningPanel;
        private RegularExpressionMultilineEditBox bcRegexExpressionEditBox;
        private System.Windows.Forms.Label bcRegexLabel;
        private ExpressionEditBox maxSizeExpressionEditBox;
        private System.Windows.Forms.Label maxSizeLabel;
    }
}
