/*
 * Orders captured pages by an evaluated sort key; SortDocument uses it for the simple sort. Each
 * page's key is computed once and cached on the PageData that FileCapture attaches under
 * PluginName. Only parent pages take part in the ordering. Any pair that involves a null or
 * non-parent page compares equal.
 */
using System;
using System.Collections.Generic;

using Vallator.Parsers;

namespace ScanToPDF.Plugin.PageSort {
    internal class PageComparer : IComparer<ScanToPDFPage>, IDisposable {
        #region Private Properties

        private IScanToPDF ScanToPDFInstance { get; set; }
        private PageSortSettings PageSortSettings { get; set; }

        #endregion

        #region Private Variables

        /// <summary>
        /// Built once in the constructor from the configured sort expression and reused for every
        /// page; each use first points it at the page being keyed.
        /// </summary>
        private ExpressionParser parser;

        #endregion

        #region Constructor

        internal PageComparer (IScanToPDF scanToPDFInstance, PageSortSettings pageSortSettings) {
            this.ScanToPDFInstance = scanToPDFInstance;
            this.PageSortSettings = pageSortSettings;
            this.parser = scanToPDFInstance.GetExpressionParser (pageSortSettings.SortExpression);
        }

        #endregion

        #region IComparer implementation

        /// <summary>
        /// Keys compare ordinally, so culture plays no part. For keys "A" and "B" the result is
        /// negative when ascending and positive when descending.
        /// </summary>
        public int Compare (ScanToPDFPage page1, ScanToPDFPage page2) {
            if ((page1 != null) && (page2 != null)) {
                if (this.IsParent (page1) && this.IsParent (page2)) {
                    if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose) {
                        this.ScanToPDFInstance.WriteLine (string.Format ("Comparing {0} with {1}", page1.FilePath, page2.FilePath));
                    }
                    string expression1 = this.GetSortExpression (page1);
                    string expression2 = this.GetSortExpression (page2);
                    int comparison = String.CompareOrdinal (expression1, expression2);
                    if (this.PageSortSettings.SortAscending) {
                        return comparison; 
                    }
                    return -comparison;
                } else {
                    return 0;
                }
            } else { 
                return 0; 
            }
        }

        /// <summary>
        /// A page with no PageData, or with status Unknown or Parent, counts as a parent; a null
        /// page does not.
        /// </summary>
        private bool IsParent (ScanToPDFPage page) {
            if (page != null) {
                PageData pageData = page.ReadSatelliteData (PlugInMain.PluginName) as PageData;
                return (pageData == null) || (pageData.Status == PageStatusEnum.Unknown) || (pageData.Status == PageStatusEnum.Parent);
            }
            return false;
        }

        /// <summary>
        /// A page without PageData yields an empty key. A cached key is returned as is, and only a
        /// null one triggers evaluation. A successful result is stored for later calls, with null
        /// turned into empty.
        /// </summary>
        private string GetSortExpression (ScanToPDFPage page) {
            string expression = string.Empty;
            PageData pageData = page.ReadSatelliteData (PlugInMain.PluginName) as PageData;
            if (pageData != null) {
                expression = pageData.SortExpression;
                if (expression == null) {
                    parser.ContextualDocument = null;
                    parser.ContextualPage = page;
                    if (parser.TryParseExpression (out expression)) {
                        if (expression == null) { expression = string.Empty; }
                        pageData.SortExpression = expression;
                    }
                }
            }
            return expression;
        }

        public void Dispose () { }

        #endregion
    }

    /// <summary>
    /// Per-page record kept as satellite data. Status records where SortDocument placed the page,
    /// and the two strings hold evaluated keys; both are null until evaluated.
    /// </summary>
    internal class PageData : IDisposable {
        public PageStatusEnum Status;
        public string SortExpression;
        public string ChildSortExpression;

        public void Dispose () { }
    }
}
