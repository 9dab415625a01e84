/*
 * Holds the document indexing plug-in's options and its list of field definitions, fills them from
 * settings XML, and turns the field list into a form of input controls. ImportFromXmlElement reads
 * a Window element (attributes plus an optional Condition child) and a Fields element (one
 * DynaField per child element). GetDynamicFormFields walks Fields in order and asks
 * GetNewControlInstance for one Dyna control per field, placing it in a two-column table with an
 * optional prompt label. WindowMode, through FixedSizedFields, decides whether those controls
 * stretch with their cell.
 */
namespace ScanToPDF.Plugin.DocumentIndexing {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using System.Xml;
	using Vallator.Core;

    public class DocumentIndexingSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF> {
        #region Non-sticky properties

        public string Condition { get; set; }

        public string Caption { get; set; }

        public bool ReturnMovesToNextField { get; set; }

        public Int32 InterFldSpacing { get; set; }

        public WindowModes WindowMode { get; set; }

        public DisplayModes DisplayMode { get; set; }

        public bool ModalDialog { get; set; }

        public Double FadeOpacity { get; set; }

        public bool ClearValuesAfterEachBatch { get; set; }

        public List<DynaField> Fields { get; set; }

        /// <summary>
        /// Field names in the order of Fields, with duplicates kept; a new list is built on every
        /// read, so changing it does not change the fields.
        /// </summary>
        public List<string> VariableList {
            get {
                var names = new List<string>();
                foreach (var fld in Fields) {
                    names.Add(fld.Name);
                }
                return names;
            }
        }

        #endregion

        /// <summary>
        /// SetDefaults runs here, so an instance never carries unset values before any XML is
        /// imported.
        /// </summary>
        public DocumentIndexingSettings(PlugInMain plugInMain)
            : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance) {
            SetDefaults();
        }

        /// <summary>
        /// Base defaults are applied first, then this class's own; Fields becomes an empty list so
        /// VariableList and GetDynamicFormFields work before any import.
        /// </summary>
        public override void SetDefaults() {
            base.SetDefaults();
            Enabled = true;
            Condition = string.Empty;
            Caption = string.Empty;
            ReturnMovesToNextField = false;
            InterFldSpacing = 5;
            WindowMode = WindowModes.HorizontalResizing;
            DisplayMode = DisplayModes.ShowForEachDocument;
            ModalDialog = false;
            FadeOpacity = 1;
            ClearValuesAfterEachBatch = true;
            Fields = new List<DynaField>();
        }

        /// <summary>
        /// Returns a fresh object with defaults for the same plug-in, not a copy of the current
        /// values.
        /// </summary>
        public override IPlugInSettings Create() {
            return new DocumentIndexingSettings(MasterInstance);
        }

        #region XML Serialisation

        /// <summary>
        /// Element and attribute names in the settings XML; matching against them is
        /// case-sensitive.
        /// </summary>
        const string STR_Window = "Window";
        const string STR_Condition = "Condition";
        const string STR_Fields = "Fields";
        const string STR_Active = "active";
        const string STR_Caption = "caption";
        const string STR_Returnmovestonextfield = "returnmovestonextfield";
        const string STR_Interfld = "interfld";
        const string STR_Opacity = "opacity";
        const string STR_Windowmode = "windowmode";
        const string STR_Displaymode = "displaymode";
        const string STR_ClearValuesAfterEachBatch = "clearvaluesafterbatch";

        /// <summary>
        /// Each setting is read in its own try block, so a missing attribute (the indexer returns
        /// null and InnerText throws) or a bad value leaves just that property at its current
        /// value. Only child elements of element are visited; comments and text nodes are skipped
        /// by OfType.
        /// </summary>
        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element) {
            base.ImportFromXmlElement(doc, element);
            if (element != null) {
                foreach (XmlElement dataItem in element.OfType<XmlElement>()) {
                    #region window

                    if (dataItem.Name == STR_Window) {
                        try {Caption = dataItem.Attributes[STR_Caption].InnerText;} catch {}
                        try {ReturnMovesToNextField = Convert.ToBoolean(dataItem.Attributes[STR_Returnmovestonextfield].InnerText);} catch {}
                        // Parsed as a 16-bit value although the property is Int32, so a number
                        // outside -32768..32767 throws and the previous spacing is kept.
                        try {InterFldSpacing = Convert.ToInt16(dataItem.Attributes[STR_Interfld].InnerText);} catch {}

                        try {
                            var mode = dataItem.Attributes[STR_Windowmode].InnerText;
                            // Enum.Parse accepts a case-sensitive member name or a numeric string;
                            // an unknown name throws and is ignored.
                            WindowMode = (WindowModes) Enum.Parse(typeof (WindowModes), mode);
                        } catch {}
                        try {
                            var mode = dataItem.Attributes[STR_Displaymode].InnerText;
                            DisplayMode = (DisplayModes) Enum.Parse(typeof (DisplayModes), mode);
                        } catch {}

                        try {
                            Double opacity;
                            // With the invariant culture "0.8" reads as 0.8 on every machine; text
                            // that does not parse leaves FadeOpacity unchanged.
                            if (Double.TryParse(dataItem.Attributes[STR_Opacity].InnerText, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out opacity)) {
                                FadeOpacity = opacity;
                            }
                        } catch {}

                        try {
                            // Checked for null explicitly, so XML without this attribute keeps the
                            // default of true.
                            var clearValsAttr = dataItem.Attributes[STR_ClearValuesAfterEachBatch];
                            if (clearValsAttr != null) {
                                ClearValuesAfterEachBatch = Convert.ToBoolean(clearValsAttr.InnerText);
                            }
                        } catch {}
                        
                        if (dataItem.HasChildNodes) {
                            foreach (XmlElement child in dataItem.ChildNodes.OfType<XmlElement>()) {
                                if (child.Name == STR_Condition) {
                                    // InnerXml keeps the condition's markup as raw text; with
                                    // several Condition children the last one wins.
                                    Condition = child.InnerXml;
                                }
                            }
                        }
                    }

                    #endregion

                    #region Fields

                        else if (dataItem.Name == STR_Fields) {
                            // The list is replaced rather than appended to, so a second Fields
                            // element discards the fields of the first.
                            Fields = new List<DynaField>();
                            foreach (XmlElement field in dataItem.ChildNodes.OfType<XmlElement>()) {
                                Fields.Add(new DynaField(field));
                            }
                        }

                    #endregion
                }
            }
        }

        /// <summary>
        /// Writes the base settings into parentElement, then loads the profile's settings file into
        /// doc, replacing its content, and writes the base settings again into that document's
        /// root. Load or export failures are swallowed, and the method returns null.
        /// </summary>
        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement) {
            base.ExportToXmlElements(doc, parentElement);

            // Load settings from profile-specific configuration file
            var fileName = MasterInstance.GetSettingsFilePath(MasterInstance.ScanToPDFInstance.DocumentProfile);
            try {
                doc.Load(fileName);
                var docRoot = doc.DocumentElement;

                base.ExportToXmlElements(doc, docRoot);
            }
            catch {}

            return null;
        }

        #endregion

        /// <summary>
        /// Builds one table row per field: column 0 holds the prompt label when the field needs
        /// one, column 1 the input control. Tab indexes count 0, 1, 2 and so on across fields, so
        /// keyboard order follows the order of Fields. A null Fields gives an empty form.
        /// </summary>
        internal DynaForm GetDynamicFormFields() {
            int rowIdx = 0;
            
            var frm = new DynaForm();
            const int height = 35;
            var promptSize = new System.Drawing.Size(250, height);
            var fieldSize = new System.Drawing.Size(600, height);

            if (Fields != null) {
                int tabIndex = 0;

                frm.fieldTableLayoutPanel.RowCount = Fields.Count;
                foreach (var fld in Fields) {
                    string fieldPrompt = string.Empty;
                    var ctlSize = System.Drawing.Size.Empty;

                    // With a separate label the control gets the 250-pixel width; otherwise the
                    // prompt is handed to the control itself, for example as a check box caption,
                    // and it gets the 600-pixel width.
                    if (fld.RequiresPromptLabel) {
                        var promptLabel = new Label {
                            Name = fld.Name + "label",
                            AutoSize = true,
                            Text = fld.Prompt,
                            TabIndex = 0
                        };
                        frm.fieldTableLayoutPanel.Controls.Add(promptLabel, 0, rowIdx);
                        ctlSize = promptSize;
                    }
                    else {
                        fieldPrompt = fld.Prompt;
                        ctlSize = fieldSize;
                    }

                    Control ctl = GetNewControlInstance(fld, fld.Name, fld.fieldType, fieldPrompt, ctlSize, tabIndex++);

                    frm.fieldTableLayoutPanel.Controls.Add(ctl, 1, rowIdx);
                    rowIdx++;
                }
            }

            return frm;
        }

        /// <summary>
        /// True in DesignMode and Locked; controls are then not anchored to the right and keep
        /// their given width instead of stretching with the cell.
        /// </summary>
        bool FixedSizedFields {
            get { return WindowMode == WindowModes.DesignMode || WindowMode == WindowModes.Locked; }
        }

        #region Dyna field mechanics

        /// <summary>
        /// Maps the field type to a Dyna control; a type the switch does not list leaves ctl null,
        /// and null is returned. fldSize is a struct copy, so widening it for dates does not affect
        /// the caller.
        /// </summary>
        private Control GetNewControlInstance(DynaField fld, string fieldName, DynaField.FieldType fieldType, string fieldPrompt, System.Drawing.Size fldSize, int tabIndex) {
            Control ctl = null;
            bool fixedSize = FixedSizedFields;
            switch (fieldType) {
                case DynaField.FieldType.Label:
                    ctl = new DynaLabel(fixedSize);
                    break;
                case DynaField.FieldType.TextBox:
                    ctl = new DynaTextBox(fixedSize);
                    break;
                case DynaField.FieldType.CheckBox:
                    ctl = new DynaCheckBox(fixedSize);
                    break;
                case DynaField.FieldType.DropDownList:
                    ctl = new DynaDropdownList(fixedSize, ComboBoxStyle.DropDownList);
                    break;
                case DynaField.FieldType.DropDownCombo:
                    ctl = new DynaDropdownList(fixedSize, ComboBoxStyle.DropDown);
                    break;
                case DynaField.FieldType.DropDownSimple:
                    ctl = new DynaDropdownList(fixedSize, ComboBoxStyle.Simple);
                    break;
                case DynaField.FieldType.Date:
                    ctl = new DynaDate(fixedSize);
                    // Date controls use 250 pixels even when the field has no separate prompt
                    // label.
                    fldSize.Width = 250;
                    break;
                case DynaField.FieldType.TreeView:
                    ctl = new DynaTreeView(fixedSize, fld.InnerXML);
                    break;
            }

            var inputCtl = ctl as IDynaControl;
            if (inputCtl != null) {
                // A label only receives its text and keeps its auto size, with no name or tab
                // index. Other controls get the field name, size and tab index, and the prompt
                // goes through StringValue, which each control type handles in its own way.
                if (fieldType == DynaField.FieldType.Label) {
                    ctl.Location = new System.Drawing.Point(0, 0);
                    inputCtl.StringValue = fieldPrompt;
                }
                else {
                    ctl.Location = new System.Drawing.Point(0, 0);
                    ctl.Name = fieldName;
                    ctl.Size = fldSize;
                    inputCtl.StringValue = fieldPrompt;
                    ctl.TabIndex = tabIndex;
                }
            }

            return ctl;
        }

        #endregion
    }
}
