/*
 * Binds the file-naming plugin's settings to a four-tab property page: main naming, alternate
 * naming, a backup copy with its condition script, and counter reset. The constructor hands the
 * plugin to each naming control and ties the alternate tab's enabled state to the main control's
 * error action, and OnInit applies the same rule to the loaded settings. LoadData copies
 * editedSettings into the controls and FlushData copies them back, each calling its base method
 * first. The counter value is read from and written to the plugin's customCounters rather than to
 * editedSettings.
 */
using System;
using System.Windows.Forms;
using Vallator.Core.Localisation;

namespace ScanToPDF.Plugin.FileNamer
{
    public partial class FileNamerSettingsPage : ScanToPDF.UI.PluginPropertyPageBase<FileNamerSettings, PlugInMain>
    {

        public FileNamerSettingsPage(PlugInMain plugInMain)
            : base(plugInMain)
        {
            // A failure while building the designer controls is traced, not rethrown, so
            // construction continues.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                if (plugInMain.ScanToPDFInstance.TraceSwitch.TraceError)
                    plugInMain.ScanToPDFInstance.WriteLine(plugInMain.InternalName, "Error loading settings page: " + ex.Message + "\n" + ex.StackTrace);
            }

            conditionScript.Initialise(plugInMain.ScanToPDFInstance);
            // The alternate tab stays usable only while the main control's error action is
            // ErrorCase, and changing that choice re-evaluates it at once.
            fileNamerUserControl.OnErrorProceedWithSelectedIndexChanged += delegate(object sender, EventArgs e)
            {
                alternateNamingTabPage.Enabled = fileNamerUserControl.OnErrorProceedWith == ProceedWithAction.ErrorCase;
            };
            fileNamerUserControl.plugInMain = plugInMain;
            fileNamerErrorUserControl.plugInMain = plugInMain;
            fileNamerBackupUserControl.plugInMain = plugInMain;
            counterResetUserControl.GetStoredIncrement = this.plugInMain.customCounters.GetStoredIncrement; // method on the plugin, that retrieves the stored increment
        }


        public override void OnInit()
        {
            base.OnInit();
            // This applies the constructor handler's rule to the stored settings, because that
            // handler runs only when the selection changes.
            alternateNamingTabPage.Enabled = editedSettings.FileNamer.OnErrorProceedWith == ProceedWithAction.ErrorCase;
        }

        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);
            // With a null localiser the base method still runs but every caption on this page
            // keeps its current text.
            if (localiser != null)
            {
                generalTabPage.Text = localiser.ResourceString("FileNamer.FilenamerTabPage.Text");
                alternateNamingTabPage.Text = localiser.ResourceString("FileNamer.AltFilenamerTabPage.Text");
                backupCopyTabPage.Text = localiser.ResourceString("FileNamer.BackupCopyTabPage.Text");
                counterTabPage.Text = localiser.ResourceString("FileNamerCounterTabPage.Text");

                fileNamerUserControl.LoadLanguageDependentResources(localiser);
                fileNamerErrorUserControl.LoadLanguageDependentResources(localiser);

                conditionScriptLabel.Text = localiser.ResourceString("FileNamer.ConditionScript.Text");

                fileNamerBackupUserControl.LoadLanguageDependentResources(localiser);

                automaticResetCheckBox.Text = localiser.ResourceString("FileNamer.AutomaticReset.Caption");
                counterMinLabel.Text = localiser.ResourceString("FileNamer.AutomaticResetMin.Caption");
                counterMaxLabel.Text = localiser.ResourceString("FileNamer.AutomaticResetMax.Caption");

                counterResetUserControl.LoadLanguageDependentResources(localiser);
            }
        }


        public override void LoadData()
        {
            base.LoadData();

            // Each naming section sits in its own try, so one failed load still lets the other
            // tabs fill; any exception is dropped without notice.
            try
            {
                fileNamerUserControl.LoadFromFilenamer(editedSettings.FileNamer, FileNamerUserControlMode.Normal);
            }
            catch { }

            try
            {
                fileNamerErrorUserControl.LoadFromFilenamer(editedSettings.FileNamerAlt, FileNamerUserControlMode.Error);
            }
            catch { }

            conditionScript.Text = editedSettings.BackupConditionScript;

            try
            {
                fileNamerBackupUserControl.LoadFromFilenamer(editedSettings.FileNamerBackup, FileNamerUserControlMode.Backup);
            }
            catch { }

            // If a stored bound lies outside a spinner's range, the assignment throws and the rest
            // of this block is skipped; a failing minimum leaves the checkbox set but the maximum
            // unchanged.
            try
            {
                automaticResetCheckBox.Checked = editedSettings.AutomaticReset;
                automaticResetMinNumericUpDown.Value = (Decimal)editedSettings.AutomaticResetMin;
                automaticResetMaxNumericUpDown.Value = (Decimal)editedSettings.AutomaticResetMax;
            }
            catch { }

            // The counter shows the increment currently stored by the plugin, not a value held in
            // editedSettings.
            counterResetUserControl.Counter = this.plugInMain.customCounters.GetStoredIncrement();
        }



        public override void FlushData()
        {
            base.FlushData();

            // Saving mirrors LoadData's order, and each section's exceptions are swallowed so
            // later sections are still written.
            try
            {
                fileNamerUserControl.SaveToFilenamer(editedSettings.FileNamer);
            }
            catch { }

            try
            {
                fileNamerErrorUserControl.SaveToFilenamer(editedSettings.FileNamerAlt);
            }
            catch { }

            editedSettings.BackupConditionScript = conditionScript.Text;

            try
            {
                fileNamerBackupUserControl.SaveToFilenamer(editedSettings.FileNamerBackup);
            }
            catch { }

            editedSettings.AutomaticReset = automaticResetCheckBox.Checked;
            editedSettings.AutomaticResetMin = (Int64)automaticResetMinNumericUpDown.Value;
            editedSettings.AutomaticResetMax = (Int64)automaticResetMaxNumericUpDown.Value;
            var resetAtNextNext = counterResetUserControl.Counter;


            // A counter value of -2 skips the counter write entirely.
            if (resetAtNextNext != -2L)
            {
                var curStoredIncrement = plugInMain.customCounters.GetStoredIncrement();

                // The value is stored only when it differs: with 40 stored, a control value of 40
                // writes nothing, while 1 stores 1.
                if (curStoredIncrement != resetAtNextNext)
                {
                    plugInMain.customCounters.FlushCustomIncrementValue(null, resetAtNextNext); // stores it in persistent context, ready to take effect
                }

            }
        }
    }
}
