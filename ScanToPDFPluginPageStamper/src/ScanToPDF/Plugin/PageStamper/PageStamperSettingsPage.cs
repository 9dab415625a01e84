/*
 * Settings page for the page stamper plugin, built from two tabs: a read-only view of the stamp
 * zones and the image resizing options. LoadData copies the edited settings into the controls, and
 * FlushData writes the resizing factor and positioning mode back. Zones are not edited in place;
 * the Edit button opens a dialog whose accepted result replaces the edited settings, after which
 * the page flushes and reloads. Language changes rebuild the positioning combo box captions and
 * refresh the property grid. The readOnlyProvider and readOnlyStamp fields track the one stamp
 * currently marked read-only.
 */
using Vallator.Core.Localisation;
using Vallator.ToolKit.PDF;
using ScanToPDF.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.PageStamper
{
    public class PageStamperSettingsPage : PluginPropertyPageBase<PageStamperSettings, PlugInMain>
    {
        public PageStamperSettingsPage(PlugInMain plugInMain) : base(plugInMain)
        {
            try
            {
                InitializeComponent();
            }
            catch { }

            // Every mode starts with an empty caption; the real captions arrive only when
            // LoadLanguageDependentResources runs, so until then the combo box shows blank
            // entries.
            imagePositioningModeDictionary = new Dictionary<ImagePositioningMode, string>();
            imagePositioningModeDictionary.Add(ImagePositioningMode.TopLeft, String.Empty);
            imagePositioningModeDictionary.Add(ImagePositioningMode.TopRight, String.Empty);
            imagePositioningModeDictionary.Add(ImagePositioningMode.BottomLeft, String.Empty);
            imagePositioningModeDictionary.Add(ImagePositioningMode.BottomRight, String.Empty);
            imagePositioningModeDictionary.Add(ImagePositioningMode.Centered, String.Empty);
        }

        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);
            if (localiser != null)
            {
                cmdEdit.Text = localiser.ResourceString("Standard.CmdEditText");
                zonesTabPage.Text = localiser.ResourceString("PageStamper.Zones.TabPage");
                resizingTabPage.Text = localiser.ResourceString("PageStamper.ImageResizing.TabPage");
                imageResizingFactorLabel.Text = localiser.ResourceString("PageStamper.ImageResizingFactor.Label");
                imageShrinkModeLabel.Text = localiser.ResourceString("PageStamper.ImageShrinkMode.Label");
                imagePositioningModeDictionary[ImagePositioningMode.TopLeft] = localiser.ResourceString("Standard.TopLeft");
                imagePositioningModeDictionary[ImagePositioningMode.TopRight] = localiser.ResourceString("Standard.TopRight");
                imagePositioningModeDictionary[ImagePositioningMode.BottomLeft] = localiser.ResourceString("Standard.BottomLeft");
                imagePositioningModeDictionary[ImagePositioningMode.BottomRight] = localiser.ResourceString("Standard.BottomRight");
                imagePositioningModeDictionary[ImagePositioningMode.Centered] = localiser.ResourceString("Standard.Centered");

                // The current choice is saved before the list is rebuilt with new captions, so a
                // language switch keeps the user's selection. When nothing is selected yet,
                // TopLeft is used.
                ImagePositioningMode positioningMode = ImagePositioningMode.TopLeft;
                if (imagePositioningModeComboBox.SelectedValue != null)
                {
                    positioningMode = (ImagePositioningMode)imagePositioningModeComboBox.SelectedValue;
                }
                WinformsHelper.LoadListControl<ImagePositioningMode>(imagePositioningModeComboBox, imagePositioningModeDictionary, positioningMode, false);

                // SetPropertyGrid reassigns the grid's object, so the grid is rebuilt after the
                // localiser is set.
                GlobalizedPropertyDescriptor.Localiser = localiser;

                SetPropertyGrid(zonesListBox.SelectedItem as IPDFStamp);
            }
        }

        public override void LoadData()
        {
            base.LoadData();
            // The control's Minimum is 1 and its Maximum is left at the NumericUpDown default of
            // 100. A stored factor outside that range makes this assignment throw.
            imageResizingFactorNumericUpDown.Value = (decimal)this.editedSettings.ImageResizingFactor;

            WinformsHelper.LoadListControl<ImagePositioningMode>(
                imagePositioningModeComboBox, 
                imagePositioningModeDictionary, 
                this.editedSettings.ImagePositioningMode,
                false);

            // The list shows each stamp's Name property, while the item itself stays the stamp
            // object, which the grid later receives.
            zonesListBox.DisplayMember = "Name";
            zonesListBox.Items.Clear();
            foreach (IPDFStamp imagePageStamp in this.editedSettings.StampFieldList)
            {
                zonesListBox.Items.Add(imagePageStamp);
            }
            if (zonesListBox.Items.Count > 0)
            {
                zonesListBox.SelectedIndex = 0;
            }
        }

        public override void FlushData()
        {
            base.FlushData();
            this.editedSettings.ImageResizingFactor = (float)imageResizingFactorNumericUpDown.Value;
            // These casts turn the control values back into the stored types: the decimal becomes
            // a float and the selected value becomes the enum.
            this.editedSettings.ImagePositioningMode = (ImagePositioningMode)imagePositioningModeComboBox.SelectedValue;
        }

        /// <summary>
        /// These fields remember which object received the read-only attribute, so exactly that
        /// registration can be undone before another stamp is shown.
        /// </summary>
        private TypeDescriptionProvider readOnlyProvider;
        private IPDFStamp readOnlyStamp;

        /// <summary>
        /// The previous stamp's provider is removed first. Then ReadOnlyAttribute is attached to
        /// this stamp instance through TypeDescriptor, so the grid lists its properties without
        /// allowing edits. A null stamp simply clears the grid.
        /// </summary>
        private void SetPropertyGrid(IPDFStamp pdfStamp)
        {
            if (readOnlyProvider != null)
            {
                TypeDescriptor.RemoveProvider(readOnlyProvider, readOnlyStamp);
                readOnlyProvider = null;
                readOnlyStamp = null;
            }
            if (pdfStamp != null)
            {
                readOnlyProvider = TypeDescriptor.AddAttributes(pdfStamp, new ReadOnlyAttribute(true));
                readOnlyStamp = pdfStamp;
            }
            zonePropertyGrid.SelectedObject = pdfStamp;
        }

        private void zonesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetPropertyGrid(zonesListBox.SelectedItem as IPDFStamp);
        }

        private void cmdEdit_Click(object sender, EventArgs e)
        {
            this.zonePropertyGrid.Enabled = false;
            // On OK, a clone of the dialog's settings becomes editedSettings. FlushData then
            // writes the page's current factor and mode into that new object, overriding any
            // values the dialog set for those two. Finally, LoadData refills the zone list.
            using (StampConfigForm dialog = new StampConfigForm(plugInMain, editedSettings))
            {
                dialog.Text = plugInMain.Name;
                if (dialog.ShowDialog(plugInMain.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.MainDialog) as Form) == DialogResult.OK)
                {
                    this.editedSettings = (PageStamperSettings)dialog.EditedSettings.Clone();
                    FlushData();
                    LoadData();
                }
            }
            // This runs on both OK and Cancel, so the read-only attribute always belongs to
            // whichever stamp is selected now.
            SetPropertyGrid(zonesListBox.SelectedItem as IPDFStamp);
            this.zonePropertyGrid.Enabled = true;
        }

        #region Vom Designer generiert

        /// <summary>
        /// The map pairs each positioning mode with its localised caption and serves as the combo
        /// box's item source in LoadListControl.
        /// </summary>
        private IDictionary<ImagePositioningMode, string> imagePositioningModeDictionary;

        /// <summary>
        /// Bereinigung aller verwendeten Ressourcen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.zonesListBox = new ListBox();
            this.zonePropertyGrid = new PropertyGrid();
            this.cmdEdit = new Button();
            this.imageShrinkModeLabel = new Label();
            this.imageResizingFactorLabel = new Label();
            this.imageResizingFactorNumericUpDown = new NumericUpDown();
            this.imagePositioningModeComboBox = new ComboBox();
            this.tabControl = new TabControl();
            this.zonesTabPage = new TabPage();
            this.resizingTabPage = new TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.imageResizingFactorNumericUpDown)).BeginInit();
            this.tabControl.SuspendLayout();
            this.zonesTabPage.SuspendLayout();
            this.resizingTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // zonesListBox
            // 
            this.zonesListBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.zonesListBox.FormattingEnabled = true;
            this.zonesListBox.ItemHeight = 25;
            this.zonesListBox.Location = new System.Drawing.Point(21, 22);
            this.zonesListBox.Name = "zonesListBox";
            this.zonesListBox.Size = new System.Drawing.Size(841, 79);
            this.zonesListBox.TabIndex = 0;
            this.zonesListBox.SelectedIndexChanged += new System.EventHandler(this.zonesListBox_SelectedIndexChanged);
            // 
            // zonePropertyGrid
            // 
            this.zonePropertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.zonePropertyGrid.HelpVisible = false;
            this.zonePropertyGrid.Location = new System.Drawing.Point(22, 110);
            this.zonePropertyGrid.Name = "zonePropertyGrid";
            this.zonePropertyGrid.Size = new System.Drawing.Size(840, 399);
            this.zonePropertyGrid.TabIndex = 1;
            // 
            // cmdEdit
            // 
            this.cmdEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdEdit.Location = new System.Drawing.Point(725, 515);
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Size = new System.Drawing.Size(137, 23);
            this.cmdEdit.TabIndex = 2;
            this.cmdEdit.UseVisualStyleBackColor = true;
            this.cmdEdit.Click += new System.EventHandler(this.cmdEdit_Click);
            // 
            // imageShrinkModeLabel
            // 
            this.imageShrinkModeLabel.Location = new System.Drawing.Point(20, 72);
            this.imageShrinkModeLabel.Name = "imageShrinkModeLabel";
            this.imageShrinkModeLabel.Size = new System.Drawing.Size(226, 23);
            this.imageShrinkModeLabel.TabIndex = 3;
            // 
            // imageResizingFactorLabel
            // 
            this.imageResizingFactorLabel.Location = new System.Drawing.Point(20, 18);
            this.imageResizingFactorLabel.Name = "imageResizingFactorLabel";
            this.imageResizingFactorLabel.Size = new System.Drawing.Size(226, 23);
            this.imageResizingFactorLabel.TabIndex = 3;
            // 
            // imageResizingFactorNumericUpDown
            // 
            this.imageResizingFactorNumericUpDown.DecimalPlaces = 2;
            this.imageResizingFactorNumericUpDown.Location = new System.Drawing.Point(270, 15);
            this.imageResizingFactorNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.imageResizingFactorNumericUpDown.Name = "imageResizingFactorNumericUpDown";
            this.imageResizingFactorNumericUpDown.Size = new System.Drawing.Size(149, 31);
            this.imageResizingFactorNumericUpDown.TabIndex = 4;
            this.imageResizingFactorNumericUpDown.TextAlign = HorizontalAlignment.Right;
            this.imageResizingFactorNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // imagePositioningModeComboBox
            // 
            this.imagePositioningModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.imagePositioningModeComboBox.FormattingEnabled = true;
            this.imagePositioningModeComboBox.Location = new System.Drawing.Point(270, 69);
            this.imagePositioningModeComboBox.Name = "imagePositioningModeComboBox";
            this.imagePositioningModeComboBox.Size = new System.Drawing.Size(149, 33);
            this.imagePositioningModeComboBox.TabIndex = 5;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl.Controls.Add(this.zonesTabPage);
            this.tabControl.Controls.Add(this.resizingTabPage);
            this.tabControl.Location = new System.Drawing.Point(0, 3);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(884, 591);
            this.tabControl.TabIndex = 7;
            // 
            // zonesTabPage
            // 
            this.zonesTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.zonesTabPage.Controls.Add(this.zonesListBox);
            this.zonesTabPage.Controls.Add(this.cmdEdit);
            this.zonesTabPage.Controls.Add(this.zonePropertyGrid);
            this.zonesTabPage.Location = new System.Drawing.Point(8, 39);
            this.zonesTabPage.Name = "zonesTabPage";
            this.zonesTabPage.Padding = new Padding(3);
            this.zonesTabPage.Size = new System.Drawing.Size(868, 544);
            this.zonesTabPage.TabIndex = 0;
            // 
            // resizingTabPage
            // 
            this.resizingTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.resizingTabPage.Controls.Add(this.imageResizingFactorNumericUpDown);
            this.resizingTabPage.Controls.Add(this.imagePositioningModeComboBox);
            this.resizingTabPage.Controls.Add(this.imageResizingFactorLabel);
            this.resizingTabPage.Controls.Add(this.imageShrinkModeLabel);
            this.resizingTabPage.Location = new System.Drawing.Point(8, 39);
            this.resizingTabPage.Name = "resizingTabPage";
            this.resizingTabPage.Padding = new Padding(3);
            this.resizingTabPage.Size = new System.Drawing.Size(868, 544);
            this.resizingTabPage.TabIndex = 1;
            // 
            // PageStamperSettingsPage
            // 
            this.Controls.Add(this.tabControl);
            this.Name = "PageStamperSettingsPage";
            this.Size = new System.Drawing.Size(887, 597);
            ((System.ComponentModel.ISupportInitialize)(this.imageResizingFactorNumericUpDown)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.zonesTabPage.ResumeLayout(false);
            this.resizingTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private IContainer components;
        private ListBox zonesListBox;
        private PropertyGrid zonePropertyGrid;
        private Button cmdEdit;
        private Label imageShrinkModeLabel;
        private Label imageResizingFactorLabel;
        private NumericUpDown imageResizingFactorNumericUpDown;
        private ComboBox imagePositioningModeComboBox;
        private TabControl tabControl;
        private TabPage zonesTabPage;
        private TabPage resizingTabPage;

        #endregion
    }
}
