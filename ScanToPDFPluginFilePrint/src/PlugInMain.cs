/*
 * Adds printing and print preview of PDF output to the host application, both for PDFs it imports
 * and for documents it sends, plus menu and toolbar entries and an auto-print on/off switch. Load
 * builds the menu items, creates one reusable PrintDocument and subscribes to host events, and
 * Unload removes those handlers. Every print request goes through QueuePrint, which opens the PDF,
 * resolves the printer, and then either hands the file to the PDF library's own print routine or
 * shows a preview driven by the PrintDocument handlers. The preview path shares state across
 * calls: printingPDFFile, PrinterSettings, currentPageIndex and the two preview flags must be set
 * before the PrintDocument events fire.
 */
using O2S.Components.PDFRender4NET;
using O2S.Components.PDFRender4NET.Printing;
using Vallator.ToolKit;
using Vallator.ToolKit.PDF;
using ScanToPDF.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.FilePrint
{
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<FilePrintSettings, FilePrintSettingsPage, PlugInMain>, IScanToPDFPlugInSettings, ScanToPDF.UI.IPlugIn<FilePrintSettings>, IScanToPDFPlugIn
    {
        #region Private Member Variables
        /// <summary>
        /// Only drives the preview dialog; direct printing goes through the PDF library and does
        /// not use it. Its handlers are attached once in CreatePrintDocument.
        /// </summary>
        private PrintDocument printDocument = null;
        /// <summary>
        /// Rebuilt for every QueuePrint call, so a printer chosen for one job does not carry over
        /// to the next unless the dialog sets it again.
        /// </summary>
        private System.Drawing.Printing.PrinterSettings PrinterSettings = null;
        /// <summary>
        /// Page source for the PrintPage and QueryPageSettings handlers. It points at the same
        /// object QueuePrint disposes in its finally block, so it is only usable while QueuePrint
        /// is running.
        /// </summary>
        private PDFFile printingPDFFile = null;
        /// <summary>
        /// Zero-based page being rendered. BeginPrint resets it and PrintPage advances it.
        /// </summary>
        private int currentPageIndex;
        /// <summary>
        /// True while the preview dialog is rendering its pages. QueryPageSettings uses it to size
        /// the paper to the PDF page, and PrintPage clears it after the last page.
        /// </summary>
        private Boolean DoingPrintPreview = false;
        private PrintPreviewDialog printPreviewDialog = null;

        private ToolStripMenuItem autoPrintMenuItem = null;
        private ToolStripMenuItem autoPrintOptionOnMenuItem = null;
        private ToolStripMenuItem autoPrintOptionOffMenuItem = null;
        private ToolStripMenuItem printPreviewLastSavedDocumentMenuItem = null;
        private ToolStripMenuItem printLastSavedDocumentMenuItem = null;
        private ToolStripMenuItem tbPrintOnlyButton = null;

        private FlowLayoutPanel numberOfCopiesLayout = null;
        private Label uiNumberOfCopiesLabel = null;
        private NumericUpDown uiNumberOfCopiesNumericUpDown = null;
        /// <summary>
        /// Set by ShowPrintPreview and cleared by PrintFile. BeginPrint uses it to tell a print
        /// started from the preview dialog's print button apart from the preview rendering itself.
        /// </summary>
        private bool printPreviewFlag = false;
        #endregion
        #region Public Constructor
        public PlugInMain()
            : base(Assembly.GetExecutingAssembly(), "FilePrint", "File Print", ScanToPDFModule.ScanToPDFModuleID.PrintModule, true, true)
        {
            // The resolver is hooked here so that it is in place before any code needing the
            // embedded rendering assembly runs.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }
        #endregion

        /// <summary>
        /// Supplies one dependency from a resource embedded in this assembly when the runtime
        /// cannot find it on disk. The name match ignores case, and any other assembly name returns
        /// null so normal resolution failure continues.
        /// </summary>
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string filename = null;
            AssemblyName aname = new AssemblyName(args.Name);
            if (string.Compare(aname.Name, "O2S.Components.PDFRender4NET.Win", true) == 0)
            {
                filename = "ScanToPDF.Plugin.FilePrint.Lib.O2S.Components.PDFRender4NET.Win.dll";
            }
            if (!string.IsNullOrEmpty(filename))
            {
                try
                {
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(filename))
                    {
                        if (stream == null)
                        {
                            return null;
                        }

                        // Stream.Read may return fewer bytes than asked, so the loop keeps reading
                        // until the buffer is full. It stops early if the stream ends, which
                        // leaves the rest of the buffer zeroed.
                        byte[] data = new byte[stream.Length];
                        int toRead = data.Length;
                        int index = 0;
                        while (toRead > 0)
                        {
                            int read = stream.Read(data, index, toRead);
                            if (read == 0)
                            {
                                break;
                            }
                            index += read;
                            toRead -= read;
                        }
                        Assembly ret = null;
                        try
                        {
                            // A resource that is not a valid assembly image gives null instead of
                            // an exception. The outer catch turns any other failure into null as
                            // well.
                            ret = Assembly.Load(data);
                        }
                        catch (BadImageFormatException)
                        {
                        }
                        return ret;
                    }
                }
                catch
                {
                    return null;
                }
            }
            return null;
        }

        #region PlugIn Interface
        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            // The base load runs first so that ScanToPDFInstance and the other base members are
            // ready before settings and UI are built.
            base.Load(sender, plugInLoadEventArgs);
            PlugInSettings = new FilePrintSettings(this);
            // Make the UI elements
            BuildUIObjects(plugInLoadEventArgs);

            // Create the print document
            CreatePrintDocument();

            // With no "print" argument, auto-print starts on. A value of "0" turns it off, and any
            // other string turns it on. A non-string value makes the cast throw, which is
            // swallowed and leaves auto-print on.
            bool newActiveState = true;
            object val = ScanToPDFInstance.CommandLineArguments["print"];
            if (val != null)
            {
                try
                {
                    if (((string)val) == "0")
                    {
                        newActiveState = false;
                    }
                    else
                    {
                        newActiveState = true;
                    }
                }
                catch { }
            }
            Active = newActiveState;

            // Register for events
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged += new EventHandler<DocumentProfileEventArgs>(DocumentProfileChanged);
            plugInLoadEventArgs.ScanToPDFInstance.plugInUpdateUIState += new EventHandler<UIEventArgs>(UpdateUIState);

            // Register for events
            plugInLoadEventArgs.ScanToPDFInstance.plugInBuildUI += new EventHandler<UIEventArgs>(BuildUI);
            plugInLoadEventArgs.ScanToPDFInstance.plugInBuildMenu += new EventHandler<BuildMenuEventArgs>(BuildMenu);
            plugInLoadEventArgs.ScanToPDFInstance.plugInFileImport += new EventHandler<ImportFileEventArgs>(FileImport);

            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentSend += new EventHandler<DocumentDialogEventArgs>(PrintDocument);
        }

        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            // Each removal below builds a new delegate, but delegate equality compares target and
            // method, so it removes the handler that Load added.
            base.Unload(sender, plugInUnloadEventArgs);

            // UnRegister for events
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentProfileChanged -= new EventHandler<DocumentProfileEventArgs>(DocumentProfileChanged);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInUpdateUIState -= new EventHandler<UIEventArgs>(UpdateUIState);

            // UnRegister for events
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildUI -= new EventHandler<UIEventArgs>(BuildUI);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildMenu -= new EventHandler<BuildMenuEventArgs>(BuildMenu);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInFileImport -= new EventHandler<ImportFileEventArgs>(FileImport);
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentSend -= new EventHandler<DocumentDialogEventArgs>(PrintDocument);
        }

        protected override void LoadLanguageDependentResources(object sender, LanguageEventArgs e)
        {
            base.LoadLanguageDependentResources(sender, e);
            // Relies on BuildUIObjects having run, because the menu item fields are dereferenced
            // without null checks. Only the copies label is guarded.
            if (e.Localiser != null)
            {
                autoPrintMenuItem.Text = e.Localiser.ResourceString("FilePrint.AutoPrintMenuItem.Text");
                autoPrintOptionOnMenuItem.Text = e.Localiser.ResourceString("Standard.OnText");
                autoPrintOptionOffMenuItem.Text = e.Localiser.ResourceString("Standard.OffText");

                printLastSavedDocumentMenuItem.Text = e.Localiser.ResourceString("FilePrint.PrintMenuItem.Text");
                printPreviewLastSavedDocumentMenuItem.Text = e.Localiser.ResourceString("FilePrint.PrintPreviewMenuItem.Text");



                // Localise text on TOOLBAR buttons.
                LoadToolStripItemText(e.Localiser, tbPrintOnlyButton, tbPrintOnlyButton.Name);
                if (uiNumberOfCopiesLabel != null)
                {
                    uiNumberOfCopiesLabel.Text = e.Localiser.ResourceString("FilePrint.NumberOfCopies.Text");
                }
            }
        }

        /// <summary>
        /// Looks up the keys "ToolBar.&lt;name&gt;.Text" and "ToolBar.&lt;name&gt;.ToolTip". Each
        /// lookup has its own guard, so a missing tooltip does not stop the text from being set. A
        /// null result keeps the item's existing value.
        /// </summary>
        private void LoadToolStripItemText(Vallator.Core.Localisation.ILocaliser localiser, ToolStripItem tsItem, string bName)
        {
            string txt = string.Empty;
            // Localise text on TOOLBAR buttons.
            try
            {
                txt = localiser.ResourceString("ToolBar." + bName + ".Text");
                if (txt != null) tsItem.Text = txt;
            }
            catch { }
            try
            {
                txt = localiser.ResourceString("ToolBar." + bName + ".ToolTip");
                if (txt != null) tsItem.ToolTipText = txt;
            }
            catch { }
        }

        #endregion
        #region Print related
        #region Printing Document
        /// <summary>
        /// All three handlers work together for the preview: BeginPrint resets the page index,
        /// QueryPageSettings sizes each page, and PrintPage renders pages until the PDF's page
        /// count is reached.
        /// </summary>
        private void CreatePrintDocument()
        {
            printDocument = new PrintDocument();
            printDocument.PrintPage +=
                new PrintPageEventHandler(printDocument_PrintPage);
            printDocument.QueryPageSettings +=
                new QueryPageSettingsEventHandler(
                printDocument_QueryPageSettings);
            printDocument.BeginPrint +=
                new PrintEventHandler(printDocument_BeginPrint);
        }

        /// <summary>
        /// Returns false without printing when the path is empty or the file does not exist.
        /// Otherwise it wraps the path in import arguments and uses the current captured page
        /// collection as the document context for dynamic printer names.
        /// </summary>
        private bool QueuePrint(string filePath, bool printPreview)
        {
            // Local vars
            bool added = false;

            if (((!string.IsNullOrEmpty(filePath)) && (File.Exists(filePath))))
            {
                added = QueuePrint(new ImportFileEventArgs(ScanToPDFInstance, filePath), ScanToPDFInstance.CapturedPageCollection, printPreview);
            }
            return added;
        }

        /// <summary>
        /// Returns true when nothing needed printing, including when the file is not a PDF. Returns
        /// false when the PDF cannot be opened, the print is cancelled because the printer is
        /// invalid, an exception occurs, or a dialog is not confirmed. Callers use false to decide
        /// whether to cancel an import.
        /// </summary>
        private bool QueuePrint(ImportFileEventArgs e, ScanToPDFDocument currentDocument, bool printPreview)
        {
            // Local vars
            bool retCode = true; // a default
            bool failedToLocateRequestedPrinter = false;
            PDFFile pdfFile = null;

            if (e.IsImportingPDF)
            {
                string password = null;
                // A password is only tried when PDF security is enabled. The user password takes
                // priority, and the master password is used only when the user password is empty.
                if (e.ScanToPDFInstance.CoreSettings.PDFPreferences.UseSecurity)
                {
                    // Apply security settings
                    if (!string.IsNullOrEmpty(e.ScanToPDFInstance.CoreSettings.PDFPreferences.UserPassword))
                    {
                        password = e.ScanToPDFInstance.CoreSettings.PDFPreferences.UserPassword;
                    }
                    else if (!string.IsNullOrEmpty(e.ScanToPDFInstance.CoreSettings.PDFPreferences.MasterPassword))
                    {
                        password = e.ScanToPDFInstance.CoreSettings.PDFPreferences.MasterPassword;
                    }
                }

                try
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        pdfFile = PDFFile.Open(e.FilePath, Encoding.ASCII.GetBytes(password));
                    }
                    else
                    {
                        pdfFile = PDFFile.Open(e.FilePath);
                    }
                }
                catch (Exception)
                {
                    retCode = false;
                }

                // Set the PDFFile object
                if ((pdfFile != null))
                {
                    try
                    {
                        printingPDFFile = pdfFile;

                        // Reset the printer settings
                        PrinterSettings = new PrinterSettings();

                        // Check if need the printer name changed
                        string printerName = PlugInSettings.PrinterName;
                        // The literal "Dynamic" means the printer name comes from evaluating
                        // DynamicPrinterName against the current document. printerName is cleared
                        // first, so a missing parser leaves the default printer in place without
                        // flagging a failure.
                        if ((null != printerName) && (printerName == "Dynamic"))
                        {
                            printerName = null;
                            Vallator.Parsers.ExpressionParser printExpressionParser = e.ScanToPDFInstance.GetExpressionParser(PlugInSettings.DynamicPrinterName);
                            if (printExpressionParser != null)
                            {
                                printExpressionParser.ContextualDocument = currentDocument;
                                if (!printExpressionParser.TryParseExpression(out printerName))
                                {
                                    failedToLocateRequestedPrinter = true;
                                }
                            }
                        }

                        // Setting an unknown name does not always throw. Invalid names are also
                        // caught by the IsValid check that follows.
                        if (!string.IsNullOrEmpty(printerName))
                        {
                            try
                            {
                                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                                    ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Setting printer name to '{0}'", printerName));
                                PrinterSettings.PrinterName = printerName;
                            }
                            catch (Exception pex)
                            {
                                if (ScanToPDFInstance.TraceSwitch.TraceError)
                                    ScanToPDFInstance.WriteLine(this.InternalName, string.Format("An exception has been thrown trying to set printer name to '{0}'\n{1}", printerName, pex.Message));

                                failedToLocateRequestedPrinter = true;
                            }
                        }

                        bool cancelThisPrint = false;
                        // The print is cancelled only when CancelPrintIfInvalid is set. Otherwise
                        // it goes ahead on whatever printer the settings now point at.
                        if (!this.PrinterSettings.IsValid | failedToLocateRequestedPrinter)
                        {
                            cancelThisPrint = this.PlugInSettings.CancelPrintIfInvalid;
                        }

                        if (cancelThisPrint)
                        {
                            retCode = false;
                        }
                        else
                        {
                            PrinterSettings.Copies = NumberOfPrintCopiesRequested;
                            printDocument.DocumentName = Path.GetFileName(e.FilePath);

                            // Are we showing Print dialog?
                            DialogResult result = DialogResult.OK;
                            // Preview skips the printer dialog here. When the user prints from the
                            // preview window, BeginPrint shows it instead.
                            if (printPreview)
                            {
                                result = DialogResult.OK;
                            }
                            else
                            {
                                result = SelectPrinter();
                            }

                            if (result == DialogResult.OK)
                                result = printPreview ? ShowPrintPreview() : PrintFile();

                            if (result != DialogResult.OK)
                                retCode = false;
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        retCode = false;
                    }
                    catch (Exception)
                    {
                        retCode = false;
                    }
                    finally
                    {
                        // The file is closed here whatever the outcome. This works only because
                        // both the preview dialog and PrintFile finish their rendering before
                        // control returns.
                        if ((pdfFile != null))
                        {
                            pdfFile.Dispose();
                            pdfFile = null;
                        }
                    }
                }
            }
            return retCode;
        }

        /// <summary>
        /// Prints through the PDF library's own routine rather than printDocument, scaling each
        /// page to fit the printer margins. It returns OK every time it completes, and an exception
        /// from Print is caught by QueuePrint.
        /// </summary>
        private DialogResult PrintFile()
        {
            if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                ScanToPDFInstance.WriteLine(this.InternalName, "PrintFile start");


            printPreviewFlag = false;
            DialogResult result = DialogResult.OK;
            PDFPrintSettings pdfPrintSettings = new PDFPrintSettings(PrinterSettings);
            pdfPrintSettings.PageScaling = PageScaling.FitToPrinterMargins;
            pdfPrintSettings.AutoRotate = PlugInSettings.AutoRotate;
            pdfPrintSettings.PrinterSettings.Copies = NumberOfPrintCopiesRequested;
            printingPDFFile.Print(pdfPrintSettings);

            return result;
        }

        /// <summary>
        /// Shows a modal preview on the left half of the primary screen's working area, 50 pixels
        /// from the top. With a 1920x1040 working area it opens 960 wide and 890 tall, and GrowOnly
        /// lets it grow but not shrink.
        /// </summary>
        private DialogResult ShowPrintPreview()
        {
            printPreviewFlag = true;
            printPreviewDialog = new PrintPreviewDialog();
            printPreviewDialog.Document = printDocument;
            printDocument.PrinterSettings = PrinterSettings;

            printPreviewDialog.AutoSize = true;

            int left = 0;
            int top = 50;
            printPreviewDialog.Left = left;
            printPreviewDialog.Top = top;
            printPreviewDialog.Width = Screen.PrimaryScreen.WorkingArea.Width / 2 - left;
            printPreviewDialog.Height = Screen.PrimaryScreen.WorkingArea.Height - 100 - top;
            printPreviewDialog.AutoSizeMode = AutoSizeMode.GrowOnly;
            printPreviewDialog.AutoSize = true;
            printPreviewDialog.ShowIcon = false;
            // Must be set before ShowDialog, because the dialog starts rendering immediately and
            // QueryPageSettings reads this flag.
            DoingPrintPreview = true;
            DialogResult previewResult = printPreviewDialog.ShowDialog();
            printPreviewDialog.Dispose();
            return previewResult;
        }

        /// <summary>
        /// Present the print selection dialog.
        /// </summary>
        /// <returns></returns>
        private DialogResult SelectPrinter()
        {
            DialogResult result = DialogResult.OK;

            // With the selection dialog turned off, this returns OK and the current
            // PrinterSettings are used unchanged.
            if (PlugInSettings.ShowPrinterSelectionDialog)
            {
                PrintDialog printDialog = new PrintDialog();
                printDialog.PrinterSettings = PrinterSettings;
                printDialog.PrinterSettings.Copies = NumberOfPrintCopiesRequested;
                printDocument.PrinterSettings = PrinterSettings;
                printDialog.Document = printDocument;
                printDialog.AllowSelection = false;
                printDialog.PrintToFile = false;
                result = printDialog.ShowDialog();
                // Only a confirmed dialog replaces the shared settings, so a later print uses the
                // printer and copies chosen here.
                if (result == DialogResult.OK)
                    PrinterSettings = printDialog.PrinterSettings;
            }
            return result;
        }

        #endregion

        #endregion

        #region PlugIn Specific

        /// <summary>
        /// Creates the controls but does not place them. BuildMainMenu, BuildMenu and
        /// AddRemoveAutoPrintOptionOnMenu insert them into the host UI later.
        /// </summary>
        private void BuildUIObjects(PlugInLoadEventArgs plugInLoadEventArgs)
        {
            printLastSavedDocumentMenuItem = new ToolStripMenuItem("PintLastSavedDocument");
            // Both last-document items print the host's most recent output file. They differ only
            // in whether a preview is shown.
            printLastSavedDocumentMenuItem.Click += delegate { QueuePrint(this.ScanToPDFInstance.LastOutputFilePath, false); };

            printPreviewLastSavedDocumentMenuItem = new ToolStripMenuItem("PreviewLastSavedDocument");
            printPreviewLastSavedDocumentMenuItem.Click += delegate { QueuePrint(this.ScanToPDFInstance.LastOutputFilePath, true); };

            autoPrintMenuItem = new ToolStripMenuItem("Auto-print");
            autoPrintOptionOnMenuItem = new ToolStripMenuItem("On");
            autoPrintOptionOnMenuItem.Click += new EventHandler(autoPrintOptionMenuItem_Click);
            autoPrintOptionOffMenuItem = new ToolStripMenuItem("Off");
            autoPrintOptionOffMenuItem.Click += new EventHandler(autoPrintOptionMenuItem_Click);

            autoPrintMenuItem.DropDownItems.AddRange(new ToolStripItem[] { autoPrintOptionOnMenuItem, autoPrintOptionOffMenuItem });


            tbPrintOnlyButton = new ToolStripMenuItem();
            tbPrintOnlyButton.Name = "tbPrintOnlyButton";
            tbPrintOnlyButton.Tag = ScanToPDFCommand.PrintOnly;
            tbPrintOnlyButton.Size = new System.Drawing.Size(67, 22);

            // The toolbar button does not print directly. It queues the host's PrintOnly command
            // and leaves the host to decide what follows.
            tbPrintOnlyButton.Click += delegate { this.ScanToPDFInstance.QueueCommand(ScanToPDFCommand.PrintOnly); };
        }

        private void autoPrintOptionMenuItem_Click(object sender, EventArgs e)
        {
            // Both On and Off share this handler, so the switch is on only when the clicked item
            // is the On item.
            this.Active = sender == autoPrintOptionOnMenuItem;
        }

        /// <summary>
        /// Has no backing field. The state is the checked mark on the On item, and the setter keeps
        /// the Off item as its opposite.
        /// </summary>
        private bool Active
        {
            get { return autoPrintOptionOnMenuItem.Checked; }
            set
            {
                autoPrintOptionOnMenuItem.Checked = value;
                autoPrintOptionOffMenuItem.Checked = !value;
            }
        }

        /// <summary>
        /// Falls back to one copy when no copies control exists. Otherwise the control's decimal
        /// value is truncated to a short.
        /// </summary>
        private short NumberOfPrintCopiesRequested
        {
            get
            {
                if (uiNumberOfCopiesNumericUpDown != null)
                {
                    return (short)uiNumberOfCopiesNumericUpDown.Value;
                }
                return 1;
            }
        }

        private void UpdateUIState(object sender, UIEventArgs e)
        {
            // When the settings make print-only the default, the main window's default release
            // command becomes PrintOnly.
            if ((e.EventTriggerId == EventTriggerId.RequestMainWindowState) && PlugInSettings.PrintOnlySaveButtonIsDefault)
            {
                e.UIState.DefaultRelease = ScanToPDFCommand.PrintOnly;
            }
            else if (e.EventTriggerId == EventTriggerId.RequestDocumentObjectState)
            {
                printLastSavedDocumentMenuItem.Enabled = e.UIState.AllowViewLastSavedFile;
                printPreviewLastSavedDocumentMenuItem.Enabled = e.UIState.AllowViewLastSavedFile;
                // The auto-print menu is enabled only when a trigger is configured.
                autoPrintMenuItem.Enabled = PlugInSettings.AutoPrintTrigger != EventTriggerId.UnSpecified;
            }
        }

        internal void BuildUI(object sender, UIEventArgs e)
        {
            // A null argument still rebuilds the main menu but skips the toolbar image and the
            // copies panel, since those need the event's instance and client panel.
            if ((e == null) || e.EventTriggerId == EventTriggerId.CloseMainWindow || e.EventTriggerId == EventTriggerId.RequestDocumentObjectState)
            {
                if (e != null)
                {
                    List<System.Drawing.Image> image = (List<System.Drawing.Image>)e.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.CommandImages);
                    if (image != null)
                    {
                        tbPrintOnlyButton.Image = image[11];
                    }

                    if (numberOfCopiesLayout != null)
                    {
                        e.ClientAreaPanel.AddClientControls(new Control[] { this.numberOfCopiesLayout });
                    }
                }

                BuildMainMenu(sender, e);
            }
        }

        /// <summary>
        /// The active document profile can change whether the auto-print switch should appear, so
        /// the menu is re-checked.
        /// </summary>
        private void DocumentProfileChanged(object sender, DocumentProfileEventArgs e)
        {
            AddRemoveAutoPrintOptionOnMenu();
        }

        public override void SaveEditSettings(FilePrintSettings editSettings)
        {
            AddRemoveAutoPrintOptionOnMenu();
            base.SaveEditSettings(editSettings); // Let base deal with the rest
        }

        /// <summary>
        /// Main menu setup also refreshes the auto-print switch. The Contains check makes repeated
        /// calls add nothing.
        /// </summary>
        private void BuildMainMenu(object sender, UIEventArgs e)
        {
            AddRemoveAutoPrintOptionOnMenu();

            if ((ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.FileMenuDropDown) is ToolStripMenuItem scanMenu)
                && !scanMenu.DropDownItems.Contains(printLastSavedDocumentMenuItem))
            {
                // The separator and the two print items go just before the file menu's last two
                // entries. With 8 items, the separator lands at index 6, print at 7 and preview at
                // 8, and the original last two move to 9 and 10.
                int at = scanMenu.DropDownItems.Count - 2;
                scanMenu.DropDownItems.Insert(at, new ToolStripSeparator());
                at++;
                scanMenu.DropDownItems.Insert(at, printLastSavedDocumentMenuItem);
                at++;
                scanMenu.DropDownItems.Insert(at, printPreviewLastSavedDocumentMenuItem);
            }
        }

        private void BuildMenu(object sender, BuildMenuEventArgs e)
        {
            // The print-only button is added to the toolbar once, and only when the settings ask
            // for it.
            if (e.EventTriggerId == EventTriggerId.RequestToolbarState && PlugInSettings.ShowPrintOnlySaveButton)
            {
                if ((e.Menu is ToolStripItemCollection menu) && (!menu.Contains(tbPrintOnlyButton)))
                {
                    menu.Add(tbPrintOnlyButton);
                }
            }
        }

        /// <summary>
        /// Auto-print fires only for the configured trigger. When the On/Off switch is shown it
        /// must also be on, and when it is hidden the trigger match alone decides.
        /// </summary>
        private bool ManualAutoPrintIsOn(EventTriggerId eventTriggerId)
        {
            bool manualAutoPrint = PlugInSettings.AutoPrintTrigger == eventTriggerId;
            if (PlugInSettings.OnOffOptionVisibleOnUI && !autoPrintOptionOnMenuItem.Checked) manualAutoPrint = false;
            return manualAutoPrint;
        }

        private void AddRemoveAutoPrintOptionOnMenu()
        {
            // The switch sits at top-level index 2 of the main menu when visible and is removed
            // otherwise. This keeps the menu in step with OnOffOptionVisibleOnUI each time it is
            // called.
            if (ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.MainMenu) is MenuStrip menu)
            {
                int addHere = 2;
                // check if the auto-print option is applicable and whether it should be added or removed
                if (PlugInSettings.OnOffOptionVisibleOnUI)
                {
                    if (!menu.Items.Contains(autoPrintMenuItem))
                        menu.Items.Insert(addHere++, autoPrintMenuItem);
                }
                else
                {
                    if (menu.Items.Contains(autoPrintMenuItem))
                        menu.Items.Remove(autoPrintMenuItem);
                }
            }
        }

        /// <summary>
        /// Prints an imported PDF as it arrives when auto-print applies to this import's trigger.
        /// </summary>
        private void FileImport(object sender, ImportFileEventArgs e)
        {
            if (!IsActive)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", e.ScanToPDFInstance.DocumentProfile, "FileImport"));

                return;
            }

            // if manual auto print is on
            // if we are importing a PDF
            if (ManualAutoPrintIsOn(e.EventTriggerId))
            {
                if (e.IsImportingPDF)
                {
                    // A failed or declined print cancels the import only when StopIfPrintCancelled
                    // is set. Otherwise the import continues.
                    if (!QueuePrint(e, e.ScanToPDFInstance.CapturedPageCollection, this.PlugInSettings.PrintPreview) && this.PlugInSettings.StopIfPrintCancelled)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the host sends a document. It ignores other triggers and does nothing while
        /// the plugin is inactive.
        /// </summary>
        private void PrintDocument(object sender, DocumentJobEventArgs e)
        {
            if (e.EventTriggerId != EventTriggerId.DocumentSend || !IsActive)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", e.ScanToPDFInstance.DocumentProfile, "PrintDocument"));

                return;
            }

            // Printing happens when the output properties request it or when manual auto-print is
            // on for this trigger. The file must also be a .pdf, compared without regard to case,
            // with a path and at least one included page.
            if (e.ScanToPDFInstance.OutputProperties.ShouldPrint || ManualAutoPrintIsOn(e.EventTriggerId))
            {
                if ((e.Document.OutputFilePath != null) && e.Document.OutputFileExtension.ToLower() == ".pdf" && e.Document.IncludedPageCount > 0)
                    QueuePrint(new ImportFileEventArgs(e.ScanToPDFInstance, e.Document.OutputFilePath), e.Document, PlugInSettings.PrintPreview);
            }
        }

        /// <summary>
        /// Fires both when the preview starts rendering and when the user prints from the preview
        /// window. In the second case DoingPrintPreview has already been cleared by PrintPage, so
        /// the printer dialog is shown and cancelling it stops the print.
        /// </summary>
        private void printDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            // Beginning of printing
            currentPageIndex = 0;

            if (!DoingPrintPreview && printPreviewFlag && (SelectPrinter() != DialogResult.OK))
            {
                e.Cancel = true;
            }
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                ScanToPDFInstance.WriteLine(this.InternalName, string.Format("PrintPage {0}", currentPageIndex));

            PDFSize pageSize = printingPDFFile.GetPageSize(currentPageIndex);
            double originalPageWidth = pageSize.Width;
            double originalPageHeight = pageSize.Height;
            int pageCount = printingPDFFile.PageCount;
            // Rotates when the page and paper orientations disagree. For an 842x595 page (A about
            // 1.42) on 850x1100 bounds (B about 0.77), the first branch translates along x and
            // rotates 90 degrees. A portrait page on landscape paper takes the second branch and
            // rotates -90 degrees instead.
            if (PlugInSettings.AutoRotate)
            {
                // Comparing aspect ratios makes the decision independent of units, since the page
                // is measured in PDF units and the bounds in printer units. A square page or paper
                // (ratio exactly 1) never rotates.
                double A = originalPageWidth / originalPageHeight;
                double B = (double)e.PageBounds.Width / e.PageBounds.Height;

                float leftMarginOffsetInInches = (float)((PDFEngine.InchesToPoints((double)e.PageBounds.Width) / 100.0));
                float topMarginOffsetInInches = (float)((PDFEngine.InchesToPoints((double)e.PageBounds.Height) / 100.0));

                if ((A > 1) && (B < 1))
                {
                    e.Graphics.TranslateTransform(leftMarginOffsetInInches, 0.0f, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                    e.Graphics.RotateTransform(90);
                }

                if ((A < 1) && (B > 1))
                {
                    e.Graphics.TranslateTransform(0.0f, topMarginOffsetInInches, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                    e.Graphics.RotateTransform(-90);
                }
            }
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            printingPDFFile.RenderPage(currentPageIndex, e.Graphics, 0, 0);
            currentPageIndex++;
            // Stops once every PDF page has been rendered. For a 3-page file, pages 0, 1 and 2 are
            // drawn and HasMorePages turns false after index 2.
            e.HasMorePages = (currentPageIndex < pageCount);

            if (!e.HasMorePages && DoingPrintPreview)
            {
                // Clearing the flag marks the preview rendering as finished, so the next
                // BeginPrint knows the print came from the preview's print button.
                DoingPrintPreview = false;
            }
        }

        private void printDocument_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            // Only the preview sizes the paper to each PDF page. PaperSize is in hundredths of an
            // inch, so if PointsToInches gives 8.5 for the page width, the paper width becomes
            // 850.
            if (DoingPrintPreview)
            {
                PDFSize pageSize = printingPDFFile.GetPageSize(currentPageIndex);
                double originalPageWidth = pageSize.Width;
                double originalPageHeight = pageSize.Height;

                e.PageSettings.PaperSize = new PaperSize();
                e.PageSettings.PaperSize.Width = (int)(100 * PDFEngine.PointsToInches(originalPageWidth));
                e.PageSettings.PaperSize.Height = (int)(100 * PDFEngine.PointsToInches(originalPageHeight));
            }
        }
        #endregion
    }
}
