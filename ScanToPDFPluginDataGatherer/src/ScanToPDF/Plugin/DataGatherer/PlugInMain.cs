/*
 * A plug-in that pulls field values out of scanned pages and stores them as host variables. Load
 * creates the settings, registers the variable definitions and subscribes the handlers; Unload
 * removes the same handlers. On each page or document event, GrabFieldsFromPage takes every
 * configured zone field whose trigger matches that event. For each one it runs the condition and
 * action scripts, then ExtractFldValue reads OCR zone text or barcodes, GrabSingleValue applies
 * the regex and the reformatting expression, and the result is converted to the field's data type.
 * The value is written to global, metadata or page variables, or to a preview bag. While a field
 * is processed, currentZoneField holds it so the host's variable lookup for "ZoneField" can return
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;
using Vallator;
using Vallator.Win32;
using Vallator.Extensions;
using Vallator.Core;
using Vallator.Parsers;
using Vallator.ManagedWIA;
using O2S.Components.PDF4NET;
using O2S.Components.PDFView4NET;
using ScanToPDF;
using ScanToPDF.UI;
using System.Reflection;
using System.IO;

namespace ScanToPDF.Plugin.DataGatherer
{
    public sealed class PlugInMain: ScanToPDFPlugInWithSettingsBase<DataGathererSettings, DataGathererSettingsPage, PlugInMain>, ScanToPDF.UI.IPlugIn<DataGathererSettings>
    {
        /// <summary>
        /// Reads the version of the assembly that defines the PDF viewer's document type; Load puts
        /// it into the plug-in's Comment text.
        /// </summary>
        static Version GetPDFViewerEngineVersion()
        {
            return typeof (O2S.Components.PDFView4NET.PDFDocument).Assembly.GetName().Version;
        }

        /// <summary>
        /// Variable names published to the host. Load registers this one list instance in the
        /// host's dictionary, and ParametersManagement refills it in place, so the host sees new
        /// names without registering again.
        /// </summary>
        List<string> DynamicVariables = new List<string>();

        /// <summary>
        /// Host variable name answered by GetVariableValue; the match is case-insensitive.
        /// </summary>
        const string STR_ZoneField = "ZoneField";
        /// <summary>
        /// Set only inside the field loop of GrabFieldsFromPage and reset to null after it, so
        /// scripts run during extraction can reach the field through the "ZoneField" variable.
        /// </summary>
        ZoneField currentZoneField;

        public PlugInMain() : base(Assembly.GetExecutingAssembly(), "DataGatherer", "Data Gatherer", ScanToPDFModule.ScanToPDFModuleID.Zone_PlugIns, true, true)
        {
        }

        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            // The base Load runs first, then the settings object is replaced with one bound to
            // this instance; every handler subscribed below reads PlugInSettings.
            base.Load(sender, plugInLoadEventArgs);

            base.PlugInSettings = new DataGathererSettings(this);

            // GrabDataFromDocument is attached to two events, document saved and metadata dialog
            // shown, so both run the same full-document extraction.
            plugInLoadEventArgs.ScanToPDFInstance.plugInBuildMenu += BuildThumbnailMenu;
            plugInLoadEventArgs.ScanToPDFInstance.plugInPageAnalysis += PageAnalysis;
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentPagesAnalysis += DocumentPageAnalysis;
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentSaved += GrabDataFromDocument;
            plugInLoadEventArgs.ScanToPDFInstance.plugInShowMetaDataDialog += GrabDataFromDocument;
            plugInLoadEventArgs.ScanToPDFInstance.plugInGetVariableValue += GetVariableValue;
            plugInLoadEventArgs.ScanToPDFInstance.plugInTemplateDocumentSaved += TemplateDocumentSaved;

            // Indexer assignment overwrites an existing definition of the same name instead of
            // throwing. This defines the "ZoneField" variable and one text variable for each
            // configured name.
            plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[STR_ZoneField] = new VariableDefinition(STR_ZoneField, VariableDataType.TextVar);
            if(PlugInSettings.VariableNameList != null)
            {
                foreach(var varName in PlugInSettings.VariableNameList)
                {
                    plugInLoadEventArgs.ScanToPDFInstance.VariableDefinitions[varName] = new VariableDefinition(varName, VariableDataType.TextVar);
                }
            }

            // The list is registered here while it may still be empty; ParametersManagement fills
            // it when parameters load.
            plugInLoadEventArgs.ScanToPDFInstance.DynamicVariablesDictionary.Add(Name, DynamicVariables);
            
            // Turns document templates on no matter what the host settings say, because
            // TemplateDocumentSaved and the template path depend on it.
            plugInLoadEventArgs.ScanToPDFInstance.UseDocumentTemplates = true; //only course of action here, override settings
            Comment = plugInLoadEventArgs.ScanToPDFInstance.Localiser.ResourceString("Standard.Engine.Comment", GetPDFViewerEngineVersion());
        }

        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            base.Unload(sender, plugInUnloadEventArgs);

            // Mirrors the subscriptions made in Load. A handler added there must also be removed
            // here, or the host keeps calling into the unloaded plug-in.
            plugInUnloadEventArgs.ScanToPDFInstance.plugInBuildMenu -= BuildThumbnailMenu;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInPageAnalysis -= PageAnalysis;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentPagesAnalysis -= DocumentPageAnalysis;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentSaved -= GrabDataFromDocument;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInShowMetaDataDialog -= GrabDataFromDocument;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetVariableValue -= GetVariableValue;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInTemplateDocumentSaved -= TemplateDocumentSaved;
        }

        protected override void ParametersManagement(object sender, ParametersManagementEventArgs evArgs)
        {
            base.ParametersManagement(sender, evArgs); //handles isActive management

            // Acts only when local or global parameters load. Clearing before AddRange keeps names
            // from piling up over repeated loads.
            if((evArgs.EventTriggerId == EventTriggerId.ParameratersLoad) || (evArgs.EventTriggerId == EventTriggerId.GlobalParameratersLoad))
            {
                if(evArgs.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    evArgs.ScanToPDFInstance.WriteLine("DataGatherer ParametersLoad");
                
                if(PlugInSettings != null)
                {
                    DynamicVariables.Clear();
                    DynamicVariables.AddRange(PlugInSettings.VariableNameList);
                }
            }
        }

        /// <summary>
        /// Runs with no document, so fields scoped to MetaData find no destination and are not
        /// written. Page number 1 and count -1 are passed as placeholders.
        /// </summary>
        void PageAnalysis(object sender, ImageEventArgs e)
        {
            GrabFieldsFromPage(true, e.EventTriggerId, PlugInSettings, null, e.Page, 1, -1);
        }

        /// <summary>
        /// Passes the host's active output document, so MetaData-scoped fields can be written to
        /// its metadata.
        /// </summary>
        void DocumentPageAnalysis(object sender, ImageEventArgs e)
        {
            GrabFieldsFromPage(true, e.EventTriggerId, PlugInSettings, e.ScanToPDFInstance.ActiveOutputDocument, e.Page, 1, -1);
        }

        /// <summary>
        /// Walks every page of the job's document and numbers them from 1. For a 3-page document
        /// the calls get (1,3), (2,3) and (3,3).
        /// </summary>
        void GrabDataFromDocument(object sender, DocumentJobEventArgs e)
        {
            // Checked here so the skip can be traced once, instead of once per page by
            // GrabFieldsFromPage.
            if(!IsActive)
            {
                if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", e.ScanToPDFInstance.DocumentProfile, "GrabDataFromDocument"));

                return;
            }

            int maxPageCount = e.Document.Count;
            int pageNumber = 1;
            foreach(ScanToPDFPage page in e.Document)
            {
                GrabFieldsFromPage(true, e.EventTriggerId, PlugInSettings, e.Document, page, pageNumber, maxPageCount);

                pageNumber++;
            }
        }

        /// <summary>
        /// Grab the fields from a page.
        /// </summary>
        /// <param name="page"></param>
        void GrabFieldsFromPage(bool triggerMatters, EventTriggerId eventTriggerId, DataGathererSettings settings, ScanToPDFDocument document, ScanToPDFPage page, int pageNumber, int maxPageCount)
        {
            // Without a preview holder or preview settings, results go to the real variable
            // collections.
            GrabFieldsFromPage(triggerMatters, eventTriggerId, settings, document, page, pageNumber, maxPageCount, null, null);
        }

        /// <summary>
        /// Full form, used for simulation previews. When previewHolder is given, each processed
        /// field is recorded in it, and values go to its VariableBag when that bag exists.
        /// previewSettings lets a caller try other settings and falls back to settings when null.
        /// </summary>
        internal void GrabFieldsFromPage(bool triggerMatters, EventTriggerId eventTriggerId, DataGathererSettings settings, ScanToPDFDocument document, ScanToPDFPage page, int pageNumber, int maxPageCount, SimulationPreviewHolder previewHolder, DataGathererSettings previewSettings)
        {
            if(!IsActive)
            {
                if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", ScanToPDFInstance.DocumentProfile, "GrabFieldsFromPage"));

                return;
            }

            if(previewSettings == null)
                previewSettings = settings;

            if((previewSettings != null) && (previewSettings.ZoneFieldList != null))
            {
                foreach(ZoneField zoneField in previewSettings.ZoneFieldList)
                {
                    currentZoneField = zoneField;
                    SimulationPreviewFldHolder previewFld = null;

                    // With triggerMatters false, every field is processed whatever its trigger.
                    // currentZoneField is already set before this skip.
                    if(triggerMatters && (zoneField.Trigger != eventTriggerId))
                        continue; //not relevant to this trigger

                    if(previewHolder != null)
                        previewFld = new SimulationPreviewFldHolder((ZoneField)zoneField.Clone());

                    bool scriptEvalOkay = true;
                    ExpressionParser expr = null;
                    // TryParseCondition returns whether evaluation worked and gives the
                    // condition's result through the out value. The field is skipped if either is
                    // false. Skipped fields are not added to the preview, and their variables stay
                    // untouched.
                    if(!string.IsNullOrEmpty(zoneField.ConditionScript))
                    {
                        expr = ScanToPDFInstance.GetExpressionParser(zoneField.ConditionScript);
                        expr.ContextualDocument = document;
                        expr.ContextualPage = page;
                        scriptEvalOkay = false;
                        bool evalMatchResult = expr.TryParseCondition(out scriptEvalOkay);
                        if(!evalMatchResult)
                        {
                            string body = string.Format("Cannot evaluate condition={0}", zoneField.ConditionScript); 
                            if(ScanToPDFInstance.TraceSwitch.TraceError)
                                ScanToPDFInstance.WriteLine(InternalName, body);
                        }
                        else
                        if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                            ScanToPDFInstance.WriteLine(InternalName, string.Format("condition={0} result={1}", zoneField.ConditionScript, scriptEvalOkay));

                        if(previewFld != null)
                            previewFld.SetConditionEvaluationResult(evalMatchResult, scriptEvalOkay);

                        if((!evalMatchResult) || (!scriptEvalOkay))
                            continue;
                    }

                    // The action script runs only for its side effects, before extraction; its
                    // result is ignored.
                    if(!string.IsNullOrEmpty(zoneField.ActionScript))
                    {
                        expr = ScanToPDFInstance.GetExpressionParser(zoneField.ActionScript);
                        if(expr != null)
                        {
                            expr.ContextualDocument = document;
                            expr.ContextualPage = page;
                            expr.TryParseScript();
                        }
                    }

                    // Cleared so a value from an earlier page or event never carries over. If the
                    // page lacks the needed source, the value stays null and no default is
                    // applied, because ExtractFldValue is not called.
                    zoneField.Value = null;

                    // OCR fields need recognised tokens on the page, and barcode fields need
                    // detected barcodes. Fields with any other provenance never extract here.
                    if(((zoneField.DataProvenance == DataProvenance.OCR) && (page.HasTokens)) ||
                       ((zoneField.DataProvenance == DataProvenance.Barcode) && (page.HasBarcode)))
                    {
                        if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                            ScanToPDFInstance.WriteLine(InternalName, string.Format(string.Format("[DataGatherer] =>fld={0}", zoneField.Name)));

                        ExtractFldValue(page, zoneField, previewFld);
                    }

                    string traceOutput = zoneField.IsNullOrEmpty ? string.Format("[DataGatherer] Cannot extract value for '{0}'", zoneField.AssignmentVarName) : string.Format("[DataGatherer] {0}={1}", zoneField.AssignmentVarName, zoneField.Value);
                    if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                        ScanToPDFInstance.WriteLine(InternalName, traceOutput);

                    if(previewHolder != null)
                        previewHolder.Add(previewFld);

                    // The preview bag wins over the field's scope. MetaData without a document, or
                    // a scope other than the three below, leaves destination null, and nothing is
                    // written.
                    IScanToPDFVariableCollection destination = null;

                    if((previewHolder != null) && (previewHolder.VariableBag != null))
                        destination = previewHolder.VariableBag;
                    else
                    switch(zoneField.Scope)
                    {
                        case VariableScope.Global:
                            destination = ScanToPDFInstance.GlobalVars;
                            break;

                        case VariableScope.MetaData:
                            destination = (document != null) ? document.MetaData : null;
                            break;

                        case VariableScope.Page:
                            destination = page.Variables; //local to this page only
                            break;
                    }

                    // A value is written under AssignmentVarName. A null value removes the
                    // variable only for scopes other than MetaData and Page; those two keep
                    // whatever value they had.
                    if(destination != null)
                    {
                        if(zoneField.Value != null)
                            destination.Write(zoneField.AssignmentVarName, zoneField.Value);
                        else
                        if(zoneField.Scope != VariableScope.MetaData && zoneField.Scope != VariableScope.Page)
                            destination.Remove(zoneField.AssignmentVarName);
                    }
                }

                // Reset so GetVariableValue stops returning a field once the loop ends.
                currentZoneField = null;
            }
        }

        void GetVariableValue(object sender, GetVariableValueEventArgs e)
        {
            // Leaves the event arguments unchanged when no field is being processed.
            if(string.Compare(e.VariableName, STR_ZoneField, true) == 0)
            {
                if(currentZoneField != null)
                {
                    e.Value = currentZoneField;
                    e.HasValue = true;
                }
            }
        }

        /// <summary>
        /// Extract a field value. First is raw text with a precise specification then pattern grab on the result
        /// </summary>
        /// <param name="page"></param>
        /// <param name="fld"></param>
        /// <param name="previewFld"></param>
        public bool ExtractFldValue(ScanToPDFPage page, ZoneField fld, SimulationPreviewFldHolder previewFld)
        {
            string txtToAnalyse = null;
            object vl = null;

            // Barcode branch: the first barcode that lies in the zone and gets a value accepted by
            // GrabSingleValue wins. For example, with barcodes "A1" then "B2" and the pattern
            // "^B(\d)", "A1" fails to match and "B2" gives "2".
            if(fld.DataProvenance == DataProvenance.Barcode)
            {
                if(page.HasBarcode)
                {
                    foreach(IBarcodeToken barCode in page.BarcodeList)
                    {
                        if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                            ScanToPDFInstance.WriteLine(InternalName, string.Format("Capture rect {0} - barcode ({1}) rect {2}", fld.Coordinates, barCode.Text, barCode.Coordinates));

                        // An empty rectangle means the whole page. Otherwise the zone must fully
                        // contain the barcode's rectangle.
                        if(fld.Coordinates != System.Drawing.RectangleF.Empty)
                            if(!fld.Coordinates.Contains(barCode.Coordinates))
                                continue;

                        txtToAnalyse = barCode.Text;
                        // Exposes this barcode's data to the reformatting expression as extra
                        // variables.
                        IScanToPDFValueCollection istpvc = new BarcodeTokenVars(barCode);

                        if(GrabSingleValue(page, fld, previewFld, istpvc, txtToAnalyse, out vl))
                        {
                            if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                                ScanToPDFInstance.WriteLine(InternalName, string.Format("Found {1}!", fld.Coordinates, barCode.Text, barCode.Coordinates));

                            fld.Value = vl;
                            break;
                        }
                    } // foreach barCode
                }
            }
            else
            {
                // OCR branch: reads the recognised text inside the field's zone.
                txtToAnalyse = page.ExtractZonalOCRText(fld.Coordinates, false, false);

                // The cleanup script sees the raw text as the variable "RawText". If it evaluates,
                // its result replaces the text; if not, the raw text is kept.
                if(!string.IsNullOrEmpty(fld.CleanupScript))
                {
                    string rc;
                    ScanToPDFVariableCollection vars = new ScanToPDFVariableCollection();
                    var varRawText = new ScanToPDFVariable("RawText", txtToAnalyse);

                    vars.Add("RawText", varRawText);

                    var expressParamList = new List<IScanToPDFValueCollection>();
                    expressParamList.Add(vars);

                    ExpressionParser expr = ScanToPDFInstance.GetExpressionParser(fld.CleanupScript, expressParamList);
                    if(expr != null)
                    {
                        expr.ContextualPage = page;

                        if(expr.TryParseExpression(out rc))
                        {
                            try
                            {
                                txtToAnalyse = rc;
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // The preview shows the text after cleanup, which is the input to the regex.
                if(previewFld != null)
                    previewFld.RawValue = txtToAnalyse;

                // A true result stores the value even when it is null. A false result (bad
                // pattern, no match, failed reformatting) leaves the field's Value untouched here.
                if(GrabSingleValue(page, fld, previewFld, null, txtToAnalyse, out vl))
                {
                    if(vl != null)
                    {
                        if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                            ScanToPDFInstance.WriteLine(InternalName, "Fld=" + vl.ToString());
                    }
                    else
                    {
                        if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                            ScanToPDFInstance.WriteLine(InternalName, "Fld=null");
                    }

                    fld.Value = vl;
                }
            }

            if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                ScanToPDFInstance.WriteLine(InternalName, string.Format("Extract ({0}) value for zone {1} from {2} value={3}", fld.Name, fld.Coordinates, fld.DataProvenance, fld.Value));

            // An empty result becomes DefaultValue when the field has one, and null otherwise.
            bool isNormalState = false;
            if(fld.IsNullOrEmpty)
            {
                if(!fld.HasDefaultValue)
                    fld.Value = null;
                else
                    fld.Value = fld.DefaultValue;
            }
            else
            {
                isNormalState = true;
            }

            // Only string values are converted. Booleans from a regex match test, or non-string
            // expression results, are kept as they are. When conversion fails, the string stays in
            // Value and an error is traced.
            if(fld.Value is string)
            {
                bool failedOutput = false;

                switch(fld.DataType)
                {
                    case VariableType.Number:
                        long vlLong;
                        // Uses the current culture with integer style, so "1,234" fails and stays
                        // a string, while "1234" becomes a long.
                        if(long.TryParse(fld.StringValue, out vlLong))
                            fld.Value = vlLong;
                        else
                            failedOutput = true;

                        break;

                    case VariableType.Decimal:
                        float vlSingle;
                        // Converts to float, not decimal, using the current culture's number
                        // format.
                        if(System.Single.TryParse(fld.StringValue, out vlSingle))
                            fld.Value = vlSingle;
                        else
                            failedOutput = true;

                        break;

                    case VariableType.Date:
                        DateTime vlDate;
                        // Without DateFormat, parsing follows the current culture. Otherwise
                        // DateFormat holds ';'-separated exact formats tried with the invariant
                        // culture, so "dd/MM/yyyy;yyyy-MM-dd" accepts text in either layout.
                        if(string.IsNullOrEmpty(fld.DateFormat))
                        {
                            if(DateTime.TryParse(fld.StringValue, out vlDate))
                                fld.Value = vlDate;
                            else
                                failedOutput = true;
                        }
                        else
                        {
                            string[] formatStringArray = fld.DateFormat.Split(new char[] { ';' });

                            if(DateTime.TryParseExact(fld.StringValue, formatStringArray, CultureInfo.InvariantCulture, DateTimeStyles.None, out vlDate))
                                 fld.Value = vlDate;
                            else
                                failedOutput = true;
                        }

                        break;

                    case VariableType.Switch:
                        // "" and "0" give false; "1" and "-1" give true. Anything else must be a
                        // text bool such as "True" or "false", or conversion fails; "yes" fails,
                        // for example.
                        if((fld.StringValue == "") || (fld.StringValue == "0"))
                            fld.Value = false;
                        else
                        if((fld.StringValue == "-1") || (fld.StringValue == "1"))
                            fld.Value = true;
                        else
                        {
                            bool vlBool;
                            if(bool.TryParse(fld.StringValue, out vlBool))
                                fld.Value = vlBool;
                            else
                                failedOutput = true;
                        }

                        break;
                } //end of data conversion

                if(failedOutput && ScanToPDFInstance.TraceSwitch.TraceError)
                    ScanToPDFInstance.WriteLine(InternalName, string.Format("Failed to convert field {0} ({1}) to data type {2} [{3}]", fld.Name, fld.Value, fld.DataType, fld.DateFormat));
            }

            // The preview value is only replaced when there is a value, so a null result keeps
            // what the preview already had.
            if((previewFld != null) && (fld.Value != null))
                previewFld.Value = fld.Value;

            return isNormalState;
        }

        /// <summary>
        /// Produces the value from raw text. Returns true when a value is accepted, possibly null.
        /// Returns false when the pattern is invalid, nothing matches, or the reformatting
        /// expression cannot be evaluated.
        /// </summary>
        private bool GrabSingleValue(ScanToPDFPage page, ZoneField fld, SimulationPreviewFldHolder previewFld, IScanToPDFValueCollection additionalTokenVars, string rawTextValue, out object returnedVal)
        {
            returnedVal = null;

            // Nothing to read and nothing to compute, so this succeeds with a null value. Empty
            // text with a reformatting expression still goes on, so the expression can produce a
            // value.
            if(string.IsNullOrEmpty(rawTextValue) && string.IsNullOrEmpty(fld.RegexCapture) && string.IsNullOrEmpty(fld.ReformattingExpression))
                return true;
  
            var varsSuppliedForExpressionEvaluation = new List<IScanToPDFValueCollection>();
            MatchCollection regexMatchesCollection = null;
            bool successfulRegexProcessing = false;
            if(string.IsNullOrEmpty(fld.RegexCapture))
            {
                successfulRegexProcessing = true; // we don't have one so we didn't fail to pass an evaluation
            }
            else
            {
                if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, string.Format("Perform regex match/capture {0} on: {1}", fld.RegexCapture, rawTextValue));

                Regex regexCapture = null;
                // Multiline lets ^ and $ match at each line of multi-line OCR text.
                RegexOptions options = RegexOptions.Multiline;
                if(fld.RegexCaptureIgnoreCase)
                    options |= RegexOptions.IgnoreCase;

                // An invalid pattern records the error message in the preview and returns false;
                // in the barcode loop, the next barcode is then tried.
                try
                {
                    regexCapture = new Regex(fld.RegexCapture, options);
                }
                catch(Exception ex)
                {
                    if(previewFld != null)
                        previewFld.RegexError = ex.Message;

                    return false;
                }

                if(regexCapture == null)
                    return false; //we've failed to interpret the pattern

                regexMatchesCollection = regexCapture.Matches(StringValue(rawTextValue));
                successfulRegexProcessing = regexMatchesCollection.Count > 0;

                if(previewFld != null)
                    previewFld.RegexMatch = successfulRegexProcessing;

                if(successfulRegexProcessing)
                {
                    if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                        ScanToPDFInstance.WriteLine(InternalName, string.Format("VarsSuppliedForExpressionEvaluation adding regexMatchesCollection (Count={0})", regexMatchesCollection.Count));

                    // Makes the captures available to the reformatting expression, with the
                    // field's exclusion list and multi-value settings.
                    varsSuppliedForExpressionEvaluation.Add(new RegexCaptureVars(this, regexCapture, regexMatchesCollection, fld.ExclusionList, fld.MultiValueGrab, fld.MultiValueDelimitor));
                }
            }

            // The field's value becomes the match outcome itself. This is false when nothing
            // matched and true when there is no pattern, and the reformatting step is skipped.
            if(fld.ReturnRegexIsMatchBoolean)
            {
                returnedVal = successfulRegexProcessing;
                if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, string.Format("Value is result of match {0}", returnedVal));
                return true;
            }

            if(!successfulRegexProcessing)
                //no match, return nothing
            {
                if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, "No match");

                return false;
            }

            // matches is null only when there is no pattern, so the raw text passes through
            // unchanged. Without AssignmentVarName, group 1 of the first match is used; a pattern
            // without groups gives "".
            if(regexMatchesCollection == null || regexMatchesCollection.Count == 0)
                returnedVal = rawTextValue;
            else
              if(!string.IsNullOrEmpty(fld.AssignmentVarName))
            {
                // The named group is the one called AssignmentVarName; if no such group exists,
                // the result is "". With name Invoice, the pattern "No\.(?<Invoice>\d+)" and the
                // text "No.123 No.456", a single grab gives "123". A multi-value grab with
                // delimiter ";" gives "123;456".
                if(!fld.MultiValueGrab)
                    returnedVal = regexMatchesCollection[0].Groups[fld.AssignmentVarName].Value;
                else
                {
                    List<string> arr = new List<string>();
                    foreach(Match m in regexMatchesCollection)
                    {
                        arr.Add(m.Groups[fld.AssignmentVarName].Value);
                    }
                    returnedVal = string.Join(fld.MultiValueDelimitor, arr.ToArray());
                }
            }
            else
                returnedVal = regexMatchesCollection[0].Groups[1].Value;

            if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                ScanToPDFInstance.WriteLine(InternalName, string.Format("fld.RegexGrab is null\nGrabing: {0}", returnedVal));

            // Without a reformatting expression, the grabbed text is the final value.
            if(string.IsNullOrEmpty(fld.ReformattingExpression))
                return true;

            // The expression receives collections in this order: regex captures (when matched),
            // page variables (when any), then barcode token variables (when any).
            if((page.Variables != null) && (page.Variables.Count > 0))
            {
                if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, string.Format("varsSuppliedForExpressionEvaluation adding page.Variables (Count={0})", page.Variables.Count));

                varsSuppliedForExpressionEvaluation.Add(page.Variables); //this is a scriptable variable collection
            }

            if((additionalTokenVars != null) && (additionalTokenVars.Count > 0)) // this is a scriptable variable collection
            {
                if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, string.Format("varsSuppliedForExpressionEvaluation adding additionalTokenVars(Count={0})", additionalTokenVars.Count)); //this is a scriptable variable collection

                varsSuppliedForExpressionEvaluation.Add(additionalTokenVars);
            }

            // On success, the expression's result replaces the grabbed text. On failure, the value
            // is cleared and false is returned.
            if(ScanToPDFInstance.GetExpressionParser(fld.ReformattingExpression, varsSuppliedForExpressionEvaluation).TryParseValue(out returnedVal))
            {
                if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, string.Format("Successful match {0}='{1}'", fld.ReformattingExpression, returnedVal));

                return true;
            }

            returnedVal = null;

            if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
                ScanToPDFInstance.WriteLine(InternalName, string.Format("Successful match but cannot sucessfully evaluate {0}", fld.ReformattingExpression));

            return false; //pattern is invalid
        }

		/// <summary>
		/// Acquire the text value of an OCR capture
		/// </summary>
		/// <param name="objValue"></param>
		/// <returns></returns>
		string StringValue(object objValue)
		{
			// Null stays null, strings are returned as they are, and any other object is turned
			// into a string with ToString.
			if(objValue==null)
				return null;

			if(objValue is string)
				return objValue as string;

			return objValue.ToString();
		}

        void BuildThumbnailMenu(object sender, BuildMenuEventArgs e)
        {
            // Adds items only when the setting allows it and the menu is being built for a
            // selected page.
            if(PlugInSettings.PageMenuShowEditValues && (e.EventTriggerId == EventTriggerId.BuildMenuSelectedPage))
            {
                ContextMenuStrip menu = e.Menu as ContextMenuStrip;
                if(menu != null)
                    foreach(ZoneField zoneField in PlugInSettings.ZoneFieldList)
                    {
	                    // One item per manual-entry field, keyed by the field's Name, so building
	                    // the same menu again does not duplicate items.
	                    if(zoneField.ManualEntry && !menu.Items.ContainsKey(zoneField.Name))
	                    {
	                        ToolStripMenuItem itemGo = null;
	
	                        itemGo = new ToolStripMenuItem();
	                        itemGo.Name = zoneField.Name;
	                        itemGo.Text = e.ScanToPDFInstance.Localiser.ResourceString("DataGatherer.EnterFld.MenuText", zoneField.Name);
	                        // The tag carries the field and the page, so the click handler knows
	                        // which page variable to edit.
	                        itemGo.Tag = new KeyValuePair<ZoneField, ScanToPDFPage>(zoneField, e.Page);
	                        itemGo.Click += new System.EventHandler(menuManualEditValue_Click);
	
	                        menu.Items.Add(itemGo);
	                    }
                    }
            }
        }

        void menuManualEditValue_Click(object sender, System.EventArgs e)
        {
            ToolStripMenuItem tsi = (ToolStripMenuItem)sender;
            KeyValuePair<ZoneField, ScanToPDFPage> kv = (KeyValuePair<ZoneField, ScanToPDFPage>)tsi.Tag;

            ScanToPDFBaseEventArgs evArgs = new ScanToPDFBaseEventArgs(ScanToPDFInstance);
            string defaultAnswer = "";

            // Fills the box with the page variable's current value; defaultAnswer stays empty.
            var current = kv.Value.Variables.ReadStringValue(kv.Key.AssignmentVarName, true);

            Regex valRegex = null;
            // An invalid validation pattern is ignored, and input is then accepted without a
            // check.
            if(!string.IsNullOrEmpty(kv.Key.ManualEntryValidation))
            {
                try
                {
                    valRegex = new Regex(kv.Key.ManualEntryValidation);
                }
                catch
                {
                }
            }

            using(var dlg = new ScanToPDF.UI.InputBox(evArgs, defaultAnswer))
            {
                dlg.Caption = null;
                dlg.Controls.Find("txtInputTextBox", true)[0].Text = current;
                dlg.Prompt = evArgs.ScanToPDFInstance.Localiser.ResourceString("DataGatherer.EnterFld.MenuText", kv.Key.Name);

                // A non-matching string has HasValue set to false and is reported in an error
                // message; with no pattern, every input passes.
                dlg.Validation = new System.EventHandler<GetVariableValueEventArgs>(
                    (s, valEventArgs)=>
                    {
                        if(valRegex != null)
                        {
                            if(valEventArgs.HasValue && (valEventArgs.Value is string))
                            {
                                string val = (string)valEventArgs.Value;

                                if(!valRegex.IsMatch(val))
                                {
                                    valEventArgs.HasValue = false;

                                    evArgs.ScanToPDFInstance.ScanToPDFUI.MessageBox(
                                        MessageBoxType.Error,
                                        evArgs.ScanToPDFInstance.Localiser.ResourceString("DataGatherer.EnterFld.ValidationError", val, kv.Key.ManualEntryValidation)
                                        );
                                }
                            }
                        }
                    });

                dlg.ShowDialog();
                // The value always goes to the page's variables, whatever the field's Scope. A
                // refresh message is then sent so the display shows the new value.
                if(dlg.InputBoxResult.ReturnCode == DialogResult.OK)
                {   
                    kv.Value.Variables.Write(kv.Key.AssignmentVarName, dlg.InputBoxResult.ReturnValue);
                    ScanToPDFInstance.TriggerPlugInMessage("RefreshVisualisation");
                }
            }
        }

        ///<summary>
        /// Decide if we should save a template copy of the file
        /// </summary>
        void TemplateDocumentSaved(object sender, DocumentJobEventArgs e)
        {
            // Runs only when the saved document has an output path. The Yes/No question defaults
            // to No.
            if(!string.IsNullOrEmpty(e.Document.OutputFilePath))
            {
                var currentProfile = e.ScanToPDFInstance.DocumentProfile;
                string text = ScanToPDFInstance.Localiser.ResourceString("DataGatherer.ApplyTemplate.Text", e.Document.OutputFileName, currentProfile);
                if(MessageBox.Show(ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.Form) as Form,
                                   text,
                                   ScanToPDFInstance.Localiser.ResourceString("DataGatherer.ApplyTemplate.Caption"),
                                   MessageBoxButtons.YesNo,
                                   MessageBoxIcon.Question, 
                                   MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    string path = e.Document.OutputFilePath;
                    // A rooted path is stored relative to the templates folder; a relative path is
                    // kept as it is.
                    if(Path.IsPathRooted(path))
                        path = GlobalHelper.AbsoluteToRelativePath(ScanToPDFInstance.TemplatesFolder, path);

                    // The template path is saved to the plug-in's settings, not to the document.
                    PlugInSettings.TemplatePath = path;
                    SaveEditSettings(PlugInSettings);
                }
            }
        }
    }
}
