using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ScanToPDF.Plugin;
using ScanToPDF.UI;
using Vallator.ToolKit.PDF;

namespace ScanToPDF.Core
{
    /// <summary>
    /// The save of the batch: the batch split into output documents, each named, built into a PDF (or by a plug-in's
    /// producer), saved and perhaps sent, with the plug-in events at each step.
    /// </summary>
    public partial class ScanToPDFCore
    {
        public event EventHandler<StartOfSaveBatchEventArgs> plugInStartOfSaveBatch;
        public event EventHandler<DocumentDialogEventArgs> plugInShowMetaDataDialog;
        public event EventHandler<DocumentJobEventArgs> plugInSetMetaData;
        public event EventHandler<DocumentJobEventArgs> plugInGetPossibleOutputFileFormats;
        public event EventHandler<OutputPathEventArgs> plugInGetOutputPath;
        public event EventHandler<OutputPathEventArgs> plugInFormatOutputPath;
        public event EventHandler<DocumentProductionEventArgs> plugInResolveAppendSituation;
        public event EventHandler<BuildOutputDocumentEventArgs> plugInBuildOutputDocument;
        public event EventHandler<DocumentJobEventArgs> plugInDocumentSaved;
        public event EventHandler<DocumentDialogEventArgs> plugInDocumentSend;
        public event EventHandler<GetTasksToWaitForEventArgs> plugInGetTasksToWaitFor;
        public event EventHandler<SaveCancelledEventArgs> plugInSaveCancelled;
        public event EventHandler<BookmarkingEventArgs> plugInPDFPageBookmarking;
        public event EventHandler<PDFStampingEventArgs> plugInPDFPageStamping;
        public event EventHandler<PDFDigitalSignatureEventArgs> plugInPDFDigitalSignature;
        public event EventHandler<DocumentOperationEventArgs> plugInDocumentOperation;

        /// <summary>
        /// The output formats the Save dialog may offer, with the language keys of their file filters.
        /// </summary>
        private static readonly KeyValuePair<OutputFormat, string>[] OutputFormatFilters =
        {
            new KeyValuePair<OutputFormat, string>(OutputFormat.Pdf, "OutputFormat.Filter.PDF"),
            new KeyValuePair<OutputFormat, string>(OutputFormat.Tiff, "OutputFormat.Filter.TIFF"),
            new KeyValuePair<OutputFormat, string>(OutputFormat.Jpeg, "OutputFormat.Filter.JPEG"),
            new KeyValuePair<OutputFormat, string>(OutputFormat.Png, "OutputFormat.Filter.PNG"),
            new KeyValuePair<OutputFormat, string>(OutputFormat.Bmp, "OutputFormat.Filter.BMP"),
        };

        /// <summary>
        /// The output document being saved, from its naming to its sending; null between saves.
        /// </summary>
        public ScanToPDFDocument CurrentOutputDocument { get; private set; }

        /// <summary>The output document being saved: <see cref="CurrentOutputDocument"/> under another name.</summary>
        public ScanToPDFDocument ActiveOutputDocument { get { return CurrentOutputDocument; } }

        /// <summary>
        /// Save, Send, Print (saved, then printed by a plug-in), Save selected (the saved pages leave the batch), Save selected
        /// and retain (the batch stays whole).
        /// </summary>
        public bool Save(ScanToPDFCommand command)
        {
            bool selected = command == ScanToPDFCommand.SaveSelected || command == ScanToPDFCommand.SaveSelectedRetain;
            List<ScanToPDFPage> pages;
            if (selected)
            {
                object result;
                BroadcastUICommand(UICommand.GetSelectedPages, out result);
                pages = result as List<ScanToPDFPage> ?? new List<ScanToPDFPage>();
            }
            else
                pages = CapturedPageCollection.ToList();
            return SavePages(pages, command == ScanToPDFCommand.Send || command == ScanToPDFCommand.ScanAndSend || OutputProperties.ShouldPrint,
                selected, command == ScanToPDFCommand.SaveSelectedRetain);
        }

        /// <summary>
        /// Saves the pages given (all of the batch, or a selection); true when every document was saved. The files that a
        /// plug-in marked temporary are deleted at the end. After the save the batch is cleared, or only the saved pages
        /// leave it (selected), or it stays whole (retain).
        /// </summary>
        public bool SavePages(IList<ScanToPDFPage> pages, bool send, bool selected, bool retain)
        {
            if (!IsIdleOrWaitingForSave || pages.Count == 0)
                return false;
            ScanToPDFDocument batch = new ScanToPDFDocument(this);
            batch.AddRange(RemoveBlankPages ? pages.Where(p => !p.IsBlank) : pages);
            DocumentSavedCollection.Clear();
            CurrentApplicationState = ApplicationState.Saving;
            bool complete = true;
            try
            {
                StartOfSaveBatchEventArgs start = new StartOfSaveBatchEventArgs(this, batch);
                TriggerSpecificPlugInEvent("plugInStartOfSaveBatch", start, EventTriggerId.StartOfSave);
                if (start.Cancel)
                {
                    SaveCancelled(batch, SaveCancellationReason.PlugInCancelled);
                    return false;
                }
                WaitForPlugInTasks(EventTriggerId.OnSaving);
                WaitForPlugInTasks(EventTriggerId.FileLoad);
                if (!selected)
                {
                    // the batch is saved in the order a plug-in may have given it meanwhile (a sort before save)
                    ScanToPDFDocument ordered = new ScanToPDFDocument(this);
                    ordered.AddRange(CapturedPageCollection.Where(batch.Contains));
                    batch.ReplacePages(ordered);
                }
                DocumentBatchEventArgs separation = new DocumentBatchEventArgs(this, batch);
                separation.EventTriggerId = EventTriggerId.BatchSeparation;
                SeparateOutputDocuments(separation);
                foreach (ScanToPDFDocument document in separation.OutputDocuments)
                {
                    if (document.IncludedPageCount == 0)
                        continue;
                    CurrentOutputDocument = document;
                    foreach (ScanToPDFPage page in document)
                        TriggerSpecificPlugInEvent("plugInDocumentPagesAnalysis", new ImageEventArgs(this, page), EventTriggerId.PageAnalysis);
                    TriggerSpecificPlugInEvent("plugInDocumentSupervision", new DocumentJobEventArgs(this, document), EventTriggerId.DocumentSupervision);
                    SaveCancellationReason reason = SaveDocument(document, send);
                    if (reason != SaveCancellationReason.None)
                    {
                        SaveCancelled(document, reason);
                        complete = false;
                        break;
                    }
                }
                WaitForPlugInTasks(EventTriggerId.EndOfSaveBatch);
            }
            finally
            {
                CurrentOutputDocument = null;
                ResetStateToIdleOrWaitingForSave();
            }
            EndOfSaveBatchEventArgs end = new EndOfSaveBatchEventArgs(this) { Complete = complete, Document = DocumentSavedCollection.Count > 0 ? DocumentSavedCollection[DocumentSavedCollection.Count - 1] : null };
            TriggerSpecificPlugInEvent("plugInEndOfSaveBatch", end, EventTriggerId.EndOfSaveBatch);
            foreach (ScanToPDFDocument document in DocumentSavedCollection.Where(d => d.OutputFilePathIsTemporary))
                document.DeleteOutputFile();
            if (complete && !retain)
            {
                if (selected)
                {
                    foreach (ScanToPDFPage page in pages)
                        RemovePage(page);
                    ResetCaptureBatchCounter();
                    ResetStateToIdleOrWaitingForSave();
                }
                else
                    ClearCapturedPages();
            }
            if (!string.IsNullOrEmpty(end.StatusBarMessage) && ScanToPDFUI != null)
                ScanToPDFUI.ExecuteCommand(UICommand.SetStatusBarText, end.StatusBarMessage);
            return complete;
        }

        /// <summary>
        /// Names, builds and saves one output document; None when it was saved.
        /// </summary>
        private SaveCancellationReason SaveDocument(ScanToPDFDocument document, bool send)
        {
            DocumentDialogEventArgs metaData = new DocumentDialogEventArgs(this, document);
            TriggerSpecificPlugInEvent("plugInShowMetaDataDialog", metaData, EventTriggerId.ShowMetaDataDialog);
            if (metaData.DialogResult == false || metaData.Cancel)
                return SaveCancellationReason.UserCancelled;
            document.OutputFormat = OutputFormat.Pdf;
            document.AllowedOutputFormats = OutputFormat.Pdf;
            TriggerSpecificPlugInEvent("plugInGetPossibleOutputFileFormats", new DocumentJobEventArgs(this, document), EventTriggerId.GetOutputPath);

            SaveOptionsDefinition saveOptions = CoreSettings.CapturePreferences.SaveOptionsDefinition;
            OutputPathEventArgs pathArgs = new OutputPathEventArgs(this, document, saveOptions.DefaultFolder);
            TriggerSpecificPlugInEvent("plugInGetOutputPath", pathArgs, EventTriggerId.GetOutputPath);
            if (pathArgs.Cancel)
                return SaveCancellationReason.PlugInCancelled;
            if (!pathArgs.JobDoneByPlugIn || string.IsNullOrEmpty(document.OutputFilePath))
            {
                document.OutputFilePath = AskOutputPath(saveOptions.DefaultFolder, document.AllowedOutputFormats);
                if (string.IsNullOrEmpty(document.OutputFilePath))
                    return SaveCancellationReason.UserCancelled;
            }
            TriggerSpecificPlugInEvent("plugInFormatOutputPath", new OutputPathEventArgs(this, document, saveOptions.DefaultFolder), EventTriggerId.GetOutputPath);
            TriggerSpecificPlugInEvent("plugInSetMetaData", new DocumentJobEventArgs(this, document), EventTriggerId.SetMetaData);
            if (!document.OutputFilePathHasValidChars)
            {
                Report(MessageBoxType.Error, Localiser.ResourceString("Error.InvalidFileName", document.OutputFilePath));
                return SaveCancellationReason.InvalidOutputPath;
            }

            bool exists = File.Exists(document.OutputFilePath);
            document.AppendChoice = exists ? saveOptions.AppendChoice : AppendChoice.OverWrite;
            if (exists && !ResolveAppendSituation(document, saveOptions))
                return SaveCancellationReason.UserCancelled;

            BuildOutputDocumentEventArgs build = new BuildOutputDocumentEventArgs(this, document);
            build.StampIt = ScanToPDFLicence.IsInvalid || ScanToPDFLicence.HasUnlicensedModules;
            build.ProductionStamp = Localiser.ResourceString("Licence.ProductionStamp");
            TriggerSpecificPlugInEvent("plugInBuildOutputDocument", build, EventTriggerId.OutputFileSave);
            if (!build.Cancel && !build.JobDoneByPlugIn)
                TriggerSpecificPlugInEvent("plugInBuildOutputDocument", build, document.OutputFormat == OutputFormat.Pdf ? EventTriggerId.SinglePagePDF
                    : document.OutputFormat == OutputFormat.Tiff ? EventTriggerId.SaveFileWorkerTIF : EventTriggerId.SaveFileWorkerImages);
            if (!build.Cancel && !build.JobDoneByPlugIn)
                TriggerSpecificPlugInEvent("plugInBuildOutputDocument", build, EventTriggerId.EtBuildOutputDocument_Output);
            if (build.Cancel)
                return SaveCancellationReason.PlugInCancelled;
            if (!build.JobDoneByPlugIn)
            {
                SaveCancellationReason reason;
                using (IDocumentProducer producer = build.DocumentProducer ?? new PDFEngine())
                {
                    producer.Initialize(build);
                    if (exists && document.AppendChoice != AppendChoice.OverWrite
                        && !producer.CreateAppendDoc(document, CoreSettings.PDFPreferences, out reason))
                        return reason;
                    if (!producer.BuildTheDocument(document, CoreSettings.PDFPreferences, out reason))
                        return reason;
                }
            }
            TriggerSpecificPlugInEvent("plugInBuildOutputDocument", build, EventTriggerId.FormatPages);

            DocumentSavedCollection.Add(document);
            LastOutputFilePath = document.OutputFilePath;
            TriggerSpecificPlugInEvent("plugInDocumentSaved", new DocumentJobEventArgs(this, document), EventTriggerId.DocumentSaved);
            if (send)
                SendDocument(document);
            return SaveCancellationReason.None;
        }

        /// <summary>
        /// The Save dialog on the default folder, offering the output formats allowed; null when the user cancels or
        /// there is no window to ask.
        /// </summary>
        private string AskOutputPath(string defaultFolder, OutputFormat allowedFormats)
        {
            if (ScanToPDFUI == null || !ScanToPDFUI.HasUI || Silent)
                return null;
            return ScanToPDFUI.ExecuteUIFunction(() =>
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = string.Join("|", OutputFormatFilters.Where(f => (allowedFormats & f.Key) != 0)
                        .Select(f => Localiser.ResourceString(f.Value)));
                    dialog.AddExtension = true;
                    dialog.InitialDirectory = defaultFolder;
                    dialog.OverwritePrompt = false;
                    return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
                }
            });
        }

        /// <summary>
        /// What to do with the existing file: a plug-in decides, else the append dialog with the choices allowed (silent: the
        /// default choice). False when the user cancels.
        /// </summary>
        private bool ResolveAppendSituation(ScanToPDFDocument document, SaveOptionsDefinition saveOptions)
        {
            DocumentProductionEventArgs append = new DocumentProductionEventArgs(this, document);
            // The existing PDF, open for the plug-ins that choose from its content where the pages go.
            using (PDFEngine existing = new PDFEngine())
            {
                SaveCancellationReason unused;
                existing.Initialize(new BuildOutputDocumentEventArgs(this, document));
                if (document.OutputFormat == OutputFormat.Pdf && existing.CreateAppendDoc(document, CoreSettings.PDFPreferences, out unused))
                    append.DocumentProducer = existing;
                TriggerSpecificPlugInEvent("plugInResolveAppendSituation", append, EventTriggerId.ResolveAppendSituation);
            }
            if (append.Cancel)
                return false;
            if (append.JobDoneByPlugIn || ScanToPDFUI == null || !ScanToPDFUI.HasUI || Silent)
                return true;
            return ScanToPDFUI.ExecuteUIFunction(() =>
            {
                using (FileAppendDialog dialog = new FileAppendDialog(append, saveOptions))
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return false;
                    document.AppendChoice = dialog.AppendChoice;
                    document.InsertionPageNumber = dialog.InsertAfterPageNumber;
                    return true;
                }
            });
        }

        /// <summary>
        /// A plug-in sends (or prints, when OutputProperties.ShouldPrint) the saved file, else the mail client gets it
        /// (mailto) when the preferences ask for it and it isn't a print.
        /// </summary>
        private void SendDocument(ScanToPDFDocument document)
        {
            DocumentDialogEventArgs sendArgs = new DocumentDialogEventArgs(this, document);
            TriggerSpecificPlugInEvent("plugInDocumentSend", sendArgs, EventTriggerId.DocumentSend);
            MainFrame frame = ScanToPDFUI as MainFrame;
            if (!sendArgs.JobDoneByPlugIn && !sendArgs.Cancel && CoreSettings.CapturePreferences.LaunchMailClient && frame != null
                && !OutputProperties.ShouldPrint)
                frame.SendEmailUsingMailto(string.Empty, document.OutputFileName, string.Empty, new[] { document.OutputFilePath });
        }

        /// <summary>
        /// Waits for the tasks that the plug-ins hand over for that point of the save.
        /// </summary>
        internal void WaitForPlugInTasks(EventTriggerId eventTriggerId)
        {
            GetTasksToWaitForEventArgs tasks = new GetTasksToWaitForEventArgs(this);
            TriggerSpecificPlugInEvent("plugInGetTasksToWaitFor", tasks, eventTriggerId);
            Task[] pending = tasks.Tasks.Where(t => t != null).ToArray();
            try
            {
                Task.WaitAll(pending);
            }
            catch (AggregateException ex)
            {
                foreach (Exception inner in ex.Flatten().InnerExceptions)
                {
                    AsyncTaskErrorEventArgs error = new AsyncTaskErrorEventArgs(this, inner);
                    if (tasks.AsyncTaskErrorEventHandler != null)
                        tasks.AsyncTaskErrorEventHandler(this, error);
                    if (!error.Handled)
                        throw;
                }
            }
        }

        private void SaveCancelled(ScanToPDFDocument document, SaveCancellationReason reason)
        {
            TriggerSpecificPlugInEvent("plugInSaveCancelled", new SaveCancelledEventArgs(this, document, reason), EventTriggerId.DocumentCanceled);
        }
    }
}
