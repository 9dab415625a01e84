/*
 * Holds the settings that decide which pages split a scanned batch into documents, along with
 * page-count limits, empty-document handling and page-menu options, and saves and loads them as
 * XML. The constructor calls SetDefaults, so every property starts from a known value.
 * ImportFromXmlElement then overwrites whatever it finds in the saved child elements, and
 * ExportToXmlElements writes those same elements back. The separator checks combine three things:
 * one bit of the SeparatorType flags, a page's PreventDocumentBreak mark, and a per-kind test.
 * That test is either blank detection, a match of the page's barcodes against semicolon-separated
 * patterns, or an evaluated condition expression.
 */
using System;
using System.Xml;
using Vallator;
using Vallator.Win32;
using ScanToPDF;
using ScanToPDF.Plugin;
using ScanToPDF.UI;
using QWhale.Common;
using QWhale.Editor;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

namespace ScanToPDF.Plugin.BatchSeparation
{
    public class BatchSeparationSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
    {
        private const string cstDocumentType = "DocumentType";
        /// <summary>
        /// Child element names, compared case-sensitively with each node's LocalName on import and
        /// used as the element names on export.
        /// </summary>
        private const string cstBatch = "Batch";
        private const string cstBatchVisualisation = "BatchVisualisation";
        private const string cstUI = "PageMenu";
        private const string cstEmptyDocument = "EmptyDocument";
        /// <summary>
        /// Attribute names on the Batch element. XML attribute lookup is case-sensitive, so saved
        /// files must use exactly these spellings.
        /// </summary>
        private const string STR_Selectfirstpage = "selectfirstpage";
        private const string STR_Promotevars = "promotevars";
        private const string STR_Expression = "expression";
        private const string STR_Condition = "condition";
        private const string STR_Barcodevalue = "barcodevalue";

        private const string STR_Fixedpages = "fixedpages";
        private const string STR_Concatenationcount = "concatenationcount";
        private const string STR_MaximumPagesCount = "maximumpagescount";
        private const string STR_SeparatorMarksEndofDocument = "separatormarksendofdocument";
        private const string STR_Includesparatorpage = "includesparatorpage";
        private const string STR_SeparatorType = "SeparatorType";
        private const string STR_DisplayErrorOnEmptyDocument = "DisplayErrorOnEmptyDocument";
        private const string STR_MinBrightnessThresholdForBlankPage = "MinBrightnessThresholdForBlankPage";
        private const string STR_MaxBrightnessThresholdForBlackPage = "MaxBrightnessThresholdForBlackPage";

        /// <summary>
        /// Attribute names on the PageMenu element.
        /// </summary>
        private const string STR_PageMenuShowCalibrate = "showcalibrate";
        private const string STR_PageMenuShowManualDocumentBreak = "showmanualdocumentbreak";
        private const string STR_PageMenuShowPreventDocumentBreak = "showpreventdocumentbreak";

        #region Constructor
        public bool FixedPages { get; set; }
        /// <summary>
        /// Import parses this with Convert.ToInt16, so a missing value or one outside the Int16
        /// range ends the rest of the Batch import.
        /// </summary>
        public int ConcatenationCount { get; set; }
        public int MaximumPagesCount { get; set; }
        public bool IncludeSeparatorPage { get; set; }
        public bool SeparatorMarksEndOfDocument { get; set; }
        public bool EmptyDocumentOnDisplayError { get; set; }
        public string EmptyDocumentActionScript { get; set; }
        /// <summary>
        /// Used as bit flags, so several separator kinds can be active at the same time.
        /// </summary>
        public SeparatorType SeparatorType { get; set; }
        public string BarcodeValue { get; set; }
        public string Expression { get; set; }
        public string Condition { get; set; }
        public bool PromoteVariables { get; set; }
        public bool SelectFirstPageBeforeSave { get; set; }
        public bool PageMenuShowManualDocumentBreak { get; set; }
        public bool PageMenuShowPreventDocumentBreak { get; set; }

        /// <summary>
        /// The base type receives the host instance twice along with the plugin. SetDefaults runs
        /// after the base constructor has finished.
        /// </summary>
        public BatchSeparationSettings(PlugInMain plugInMain)
            : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
        {
            SetDefaults();
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// Each Use... property tests the bits of one kind. For example, a value that combines
        /// Blank and Barcoded makes both this property and UseBarcodedPageAsSeparator true.
        /// </summary>
        internal bool UseBlankPageAsSeparator
        {
            get { return (SeparatorType & SeparatorType.Blank) != 0; }
        }

        private bool UseBarcodedPageAsSeparator
        {
            get { return (SeparatorType & SeparatorType.Barcoded) != 0; }
        }

        private bool UseConditionOnPageAsSeparator
        {
            get { return (SeparatorType & SeparatorType.Condition) != 0; }
        }
        private bool UseChangingExpressionAsSeparator
        {
            get { return (SeparatorType & SeparatorType.ChangingExpression) != 0; }
        }
        internal bool UseChangingSourceFileNameAsSeparator
        {
            get { return (SeparatorType & SeparatorType.SourceFileName) != 0; }
        }

          #endregion Properties

        #region Methods
        /// <summary>
        /// A null page counts as not blank rather than throwing.
        /// </summary>
        internal bool IsBlankPage(ScanToPDFPage page)
        {
            return (page != null && page.IsBlank);
        }

        /// <summary>
        /// Returns true as soon as any barcode on the page passes the pattern test against
        /// BarcodeValue.
        /// </summary>
        private bool IsBarcodedSeparatorPage(ScanToPDFPage page) {
            if (page == null || !page.HasBarcode) {
                return false;
            }
            return page.BarcodeList.Any(item => TestBarcodeWithPatterns(item.Text, BarcodeValue));
        }

        /// <summary>
        /// Patterns are separated by ';'. An empty barcode never matches, and a null or empty
        /// pattern string accepts any non-empty barcode. For example, with patterns "ABC;!^SEP\d+$"
        /// and barcode "SEP12", the first segment is not equal, but the regex in the second
        /// matches, so the result is true.
        /// </summary>
        private bool TestBarcodeWithPatterns(string barcodeValue, string patterns) {
            if (string.IsNullOrEmpty(barcodeValue)) {
                return false;
            }
            if (string.IsNullOrEmpty(patterns)) {
                return true;
            }
            var patternList = patterns.Split(";".ToCharArray());
            foreach (var patternToUse in patternList) {
                // An empty segment, such as the one produced by the trailing ';' in "A;", accepts
                // every barcode and stops checking the segments after it.
                if (patternToUse == string.Empty) {
                    return true;
                }
                // A leading '!' marks a regular expression, not a negation: a match accepts the
                // barcode.
                if (patternToUse.StartsWith("!")) {
                    var patternSanitized = patternToUse.Substring(1);
                    try {
                        // A new Regex is built on each call. An invalid pattern throws, is logged
                        // below, and only that segment is skipped. IsMatch is unanchored, so "SEP"
                        // matches "XSEP1".
                        var regex = new Regex(patternSanitized);
                        if (!regex.IsMatch(barcodeValue)) {
                            if (Tracer.TraceSwitch.TraceVerbose) {
                                Tracer.WriteLine(MasterInstance.InternalName, "Sep barcode rejected:" + barcodeValue + " does not match " + patternSanitized);
                            }
                        } else {
                            if (Tracer.TraceSwitch.TraceVerbose) {
                                Tracer.WriteLine(MasterInstance.InternalName, "Sep barcode accepted:" + barcodeValue + " matches " + patternSanitized);
                            }
                            return true;
                        }
                    } catch (Exception ex) {
                        if (Tracer.TraceSwitch.TraceVerbose) {
                            Tracer.WriteLine(MasterInstance.InternalName, ex.Message + " (BarcodeSepPattern=" + patternSanitized + ")");
                        }
                    }
                    // Regex segments never fall through to the plain equality test.
                    continue;
                }
                // Plain segments need exact, case-sensitive equality with the whole barcode text.
                if (barcodeValue == patternToUse) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A blank or whitespace-only condition never separates. A parse failure counts as false,
        /// so a broken condition also never splits.
        /// </summary>
        private bool IsConditionTrueForPage(ScanToPDFPage page, long estimatedOutputFileSize) {
            if (string.IsNullOrWhiteSpace(Condition)) {
                return false;
            }
            ScanToPDFVariableCollection variables = new ScanToPDFVariableCollection();
            // The OutputFileSize variable is offered only for an estimate of zero or more. Passing
            // -1 leaves it undefined for the expression.
            if (estimatedOutputFileSize > -1L) {
                variables.Add("OutputFileSize", new ScanToPDFVariable("OutputFileSize", estimatedOutputFileSize));
            }
            Vallator.Parsers.ExpressionParser conditionParser = ScanToPDFInstance.GetExpressionParser(Condition, variables);
            // The condition sees this page as its context and no document.
            conditionParser.ContextualPage = page;
            conditionParser.ContextualDocument = null;
            bool conditionFulfilled;
            return conditionParser.TryParseCondition(out conditionFulfilled) && conditionFulfilled;
        }

        /// <summary>
        /// The &amp;&amp; chain short-circuits: the flag is checked first, then
        /// PreventDocumentBreak acts as a veto, and only then are the barcodes scanned.
        /// </summary>
        internal bool IsBarcodeSeparatorPage(ScanToPDFPage page) {
            return UseBarcodedPageAsSeparator && !page.PreventDocumentBreak && IsBarcodedSeparatorPage(page);
        }
        /// <summary>
        /// The condition is parsed and evaluated only when the Condition flag is set and the page
        /// does not prevent a break.
        /// </summary>
        internal bool IsConditionSeparatorPage(ScanToPDFPage page, long estimatedOutputFileSize) {
            return UseConditionOnPageAsSeparator && !page.PreventDocumentBreak && IsConditionTrueForPage(page, estimatedOutputFileSize);
        }

        internal bool IsBlankSeparatorPage(ScanToPDFPage page)
        {
            return (UseBlankPageAsSeparator && !page.PreventDocumentBreak && IsBlankPage(page));
        }
        #endregion Methods

        #region Overridables Methods
        /// <summary>
        /// Base defaults are applied first and then these values. SeparatorType starts as None, and
        /// the strings start empty, so the tests above do not use null patterns or conditions.
        /// </summary>
        public override void SetDefaults()
        {
            base.SetDefaults();
            FixedPages = true;
            ConcatenationCount = 0;
            MaximumPagesCount = -999;
            IncludeSeparatorPage = true;
            SeparatorMarksEndOfDocument = false;
            EmptyDocumentOnDisplayError = false;
            SeparatorType = SeparatorType.None;
            BarcodeValue = string.Empty;
            Expression = string.Empty;
            Condition = string.Empty;
            PromoteVariables = true;
            SelectFirstPageBeforeSave = true;
            PageMenuShowManualDocumentBreak = true;
            PageMenuShowPreventDocumentBreak = false;
        }
        #endregion Overridables Methods
        #region Overrides
        /// <summary>
        /// Returns a fresh instance for the same plugin. It carries the default values, not this
        /// object's values.
        /// </summary>
        public override IPlugInSettings Create()
        {
            return new BatchSeparationSettings(MasterInstance);
        }
        #endregion Overrides

        /// <summary>
        /// Only child elements named Batch, EmptyDocument and PageMenu are read, and others are
        /// ignored. Any value not found in the XML keeps its current value.
        /// </summary>
        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
            base.ImportFromXmlElement(doc, element);
            if (element != null)
            {
                foreach (XmlNode node in element.ChildNodes)
                {
                    if (node.LocalName == cstBatch)
                    {
                        // The outer try covers the required attributes: fixedpages,
                        // concatenationcount, includesparatorpage and SeparatorType. If one is
                        // missing, indexing Attributes gives null and the access throws; a bad
                        // value makes the conversion throw. Either way the rest of the Batch
                        // import stops silently, and fields assigned before the failure keep their
                        // new values.
                        try
                        {
                            FixedPages = Convert.ToBoolean(node.Attributes[STR_Fixedpages].InnerText);
                            ConcatenationCount = Convert.ToInt16(node.Attributes[STR_Concatenationcount].InnerText);
                            // Each optional attribute has its own try, so its absence or a bad
                            // value keeps the current setting and lets the import continue.
                            try { MaximumPagesCount = Convert.ToInt16(node.Attributes[STR_MaximumPagesCount].InnerText); }
                            catch { }
                            try { SeparatorMarksEndOfDocument = Convert.ToBoolean(node.Attributes[STR_SeparatorMarksEndofDocument].InnerText); }
                            catch { }
                            IncludeSeparatorPage = Convert.ToBoolean(node.Attributes[STR_Includesparatorpage].InnerText);
                            // Stored as the integer value of the flag combination and read back as
                            // an Int16.
                            SeparatorType = (SeparatorType)(Convert.ToInt16(node.Attributes[STR_SeparatorType].InnerText));
                            try { if (node.Attributes[STR_Barcodevalue] != null) { BarcodeValue = node.Attributes[STR_Barcodevalue].InnerText; } }
                            catch { }
                            try { Expression = node.Attributes[STR_Expression].InnerText; }
                            catch { }
                            try { Condition = node.Attributes[STR_Condition].InnerText; }
                            catch { }
                            try { PromoteVariables = Convert.ToBoolean(node.Attributes[STR_Promotevars].InnerText); }
                            catch { }
                            try { SelectFirstPageBeforeSave = Convert.ToBoolean(node.Attributes[STR_Selectfirstpage].InnerText); }
                            catch { }
                        }
                        catch
                        {
                        }
                    } else if (node.LocalName == cstEmptyDocument) {
                        try { EmptyDocumentOnDisplayError = Convert.ToBoolean(node.Attributes[STR_DisplayErrorOnEmptyDocument].InnerText); }
                        catch { }
                        // The action script is the element's text content, which is empty when the
                        // element has no text.
                        EmptyDocumentActionScript = node.InnerText;
                    } else if (node.LocalName == cstUI) {
                        try { PageMenuShowManualDocumentBreak = Convert.ToBoolean(node.Attributes[STR_PageMenuShowManualDocumentBreak].InnerText); }
                        catch { }
                        try { PageMenuShowPreventDocumentBreak = Convert.ToBoolean(node.Attributes[STR_PageMenuShowPreventDocumentBreak].InnerText); }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Builds and returns new elements without appending them. The caller places them under the
        /// parent.
        /// </summary>
        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            base.ExportToXmlElements(doc, parentElement);

            XmlAttribute xmlAtt;
            XmlElement newB3Element = doc.CreateElement(cstBatch);

            xmlAtt = doc.CreateAttribute(STR_Fixedpages);
            // bool.ToString produces "True" or "False", which Convert.ToBoolean accepts on import.
            xmlAtt.InnerText = FixedPages.ToString();
            newB3Element.Attributes.Append(xmlAtt);
            xmlAtt = doc.CreateAttribute(STR_Concatenationcount);
            xmlAtt.InnerText = ConcatenationCount.ToString();
            newB3Element.Attributes.Append(xmlAtt);
            xmlAtt = doc.CreateAttribute(STR_MaximumPagesCount);
            xmlAtt.InnerText = MaximumPagesCount.ToString();
            newB3Element.Attributes.Append(xmlAtt);
            xmlAtt = doc.CreateAttribute(STR_SeparatorMarksEndofDocument);
            xmlAtt.InnerText = SeparatorMarksEndOfDocument.ToString();
            newB3Element.Attributes.Append(xmlAtt);
            xmlAtt = doc.CreateAttribute(STR_Includesparatorpage);
            xmlAtt.InnerText = IncludeSeparatorPage.ToString();
            newB3Element.Attributes.Append(xmlAtt);
            xmlAtt = doc.CreateAttribute(STR_SeparatorType);
            // Written as a number so that combined flags survive the round trip through
            // Convert.ToInt16 on import.
            xmlAtt.InnerText = ((int)(SeparatorType)).ToString();
            newB3Element.Attributes.Append(xmlAtt);

            // Omitted when empty. On import a missing attribute leaves BarcodeValue unchanged, so
            // it stays empty from the defaults on a fresh object.
            if (!string.IsNullOrEmpty(BarcodeValue)) {
                xmlAtt = doc.CreateAttribute(STR_Barcodevalue);
                xmlAtt.InnerText = BarcodeValue.ToString();
                newB3Element.Attributes.Append(xmlAtt);
            }
            xmlAtt = doc.CreateAttribute(STR_Expression);
            xmlAtt.InnerText = Expression;
            newB3Element.Attributes.Append(xmlAtt);
            xmlAtt = doc.CreateAttribute(STR_Condition);
            xmlAtt.InnerText = Condition;
            newB3Element.Attributes.Append(xmlAtt);
            xmlAtt = doc.CreateAttribute(STR_Promotevars);
            xmlAtt.InnerText = PromoteVariables.ToString();
            newB3Element.Attributes.Append(xmlAtt);
            xmlAtt = doc.CreateAttribute(STR_Selectfirstpage);
            xmlAtt.InnerText = SelectFirstPageBeforeSave.ToString();
            newB3Element.Attributes.Append(xmlAtt);

            // The PageMenu element carries only the two menu flags.
            XmlElement newUIMenuElement = doc.CreateElement(cstUI);

            xmlAtt = doc.CreateAttribute(STR_PageMenuShowManualDocumentBreak);
            xmlAtt.InnerText = PageMenuShowManualDocumentBreak.ToString();
            newUIMenuElement.Attributes.Append(xmlAtt);
            xmlAtt = doc.CreateAttribute(STR_PageMenuShowPreventDocumentBreak);
            xmlAtt.InnerText = PageMenuShowPreventDocumentBreak.ToString();
            newUIMenuElement.Attributes.Append(xmlAtt);

            XmlElement newEmptyDocElement = doc.CreateElement(cstEmptyDocument);

            xmlAtt = doc.CreateAttribute(STR_DisplayErrorOnEmptyDocument);
            xmlAtt.InnerText = EmptyDocumentOnDisplayError.ToString();
            newEmptyDocElement.Attributes.Append(xmlAtt);
            // Written as text content to match the InnerText read in ImportFromXmlElement.
            newEmptyDocElement.InnerText = EmptyDocumentActionScript;

            // Returns the Batch, EmptyDocument and PageMenu elements in that order. Import
            // identifies them by name, so their order does not matter there.
            return new XmlElement[] { newB3Element, newEmptyDocElement, newUIMenuElement };
        }

    }
}
