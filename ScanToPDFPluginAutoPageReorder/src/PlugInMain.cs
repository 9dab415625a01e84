/*
 * Plug-in entry point that hooks two host events: it splits each incoming scanned bitmap into zone
 * pages and rearranges the pages of a separated batch. Load creates the settings and subscribes
 * PreprocessBitmap and ReOrderPages to the host's bitmap preprocessing and batch separation
 * events, and Unload removes the same handlers. PreprocessBitmap evaluates the header, footer and
 * max-size expressions for each page and cuts the bitmap into equal zones or at barcode positions.
 * It can add header and footer pages and swaps the result in for the original page. ReOrderPages
 * interleaves or booklet-orders a document's pages, and ParametersLoad publishes whether barcode
 * positioning is in use through a host global variable.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Vallator.Parsers;

using QWhale.Editor;
using QWhale.Common;

using ScanToPDF.UI;

namespace ScanToPDF.Plugin.AutoPageReorder
{
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<AutoPageReorderSettings, AutoPageReorderSettingsPage, PlugInMain>, IScanToPDFPlugInSettings, IPlugIn<AutoPageReorderSettings>, IScanToPDFPlugIn
    {

        #region *** Constructors ***

        public PlugInMain()
            : base(Assembly.GetExecutingAssembly(), "AutoPageReorder", "Auto page reorder",
                ScanToPDF.ScanToPDFModule.ScanToPDFModuleID.AutoPageReOrder, true, true) 
        {
        }
        #endregion

        #region *** Properties ***

        #region *** IPlugIn ***
        /// <summary>
        /// These explicit interface members only forward to the base-class members of the same
        /// name. The IsDocumentProfileDependent setter writes through as well.
        /// </summary>
        IScanToPDF IPlugIn<AutoPageReorderSettings>.ScanToPDFInstance 
        {
            get { return this.ScanToPDFInstance; }
        }

        AutoPageReorderSettings IPlugIn<AutoPageReorderSettings>.PlugInSettings 
        {
             get { return this.PlugInSettings; }
        }
        string IPlugIn<AutoPageReorderSettings>.PlugInDataFolder
        {
            get { return this.PlugInDataFolder; }
        }
        bool IPlugIn<AutoPageReorderSettings>.CanBeDocumentDependent
        {
            get { return this.CanBeDocumentDependent; }
        }
        bool IPlugIn<AutoPageReorderSettings>.IsDocumentProfileDependent
        {
            get { return this.IsDocumentProfileDependent; }
            set { this.IsDocumentProfileDependent = value; }
        }
        Stream IPlugIn<AutoPageReorderSettings>.HelpTableResourceStream
        {
            get { return this.HelpTableResourceStream; }
        }

        void IPlugIn<AutoPageReorderSettings>.ChangeGlobalFlag(bool isDocumentProfileDependent)
        {
            this.ChangeGlobalFlag(isDocumentProfileDependent);
        }
        #endregion
        #endregion

        #region *** PlugIn loading ***
        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            base.Load(sender, plugInLoadEventArgs);
            // Settings are created fresh after base.Load, so they hold defaults until parameters
            // are loaded into them.
            this.PlugInSettings = new AutoPageReorderSettings(this);
            // From here on, every bitmap preprocessing and batch separation event raised by this
            // host instance reaches this plug-in.
            plugInLoadEventArgs.ScanToPDFInstance.plugInPreprocessBitmap += this.PreprocessBitmap;
            plugInLoadEventArgs.ScanToPDFInstance.plugInBatchSeparation += this.ReOrderPages;
        }

        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            base.Unload(sender, plugInUnloadEventArgs);
            // Removes exactly the handlers added in Load, so the host stops calling into the
            // unloaded plug-in.
            plugInUnloadEventArgs.ScanToPDFInstance.plugInPreprocessBitmap -= this.PreprocessBitmap;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBatchSeparation -= this.ReOrderPages;
        }

        protected override bool ParametersLoad(ParametersManagementEventArgs evArgs, string currentSettingsPath)
        {
            bool ret = base.ParametersLoad(evArgs, currentSettingsPath);

            // Recomputed on every parameter load, so a change of positioning mode updates the
            // flag. It is true only for DynamicFromBarcode.
            bool bcFlag = (this.PlugInSettings.SplitPositioning == SplitPositioning.DynamicFromBarcode);
            evArgs.ScanToPDFInstance.GlobalVars.Write("PreprocessBitmapBCRecognition", bcFlag);

            return ret;
        }
        #endregion

        #region *** PreprocessBitmap ***
        /// <summary>
        /// Replaces one incoming page with its split zones. It acts only on BitmapChanging
        /// triggers, while the plug-in is active and a split mode is set; otherwise the page passes
        /// through unchanged.
        /// </summary>
        private void PreprocessBitmap(object sender, ImagesEventArgs e)
        {
            //********** Plug in management ***********************
            if (e.EventTriggerId != EventTriggerId.BitmapChanging)
            {
                return;
            }

            if (!this.IsActive)
            {
                if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    this.ScanToPDFInstance.WriteLine(this.InternalName, String.Format("Plugin disabled -> Skip [{1}] ({0})", e.ScanToPDFInstance.DocumentProfile, "PreprocessBitmap"));
                }
                return;
            }
            //********** End of Plug in management ****************

            
            if (this.PlugInSettings.PageSplitMode != PageSplitMode.None)
            {
                // A page without a bitmap passes through unchanged.
                Bitmap bmp = e.Page.Bitmap;
                if (bmp != null)
                {
                    // The long side is the axis being cut: height for HorizontalSplit, width
                    // otherwise.
                    int iLongsideSize = (this.PlugInSettings.PageSplitMode == PageSplitMode.HorizontalSplit ? bmp.Height : bmp.Width);


                    int iHeaderSize = 0;
                    int iFooterSize = 0;
                    int iMaxSize = 0;
                    string barcodeRegexFilter = this.PlugInSettings.BCRegexExpression;

                    // The parser is fetched with the header expression and then reused for the
                    // footer and max size. If none is returned, all three sizes stay 0.
                    ExpressionParser expressionParser = this.ScanToPDFInstance.GetExpressionParser(this.PlugInSettings.HeaderSizeExpression);
                    if (expressionParser != null)
                    {
                        expressionParser.ExpressionType = ExpressionType.Formula;
                        expressionParser.ContextualPage = e.Page;

                        // An empty expression or a failed parse leaves the size at 0. A parsed
                        // result that is not an integer also becomes 0 through GetFromObj.
                        if (!string.IsNullOrEmpty(this.PlugInSettings.HeaderSizeExpression) && expressionParser.TryParseExpression(this.PlugInSettings.HeaderSizeExpression, out string result))
                        {
                            iHeaderSize = this.GetFromObj(result);
                        }

                        if (!string.IsNullOrEmpty(this.PlugInSettings.FooterSizeExpression) && expressionParser.TryParseExpression(this.PlugInSettings.FooterSizeExpression, out string result1))
                        {
                            iFooterSize = this.GetFromObj(result1);
                        }

                        // Max size only matters for barcode positioning, so it is not evaluated
                        // for Fixed.
                        if (this.PlugInSettings.SplitPositioning == SplitPositioning.DynamicFromBarcode && !string.IsNullOrEmpty(this.PlugInSettings.MaxSizeExpression) && expressionParser.TryParseExpression(this.PlugInSettings.MaxSizeExpression, out string result2))
                        {
                            iMaxSize = this.GetFromObj(result2);
                        }
                    }

                    List<IBarcodeToken> barcodeTokenList = null;
                    int scanZoneNumberToUse = 1;
                    // The zone count is SplitZoneCount for Fixed, otherwise the number of barcodes
                    // found. It stays 1 if the page returns no list.
                    if (this.PlugInSettings.SplitPositioning == SplitPositioning.Fixed)
                    {
                        scanZoneNumberToUse = this.PlugInSettings.SplitZoneCount;
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(barcodeRegexFilter))
                        {
                            // With no filter the page's full barcode list is used; otherwise
                            // GetBarcodes narrows it with the expression.
                            barcodeTokenList = e.Page.BarcodeList;
                        }
                        else
                        {
                            barcodeTokenList = e.Page.GetBarcodes(barcodeRegexFilter);
                        }
                        if (barcodeTokenList != null)
                        {
                            scanZoneNumberToUse = barcodeTokenList.Count;
                        }
                    }

                    // Header and footer are removed from the long side before dividing. Example:
                    // HorizontalSplit, height 3000, header 200, footer 100 and two zones leave
                    // 2700, so each zone is 1350 pixels.
                    iLongsideSize = iLongsideSize - (iHeaderSize + iFooterSize);
                    List<ScanToPDFPage> splittedPages = null;
                    // With zero barcodes, or when header plus footer cover the whole long side,
                    // nothing is split and the original page stays.
                    if ((scanZoneNumberToUse > 0) && (iLongsideSize > 0))
                    {
                        int iNextSplitZoneSize = iLongsideSize / scanZoneNumberToUse;

                        // An average zone of two pixels or less stops the split. In barcode mode
                        // this average only gates the split; the real zone sizes come from the
                        // barcode positions.
                        if (iNextSplitZoneSize > 2)
                        {
                            splittedPages = new List<ScanToPDFPage>();
                            // The header page covers the first iHeaderSize pixels of the long side
                            // and gets SplitZoneNo 0. It carries its own flag for whether it goes
                            // into the output document.
                            if (this.PlugInSettings.IncludeHeaderInCapture)
                            {
                                Rectangle srcRectangle = (this.PlugInSettings.PageSplitMode == PageSplitMode.HorizontalSplit ? new Rectangle(0, 0, bmp.Width, iHeaderSize) : new Rectangle(0, 0, iHeaderSize, bmp.Height));
                                Bitmap destBitmap = new Bitmap(srcRectangle.Width, srcRectangle.Height);
                                this.CopyImage(bmp, destBitmap, srcRectangle, srcRectangle);

                                ScanToPDFPage outputPage = new ScanToPDFPage(destBitmap, false);
                                outputPage.ImportFilePath = e.Page.ImportFilePath;
                                outputPage.ImportFilePageNo = e.Page.ImportFilePageNo;
                                outputPage.SplitZoneNo = 0;
                                outputPage.IncludeInOutputDocument = this.PlugInSettings.IncludeHeaderInOutputDocument;

                                splittedPages.Add(outputPage);
                            }

                            if (this.PlugInSettings.SplitPositioning == SplitPositioning.Fixed)
                            {
                                // In Fixed mode every zone has the same size. The source rectangle
                                // starts just after the header and moves one zone further each
                                // pass, so in the example above the zones cover y 200 to 1550 and
                                // 1550 to 2900.
                                Rectangle destRectangle = (this.PlugInSettings.PageSplitMode == PageSplitMode.HorizontalSplit ? new Rectangle(0, 0, bmp.Width, iNextSplitZoneSize) : new Rectangle(0, 0, iNextSplitZoneSize, bmp.Height));
                                Rectangle sourceRectangle_Next = destRectangle;
                                if (this.PlugInSettings.PageSplitMode == PageSplitMode.HorizontalSplit)
                                {
                                    sourceRectangle_Next.Offset(0, iHeaderSize);
                                }
                                else
                                {
                                    sourceRectangle_Next.Offset(iHeaderSize, 0);
                                }
                                for (int i = 0; i < scanZoneNumberToUse; i++)
                                {
                                    Bitmap destBitmap = new Bitmap(destRectangle.Width, destRectangle.Height);

                                    this.CopyImage(bmp, destBitmap, sourceRectangle_Next, destRectangle);

                                    ScanToPDFPage outputPage = new ScanToPDFPage(destBitmap, false);

                                    outputPage.ImportFilePath = e.Page.ImportFilePath;
                                    outputPage.ImportFilePageNo = e.Page.ImportFilePageNo;
                                    outputPage.SplitZoneNo = i;

                                    splittedPages.Add(outputPage);

                                    if (this.PlugInSettings.PageSplitMode == PageSplitMode.HorizontalSplit)
                                    {
                                        sourceRectangle_Next.Offset(0, iNextSplitZoneSize);
                                    }
                                    else
                                    {
                                        sourceRectangle_Next.Offset(iNextSplitZoneSize, 0);
                                    }
                                }

                            }
                            else
                            {
                                // Runs only when barcodes were found. Positions here are absolute
                                // pixel coordinates in the original bitmap, so the header size
                                // does not shift them.
                                if ((barcodeTokenList != null) && (barcodeTokenList.Count > 0))
                                {
                                    List<int> barcodePosList = new List<int>();
                                    for (int i = 0; i < barcodeTokenList.Count; i++)
                                    {
                                        IBarcodeToken barcodeToken = barcodeTokenList[i];
                                        // Barcode coordinates are converted from inches to page
                                        // pixels. Each zone starts SplitOffset pixels before the
                                        // barcode's top (or left) edge, never before 0; for
                                        // example, a barcode at y 820 with offset 10 starts a zone
                                        // at 810.
                                        Rectangle bcBCRectangle = e.Page.PixelFromInchesCoordinates(barcodeToken.Coordinates);
                                        int offsetSplit = 0;
                                        if (this.PlugInSettings.PageSplitMode == PageSplitMode.HorizontalSplit)
                                        {
                                            offsetSplit = bcBCRectangle.Y - this.PlugInSettings.SplitOffset;
                                        }
                                        else
                                        {
                                            offsetSplit = bcBCRectangle.X - this.PlugInSettings.SplitOffset;
                                        }
                                        if (offsetSplit < 0)
                                        {
                                            offsetSplit = 0;
                                        }
                                        barcodePosList.Add(offsetSplit);
                                    }

                                    // The end of the usable area, long side minus footer, closes
                                    // the last zone, so n barcodes give at most n zones.
                                    if (barcodePosList.Count >= 1)
                                    {
                                        int iPosEnd = 0;
                                        if (this.PlugInSettings.PageSplitMode == PageSplitMode.HorizontalSplit)
                                        {
                                            iPosEnd = bmp.Height - iFooterSize;
                                        }
                                        else
                                        {
                                            iPosEnd = bmp.Width - iFooterSize;
                                        }
                                        barcodePosList.Add(iPosEnd);
                                    }
                                    
                                    // Zones run between consecutive entries in list order. A gap
                                    // under two pixels, including a negative one when a later
                                    // barcode lies earlier on the page, produces no page, while
                                    // SplitZoneNo still follows the position index.
                                    for (int i = 0; i < barcodePosList.Count - 1; i++)
                                    {
                                        int iPosBegin = barcodePosList[i];
                                        iNextSplitZoneSize = barcodePosList[i + 1] - iPosBegin;
                                        
                                        if (iNextSplitZoneSize >= 2)
                                        {
                                            // A positive max size trims the zone from its start.
                                            // For example, 1200 pixels to the next barcode with a
                                            // max of 800, starting at 810, keeps rows 810 to 1610.
                                            if (iMaxSize > 0)
                                            {
                                                if (iNextSplitZoneSize > iMaxSize)
                                                {
                                                    iNextSplitZoneSize = iMaxSize;
                                                }
                                            }
                                            
                                            Rectangle destRectangle = (this.PlugInSettings.PageSplitMode == PageSplitMode.HorizontalSplit ? new Rectangle(0, 0, bmp.Width, iNextSplitZoneSize) : new Rectangle(0, 0, iNextSplitZoneSize, bmp.Height));
                                            Rectangle sourceRectangle = (this.PlugInSettings.PageSplitMode == PageSplitMode.HorizontalSplit ? new Rectangle(0, iPosBegin, bmp.Width, iNextSplitZoneSize) : new Rectangle(iPosBegin, 0, iNextSplitZoneSize, bmp.Height));

                                            Bitmap destBitmap = new Bitmap(destRectangle.Width, destRectangle.Height);

                                            this.CopyImage(bmp, destBitmap, sourceRectangle, destRectangle);

                                            ScanToPDFPage outputPage = new ScanToPDFPage(destBitmap, false);

                                            outputPage.ImportFilePath = e.Page.ImportFilePath;
                                            outputPage.ImportFilePageNo = e.Page.ImportFilePageNo;
                                            outputPage.SplitZoneNo = i;

                                            splittedPages.Add(outputPage);
                                        }
                                    }
                                }
                            }

                            // The footer page is cut from the last iFooterSize pixels of the long
                            // side and marked SplitZoneNo 99. Like the header, it carries its own
                            // output flag.
                            if (this.PlugInSettings.IncludeFooterInCapture)
                            {
                                Rectangle sourceRectangle = (this.PlugInSettings.PageSplitMode == PageSplitMode.HorizontalSplit ? new Rectangle(0, bmp.Height - iFooterSize, bmp.Width, iFooterSize) : new Rectangle(bmp.Width - iFooterSize, 0, iFooterSize, bmp.Height));
                                Rectangle destRectangle = (this.PlugInSettings.PageSplitMode == PageSplitMode.HorizontalSplit ? new Rectangle(0, 0, bmp.Width, iFooterSize) : new Rectangle(0, 0, iFooterSize, bmp.Height));
                                
                                Bitmap destBitmap = new Bitmap(sourceRectangle.Width, sourceRectangle.Height);
                                this.CopyImage(bmp, destBitmap, sourceRectangle, destRectangle);

                                ScanToPDFPage outputPage = new ScanToPDFPage(destBitmap, false);
                                outputPage.ImportFilePath = e.Page.ImportFilePath;
                                outputPage.ImportFilePageNo = e.Page.ImportFilePageNo;
                                outputPage.SplitZoneNo = 99;
                                outputPage.IncludeInOutputDocument = this.PlugInSettings.IncludeFooterInOutputDocument;

                                splittedPages.Add(outputPage);
                            }
                        }
                    }

                    // The original page is disposed and replaced only when at least one page was
                    // produced. A split that yields nothing keeps the page as it was.
                    if ((splittedPages != null) && splittedPages.Count > 0)
                    {
                        e.DisposeOfPage();
                        e.OutputPages = splittedPages;
                    }
                }

            }
        }

        /// <summary>
        /// Turns an expression result into an int, returning 0 for anything that is not a plain
        /// integer.
        /// </summary>
        private int GetFromObj(string strToConvert)
        {
            try
            {
                int result;
                if (Int32.TryParse(strToConvert, out result))
                {
                    return result;
                }
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Draws srcRectangle of the source into destRectangle of the target in pixel units. Every
        /// caller passes two rectangles of equal size, so nothing is scaled.
        /// </summary>
        private void CopyImage(Bitmap srcBitmap, Bitmap destBitmap, Rectangle srcRectangle, Rectangle destRectangle)
        {
            using (Graphics graph = Graphics.FromImage(destBitmap))
            {
                graph.DrawImage(srcBitmap, destRectangle, srcRectangle, System.Drawing.GraphicsUnit.Pixel);
            }
        }
        #endregion

        #region *** ReOrderPages ***
        /// <summary>
        /// Rearranges the pages of a separated batch for InterleavePages,
        /// InterleavePagesReverseOrder or Booklet. Any other mode leaves both the document and
        /// JobDoneByPlugIn untouched.
        /// </summary>
        private void ReOrderPages(object sender, DocumentBatchEventArgs e)
        {
            if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
            {
                this.ScanToPDFInstance.WriteLine(this.InternalName, String.Format("ReOrderPages {0}", this.PlugInSettings.AutopageReoderMode));
            }
            if (this.PlugInSettings.AutopageReoderMode == AutopageReoderMode.InterleavePages ||
                this.PlugInSettings.AutopageReoderMode == AutopageReoderMode.InterleavePagesReverseOrder ||
                this.PlugInSettings.AutopageReoderMode == AutopageReoderMode.Booklet)
            {
                ScanToPDF.ScanToPDFDocument documentToReOrder = this.ScanToPDFInstance.CreateEmptyDocument();
                ScanToPDF.ScanToPDFDocument documentProcessed = e.Document;
                // If the event carries no pages, the host's captured pages are cloned and used as
                // the source instead.
                if ((documentProcessed == null) || (documentProcessed.Count == 0))
                {
                    documentProcessed = e.ScanToPDFInstance.CapturedPageCollection.Clone();
                }
                
                int iPageCount = documentProcessed.Count;
                if (iPageCount > 0)
                {
                    if (this.PlugInSettings.AutopageReoderMode == AutopageReoderMode.InterleavePages)
                    {
                        // half rounds up, so the first half holds the extra page. With 5 pages,
                        // half is 3 and the zero-based order becomes 0, 3, 1, 4, 2.
                        int half = iPageCount / 2 + iPageCount % 2;

                        for (int i = 0; i < half; i++)
                        {
                            try
                            {
                                documentToReOrder.Add(documentProcessed[i]);
                                if (half + i < documentProcessed.Count)
                                {
                                    documentToReOrder.Add(documentProcessed[half + i]);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                        if (this.PlugInSettings.AutopageReoderMode == AutopageReoderMode.InterleavePagesReverseOrder)
                    {
                        // The second half is walked from its end. With 5 pages, the zero-based
                        // order becomes 0, 4, 1, 3, 2.
                        int half = iPageCount / 2 + iPageCount % 2;

                        for (int i = 0; i < half; i++)
                        {
                            try
                            {
                                documentToReOrder.Add(documentProcessed[i]);
                                if (iPageCount - i - 1 >= half)
                                {
                                    documentToReOrder.Add(documentProcessed[iPageCount - i - 1]);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                        if (this.PlugInSettings.AutopageReoderMode == AutopageReoderMode.Booklet)
                    {
                        // Booklet order takes even indices forward, then odd indices backward,
                        // then a leftover last page. With 6 pages the zero-based order is 0, 2, 4,
                        // 5, 3, 1; with 7 pages it is the same followed by 6.
                        bool bIsAnOddPageCount = (iPageCount % 2 != 0);

                        for(int i = 0; i < (bIsAnOddPageCount ? iPageCount - 1 : iPageCount); i += 2) //write pages #1 3 5 7 etc...
                        {
                            documentToReOrder.Add(documentProcessed[i]);
                        }

                        int iPageCountToPrint = (bIsAnOddPageCount?iPageCount - 1:iPageCount);
                        if (iPageCountToPrint > 0)
                        {
                            for(int i = iPageCountToPrint - 1; i > 0; i -= 2) //write pages #6 4 2 etc...
                            {
                                documentToReOrder.Add(documentProcessed[i]);
                            }
                        }
                        if (bIsAnOddPageCount)
                        {
                            documentToReOrder.Add(documentProcessed[iPageCount - 1]); //write last page if an odd number of pages...
                        }
                    }
                }
                
                // The reordered pages replace the event document's pages, even when the source was
                // empty, and the event is flagged with JobDoneByPlugIn.
                e.Document.ReplacePages(documentToReOrder);
                e.JobDoneByPlugIn = true;
            }
        }
        #endregion
    }
}
