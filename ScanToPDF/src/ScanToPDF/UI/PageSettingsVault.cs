using System;
using System.IO;
using System.Windows.Forms;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Vallator.Core.Localisation;

namespace ScanToPDF.UI
{
    /// <summary>
    /// Options page of the settings vault: stores the current settings in a named zip in the vault folder,
    /// restores a stored one (the program then restarts) or deletes it.
    /// </summary>
    internal class PageSettingsVault : Vallator.Gui.OptionsDialog.PropertyPage, IScanToPDFPropertyPage, ILocalisable
    {
        private readonly ScanToPDFCore scanToPDFCore;
        private readonly ZippedSettingsHelper zippedSettingsHelper;
        private ListBox vaultListBox;
        private Label nameLabel;
        private TextBox nameTextBox;
        private Button cmdStore;
        private Button cmdRestore;
        private Button cmdDelete;

        internal PageSettingsVault(ScanToPDFCore scanToPDFCore, OptionsForm optionsForm)
        {
            this.scanToPDFCore = scanToPDFCore;
            this.zippedSettingsHelper = new ZippedSettingsHelper(scanToPDFCore, optionsForm);
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            vaultListBox = new ListBox { Left = 8, Top = 8, Width = 300, Height = 220, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom };
            nameLabel = new Label { Left = 320, Top = 8, Width = 200, AutoSize = true };
            nameTextBox = new TextBox { Left = 320, Top = 28, Width = 200 };
            cmdStore = new Button { Left = 320, Top = 58, Width = 200 };
            cmdRestore = new Button { Left = 320, Top = 92, Width = 200 };
            cmdDelete = new Button { Left = 320, Top = 126, Width = 200 };
            vaultListBox.SelectedIndexChanged += (s, e) =>
            {
                if (vaultListBox.SelectedItem != null)
                    nameTextBox.Text = vaultListBox.SelectedItem.ToString();
                UpdateButtons();
            };
            nameTextBox.TextChanged += (s, e) => UpdateButtons();
            cmdStore.Click += StoreSettings;
            cmdRestore.Click += RestoreSettings;
            cmdDelete.Click += DeleteVault;
            Controls.AddRange(new Control[] { vaultListBox, nameLabel, nameTextBox, cmdStore, cmdRestore, cmdDelete });
            Size = new System.Drawing.Size(540, 240);
        }

        public override void OnInit()
        {
            LoadData();
        }

        public override void OnSetActive()
        {
            scanToPDFCore.ScanToPDFUI.InitialiseHelpTopics(this);
        }

        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);
            if (localiser != null)
            {
                nameLabel.Text = localiser.ResourceString("Dialog.Preferences.SettingsVault.NameLabel.Text");
                cmdStore.Text = localiser.ResourceString("Dialog.Preferences.SettingsVault.Store.Text");
                cmdRestore.Text = localiser.ResourceString("Dialog.Preferences.SettingsVault.Restore.Text");
                cmdDelete.Text = localiser.ResourceString("Dialog.Preferences.SettingsVault.Delete.Text");
            }
        }

        public bool CanBeDisabled { get { return false; } }
        public bool IsDisabled { get { return false; } set { } }
        public bool CanBeDocumentProfileDependent { get { return false; } }
        public bool IsDocumentProfileDependent { get { return false; } }
        public EventHandler RepondToGlobalOptionCheckChange { get { return null; } }
        public bool ShouldFlush { get { return false; } }

        public void LoadData()
        {
            vaultListBox.Items.Clear();
            if (Directory.Exists(scanToPDFCore.SettingsVaultFolder))
            {
                foreach (string f in Directory.GetFiles(scanToPDFCore.SettingsVaultFolder, ZippedSettingsHelper.STR_ZipFilter))
                    vaultListBox.Items.Add(zippedSettingsHelper.GetSettingsVaultNameFromPath(f));
            }
            UpdateButtons();
        }

        public void FlushData()
        {
        }

        private string SelectedName
        {
            get { return nameTextBox.Text.Trim(); }
        }

        private bool IsValidName
        {
            get { return SelectedName.Length > 0 && SelectedName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0; }
        }

        private void UpdateButtons()
        {
            bool exists = IsValidName && File.Exists(zippedSettingsHelper.GetSettingsVaultPathFromName(SelectedName));
            cmdStore.Enabled = IsValidName && scanToPDFCore.SettingsUpdatable;
            cmdRestore.Enabled = exists && scanToPDFCore.SettingsUpdatable;
            cmdDelete.Enabled = exists;
        }

        private void StoreSettings(object sender, EventArgs e)
        {
            try
            {
                scanToPDFCore.SaveSettings();
                Directory.CreateDirectory(scanToPDFCore.SettingsVaultFolder);
                zippedSettingsHelper.ZipSettings(scanToPDFCore.ScanToPDFCommonApplicationDataFolder, zippedSettingsHelper.GetSettingsVaultPathFromName(SelectedName));
            }
            catch (Exception ex)
            {
                scanToPDFCore.MessageBox(MessageBoxType.Error, ex.Message);
            }
            LoadData();
        }

        private void RestoreSettings(object sender, EventArgs e)
        {
            zippedSettingsHelper.RestoreStoreZipFile(zippedSettingsHelper.GetSettingsVaultPathFromName(SelectedName), true, false, false);
        }

        private void DeleteVault(object sender, EventArgs e)
        {
            Vallator.Core.GlobalHelper.DeleteFile(zippedSettingsHelper.GetSettingsVaultPathFromName(SelectedName));
            LoadData();
        }
    }
}
