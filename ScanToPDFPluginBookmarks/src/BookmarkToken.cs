/*
 * Carries one bookmark's data: its text, colour, font style, expanded state, placement rectangle
 * and destination page, with the path handed to the BPath base. The constructor sets every
 * property except AlreadyInSourceFile and PDFPage, which start at false and null. CreateXmlElement
 * only makes an empty element named by cstStamp.
 */
using JetBrains.Annotations;
using ScanToPDF.UI;
using System.Drawing;
using System.Xml;

using O2S.Components.PDF4NET;
using O2S.Components.PDF4NET.Graphics;

using ScanToPDF.Core;

namespace ScanToPDF.Plugin.Bookmarks
{
    public class BookmarkToken : BPath
    {
        #region Constant Strings
        private const string cstStamp = "BookmarkToken";
        private const string cstPath = "path";
        private const string cstCaption = "caption";
        private const string cstTextColor = "textcolor";
        private const string cstFontStyle = "fontstyle";
        private const string cstExpanded = "expanded";
        private const string cstPositionFromTopOfPage = "position";
        #endregion

        #region Properties
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public PDFBookmarkDisplayStyle FontStyle { get; set; }
        public bool Expanded { get; set; }
        public bool IncludePageInOutputDocument { get; set; }
        public RectangleF Coordinates { get; set; }
        public bool PositionalFlag { get; set; }
        public bool AlreadyInSourceFile { get; set; }
        /// <summary>
        /// The private setter means this is fixed by the pagePointer constructor argument and
        /// cannot change afterwards.
        /// </summary>
        public bool PointsToAPage { get; private set; }
        public ScanToPDFPage DestinationPage { get; set; }
        public PDFPage PDFPage { get; set; }
        #endregion

        #region Constructor
        public BookmarkToken(bool pagePointer, string text, string path, Color color, PDFBookmarkDisplayStyle pdfBookmarkDisplayStyle, bool expanded, bool includePageInOutputDocument, RectangleF coordinates, bool positionalFlag, ScanToPDFPage destinationPage)
            : base(path)
        {
            PointsToAPage = pagePointer;
            Text = text;
            TextColor = color;
            FontStyle = pdfBookmarkDisplayStyle;
            Expanded = expanded;
            IncludePageInOutputDocument = includePageInOutputDocument;
            Coordinates = coordinates;
            PositionalFlag = positionalFlag;
            DestinationPage = destinationPage;
        }
        #endregion

        #region Create
        public XmlElement CreateXmlElement([NotNull] XmlDocument xmlDocument)
        {
            // Returns a new element named BookmarkToken with no attributes or children; the
            // document creates it but does not attach it anywhere.
            return xmlDocument.CreateElement(cstStamp);
        }
        #endregion
    }
}
