/*
 * Holds the barcode recognition plug-in's settings: a list of recognition passes, each a
 * BarcodeRecognitionParameters, plus options for action scripts, repeating barcodes on later
 * pages, the barcode editing UI and automatic orientation. The constructor builds an empty pass
 * list and applies defaults. ImportFromXmlElement then overwrites whatever the XML supplies,
 * mostly keeping the current value when an attribute is missing or malformed, and
 * ExportToXmlElements writes the same state back. Exactly one pass is written flat, as its own
 * elements; zero or several passes go inside a Passes element with one Pass child each, and import
 * reads both layouts. Passes are addressed by zero-based index, and the internal getter and setter
 * pad the list with default passes on demand.
 */
using ScanToPDF;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using Vallator.Core.Serialization;

namespace ScanToPDF.Plugin.BarcodeRecognition
{
    public class BarcodeRecognitionSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>, IBarcodeRecognitionParameters
    {
        /// <summary>
        /// Element and attribute names shared by import and export. Renaming one on only one side
        /// means the value written is no longer read back.
        /// </summary>
        private const string STR_Passes = "Passes";
        private const string STR_Pass = "Pass";
        private const string STR_Barcode = "Barcode";
        private const string STR_MultiPass = "multipass";
        private const string STR_ProcessOnlyFile = "processfile";
        private const string STR_Recognitionrectangle = "recognitionrectangle";
        private const string STR_RegexCapture = "RegexCapture";
        private const string STR_ActionScript = "ActionScript";
        private const string STR_Error = "Error";
        private const string STR_RepeatBarcodeOnSubsequentPages = "repeatbarcode";
        private const string STR_RepeatBarcodeOnSubsequentPagesMax = "maxrepeatbarcode";
        private const string STR_Type = "type";
        private const string STR_UI = "UI";
        private const string STR_ShowEditBarcodesOnViewMenu = "MenuViewBarcodeEdit";
        private const string STR_ShowBarcodeEditFloatingWindow = "showedit";
        private const string STR_AllowBarcodeEditing = "AllowBarcodeEditing";
        private const string STR_BarcodeEditFloatingWindowPosition = "wndpos";
        private const string STR_ShowBarcodeZone = "ShowBarcodeZone";
        private const string STR_DefaultBarcodeZone = "DefaultBarcodeZone";
        private const string STR_AutoOrientation = "AutoOrientation";
        private const string STR_AutoOrientationOnBarcodePage = "AutoOrientationOnBarcodePage";
        private const string STR_AutoOrientationOnSubsequentPages = "AutoOrientationOnSubsequentPages";
        private const string STR_RequiredRegexMatchForAutoOrientation = "RequiredRegexMatchForAutoOrientation";

        /// <summary>
        /// Indexed by zero-based pass number. New entries come from GetDefaultEmptyPass;
        /// SetDefaults skips null entries.
        /// </summary>
        private List<BarcodeRecognitionParameters> bcPasses;
        /// <summary>
        /// Fixed at 5. It is the pass count reported while MultiPass is on, and it caps how many
        /// Pass elements import reads.
        /// </summary>
        private int _TotalNumberOfPasses = 5;


        /// <summary>
        /// The list must exist before SetDefaults runs, because SetDefaults iterates it; here it is
        /// still empty, so only the scalar defaults apply.
        /// </summary>
        public BarcodeRecognitionSettings(PlugInMain plugInMain) : 
            base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
        {
            bcPasses = new List<BarcodeRecognitionParameters>();
            SetDefaults();
        }

        /// <summary>
        /// Independent of how many passes are stored. With three passes in bcPasses and MultiPass
        /// false this returns 1; with MultiPass true it returns 5 even if only one pass is stored.
        /// </summary>
        public int TotalNumberOfPasses 
        {
            get
            {
                if (MultiPass)
                {
                    return _TotalNumberOfPasses;
                }
                else
                {
                    return 1;
                }
            }
        }

        public bool MultiPass { get; set; }

        public bool ProcessOnlyFile { get; set; }

        public string ActionScript { get; set; }

        /// <summary>
        /// Enables an error field on page subsequent to barcode pages to contain
        /// information about the barcode from the previous page.
        /// </summary>
        public bool RepeatBarcodeOnSubsequentPages { get; set; }
        /// <summary>
        /// Import clamps negative values to 0, and the default is 0.
        /// </summary>
        public int RepeatBarcodeOnSubsequentPagesMax { get; set; }

        public bool ShowEditBarcodesOnViewMenu { get; set; }
        public bool ShowBarcodeEditFloatingWindow { get; set; }
        public bool AllowBarcodeEditing { get; set; }
        /// <summary>
        /// Both rectangles are stored as XML strings from SerializationHelper inside a UI
        /// attribute.
        /// </summary>
        public Rectangle BarcodeEditFloatingWindowPosition { get; set; }
        public bool ShowBarcodeZone { get; set; }
        public Rectangle DefaultBarcodeZone { get; set; }
        public bool AutoOrientationOnBarcodePage { get; set; }
        public bool AutoOrientationOnSubsequentPages { get; set; }
        /// <summary>
        /// Exported as the enum's text and read back through EnumHelper.GetInternalValueFromText.
        /// </summary>
        public BarcodeType RequiredTypesForAutoOrientation { get; set; }
        public string RequiredRegexMatchForAutoOrientation { get; set; }


        /// <summary>
        /// Existing passes are reset in place rather than removed, so the number of passes survives
        /// a reset.
        /// </summary>
        public override void SetDefaults()
        {
            base.SetDefaults();

            foreach (BarcodeRecognitionParameters bcPass in this.bcPasses)
            {
                if (bcPass != null)
                {
                    bcPass.SetDefaults();
                }
            }

            this.MultiPass = false;
            this.ProcessOnlyFile = false;
            this.ShowEditBarcodesOnViewMenu = true;
            this.ShowBarcodeEditFloatingWindow = false ;
            this.AllowBarcodeEditing = false;
            this.BarcodeEditFloatingWindowPosition = Rectangle.Empty;
            this.ShowBarcodeZone = false;
            this.DefaultBarcodeZone = Rectangle.Empty;
            this.AutoOrientationOnBarcodePage = false;
            this.AutoOrientationOnSubsequentPages = false;
            this.RequiredTypesForAutoOrientation = BarcodeType.None;
            this.RequiredRegexMatchForAutoOrientation = string.Empty;
            this.RepeatBarcodeOnSubsequentPages = false;
            this.RepeatBarcodeOnSubsequentPagesMax = 0;
        }


        /// <summary>
        /// Returns a new instance in its default state, not a copy of this object's values, since
        /// the constructor calls SetDefaults.
        /// </summary>
        public override IPlugInSettings Create()
        {
            return new BarcodeRecognitionSettings(MasterInstance);
        }


        /// <summary>
        /// The base class imports first. A null element leaves every value unchanged. Children are
        /// handled in document order, and most reads sit in empty catch blocks, so a missing or
        /// unparseable attribute keeps the value already held.
        /// </summary>
        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
            // Once a flat Barcode element is seen, a later Passes element is ignored. If Passes
            // comes first it is loaded, and a following Barcode element then overwrites pass 0.
            bool barcodeElementFound = false;
            base.ImportFromXmlElement(doc, element);

            if (element != null)
            {
                try
                {
                    // A missing attribute makes the indexer return null, and the resulting
                    // exception is swallowed, so MultiPass keeps its value.
                    this.MultiPass = bool.Parse(element.Attributes[STR_MultiPass].InnerText);
                }
                catch
                {
                }

                try
                {
                    this.ProcessOnlyFile = bool.Parse(element.Attributes[STR_ProcessOnlyFile].InnerText);
                }
                catch
                {
                }

                foreach (XmlElement child in element.OfType<XmlElement>())
                {
                    if (child.Name == STR_Barcode)
                    {
                        // Flat layout: Barcode and RegexCapture both feed pass 0, which is created
                        // if the list is empty. Passes after index 0 are left as they are.
                        if (this.bcPasses.Count < 1)
                        {
                            this.bcPasses.Add(GetDefaultEmptyPass());
                        }
                        try
                        {
                            this.bcPasses[0].ImportFromXmlElement(doc, child);
                        }
                        catch
                        {
                        }
                        // Set even when the import into pass 0 threw, so a later Passes element is
                        // still skipped.
                        barcodeElementFound = true;
                    }
                    else if (child.Name == STR_RegexCapture)
                    {
                        if (this.bcPasses.Count < 1)
                        {
                            this.bcPasses.Add(GetDefaultEmptyPass());
                        }
                        try
                        {
                            this.bcPasses[0].ImportFromXmlElement(doc, child);
                        }
                        catch
                        {
                        }
                    }
                    else if (child.Name == STR_Passes)
                    {
                        if (!barcodeElementFound)
                        {
                            // Passes are collected into a new list and swapped in only at the end,
                            // which replaces every previously stored pass.
                            List<BarcodeRecognitionParameters> tempPasses = new List<BarcodeRecognitionParameters>();
                            foreach (XmlElement passElementi in child.OfType<XmlElement>())
                            {
                                if (passElementi != null)
                                {
                                    BarcodeRecognitionParameters tempParams = new BarcodeRecognitionParameters();
                                    // Each pass starts from defaults, so a value missing inside
                                    // one Pass element never inherits from another pass.
                                    tempParams.SetDefaults();

                                    foreach (XmlElement child2 in passElementi.OfType<XmlElement>())
                                    {
                                        // Only Barcode and RegexCapture children of a Pass are
                                        // read; other child elements are ignored.
                                        if (child2.Name == STR_Barcode || child2.Name == STR_RegexCapture)
                                        {
                                            try
                                            {
                                                tempParams.ImportFromXmlElement(doc, child2);
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }

                                    tempPasses.Add(tempParams);
                                    // Reading stops after _TotalNumberOfPasses entries. For
                                    // example, seven Pass elements give five passes, and the last
                                    // two are dropped.
                                    if (tempPasses.Count >= _TotalNumberOfPasses)
                                    {
                                        break;
                                    }
                                }
                            }

                            // An empty Passes element still yields one default pass, so this
                            // branch never leaves the list empty.
                            if (tempPasses.Count < 1)
                            {
                                tempPasses.Add(GetDefaultEmptyPass());
                            }
                            this.bcPasses.Clear();
                            this.bcPasses.AddRange(tempPasses);
                        }
                    }
                    else if (child.Name == STR_ActionScript)
                    {
                        this.ActionScript = child.InnerText;
                    }
                    else if (child.Name == STR_Error)
                    {
                        try
                        {
                            // Both attributes share one try block. If repeatbarcode parses but
                            // maxrepeatbarcode is missing or invalid, the flag is updated and the
                            // maximum keeps its previous value.
                            this.RepeatBarcodeOnSubsequentPages =
                                Convert.ToBoolean(child.Attributes[STR_RepeatBarcodeOnSubsequentPages].InnerText);
                            this.RepeatBarcodeOnSubsequentPagesMax =
                                int.Parse(child.Attributes[STR_RepeatBarcodeOnSubsequentPagesMax].InnerText);
                            // A stored value of -3, for example, becomes 0.
                            if (this.RepeatBarcodeOnSubsequentPagesMax < 0)
                            {
                                this.RepeatBarcodeOnSubsequentPagesMax = 0;
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (child.LocalName == STR_UI)
                    {
                        // This branch compares LocalName, while the others compare Name, so a UI
                        // element with a namespace prefix still matches here. Each attribute has
                        // its own try block, so one bad attribute does not stop the rest.
                        try
                        {
                            this.ShowEditBarcodesOnViewMenu = Convert.ToBoolean(child.Attributes[STR_ShowEditBarcodesOnViewMenu].InnerText);
                        }
                        catch
                        {
                        }

                        try
                        {
                            this.ShowBarcodeEditFloatingWindow = Convert.ToBoolean(child.Attributes[STR_ShowBarcodeEditFloatingWindow].InnerText);
                        }
                        catch
                        {
                        }

                        try
                        {
                            this.AllowBarcodeEditing = Convert.ToBoolean(child.Attributes[STR_AllowBarcodeEditing].InnerText);
                        }
                        catch
                        {
                        }

                        string srWndPos = null;
                        try
                        {
                            srWndPos = child.Attributes[STR_BarcodeEditFloatingWindowPosition].InnerText;
                        }
                        catch
                        {
                        }
                        // A missing or empty wndpos attribute leaves the previous rectangle. Only
                        // reading the attribute is guarded; the deserialization and the cast run
                        // outside the try block.
                        if (!string.IsNullOrEmpty(srWndPos))
                        {
                            this.BarcodeEditFloatingWindowPosition =
                                (Rectangle)SerializationHelper.DeSerializeFromXML(srWndPos);
                        }

                        try
                        {
                            this.ShowBarcodeZone = Convert.ToBoolean(child.Attributes[STR_ShowBarcodeZone].InnerText);
                        }
                        catch
                        {
                        }

                        // Reset so that a missing DefaultBarcodeZone attribute cannot reuse the
                        // window-position string from above.
                        srWndPos = null;
                        try
                        {
                            srWndPos = child.Attributes[STR_DefaultBarcodeZone].InnerText;
                        }
                        catch
                        {
                        }
                        if (!string.IsNullOrEmpty(srWndPos))
                        {
                            this.DefaultBarcodeZone = (Rectangle)SerializationHelper.DeSerializeFromXML(srWndPos);
                        }
                    }
                    else if (child.Name == STR_AutoOrientation)
                    {
                        // These two booleans are read outside any try block. A missing or
                        // unparseable value ends the import with an exception, and later sibling
                        // elements are then not processed.
                        this.AutoOrientationOnBarcodePage =
                            Convert.ToBoolean(child.Attributes[STR_AutoOrientationOnBarcodePage].InnerText);
                        this.AutoOrientationOnSubsequentPages =
                            Convert.ToBoolean(child.Attributes[STR_AutoOrientationOnSubsequentPages].InnerText);
                        try
                        {
                            // Guarded separately: if the type text cannot be converted, the
                            // required types keep their previous value.
                            string strTypes = child.Attributes[STR_Type].InnerText;
                            this.RequiredTypesForAutoOrientation =
                                (BarcodeType)Vallator.Core.EnumHelper.GetInternalValueFromText(typeof(BarcodeType), strTypes);
                        }
                        catch
                        {
                        }

                        if (child.HasChildNodes)
                        {
                            // If several RequiredRegexMatchForAutoOrientation children are
                            // present, the last one wins.
                            foreach (XmlElement child2 in child.OfType<XmlElement>())
                            {
                                if (child2.Name == STR_RequiredRegexMatchForAutoOrientation)
                                {
                                    this.RequiredRegexMatchForAutoOrientation = child2.InnerText;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every pass added by this class's padding and fallback paths is built here, so new passes
        /// always start from BarcodeRecognitionParameters defaults.
        /// </summary>
        private BarcodeRecognitionParameters GetDefaultEmptyPass()
        {
            BarcodeRecognitionParameters newRecognitionParameters = new BarcodeRecognitionParameters();
            newRecognitionParameters.SetDefaults();
            return newRecognitionParameters;
        }


        /// <summary>
        /// The base class exports first. This method itself adds only the multipass and processfile
        /// attributes to parentElement; the other elements are built and returned in an array.
        /// </summary>
        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            base.ExportToXmlElements(doc, parentElement);

            XmlAttribute attr = doc.CreateAttribute(STR_MultiPass);
            attr.InnerText = this.MultiPass.ToString();
            parentElement.Attributes.Append(attr);

            attr = doc.CreateAttribute(STR_ProcessOnlyFile);
            attr.InnerText = this.ProcessOnlyFile.ToString();
            parentElement.Attributes.Append(attr);

            XmlElement parentElementi = null;
            XmlElement barcodeElementi = null;
            XmlElement passesElementi = null;

            // Exactly one pass uses the flat layout that import reads through its Barcode and
            // RegexCapture branches. The pass's export must return at least two elements, because
            // indexes 0 and 1 are read.
            if (this.bcPasses.Count == 1)
            {
                XmlElement[] xe1 = this.bcPasses[0].ExportToXmlElements(doc, parentElement);
                parentElementi = xe1[0];
                barcodeElementi = xe1[1];
            }
            else
            {
                // With zero passes this writes an empty Passes element; importing it produces one
                // default pass.
                passesElementi = doc.CreateElement(STR_Passes);
                foreach (BarcodeRecognitionParameters pass in this.bcPasses)
                {
                    XmlElement passElementi = doc.CreateElement(STR_Pass);
                    // The first two elements each pass returns are nested under its Pass element,
                    // which is where import looks for Barcode and RegexCapture.
                    XmlElement[] xe2 = pass.ExportToXmlElements(doc, parentElement);

                    passElementi.AppendChild(xe2[0]);
                    passElementi.AppendChild(xe2[1]);
                    passesElementi.AppendChild(passElementi);
                }
            }

            XmlElement actionScriptElementi = doc.CreateElement(STR_ActionScript);
            actionScriptElementi.InnerText = this.ActionScript;

            // Read back by the Error branch of import, which clamps a negative maximum to 0.
            XmlElement errorElementi = doc.CreateElement(STR_Error);
            attr = doc.CreateAttribute(STR_RepeatBarcodeOnSubsequentPages);
            attr.InnerText = this.RepeatBarcodeOnSubsequentPages.ToString();
            errorElementi.Attributes.Append(attr);
            attr = doc.CreateAttribute(STR_RepeatBarcodeOnSubsequentPagesMax);
            attr.InnerText = this.RepeatBarcodeOnSubsequentPagesMax.ToString();
            errorElementi.Attributes.Append(attr);

            XmlElement userInterfaceElementi = doc.CreateElement(STR_UI);
            attr = doc.CreateAttribute(STR_ShowEditBarcodesOnViewMenu);
            attr.InnerText = this.ShowEditBarcodesOnViewMenu.ToString();
            userInterfaceElementi.Attributes.Append(attr);
            attr = doc.CreateAttribute(STR_ShowBarcodeEditFloatingWindow);
            attr.InnerText = this.ShowBarcodeEditFloatingWindow.ToString();
            userInterfaceElementi.Attributes.Append(attr);
            attr = doc.CreateAttribute(STR_AllowBarcodeEditing);
            attr.InnerText = this.AllowBarcodeEditing.ToString();
            userInterfaceElementi.Attributes.Append(attr);
            attr = doc.CreateAttribute(STR_BarcodeEditFloatingWindowPosition);
            // Rectangle.Empty is still serialized to a non-empty string, so import deserializes it
            // rather than skipping it.
            attr.InnerText = SerializationHelper.SerializeToXML(BarcodeEditFloatingWindowPosition);
            userInterfaceElementi.Attributes.Append(attr);
            attr = doc.CreateAttribute(STR_ShowBarcodeZone);
            attr.InnerText = this.ShowBarcodeZone.ToString();
            userInterfaceElementi.Attributes.Append(attr);
            attr = doc.CreateAttribute(STR_DefaultBarcodeZone);
            attr.InnerText = SerializationHelper.SerializeToXML(this.DefaultBarcodeZone);
            userInterfaceElementi.Attributes.Append(attr);

            XmlElement autoOrientationElementi = doc.CreateElement(STR_AutoOrientation);
            attr = doc.CreateAttribute(STR_AutoOrientationOnBarcodePage);
            attr.InnerText = AutoOrientationOnBarcodePage.ToString();
            autoOrientationElementi.Attributes.Append(attr);
            attr = doc.CreateAttribute(STR_AutoOrientationOnSubsequentPages);
            attr.InnerText = AutoOrientationOnSubsequentPages.ToString();
            autoOrientationElementi.Attributes.Append(attr);
            attr = doc.CreateAttribute(STR_Type);
            // Read back by converting this enum text through EnumHelper.
            attr.InnerText = RequiredTypesForAutoOrientation.ToString();
            autoOrientationElementi.Attributes.Append(attr);
            // Written as a child element, not an attribute, which matches the child loop in the
            // AutoOrientation branch of import.
            XmlElement requiredRegexMatchForAutoOrientationElementi = doc.CreateElement(STR_RequiredRegexMatchForAutoOrientation);
            requiredRegexMatchForAutoOrientationElementi.InnerText = RequiredRegexMatchForAutoOrientation;
            autoOrientationElementi.AppendChild(requiredRegexMatchForAutoOrientationElementi);

            // The single-pass array holds six elements, starting with the pass's own two. The
            // multi-pass array holds five, starting with Passes. Callers that index into the
            // result must allow for both shapes.
            if (this.bcPasses.Count == 1)
            {
                return new[] { parentElementi, barcodeElementi, actionScriptElementi, userInterfaceElementi, errorElementi, autoOrientationElementi };
            }
            else
            {
                return new[] { passesElementi, actionScriptElementi, userInterfaceElementi, errorElementi, autoOrientationElementi };
            }
        }

        /// <summary>
        /// Gathers the variable names from each pass's capture regex, looked up through the
        /// BarcodeToken cache. Passes with no regex add nothing, and names repeated across passes
        /// are kept as duplicates.
        /// </summary>
        internal IEnumerable<string> GetDynamicVariablesFromCaptureRegex()
        {
            List<string> dynamicVariableNames = new List<string>();
            foreach (BarcodeRecognitionParameters pass in this.bcPasses)
            {
                RegexCapture rc = BarcodeToken.GetRegexCaptureFromCache(pass.RegexCaptureString);
                if (rc != null && rc.HasRegex)
                {
                    dynamicVariableNames.AddRange(rc.VariableNameList);
                }
            }
            return dynamicVariableNames;
        }

        /// <summary>
        /// Read-only access: it never adds passes and returns null when passNumber is at or beyond
        /// the stored count.
        /// </summary>
        public IPassSpecificBarcodeRecognitionParameters GetPassSpecificBarcodeRecognitionParameters(int passNumber)
        {
            return GetPassSpecificBarcodeRecognitionSettings(passNumber, false);
        }

        /// <summary>
        /// When create is true, missing passes are padded with defaults. For example, with one
        /// stored pass and passNumber 3, indices 1, 2 and 3 are added and index 3 is returned. A
        /// negative passNumber passes the first test and makes the list indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal BarcodeRecognitionParameters GetPassSpecificBarcodeRecognitionSettings(int passNumber, bool create = false)
        {
            if (passNumber < this.bcPasses.Count)
            {
                return this.bcPasses[passNumber];
            }
            else if (create)
            {
                while (this.bcPasses.Count <= passNumber)
                {
                    this.bcPasses.Add(GetDefaultEmptyPass());
                }
                return this.bcPasses[passNumber];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Pads with default passes up to passNumber, then replaces that slot. With two stored
        /// passes and passNumber 4, indices 2, 3 and 4 are added and index 4 is overwritten with
        /// discoverySettings.
        /// </summary>
        internal void SetPassSpecificBarcodeRecognitionParameters(int passNumber, BarcodeRecognitionParameters discoverySettings)
        {
            while (passNumber >= this.bcPasses.Count)
            {
                this.bcPasses.Add(GetDefaultEmptyPass());
            }
            this.bcPasses[passNumber] = discoverySettings;
        }

    }
}
