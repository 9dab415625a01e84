using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using Vallator.Capture;
using Vallator.Win32;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// The commands on the batch: capture from the device, import files and folders, select, clone, clear.
    /// </summary>
    public partial class ScanToPDFCore
    {
        public event EventHandler<ImageCaptureEventArgs> plugInCaptureStart;
        public event EventHandler<ImageEventArgs> plugInBitmapCapture;
        public event EventHandler<ImageEventArgs> plugInFileCapture;
        public event EventHandler<ImagesEventArgs> plugInPreprocessBitmap;
        public event EventHandler<ImportFileEventArgs> plugInFileImport;
        public event EventHandler<DocumentImportEventArgs> plugInConvertTextBasedPDF;
        public event EventHandler<StatusDocumentJobEventArgs> plugInCaptureComplete;
        public event EventHandler<ImageEventArgs> plugInSelectPage;
        public event EventHandler<GetNextPageToDisplayEventArgs> plugInGetNextPageToDisplay;
        public event EventHandler<ClonePageEventArgs> plugInClonePage;
        public event EventHandler<ImageEventArgs> plugInDeleteImage;
        public event EventHandler<DocumentJobEventArgs> plugInClearBatch;

        public event EventHandler<GetPageMetricsAndContentEventArgs> plugInGetPageMetricsAndContent;

        private CancellationTokenSource captureCancellation;
        private ScanToPDFDocument importTarget;
        private bool sendAfterCapture;

        /// <summary>
        /// Whether plug-ins may work on captured pages in tasks of their own (handed back at PostCapture);
        /// off: they work on each page as it is captured.
        /// </summary>
        public bool UseTasks { get; set; }

        public string FormatTimeSpan(TimeSpan timeSpan, string format)
        {
            return timeSpan.ToString(format ?? @"hh\:mm\:ss\.fff");
        }

        /// <summary>
        /// The folder of this run's page files.
        /// </summary>
        public string BatchFolder
        {
            get { return Path.Combine(Path.GetTempPath(), ProductName, "Batch" + System.Diagnostics.Process.GetCurrentProcess().Id); }
        }

        private readonly System.Collections.Concurrent.ConcurrentQueue<Tuple<ScanToPDFCommand, string>> commandQueue =
            new System.Collections.Concurrent.ConcurrentQueue<Tuple<ScanToPDFCommand, string>>();

        /// <summary>With it the plug-ins work on the captured pages in this thread (UseTasks off).</summary>
        public bool ForceSingleThreadImport
        {
            get { return !UseTasks; }
            set { UseTasks = !value; }
        }

        /// <summary>The commands that scripts queued (QueueCommand("scan")), with the name they were queued under.</summary>
        public IEnumerable<Tuple<ScanToPDFCommand, string>> CommandQueue
        {
            get { return commandQueue.ToArray(); }
        }

        public int CommandQueueCount
        {
            get { return commandQueue.Count; }
        }

        /// <summary>Runs the queued commands in their order.</summary>
        public void ConsumeQueue()
        {
            Tuple<ScanToPDFCommand, string> next;
            while (commandQueue.TryDequeue(out next))
                QueueCommand(next.Item1);
        }

        /// <summary>
        /// The script function QueueCommand(name): "scan" queues a capture from the profile's import folder when it names one,
        /// else from the selected device; another name is a command's (Save, ScanFromFileSystemFolder, ...).
        /// </summary>
        private bool EvaluateQueueCommand(string functionName, Vallator.Parsers.ParameterList parameters, out object result)
        {
            string name = Convert.ToString(parameters[0].Value);
            ScanToPDFCommand command;
            if (string.Equals(name, "scan", StringComparison.OrdinalIgnoreCase))
                command = string.IsNullOrEmpty(CoreSettings.CapturePreferences.ImportSourceDefinition.Folder)
                    ? ScanToPDFCommand.ScanFromSelectedDevice : ScanToPDFCommand.ScanFromFileSystemFolder;
            else if (!Enum.TryParse(name, true, out command))
            {
                result = null;
                return false;
            }
            commandQueue.Enqueue(Tuple.Create(command, name));
            result = true;
            return true;
        }

        public void QueueCommand(ScanToPDFCommand command)
        {
            switch (command)
            {
                case ScanToPDFCommand.None:
                    break;
                case ScanToPDFCommand.ScanFromSelectedDevice:
                    Scan(CaptureMode.Scan);
                    break;
                case ScanToPDFCommand.ImportNextFolderFile:
                case ScanToPDFCommand.ScanFromFileSystemFolder:
                    Scan(CaptureMode.ImportFromFolder);
                    break;
                case ScanToPDFCommand.ImportSingleFile:
                    Scan(CaptureMode.ImportFromFile);
                    break;
                case ScanToPDFCommand.ClearCapturedPages:
                    AbandonBatchCommand();
                    break;
                case ScanToPDFCommand.SelectCaptureDevice:
                    BroadcastUICommand(UICommand.ActivationPageSelected);
                    break;
                case ScanToPDFCommand.Save:
                case ScanToPDFCommand.Send:
                case ScanToPDFCommand.SaveSelected:
                case ScanToPDFCommand.SaveSelectedRetain:
                    Save(command);
                    break;
                case ScanToPDFCommand.ScanAndSend:
                    sendAfterCapture = true;
                    try
                    {
                        Scan(CaptureMode.Scan);
                    }
                    finally
                    {
                        sendAfterCapture = false;
                    }
                    Save(command);
                    break;
                case ScanToPDFCommand.ReprocessCapture:
                case ScanToPDFCommand.StatusSummaryReProcessCapture:
                    ReprocessCapture();
                    break;
                case ScanToPDFCommand.Print:
                case ScanToPDFCommand.PrintOnly:
                    OutputProperties.ShouldPrint = true;
                    try
                    {
                        Save(command);
                    }
                    finally
                    {
                        OutputProperties.ShouldPrint = false;
                    }
                    break;
                case ScanToPDFCommand.Restart:
                    WhenNoDialogIsOpen(() => ExitApplication(TerminationMode.Restart), false);
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Captures pages from the selected device, a file the user picks, or the import folder, and puts them
        /// where CaptureProperties says: appended, inserted at a position, or in place of the clicked page.
        /// </summary>
        public void Scan(CaptureMode captureMode)
        {
            if (!IsIdleOrWaitingForSave || !GetActivationKeyFromPlugIns(EventTriggerId.PoolImages))
                return;
            ImageCaptureEventArgs startArgs = new ImageCaptureEventArgs(this, captureMode);
            // the plug-ins are told of the capture with the state it puts the program in (a scan or a file import)
            CurrentApplicationState = captureMode == CaptureMode.Scan ? ApplicationState.Capturing : ApplicationState.File;
            TriggerSpecificPlugInEvent("plugInCaptureStart", startArgs, EventTriggerId.JobBegun);
            if (startArgs.Cancel)
            {
                ResetStateToIdleOrWaitingForSave();
                return;
            }

            ScanToPDFDocument captured = new ScanToPDFDocument(this);
            captureCancellation = new CancellationTokenSource();
            SetCaptureInterruption(true);
            System.Windows.Forms.Form window = CoreSettings.CapturePreferences.MinimizeDuringCapture && ScanToPDFUI != null
                ? ScanToPDFUI.GetUIElement(UIElement.Form) as System.Windows.Forms.Form : null;
            System.Windows.Forms.FormWindowState windowState = window != null ? window.WindowState : System.Windows.Forms.FormWindowState.Normal;
            if (window != null)
                ScanToPDFUI.ExecuteCommand(UICommand.WindowStateShow, System.Windows.Forms.FormWindowState.Minimized);
            try
            {
                switch (captureMode)
                {
                    case CaptureMode.Scan:
                        CaptureFromDevice(startArgs, captured);
                        break;
                    case CaptureMode.ImportFromFile:
                    case CaptureMode.PasteImage:
                        string dialog = captureMode == CaptureMode.PasteImage ? "Dialog.ImportPDFFile" : "Dialog.ImportFile";
                        string[] files = ScanToPDFUI == null ? null : ScanToPDFUI.OpenFileDialogBrowseForFiles(
                            Localiser.ResourceString(dialog + ".Caption"), Localiser.ResourceString(dialog + ".Filter"),
                            CoreSettings.CapturePreferences.ImportSourceDefinition.Folder);
                        ImportFiles(files ?? new string[0], captured);
                        break;
                    case CaptureMode.ImportFromFolder:
                        ImportSourceDefinition source = CoreSettings.CapturePreferences.ImportSourceDefinition;
                        string[] folderFiles = GetImportFolderFiles(source);
                        if (folderFiles.Length == 0)
                            Report(MessageBoxType.Information, Localiser.ResourceString("Error.ImportFolderEmpty", source.Folder));
                        ImportFiles(folderFiles, captured);
                        break;
                }
            }
            catch (Exception ex)
            {
                Report(MessageBoxType.Error, ex.Message);
            }
            finally
            {
                if (window != null)
                    ScanToPDFUI.ExecuteCommand(UICommand.WindowStateShow, windowState);
                SetCaptureInterruption(false);
                CaptureProperties.Set(true, false);
                captureCancellation = null;
                ResetStateToIdleOrWaitingForSave();
            }
            WaitForPlugInTasks(EventTriggerId.PostCapture);
            WaitForPlugInTasks(EventTriggerId.OnCapturing);
            AnalysePages(captured);
            TriggerSpecificPlugInEvent("plugInCaptureComplete", new StatusDocumentJobEventArgs(this, captured), EventTriggerId.CaptureComplete);
            DisplayPageAfterCapture(captured);
            SaveAfterCapture(captured);
        }

        /// <summary>
        /// Imports dropped files at a position of the batch.
        /// </summary>
        public void ImportFileList(int index, string[] files)
        {
            ScanToPDFDocument captured = new ScanToPDFDocument(this);
            CaptureProperties.Set(false, false, index);
            try
            {
                ImportFiles(files, captured);
            }
            finally
            {
                CaptureProperties.Set(true, false);
                ResetStateToIdleOrWaitingForSave();
            }
            WaitForPlugInTasks(EventTriggerId.PostCapture);
            WaitForPlugInTasks(EventTriggerId.OnCapturing);
            AnalysePages(captured);
            TriggerSpecificPlugInEvent("plugInCaptureComplete", new StatusDocumentJobEventArgs(this, captured), EventTriggerId.CaptureComplete);
            DisplayPageAfterCapture(captured);
            SaveAfterCapture(captured);
        }

        /// <summary>
        /// With automatic save on, a capture that gave pages is saved as File > Save saves it (Scan and send saves by itself).
        /// </summary>
        private void SaveAfterCapture(ScanToPDFDocument captured)
        {
            if (captured.Count > 0 && !sendAfterCapture && CoreSettings.CapturePreferences.FixedSavedOptions.AutomaticSave)
                Save(ScanToPDFCommand.Save);
        }

        /// <summary>
        /// Runs the batch's pages, as they are, through the capture events again, as a new capture of them does, so that the
        /// plug-ins do their page work (rotation, recognition) once more.
        /// </summary>
        public void ReprocessCapture()
        {
            ScanToPDFDocument captured = new ScanToPDFDocument(this);
            captured.AddRange(CapturedPageCollection);
            CurrentApplicationState = ApplicationState.File;
            try
            {
                foreach (ScanToPDFPage page in captured)
                {
                    TriggerSpecificPlugInEvent("plugInFileCapture", new ImageEventArgs(this, page), EventTriggerId.PoolImages);
                    if (ScanToPDFUI != null)
                        ScanToPDFUI.ExecuteUIAction(() => ScanToPDFUI.ExecuteCommand(UICommand.RefreshAllPages, page));
                }
            }
            finally
            {
                ResetStateToIdleOrWaitingForSave();
            }
            TriggerSpecificPlugInEvent("plugInCaptureComplete", new StatusDocumentJobEventArgs(this, captured), EventTriggerId.CaptureComplete);
            DisplayPageAfterCapture(captured);
        }

        /// <summary>
        /// The token of the capture under way, cancelled by <see cref="CancelCapture"/>; none between captures.
        /// </summary>
        public CancellationToken CancellationToken
        {
            get { CancellationTokenSource source = captureCancellation; return source != null ? source.Token : CancellationToken.None; }
        }

        /// <summary>
        /// Stops the capture under way after the page being captured.
        /// </summary>
        public void CancelCapture()
        {
            if (captureCancellation != null)
            {
                captureCancellation.Cancel();
                CurrentApplicationState = ApplicationState.UserInterruption;
            }
        }

        private void SetCaptureInterruption(bool allowed)
        {
            if (ScanToPDFUI != null && ScanToPDFUI.UIState != null)
            {
                ScanToPDFUI.UIState.AllowCaptureInterruption = allowed;
                BroadcastUICommand(UICommand.RefreshUIState);
            }
        }

        private void Report(MessageBoxType type, string message)
        {
            if (ScanToPDFUI != null)
                ScanToPDFUI.MessageBox(type, message);
            else if (TraceSwitch.TraceError)
                WriteLine(message);
        }

        private void CaptureFromDevice(ImageCaptureEventArgs startArgs, ScanToPDFDocument captured)
        {
            CaptureDevice device = SelectedDevice;
            if (device == null)
            {
                Report(MessageBoxType.Warning, Localiser.ResourceString("Error.NoCaptureDevice"));
                return;
            }
            CaptureDeviceSettings settings = startArgs.DoSetParameters && startArgs.DeviceParameters != null
                ? startArgs.DeviceParameters : CoreSettings.CaptureDeviceSettings;
            bool showUI = ScanToPDFUI != null ? ScanToPDFUI.DeviceUI : settings.ShowDeviceUI;
            device.KeepDeviceUIOpen = CoreSettings.CapturePreferences.DeviceUIClosureMode == DeviceUIClosureMode.DoNotAutomaticallyClose;
            foreach (Bitmap bitmap in device.Acquire(settings, showUI, captureCancellation.Token))
            {
                ScanToPDFPage page = NewPageFromBitmap(bitmap, null, 0);
                TriggerSpecificPlugInEvent("plugInScannedDib", new ImageEventArgs(this, page), EventTriggerId.ScannedDib);
                AddCapturedPage(page, "plugInBitmapCapture", captured);
                if (captureCancellation.IsCancellationRequested)
                    break;
            }
        }

        /// <summary>
        /// The files of the import folder that match the filter ("*.tif;*.jpg"), sorted as asked, at most the maximum (0: all).
        /// </summary>
        public static string[] GetImportFolderFiles(ImportSourceDefinition source)
        {
            if (string.IsNullOrEmpty(source.Folder) || !Directory.Exists(source.Folder))
                return new string[0];
            SearchOption option = source.ImportSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            string filter = string.IsNullOrWhiteSpace(source.FileFilter) ? "*.*" : source.FileFilter;
            IEnumerable<FileInfo> files = filter.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .SelectMany(pattern => new DirectoryInfo(source.Folder).GetFiles(pattern.Trim(), option))
                .GroupBy(f => f.FullName).Select(g => g.First());
            Func<FileInfo, object> key;
            switch (source.FileSortMode)
            {
                case FileCompareMode.Size: key = f => f.Length; break;
                case FileCompareMode.CreationDate: key = f => f.CreationTimeUtc; break;
                case FileCompareMode.ModifiedDate: key = f => f.LastWriteTimeUtc; break;
                case FileCompareMode.LastAccessDate: key = f => f.LastAccessTimeUtc; break;
                case FileCompareMode.Name: key = f => f.FullName; break;
                default: key = null; break;
            }
            if (key != null)
                files = source.AscendingSort ? files.OrderBy(key).ThenBy(f => f.FullName, StringComparer.OrdinalIgnoreCase)
                    : files.OrderByDescending(key).ThenByDescending(f => f.FullName, StringComparer.OrdinalIgnoreCase);
            if (source.MaxNumberOfFilesToImport > 0)
                files = files.Take(source.MaxNumberOfFilesToImport);
            return files.Select(f => f.FullName).ToArray();
        }

        private void ImportFiles(string[] files, ScanToPDFDocument captured)
        {
            foreach (string file in files)
            {
                if (captureCancellation != null && captureCancellation.IsCancellationRequested)
                    break;
                ImportFile(file, captured);
            }
        }

        /// <summary>
        /// Imports one file: each image of it (each frame of a multi-page TIFF) gives a page; a PDF goes to the plug-ins.
        /// </summary>
        private void ImportFile(string file, ScanToPDFDocument captured)
        {
            ImportFileEventArgs importArgs = new ImportFileEventArgs(this, file);
            TriggerSpecificPlugInEvent("plugInFileImport", importArgs, EventTriggerId.FileImport);
            if (importArgs.Cancel)
                return;
            if (importArgs.IsImportingPDF)
            {
                DocumentImportEventArgs pdfArgs = new DocumentImportEventArgs(this, file);
                importTarget = captured;
                try
                {
                    TriggerSpecificPlugInEvent("plugInConvertTextBasedPDF", pdfArgs, EventTriggerId.LoadDocument);
                }
                finally
                {
                    importTarget = null;
                }
                if (!pdfArgs.JobDoneByPlugIn)
                    Report(MessageBoxType.Warning, pdfArgs.Exception != null ? pdfArgs.Exception.Message : Localiser.ResourceString("Error.CannotImportPDF", file));
                return;
            }
            ImportImageFile(file, file, captured);
        }

        /// <summary>
        /// Each image of the file (each frame of a multi-page TIFF) gives a page, imported from importFilePath.
        /// </summary>
        private void ImportImageFile(string file, string importFilePath, ScanToPDFDocument captured)
        {
            Image image;
            try
            {
                using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    image = Image.FromStream(new MemoryStream(ReadAll(stream)));
            }
            catch (Exception ex)
            {
                Report(MessageBoxType.Error, Localiser.ResourceString("Error.CannotImportFile", file, ex.Message));
                return;
            }
            using (image)
            {
                int frames = image.FrameDimensionsList.Contains(FrameDimension.Page.Guid) ? image.GetFrameCount(FrameDimension.Page) : 1;
                for (int frame = 0; frame < frames; frame++)
                {
                    if (frames > 1)
                        image.SelectActiveFrame(FrameDimension.Page, frame);
                    Bitmap bitmap = ScanToPDFPage.CopyBitmap(image);
                    if (image.HorizontalResolution > 0 && image.VerticalResolution > 0)
                        bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                    AddCapturedPage(NewPageFromBitmap(bitmap, importFilePath, frame + 1), "plugInFileCapture", captured);
                }
            }
        }

        /// <summary>
        /// A page a plug-in made of a file being imported (a rendered PDF page), with the words read on it.
        /// </summary>
        public void TriggerBitmapImport(Bitmap bitmap, string importFilePath, int importFilePageNo, IEnumerable<IOCRToken> tokens)
        {
            ScanToPDFPage page = NewPageFromBitmap(bitmap, importFilePath, importFilePageNo);
            page.AddOCRTokens(tokens);
            page.EmbedTokens = page.HasTokens;
            AddCapturedPage(page, "plugInFileCapture", importTarget ?? new ScanToPDFDocument(this));
        }

        /// <summary>
        /// The pages of an image file a plug-in made of a file being imported (a multi-page TIFF of a PDF).
        /// </summary>
        public void PushImageFile(object sender, ImportFileEventArgs e, string imageFile)
        {
            ImportImageFile(imageFile, e.FilePath, importTarget ?? new ScanToPDFDocument(this));
        }

        private static byte[] ReadAll(Stream stream)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        /// <summary>
        /// Writes the bitmap to a new page file of the batch and makes the page of it.
        /// </summary>
        private ScanToPDFPage NewPageFromBitmap(Bitmap bitmap, string importFilePath, int importFilePageNo)
        {
            ScanToPDFPage.BatchFolder = BatchFolder;
            ScanToPDFPage.BlankPageNoiseMode = CoreSettings.CapturePreferences.FixedSavedOptions.BlankPagesNoiseMode;
            ScanToPDFPage.BlankPageMarginMode = CoreSettings.CapturePreferences.FixedSavedOptions.BlankPagesMarginMode;
            ScanToPDFPage page;
            using (bitmap)
                page = new ScanToPDFPage(bitmap, true);
            page.ImportFilePath = importFilePath;
            page.ImportFilePageNo = importFilePageNo;
            return page;
        }

        /// <summary>
        /// Lets the plug-ins work on a captured page (they may split or drop it), then puts the pages into the batch.
        /// </summary>
        private void AddCapturedPage(ScanToPDFPage page, string captureEventName, ScanToPDFDocument captured)
        {
            ImagesEventArgs preprocess = new ImagesEventArgs(this, page);
            TriggerSpecificPlugInEvent("plugInPreprocessBitmap", preprocess, EventTriggerId.PreprocessBitmap);
            List<ScanToPDFPage> pages = new List<ScanToPDFPage>();
            if (!preprocess.PageDisposed)
                pages.Add(preprocess.Page);
            if (preprocess.OutputPages != null)
                pages.AddRange(preprocess.OutputPages);
            foreach (ScanToPDFPage newPage in pages)
            {
                TriggerSpecificPlugInEvent(captureEventName, new ImageEventArgs(this, newPage), EventTriggerId.CaptureFile);
                InsertCapturedPage(newPage);
                captured.Add(newPage);
            }
        }

        /// <summary>
        /// Hands each captured page, read by the plug-ins (OCR, barcodes), to the plug-ins that analyse it; then the plug-ins
        /// decide on the document profile of what was captured.
        /// </summary>
        private void AnalysePages(ScanToPDFDocument captured)
        {
            foreach (ScanToPDFPage page in captured)
                TriggerSpecificPlugInEvent("plugInPageAnalysis", new ImageEventArgs(this, page), EventTriggerId.PageAnalysis);
            TriggerSpecificPlugInEvent("plugInDecideOnDocumentProfile", new DecideOnDocumentProfileEventArgs(this), EventTriggerId.DecideOnDocumentProfile);
        }

        private void InsertCapturedPage(ScanToPDFPage page)
        {
            int index = CapturedPageCollection.Count;
            if (CaptureProperties.Replace && CaptureProperties.ListClickEventArgs != null && CaptureProperties.ListClickEventArgs.Page != null)
            {
                ScanToPDFPage replaced = CaptureProperties.ListClickEventArgs.Page;
                index = CapturedPageCollection.IndexOf(replaced);
                if (index >= 0)
                {
                    RemovePage(replaced);
                    CaptureProperties.ListClickEventArgs.Page = page;
                }
                else
                    index = CapturedPageCollection.Count;
            }
            else if (!CaptureProperties.Append && CaptureProperties.InsertionIndex >= 0)
            {
                index = Math.Min(CaptureProperties.InsertionIndex, CapturedPageCollection.Count);
                CaptureProperties.Set(false, false, index + 1);
            }
            CapturedPageCollection.Insert(index, page);
            CaptureBatchCounter++;
            if (ScanToPDFUI != null && ScanToPDFUI.MainView != null)
                ScanToPDFUI.ExecuteUIAction(() => ScanToPDFUI.MainView.AddNewThumbnail(index, page));
        }

        /// <summary>
        /// Takes a page out of the batch and its views.
        /// </summary>
        public void RemovePage(ScanToPDFPage page)
        {
            TriggerSpecificPlugInEvent("plugInDeleteImage", new ImageEventArgs(this, page), EventTriggerId.Default);
            if (ScanToPDFUI != null && ScanToPDFUI.MainView != null)
                ScanToPDFUI.ExecuteUIAction(() => ScanToPDFUI.MainView.RemoveThumbnailsCorrespondingToPage(page));
            CapturedPageCollection.Remove(page);
        }

        private void DisplayPageAfterCapture(ScanToPDFDocument captured)
        {
            GetNextPageToDisplayEventArgs args = new GetNextPageToDisplayEventArgs(this, captured, false);
            TriggerSpecificPlugInEvent("plugInGetNextPageToDisplay", args, EventTriggerId.CaptureComplete);
            ScanToPDFPage page = args.PageToSelect;
            if (page == null && captured.Count > 0)
                page = CoreSettings.CapturePreferences.SelectFirstPage ? captured[0] : captured[captured.Count - 1];
            if (page != null)
                SelectPageToDisplay(page);
            DocumentBatchEventArgs visualisation = new DocumentBatchEventArgs(this, CapturedPageCollection);
            TriggerSpecificPlugInEvent("plugInDocumentVisualisation", visualisation, EventTriggerId.Workflow_Automation);
            ShowPlugInStatusBarMessage(visualisation.StatusBarMessage);
        }

        /// <summary>
        /// Shows the page in the viewer and puts the list's focus on it.
        /// </summary>
        public void SelectPageToDisplay(ScanToPDFPage page)
        {
            TriggerSpecificPlugInEvent("plugInSelectPage", new ImageEventArgs(this, page), EventTriggerId.Thumbnails);
            if (ScanToPDFUI != null)
                ScanToPDFUI.ExecuteUIAction(() =>
                {
                    if (page != null && ScanToPDFUI.MainView != null)
                        ScanToPDFUI.MainView.SetCurrentThumbnail(page);
                    ScanToPDFUI.ExecuteCommand(UICommand.Refresh, page);
                });
        }

        public void SelectPageToDisplay(ScanToPDFPage page, int index)
        {
            SelectPageToDisplay(page ?? (index >= 0 && index < CapturedPageCollection.Count ? CapturedPageCollection[index] : null));
        }

        /// <summary>
        /// A copy of the page with a file of its own; plug-ins copy their data to it.
        /// </summary>
        public ScanToPDFPage ClonePage(ScanToPDFPage page)
        {
            ScanToPDFPage.BatchFolder = BatchFolder;
            ScanToPDFPage clone = page.Clone();
            TriggerSpecificPlugInEvent("plugInClonePage", new ClonePageEventArgs(this, page, clone), EventTriggerId.Default);
            return clone;
        }

        /// <summary>
        /// Asks whether a batch that holds pages may be abandoned; true when the user cancels.
        /// </summary>
        public bool AbandonBatchCommand()
        {
            if (CapturedPageCollection.Count == 0)
                return false;
            if (ScanToPDFUI != null && ScanToPDFUI.MessageBoxQuestion(MessageBoxType.Question,
                Localiser.ResourceString("MessageBox.AbandonBatchQuestion.Text"), VallatorProductName) <= 0)
                return true;
            ClearCapturedPages();
            return false;
        }

        public void ClearCapturedPages()
        {
            TriggerSpecificPlugInEvent("plugInClearBatch", new DocumentJobEventArgs(this, CapturedPageCollection), EventTriggerId.Default);
            if (ScanToPDFUI != null && ScanToPDFUI.MainView != null)
                ScanToPDFUI.MainView.EmptyThumbnailList(null);
            CapturedPageCollection.Clear();
            ResetCaptureBatchCounter();
            ResetStateToIdleOrWaitingForSave();
            if (ScanToPDFUI != null)
                ScanToPDFUI.ExecuteCommand(UICommand.Refresh, (ScanToPDFPage)null);
        }

        /// <summary>
        /// Writes the page at the index to a file the user names.
        /// </summary>
        public void SaveImageAt(int index)
        {
            if (index < 0 || index >= CapturedPageCollection.Count || ScanToPDFUI == null)
                return;
            using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog())
            {
                dialog.Filter = "PNG (*.png)|*.png|TIFF (*.tif)|*.tif|JPEG (*.jpg)|*.jpg|BMP (*.bmp)|*.bmp";
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                ImageFormat[] formats = { ImageFormat.Png, ImageFormat.Tiff, ImageFormat.Jpeg, ImageFormat.Bmp };
                using (Bitmap bitmap = CapturedPageCollection[index].ReadBitmapFromFile())
                    bitmap.Save(dialog.FileName, formats[Math.Max(0, dialog.FilterIndex - 1)]);
            }
        }

        /// <summary>
        /// Keeps a copy of the page's image in the templates folder, for the plug-ins that recognise documents, and
        /// hands it to them (plugInTemplateDocumentSaved).
        /// </summary>
        public void SavePageAsTemplate(ScanToPDFPage page, string folder)
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, string.Format("Template{0:yyyyMMddHHmmss}.png", DateTime.Now));
            using (Bitmap bitmap = page.ReadBitmapFromFile())
                bitmap.Save(path, ImageFormat.Png);
            ScanToPDFDocument template = new ScanToPDFDocument(this) { page };
            template.OutputFilePath = path;
            TriggerSpecificPlugInEvent("plugInTemplateDocumentSaved", new DocumentJobEventArgs(this, template), EventTriggerId.DocumentSaved);
        }

        /// <summary>
        /// How many pages the batch has received since it was last counted anew.
        /// </summary>
        public int CaptureBatchCounter { get; private set; }

        /// <summary>
        /// Counts the batch anew from the pages it holds, after pages were taken out of it.
        /// </summary>
        public void ResetCaptureBatchCounter()
        {
            CaptureBatchCounter = CapturedPageCollection.Count;
        }
    }
}
