/*
 * Runs an export step after the host saves a PDF document: it opens the saved PDF with the
 * PDFRender4NET renderer and rasterises its pages at the configured resolution. The pages are
 * written either as one multi-page TIFF or as one image file per page. Load creates the settings
 * and subscribes to the host's variable and document-saved events, and Unload removes those
 * subscriptions. The ImageExtension and ImageIncrement variables let the file name pattern name
 * each image. The renderer assembly is loaded from an embedded resource through an AssemblyResolve
 * handler registered in the constructor.
 */
namespace ScanToPDF.Plugin.PDFExport
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Reflection;
    using Vallator;
    using Vallator.Core;
    using Vallator.Images;
    using O2S.Components.PDFRender4NET;
    using ScanToPDF;
    using ScanToPDF.UI;

    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<PDFExportSettings, PDFExportSettingsPage, PlugInMain>, IScanToPDFPlugInSettings, IPlugIn<PDFExportSettings>, IScanToPDFPlugIn
    {
        #region PlugIn Interface Implementation

        //
        // Constructor

        public PlugInMain()
            : base(Assembly.GetExecutingAssembly(), "PDFExport", "PDF Page Export", ScanToPDFModule.ScanToPDFModuleID.DocumentationAction, true, true)
        {
            // AssemblyResolve fires when normal binding fails, which lets the embedded renderer
            // DLL be loaded on demand.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        /// <summary>
        /// Answers only requests for O2S.Components.PDFRender4NET.Win, comparing the simple name
        /// case-insensitively and ignoring the version, by loading the DLL embedded as a manifest
        /// resource. For any other name, a missing resource, a bad image or any exception, it
        /// returns null.
        /// </summary>
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string lstrResourceName = null;
            AssemblyName assemblyName = new AssemblyName(args.Name);

            {
                if (string.Compare(assemblyName.Name, "O2S.Components.PDFRender4NET.Win", true) == 0)
                    lstrResourceName = "ScanToPDF.Plugin.PDFExport.Lib.O2S.Components.PDFRender4NET.Win.dll";
            }

            if (!string.IsNullOrEmpty(lstrResourceName))
                try
                {
                    using (Stream resourceFileStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(lstrResourceName))
                    {
                        if (resourceFileStream == null) return null;

                        // Read may return fewer bytes than requested, so the loop continues until
                        // the buffer is full, and n == 0 ends it at end of stream.
                        Byte[] lpData = new Byte[resourceFileStream.Length];
                        int iBytesToRead = lpData.Length;
                        int iBytesRead = 0;
                        while (iBytesToRead > 0)
                        {
                            int n = resourceFileStream.Read(lpData, iBytesRead, iBytesToRead);
                            if (n == 0) { break; }
                            iBytesRead += n; iBytesToRead -= n;
                        }

                        Assembly assembly = null;
                        try { assembly = Assembly.Load(lpData); }
                        catch (BadImageFormatException) { }

                        return assembly;
                    }
                }
                catch
                {
                    return null;
                }

            return null;
        }

        #region Private variables

        /// <summary>
        /// Names of the two host variables this plugin defines: ImageExtension is answered in
        /// GetVariableValue, and ImageIncrement is written to GlobalVars before each page's path is
        /// expanded.
        /// </summary>
        internal const string STR_ImageExtension = "ImageExtension";
        internal const string STR_ImageIncrement = "ImageIncrement";

        #endregion

        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            base.Load(sender, plugInLoadEventArgs);

            // Settings are created after the base load; the handlers and variable definitions are
            // then registered on the host instance taken from the event arguments.
            base.PlugInSettings = new PDFExportSettings(this);

            plugInLoadEventArgs.ScanToPDFInstance.plugInGetVariableValue += GetVariableValue;
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentSaved += DocumentSaved;

            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_ImageExtension] = new VariableDefinition(STR_ImageExtension, VariableDataType.StringType);
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_ImageIncrement] = new VariableDefinition(STR_ImageIncrement, VariableDataType.IntegerType);
        }


        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            base.Unload(sender, plugInUnloadEventArgs);

            // Removes the same two handlers that Load added.
            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetVariableValue -= GetVariableValue;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentSaved -= DocumentSaved;
        }
        #endregion

        //-----------------------------------------------------------------------------
        // Event Handlers

        //-----------------------------------------------------------------------------
        // Variable Processing

        private void GetVariableValue(object sender, GetVariableValueEventArgs e)
        {
            // Handles only ImageExtension (case-insensitive) and only once settings exist;
            // HasValue stays unset for other names. ImageIncrement is not answered here because
            // its value is written to GlobalVars.
            if (string.Compare(e.VariableName, PlugInMain.STR_ImageExtension, true) == 0 && base.PlugInSettings != null)
            {
                e.Value = base.PlugInSettings.ImageFormatExt;
                e.HasValue = true;
            }
        }

    //-----------------------------------------------------------------------------
    // Scan to PDF 

        private void DocumentSaved(object sender, DocumentJobEventArgs e)
        {
            // An inactive plugin logs the skip at verbose level and writes nothing.
            if (!this.IsActive)
            {
                if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    this.ScanToPDFInstance.WriteLine(this.InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", ((ScanToPDFBaseEventArgs)e).ScanToPDFInstance.DocumentProfile, "DocumentSaved"));

                return;
            }

            ScanToPDFDocument document = e.Document;

            // Both conditions must hold; with zero included pages or non-PDF output, nothing is
            // rendered and OutputFilePathIsTemporary is left as it was.
            if (document.IncludedPageCount > 0 && document.OutputFormat == OutputFormat.Pdf) // a TIFF or images (024) is no PDF to render
            {
                bool lblnIsUpdated = false;
                #region Determine Document's Output folder.

                // The output folder is the base for resolving the destination path; when it is
                // empty, the plugin's own folder is used.
                string lstrOutfolder = document.OutputFolder;
                if (lstrOutfolder == string.Empty) lstrOutfolder = this.PlugInFolder;

                #endregion

                // A single multi-page TIFF is written only for the Tiff format with no
                // ImageIncrement in the pattern; any other combination, such as Tiff with the
                // default pattern or Png with any pattern, takes the per-page branch.
                if (this.PlugInSettings.ImageFormatSupportsMultipage && this.PlugInSettings.MultiPage)
                {
                    #region Simplify Code path for multi-page single file output conditions.
                    string lstrFilePath = string.Empty;

                    bool llngExpReturned = false;

                    // An empty pattern uses the saved PDF's own path as the destination; otherwise
                    // ExpandVariableExpression reports whether the pattern resolved.
                    if (this.PlugInSettings.FileNameFormat == string.Empty)
                    {
                        // create the default destination name.
                        llngExpReturned = true;
                        lstrFilePath = document.OutputFilePath;
                    }
                    else
                    {
                        llngExpReturned = this.ScanToPDFInstance.ExpandVariableExpression(this.PlugInSettings.FileNameFormat, out lstrFilePath);
                    }

                    // If expansion gives an empty path, lstrRelPath stays empty and is still
                    // passed to the renderer; a non-empty path is resolved against the output
                    // folder, and its directory is created if AutoCreateFolder is set, with
                    // creation errors ignored.
                    string lstrRelPath = lstrFilePath;

                    if (!llngExpReturned)
                    {
                        if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                            this.ScanToPDFInstance.WriteLine(this.InternalName, "Destination file path does not resolve properly:\nFormat=" + this.PlugInSettings.FileNameFormat + "\nDestFilePath=" + lstrFilePath);
                    }
                    else
                    {
                        if (lstrFilePath != string.Empty)
                        {
                            lstrRelPath = GlobalHelper.GetPathRelativeTo(lstrFilePath, lstrOutfolder);
                            if (this.PlugInSettings.AutoCreateFolder)
                                if (!System.IO.Directory.Exists(Path.GetDirectoryName(lstrRelPath)))
                                    try { System.IO.Directory.CreateDirectory(Path.GetDirectoryName(lstrRelPath)); }
                                    catch { }
                        }

                        // The renderer writes every page into lstrRelPath as one TIFF, in black
                        // and white or colour, at RenderResolution; exceptions here are not caught
                        // in this method.
                        using (PDFFile infile = CreatePDFRenderer(document.OutputFilePath))
                        {
                            if (this.PlugInSettings.ExportToBW)
                                infile.GetBWPageImagesAsMultipageTiff(lstrRelPath, this.PlugInSettings.RenderResolution);
                            else
                                infile.GetPageImagesAsMultipageTiff(lstrRelPath, this.PlugInSettings.RenderResolution);

                            lblnIsUpdated = true;
                        }
                    }
                    #endregion
                }
                else
                {
                    #region Render each pages to a file / multi-page file

                    // Per-page branch: each page is rendered to a Bitmap and handed to
                    // DealWithRenderedBitmap, which saves it and disposes it.
                    using (PDFFile infile = CreatePDFRenderer(document.OutputFilePath))
                    {
                        // j counts only pages that rendered, starting at 1; e.g. if page index 1
                        // of three fails, indexes 0 and 2 are saved as images 1 and 2.
                        int j = 0;
                        for (int i = 0; i < infile.PageCount; i++)
                        {
                            Bitmap renderedBitmap = null;
                            try
                            {
                                renderedBitmap =
                                    this.PlugInSettings.ExportToBW
                                    ? infile.GetBWPageImage(i, this.PlugInSettings.RenderResolution)
                                    : infile.GetPageImage(i, (this.PlugInSettings.RenderResolution));
                            }
                            catch (Exception ex)
                            {
                                // A render failure is traced and that page is skipped; the loop
                                // carries on with the next page.
                                if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                                    this.ScanToPDFInstance.WriteLine(this.InternalName,
                                        string.Format("Cannot render page {0}\n{1}", i, ex.Message));
                            }

                            if (renderedBitmap != null)
                            {
                                j++; // starts at 1
                                // Assigned rather than combined, so after the loop it holds the
                                // outcome of the last rendered page.
                                lblnIsUpdated = DealWithRenderedBitmap(e, renderedBitmap, j, lstrOutfolder);
                            }
                        }
                    }
                    #endregion
                }

                // Only when output was written is OutputFilePathIsTemporary set from
                // DeleteOutputPDF; otherwise the flag is left unchanged.
                if (lblnIsUpdated)
                    e.Document.OutputFilePathIsTemporary = this.PlugInSettings.DeleteOutputPDF;
            }
        }

        /// <summary>
        /// Opens the saved PDF; callers own the returned PDFFile and dispose of it with using.
        /// </summary>
        private PDFFile CreatePDFRenderer(string path)
        {
            return PDFFile.Open(path);
        }


        /// <summary>
        /// Builds the destination path for the 1-based image number i, saves the bitmap in the
        /// configured format, and returns whether the save succeeded; the bitmap is disposed here
        /// after the attempt, so callers must not use it afterwards.
        /// </summary>
        private bool DealWithRenderedBitmap(DocumentJobEventArgs e, Bitmap bm, int i, string relativeToFolderName)
        {
            bool lblnIsUpdated = false;

            #region Process newly created Image

            string lstrFilePath = string.Empty;
            if (GetExportedFilePath(e, i, relativeToFolderName, out lstrFilePath))
                lblnIsUpdated = SaveImageToFile(bm, lstrFilePath, this.PlugInSettings.ImageFormat, true);
            else
                if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                    this.ScanToPDFInstance.WriteLine(this.InternalName, "Destination folder does not exist:\nFormat=" + this.PlugInSettings.FileNameFormat + "\nnDestFilePath=" + lstrFilePath);

            bm.Dispose();
            bm = null;
            #endregion

            return lblnIsUpdated;
            }

        #region Private Helper Methods

        /// <summary>
        /// Obtains the file path to export to.
        /// </summary>
        /// <param name="relativeToFolderName">Required for computing relative path to PDF file, if relative path is required</param>
        private bool GetExportedFilePath(DocumentJobEventArgs e, int i, string relativeToFolderName, out string filePath)
        {
            // The page number is published before expansion, so an ImageIncrement placeholder in
            // the pattern, such as {ImageIncrement:D4} in the default, expands to this page's
            // number.
            this.ScanToPDFInstance.GlobalVars.Write(PlugInMain.STR_ImageIncrement, i);

                        bool llngExpReturned = false;
            filePath = null;

                        // An empty pattern uses the PDF's own output path unchanged.
                        if (this.PlugInSettings.FileNameFormat == string.Empty)
                        {
                            // create the default destination name.
                            llngExpReturned = true;
                filePath = e.Document.OutputFilePath;
                        }
                        else
                        {
                llngExpReturned = this.ScanToPDFInstance.ExpandVariableExpression(this.PlugInSettings.FileNameFormat, out filePath);
                        }

            // True only when expansion succeeded, produced a non-empty path, and that path's
            // directory exists after the optional creation; filePath is still returned on failure
            // so the caller can log it.
            bool lblnFilePathIsReadyForSaving = false;
                        if (!llngExpReturned)
                        {
                            if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                                this.ScanToPDFInstance.WriteLine(this.InternalName, "Destination file path does not resolve properly:\nFormat=" + this.PlugInSettings.FileNameFormat + "\nDestFilePath=" + filePath);
                        }
                        else
                        {
                if (filePath != string.Empty)
                            {
                    filePath = GlobalHelper.GetPathRelativeTo(filePath, relativeToFolderName);
                    var lstrDirName = Path.GetDirectoryName(filePath);
                    if (this.PlugInSettings.AutoCreateFolder)
                        if (!Directory.Exists(lstrDirName))
                            try { Directory.CreateDirectory(lstrDirName);}
                            catch { }

                    // Checked after the creation attempt, so a swallowed creation error still
                    // yields false.
                    if (Directory.Exists(lstrDirName))
                        lblnFilePathIsReadyForSaving = true;
                            }
                        }

            return lblnFilePathIsReadyForSaving;
        }

        private bool SaveImageToFile(System.Drawing.Image image, string filePath, System.Drawing.Imaging.ImageFormat imageFormat, bool forceOverWrite)
        {
            bool lblnIsUpdated = false;
            // TIFF gets explicit compression: LZW by default, and CCITT Group 4 for 1-bit indexed
            // images, since Group 4 applies only to bilevel images.
            if (imageFormat == System.Drawing.Imaging.ImageFormat.Tiff)
            {
                EncoderParameters ePrms = new EncoderParameters(1);
                long lngRef = (long)EncoderValue.CompressionLZW;
                if (image.PixelFormat == PixelFormat.Format1bppIndexed)
                    lngRef = (long)EncoderValue.CompressionCCITT4;

                ePrms.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, lngRef);

                // The TIFF encoder is looked up by its MIME type through ImageHelper.
                ImageCodecInfo codec = ImageHelper.GetEncoderInfo("image/tiff");

                try
                {
                    image.Save(filePath, codec, ePrms);
                    lblnIsUpdated = true;
                }
                catch (Exception ex)
                {
                    if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                        this.ScanToPDFInstance.WriteLine(this.InternalName, "Exception in save operation:\n" + ex.Message);
                }
                // The encoder parameters are disposed after the attempt, whether or not the save
                // succeeded.
                ePrms.Dispose();
            }
            else
                try { image.Save(filePath, imageFormat); lblnIsUpdated = true; }
                catch (Exception ex)
                {
                    if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                        this.ScanToPDFInstance.WriteLine(this.InternalName, "Exception in save operation:\n" + ex.Message);
                }

            // True only when the save call completed without an exception; errors are traced, not
            // rethrown.
            return lblnIsUpdated;
        }

        #endregion
        #region Explicit Interface Implementation

        /// <summary>
        /// These explicit interface members forward to the base class implementations.
        /// </summary>
        IScanToPDF IPlugIn<PDFExportSettings>.ScanToPDFInstance => base.ScanToPDFInstance;

        PDFExportSettings IPlugIn<PDFExportSettings>.PlugInSettings => base.PlugInSettings;

        string IPlugIn<PDFExportSettings>.PlugInDataFolder => base.PlugInDataFolder;

        bool IPlugIn<PDFExportSettings>.CanBeDocumentDependent => base.CanBeDocumentDependent;

        bool IPlugIn<PDFExportSettings>.IsDocumentProfileDependent { get { return base.IsDocumentProfileDependent; } set { base.IsDocumentProfileDependent = value; } }

        Stream IPlugIn<PDFExportSettings>.HelpTableResourceStream => base.HelpTableResourceStream;

        void IPlugIn<PDFExportSettings>.ChangeGlobalFlag(bool isDocumentProfileDependent) => base.ChangeGlobalFlag(isDocumentProfileDependent);

        #endregion
    }
}
