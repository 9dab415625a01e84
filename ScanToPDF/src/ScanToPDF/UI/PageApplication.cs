/*
 * Options page that shows application info, edits the stored command line, and sets whether core
 * settings are user-specific or global. OnInit fills the controls from AppSettings through
 * LoadData, and the localiser step sets the captions and builds the info text that the copy button
 * puts on the clipboard. OnApply writes the command line back through FlushData. The core-settings
 * switch takes effect at once: its handler stores the context, reloads core settings from file and
 * tells the UI and options form to refresh.
 */
using System;
using System.Windows.Forms;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using Vallator.Core.Localisation;
using System.Text.RegularExpressions;

namespace ScanToPDF.UI
{
    /// <summary>
    /// ScanToPDF application options page.
    /// </summary>
    internal partial class PageApplication : Vallator.Gui.OptionsDialog.PropertyPage, IScanToPDFPropertyPage, ILocalisable
    {
        public override void OnInit() 
            {
            SuspendLayout();
            LoadData();
            ResumeLayout();
            }

        public override void LoadLanguageDependentResources(ILocaliser localiser)
            {
            base.LoadLanguageDependentResources(localiser);
            if(localiser != null)
                {
                coreSettingsContextLabel.Text = localiser.ResourceString("Dialog.Preferences.AppTab.CoreSettingsLabel.Text");
                labelCmdLine.Text = localiser.ResourceString("Dialog.Preferences.AppTab.CmdLineLabel.Text");
                cmdCopyInfo.Text = localiser.ResourceString("Dialog.About.CopyInfo");
                // InfoText keeps the text as built, with bare newlines, and the copy button copies
                // that text. The box gets an Environment.NewLine form, which a multiline TextBox
                // needs to break lines. The last log message output is not used.
                InfoText = scanToPDFCore.BuildApplicationInfoText(out string lastLogMessage);
                appInfoBox.Text = InfoText.Replace("\n", Environment.NewLine);
                coreSettingsUserSpecificToggleSwitch.LoadLanguageDependentResources(localiser);
                }
            }

        public override void OnSetActive()
            {
            scanToPDFCore.ScanToPDFUI.InitialiseHelpTopics(this);
            }

        public override void OnApply() 
            {
            FlushData();
            }
        public void LoadData()
            {
            cmdLineTextBox.Text = OptionsForm.scanToPDFCore.AppSettings.CommandLine;
            // The switch shows the inverse of the stored flag: checked means user-specific, so
            // CoreSettingsContextIsGlobal false gives Checked true. It is set before the handler
            // is attached, so loading does not fire the reload.
            coreSettingsUserSpecificToggleSwitch.Checked = OptionsForm.scanToPDFCore.AppSettings.CoreSettingsContextIsGlobal == false;
            coreSettingsUserSpecificToggleSwitch.CheckedChanged += (sender, e) =>
                {
                OptionsForm.scanToPDFCore.AppSettings.CoreSettingsContextIsGlobal = coreSettingsUserSpecificToggleSwitch.Checked == false;
                scanToPDFCore.LoadCoreSettingsFromFile();
                scanToPDFCore.BroadcastUICommand(UICommand.RefreshCoreSettings);
                OptionsForm.ReloadCoreSettings();
                };
            }

        public void FlushData() 
            {
            string commandLine = cmdLineTextBox.Text;
            // Every "/locked" is removed in any letter case before storing, so "/Locked /x"
            // becomes " /x".
            if(commandLine.ToLower().IndexOf("/locked") >= 0)
                {
                commandLine = Regex.Replace(commandLine, "/locked", "", RegexOptions.IgnoreCase);    
                }

            OptionsForm.scanToPDFCore.AppSettings.CommandLine = commandLine;
            OptionsForm.scanToPDFCore.AppSettings.CoreSettingsContextIsGlobal = coreSettingsUserSpecificToggleSwitch.Checked == false;
            }
        }
    }
