/*
 * A ScanToPDF plug-in that imports PDF files by turning each page into a bitmap for the host, and
 * later hands back the original page content when the host runs OCR on it. Load registers handlers
 * on host events, records which rendering engines are present and creates the file cache.
 * ConvertTextBasedPDF tries PDF4Net, then MuPDF, then GhostScript, stopping at the first that
 * succeeds. Each engine passes page bitmaps, with that page's text tokens, to the host through
 * TriggerBitmapImport or PushImageFile. The capture-start arguments are stored so that the page
 * loops can stop when a capture is interrupted. GetPageContent keeps opened PDFs in pdfFileCache
 * until a save or Unload disposes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Collections.ObjectModel;

using Vallator.ToolKit.PDF;

using O2S.Components.PDF4NET;
using O2S.Components.PDF4NET.PageObjects;
using O2S.Components.PDF4NET.PDFFile;
using O2S.Components.PDFRender4NET;
using O2S.Components.PDFRender4NET.Exceptions;

using Vallator.ToolKit;
using Vallator.Core;
using Vallator.Core.Localisation;
using Vallator.Win32;

using ScanToPDF;
using ScanToPDF.UI;
using static ScanToPDF.ScanToPDFModule;

namespace ScanToPDF.Plugin.PDFImport
{
	/// <summary>
	/// Settings come from the generic base as PlugInSettings, which is created in Load, so every
	/// handler here depends on Load having run first.
	/// </summary>
	public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<PDFImportSettings, PDFImportSettingsPage, PlugInMain>, IScanToPDFPlugInSettings, IPlugIn<PDFImportSettings>, IScanToPDFPlugIn
	{
        /// <summary>
        /// Reads the assembly version of the PDFRender4NET library so that Load can put it into the
        /// "Standard.Engine.Comment" resource string.
        /// </summary>
        private static Version GetEngineVersion()
        {
            Type type = typeof(O2S.Components.PDFRender4NET.PDFFile);
            Assembly ass = type.Assembly;

            return ass.GetName().Version;
        }

        /// <summary>
        /// Holds the arguments of the most recent capture-start event. While it is null,
        /// CaptureInterruption is false and conversions run to the end.
        /// </summary>
        private ImageCaptureEventArgs captureStartEvArgs;

        /// <summary>
        /// A set of flags. Load resets it to PDF4Net and then ORs in GhostScript and MuPDF when
        /// their DLLs are found. ConvertTextBasedPDF tests each bit with &amp; before it tries that
        /// engine.
        /// </summary>
        internal RenderingEngine AvailableEngines = RenderingEngine.PDF4Net;

        /// <summary>
        /// A format string in which {0} is the indent placed after each line break. Load supplies
        /// 25 spaces so that the notice lines up under the engine comment.
        /// </summary>
        private const string MuPDFCopyright =
            "\r\n{0}This plugin uses the MuPDF open source image library. " +
            "\r\n{0}See http://mupdf.com/ for details." +
            "\r\n{0}MuPDF is used under the terms of the Affero GNU General Public License.";

        /// <summary>
        /// Maps an import file path to an opened PDF4NET PDFFile (stored as Item2) for
        /// GetPageContent. A save or Unload disposes it and sets it to null, and GetPageContent
        /// creates it again when it next needs it.
        /// </summary>
        internal PDFFileCache< O2S.Components.PDF4NET.PDFFile.PDFFile> pdfFileCache;

        /// <summary>
        /// Constructor
        /// </summary>
        public PlugInMain() :
            base(Assembly.GetExecutingAssembly(), "PDFImport", "PDF Import", ScanToPDFModuleID.None, true, true)
		{
            // The handler is static, but it is added each time an instance is constructed, and it
            // runs whenever the runtime cannot locate an assembly.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        #region resolve assembly

        /// <summary>
        /// Answers only for the name O2S.Components.PDFRender4NET.Win, compared case-insensitively,
        /// and loads it from an embedded manifest resource. Any other name, a missing resource or
        /// any exception returns null, so the runtime goes on with its normal failure.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string resourceName = null;
            AssemblyName name = new AssemblyName(args.Name);

            if (string.Compare(name.Name, "O2S.Components.PDFRender4NET.Win", true) == 0)
            {
                resourceName = "ScanToPDF.Plugin.PDFImport.Lib.O2S.Components.PDFRender4NET.Win.dll";
            }

            if (!string.IsNullOrEmpty(resourceName))
            {
                try
                {
                    // GetManifestResourceStream gives null when no resource has that name.
                    using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                    {
                        if (s == null)
                        { return null; }

                        byte[] assemblyData = new byte[s.Length];

                        int bytesToRead = assemblyData.Length;
                        int offset = 0;

                        // Read may return fewer bytes than requested, so the loop repeats until
                        // the buffer is full or the stream ends. For example, if a 200,000-byte
                        // resource comes back in 81,920-byte reads, offset moves to 81,920, then
                        // 163,840, then 200,000, and bytesToRead falls to 0.
                        while (bytesToRead > 0)
                        {
                            int read = s.Read(assemblyData, offset, bytesToRead);

                            if (read == 0)
                            { break; }
                            offset += read;
                            bytesToRead -= read;
                        }

                        Assembly a = null;
                        try
                        {
                            // Assembly.Load(byte[]) throws BadImageFormatException for a native
                            // DLL. That case is caught and null is returned.
                            a = Assembly.Load(assemblyData);
                        }
                        catch (BadImageFormatException)
                        {
                            //it's a Win32 dll not a .NET library
                        }

                        return a;
                    }

                    }
                catch
                {
                return null;
                }
            }

            return null;
        }
        #endregion

        #region plug-in base methods 

		/// <summary>
		/// base.Load runs first. The settings object is then created before the menu and the event
		/// handlers, because those handlers read PlugInSettings.
		/// </summary>
		public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
		{
			base.Load(sender, plugInLoadEventArgs);

            // create a settings object appropiate for this plugin
            PlugInSettings = new PDFImportSettings(this);

            // setup menus
            BuildMenus();

            // hook up event handlers
            plugInLoadEventArgs.ScanToPDFInstance.plugInBuildUI += this.BuildMainMenu;
            // Every subscription added here is removed again in Unload, so a new handler needs a
            // line in both places.
            plugInLoadEventArgs.ScanToPDFInstance.plugInCaptureStart += this.CaptureStart;
            plugInLoadEventArgs.ScanToPDFInstance.plugInFileImport += this.FileImport;
            plugInLoadEventArgs.ScanToPDFInstance.plugInConvertTextBasedPDF += this.ConvertTextBasedPDF;
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentOperation += this.DocumentOperation; ;
            plugInLoadEventArgs.ScanToPDFInstance.plugInGetPageMetricsAndContent += this.GetPageContent; ;
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentSaved += this.DocumentSaved;

            // Reassigning the field clears any engine bits left from an earlier Load before the
            // DLL checks add them again.
            AvailableEngines = RenderingEngine.PDF4Net;

            var engVersion = GetEngineVersion();
            var comment = plugInLoadEventArgs.ScanToPDFInstance.Localiser.ResourceString("Standard.Engine.Comment", engVersion);
            // GhostScript and MuPDF are enabled only when their DLLs are found in the application
            // folder. Each one found also adds a note to the plug-in comment.
            if (GhostScriptEngine.CheckDll(ScanToPDFInstance.ApplicationFolder))
            {
                AvailableEngines |= RenderingEngine.GhostScript;
                comment += "  + GhostScript";
            }

            if (MuPDFLib.MuPDF.CheckDll(ScanToPDFInstance.ApplicationFolder))
            {
                AvailableEngines |= RenderingEngine.MuPDF;
                // " ".PadRight(25) gives a string of 25 spaces, which fills every {0} in the MuPDF
                // notice.
                string pad = " ".PadRight(25);
                comment += string.Format(MuPDFCopyright, pad);
            }

            // description for the plugin loaded event
            Comment = comment;

            pdfFileCache = new PDFFileCache<O2S.Components.PDF4NET.PDFFile.PDFFile>();
        }

		/// <summary>
		/// Undoes what Load did: it removes the same handlers and disposes the file cache.
		/// </summary>
		public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
		{
			base.Unload(sender, plugInUnloadEventArgs);

            // unhook event handlers
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildUI -= this.BuildMainMenu;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInCaptureStart -= this.CaptureStart;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInFileImport -= this.FileImport;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInConvertTextBasedPDF -= this.ConvertTextBasedPDF;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentOperation -= this.DocumentOperation;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetPageMetricsAndContent -= this.GetPageContent;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentSaved -= this.DocumentSaved;

            // The cache may already be null if a save has disposed it.
            if (pdfFileCache != null)
            {
                pdfFileCache.Dispose();
                pdfFileCache = null;
            }
        }

        /// <summary>
        /// Replaces the English default text of the menu item with the localised string. The null
        /// check covers calls that arrive before BuildMenus has run.
        /// </summary>
        protected override void LoadLanguageDependentResources(object sender, LanguageEventArgs e)
        {
            base.LoadLanguageDependentResources(sender, e);

            if (ImportTextPDFMenuItem != null)
            { ImportTextPDFMenuItem.Text = e.Localiser.ResourceString("Menu.ImportTextBasedPDFSingleFile"); }
        }
        #endregion plug-in methods


        /// <summary>
        /// Adds the menu item to the drop-down of the "menuImport" item when that item is found.
        /// Otherwise it inserts the item as the second top-level entry of the main menu. Because
        /// Add returns an index of 0 or more, ptr stays -1 only when menuImport was not found.
        /// </summary>
        private void BuildMainMenu(object sender, UIEventArgs e)
        {
            MenuStrip mainMenu = e.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.MainMenu) as MenuStrip;
            if (mainMenu != null)
            {
                int ptr = -1;
                // import - inside menu
                ToolStripMenuItem importMenu = FindToolStripMenuItem(e, "menuImport");
                if (importMenu != null)
                {ptr = importMenu.DropDownItems.Add(ImportTextPDFMenuItem); }

                // top level menu
                if (ptr == -1)
                { mainMenu.Items.Insert(1, ImportTextPDFMenuItem); }
            }
        }

        /// <summary>
        /// Searches the main menu, including nested items, for an item whose name matches key
        /// without regard to case, and returns the first such item that is a ToolStripMenuItem. It
        /// returns null when there is no main menu or no match.
        /// </summary>
        private ToolStripMenuItem FindToolStripMenuItem(UIEventArgs evArgs, string key)
        {
            ToolStripMenuItem menuItem = null;
            ToolStripItemCollection toolStripItems = null;

            MenuStrip mainMenu = base.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.MainMenu) as MenuStrip;
            if (mainMenu != null)
            {
                var items = mainMenu.Items.Find(key, true);
                if (items != null || items.Length < 1)
                {
                    toolStripItems = new ToolStripItemCollection(mainMenu, items);
                }
                else
                {
                    toolStripItems = mainMenu.Items;
                }

                if (toolStripItems != null && toolStripItems.Count > 0)
                {
                    foreach (ToolStripItem menu in toolStripItems)
                    {
                        if (string.Compare(menu.Name, key, true) == 0)
                        {
                            try
                            {
                                // The cast throws for items of another ToolStripItem type. The
                                // catch swallows that, and the loop moves on to the next item.
                                menuItem = (ToolStripMenuItem)menu;
                                break;
                            }
                            catch
                            { }
                        }
                    }
                }
            }

            return menuItem;
        }

        /// <summary>
        /// Creates the menu item with English text. LoadLanguageDependentResources later overwrites
        /// that text with the localised string.
        /// </summary>
        private void BuildMenus()
        {
            ImportTextPDFMenuItem = new ToolStripMenuItem("Import Text-based PDF File");
            ImportTextPDFMenuItem.Click += new EventHandler(ImportTextPDFMenuItem_Click);
        }

        /// <summary>
        /// A click starts a host capture in PasteImage mode, but only once the host instance is
        /// set.
        /// </summary>
        private void ImportTextPDFMenuItem_Click(object sender, EventArgs e)
        {
            if (this.ScanToPDFInstance != null)
            {
                this.ScanToPDFInstance.Scan(CaptureMode.PasteImage);
            }
        }


        #region update resource strings

        /// <summary>
        /// Created in BuildMenus during Load. It is null before that, which is why the other
        /// methods check it.
        /// </summary>
        private ToolStripMenuItem ImportTextPDFMenuItem;
        #endregion


        /// <summary>
        /// Keeps the arguments so that the conversion loops can poll CaptureInterruption while
        /// pages are being produced.
        /// </summary>
        private void CaptureStart(object sender, ImageCaptureEventArgs e)
        {
            captureStartEvArgs = e;
        }

        /// <summary>
        /// Asks for text rendering exactly when the file being imported is a PDF.
        /// </summary>
        private void FileImport(object sender, ImportFileEventArgs e)
        {
            e.RenderText = e.IsImportingPDF;
        }

        /// <summary>
        /// True only after a capture has started and its arguments report an interruption.
        /// </summary>
        private bool CaptureInterruption
        {
            get { return ((captureStartEvArgs != null) && captureStartEvArgs.CaptureInterruption); }
        }

        /// <summary>
        /// An inactive plug-in only traces, and an interrupted capture leaves JobDoneByPlugIn
        /// untouched. Otherwise each available engine is tried in turn while done is false. For
        /// example, with PDF4Net and MuPDF available, a PDF4Net run that returns true but records
        /// RenderingError 3 resets done to false, so MuPDF renders the file.
        /// </summary>
        private void ConvertTextBasedPDF(object sender, DocumentImportEventArgs e)
        {
            if (!this.IsActive)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                { ScanToPDFInstance.WriteLine(this.InternalName, $"Plugin disabled -> Skip [{"ConvertTextBasedPDF"}] ({e.ScanToPDFInstance.DocumentProfile})"); }

                return;
            }

            if (!CaptureInterruption)
            {
                bool done = false;

                if (!done && ((AvailableEngines & RenderingEngine.PDF4Net) > 0))
                {
                    if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    { ScanToPDFInstance.WriteLine(this.InternalName, "PDF4Net conversion - start"); }

                    done = ConvertUsingPDF4Net(sender, e);

                    if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    { ScanToPDFInstance.WriteLine(this.InternalName, $"PDF4Net conversion - end (Status={done})"); }

                    // An error recorded by the PageRenderingError handler outweighs the PDF4Net
                    // return value, which lets the next engine try.
                    if (e.RenderingError != 0)
                    {
                        done = false;
                    }
                }

                if (!done && ((AvailableEngines & RenderingEngine.MuPDF) > 0))
                {
                    // An exception from MuPDF is swallowed, and done stays false, so GhostScript
                    // can still be tried.
                    try
                    {
                        done = ConvertUsingMuPDF(sender, e);

                        if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                        { ScanToPDFInstance.WriteLine(this.InternalName, $"Attempt conversion using MuPDF (Status={done})"); }
                    }
                    catch (Exception)
                    {
                    }
                }

                if (!done && ((AvailableEngines & RenderingEngine.GhostScript) > 0))
                {
                    try
                    {
                        done = ConvertUsingGhostScript(sender, e);
                    }
                    catch
                    {
                    }
                }

                // Tells the host whether any engine finished the import.
                e.JobDoneByPlugIn = done;
            }
        }

        /// <summary>
        /// Opens the file once and shares the stream with two libraries: a PDF4NET PDFDocument used
        /// to pull out embedded page images, and a PDFRender4NET PDFFile used to render pages. An
        /// open failure, a document with no pages or a rendering exception sets e.Exception and
        /// gives false. Page-rendering errors are reported through e.RenderingError instead.
        /// </summary>
        private bool ConvertUsingPDF4Net(object sender, DocumentImportEventArgs e)
        {
            bool retVal = true;

            // Extract all text from document
            var textListPages = PlugInSettings.CollectTextData ? PDFEngine.ExtractTextTokenPageListFromPDFFile(e.ImportFilePath, true) : new List<IEnumerable<IOCRToken>>();

            FileStream fs = null;

            try
            {
                // FileShare.ReadWrite lets the open succeed while other handles have the file open
                // for writing.
                fs = new FileStream(e.ImportFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                retVal = true;
            }
            catch (FileNotFoundException ex)
            {
                e.Exception = ex;
                retVal = false;
            }
            catch (UnauthorizedAccessException ex)
            {
                e.Exception = ex;
                retVal = false;
            }
            catch (IOException ex)
            {
                e.Exception = ex;
                retVal = false;
            }
            catch (SecurityException ex)
            {
                e.Exception = ex;
                retVal = false;
            }

            if (!retVal || fs == null)
            { return false; }

            PDFDocument document = null;
            // If PDFDocument fails to load, document stays null and every page is rendered rather
            // than extracted.
            try
            {
                document = new PDFDocument(fs);
                document.SerialNumber = "YOUR-PDF4NET-SERIAL-NUMBER";
            }
            catch (Exception)
            {
            }

            // extract all pages as images aswell
            O2S.Components.PDFRender4NET.PDFFile document2 = null;

            try
            {
                // The render library reads from the same stream, which the finally block closes
                // after both libraries are done.
                document2 = O2S.Components.PDFRender4NET.PDFFile.Open(fs);

                if (document2 != null && !CaptureInterruption)
                {
                    // Attached before any page is rendered. Font-data errors are only traced when
                    // IgnoreFontErrors is set. Any other error is stored on e, and its message
                    // shows the stored page number plus one. The loop then checks e.RenderingError
                    // after each page.
                    document2.PageRenderingError += delegate(object errorSender, PageRenderingErrorEventArgs pageRenderingErrorEventArgs)
                    {
                        if (e.ScanToPDFInstance.TraceSwitch.TraceInfo)
                        { e.ScanToPDFInstance.WriteLine(this.InternalName, $"Page rendering ERROR {pageRenderingErrorEventArgs.PageRenderingError} page {pageRenderingErrorEventArgs.PageNumber}\n{pageRenderingErrorEventArgs.ErrorMessage}"); }

                        if ((pageRenderingErrorEventArgs.PageRenderingError == PDFPageRenderingError.InvalidFontData) && PlugInSettings.IgnoreFontErrors)
                        {
                            if (e.ScanToPDFInstance.TraceSwitch.TraceInfo)
                            { e.ScanToPDFInstance.WriteLine(this.InternalName, "Ignore Font errors"); }
                        }
                        else
                        {
                            e.RenderingErrorPageNumber = pageRenderingErrorEventArgs.PageNumber;
                            e.RenderingErrorMessage = pageRenderingErrorEventArgs.ErrorMessage;
                            e.RenderingError = (int)pageRenderingErrorEventArgs.PageRenderingError;
                            var msg = ScanToPDFInstance.Localiser.ResourceString("PDFImport.RenderingError", e.RenderingError, pageRenderingErrorEventArgs.PageRenderingError, e.RenderingErrorPageNumber + 1, e.RenderingErrorMessage);
                            e.Exception = new Exception(msg);
                        }
                    };

                    // A document that opens with zero pages is reported as an invalid PDF file.
                    if (document2.PageCount <= 0)
                    {
                        if (e.ScanToPDFInstance.TraceSwitch.TraceInfo)
                        { e.ScanToPDFInstance.WriteLine(this.InternalName, "PDF Document is invalid (PageCount is 0)"); }

                        var msg = ScanToPDFInstance.Localiser.ResourceString("PDFImport.InvalidPDFFileError");
                        e.Exception = new Exception(msg);
                        retVal = false;
                    }
                    else
                    {
                        for (int i = 0; i < document2.PageCount; i++)
                        {
                            System.Drawing.Bitmap bitMap = null;

                            if (CaptureInterruption)
                            { break; }

                            // With DoNotAlwaysRender set, the page's single full-page embedded
                            // image is used when there is one. A null result falls through to
                            // normal rendering. Pages[i] and the render index i refer to the same
                            // page.
                            if (document != null && PlugInSettings.DoNotAlwaysRender)
                            {                                
                                PDFImportedPage page = document.Pages[i] as PDFImportedPage;
                                bitMap = GetFullPageImageFromPDFPage(page);
                            }

                            if (bitMap == null)
                            {
                                try
                                {
                                    // The stopwatch is started only under verbose tracing, which
                                    // is also the only case where the elapsed time is written.
                                    Stopwatch sw = new Stopwatch();
                                    if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                                    {
                                        sw.Start();
                                        ScanToPDFInstance.WriteLine(this.InternalName, "PDF4Net rendering - start");
                                    }

                                    // Monochrome gives a black-and-white image, and every other
                                    // RenderType gives a normal page image. Both use
                                    // RenderResolution.
                                    if (PlugInSettings.RenderType == RenderType.Monochrome)
                                    {
                                        bitMap = document2.GetBWPageImage(i, PlugInSettings.RenderResolution);
                                    }
                                    else
                                    {
                                        bitMap = document2.GetPageImage(i, PlugInSettings.RenderResolution);
                                    }

                                    if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                                    {
                                        sw.Stop();
                                        ScanToPDFInstance.WriteLine(this.InternalName, $"PDF4Net rendering - end (Time={sw.ElapsedMilliseconds} msec)");
                                    }
                                }
                                catch (PageRenderingException ex)
                                {
                                    if (e.ScanToPDFInstance.TraceSwitch.TraceInfo)
                                    { e.ScanToPDFInstance.WriteLine(this.InternalName, $"Page rendering exception {ex.Message}"); }

                                    e.Exception = ex;
                                    retVal = false;
                                }
                                catch (Exception ex)
                                {
                                    if (e.ScanToPDFInstance.TraceSwitch.TraceInfo)
                                    { e.ScanToPDFInstance.WriteLine(this.InternalName, $"Error rendering {ex.Message}"); }

                                    e.Exception = ex;
                                    retVal = false;
                                }

                                // The loop stops on a rendering error recorded for this page or an
                                // earlier one. The bitmap is disposed, so a page with an error is
                                // never imported. An exception thrown during rendering only sets
                                // retVal to false, and the loop continues with the next page.
                                if (e.RenderingError != 0)
                                {
                                    if (bitMap != null)
                                    {
                                        bitMap.Dispose();
                                        bitMap = null;
                                    }
                                    break;
                                }
                            }

                            if (bitMap != null)
                            {
                                // Tokens are looked up by the zero-based index i, while the host
                                // receives the one-based page number i + 1. DoEvents keeps the UI
                                // responsive between pages.
                                IEnumerable<IOCRToken> tokensInPage = GetTextTokenList(textListPages, i);
                                e.ScanToPDFInstance.TriggerBitmapImport(bitMap, e.ImportFilePath, i + 1, tokensInPage);
                                Application.DoEvents();
                            }
                        }

                        // Setting the field to null here stops the finally block from disposing it
                        // a second time.
                        document2.Dispose();
                        document2 = null;
                    }
                }
            }
            catch (Exception ex)
            {
                retVal = false;
                e.Exception = ex;
            }
            finally
            {
                // The finally block also runs for early exits and exceptions, releasing the
                // renderer and the shared stream.
                if (document2 != null)
                {
                    document2.Dispose();
                    document2 = null;
                }

                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns a page's embedded image only when the page has exactly one image object and that
        /// image covers the whole page. Otherwise it returns null and the caller renders the page.
        /// For a 612×792-point page with a 90-degree rotation, PointsToInches at the PDF standard
        /// of 72 points per inch gives 8.5×11, which is swapped to 11×8.5 before the corrections
        /// are applied.
        /// </summary>
        private Bitmap GetFullPageImageFromPDFPage(PDFImportedPage ip)
        {
            Bitmap bitmap = null;

            bool changeMM = false;
            PDFRotationMode pageRot = ip.Rotation;
            RotateFlipType rotType = RotateFlipType.RotateNoneFlipNone;

            // Any other rotation value keeps RotateNoneFlipNone and does not swap width and
            // height.
            switch (pageRot)
            {
                case PDFRotationMode.Rotate180Degrees:
                    rotType = RotateFlipType.Rotate180FlipNone;
                    break;
                case PDFRotationMode.Rotate90Degrees:
                    rotType = RotateFlipType.Rotate90FlipNone;
                    changeMM = true;
                    break;
                case PDFRotationMode.Rotate270Degrees:
                    rotType = RotateFlipType.Rotate270FlipNone;
                    changeMM = true;
                    break;
            }

            SizeF sizeMM = SizeF.Empty;

            // MediaBox is preferred, and the page's Width and Height are used when it is absent.
            // sizeMM holds the results of PointsToInches.
            if (ip.MediaBox != null)
            {
                sizeMM = new SizeF(
                    (float)Vallator.ToolKit.PDF.PDFEngine.PointsToInches(ip.MediaBox.Width),
                    (float)Vallator.ToolKit.PDF.PDFEngine.PointsToInches(ip.MediaBox.Height));
            }
            else
            {
                sizeMM = new SizeF(
                    (float)Vallator.ToolKit.PDF.PDFEngine.PointsToInches(ip.Width),
                    (float)Vallator.ToolKit.PDF.PDFEngine.PointsToInches(ip.Height));
            }

            if (changeMM)
            {
                float t = sizeMM.Height;
                sizeMM.Height = sizeMM.Width;
                sizeMM.Width = t;
            }

            if (ScanToPDFInstance.TraceSwitch.TraceVerbose) { ScanToPDFInstance.WriteLine(this.InternalName, $"ExtractImages from page"); }

            int images = 0;
            int wholepages = 0;
            
            
            ReadOnlyCollection<PDFPageObject> listObjects = ip.ExtractPageObjects();
            // Counts every image object and, separately, the images drawn over the whole page.
            foreach (PDFPageObject po in listObjects)
            {
                if (po != null && po is PDFImagePageObject)
                {
                    PDFImagePageObject image = (PDFImagePageObject)po;
                    images++;

                    if (IsImageDisplayedOverWholePage(ip, image))
                    {
                        wholepages++;
                        continue;
                    }
                }
            }
            
            if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
            { ScanToPDFInstance.WriteLine(this.InternalName, $"images.Length={images} whole pages={wholepages}"); }

            // A scanned page that also carries a small logo gives images = 2, so the method
            // returns null and the page is rendered instead.
            if (images == 1 && wholepages == 1)
            {
                foreach (PDFPageObject po in listObjects)
                {
                    if (po != null && po is PDFImagePageObject)
                    {
                        PDFImagePageObject image = (PDFImagePageObject)po;
                        if (IsImageDisplayedOverWholePage(ip, image))
                        {
                            // The image object's bitmap goes to ProcessBitmapCorrections together
                            // with the page size, the numeric rotation and the image's own
                            // orientation, and is then returned.
                            bitmap = image.Image;
                            PDFEngine.ProcessBitmapCorrections(
                                sizeMM,
                                PDFEngine.GetNumericalRotation(rotType),
                                bitmap,
                                image.Orientation);

                            break;
                        }
                    }
                }
                
            }

            return bitmap;
        }

        /// <summary>
        /// True only when the first bitmap is under 600 pixels in both width and height. For
        /// example, 500×800 gives false. An empty array throws IndexOutOfRangeException.
        /// </summary>
        private bool ImageIsNotFullPage(Bitmap[] images)
        {
            Bitmap bitmap = images[0];


            if (bitmap.Width < 600 && bitmap.Height < 600)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares display bounds with the page size after truncating both to int. Bounds of 612.4
        /// on a page of 612.9 match, but 611.7 against 612 does not. It uses Width and Height
        /// rather than MediaBox.
        /// </summary>
        private bool IsImageDisplayedOverWholePage(PDFImportedPage ip, PDFImagePageObject im)
        {
            double dispw = im.DisplayBounds.Width;
            double disph = im.DisplayBounds.Height;
            return (((int)dispw == (int)ip.Width) && ((int)disph == (int)ip.Height));
        }

        /// <summary>
        /// Sets the bitmap's resolution so that its pixels span pageSize. With the page in inches,
        /// 2550 pixels across 8.5 gives 300 per inch. It changes nothing unless every dimension is
        /// positive, and a failure in SetResolution is ignored.
        /// </summary>
        private void OverridePageBitmapResolution(SizeF pageSize, Bitmap pageBmp)
        {
            float bmpResX = pageBmp.HorizontalResolution;
            float bmpResY = pageBmp.VerticalResolution;

            if ((pageSize.Width > 0) && (pageSize.Height > 0) &&
                (pageBmp.Width > 0) && (pageBmp.Height > 0))
            {
                float pageRatio = pageSize.Width / pageSize.Height;
                float imageRatio = ((float)pageBmp.Width) / ((float)pageBmp.Height);

                if ((imageRatio > 0))
                {
                    try
                    {
                        bmpResX = ((float)pageBmp.Width) / pageSize.Width;
                        bmpResY = ((float)pageBmp.Height) / pageSize.Height;
                        pageBmp.SetResolution(bmpResX, bmpResY);
                    }
                    catch
                    {
                    }
                }
            }
        }


        /// <summary>
        /// Renders the whole file into a single temporary TIFF and passes that file to the host
        /// through PushImageFile, but only when Convert reports success. Text tokens are not
        /// collected on this path. The temporary file is deleted whatever the outcome.
        /// </summary>
        private bool ConvertUsingGhostScript(object sender, DocumentImportEventArgs e)
        {
            bool done = false;

            // GetTempFileName creates an empty file, so File.Exists is true even after a failed
            // conversion, and the file is still deleted.
            string gsIntermediateFile = Path.GetTempFileName();

            int p1 = 1; // text alpha bit
            int p2 = 1; // graphics alpha bit
            string printer = null;

            // Picks the Ghostscript output device: tiffgray for Grayscale, tiffg4 for Monochrome
            // and tiff24nc for any other RenderType.
            switch (PlugInSettings.RenderType)
            {
                case RenderType.Grayscale:printer = "tiffgray";break;
                case RenderType.Monochrome:printer = "tiffg4";break;
                default:printer = "tiff24nc";break;
            }

            GhostScriptEngine gs = new GhostScriptEngine();
            {
                // The maximum number of threads supported for rendering pages;
                // 0 = use all available cores in the system except one.
                gs.RenderingThreads = 0;

                // Text Alpha Bits; valid values are 1, 2 and 4, if none specified
                // default value is 4.
                if (p1 > 0 && p1 != 3) gs.TextAlphaBit = p1;

                // Graphics Alpha Bits; valid values are 1, 2 and 4, if none specified
                // default value is 4.
                if (p2 > 0 && p2 != 3) gs.GraphicsAlphaBit = p2;
                gs.OutputToMultipleFile = false; //can be true for tiff24nc to get one file per page
                gs.FirstPageToConvert = -1;
                gs.LastPageToConvert = -1;
                gs.FitPage = false;
                gs.JPEGQuality = 100; // good for quality
                gs.OutputFormat = printer;//so we get one file
                // If RenderResolution holds a fractional value, Convert.ToInt32 rounds it to the
                // nearest integer, with halves going to the even one.
                gs.ResolutionX = System.Convert.ToInt32(PlugInSettings.RenderResolution);
                gs.ResolutionY = System.Convert.ToInt32(PlugInSettings.RenderResolution);
            }

            try
            {
                // An exception from Convert is swallowed, which leaves done false so that nothing
                // is pushed.
                done = gs.Convert(e.ImportFilePath, gsIntermediateFile, true, null);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (File.Exists(gsIntermediateFile))
                {
                    if (done)
                    {
                        ImportFileEventArgs importEvArgs = new ImportFileEventArgs(ScanToPDFInstance, e.ImportFilePath);
                        this.ScanToPDFInstance.PushImageFile(sender, importEvArgs, gsIntermediateFile);
                    }

                    GlobalHelper.DeleteFile(gsIntermediateFile);
                }
            }
            return done;
        }

        /// <summary>
        /// Opens the file with MuPDF and walks pages from 1 to PageCount. Each page is rendered
        /// with no rotation at RenderResolution on both axes, using RenderType, and each non-null
        /// bitmap is passed to the host with that page's tokens. It returns true unless an
        /// exception escapes, including for a file with no pages. A null bitmap is skipped without
        /// any error.
        /// </summary>
        private bool ConvertUsingMuPDF(object sender, DocumentImportEventArgs e)
        {
            bool retVal = true;

            // Extract all text from document
            var textListPages = PlugInSettings.CollectTextData ? PDFEngine.ExtractTextTokenPageListFromPDFFile(e.ImportFilePath, true) : new List<IEnumerable<IOCRToken>>();

            int rotation = 0;
            // 1,000,000 ms is about 16.7 minutes allowed for each page render.
            int timeout = 1000000; // msec

            using (MuPDFLib.MuPDF M = new MuPDFLib.MuPDF(e.ImportFilePath, null))
            {
                M.AntiAlias = false;

                int page = 1;
                while (page <= M.PageCount)
                {
                    M.Page = page;
                    System.Drawing.Bitmap bmpPage = M.GetBitmap(
                        0, 0,
                        PlugInSettings.RenderResolution, PlugInSettings.RenderResolution,
                        rotation,
                        PlugInSettings.RenderType,
                        false, false, timeout);
                    if (bmpPage != null)
                    {
                        // MuPDF page numbers start at 1, so the token list is indexed with page -
                        // 1.
                        IEnumerable<IOCRToken> tokensInPage = GetTextTokenList(textListPages, page - 1);
                        e.ScanToPDFInstance.TriggerBitmapImport(bmpPage, e.ImportFilePath, page, tokensInPage);
                        Application.DoEvents();
                    }
                    page++;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns the tokens at zero-based index i. It returns null when text collection is off,
        /// when the list is null or when i is past its end. For example, with three pages
        /// collected, i = 3 gives null.
        /// </summary>
        private IEnumerable<IOCRToken> GetTextTokenList(List<IEnumerable<IOCRToken>> pagesText, int i)
        {
            IEnumerable<IOCRToken> textTokensInPage = null;

            if (PlugInSettings.CollectTextData && pagesText != null && pagesText.Count > i)
            {
                textTokensInPage = pagesText[i];
            }

            return textTokensInPage;
        }

        /// <summary>
        /// Disposes every bitmap in the array, and a null element throws.
        /// </summary>
        private void DisposeOf(Bitmap[] images)
        {
            foreach (Bitmap img in images)
            {
                img.Dispose();
            }
        }

        /// <summary>
        /// Only DocumentSaved acts, releasing the cache just as the DocumentSaved handler does. The
        /// other listed triggers do nothing.
        /// </summary>
        private void DocumentOperation(object sender, DocumentOperationEventArgs e)
        {
            EventTriggerId eti = e.EventTriggerId;
            switch (eti)
            {
                case EventTriggerId.DocumentCreated:
                    break;
                case EventTriggerId.DocumentOpen:
                    break;
                case EventTriggerId.ImportDocument:
                    break;
                case EventTriggerId.NewPage:
                    break;
                case EventTriggerId.DocumentSaved:
                    if (pdfFileCache != null)
                    {
                        pdfFileCache.Dispose();
                        pdfFileCache = null;
                    }
                    break;
            }

        }

        /// <summary>
        /// Disposing the cache releases the PDFs it holds open. GetPageContent reopens them on
        /// demand afterwards.
        /// </summary>
        private void DocumentSaved(object sender, DocumentJobEventArgs e)
        {
            if (pdfFileCache != null)
            {
                pdfFileCache.Dispose();
                pdfFileCache = null;
            }
        }

        /// <summary>
        /// Get content from the imported PDF
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GetPageContent(object sender, GetPageMetricsAndContentEventArgs e)
        {
            // exit if preserving content is not enabled
            if (PlugInSettings.ContentPreservation == ContentPreservation.NoContentPreservation ||
                e.Page == null
                || e.EventTriggerId != EventTriggerId.PerformOCR)
                return;

            // Only pages that came in through an import have a path, and any other page gets no
            // content.
            string importPath = e.Page.ImportFilePath;
            if (string.IsNullOrEmpty(importPath))
            {
                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    ScanToPDFInstance.WriteLine(this.InternalName, "GetPageContent: no content as page was not imported");
                }
                return;
            }

            // only PDF import has the potential to bring content in with it
            // Acrobat converted PDF would typically fail to import as a content PDF because it is an image in PDF form.
            // This is ok and will be handled by a different plugin that processes the page as image data.
            if (File.Exists(importPath))
            {
                // The page number is one-based, so 0 or less cannot name a page.
                int pageNo = e.Page.ImportFilePageNo;

                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    ScanToPDFInstance.WriteLine(this.InternalName, $"GetPageContent: Path={importPath} pageNo={e.Page.ImportFilePageNo}");
                }

                if (pageNo > 0)
                {

                    O2S.Components.PDF4NET.PDFFile.PDFFile.SerialNumber = "YOUR-PDF4NET-SERIAL-NUMBER";

                    O2S.Components.PDF4NET.PDFFile.PDFFile document = null;

                    try
                    {
                        // A cached document is reused, so later pages of the same file do not
                        // reopen it.
                        if (pdfFileCache != null && pdfFileCache.ContainsKey(importPath))
                        {
                            document = pdfFileCache[importPath].Item2;
                        }
                        else
                        {
                            // open a fresh copy of PDF
                            FileStream fs = null;
                            // The stream stays open after this block. It goes into the cache with
                            // the document and is released when the cache is disposed.
                            fs = new FileStream(importPath, FileMode.Open, FileAccess.Read);

                            document = O2S.Components.PDF4NET.PDFFile.PDFFile.FromStream(fs);

                            if (document != null)
                            {
                                if (pdfFileCache == null)
                                {
                                    // The cache is recreated here after a save or DocumentSaved
                                    // operation has set it to null.
                                    pdfFileCache = new PDFFileCache<O2S.Components.PDF4NET.PDFFile.PDFFile>();
                                }

                                pdfFileCache.AddPDFFileToCache(importPath, fs, document);
                            }
                        }

                        if (document != null)
                        {
                            // ExtractPage takes a zero-based index, hence pageNo - 1.
                            PDFImportedPage importedPage = document.ExtractPage(pageNo - 1, true);

                            // ContentWithoutAnnotations keeps the page content but clears its
                            // annotations before the page is handed to the host.
                            if (PlugInSettings.ContentPreservation == ContentPreservation.ContentWithoutAnnotations)
                            {
                                // remove annotations
                                importedPage.Annotations.Clear();
                            }

                            e.Value = importedPage;

                            // A page that already contains non-whitespace text is marked as not
                            // needing OCR content.
                            if (!string.IsNullOrWhiteSpace(importedPage.ExtractText()))
                            {
                                e.AllowOCRContent = false;
                            }

                            if (ScanToPDFInstance.TraceSwitch.TraceError && e.Value == null)
                            {
                                ScanToPDFInstance.WriteLine(this.InternalName, $"GetPageContent: Error extracting content Path={importPath} pageNo={e.Page.ImportFilePageNo}");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ScanToPDFInstance.TraceSwitch.TraceError)
                        {
                            ScanToPDFInstance.WriteLine(this.InternalName, $"Exception raised extracting PDF Content: {ex.Message}");
                        }
                    }
                }
                else
                {
                    if (ScanToPDFInstance.TraceSwitch.TraceError)
                    {
                        ScanToPDFInstance.WriteLine(this.InternalName, "GetPageContent: PageNo is <= 0");
                        return;
                    }
                }
            }
            else
            {
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(this.InternalName, $"GetPageContent: Import path {importPath} does not exist");
                }
            }
        }

        #region IPlugIn<PDFImportSettings> Members

        /// <summary>
        /// The explicit interface members below forward to the members of the same name inherited
        /// from the base class.
        /// </summary>
        IScanToPDF  IPlugIn<PDFImportSettings>.ScanToPDFInstance
        {
            get { return ScanToPDFInstance; }
        }

        PDFImportSettings IPlugIn<PDFImportSettings>.PlugInSettings
        {
            get { return PlugInSettings; }
        }

        string IPlugIn<PDFImportSettings>.PlugInDataFolder
        {
            get { return PlugInDataFolder; }
        }

        bool IPlugIn<PDFImportSettings>.CanBeDocumentDependent
        {
            get { return CanBeDocumentDependent; }
        }

        bool IPlugIn<PDFImportSettings>.IsDocumentProfileDependent
        {
            get { return IsDocumentProfileDependent; }
            set { IsDocumentProfileDependent = value; }
        }

        Stream IPlugIn<PDFImportSettings>.HelpTableResourceStream
        {
            get { return HelpTableResourceStream; }
        }

        void IPlugIn<PDFImportSettings>.ChangeGlobalFlag(bool isDocumentProfileDependent)
        {
            ChangeGlobalFlag(isDocumentProfileDependent);
        }

        #endregion IPlugIn<PDFImportSettings> Members
    }
}
