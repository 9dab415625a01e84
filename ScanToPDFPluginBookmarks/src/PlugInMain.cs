/*
 * Builds the outline of a produced PDF from script functions evaluated while pages are scanned.
 * SetBookmarkForCurrentPageIf and CreateParentBookmarkIf queue BookmarkToken records tagged with
 * the current page. When that page is done, each matching token is resolved along its path into
 * nested PDFBookmark nodes, matched by case-insensitive title, and pages without tokens can get
 * auto-numbered bookmarks instead. New nodes are first titled with their path segment while the
 * token's evaluated text is kept in a side map; that map drives sorting and the rename at the end
 * of the document. Before pages are appended to an existing output document, the first positional
 * token is looked up in that document's outline to choose where the new pages go.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using O2S.Components.PDF4NET;
using O2S.Components.PDF4NET.Actions;
using O2S.Components.PDF4NET.Graphics;
using Vallator;
using Vallator.Parsers;
using Vallator.ToolKit.PDF;
using ScanToPDF;
using ScanToPDF.Core;

namespace ScanToPDF.Plugin.Bookmarks
{
    /// <summary>
    /// Chooses the sort key used by SortBookmarksRecursively: PathTitle compares the bookmark
    /// titles as they stand before renaming, which are path segments for created nodes, and every
    /// other value compares the text recorded in BookmarkTitles.
    /// </summary>
    public enum BookmarkSortMode
    {
        None,
        PathTitle,
        Caption
    }

    /// <summary>
    /// Load attaches the handlers and Unload detaches them. Per-document state lives in the fields
    /// below: part of it is reset at StartDocument, and the token list and title map are cleared
    /// only when a save batch completes.
    /// </summary>
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<BookmarkSettings, BookmarkSettingsPage, PlugInMain>, ScanToPDF.UI.IPlugIn<BookmarkSettings>
    {
        #region public consts
        /// <summary>
        /// Name of the variable that carries the running count into the auto-create title
        /// expression in the PageDone branch.
        /// </summary>
        public const string STR_AutoCreateCountVarname = "Count";
        public const string STR_CreateParentBookmarkIf = "CreateParentBookmarkIf";
        public const string STR_SetBookmarkForCurrentPageIf = "SetBookmarkForCurrentPageIf";
        public const string STR_GetBookmarkIncrement = "GetBookmarkIncrement";
        public const string STR_GetUniqueBookmarkId = "GetUniqueBookmarkId";
        /// <summary>
        /// Registered as numeric in Load and filled with the page number whenever a token's text is
        /// evaluated in GetBookmarksForCurrentPage.
        /// </summary>
        private const string STR_PageNumber = "PageNumber";
        #endregion

        #region private fields
        /// <summary>
        /// Tokens queued by EvaluateFunction. They are matched to pages by reference in
        /// GetBookmarksForCurrentPage and are not removed after use; the list is emptied only by
        /// EndOfSaveBatch.
        /// </summary>
        private List<BookmarkToken> DynamicBookmarks;
        /// <summary>
        /// Maps each bookmark resolved from a token to that token's evaluated text. A later token
        /// that resolves to the same bookmark overwrites the entry, and the last text wins in the
        /// final rename.
        /// </summary>
        private Dictionary<PDFBookmark, string> BookmarkTitles;
        /// <summary>
        /// Named counters read and bumped by GetBookmarkIncrement; replaced with an empty
        /// collection at every StartDocument, so the counts restart per document.
        /// </summary>
        private ScanToPDFVariableCollection Increments;

        #endregion

        #region public constructors
        public PlugInMain():base(Assembly.GetExecutingAssembly(), "Bookmarks", "Bookmarks", ScanToPDFModule.ScanToPDFModuleID.PlugIn, true, false) 
        {

        }
        #endregion

        #region private mutable fields
        /// <summary>
        /// These are static, so every instance of the class shares them. lastBookmark is the
        /// bookmark most recently resolved from a token and becomes the parent of auto-created
        /// bookmarks; count numbers those auto-created bookmarks since lastBookmark last changed.
        /// </summary>
        static PDFBookmark lastBookmark;
        static int count;
        #endregion

        #region public methods
        /// <summary>
        /// The collections must be created here, before any handler can fire, because every handler
        /// dereferences them without checking for null.
        /// </summary>
        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            base.Load(sender, plugInLoadEventArgs);

            this.PlugInSettings = new BookmarkSettings(this);
            this.DynamicBookmarks = new List<BookmarkToken>();
            this.BookmarkTitles = new Dictionary<PDFBookmark, string>();
            this.Increments = new ScanToPDFVariableCollection();
            // These four subscriptions are the plug-in's only entry points during production;
            // Unload removes exactly these four.
            plugInLoadEventArgs.ScanToPDFInstance.plugInEvaluateFunction += EvaluateFunction;
            plugInLoadEventArgs.ScanToPDFInstance.plugInPDFPageBookmarking += PDFPageBookmarks;
            plugInLoadEventArgs.ScanToPDFInstance.plugInResolveAppendSituation += DecideOnAppendChoice;
            plugInLoadEventArgs.ScanToPDFInstance.plugInEndOfSaveBatch += EndOfSaveBatch;
            // The upper figure passed for each function matches the highest parameter index
            // EvaluateFunction reads for it: 7 for CreateParentBookmarkIf and 8 for
            // SetBookmarkForCurrentPageIf, which additionally reads an area.
            plugInLoadEventArgs.ScanToPDFInstance.FunctionDefinitions.Add(STR_CreateParentBookmarkIf, new FunctionDefinition(STR_CreateParentBookmarkIf, 2, 7));
            plugInLoadEventArgs.ScanToPDFInstance.FunctionDefinitions.Add(STR_SetBookmarkForCurrentPageIf, new FunctionDefinition(STR_SetBookmarkForCurrentPageIf, 2, 8));
            plugInLoadEventArgs.ScanToPDFInstance.FunctionDefinitions.Add(STR_GetBookmarkIncrement, new FunctionDefinition(STR_GetBookmarkIncrement, 2, 2));
            plugInLoadEventArgs.ScanToPDFInstance.FunctionDefinitions.Add(STR_GetUniqueBookmarkId, new FunctionDefinition(STR_GetUniqueBookmarkId, 0, 0));
            // Assigned through the indexer, so a second Load replaces the definition instead of
            // adding another.
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_PageNumber] = new VariableDefinition(STR_PageNumber, VariableDataType.NumericData);

        }

        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            base.Unload(sender, plugInUnloadEventArgs);

            plugInUnloadEventArgs.ScanToPDFInstance.plugInEvaluateFunction -= EvaluateFunction;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInPDFPageBookmarking -= PDFPageBookmarks;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInResolveAppendSituation -= DecideOnAppendChoice;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInEndOfSaveBatch -= EndOfSaveBatch;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Tokens and titles survive across documents of the same batch and are dropped only once
        /// the batch reports completion.
        /// </summary>
        private void EndOfSaveBatch(object sender, EndOfSaveBatchEventArgs e)
        {
            if (e.Complete)
            {
                this.BookmarkTitles.Clear();
                this.DynamicBookmarks.Clear();
            }
        }

        /// <summary>
        /// Dispatches on the function name compared case-insensitively; parameters are fetched by
        /// 1-based position. Each conversion below swallows its exceptions, so a bad argument falls
        /// back to its default instead of failing the evaluation.
        /// </summary>
        private void EvaluateFunction(object sender, EvaluateFunctionEventArgs e)
        {
            if (string.Compare(e.FunctionName, STR_SetBookmarkForCurrentPageIf, true) == 0 || string.Compare(e.FunctionName, STR_CreateParentBookmarkIf, true) == 0)
            {
                var isBookmarkForCurrentPageIf = string.Compare(e.FunctionName, STR_SetBookmarkForCurrentPageIf, true) == 0;
                
                // A non-bool condition is passed through Convert.ToBoolean, so "true" or a
                // non-zero number counts as true. A value that cannot be converted leaves false.
                var condition = false;
                var objectCondition = e.FunctionParameters.GetParameter(1);
                if (objectCondition is bool)
                    condition = (bool)(objectCondition);
                else
                    try
                    {
                        condition = Convert.ToBoolean(objectCondition);
                    }
                    catch { }
                if (((ITracer)this.ScanToPDFInstance).TraceSwitch.TraceVerbose)
                {
                    ((ITracer)this.ScanToPDFInstance).WriteLine(this.InternalName, $"{e.FunctionName} with condition is {condition}");
                }
                // A false condition queues nothing, so the page gets no bookmark from this call.
                if (!condition)
                {
                    return;
                }

                string text;
                var path = e.FunctionParameters.GetStringParameter(2);
                text = e.FunctionParameters.GetStringParameter(3);
                // Without an explicit title, the last element of the path, as given by BPath.Name,
                // becomes the text.
                if (text == null && path != null)
                {
                    var bpath = new BPath(path);

                    if (bpath != null)
                        text = bpath.Name;
                }

                if (((ITracer)this.ScanToPDFInstance).TraceSwitch.TraceVerbose)
                {
                    ((ITracer)this.ScanToPDFInstance).WriteLine(this.InternalName, $"Path={path} Title={text}");
                }

                // A positional token is the one DecideOnAppendChoice uses to choose an insertion
                // point. Such a token is skipped later if a bookmark with its path already exists.
                var positionalFlag = false;
                var objectPositionalFlag = e.FunctionParameters.GetParameter(4);
                try
                {
                    positionalFlag = Convert.ToBoolean(objectPositionalFlag);
                }
                catch { }

                var textColor = this.PlugInSettings.DefaultColor; // default color

                var objectTextColor = e.FunctionParameters.GetParameter(5);
                // Only an actual Color object overrides the settings default; strings or other
                // values are ignored.
                if (objectTextColor != null && objectTextColor is Color)
                {
                    textColor = (Color)objectTextColor;
                }
                var fontStyle = this.PlugInSettings.DefaultBookmarkDisplayStyle; // default fontstyle
                var objectFontStyle = e.FunctionParameters.GetStringParameter(6);
                // Enum.Parse is called without ignoreCase, so the style name must match a
                // PDFBookmarkDisplayStyle member exactly, or the default stays.
                if (!string.IsNullOrEmpty(objectFontStyle))
                {
                    try
                    {
                        fontStyle = (PDFBookmarkDisplayStyle)Enum.Parse(typeof(PDFBookmarkDisplayStyle), objectFontStyle);
                    }
                    catch
                    {
                    }
                }

                var expanded = this.PlugInSettings.DefaultExpandedState;
                var objectExpanded = e.FunctionParameters.GetParameter(7);
                if (objectExpanded != null)
                {
                    try
                    {
                        expanded = Convert.ToBoolean(objectExpanded);
                    }
                    catch { }
                }

                // Only SetBookmarkForCurrentPageIf produces a token that points to a page and
                // reads an area. CreateParentBookmarkIf yields a node with no GoTo action, and its
                // area stays empty.
                var area = RectangleF.Empty;
                var pointsToAPage = isBookmarkForCurrentPageIf;
                if (isBookmarkForCurrentPageIf)
                {
                    var objectArea = e.FunctionParameters.GetParameter(8);
                    if (objectArea != null && objectArea is RectangleF?)
                    {
                        var nullableArea = (RectangleF?)objectArea;
                        if (nullableArea.HasValue)
                        {
                            area = nullableArea.Value;
                        }
                    }
                }

                if (((ITracer)this.ScanToPDFInstance).TraceSwitch.TraceVerbose)
                {
                    ((ITracer)this.ScanToPDFInstance).WriteLine(this.InternalName, $"{e.FunctionName} with path = {path}");
                }

                // The current page is recorded on the token; GetBookmarksForCurrentPage later
                // selects tokens whose DestinationPage is the page being finished.
                var bookmark = new BookmarkToken(pointsToAPage, text, path, textColor, fontStyle, expanded, true, area, positionalFlag, e.CurrentPage);
                this.DynamicBookmarks.Add(bookmark);
                return;
            }
            // Returns the named counter, optionally bumping it first. With no parameters, the
            // counter "_main_" is read without increment.
            if (string.Compare(e.FunctionName, STR_GetBookmarkIncrement, true) == 0)
            {
                var literal = "_main_";
                var inc = false;
                if (e.FunctionParameters.Count > 0)
                {
                    literal = (string)e.FunctionParameters.GetStringParameter(1);
                    try
                    {
                        inc = Convert.ToBoolean(e.FunctionParameters.GetParameter(2));
                    }
                    catch { }
                }
                // A counter never written, or holding a non-int, reads as 0 because the cast
                // failure is swallowed.
                var count = 0;
                try
                {
                    count = (int)this.Increments.Read(literal);
                }
                catch { }

                // The counter is incremented before it is returned. For example, ("Part", true)
                // returns 1 and then 2 on the next call, while ("Part", false) returns the current
                // value unchanged.
                if (inc)
                {
                    count++;
                    this.Increments.Write(literal, count);
                }
                e.Value = count;
                e.HasValue = true;
            }

            if (string.Compare(e.FunctionName, STR_GetUniqueBookmarkId, true) == 0)
            {
                // Multiplies (byte + 1) over the 16 GUID bytes. Each factor is between 1 and 256,
                // so the product overflows a long and wraps under default unchecked arithmetic.
                long id = 1;
                foreach (byte b in Guid.NewGuid().ToByteArray())
                {
                    id *= ((int)b + 1);
                }
                // The current tick count is subtracted. The "x" format prints a negative long as
                // its 16-digit two's-complement hex form.
                e.Value = string.Format("{0:x}", id - DateTime.Now.Ticks);
                e.HasValue = true;
            }
        }

        /// <summary>
        /// Collects the tokens queued for the page in e and prepares each one, finishing its text
        /// and choosing the PDF page the bookmark should target.
        /// </summary>
        private List<BookmarkToken> GetBookmarksForCurrentPage(BookmarkingEventArgs e)
        {
            var list = new List<BookmarkToken>();
            foreach (var bookmarkToken in this.DynamicBookmarks)
            {
                if (bookmarkToken.DestinationPage == e.Page)
                {
                    // A token can hide its source page from the output; the bookmark then moves to
                    // the following page.
                    if (!bookmarkToken.IncludePageInOutputDocument)
                        e.Page.IncludeInOutputDocument = false;

                    // A positional token whose path GetInsertPageNumberCorrespondingToToken
                    // already found in the existing outline is dropped here, so no duplicate
                    // bookmark is made.
                    if (bookmarkToken.PositionalFlag == false || bookmarkToken.AlreadyInSourceFile == false)
                    {
                        // Pages without a produced PDFPage are skipped, so the target is the first
                        // later page that actually exists in the output. It may be null if none
                        // follows.
                        var bookmarkPage = e.Page.IncludeInOutputDocument ? e.Page : e.Document.GetNextPage(e.Page);

                        while (bookmarkPage != null && bookmarkPage.PDFPage == null)
                            bookmarkPage = e.Document.GetNextPage(bookmarkPage);

                        // The token text is treated as an expression in which PageNumber is this
                        // page's number, evaluated with the target page as context.
                        var pageNumberVariable = new ScanToPDFVariable(STR_PageNumber, e.PageNumber);

                        var variables = new ScanToPDFVariableCollection
                        {
                            { pageNumberVariable.Name, pageNumberVariable }
                        };

                        var expressionParser = this.ScanToPDFInstance.GetExpressionParser(bookmarkToken.Text, variables);
                        expressionParser.ContextualPage = bookmarkPage;
                        // If parsing fails, the raw text stays. Because the token itself is
                        // changed, its text is already evaluated if the same token is matched
                        // again.
                        if (expressionParser.TryParseExpression(out string parsedText))
                            bookmarkToken.Text = parsedText;

                        // A null PDFPage here means FindOrCreateBookmark creates the bookmark
                        // without a GoTo action.
                        bookmarkToken.PDFPage = bookmarkPage == null ? null : bookmarkPage.PDFPage;
                        list.Add(bookmarkToken);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Searches the existing outline for where the token's path belongs. It returns the
        /// zero-based index of the output page targeted by the bookmark that would follow the
        /// token, -1 when nothing on the path matches at all, and -2 when a place was found but it
        /// resolves to no page in the output.
        /// </summary>
        private int GetInsertPageNumberCorrespondingToToken(PDFBookmarkCollection bookmarkCollection, PDFProducer pdfProducer, BookmarkToken token, int recursionLevel)
        {
            using (var iter = bookmarkCollection.GetEnumerator())
            {
                while (iter.MoveNext())
                {
                    var bookmark = iter.Current;
                    var path = GetPathFromBookmark(bookmark);
                    // At the level of the token's parent, this branch is the case-insensitive
                    // prefix of the token path, so the token would be one of its children.
                    if (recursionLevel == (token.Level - 1) && path.Length <= token.Path.Length && string.Compare(path, token.Path.Substring(0, path.Length), true) == 0)
                    {
                        PDFBookmark gotoBookmark = null;
                        if (bookmark.Bookmarks.Count > 0)
                        {
                            foreach (var child in bookmark.Bookmarks)
                            {
                                // An exact path match only marks the token as already present;
                                // with sorting enabled, the first child that compares greater
                                // becomes the successor.
                                var result = string.Compare(GetPathFromBookmark(child), token.Path, true);
                                if (result == 0)
                                    token.AlreadyInSourceFile = true; // there might as well already be a bookmark with the same title !!
                                else if (result > 0 && this.PlugInSettings.SortedBookmarks)
                                {
                                    gotoBookmark = child;
                                    break;
                                }
                            }
                        }
                        if (gotoBookmark == null)
                        {
                            // the destination is the next following bookmark that points to a page
                            gotoBookmark = IterateUntilNextValidGotoBookmark(iter);
                        }
                        // Null or a bookmark without a page-bound GoTo action yields -2 here.
                        return GetPageNumberFromBookmark(pdfProducer, gotoBookmark);
                    }
                    // The token lies deeper under this branch, so the search recurses. If nothing
                    // deeper matches (-1), the next page-bound bookmark after this branch supplies
                    // the page.
                    if (recursionLevel <= (token.Level - 1) && bookmark.Bookmarks.Count > 0 && (path.Length + 1) < token.Path.Length &&
                        string.Compare(path + Path.DirectorySeparatorChar, token.Path.Substring(0, path.Length + 1), true) == 0)
                    {
                        int pageNumber = GetInsertPageNumberCorrespondingToToken(bookmark.Bookmarks, pdfProducer, token, recursionLevel + 1);
                        if (pageNumber == -1)
                        {
                            var destinationPage = IterateUntilNextValidGotoBookmark(iter);
                            pageNumber = GetPageNumberFromBookmark(pdfProducer, destinationPage);
                        }
                        return pageNumber;
                    }
                    else
                    {
                        // With sorting on, a branch whose prefix compares greater than the token's
                        // ends the search at this point, using the next page-bound bookmark that
                        // follows it.
                        if (recursionLevel <= (token.Level - 1) && bookmark.Bookmarks.Count > 0 && (path.Length + 1) < token.Path.Length &&
                            this.PlugInSettings.SortedBookmarks && 0 < string.Compare(path + Path.DirectorySeparatorChar, token.Path.Substring(0, path.Length + 1), true))
                        {
                            var destinationPage = IterateUntilNextValidGotoBookmark(iter);
                            return GetPageNumberFromBookmark(pdfProducer, destinationPage);
                        }
                    }
                }
            }
            // Reached only when no bookmark at this level relates to the token path.
            return -1;
        }

        /// <summary>
        /// Advances the given enumerator past the current item and returns the first later sibling
        /// with a GoTo action. It looks into each sibling's children depth-first before moving on,
        /// and returns null when the collection runs out.
        /// </summary>
        private PDFBookmark IterateUntilNextValidGotoBookmark(IEnumerator<PDFBookmark> iter)
        {
            while (iter.MoveNext())
            {
                if (iter.Current != null && iter.Current.Action != null && iter.Current.Action is PDFGoToAction)
                    return iter.Current;

                if (iter.Current.Bookmarks.Count > 0)
                {
                    using (var iter1 = iter.Current.Bookmarks.GetEnumerator())
                    {
                        var found = IterateUntilNextValidGotoBookmark(iter1);
                        if (found != null)
                            return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps -1 reserved for "not found in outline" by mapping every failure, including a
        /// target page missing from the output document, to -2.
        /// </summary>
        private int GetPageNumberFromBookmark(PDFProducer pdfProducer, PDFBookmark bookmark)
        {
            int pageNumber = -2;
            if (bookmark != null && bookmark.Action != null && bookmark.Action is PDFGoToAction)
            {
                var pdfPage = (bookmark.Action as PDFGoToAction).Destination.Page;

                if (pdfPage != null)
                {
                    pageNumber = pdfProducer.outputPDFDoc.Pages.IndexOf(pdfPage);
                    if (pageNumber == -1)
                        pageNumber = -2;
                }
            }
            return pageNumber;
        }

        /// <summary>
        /// Builds the full path from the root, each title preceded by the platform directory
        /// separator; for example, B under A gives \A\B on Windows. Token paths must use the same
        /// form to compare equal.
        /// </summary>
        private string GetPathFromBookmark(PDFBookmark bookmark)
        {
            var path = Path.DirectorySeparatorChar + bookmark.Title;
            while (bookmark.Parent != null)
            {
                bookmark = bookmark.Parent;
                path = Path.DirectorySeparatorChar + bookmark.Title + path;
            }
            return path;
        }

        /// <summary>
        /// Returns the bookmark for the token's full path, creating any missing nodes on the way.
        /// recursionLevel is the index of the path segment handled at this depth, starting at 1.
        /// </summary>
        private PDFBookmark FindOrCreateBookmark(PDFBookmarkCollection bookmarks, BookmarkToken bookmarkToken, int recursionLevel)
        {
            // First looks for an existing child whose path is a strict prefix of the token path
            // ending at a separator, and descends into it directly.
            foreach (var existingBookmark in bookmarks)
            {
                if (recursionLevel <= (bookmarkToken.Level - 1))
                {
                    var path = GetPathFromBookmark(existingBookmark);
                    if ((path.Length + 1) < bookmarkToken.Path.Length && string.Compare(path + Path.DirectorySeparatorChar, bookmarkToken.Path.Substring(0, path.Length + 1), true) == 0)
                    {
                        return FindOrCreateBookmark(existingBookmark.Bookmarks, bookmarkToken, recursionLevel + 1);
                    }
                }
            }

            // Splitting \A\B gives an empty first element, then A and B, so level 1 reads the top
            // segment A; this is why callers start at 1.
            var pathTitle = bookmarkToken.Path.Split(Path.DirectorySeparatorChar)[recursionLevel];

            var pos = 0;
            var ignoreCase = true;

            PDFBookmark bookmark = null;
            // Looks for a sibling with the same title, ignoring case. pos counts the siblings
            // before the first title that compares greater, which is the sorted insertion index.
            foreach (var existingBookmark in bookmarks)
            {
                var same = string.Compare(existingBookmark.Title, pathTitle, ignoreCase);
                if (same == 0)
                {
                    bookmark = existingBookmark;
                    break;
                }
                
                if (same > 0)
                    break; // as the list is assumed already sorted, 

                pos++; // we want position before which to insert the new bookmark
            }
            // At the token's own level the node is the bookmark itself and takes the token's
            // color, style, expansion and target. Above it, the node is an intermediate parent
            // with the settings defaults.
            var isBookmark = recursionLevel == bookmarkToken.Level;
            var isNew = false;
            var expandedState = false;
            if (bookmark == null)
            {
                isNew = true;
                bookmark = new PDFBookmark();
                bookmark.Title = pathTitle;

                if (isBookmark)
                {
                    bookmark.Color = new PDFRgbColor(bookmarkToken.TextColor);
                    bookmark.DisplayStyle = bookmarkToken.FontStyle;
                    expandedState = bookmarkToken.Expanded;
                    // The GoTo action is attached only to a page-pointing token with a resolved
                    // page, and only when the bookmark is new. An existing bookmark is returned
                    // with its style and action unchanged.
                    if (bookmarkToken.PointsToAPage && bookmarkToken.PDFPage != null)
                    {
                        var action = new PDFGoToAction
                        {
                            Destination = new PDFPageDestination
                            {
                                Page = bookmarkToken.PDFPage
                            }
                        };
                        bookmark.Action = action;
                    }
                }
                else
                {
                    bookmark.Color = new PDFRgbColor(this.PlugInSettings.DefaultColor);
                    bookmark.DisplayStyle = this.PlugInSettings.DefaultBookmarkDisplayStyle;
                    expandedState = this.PlugInSettings.DefaultExpandedState;
                }
                // Without sorting, or when nothing compares greater, the node is appended at the
                // end.
                if (this.PlugInSettings.SortedBookmarks && pos < bookmarks.Count)
                {
                    bookmarks.Insert(pos, bookmark);
                }
                else
                {
                    bookmarks.Add(bookmark);
                }
            }

            if (isBookmark)
            {
                return bookmark;
            }
            else
            {
                var existingBookmark = FindOrCreateBookmark(bookmark.Bookmarks, bookmarkToken, recursionLevel + 1);
                // Expansion is applied only to parents created in this call; an existing parent
                // keeps its state.
                if (isNew)
                    bookmark.Expanded = expandedState;
                return existingBookmark;
            }
        }

        /// <summary>
        /// Sorts every level, children before their parent's level. It copies the level into an
        /// array, sorts it, then clears the collection and re-adds the items in the new order.
        /// </summary>
        private void SortBookmarksRecursively(PDFBookmarkCollection pdfBookmarkCollection)
        {
            var count = pdfBookmarkCollection.Count;
            var bookmarks = new PDFBookmark[count];
            for (int i = 0; i < count; i++)
            {
                var bookmark = pdfBookmarkCollection[i];
                bookmarks[i] = bookmark;
                if (bookmark.Bookmarks != null && bookmark.Bookmarks.Count > 0)
                    SortBookmarksRecursively(bookmark.Bookmarks);
            }

            if (count > 1)
            {
                // Pairs that cannot both be keyed compare as equal. In the recorded-text modes,
                // that covers any bookmark missing from BookmarkTitles, such as auto-created ones.
                // Array.Sort is not stable, so such pairs may change order.
                System.Array.Sort(bookmarks, (x, y) =>
                {
                    if (x != null && y != null)
                    {
                        string title1 = null;
                        string title2 = null;
                        // This runs before RenameBookmarksRecursively, so under PathTitle created
                        // nodes are still ordered by their path segments.
                        if (this.PlugInSettings.SortMode == BookmarkSortMode.PathTitle)
                        {
                            title1 = x.Title;
                            title2 = y.Title;
                        }
                        else
                        {
                            try
                            {
                                title1 = this.BookmarkTitles[x];
                                title2 = this.BookmarkTitles[y];
                            }
                            catch { }
                        }
                        if (title1 != null && title2 != null)
                            return string.Compare(title1, title2);
                    }
                    return 0;
                });
                // The collection is rebuilt only when there are at least two items; a single item
                // needs no reordering.
                pdfBookmarkCollection.Clear();
                for (int i = 0; i < count; i++)
                {
                    pdfBookmarkCollection.Add(bookmarks[i]);
                }
            }
        }

        /// <summary>
        /// Replaces each bookmark's title, at every depth, with its recorded text. A missing or
        /// blank entry leaves the current title in place.
        /// </summary>
        private void RenameBookmarksRecursively(PDFBookmarkCollection bookmarks)
        {
            var count = bookmarks.Count;

            for (var index = 0; index < count; index++)
            {
                var bookmark = bookmarks[index];
                string title = null;
                if (this.BookmarkTitles.ContainsKey(bookmark))
                    title = this.BookmarkTitles[bookmark];
                if (!string.IsNullOrWhiteSpace(title))
                {
                    bookmark.Title = title;
                }

                if (bookmark.Bookmarks != null && bookmark.Bookmarks.Count > 0)
                    RenameBookmarksRecursively(bookmark.Bookmarks);
            }
        }

        /// <summary>
        /// Only the first positional token in queue order is used. Its place in the existing output
        /// outline decides how the new pages are appended.
        /// </summary>
        private void DecideOnAppendChoice(object sender, DocumentProductionEventArgs e)
        {
            BookmarkToken positionalBookmark = null;
            foreach (var pair in DynamicBookmarks)
            {
                if (pair.PositionalFlag)
                {
                    positionalBookmark = pair;
                    break;
                }
            }
            if (positionalBookmark != null && e.DocumentProducer != null && e.DocumentProducer is PDFProducer)
            {
                var pdfProducer = e.DocumentProducer as PDFProducer;
                if (pdfProducer.outputPDFDoc != null)
                {
                    var pageNumber = GetInsertPageNumberCorrespondingToToken(pdfProducer.outputPDFDoc.Bookmarks, pdfProducer, positionalBookmark, 1);
                    if (pageNumber != -2)
                    {
                        // -2 leaves the append choice unchanged. -1 appends at the end. A positive
                        // index inserts after that page number, and 0 also leaves the choice
                        // unchanged.
                        if (pageNumber == -1)
                            e.Document.AppendChoice = AppendChoice.InsertAtEnd;
                        else if (pageNumber > 0)
                        {
                            e.Document.AppendChoice = AppendChoice.InsertAfterPage;
                            e.Document.InsertionPageNumber = pageNumber;
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Only PDF producers are handled; any other document producer is ignored.
        /// </summary>
        private void PDFPageBookmarks(object sender, BookmarkingEventArgs e)
        {
            var producer = e.DocumentProducer as PDFProducer;
            if (e.DocumentProducer != null && e.DocumentProducer is PDFProducer)
            {
                switch (e.EventTriggerId)
                {
                    case EventTriggerId.StartDocument:
                        {
                            // Resets the per-document counters and the parent used for
                            // auto-created bookmarks. DynamicBookmarks and BookmarkTitles are not
                            // cleared here.
                            this.Increments = new ScanToPDFVariableCollection();
                            lastBookmark = null;
                            count = 0;
                            break;
                        }
                    case EventTriggerId.EndDocument:
                        {
                            // ordering of bookmarks:
                            if (this.PlugInSettings.SortedBookmarks && producer.outputPDFDoc != null && producer.outputPDFDoc.Bookmarks.Count > 0)
                            {
                                // Sorting runs before renaming; see SortBookmarksRecursively for
                                // which key each mode uses.
                                SortBookmarksRecursively(producer.outputPDFDoc.Bookmarks);
                            }

                            // renaming of autocreated bookmarks
                            if (producer.outputPDFDoc != null && producer.outputPDFDoc.Bookmarks.Count > 0)
                            {
                                // Renaming runs on every document that has bookmarks, whether or
                                // not sorting is enabled.
                                RenameBookmarksRecursively(producer.outputPDFDoc.Bookmarks);
                            }
                            break;
                        }
                    case EventTriggerId.PageDone: // after page produced
                        {
                            if (producer.outputPDFDoc != null)
                            {
                                // Pages that have tokens get bookmarks only from those tokens;
                                // auto-creation applies solely to pages without any token.
                                var bookmarkTokens = GetBookmarksForCurrentPage(e);
                                if (bookmarkTokens.Count > 0)
                                {
                                    foreach (var bookmarkToken in bookmarkTokens)
                                    {
                                        var bookmark = FindOrCreateBookmark(producer.outputPDFDoc.Bookmarks, bookmarkToken, 1);
                                        if (bookmark != null)
                                        {
                                            // The text is stored rather than set as the title, so
                                            // path lookups by segment keep working until
                                            // EndDocument renames the bookmarks.
                                            if (this.BookmarkTitles.ContainsKey(bookmark))
                                                this.BookmarkTitles[bookmark] = bookmarkToken.Text;
                                            else
                                                this.BookmarkTitles.Add(bookmark, bookmarkToken.Text);
                                        }
                                        // Moving to a different resolved bookmark restarts the
                                        // auto-create count. For example, pages 2 to 4 after a
                                        // token bookmark on page 1 get Count 1, 2 and 3.
                                        if (bookmark != lastBookmark)
                                        {
                                            count = 0;
                                            lastBookmark = bookmark;
                                        }
                                    }
                                }
                                else if (this.PlugInSettings.AutoCreateBookmarkEnabled && !string.IsNullOrEmpty(this.PlugInSettings.AutoCreateBookmarkTitle) && e.Page != null && e.Page.PDFPage != null)
                                {
                                    //  or else create if not exist and enabled.
                                    var bookmark = new PDFBookmark();
                                    // count is bumped before it is exposed, so the first
                                    // auto-created bookmark under a parent sees Count = 1.
                                    count++;
                                    var expressionSource = this.PlugInSettings.AutoCreateBookmarkTitle;


                                    var countVariable = new ScanToPDFVariable(STR_AutoCreateCountVarname, count);

                                    var variables = new ScanToPDFVariableCollection
                                    {
                                        { countVariable.Name, countVariable }
                                    };

                                    var expressionParser = this.ScanToPDFInstance.GetExpressionParser(expressionSource, variables);

                                    expressionParser.ContextualPage = e.Page;
                                    // If the expression fails to parse, the bookmark keeps the
                                    // PDFBookmark default title.
                                    if (expressionParser.TryParseExpression(out string parsedText))
                                        bookmark.Title = parsedText;
                                    bookmark.DisplayStyle = PDFBookmarkDisplayStyle.Normal;
                                    var action = new PDFGoToAction
                                    {
                                        Destination = new PDFPageDestination
                                        {
                                            Page = e.Page.PDFPage
                                        }
                                    };
                                    bookmark.Action = action;
                                    // Auto-created bookmarks nest under the last token bookmark,
                                    // or go to the top level if none has been resolved yet in this
                                    // document.
                                    if (lastBookmark != null)
                                    {
                                        lastBookmark.Bookmarks.Add(bookmark);
                                    }
                                    else
                                    {
                                        e.Page.PDFPage.Document.Bookmarks.Add(bookmark);
                                    }
                                }
                            }
                            break;
                        }
                }
            }
        }
        #endregion
    }
}
