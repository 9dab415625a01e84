/*
 * Saves and restores the application's settings folder as zip archives, called settings stores.
 * ZipSettings writes an application info text file, zips the whole common data folder into a temp
 * file and copies it to the destination. RestoreStoreZipFile optionally asks for confirmation,
 * then runs UnzipSettings inline or on a BackgroundWorker. UnzipSettings extracts to a temp
 * folder, clears the plugin data folder and calls InstallTempSettingsFiles. That method moves the
 * files into place but skips licence files, the info file and nested SettingsVault folders, and it
 * keeps only the current profile from the main settings XML. After a background restore,
 * CompleteUnzip reloads settings, reports the outcome and may restart the application.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Xml;
using Vallator.Core;
using ScanToPDF.Plugin;

namespace ScanToPDF.UI
{
    internal class ZippedSettingsHelper
    {
        internal const string STR_ZipExtension = ".zip";
        /// <summary>
        /// Evaluates to "*.zip", a wildcard for file dialogs or directory searches.
        /// </summary>
        internal const string STR_ZipFilter = "*" + STR_ZipExtension;

        /// <summary>
        /// May be null; CompleteUnzip checks it before touching the page reload or the restart
        /// flag.
        /// </summary>
        private OptionsForm parentForm;
        private ScanToPDF.Core.ScanToPDFCore scanToPDFCore;

        internal ZippedSettingsHelper(ScanToPDF.Core.ScanToPDFCore scanToPDFCore, OptionsForm parentForm)
        {
            this.scanToPDFCore = scanToPDFCore;
            this.parentForm = parentForm;
        }


        /// <summary>
        /// Example: ".../Office.zip" gives "Office"; a null or empty path gives an empty name.
        /// </summary>
        internal string GetSettingsVaultNameFromPath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return string.Empty;
            }
            return Path.GetFileNameWithoutExtension(filePath);
        }


        /// <summary>
        /// Example: "Office" gives SettingsVaultFolder combined with "Office.zip"; an empty name
        /// gives an empty path rather than the bare folder.
        /// </summary>
        internal string GetSettingsVaultPathFromName(string vaultName)
        {
            if (string.IsNullOrEmpty(vaultName))
            {
                return string.Empty;
            }
            return Path.Combine(scanToPDFCore.SettingsVaultFolder, vaultName + ZippedSettingsHelper.STR_ZipExtension);
        }


        /// <summary>
        /// Returns false when the user declines or the store file is missing. The synchronous path
        /// returns whether the extraction succeeded. The background path returns true as soon as
        /// the worker starts, before the outcome is known.
        /// </summary>
        internal bool RestoreStoreZipFile(string settingsVaultPath, bool prompt, bool synchronousExecution, bool deleteOnCompletion)
        {
            bool result = false;

            if (prompt)
            {
                var vaultName = GetSettingsVaultNameFromPath(settingsVaultPath);
                var strMessageBox = scanToPDFCore.Localiser.ResourceString("SettingsVault.OverwriteSettings.Question", vaultName);
                var res = scanToPDFCore.ScanToPDFUI.MessageBoxQuestion(MessageBoxType.Warning, strMessageBox, scanToPDFCore.VallatorProductName, MessageBoxButtonType.YesCancel, true);
                // A non-positive answer cancels the restore. When the store was meant to be
                // deleted afterwards, the user gets a second chance to delete it anyway.
                if (res <= 0)
                {
                    if (deleteOnCompletion && !string.IsNullOrEmpty(settingsVaultPath))
                    {
                        strMessageBox = scanToPDFCore.Localiser.ResourceString("SettingsVault.DeleteStore.Question", vaultName);
                        if (scanToPDFCore.ScanToPDFUI.MessageBoxQuestion(MessageBoxType.Warning, strMessageBox, scanToPDFCore.VallatorProductName, MessageBoxButtonType.YesCancel, true) > 0)
                        {
                            DeleteStore(settingsVaultPath);
                        }
                    }
                    return false;
                }
            }

            if (File.Exists(settingsVaultPath))
            {
                // The inline path only extracts and optionally deletes the store; the reload,
                // message and restart in CompleteUnzip run only after a background restore.
                if (synchronousExecution)
                {
                    var zippedFilePath = UnzipSettings(settingsVaultPath);
                    result = !string.IsNullOrEmpty(zippedFilePath);
                    if (result && deleteOnCompletion)
                    {
                        DeleteStore(zippedFilePath);
                    }
                }
                else
                {
                    // No progress and no cancellation, so the completion handler's Cancelled check
                    // is always false.
                    var worker = new BackgroundWorker() { WorkerReportsProgress = false, WorkerSupportsCancellation = false };
                    //Run the export
                    worker.DoWork += (lSender, lEvArgs) =>
                    {
                        lEvArgs.Result = UnzipSettings((string)lEvArgs.Argument);
                    };
                    worker.RunWorkerCompleted += (lSender, lEvArgs) =>
                    {
                        // If UnzipSettings throws on the worker, Error is set and CompleteUnzip is
                        // skipped, so no message appears. BackgroundWorker raises this event on
                        // the context that started it, which keeps the UI calls on the UI thread
                        // when started from a form.
                        if (!lEvArgs.Cancelled && (lEvArgs.Error == null))
                        {
                            CompleteUnzip((string)lEvArgs.Result, deleteOnCompletion);
                        }
                    };
                    worker.RunWorkerAsync(settingsVaultPath);
                    result = true;
                }
            }
            return result;
        }


        /// <summary>
        /// Receives the store path on success or null on failure, from UnzipSettings.
        /// </summary>
        private void CompleteUnzip(string zipFilePath, bool deleteOnCompletion)
        {
            // A null path means the restore failed, so the store is kept.
            if (deleteOnCompletion && !string.IsNullOrEmpty(zipFilePath))
            {
                GlobalHelper.DeleteFile(zipFilePath);
            }

            var appSettingsFilePath = scanToPDFCore.AppSettingsFilePath;
            // The restored settings file is loaded separately and compared with the live
            // AppSettings. Any difference queues a restart and marks the options form, since these
            // settings are not applied in place.
            if (File.Exists(appSettingsFilePath))
            {
                var appSettings = new ScanToPDF.Core.AppSettings(scanToPDFCore);
                try
                {
                    appSettings.LoadFromXMLFile(appSettingsFilePath);
                    if (!appSettings.EqualsTo(scanToPDFCore.AppSettings))
                    {
                        scanToPDFCore.QueueCommand(ScanToPDFCommand.Restart);
                        if (parentForm != null)
                        {
                            parentForm.RestartRequired = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (scanToPDFCore.TraceSwitch.TraceError)
                    {
                        scanToPDFCore.WriteLine(@"An unhandled exception has been thrown by trying to load file " + appSettingsFilePath + "\n" + ex.Message);
                    }
                }
            }

            // Core settings are reloaded and plugins update the document profile even when no
            // restart is needed, so the options pages reflect the restored files.
            scanToPDFCore.LoadCoreSettingsFromFile();
            scanToPDFCore.RequestParameterActionFromPlugins(EventTriggerId.UpdateProfileAfterSettingsActivation, scanToPDFCore.DocumentProfile);
            if (parentForm != null)
            {
                parentForm.ReloadPages();
            }

            var vaultName = GetSettingsVaultNameFromPath(zipFilePath);
            // The null path from a failed extraction selects the error text; vaultName is then
            // empty.
            var messageId = (zipFilePath == null) ? "Maintenance.SettingsActivateError" : "Maintenance.SettingsActivated";
            var strMessageBox = scanToPDFCore.Localiser.ResourceString(messageId, vaultName);
            scanToPDFCore.MessageBox(MessageBoxType.Information, strMessageBox, scanToPDFCore.VallatorProductName);

            // Exits only when the options form flagged a restart. IsApplyingSettings is set before
            // the exit call.
            if ((parentForm != null) && parentForm.RestartRequired)
            {
                scanToPDFCore.IsApplyingSettings = true;
                scanToPDFCore.ExitApplication(TerminationMode.RestartImmediately);
            }
        }


        /// <summary>
        /// Throws FileNotFoundException for an empty destination. Any existing destination file is
        /// deleted first, because File.Copy without overwrite fails when the target exists.
        /// </summary>
        internal void ZipSettings(string scanToPDFCommonApplicationDataFolder, string zipFileToCreate)
        {
            if (string.IsNullOrEmpty(zipFileToCreate))
            {
                throw new FileNotFoundException("", "");
            }

            //Delete existing zip file (Must be moved to destination folder)
            Vallator.Core.GlobalHelper.DeleteFile(zipFileToCreate);

            //Backup info file to text file (better compatibility)
            var infoFileValues = scanToPDFCore.BuildApplicationInfoText(out _);
            try
            {
                if (!string.IsNullOrEmpty(scanToPDFCore.AppInfoTextFilePath) && !string.IsNullOrEmpty(infoFileValues))
                {
                    // Overwrites the info file as ASCII, writing each '\n'-separated piece as its
                    // own line. Failures are ignored so they do not stop the archive.
                    using (StreamWriter sw = new StreamWriter(scanToPDFCore.AppInfoTextFilePath, false, System.Text.Encoding.ASCII))
                    {
                        string[] content = infoFileValues.Split('\n');
                        foreach (string lineToWrite in content)
                        {
                            if (lineToWrite != null)
                            {
                                sw.WriteLine(lineToWrite);
                            }
                        }
                    }
                }
            }
            catch { }

            string zipFileFullPath = null;
            try
            {
                //Zip all files/folders in ScanToPDF application data folder
                zipFileFullPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                // The archive is built under the temp path with a random name, then copied, so the
                // destination appears only once the archive is complete.
                ZipFile.CreateFromDirectory(scanToPDFCommonApplicationDataFolder, zipFileFullPath);
                //Move zip file to destination folder
                File.Copy(zipFileFullPath, zipFileToCreate);
            }
            catch (Exception ex)
            {
                // Can't create zip file.  The attempt to validate writing to the directory failed.
                if (scanToPDFCore.TraceSwitch.TraceError)
                {
                    scanToPDFCore.WriteLine(string.Format(CultureInfo.InvariantCulture, @"Exception thrown when zipping {0} to {1}" + "\n" + "{2}",
                            scanToPDFCommonApplicationDataFolder, zipFileToCreate, ex));
                }
                // The exception is traced and then rethrown, so the caller still sees the failure;
                // the finally block removes the temp archive in every case.
                throw;
            }
            finally
            {
                if (!string.IsNullOrEmpty(zipFileFullPath))
                {
                    GlobalHelper.DeleteFile(zipFileFullPath);
                }
            }
        }


        /// <summary>
        /// Returns the store path on success and null on any failure or a missing file.
        /// </summary>
        private string UnzipSettings(string zipFileToExtract)
        {
            bool ok = false;
            if (!string.IsNullOrEmpty(zipFileToExtract) && File.Exists(zipFileToExtract))
            {
                //Unzip to temp
                bool alwaysDeleteTmpFolder = false;
                string settingsFolder = scanToPDFCore.TmpSettingsFolder;
                // Without the configured temp settings folder, a random temp folder is used and
                // removed afterwards.
                if (!Directory.Exists(settingsFolder))
                {
                    settingsFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    alwaysDeleteTmpFolder = true;
                }
                else
                {
                    try
                    {
                        // The existing folder is emptied first, because ExtractToDirectory throws
                        // when a file it extracts already exists. Errors while emptying are
                        // ignored.
                        var di = new DirectoryInfo(settingsFolder);
                        foreach (var fi in di.GetFiles())
                        {
                            fi.Delete();
                        }
                        foreach (var subDi in di.GetDirectories())
                        {
                            subDi.Delete(true);
                        }
                    }
                    catch { }
                }

                try
                {
                    ZipFile.ExtractToDirectory(zipFileToExtract, settingsFolder);
                    ok = true;
                }
                catch (Exception ex)
                {
                    ok = false;
                    if (scanToPDFCore.TraceSwitch.TraceError)
                    {
                        scanToPDFCore.WriteLine(string.Format(CultureInfo.InvariantCulture, @"Exception thrown when unzipping {0} to {1}" + "\n" + "{2}",
                                zipFileToExtract, settingsFolder, ex.Message));
                    }
                }

                if (ok)
                {
                    //Delete plugin data folder as unknown correspondance with the store
                    try
                    {
                        // Plugin data is discarded because it may not match the restored store. A
                        // failure here is only traced; ok stays true, so installation still goes
                        // ahead.
                        Directory.Delete(scanToPDFCore.PluginsDataFolder, true);
                        ok = true;
                    }
                    catch (Exception ex)
                    {
                        if (scanToPDFCore.TraceSwitch.TraceError)
                        {
                            scanToPDFCore.WriteLine(string.Format(CultureInfo.InvariantCulture, @"Exception thrown when clearing {0}" + "\n" + "{1}",
                                scanToPDFCore.ScanToPDFCommonApplicationDataFolder, ex));
                        }
                    }
                }
                if (ok)
                {
                    //Overwrite Common application data folder
                    try
                    {
                        InstallTempSettingsFiles(settingsFolder, scanToPDFCore.ScanToPDFCommonApplicationDataFolder, alwaysDeleteTmpFolder);
                        ok = true;
                    }
                    catch (Exception ex)
                    {
                        ok = false;
                        if (scanToPDFCore.TraceSwitch.TraceError)
                        {
                            scanToPDFCore.WriteLine(string.Format(CultureInfo.InvariantCulture, @"Exception thrown when copying files to {0}" + "\n" + "{1}",
                                scanToPDFCore.ScanToPDFCommonApplicationDataFolder, ex));
                        }
                    }
                }
            }
            // Success returns the input path, which callers use to name the store and optionally
            // delete it.
            return ok ? zipFileToExtract : null;
        }


        /// <summary>
        /// Walks the extracted tree depth-first with an explicit stack of (source, target) pairs.
        /// Example: source/Profiles/a.xml is moved to target/Profiles/a.xml. Exceptions from
        /// creating folders or moving files propagate to UnzipSettings, which reports failure.
        /// </summary>
        private void InstallTempSettingsFiles(string source, string target, bool deleteSource)
        {
            var stack = new System.Collections.Generic.Stack<Tuple<string, string>>();
            stack.Push(new Tuple<string, string>(source, target));

            while (stack.Count > 0)
            {
                var current = stack.Pop();
                // The compare is case-sensitive. A folder named SettingsVault is deleted rather
                // than copied, so stores never get nested inside the restored data.
                if (string.Compare(Path.GetFileName(current.Item1), "SettingsVault") == 0)
                {
                    //Data Folder is subfolder of SettingsVault => Delete
                    Directory.Delete(current.Item1, true);
                    continue;
                }
                Directory.CreateDirectory(current.Item2);
                foreach (var file in Directory.GetFiles(current.Item1, "*.*"))
                {
                    bool copyFile = true;
                    // Licence files are matched by extension without regard to case and never
                    // overwrite the installed ones.
                    if (string.Compare(Path.GetExtension(file), ".lic", true) == 0)
                    {
                        copyFile = false; //License file
                    }
                    else if (string.Compare(Path.GetFileName(file), Path.GetFileName(scanToPDFCore.AppInfoTextFilePath), true) == 0)
                    {
                        copyFile = false; //app info file in settings store ignorned!
                    }
                    else if (string.Compare(
                        Path.GetFileName(file),
                        "ScanToPDFAppData.xml", true) == 0
                    )
                    {
                        copyFile = false;

                        //
                        // PreserveCurrentProfile
                        // Store the content of the main settings file's current profile section...
                        //
                        string appDataCurrentProfileValue = null;
                        // Example: with InternalName "App" the path is
                        // "/App/Profiles/DocumentProfileSelector/Current".
                        string xPathLocationOfCurrentProfileSection =
                             string.Format(
                                "/{0}/Profiles/{1}/Current",
                                scanToPDFCore.InternalName,
                                "DocumentProfileSelector"
                            );
                        XmlDocument tmpDoc = new XmlDocument();
                        try
                        {
                            tmpDoc.Load(file);
                            XmlNode currentProfileNode = tmpDoc.DocumentElement.SelectSingleNode(xPathLocationOfCurrentProfileSection);
                            if (currentProfileNode != null)
                            {
                                // InnerXml keeps any child markup, not only text. A load or lookup
                                // failure leaves the value null, so nothing is saved and the live
                                // profile selection stays as it was.
                                appDataCurrentProfileValue = currentProfileNode.InnerXml;
                            }
                        }
                        catch (Exception)
                        {
                        }
                        if (appDataCurrentProfileValue != null)
                        {
                            scanToPDFCore.SaveCurrentProfileValueToFile(appDataCurrentProfileValue);
                        }
                        tmpDoc = null;

                    }

                    if (copyFile)
                    {
                        var filePath = Path.Combine(current.Item2, Path.GetFileName(file));
                        // File.Move fails when the destination exists, so any existing target file
                        // is deleted first.
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                        File.Move(file, filePath);
                    }
                    else
                    {
                        // Skipped files are removed from the temp copy, ignoring errors.
                        try
                        {
                            File.Delete(file);
                        }
                        catch { }
                    }
                }
                foreach (var subDir in Directory.GetDirectories(current.Item1))
                {
                    if (string.Compare(Path.GetFileName(subDir), "SettingsVault") != 0)
                    {
                        stack.Push(new Tuple<string, string>(subDir, Path.Combine(current.Item2, Path.GetFileName(subDir))));
                    }
                    else
                    {
                        //Sub folder = SettingsVault => Delete
                        try
                        {
                            Directory.Delete(subDir, true);
                        }
                        catch { }
                    }
                }
            }
            // A random temp folder is removed entirely. The configured temp settings folder is
            // kept, and only its subfolders are removed, because its top-level files have already
            // been moved or deleted.
            if (deleteSource)
            {
                try
                {
                    Directory.Delete(source, true);
                }
                catch { }
            }
            else
            {
                //Only delete subfolders
                foreach (var subDir in Directory.GetDirectories(source))
                {
                    try
                    {
                        Directory.Delete(subDir, true);
                    }
                    catch { }
                }
            }
        }


        /// <summary>
        /// Returns true when the file is gone and false after tracing any error.
        /// </summary>
        private bool DeleteStore(string filePath)
        {
            try
            {
                // Attributes are reset first because File.Delete fails on a read-only file.
                File.SetAttributes(filePath, FileAttributes.Normal);
                File.Delete(filePath);
                return true;
            }
            catch (Exception ex)
            {
                if (scanToPDFCore.TraceSwitch.TraceError)
                { scanToPDFCore.WriteLine(@"An unhandled exception has been thrown by trying to delete store file " + filePath + "\n" + ex.Message); }
            }
            return false;
        }


    }
}
