using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using ScanToPDF.Core;
using ScanToPDF.UI;

namespace ScanToPDF.Plugin.AutoFileImport
{
    /// <summary>
    /// Imports the files of its source folder(s) through the core's import, one pass from the File menu (manual mode) or
    /// on its timer; after the save, backs the imported files up, deletes them from the source, and deals with the files
    /// that could not be imported as its error settings say.
    /// </summary>
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<AutoFileImportSettings, AutoFileImportSettingsPage, PlugInMain>,
        IScanToPDFPlugInSettings, IPlugIn<AutoFileImportSettings>, IScanToPDFPlugIn
    {
        private readonly ToolStripMenuItem importMenuItem = new ToolStripMenuItem();
        private readonly Timer timer = new Timer();
        /// <summary>The files imported by this plug-in whose pages wait for the save.</summary>
        private readonly List<string> importedFiles = new List<string>();
        /// <summary>The files of the pass under way that gave pages.</summary>
        private readonly HashSet<string> capturedFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private bool importing;
        private bool importAgain;

        public PlugInMain()
            : base(Assembly.GetExecutingAssembly(), "AutoFileImport", "Auto File Import", ScanToPDFModule.ScanToPDFModuleID.PlugIn, true, true)
        {
            importMenuItem.Click += (sender, e) => ManualStart();
            timer.Tick += (sender, e) => ImportPass();
        }

        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            base.Load(sender, plugInLoadEventArgs);
            this.PlugInSettings = new AutoFileImportSettings(this);
            IScanToPDF core = plugInLoadEventArgs.ScanToPDFInstance;
            core.plugInBuildUI += BuildUI;
            core.plugInApplicationStartup += ApplicationStartup;
            core.plugInFileCapture += FileCapture;
            core.plugInEndOfSaveBatch += EndOfSaveBatch;
            ((ScanToPDFCore)core).plugInGetImportSource += GetImportSource;
        }

        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            base.Unload(sender, plugInUnloadEventArgs);
            IScanToPDF core = plugInUnloadEventArgs.ScanToPDFInstance;
            core.plugInBuildUI -= BuildUI;
            core.plugInApplicationStartup -= ApplicationStartup;
            core.plugInFileCapture -= FileCapture;
            core.plugInEndOfSaveBatch -= EndOfSaveBatch;
            ((ScanToPDFCore)core).plugInGetImportSource -= GetImportSource;
            timer.Stop();
        }

        protected override void LoadLanguageDependentResources(object sender, LanguageEventArgs e)
        {
            base.LoadLanguageDependentResources(sender, e);
            if (e.Localiser != null)
                importMenuItem.Text = e.Localiser.ResourceString("AutoFileImport.MenuItem.Text");
        }

        public override void SaveEditSettings(AutoFileImportSettings editSettings)
        {
            base.SaveEditSettings(editSettings);
            if (!IsActive || !PlugInSettings.OperatingModeIsTimer)
                StopTimer();
        }

        /// <summary>The File menu's item: one pass in manual mode; in timer mode it starts or stops the timer.</summary>
        private void BuildUI(object sender, UIEventArgs e)
        {
            if (e.EventTriggerId != EventTriggerId.CreateMainWindow)
                return;
            if (ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.FileMenuDropDown) is ToolStripMenuItem fileMenu
                && !fileMenu.DropDownItems.Contains(importMenuItem))
                fileMenu.DropDownItems.Insert(Math.Min(3, fileMenu.DropDownItems.Count), importMenuItem);
        }

        private void ApplicationStartup(object sender, ScanToPDFCancelBaseEventArgs e)
        {
            if (IsActive && PlugInSettings.OperatingModeIsTimer && PlugInSettings.AutoStartOnStartup)
                StartTimer();
        }

        internal void ManualStart()
        {
            if (!IsActive)
                return;
            if (!PlugInSettings.OperatingModeIsTimer)
                ImportPass();
            else if (timer.Enabled)
                StopTimer();
            else
                StartTimer();
        }

        private void StartTimer()
        {
            timer.Interval = Math.Max(1, PlugInSettings.ImportTimerInterval) * 1000;
            timer.Start();
            importMenuItem.Checked = true;
            ImportPass();
        }

        private void StopTimer()
        {
            timer.Stop();
            importMenuItem.Checked = false;
        }

        private void GetImportSource(object sender, CaptureImportSourceEventArgs e)
        {
            if (!IsActive)
                return;
            e.OverrideImportSource = true;
            e.OverrideImportSourceComment = ScanToPDFInstance.Localiser.ResourceString("AutoFileImport.OverrideImportSourceComment");
        }

        private void FileCapture(object sender, ImageEventArgs e)
        {
            if (importing && e.Page != null && e.Page.ImportFilePath != null && capturedFiles.Add(e.Page.ImportFilePath))
                importedFiles.Add(e.Page.ImportFilePath);
        }

        /// <summary>
        /// Imports the ready files of the current source (the sources take turns in advanced mode); the files that give no
        /// page go to the error handling.
        /// </summary>
        internal void ImportPass()
        {
            if (!IsActive)
                return;
            if (importing)
            {
                importAgain = true;
                return;
            }
            importing = true;
            try
            {
                do
                {
                    importAgain = false;
                    string[] files = ReadyFiles();
                    if (files.Length == 0)
                        break;
                    capturedFiles.Clear();
                    ((ScanToPDFCore)ScanToPDFInstance).ImportFileList(ScanToPDFInstance.CapturedPageCollection.Count, files);
                    foreach (string file in files.Where(f => !capturedFiles.Contains(f)))
                        ImportError(file);
                }
                while (importAgain);
            }
            finally
            {
                importing = false;
            }
        }

        /// <summary>
        /// The files of the current source untouched for FileAccessElapsed seconds and not imported yet; a file locked by
        /// another program is waited for up to SkipFileIfNoAccessFor seconds, then skipped.
        /// </summary>
        private string[] ReadyFiles()
        {
            AutoFileImportSettings settings = PlugInSettings;
            ImportSourceDefinition source = settings.CurrentImportSourceDefinition;
            settings.IncrementCurrentImportSourceDefinition();
            string folder;
            if (!settings.TryExpandFolder(source.Folder, out folder) || string.IsNullOrEmpty(folder))
                return new string[0];
            ImportSourceDefinition expanded = new ImportSourceDefinition
            {
                Folder = folder, FileSortMode = source.FileSortMode, AscendingSort = source.AscendingSort,
                MaxNumberOfFilesToImport = source.MaxNumberOfFilesToImport, FileFilter = source.FileFilter, ImportSubFolders = source.ImportSubFolders
            };
            DateTime untouchedSince = DateTime.Now.AddSeconds(-settings.FileAccessElapsed);
            return ScanToPDFCore.GetImportFolderFiles(expanded)
                .Where(f => !importedFiles.Contains(f, StringComparer.OrdinalIgnoreCase) && File.GetLastWriteTime(f) <= untouchedSince && CanOpen(f, settings.SkipFileIfNoAccessForTimeout))
                .ToArray();
        }

        private static bool CanOpen(string file, int waitSeconds)
        {
            DateTime giveUp = DateTime.Now.AddSeconds(waitSeconds);
            while (true)
            {
                try
                {
                    using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                        return true;
                }
                catch (IOException)
                {
                    if (DateTime.Now >= giveUp)
                        return false;
                    System.Threading.Thread.Sleep(500);
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
            }
        }

        /// <summary>A file that gave no page: shown, moved to the error folder or deleted, and the error script run.</summary>
        private void ImportError(string file)
        {
            AutoFileImportSettings settings = PlugInSettings;
            string message = ScanToPDFInstance.Localiser.ResourceString("AutoFileImport.Error.CannotImport", file);
            Trace(message);
            if (settings.DisplayError && ScanToPDFInstance.ScanToPDFUI != null)
                ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Error, message);
            try
            {
                if (settings.ErrorAction == ErrorActionMode.Move)
                {
                    string folder = Folder(settings.UnresolvedErrorFolder, settings.AutoCreateErrorFolder);
                    if (folder != null)
                        File.Move(file, TargetPath(folder, file, CopyMode.MakeUniqueFileNameUsingIncrementSuffix));
                }
                else if (settings.ErrorAction == ErrorActionMode.Delete)
                    File.Delete(file);
            }
            catch (Exception ex)
            {
                Trace(ex.Message);
            }
            if (!string.IsNullOrEmpty(settings.ErrorActionScript))
            {
                ScanToPDFVariableCollection variables = new ScanToPDFVariableCollection();
                variables.Write("ImportFilePath", file);
                if (!ScanToPDFInstance.GetExpressionParser(settings.ErrorActionScript, variables).TryParseScript())
                    Trace("Error script failed: " + settings.ErrorActionScript);
            }
        }

        /// <summary>
        /// After the save (or an incomplete one, when so set): the imported files are copied to the backup folder and
        /// deleted from the source when so set; then, in manual mode, another pass when so set.
        /// </summary>
        private void EndOfSaveBatch(object sender, EndOfSaveBatchEventArgs e)
        {
            if (!IsActive)
                return;
            AutoFileImportSettings settings = PlugInSettings;
            if (importedFiles.Count > 0 && (e.Complete || settings.ProcessMoveCopyDeleteWhenSaveBatchIncomplete))
            {
                string backupFolder = string.IsNullOrEmpty(settings.UnresolvedBackupFolder) ? null : Folder(settings.UnresolvedBackupFolder, settings.AutoCreateFolder);
                foreach (string file in importedFiles.ToArray())
                {
                    try
                    {
                        if (backupFolder != null)
                            File.Copy(file, TargetPath(backupFolder, file, settings.CopyMode), true);
                        if (settings.DeleteFilesFromSourceFolder)
                            File.Delete(file);
                    }
                    catch (Exception ex)
                    {
                        Trace(ex.Message);
                    }
                    importedFiles.Remove(file);
                }
            }
            if (!settings.OperatingModeIsTimer && settings.AutoImportAfterEndOfSaveBatch)
                ImportPass();
        }

        /// <summary>The folder of the expression, created when so set; null when it can't be had.</summary>
        private string Folder(string expression, bool autoCreate)
        {
            string folder;
            if (!PlugInSettings.TryExpandFolder(expression ?? string.Empty, out folder) || string.IsNullOrEmpty(folder))
                return null;
            if (!Directory.Exists(folder) && autoCreate)
                Directory.CreateDirectory(folder);
            return Directory.Exists(folder) ? folder : null;
        }

        /// <summary>The file's path in the folder; with MakeUniqueFileNameUsingIncrementSuffix, "name_1.ext" and on while taken.</summary>
        internal static string TargetPath(string folder, string file, CopyMode copyMode)
        {
            string target = Path.Combine(folder, Path.GetFileName(file));
            for (int i = 1; copyMode == CopyMode.MakeUniqueFileNameUsingIncrementSuffix && File.Exists(target); i++)
                target = Path.Combine(folder, Path.GetFileNameWithoutExtension(file) + "_" + i + Path.GetExtension(file));
            return target;
        }

        private void Trace(string message)
        {
            if (ScanToPDFInstance.TraceSwitch.TraceError)
                ScanToPDFInstance.WriteLine(InternalName, message);
        }
    }
}
