using System;
using System.Collections.Generic;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// Members of the core that the list, viewer and options controls use.
    /// </summary>
    public partial class ScanToPDFCore
    {
        /// <summary>The page that the thumbnail list is drawing or that is being worked on.</summary>
        public ScanToPDFPage CurrentlyProcessedPage { get; set; }

        /// <summary>The documents that the batch was last separated into; null until a separation ran.</summary>
        public List<ScanToPDFDocument> SeparatedOutputDocuments { get; private set; }

        public event EventHandler<DocumentBatchEventArgs> plugInBatchSeparation;

        /// <summary>Set by plug-ins that need to know of every page whether it is blank (the pages work it out when asked).</summary>
        public bool ComputeBlankPages { get; set; }

        /// <summary>A new output document with no pages.</summary>
        public ScanToPDFDocument CreateEmptyDocument()
        {
            return new ScanToPDFDocument(this);
        }

        /// <summary>False when the program was started with /locked: the settings can then be viewed but not changed.</summary>
        public bool SettingsUpdatable
        {
            get { return CommandLineArguments == null || CommandLineArguments["locked"] == null; }
        }

        /// <summary>Splits the batch into its output documents (fills <see cref="SeparatedOutputDocuments"/>).</summary>
        public void SeparateOutputDocuments(DocumentBatchEventArgs e)
        {
            e.OutputDocuments = null;
            TriggerSpecificPlugInEvent("plugInBatchSeparation", e, e.EventTriggerId);
            if (e.OutputDocuments == null || e.OutputDocuments.Count == 0)
            {
                ScanToPDFDocument document = new ScanToPDFDocument(this);
                document.AddRange(e.Document);
                e.OutputDocuments = new List<ScanToPDFDocument> { document };
            }
            for (int d = 0; d < e.OutputDocuments.Count; d++)
                foreach (ScanToPDFPage page in e.OutputDocuments[d])
                    page.DocumentNumberId = d + 1;
            SeparatedOutputDocuments = e.OutputDocuments;
        }

        /// <summary>
        /// Names the output document as its save would (plugInGetOutputPath), without saving it: the name is left in
        /// the document's OutputFilePath.
        /// </summary>
        public void PreviewOutputPath(object sender, OutputPathEventArgs e)
        {
            TriggerSpecificPlugInEvent("plugInGetOutputPath", sender, e, EventTriggerId.GetOutputPath);
        }

        /// <summary>
        /// Shows a plug-in's text in the status bar, when it gave one.
        /// </summary>
        private void ShowPlugInStatusBarMessage(string message)
        {
            if (!string.IsNullOrEmpty(message) && ScanToPDFUI != null)
                ScanToPDFUI.ExecuteUIAction(() => ScanToPDFUI.ExecuteCommand(UICommand.SetStatusBarText, message));
        }

        /// <summary>
        /// Index in the batch of the first page of the separated document after (<paramref name="direction"/> &gt; 0)
        /// or before (&lt; 0) the one holding the page at <paramref name="pageIndex"/>; -1 when there is none.
        /// </summary>
        public int GetPageIndexFromSeparatedDocuments(int pageIndex, int direction)
        {
            List<ScanToPDFDocument> documents = SeparatedOutputDocuments;
            if (documents == null || CapturedPageCollection == null
                || pageIndex < 0 || pageIndex >= CapturedPageCollection.Count)
                return -1;
            ScanToPDFPage page = CapturedPageCollection[pageIndex];
            int current = documents.FindIndex(d => d.Contains(page));
            if (current < 0)
                return -1;
            int target = current + Math.Sign(direction);
            if (target < 0 || target >= documents.Count || documents[target].Count == 0)
                return -1;
            return CapturedPageCollection.IndexOf(documents[target][0]);
        }
    }
}
