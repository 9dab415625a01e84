/*
 * Draws document boundaries for the ScanToPDF host as a plugin. Load subscribes six handlers to
 * host events and registers three integer variables, and Unload removes the same six handlers. On
 * a visualisation request, the captured pages are separated into output documents and the
 * thumbnail list is refreshed. Each thumbnail is then painted with a bracket line showing the
 * page's place in its document, plus optional header, footer and page text built from expressions.
 * The page being painted is kept in a field, so variable lookups made during that painting resolve
 * against it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ScanToPDF;
using ScanToPDF.UI;
using Vallator;
using Vallator.Win32;
using Vallator.Parsers;

namespace ScanToPDF.Plugin.DocumentVisualisation
{
    // ********************************************************
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<DocumentVisualisationSettings, DocumentVisualisationSettingsPage, PlugInMain>, IScanToPDFPlugInSettings, ScanToPDF.UI.IPlugIn<DocumentVisualisationSettings>, IScanToPDFPlugIn
    {
        #region Variables

        /// <summary>
        /// These names serve both as the keys registered in the host's variable definitions and as
        /// the names GetVariableValue compares against, case-insensitively.
        /// </summary>
        const string STR_DocumentNumber = "DocumentNumber";
        const string STR_DocumentPageNumber = "DocumentPageNumber";
        const string STR_DocumentIncludedPageCount = "DocumentIncludedPageCount";

        /// <summary>
        /// Set at the start of painting each thumbnail and left in place afterwards.
        /// GetVariableValue falls back to it when a lookup carries no page, so expressions
        /// evaluated while painting see the page being drawn.
        /// </summary>
        ScanToPDFPage currentlyPaintedPage = null;

        #endregion Variables

        #region Constructors and destructors

        // ********************************************************
        /// <summary>
        /// Initializes a new instance of the <see cref="PlugInMain"/> class.
        /// This is the main method executed when the module instantiates
        /// </summary>
        public PlugInMain()
            : base(Assembly.GetExecutingAssembly(), "DocumentVisualisation", "Document Visualisation",
                    0L/* no module dependency */, true,  // This plugin can be profile dependent
                    true // This plugin can be document dependent
                  )
        {
        }

        #endregion Constructors and destructors

        #region Public methods definitions

        // ********************************************************
        /// <summary>
        /// Load this instance.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="plugInLoadEventArgs">Plug in load event arguments.</param>
        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            // The base class runs first, before the settings object is created and the handlers
            // are attached.
            base.Load(sender, plugInLoadEventArgs);

            PlugInSettings = new DocumentVisualisationSettings(this);

            // Each handler attached here is detached in Unload, so any handler added to this list
            // must be removed there too.
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentVisualisation += DocumentVisualisation;
            plugInLoadEventArgs.ScanToPDFInstance.plugInThumbnailListItemPaint += ThumbnailListItemPaint;
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentSaved += DocumentSaved;
            plugInLoadEventArgs.ScanToPDFInstance.plugInEndOfSaveBatch += EndOfSaveBatch;
            plugInLoadEventArgs.ScanToPDFInstance.plugInGetVariableValue += GetVariableValue;

            plugInLoadEventArgs.ScanToPDFInstance.plugInMessage += ProcessApplicationMessage;
            // All three variables are declared as integers and are resolved in GetVariableValue
            // from the page's numbering fields.
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_DocumentNumber] = new VariableDefinition(STR_DocumentNumber, VariableDataType.Integer);
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_DocumentPageNumber] = new VariableDefinition(STR_DocumentPageNumber, VariableDataType.Integer);
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_DocumentIncludedPageCount] = new VariableDefinition(STR_DocumentIncludedPageCount, VariableDataType.Integer);
        }

        // ********************************************************
        /// <summary>
        /// Unload and clean the plugin
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="plugInUnloadEventArgs">Plug in unload event arguments.</param>
        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            base.Unload(sender, plugInUnloadEventArgs);

            // These detachments mirror the six subscriptions in Load.
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentVisualisation -= DocumentVisualisation;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInThumbnailListItemPaint -= ThumbnailListItemPaint;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentSaved -= DocumentSaved;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInEndOfSaveBatch -= EndOfSaveBatch;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetVariableValue -= GetVariableValue;

            plugInUnloadEventArgs.ScanToPDFInstance.plugInMessage -= ProcessApplicationMessage;
        }
        #endregion Public methods definitions

        #region Private methods definitions

        // ********************************************************
        /// <summary>
        /// Allows to modify variable value if built-in is not sufficient.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Get variable value event arguments.</param>
        private void GetVariableValue(object sender, GetVariableValueEventArgs e)
        {
            // A value already supplied by the built-in resolution or another handler is left
            // untouched.
            if (!e.HasValue)
            {
                // A lookup without a page falls back to the thumbnail currently being painted;
                // with neither, no value is given.
                ScanToPDFPage page = e.Page == null ? currentlyPaintedPage : e.Page;
                if (page != null)
                {
                    if (String.Compare(e.VariableName, STR_DocumentNumber, true) == 0)
                    {
                        // A number of zero or below is written to Value but reported as having no
                        // value, so for example a page with DocumentNumberId 0 leaves the variable
                        // unset.
                        e.HasValue = page.DocumentNumberId > 0;
                        e.Value = page.DocumentNumberId;
                    }
                    else if (String.Compare(e.VariableName, STR_DocumentPageNumber, true) == 0)
                    {
                        e.HasValue = page.PageNumberId > 0;
                        e.Value = page.PageNumberId;
                    }
                    else if (String.Compare(e.VariableName, STR_DocumentIncludedPageCount, true) == 0)
                    {
                        // The included page count is reported even when it is zero.
                        e.HasValue = true;
                        e.Value = page.DocumentIncludedPageCount;
                    }
                }
            }
        }

        // ********************************************************
        internal void DocumentVisualisation( object sender, DocumentBatchEventArgs evArgs )
        {
            // An inactive plugin only traces and returns, so no separation or refresh takes place.
            if (!IsActive)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, String.Format("Plugin disabled -> Skip [{1}] ({0})", evArgs.ScanToPDFInstance.DocumentProfile, "DocumentVisualisation"));
                return;
            }

            // The caller's trigger is saved before it is overwritten below, because the status bar
            // step at the end must test the original trigger.
            EventTriggerId savedEventTriggerId = evArgs.EventTriggerId;

            if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                ScanToPDFInstance.WriteLine(InternalName, "Performing separation ahead of Visualisation");
            // Separation runs with the trigger marked as visualisation preparation.
            evArgs.EventTriggerId = EventTriggerId.VisualisationPreparation;
            evArgs.ScanToPDFInstance.SeparateOutputDocuments(evArgs);

            // The thumbnail refresh is handed to the UI through ExecuteUIAction as a delegate; the
            // flags depend on IsActive.
            ScanToPDFInstance.ScanToPDFUI.ExecuteUIAction(delegate
                {
					ScanToPDFInstance.ScanToPDFUI.MainView.RefreshThumbnailList(IsActive ? ScanToPDFPaintDataFlags.ShowMainState | ScanToPDFPaintDataFlags.CurrentPageChanged : ScanToPDFPaintDataFlags.None);
                });


            // When enabled, one OutputPathEventArgs with an empty path is built for each separated
            // output document and passed to PreviewOutputPath.
            if (PlugInSettings.PreviewOutputFileName)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, "PreviewOutputFileName");
                if (evArgs.OutputDocuments != null && evArgs.OutputDocuments.Count > 0)
                {
                    foreach (ScanToPDFDocument doc in evArgs.OutputDocuments)
                    {
                        OutputPathEventArgs outputPathEventArgs = new OutputPathEventArgs(ScanToPDFInstance, doc, String.Empty);
                        ScanToPDFInstance.PreviewOutputPath(this, outputPathEventArgs);
                    }
                }
            }

            // The status bar text is set only when the original trigger was workflow automation.
            if (IsActive
                && savedEventTriggerId == EventTriggerId.Workflow_Automation)
            {
                if (!String.IsNullOrEmpty(PlugInSettings.CaptureCompleteStatusBarExpression))
                {
                    string stringExpressed;
                    // The expression result replaces the status bar message only when expansion
                    // succeeds and yields non-empty text; otherwise the existing message stays.
                    if (evArgs.ScanToPDFInstance.ExpandVariableExpression(PlugInSettings.CaptureCompleteStatusBarExpression, out stringExpressed))
                    {
                        if (!String.IsNullOrEmpty(stringExpressed))
                            evArgs.StatusBarMessage = stringExpressed;
                    }
                }
            }
        }

        // ********************************************************
        /// <summary>
        /// Executed when a document scan job has finished saving the specified output document optionally called multiple times per document job
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">Save input/output event arguments, gets the profile the application is running, and the outputPath that will be used.</param>
        private void DocumentSaved(object sender, DocumentJobEventArgs e)
        {
            // Each call made while the plugin is active decrements the document number on the
            // captured pages once, if that collection exists.
            if (IsActive)
            {
                if (ScanToPDFInstance.CapturedPageCollection != null)
                {
                    ScanToPDFInstance.CapturedPageCollection.DecrementDocumentNumberId();
                }
            }
        }

        // ********************************************************
        /// <summary>
        /// Executed when a document scan job has finished saving a valid output document at document job save batch end
        /// If e.StatusBarMessage is not empty, this message takes the precedence over the one of DocumentHanlder
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">Save input/output event arguments, gets the profile the application is running, and the outputPath that will be used.</param>
        private void EndOfSaveBatch(object sender, EndOfSaveBatchEventArgs e)
        {
            // An empty expression or empty result leaves StatusBarMessage as it was; a non-empty
            // result overrides it.
            if (IsActive)
            {
                if (!String.IsNullOrEmpty(PlugInSettings.EndOfSaveBatchStatusBarExpression))
                {
                    string stringExpressed;
                    if (e.ScanToPDFInstance.ExpandVariableExpression(PlugInSettings.EndOfSaveBatchStatusBarExpression, out stringExpressed))
                    {
                        if (!String.IsNullOrEmpty(stringExpressed))
                        {
                            e.StatusBarMessage = stringExpressed;
                        }
                    }
                }
            }
        }

        // ********************************************************
        private void ThumbnailListItemPaint(object sender, ThumbnailListItemPaintEventArgs e)
        {
            // All drawing happens on the host's Graphics, using the bounds from the item's
            // DrawItemEventArgs.
            if (IsActive)
            {
                Color penColor = PlugInSettings.VisualisationColor;

                var dEvArgs = e.ItemDrawEventArgs as DrawItemEventArgs;

                // The field is updated before the null check, so a thumbnail without a page clears
                // it.
                currentlyPaintedPage = e.ListThumbnailItem.Page;
                if (currentlyPaintedPage != null)
                {
                    // The 2-pixel pen is solid for pages included in the output document and
                    // dotted for excluded ones.
                    using (var pen = new Pen(penColor, 2))
                    {
                        if (!currentlyPaintedPage.IncludeInOutputDocument)
                            pen.DashStyle = DashStyle.Dot;

                        // The line runs 5 pixels inside the left edge. Points ending in n sit at
                        // the top and those ending in s at the bottom, and m points are 7 pixels
                        // inside those ends. r points lie 12 pixels to the right of their m point,
                        // forming the horizontal ticks.
                        int penOffset = dEvArgs.Bounds.Left + 5;
                        Point bn = new Point(penOffset, dEvArgs.Bounds.Top);
                        Point mn = new Point(penOffset, dEvArgs.Bounds.Top + 7);
                        Point rn = new Point(penOffset + 12, mn.Y);
                        Point ms = new Point(penOffset, dEvArgs.Bounds.Bottom - 7);
                        Point rs = new Point(penOffset + 12, ms.Y);
                        Point bs = new Point(penOffset, dEvArgs.Bounds.Bottom);

                        Point[] points = null;
                        // Beginning draws a top tick turning down to the bottom, End draws from
                        // the top down to a bottom tick, BeginningAndEnd draws both ticks, and
                        // Middle draws a straight vertical line. Any other position leaves points
                        // null, so no line is drawn.
                        switch (currentlyPaintedPage.DocumentPagePosition)
                        {
                            case DocumentPagePositions.Beginning:
                                points = new Point[] { rn, mn, bs };
                                break;
                            case DocumentPagePositions.End:
                                points = new Point[] { bn, ms, rs };
                                break;
                            case DocumentPagePositions.BeginningAndEnd:
                                points = new Point[] { rn, mn, ms, rs };
                                break;
                            case DocumentPagePositions.Middle:
                                points = new Point[] { bn, bs };
                                break;
                        }

                        if (points != null)
                        {
                            using (GraphicsPath graphPath = GetRoundedLine(points, 10))
                            {
                                // The smoothing mode is saved and restored so anti-aliasing does
                                // not carry over into the host's later drawing on the same
                                // Graphics.
                                SmoothingMode save = dEvArgs.Graphics.SmoothingMode;
                                dEvArgs.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                                dEvArgs.Graphics.DrawPath(pen, graphPath);
                                dEvArgs.Graphics.SmoothingMode = save;
                            }
                        }

                        // Text starts 2 pixels past the tick end (penOffset + 14) and fills the
                        // rest of the item to its right and bottom edges.
                        Point textPosn = new Point(penOffset + 12 + 2, dEvArgs.Bounds.Top);
                        Rectangle rect = new Rectangle(textPosn, new Size(dEvArgs.Bounds.Right - textPosn.X, dEvArgs.Bounds.Bottom - textPosn.Y));

                        // The document header is placed at the top of the text rectangle, and only
                        // on the first page of a document.
                        if (currentlyPaintedPage.DocumentPagePosition == DocumentPagePositions.Beginning
                            || currentlyPaintedPage.DocumentPagePosition == DocumentPagePositions.BeginningAndEnd)
                        {
                            if (!String.IsNullOrEmpty(PlugInSettings.DocumentHeaderExpression))
                            {
                                // Document-level text is evaluated against the separated document
                                // that contains this page, which may be null.
                                DisplayHdrFtrString(e, dEvArgs, GetContextualDocument(e.ListThumbnailItem.Page), null,
                                    PlugInSettings.DocumentHeaderExpression, rect, PlugInSettings.DocumentHeaderExpressionColor, StringAlignment.Near);
                            }
                        }
                        // The document footer is placed at the bottom of the rectangle, and only
                        // on a document's last page.
                        if (currentlyPaintedPage.DocumentPagePosition == DocumentPagePositions.End
                            || currentlyPaintedPage.DocumentPagePosition == DocumentPagePositions.BeginningAndEnd)
                        {
                            if (!String.IsNullOrEmpty(PlugInSettings.DocumentFooterExpression))
                            {
                                DisplayHdrFtrString(e, dEvArgs, GetContextualDocument(e.ListThumbnailItem.Page), null,
                                    PlugInSettings.DocumentFooterExpression, rect, PlugInSettings.DocumentFooterExpressionColor, StringAlignment.Far);
                            }
                        }

                        // Page text is drawn on every page with a defined position, vertically
                        // centred, and evaluated with the page as context rather than the
                        // document.
                        if (currentlyPaintedPage.DocumentPagePosition != DocumentPagePositions.Undefined)
                        {
                            if (!String.IsNullOrEmpty(PlugInSettings.PageFooterExpression))
                            {
                                DisplayHdrFtrString(e, dEvArgs, null, e.ListThumbnailItem.Page,
                                    PlugInSettings.PageFooterExpression, rect, PlugInSettings.PageExpressionColor, StringAlignment.Center);
                            }
                        }
                    }
                }
            }
        }

        // ********************************************************
        ScanToPDFDocument GetContextualDocument(ScanToPDFPage scanToPDFPage)
        {
            // Returns the first separated document that contains the page, or null when there are
            // no separated documents or none holds it.
            var separatedDocs = ScanToPDFInstance.SeparatedOutputDocuments;
            if (separatedDocs != null && separatedDocs.Count > 0)
            {
                foreach (var doc in separatedDocs)
                {
                    if (doc.Contains(scanToPDFPage))
                        return doc;
                }
            }

            return null;
        }

        // ********************************************************
        void DisplayHdrFtrString(ThumbnailListItemPaintEventArgs e, DrawItemEventArgs dEvArgs, ScanToPDFDocument contextualDocument, ScanToPDFPage contextualPage, string expression, Rectangle rect, Color color, StringAlignment align)
        {
            ExpressionParser exprParser = null;
            // With a page context, the parser also receives the painted item's page variables as
            // an extra value collection; otherwise the default parser is used.
            if (contextualPage != null)
            {
                exprParser = e.ScanToPDFInstance.GetExpressionParser(expression, new List<IScanToPDFValueCollection> { e.ListThumbnailItem.Page.Variables });
                exprParser.ContextualPage = contextualPage;
            }
            else
                exprParser = e.ScanToPDFInstance.GetExpressionParser(expression);

            if (exprParser != null)
            {
                exprParser.ContextualDocument = contextualDocument;
                // Null variable values become empty text, so a missing value does not stop the
                // whole expression from rendering.
                exprParser.DefaultNullValuesToEmpty = true;

                string msg;
                if (exprParser.TryParseExpression(out msg))
                {
                    if (!String.IsNullOrEmpty(msg))
                    {
                        // The two-character sequence backslash-n in the result becomes a real line
                        // break, which lets a single setting produce multi-line text.
                        msg = msg.Replace("\\n", "\n");

                        // GenericTypographic is cloned so the alignment changes apply only to this
                        // copy, and the using block disposes both the copy and the brush.
                        using (var stringBrush = new SolidBrush(color))
                        using (var format = (StringFormat)StringFormat.GenericTypographic.Clone())
                        {
                            // Horizontal alignment is always left; the align argument only sets
                            // the vertical placement (top, centre or bottom).
                            format.Alignment = StringAlignment.Near;
                            format.LineAlignment = align;

                            dEvArgs.Graphics.DrawString(msg, dEvArgs.Font, stringBrush, rect, format);
                        }
                    }
                }
            }
        }

        // ********************************************************
        GraphicsPath GetRoundedLine(Point[] points, int cornerRadius)
        {
            // Builds a polyline with rounded corners. Each segment is shortened by cornerRadius at
            // every end that meets another segment, and a Bezier joins the shortened ends. Trace
            // for Beginning with Left 0, Top 0, Bottom 100: rn(17,7), mn(5,7), bs(5,100). The
            // first line runs (17,7)-(15,7). The curve runs (15,7)-(5,17) with control points
            // (10,7) and (5,12). The last line runs (5,17)-(5,100).
            GraphicsPath outline = new GraphicsPath();
            Point shortenedStart = Point.Empty;
            for (int pointIndex = 1; pointIndex < points.Length; pointIndex++)
            {
                Point startPoint = points[pointIndex - 1];
                Point endPoint = points[pointIndex];

                // From the second segment on, the start is pulled back by cornerRadius toward the
                // segment's end. The original corner is moved half a radius (integer division, 5
                // for 10) toward each shortened end to give the two control points.
                if (pointIndex > 1)
                {
                    Point tempStart = startPoint;
                    LengthenLine(endPoint, ref startPoint, -cornerRadius);

                    Point ctrlPoint1 = tempStart;
                    Point ctrlPoint2 = tempStart;
                    LengthenLine(shortenedStart, ref ctrlPoint1, -cornerRadius / 2);
                    LengthenLine(startPoint, ref ctrlPoint2, -cornerRadius / 2);

                    outline.AddBezier(shortenedStart, ctrlPoint1, ctrlPoint2, startPoint);
                }

                // Only segments that have a following segment lose length at their end; the path's
                // last end point stays where it was.
                if (pointIndex + 1 < points.Length)
                    LengthenLine(startPoint, ref endPoint, -cornerRadius);

                outline.AddLine(startPoint, endPoint);

                // The possibly shortened end is kept as the start of the next corner curve.
                shortenedStart = endPoint;
            }

            return outline;
        }

        // ********************************************************
        void LengthenLine(Point startPoint, ref Point endPoint, int pixelCount)
        {
            // With identical points there is no direction, so the end point is left unchanged.
            if (startPoint.Equals(endPoint))
                return; // Avoid division by zero!

            // First, we see what sort of triangle we have between the two points: 
            double deltaX = endPoint.X - startPoint.X;
            // Moves endPoint along the line from startPoint by pixelCount pixels; a negative count
            // shortens the line, for example by 10 at each corner in GetRoundedLine.
            double deltaY = endPoint.Y - startPoint.Y;

            // If deltaX or deltaY is zero, we have to handle it specially: 
            if (deltaX == 0)
            {
                // On a vertical line the step is applied along Y, in the direction pointing away
                // from startPoint. For example, start (5,100), end (5,7) and count -10 give end
                // (5,17).
                if (endPoint.Y < startPoint.Y)
                    endPoint.Y -= pixelCount;
                else
                    endPoint.Y += pixelCount;

                return;
            }

            if (deltaY == 0)
            {
                if (endPoint.X < startPoint.X)
                    endPoint.X -= pixelCount;
                else
                    endPoint.X += pixelCount;

                return;
            }

            //     (+)
            // y  .|   B  o-----o ending point
            //    .|    ##(255)#
            //     |   #     # #
            //     |  # theta# #
            //     | #         # # a = deltaY
            //     |#           ##
            //  0  +---------------
            //    (+)     b = deltaX 0    x

            double hypotenuse = Math.Sqrt(deltaX * deltaX + deltaY * deltaY);

            // Since b = hypotenuse * cos(theta) and a = hypotenuse * sin(theta)
            // we find cos(theta) = deltaX / hypotenuse and sin(theta) = deltaY / hypotenuse

            // p = deltaX * (hypotenuse + pixelCount) / hypotenuse
            //     and q = deltaY * (hypotenuse + pixelCount) / hypotenuse

            double mult1 = (hypotenuse + pixelCount) / hypotenuse;
            // Both deltas are scaled by the new length over the old. For example, start (0,0), end
            // (3,4) and count -1 give hypotenuse 5 and factor 0.8, so the deltas become 2.4 and
            // 3.2, which round to an end of (2,3).
            deltaX *= mult1;
            deltaY *= mult1;

            // Then we determine the ending position by simply adding this to the original values.
            endPoint.X = startPoint.X + Convert.ToInt32(deltaX);
            endPoint.Y = startPoint.Y + Convert.ToInt32(deltaY);
        }

        // ********************************************************
        /// <summary>
        /// External application message process entry point
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Message data event arguments.</param>
        private void ProcessApplicationMessage(object sender, MessageEventArgs e)
        {
            // Only the exact name RefreshVisualisation is handled; other messages are ignored. It
            // reruns the visualisation over the captured pages with a newly built
            // DocumentBatchEventArgs.
            switch (e.MessageName)
            {
                case "RefreshVisualisation":
                    DocumentVisualisation(this, new DocumentBatchEventArgs(ScanToPDFInstance, ScanToPDFInstance.CapturedPageCollection));
                    break;
            }
        }

        #endregion Private methods definitions

        #region IPlugIn<DocumentVisualisationSettings> Members

        // ********************************************************
        IScanToPDF ScanToPDF.UI.IPlugIn<DocumentVisualisationSettings>.ScanToPDFInstance
        {
            // These explicit interface members forward to the base class members of the same name,
            // exposing them through the settings UI interface.
            get { return ScanToPDFInstance; }
        }

        // ********************************************************
        DocumentVisualisationSettings ScanToPDF.UI.IPlugIn<DocumentVisualisationSettings>.PlugInSettings
        {
            get { return PlugInSettings; }
        }

        // ********************************************************
        string ScanToPDF.UI.IPlugIn<DocumentVisualisationSettings>.PlugInDataFolder
        {
            get { return PlugInDataFolder; }
        }

        // ********************************************************
        bool ScanToPDF.UI.IPlugIn<DocumentVisualisationSettings>.CanBeDocumentDependent
        {
            get { return CanBeDocumentDependent; }
        }

        // ********************************************************
        bool ScanToPDF.UI.IPlugIn<DocumentVisualisationSettings>.IsDocumentProfileDependent
        {
            get { return IsDocumentProfileDependent; }
            set { IsDocumentProfileDependent = value; }
        }

        // ********************************************************
        Stream ScanToPDF.UI.IPlugIn<DocumentVisualisationSettings>.HelpTableResourceStream
        {
            get { return HelpTableResourceStream; }
        }

        // ********************************************************
        void ScanToPDF.UI.IPlugIn<DocumentVisualisationSettings>.ChangeGlobalFlag(bool isDocumentProfileDependent)
        {
            ChangeGlobalFlag(isDocumentProfileDependent);
        }

        #endregion // IPlugIn<DocumentVisualisationSettings> Members
    }

    // ********************************************************
    class VariablesHolder : List<ScanToPDFVariable>, IScanToPDFValueCollection
    {
        #region constructor and destructor
        public VariablesHolder()
        {
        }

        /// <summary>
        /// Each source variable is copied through the ScanToPDFVariable constructor and added
        /// through Assign. Variables with a null value are therefore skipped, and a later duplicate
        /// name replaces the earlier entry.
        /// </summary>
        public VariablesHolder(VariablesHolder promotedVariables)
        {
            if (promotedVariables != null)
            {
                foreach (var variable in promotedVariables)
                    Assign(new ScanToPDFVariable(variable));
            }
        }
        #endregion

        #region IScanToPDFValueCollection
        object IScanToPDFValueCollection.Read(string varName)
        {
            // A name that is not found reads as null.
            int varIndex = GetVarIndex(varName);
            if (varIndex >= 0)
                return this[varIndex].Value;
            return null;
        }

        // ********************************************************
        internal int GetVarIndex(string varName)
        {
            // The scan is linear and uses case-sensitive equality, and it returns the first match
            // or -1.
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Name == varName)
                    return i;
            }
            return -1;
        }

        // ********************************************************
        List<string> IScanToPDFValueCollection.VariableNameList
        {
            // A new list is built on each access, in stored order, so callers can change it
            // without affecting the holder.
            get
            {
                var variableNameList = new List<string>();
                foreach (var variable in this)
                {
                    variableNameList.Add(variable.Name);
                }
                return variableNameList;
            }
        }
        #endregion IScanToPDFValueCollection

        // ********************************************************
        internal void Assign(ScanToPDFVariable var)
        {
            // A null variable or one without a name is ignored. For a name already present, a null
            // value removes the entry and any other value replaces it. For a new name, the
            // variable is added only when its value is not null.
            if (var != null && !String.IsNullOrEmpty(var.Name))
            {
                int varIndex = GetVarIndex(var.Name);
                if (varIndex >= 0)
                {
                    if (var.Value == null)
                        RemoveAt(varIndex);
                    else
                        this[varIndex] = var;
                }
                else
                {
                    if (var.Value != null)
                        Add(var);
                }
            }
        }
    }
}
