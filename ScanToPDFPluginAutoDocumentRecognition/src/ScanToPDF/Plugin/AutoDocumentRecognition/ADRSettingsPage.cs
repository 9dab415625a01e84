using System;
using System.Windows.Forms;
using Vallator.Core.Localisation;

namespace ScanToPDF.Plugin.AutoDocumentRecognition
{
    /// <summary>
    /// Settings page of the automatic document recognition: when the profile switches, the page recognised,
    /// the profile used when no template matches, the templates' filter and the profile extraction.
    /// </summary>
    public class ADRSettingsPage : ScanToPDF.UI.PluginPropertyPageBase<ADRSettings, PlugInMain>
    {
        private TableLayoutPanel layoutPanel;
        private Label modeLabel;
        private ComboBox modeComboBox;
        private Label pageNoLabel;
        private NumericUpDown pageNoNumericUpDown;
        private Label noMatchProfileLabel;
        private ComboBox noMatchProfileComboBox;
        private Label filterLabel;
        private TextBox filterTextBox;
        private Label extractionLabel;
        private TextBox extractionTextBox;
        private Label templatesFolderLabel;
        private TextBox templatesFolderTextBox;

        public ADRSettingsPage(PlugInMain plugInMain)
            : base(plugInMain)
        {
            InitializeComponent();
        }

        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);
            if (localiser != null)
            {
                modeLabel.Text = localiser.ResourceString("AutoDocumentRecognition.Mode");
                pageNoLabel.Text = localiser.ResourceString("AutoDocumentRecognition.PageNo");
                noMatchProfileLabel.Text = localiser.ResourceString("AutoDocumentRecognition.ProfileToUseWhenNoMatch");
                filterLabel.Text = localiser.ResourceString("AutoDocumentRecognition.ProfilesFilter");
                extractionLabel.Text = localiser.ResourceString("AutoDocumentRecognition.ProfilesExtraction");
                templatesFolderLabel.Text = localiser.ResourceString("AutoDocumentRecognition.TemplatesFolder");
                int selectedMode = modeComboBox.SelectedIndex;
                modeComboBox.Items.Clear();
                foreach (ProfileSwitchMode mode in Enum.GetValues(typeof(ProfileSwitchMode)))
                {
                    modeComboBox.Items.Add(localiser.ResourceString("AutoDocumentRecognition.Mode." + mode));
                }
                modeComboBox.SelectedIndex = selectedMode;
            }
        }

        public override void LoadData()
        {
            base.LoadData();
            modeComboBox.SelectedIndex = (int)editedSettings.ProfileSwitchMode;
            pageNoNumericUpDown.Value = Math.Max(pageNoNumericUpDown.Minimum, editedSettings.PerformADROnPageNo);
            noMatchProfileComboBox.Items.Clear();
            noMatchProfileComboBox.Items.Add(string.Empty);
            noMatchProfileComboBox.Items.AddRange(plugInMain.ScanToPDFInstance.DocumentProfiles.Names.ToArray());
            noMatchProfileComboBox.Text = editedSettings.ProfileToUseWhenNoMatch;
            filterTextBox.Text = editedSettings.ProfilesFilter;
            extractionTextBox.Text = editedSettings.ProfilesExtraction;
            templatesFolderTextBox.Text = plugInMain.PlugInDataFolder;
        }

        public override void FlushData()
        {
            base.FlushData();
            editedSettings.ProfileSwitchMode = (ProfileSwitchMode)Math.Max(0, modeComboBox.SelectedIndex);
            editedSettings.PerformADROnPageNo = (int)pageNoNumericUpDown.Value;
            editedSettings.ProfileToUseWhenNoMatch = noMatchProfileComboBox.Text;
            editedSettings.ProfilesFilter = filterTextBox.Text;
            editedSettings.ProfilesExtraction = extractionTextBox.Text;
            editedSettings.Classifier = null;
        }

        private void InitializeComponent()
        {
            layoutPanel = new TableLayoutPanel();
            modeLabel = new Label();
            modeComboBox = new ComboBox();
            pageNoLabel = new Label();
            pageNoNumericUpDown = new NumericUpDown();
            noMatchProfileLabel = new Label();
            noMatchProfileComboBox = new ComboBox();
            filterLabel = new Label();
            filterTextBox = new TextBox();
            extractionLabel = new Label();
            extractionTextBox = new TextBox();
            templatesFolderLabel = new Label();
            templatesFolderTextBox = new TextBox();
            layoutPanel.SuspendLayout();
            SuspendLayout();

            modeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            pageNoNumericUpDown.Minimum = -1;
            pageNoNumericUpDown.Maximum = 9999;
            noMatchProfileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            templatesFolderTextBox.ReadOnly = true;

            layoutPanel.ColumnCount = 2;
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layoutPanel.Dock = DockStyle.Fill;
            layoutPanel.Name = "layoutPanel";
            AddRow(modeLabel, modeComboBox, "mode");
            AddRow(pageNoLabel, pageNoNumericUpDown, "pageNo");
            AddRow(noMatchProfileLabel, noMatchProfileComboBox, "noMatchProfile");
            AddRow(filterLabel, filterTextBox, "filter");
            AddRow(extractionLabel, extractionTextBox, "extraction");
            AddRow(templatesFolderLabel, templatesFolderTextBox, "templatesFolder");
            layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layoutPanel.RowCount = layoutPanel.RowStyles.Count;

            Controls.Add(layoutPanel);
            Name = "ADRSettingsPage";
            Size = new System.Drawing.Size(493, 534);
            layoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        private void AddRow(Label label, Control control, string name)
        {
            label.Name = name + "Label";
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            control.Name = name + control.GetType().Name;
            control.Dock = DockStyle.Fill;
            layoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layoutPanel.Controls.Add(label, 0, layoutPanel.RowStyles.Count - 1);
            layoutPanel.Controls.Add(control, 1, layoutPanel.RowStyles.Count - 1);
        }
    }
}
