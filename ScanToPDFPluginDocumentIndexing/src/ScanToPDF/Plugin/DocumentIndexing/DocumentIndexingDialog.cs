/*
 * Builds a data entry form at run time from the configured field list, collects what the operator
 * types, and returns it through a callback when the dialog closes. The constructor first reads
 * per-field data source settings into FormField, then WindowSetup creates a prompt label and an
 * input control for each field, stacks them top to bottom, fills defaults from expressions,
 * optionally loads list rows through OleDb or SqlClient, and restores saved geometry. On closing,
 * the values are gathered and mandatory fields are checked; on success each value is written to
 * DocumentIndexing and to the global collection before DialogEndedCallback runs. The window mode
 * decides which of resizing, field dragging, pattern validation and position saving are active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

using Vallator.Core.Localisation;
using Vallator.Core.Serialization;
using Vallator.Parsers;
using ScanToPDF;
using ScanToPDF.Plugin.DocumentIndexing.CSharpRectTracker;

namespace ScanToPDF.Plugin.DocumentIndexing
{
    /// <summary>
    /// Implements ILocalisable so the host can push language changes; both
    /// LoadLanguageDependentResources overloads end up updating only the OK and Cancel captions.
    /// </summary>
    internal class DocumentIndexingDialog : Form, ILocalisable
    {
        /// <summary>
        /// Access point to the host instance: localiser, message boxes, expression parser, plug-in
        /// data folder, document profile and command-line arguments all come through it.
        /// </summary>
        private PlugInMain PlugInMain;
        /// <summary>
        /// Supplies the Document used as context for default value expressions, and is handed back
        /// to DialogEndedCallback with Cancel and DialogResult filled in.
        /// </summary>
        private DocumentDialogEventArgs documentDialogEventArgs;
        /// <summary>
        /// Running tab order counter: each input field takes the next value in settings order, then
        /// OK and Cancel take the two after, e.g. three fields get 0, 1, 2 and OK 3, Cancel 4.
        /// </summary>
        private int tabIndex;
        /// <summary>
        /// Holds the controls from the last bulk AddRange so DisposeOfUnusedControls can remove and
        /// dispose exactly that set.
        /// </summary>
        private Control[] lastAddedControls;
        /// <summary>
        /// Client height captured before fields are laid out; the resize handler skips relayout
        /// while the height still equals this value.
        /// </summary>
        private int startingHeight;
        /// <summary>
        /// The tracker currently drawn around a control picked in design mode; at most one exists,
        /// because each mouse-down disposes the previous one first.
        /// </summary>
        RectTracker CSharpTracker;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cmdOK;
        /// <summary>
        /// Ticks every 1000 ms (set in InitializeComponent) to poll the cursor and set opacity.
        /// </summary>
        private System.Windows.Forms.Timer opacityTimer;
        private System.Windows.Forms.Button cmdCancel;

        /// <summary>
        /// Filled by ReadFormXml with DynaFormSettings entries; the data source lookups search it
        /// by trimmed field name.
        /// </summary>
        private ArrayList FormField = new ArrayList();
        private DocumentIndexingConfig.DynaWindowSettings objForm = new DocumentIndexingConfig.DynaWindowSettings();
        private DocumentIndexingSettings settings { get; set; }
        /// <summary>
        /// Receives the entered values when OK is accepted; each value is written by name, so an
        /// existing variable with the same name is updated through Write.
        /// </summary>
        internal ScanToPDFVariableCollection DocumentIndexing { get; set; }
        /// <summary>
        /// Used both as the variable source for default value expressions and as a second
        /// destination for the accepted values.
        /// </summary>
        private ScanToPDFVariableCollection _globalVars { get; set; }

        /// <summary>
        /// True until the constructor finishes, so Resize events raised while fields and sizes are
        /// being set up are ignored.
        /// </summary>
        private bool formLoading = true;
        /// <summary>
        /// Set by the OK and Cancel click handlers before Close; the Closing handler reads this
        /// flag, not the form's DialogResult, to tell acceptance from cancellation.
        /// </summary>
        private bool OKpressed = false;
        /// <summary>
        /// Nominal row height in pixels; rows advance by this plus InterFldSpacing whatever the
        /// real control height is.
        /// </summary>
        const int fieldHeight = 20;

        /// <summary>
        /// Opacity applied when the cursor is outside the window; at 1 it equals the opacity used
        /// inside.
        /// </summary>
        private double fadeOpacity = 1;
        /// <summary>
        /// Top offset in pixels of the first row, used both in the initial layout and when rows are
        /// spread out on resize.
        /// </summary>
        int fldStartPosition = 8;
        float lastFontSize = 9.75F;

        /// <summary>
        /// Raised once per finished dialog from the Closing handler; it is not raised when an OK
        /// close is refused for a missing mandatory field.
        /// </summary>
        internal System.EventHandler<DocumentDialogEventArgs> DialogEndedCallback;

        /// <summary>
        /// The order of steps matters: InitializeComponent must create the buttons before they are
        /// hooked, startingHeight must be read before WindowSetup changes the size, and ReadFormXml
        /// must fill FormField before WindowSetup, because field initialisation looks up list data
        /// sources there.
        /// </summary>
        internal DocumentIndexingDialog(PlugInMain plugInMain, DocumentIndexingSettings documentIndexingSettings, DocumentDialogEventArgs evArgs, ScanToPDFVariableCollection globalVars)
        {
            PlugInMain = plugInMain;
            documentDialogEventArgs = evArgs;
            _globalVars = globalVars;
            settings = documentIndexingSettings;
            InitializeComponent();
            // Both buttons record the outcome before calling Close, so the Closing handler sees
            // the right flag; closing by any other route leaves OKpressed false and counts as a
            // cancel.
            cmdOK.Click += delegate { OKpressed = true; Close(); };
            cmdCancel.Click += delegate { OKpressed = false; Close(); };

            // All checks and the hand-back of values run in this handler, which is why a refused
            // OK is done by cancelling the close.
            Closing += new CancelEventHandler(DocumentIndexingDialogClosing);

            if (DocumentIndexing == null)
            {
                DocumentIndexing = new ScanToPDFVariableCollection();
            }

            // Escape always maps to Cancel. Enter maps to OK only when Return is not used to step
            // between fields, otherwise Enter in a field would close the dialog.
            CancelButton = cmdCancel;
            if (settings.ReturnMovesToNextField == false)
            {
                AcceptButton = cmdOK;
            }

            // Taken from the designer's client size, before any field or saved position changes
            // it.
            startingHeight = ClientRectangle.Height;

            LoadLanguageDependentResources(this.PlugInMain.ScanToPDFInstance.Localiser);

            DocumentIndexingConfig.DocumentIndexingSettingsMainForm objDocFormSettings = new DocumentIndexingConfig.DocumentIndexingSettingsMainForm(this.PlugInMain.ScanToPDFInstance.Localiser);
            string settingsFilePath = this.PlugInMain.GetCurrentSettingsFilePath();
            // Fills objForm and FormField from the current settings file.
            objDocFormSettings.ReadFormXml(settingsFilePath, objForm, FormField);

            WindowSetup();

            Text = documentIndexingSettings.Caption;
            Icon = plugInMain.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.ToolbarIcon) as Icon;
            // Buttons come after all fields in tab order, because SetupIndexingFields has already
            // advanced tabIndex once per field.
            cmdOK.TabIndex = tabIndex++;
            cmdCancel.TabIndex = tabIndex++;
            formLoading = false;
        }

        /// <summary>
        /// Implements the <see cref="ILocalisable.LoadLanguageDependentResources"/> method.
        /// </summary>
        public void LoadLanguageDependentResources(object sender, LanguageEventArgs languageEventArgs)
        {
            LoadLanguageDependentResources(languageEventArgs.Localiser);
        }
        /// <summary>
        /// Implements the <see cref="ILocalisable.LoadLanguageDependentResources"/> method.
        /// </summary>
        public void LoadLanguageDependentResources(ILocaliser localiser)
        {
            // The null check only gates the update; the caption texts are always read from the
            // host's localiser.
            if (localiser != null)
            {
                cmdOK.Text = this.PlugInMain.ScanToPDFInstance.Localiser.ResourceString("Standard.CmdOKText");
                cmdCancel.Text = this.PlugInMain.ScanToPDFInstance.Localiser.ResourceString("Standard.CmdCancelText");
            }
        }

        /// <summary>
        /// As fields are added there is always the possibility that the last set were not added
        /// to the form and need to be undone otherwise there is the possibility of resource leaks.
        /// </summary>
        /// <param name="removeFromControls">If true then each control is removed form the current
        /// <see cref="DocumentIndexingDialog" /> control collection before the control is disposed.</param>
        private void DisposeOfUnusedControls(bool removeFromControls)
        {
            // Controls are optionally removed from the form, then disposed; exceptions from Remove
            // are swallowed, those from Dispose are not.
            if(lastAddedControls != null && lastAddedControls.Length > 0)
            {
                foreach (Control ctrl in lastAddedControls)
                {
                    if (removeFromControls)
                    {
                        try
                        {
                            Controls.Remove(ctrl);
                        }
                        catch
                        { // don't care!
                        }
                    }
                    ctrl.Dispose();
                }
                // Clearing the array makes a second call a no-op, so the same controls are never
                // disposed twice.
                lastAddedControls = null;
            }
        }

        /// <summary>
        /// How the window modes map onto behaviour: DesignMode has fixed-size, draggable fields, no
        /// validation, saves and loads positions, is sizable and has movable buttons. Locked has
        /// fixed fields, validation and loads but never saves positions. HorizontalResizing
        /// stretches fields, saves and loads, and is sizable. FullResizing stretches fields, saves,
        /// is sizable, but never loads saved positions.
        /// </summary>
        private bool FixedSizedFields { get { return settings.WindowMode == WindowModes.DesignMode || settings.WindowMode == WindowModes.Locked; } }
        private bool CanMoveFields { get { return settings.WindowMode == WindowModes.DesignMode; } }
        private bool ShouldPerformFieldValidation { get { return !CanMoveFields; } }
        private bool ShouldFlushWindowPositions
        {
            get { return (settings.WindowMode == WindowModes.DesignMode || settings.WindowMode == WindowModes.HorizontalResizing || settings.WindowMode == WindowModes.FullResizing); }
        }
        private bool ShouldLoadWindowPositions{ get { return (settings.WindowMode == WindowModes.DesignMode || settings.WindowMode == WindowModes.HorizontalResizing || settings.WindowMode == WindowModes.Locked); } }
        private bool SizableWindow { get { return settings.WindowMode == WindowModes.DesignMode || settings.WindowMode == WindowModes.HorizontalResizing || settings.WindowMode == WindowModes.FullResizing; } }
        private bool CanMoveOKCancel { get { return settings.WindowMode == WindowModes.DesignMode; } }

        /// <summary>
        /// Walks the form's top-level controls in collection order, which after the two buttons is
        /// the order fields were added, so the first missing mandatory field reported is the first
        /// in settings order. Controls whose field has no name are skipped entirely, neither
        /// collected nor checked.
        /// </summary>
        private void GetEnteredValues(out List<IDynaControl> mandatoryUnfilledFields, out ScanToPDFVariableCollection enteredValues)
        {
            mandatoryUnfilledFields = null;
            enteredValues = new ScanToPDFVariableCollection();

            if (Controls != null)
            {
                foreach (Control ctrl in Controls)
                {
                    IDynaControl dynaCtrl = ctrl as IDynaControl;
                    if (dynaCtrl != null)
                    {
                        string variableName = dynaCtrl.DynaField.Name;
                        if (string.IsNullOrEmpty(variableName) == false)
                        {
                            object variableValue = null;
                            // A dropdown with a non-empty DisplayMemberValue reports that in place
                            // of Value; every other control reports Value.
                            if (ctrl is DynaDropdownList && string.IsNullOrEmpty(dynaCtrl.DisplayMemberValue) == false)
                            {
                                variableValue = dynaCtrl.DisplayMemberValue;
                            }
                            else
                            {
                                variableValue = dynaCtrl.Value;
                            }

                            if (dynaCtrl.DynaField.Mandatory)
                            {
                                // A value counts as missing when it is null or its text is empty;
                                // the list stays null when nothing is missing, so callers must
                                // test for null as well as count.
                                if (variableValue == null || variableValue.ToString() == string.Empty)
                                {
                                    if(mandatoryUnfilledFields == null)
                                    {
                                        mandatoryUnfilledFields = new List<IDynaControl>();
                                    }
                                    mandatoryUnfilledFields.Add(ctrl as IDynaControl);
                                }
                            }
                            // Every named field is collected, filled or not, carrying its
                            // IncludeInPDFMetaData flag with it.
                            ScanToPDFVariable newVariable = new ScanToPDFVariable(variableName, variableValue, dynaCtrl.DynaField.IncludeInPDFMetaData);
                            enteredValues.Add(variableName, newVariable);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancelling Validating keeps focus in the failing control; in DesignMode validation is
        /// off so fields can be clicked and dragged freely.
        /// </summary>
        private void fld_Validating(object sender, CancelEventArgs e)
        {
            if (ShouldPerformFieldValidation)
            {
                if (!ValidateField(sender as IDynaControl))
                {
                    e.Cancel = true;
                }
            }
        }

        private bool ValidateField(IDynaControl ctrl)
        {
            DynaField fld = ctrl.DynaField;
            // Rules: an empty pattern always passes, and an empty value passes when the field is
            // optional. A pattern that fails to compile throws inside the try and ends up
            // returning true.
            if (fld.ValidationPattern != string.Empty)
            {
                if (ctrl.StringValue == string.Empty && !fld.Mandatory)
                {
                    return true;
                }
                try
                {
                    Regex objPattern = new Regex(fld.ValidationPattern);
                    if (!objPattern.IsMatch(ctrl.StringValue))
                    {
                        // The warning text is the field's own ValidationError, shown before focus
                        // is kept.
                        PlugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Warning, fld.ValidationError);
                        return false;
                    }
                    // The mismatch case has already returned, so this returns true.
                    return (objPattern.IsMatch(ctrl.StringValue));
                }
                catch { } // Invalid pattern - do not complain
            }
            return true;
        }

        private void fld_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only hooked when ReturnMovesToNextField is set. Marking the key handled stops the
            // carriage return reaching the control.
            if (e.KeyChar == '\r')
            {
                MoveToNextFld(sender as Control);
                e.Handled = true;
            }
        }
        private void fld_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Every click re-runs the data source lookup, so filtered lists follow the text
                // typed so far; any database error is swallowed, and FillDetails clears the list
                // before filling, so a failed query leaves it empty.
                GetOtherDataSourceDynamic((sender as Control) as IDynaControl, FormField, ((sender as Control) as IDynaControl).DynaField.Name);
            }
            catch
            { 
            }
        }
        private void MoveToNextFld(Control ctrlField)
        {
            // Finds the control whose TabIndex is one higher. From the last field this lands on
            // OK, e.g. from tab 2 of three fields to OK at 3. Prompt labels all carry TabIndex 0,
            // which is never the target.
            int newTabIndex = ctrlField.TabIndex + 1;
            foreach (Control ctrl in Controls)
            {
                if (ctrl.TabIndex == newTabIndex)
                {
                    ctrl.Focus();
                    break;
                }
            }
        }

        private void WindowSetup()
        {
            // Do some stuff to make configuration a bit easier for basic features
            const int minWidth = 200;
            // The layout bottom plus 40 gives the height floor. For three fields with
            // InterFldSpacing 5: position goes 8, 33, 58, ends at 83, plus a 23 pixel button gives
            // 106, so minHeight is 146.
            int minHeight = SetupIndexingFields() + 40;
            if (SizableWindow)
            {
                FormBorderStyle = FormBorderStyle.Sizable;
            }
            else
            {
                FormBorderStyle = FormBorderStyle.FixedDialog;
            }
            // Saved geometry is applied before the mode limits below, so in HorizontalResizing the
            // restored height is replaced by minHeight while the restored width is kept, and
            // MinimumSize can still enlarge a restored window.
            if (ShouldLoadWindowPositions)
            {
                // Load the positions of the window and controls from any existing configuration
                LoadWindowPositions();
            }
            // FullResizing allows the window to shrink to half the computed height; the resize
            // handler then shrinks text box fonts if the rows no longer fit.
            if (settings.WindowMode == WindowModes.FullResizing)
            {
                MinimumSize = new Size(minWidth, minHeight / 2);
                Height = minHeight;
                // Horizontal + Vertical resizing is enabled
            }
            else if (settings.WindowMode == WindowModes.HorizontalResizing)
            {
                // Minimum and maximum height are equal, so only the width can change.
                const int maxWidth = 3000;
                // Horizontal only resizing of form is enabled
                MinimumSize = new Size(minWidth, minHeight);
                MaximumSize = new Size(maxWidth, minHeight);
                Height = minHeight;
            }
            else if (!SizableWindow && Height < minHeight
                     && !File.Exists(GetWindowPositionsFilePath(PlugInMain.ScanToPDFInstance.DocumentProfile)))
            {
                Height = minHeight;
            }
            Refresh();
        }

        /// <summary>
        /// Returns the y coordinate just below the last row plus one button height, which
        /// WindowSetup turns into the minimum window height.
        /// </summary>
        private int SetupIndexingFields()
        {
            // Setup the data entry fields
            // Create array of all controls for bulk add to form
            ArrayList aList = new ArrayList();
            // Empty place to hold the controls if any are ever added to the array
            Control[] mnuArray = null;
            // Start positioning field labels / controls below dialog title
            int position = fldStartPosition;
            foreach (DynaField fld in settings.Fields)
            {
                LoadField(fld, ref position, ref aList);
            }
            if (aList.Count > 0)
            {
                // Take all the controls that were added in "LoadField" and add them to the window as quickly as possible
                mnuArray = new Control[aList.Count];
                aList.CopyTo(mnuArray);
                // All field controls are added in one AddRange call, and the same array is
                // remembered as lastAddedControls.
                this.Controls.AddRange(mnuArray);
                lastAddedControls = mnuArray;
            }
            // Clean up any resources of allocated to form fields just added
            aList.Clear();
            // Position OK & Cancel buttons directly below last field
            position += cmdOK.Height;
            // In DesignMode the buttons keep their designer locations, anchored top-left, and can
            // be picked with the tracker like any field.
            if(CanMoveOKCancel)
            {
                cmdCancel.MouseDown += new MouseEventHandler(fld_MouseDown);
                cmdOK.MouseDown += new MouseEventHandler(fld_MouseDown);
                cmdCancel.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                cmdOK.Anchor     = AnchorStyles.Left | AnchorStyles.Top;
            }
            else
            {
                // Buttons are pinned 5 pixels from the bottom right corner of the current client
                // area. With the designer's 526 by 173 client size and 75 by 23 buttons, Cancel
                // goes to (446, 145) and OK to (366, 145).
                int cancelButtonTop = this.ClientRectangle.Height - 5 - cmdCancel.Height;
                // Position Cancel button at the bottom right of the window
                cmdCancel.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                // Anchor is switched to Left|Top while Location is set and only then restored to
                // Bottom|Right, so later resizes keep the buttons in the corner.
                cmdCancel.Location = new Point(this.ClientRectangle.Width - 5 - cmdCancel.Width, cancelButtonTop);
                cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                // Position OK button to the left of the Cancel button
                cmdOK.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                cmdOK.Location = new Point(cmdCancel.Left - 5 - cmdOK.Width, cancelButtonTop);
                cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            }
            // This is the layout bottom, not the button top; the buttons were placed from the
            // client rectangle instead.
            return position;
        }

        /// <summary>
        /// Adds one row to controlArrayList and advances position by fieldHeight plus
        /// InterFldSpacing, e.g. with spacing 5 a row at 8 moves position to 33.
        /// </summary>
        private void LoadField(DynaField fld, ref int position, ref ArrayList controlArrayList)
        {
            Size fieldSize = new Size(250, fieldHeight);
            Size labelPromptSize = new Size(600, fieldHeight);

            string fldPrompt = string.Empty;
            Point fldLocation = Point.Empty;
            Size fldSize = Size.Empty;
            Control newField;
            // With a separate label, the label sits at x 10 and the input at x 100, 250 pixels
            // wide; without one, the prompt text becomes the control's initial text and the input
            // starts at x 10, 600 pixels wide.
            if (fld.RequiresPromptLabel)
            {
                Label lblPrompt = new Label();
                // The label is named after its field so its bounds can be saved and restored with
                // the other controls.
                lblPrompt.Name = fld.Name + "label";
                lblPrompt.AutoSize = true;
                lblPrompt.Location = new Point(10, position);
                lblPrompt.Text = fld.Prompt;
                lblPrompt.TabIndex = 0;
                if (CanMoveFields)
                {
                    lblPrompt.MouseDown += new MouseEventHandler(fld_MouseDown);
                }
                // Fixed modes keep the label's size; the resizing modes anchor it on all four
                // sides so it stretches with the window.
                if (FixedSizedFields)
                {
                    lblPrompt.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                }
                else
                {
                    lblPrompt.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
                }
                controlArrayList.Add(lblPrompt);
                // Kept on the field so the resize handler can move the label together with its
                // input.
                fld.FormLabel = lblPrompt;

                fldLocation = new Point(100, position);
                fldSize = fieldSize;
            }
            else
            {
                fldPrompt = fld.Prompt;
                fldLocation = new Point(10, position);
                fldSize = labelPromptSize;
            }

            // Each input takes the next tab index here, in settings order.
            newField = GetNewControlInstance(fld, fld.Name, fld.fieldType, fldPrompt, fldLocation, fldSize, tabIndex++);
            controlArrayList.Add(newField);
            // Must run after the control exists: it wires the events, links the field and control
            // both ways, and sets the default value.
            InitialiseDynaControl(fld, newField as IDynaControl);

            // Rows advance by the nominal fieldHeight, not the control's real height, so taller
            // controls such as tree views can overlap the next row.
            int fldHeightWithSpacing = fieldSize.Height + settings.InterFldSpacing;
            position = position + fldHeightWithSpacing;
        }

        private void InitialiseDynaControl(DynaField fld, IDynaControl dynaControl)
        {
            // The two-way link is what GetEnteredValues, the resize handler and ChangeFontSizes
            // rely on.
            dynaControl.DynaField = fld;
            fld.FormControl = dynaControl;
            (dynaControl as Control).Validating += new CancelEventHandler(fld_Validating);
            if (settings.ReturnMovesToNextField)
            {
                (dynaControl as Control).KeyPress += new KeyPressEventHandler(fld_KeyPress);
            }
            (dynaControl as Control).Click += new System.EventHandler(fld_Click);
            if (CanMoveFields)
            {
                (dynaControl as Control).MouseDown += new MouseEventHandler(fld_MouseDown);
            }
            string defaultValueText = string.Empty;
            // Default values are expressions evaluated against the global variables with the
            // current document as context; a parse failure gives an empty default.
            ExpressionParser defaultValueExpressionParser = PlugInMain.ScanToPDFInstance.GetExpressionParser(fld.DefaultValueFormat, _globalVars);
            defaultValueExpressionParser.ContextualDocument = documentDialogEventArgs.Document;
            if (!defaultValueExpressionParser.TryParseExpression(out defaultValueText))
            {
                defaultValueText = string.Empty;
            }
            string defaultListText = string.Empty;
            // The same parser is reused for the list expression, so the document context set above
            // still applies.
            defaultValueExpressionParser.Expression = fld.DefaultValueListFormat;
            if (defaultValueExpressionParser.TryParseExpression(out defaultListText))
            {
                if (defaultListText != null)
                {
                    object[] strListNew;
                    // The list is split on commas without trimming, e.g. "A, B" gives "A" and "
                    // B".
                    object[] strList = defaultListText.Split(",".ToCharArray());
                    strListNew = strList;
                    dynaControl.ValueList = strListNew;
                }
                // Runs only when the list expression parsed; a configured "load" data source then
                // fills the control, and any database error propagates out of the dialog's
                // construction.
                GetOtherDataSource(dynaControl, FormField, fld.Name);
            }
            // specify some 'standard' defaultText...
            if (fld.fieldType == DynaField.FieldType.Date)
            {
                // An empty or unparseable date default becomes DateTime.MinValue.
                // DateTime.TryParse uses the current culture, so a default such as "03/04/2024" is
                // read by the machine's date order.
                if (defaultValueText == string.Empty)
                {
                    dynaControl.Value = DateTime.MinValue;
                }
                else
                {
                    DateTime parsedDate;
                    if (DateTime.TryParse(defaultValueText, out parsedDate))
                    {
                        dynaControl.Value = parsedDate;
                    }
                    else
                    {
                        dynaControl.Value = DateTime.MinValue;
                    }
                }
            }
            else
            {
                // Value is assigned after the list and data source are set, so a dropdown can
                // select a default among the loaded items.
                dynaControl.Value = defaultValueText;
            }
            dynaControl.CharacterCasing = fld.characterCasing;
        }

        /// <summary>
        /// Maps each field type to its control. Every control gets the fixed-size flag, a location
        /// and its prompt text; Label fields get no name, size or tab index, so they are not saved
        /// in the position file and are skipped when Return moves between fields.
        /// </summary>
        Control GetNewControlInstance(DynaField fld, string fieldName, DynaField.FieldType fieldType, string fieldPrompt, Point fldLocation, Size fldSize, int tabIndex)
        {
            Control newControl = null;
            switch (fieldType)
            {
                case DynaField.FieldType.Label:
                    newControl = new DynaLabel(FixedSizedFields);
                    break;

                case DynaField.FieldType.TextBox:
                    newControl = new DynaTextBox(FixedSizedFields);
                    break;

                case DynaField.FieldType.CheckBox:
                    newControl = new DynaCheckBox(FixedSizedFields);
                    break;

                case DynaField.FieldType.DropDownList:
                    newControl = new DynaDropdownList(FixedSizedFields, ComboBoxStyle.DropDownList);
                    break;

                case DynaField.FieldType.DropDownCombo:
                    newControl = new DynaDropdownList(FixedSizedFields, ComboBoxStyle.DropDown);
                    break;
                case DynaField.FieldType.DropDownSimple:
                    newControl = new DynaDropdownList(FixedSizedFields, ComboBoxStyle.Simple);
                    break;
                case DynaField.FieldType.Date:
                    newControl = new DynaDate(FixedSizedFields);
                    // Date controls are always 250 pixels wide, even in the label-less layout
                    // where other inputs are 600.
                    fldSize.Width = 250;
                    break;
                case DynaField.FieldType.TreeView:
                    newControl = new DynaTreeView(FixedSizedFields, fld.InnerXML);
                    break;
            }
            // A type with no case here leaves newControl null, and nothing is positioned.
            IDynaControl newDynaControl = newControl as IDynaControl;
            if (newDynaControl != null)
            {
                newControl.Location = fldLocation;
                newDynaControl.StringValue = fieldPrompt;
                if (fieldType != DynaField.FieldType.Label)
                {
                    newControl.Name = fieldName;
                    newControl.Size = fldSize;
                    newControl.TabIndex = tabIndex;
                }
            }
            return newControl;
        }

        private string GetWindowPositionsFilePath(string docType)
        {
            // One file per document profile under PlugInDataFolder\Positions, e.g. <data
            // folder>\Positions\<profile>.xml; the docType argument does not enter the path.
            return (PlugInMain.PlugInDataFolder + System.IO.Path.DirectorySeparatorChar + "Positions" + System.IO.Path.DirectorySeparatorChar + PlugInMain.ScanToPDFInstance.DocumentProfile + ".xml");
        }

        /// <summary>
        /// Values are gathered on every close, but they are written out and mandatory fields
        /// checked only when OK was pressed.
        /// </summary>
        private void DocumentIndexingDialogClosing(object sender, CancelEventArgs e)
        {
            ScanToPDFVariableCollection enteredValues;
            List<IDynaControl> mandatoryField;
            GetEnteredValues(out mandatoryField, out enteredValues);
            if (OKpressed)
            {
                // Positions are saved before the mandatory check, so they are kept even when the
                // close is then refused.
                if (ShouldFlushWindowPositions)
                {
                    FlushWindowPositions();
                }
                // Only the first missing field is reported and focused; the operator sees one
                // message per attempt.
                if (mandatoryField != null && mandatoryField.Count > 0)
                {
                    IDynaControl missingControl = mandatoryField[0];
                    string message = string.Format(PlugInMain.ScanToPDFInstance.Localiser.ResourceString("DocumentIndexing.MandatoryField.Error"), missingControl.DynaField.Prompt);
                    if (PlugInMain.ScanToPDFInstance.ScanToPDFUI != null)
                    {
                        PlugInMain.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.Warning, message);
                    }
                    // Cancelling the close keeps the dialog open with focus on the missing field.
                    missingControl.Focus();
                    e.Cancel = true;
                }
                else
                {
                    if (DocumentIndexing == null)
                    {
                        DocumentIndexing = new ScanToPDFVariableCollection();
                    }
                    // Each value goes to both collections, so later documents in the same session
                    // can use it in their default expressions.
                    foreach (var variable in enteredValues)
                    {
                        DocumentIndexing.Write(variable.Value);
                        _globalVars.Write(variable.Value);
                    }
                }
            }
            if (DialogEndedCallback != null)
            {
                // The callback fires on any cancel, and on OK only when the close went through; a
                // refused OK keeps the dialog open without notifying.
                if (!OKpressed || !e.Cancel)
                {
                    // Cancel and DialogResult are always opposites, taken from the flag before it
                    // is reset.
                    documentDialogEventArgs.Cancel = !OKpressed;
                    documentDialogEventArgs.DialogResult = OKpressed;
                    // Resetting before the callback and again below ensures a later close by other
                    // means is not taken as OK.
                    OKpressed = false;
                    DialogEndedCallback(this, documentDialogEventArgs);
                }
            }
            OKpressed = false;
        }

        private void DocumentIndexingDialogResize(object sender, EventArgs e)
        {
            // Don't want to resize the form if only fields are allowed to move or the form is just loading
            if (formLoading || FixedSizedFields)
            {
                return;
            }
            // Only the resizing modes get here. Example: client height 300, three 20-pixel rows
            // total 60, leaving 240, so each gap is 80 and rows sit at 8, 108 and 208.
            if (ClientRectangle.Height != startingHeight)
            {
                SuspendLayout();
                // Row heights only; labels share their input's row and are moved with it.
                int totalFieldSize = TotalFieldsSize;

                if (totalFieldSize > ClientRectangle.Height)
                {
                    // When the rows no longer fit, text box fonts shrink to 7 points; lastFontSize
                    // records the size used.
                    ChangeFontSizes(7f);
                    totalFieldSize = TotalFieldsSize;
                }

                // A negative remainder is clamped so rows are packed with no gap rather than
                // overlapping.
                int availableFldHeight = ClientRectangle.Height - totalFieldSize;
                if (availableFldHeight < 0)
                {
                    availableFldHeight = 0;
                }

                int avFldSpace = 1;
                if (settings.Fields.Count > 0)
                {
                    // Integer division drops the remainder pixels, e.g. 100 left over for 3 fields
                    // gives gaps of 33.
                    avFldSpace = availableFldHeight / settings.Fields.Count;
                }
                int currentTop = fldStartPosition;
                foreach (DynaField fld in settings.Fields)
                {
                    if (fld.FormLabel != null)
                    {
                        fld.FormLabel.Top = currentTop;
                    }
                    fld.FormControl.Top = currentTop;
                    // Each row starts below the previous control's real height plus the shared
                    // gap.
                    currentTop += fld.FormControl.Height + avFldSpace;
                }
                ResumeLayout();
            }
        }

        /// <summary>
        /// Sums the real heights of the input controls, which can differ from fieldHeight after a
        /// font change.
        /// </summary>
        int TotalFieldsSize
        {
            get
            {
                int totalHeight = 0;
                foreach (DynaField fld in settings.Fields)
                {
                    totalHeight += fld.FormControl.Height;
                }
                return totalHeight;
            }
        }
        /// <summary>
        /// Only text box based controls are changed; the font family is kept and only the size is
        /// replaced.
        /// </summary>
        private void ChangeFontSizes(float fontSize)
        {
            foreach (DynaField fld in settings.Fields)
            {
                if (fld.FormControl is TextBox)
                {
                    Font newFont = new Font(fld.FormControl.Font.Name, fontSize);
                    fld.FormControl.Font = newFont;
                }
            }
            lastFontSize = fontSize;
        }

        void fld_MouseDown(object sender, MouseEventArgs e)
        {
            // The tracker is shown around whichever control was pressed. Releasing mouse capture
            // lets the new tracker take over the drag.
            Control ctrlMoved = (Control)sender;
            ctrlMoved.BringToFront();
            ctrlMoved.Capture = false;
            if (this.Controls.Contains(CSharpTracker))
            {
                this.Controls.Remove(CSharpTracker);
            }
            // Any earlier tracker is removed and disposed before a new one is made, so only one
            // exists; dispose errors are ignored.
            if (CSharpTracker != null)
            {
                try
                {
                    CSharpTracker.Dispose();
                }
                catch
                { // don't want the application to crash just because
                  // a resource couldn't be cleaned up
                }
            }
            CSharpTracker = new RectTracker(ctrlMoved);
            this.Controls.Add(CSharpTracker);
            CSharpTracker.BringToFront();
            CSharpTracker.Draw();
            // Pressing OK in a mode that saves positions writes them at mouse-down, before the
            // click closes the dialog.
            if (sender is Button && (Button)sender == cmdOK)
            {
                if (ShouldFlushWindowPositions)
                {
                    FlushWindowPositions();
                }
            }
        }

        void DocumentIndexingDialogMouseUp(object sender, MouseEventArgs e)
        {
            // Only removes the tracker from the form; disposing it is left to the next mouse-down.
            this.Controls.Remove(CSharpTracker);
        }

        /// <summary>
        /// Writes &lt;Window position="..."&gt; with the window bounds and, in fixed-field modes, a
        /// &lt;Fields&gt; child holding one element per named control with its bounds. The whole
        /// file is replaced each time.
        /// </summary>
        private void FlushWindowPositions()
        {
            string fileString = GetWindowPositionsFilePath(PlugInMain.ScanToPDFInstance.DocumentProfile);
            var xmlDocument = new XmlDocument();
            var thisSize = new System.Drawing.Rectangle(Location, Size);
            XmlElement rootElement = xmlDocument.CreateElement("Window");
            XmlAttribute rectAttribute = xmlDocument.CreateAttribute("position");
            rectAttribute.InnerText = SerializationHelper.SerializeToXML(thisSize);
            rootElement.Attributes.Append(rectAttribute);
            // Take a note of the current size and positions of the form fields
            if (FixedSizedFields)
            {
                // The resizing modes save only the window rectangle, since their field layout is
                // recomputed on resize.
                XmlElement fieldsElement = xmlDocument.CreateElement("Fields");
                foreach (Control ctrl in this.Controls)
                {
                    // Unnamed controls are skipped; the buttons, prompt labels and input fields
                    // all carry names and are saved.
                    if (ctrl != null && ctrl.Name != null && ctrl.Name != string.Empty)
                    {
                        // Control names become XML element names, so a field name must be a valid
                        // XML name or CreateElement throws.
                        var fldElement = xmlDocument.CreateElement(ctrl.Name);
                        var fldRectangle = ctrl.Bounds;
                        rectAttribute = xmlDocument.CreateAttribute("position");
                        rectAttribute.InnerText = SerializationHelper.SerializeToXML(fldRectangle);
                        fldElement.Attributes.Append(rectAttribute);
                        fieldsElement.AppendChild(fldElement);
                    }
                }
                rootElement.AppendChild(fieldsElement);
            }
            xmlDocument.AppendChild(rootElement);
            // Save the xml document
            Directory.CreateDirectory(Path.GetDirectoryName(fileString));
            Vallator.Core.GlobalHelper.DeleteFile(fileString);
            xmlDocument.Save(fileString);
        }

        /// <summary>
        /// A missing file leaves the designer layout. Any load error abandons the rest of the
        /// restore without stopping the dialog.
        /// </summary>
        private void LoadWindowPositions()
        {
            string fileString = GetWindowPositionsFilePath(PlugInMain.ScanToPDFInstance.DocumentProfile);
            if (File.Exists(fileString))
            {
                SuspendLayout();
                var xmlDocument = new XmlDocument();
                try
                {
                    xmlDocument.Load(fileString);
                    XmlElement root = xmlDocument.DocumentElement;
                    try
                    {
                        // The window rectangle has its own try, so a bad or missing window
                        // attribute still lets the field positions be restored.
                        var position = SerializationHelper.DeSerializeFromXML(root.Attributes["position"].InnerText);
                        Location = position.Location;
                        Size = position.Size;
                    }
                    catch { } // Can't put the form back to where it was last time... not a problem
                    // Field geometry is restored only in the fixed-field modes, matching what
                    // FlushWindowPositions writes.
                    if (FixedSizedFields)
                    {
                        PositionAndSizeFields(root);
                    }
                }
                catch { } // Can't recover window sizes
                ResumeLayout();
            }
        }

        /// <summary>
        /// Looks only inside &lt;Fields&gt; and matches each element to a control of the same name;
        /// elements with no matching control are skipped.
        /// </summary>
        private void PositionAndSizeFields(XmlElement root)
        {
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.LocalName == "Fields")
                {
                    foreach (XmlNode fld in node.ChildNodes)
                    {
                        Control fldControl = GetControlFromName(fld.Name);
                        if (fldControl != null)
                        {
                            // An element without a position attribute throws here, which is caught
                            // by LoadWindowPositions and stops the remaining fields from being
                            // restored.
                            var position = SerializationHelper.DeSerializeFromXML(fld.Attributes["position"].InnerText);
                            fldControl.Location = position.Location;
                            fldControl.Size = position.Size;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Searches only the form's top-level controls and returns the first name match, or null.
        /// </summary>
        private Control GetControlFromName(string ctrlName)
        {
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl.Name == ctrlName)
                {
                    return ctrl;
                }
            }
            return null;
        }

        void MakeVisible()
        {
            SetOpacity(1);
        }
        void MakeInvisible()
        {
            SetOpacity(fadeOpacity);
        }
        void SetOpacity(double opacity)
        {
            // Want to avoid the call being made to the window like this even if the value isn't needed to change

            // flicker can be annoying!!!
            if (Opacity != opacity)
            {
                // Writes only when the value differs, so the timer's repeated calls do not reapply
                // an unchanged opacity.
                this.Opacity = opacity;
            }
        }

        /// <summary>
        /// Form.Bounds and Cursor.Position are both screen coordinates for a top-level form, so no
        /// conversion is needed.
        /// </summary>
        bool CheckMouseInBounds(Point cPos)
        {
            return this.Bounds.Contains(cPos);
        }

        void DocumentIndexingDialogMouseEnter(object sender, EventArgs e)
        {
            MakeVisible();
        }

        void DocumentIndexingDialogMouseLeave(object sender, EventArgs e)
        {
            // MouseLeave also fires when the cursor moves onto a child control, so the cursor is
            // checked against the window bounds before fading.
            if (!CheckMouseInBounds(System.Windows.Forms.Cursor.Position))
            {
                MakeInvisible();
            }
        }

        /// <summary>
        /// Polling covers moves that raise no enter or leave event, such as the cursor leaving over
        /// a child control.
        /// </summary>
        void OpacityTimerTick(object sender, EventArgs e)
        {
            if (CheckMouseInBounds(System.Windows.Forms.Cursor.Position))
            {
                MakeVisible();
            }
            else
            {
                MakeInvisible();
            }
        }
        #region "other-data-source"
        // retrieves the form settings used for load/dynamic search other datasources from FormField collection and updates
        // the same to the respective controls  

        private void GetOtherDataSource(IDynaControl dynaControl, ArrayList FormField, string FieldName)
        {
            // Scans every settings entry whose trimmed name equals the field name; only entries
            // with a connection string and query type "load", compared case-insensitively, fill
            // the control at construction. Other query types are left for the click handler.
            DocumentIndexingConfig.OtherDataSource objDs = new DocumentIndexingConfig.OtherDataSource();
            foreach (DocumentIndexingConfig.DynaFormSettings FormElement in FormField)
            {
                if (FieldName == FormElement.Name.Trim())
                {
                    if (FormElement.OtherDataSource != null)
                    {
                        objDs = FormElement.OtherDataSource;
                        if (!string.IsNullOrEmpty(objDs.ConnectionString))
                        {
                            if (objDs.QueryType.ToLower() == "load")
                            {
                                FillOtherDataSource(dynaControl, objDs.ConnectionString, objDs.SqlQuery, objDs.TextField, objDs.ValueField);
                            }
                        }
                    }
                }
            }
        }

        // This mode of data-source is typically used when the other-data-source 
        // needs to be limited for search based on filter mode(sql-operator) and filter text on the control
        private void GetOtherDataSourceDynamic(IDynaControl dynaControl, ArrayList FormField, string FieldName)
        {
            // Called on each click: "load" entries reload the full query, any other query type
            // adds a LIKE filter on the text column and runs with the control's current value as a
            // prefix.
            DocumentIndexingConfig.OtherDataSource objDs = new DocumentIndexingConfig.OtherDataSource();
            foreach (DocumentIndexingConfig.DynaFormSettings FormElement in FormField)
            {
                if (FieldName == FormElement.Name.Trim())
                {
                    if (FormElement.OtherDataSource != null)
                    {

                        objDs = FormElement.OtherDataSource;
                        if (!string.IsNullOrEmpty(objDs.ConnectionString))
                        {
                            if (objDs.QueryType.ToLower() == "load")
                            {
                                FillOtherDataSource(dynaControl, objDs.ConnectionString, objDs.SqlQuery, objDs.TextField, objDs.ValueField);
                            }
                            else
                            {
                                // build query from the filter settings defined in xml...
                                string sqlQuery = BuildQuery(dynaControl, objDs.ConnectionString, objDs.SqlQuery, objDs.QueryType, objDs.TextField, objDs.ValueField);
                                if (!string.IsNullOrEmpty(sqlQuery))
                                {
                                    // The typed value becomes a prefix pattern, e.g. "Smi" gives
                                    // "Smi%"; a null value gives "%", which matches every non-null
                                    // value.
                                    string filterValue = (dynaControl.Value == null ? string.Empty : dynaControl.Value.ToString()) + "%";
                                    FillOtherDataSource(dynaControl, objDs.ConnectionString, sqlQuery, objDs.TextField, objDs.ValueField, filterValue);
                                }
                            }

                        }

                    }
                }
            }
        }


        /// <summary>
        /// used for checkig existence of the field to its respective form settings in the 'settings' collection
        /// </summary>
        /// <param name="dynaControl"></param>
        /// <param name="FormField"></param>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        private bool CheckOtherDataSource(IDynaControl dynaControl, ArrayList FormField, string FieldName)
        {
            // Unlike the lookups above, the names are compared without trimming.
            bool isFiled = false;
            foreach (DocumentIndexingConfig.DynaFormSettings FormElement in FormField)
            {
                if (FieldName == FormElement.Name)
                {
                    isFiled = true;
                    break;
                }
            }
            return isFiled;
        }
        //function to check the data-source to be used is OleDB or SQL
        private bool UseOleDB(string connectionString)
        {
            // The choice comes from the "usesql" command-line argument, not the connection string:
            // when it converts to true, SqlClient is used, otherwise OleDb.
            return !Convert.ToBoolean(this.PlugInMain.ScanToPDFInstance.CommandLineArguments["usesql"]);
        }
        //function to check whether the connection string is an ODBC one, as the designer writes it
        private static bool UseOdbc(string connectionString)
        {
            // Driver={...};Server=...;... or DSN=...; such a string is opened with System.Data.Odbc
            // whatever the "usesql" argument says.
            string value = connectionString.TrimStart();
            return value.StartsWith("Driver=", StringComparison.OrdinalIgnoreCase) || value.StartsWith("DSN=", StringComparison.OrdinalIgnoreCase);
        }
        //function to set Load Other data-source only...
        private void FillOtherDataSource(IDynaControl dynaControl, string connectionString, string sqlQuery,
            string displayMember, string valueMember)
        {
            // Each call opens its own connection inside using blocks; the adapter's Fill opens and
            // closes it.
            if (UseOdbc(connectionString))
            {
                using (OdbcConnection conn = new OdbcConnection(connectionString))
                {
                    using (OdbcDataAdapter dap = new OdbcDataAdapter(sqlQuery, conn))
                    {
                        FillDetails(dynaControl, dap, displayMember, valueMember);
                        return;
                    }
                }
            }
            if (UseOleDB(connectionString))
            {
                using (OleDbConnection conn = new OleDbConnection(connectionString))
                {
                    using (OleDbDataAdapter dap = new OleDbDataAdapter(sqlQuery, conn))
                    {
                        FillDetails(dynaControl, dap, displayMember, valueMember);
                        // Returning here keeps the OleDb path from falling through to the
                        // SqlClient block.
                        return;
                    }
                }
            }
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlDataAdapter dap = new SqlDataAdapter(sqlQuery, conn))
                {
                    FillDetails(dynaControl, dap, displayMember, valueMember);
                    return;
                }
            }
        }
        //function to fill a filtered query, passing the filter text as a command parameter
        private void FillOtherDataSource(IDynaControl dynaControl, string connectionString, string sqlQuery,
            string displayMember, string valueMember, string filterValue)
        {
            if (UseOdbc(connectionString))
            {
                using (OdbcConnection conn = new OdbcConnection(connectionString))
                {
                    using (OdbcDataAdapter dap = new OdbcDataAdapter(sqlQuery, conn))
                    {
                        // ODBC parameters are positional too, "?" in the built query.
                        dap.SelectCommand.Parameters.AddWithValue("?", filterValue);
                        FillDetails(dynaControl, dap, displayMember, valueMember);
                        return;
                    }
                }
            }
            if (UseOleDB(connectionString))
            {
                using (OleDbConnection conn = new OleDbConnection(connectionString))
                {
                    using (OleDbDataAdapter dap = new OleDbDataAdapter(sqlQuery, conn))
                    {
                        // OleDb parameters are positional, so the "?" in the built query takes
                        // this value; the parameter name given is not used for matching.
                        dap.SelectCommand.Parameters.AddWithValue("?", filterValue);
                        FillDetails(dynaControl, dap, displayMember, valueMember);
                        return;
                    }
                }
            }
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlDataAdapter dap = new SqlDataAdapter(sqlQuery, conn))
                {
                    // SqlClient binds by name, so this name must match the placeholder
                    // FilterPlaceholder put into the query.
                    dap.SelectCommand.Parameters.AddWithValue("@filterValue", filterValue);
                    FillDetails(dynaControl, dap, displayMember, valueMember);
                    return;
                }
            }
        }
        //returns the placeholder for the filter parameter for the data-source in use
        private string FilterPlaceholder(string connectionString)
        {
            // Must agree with the parameter names used in the filtered FillOtherDataSource
            // overload ("?" for ODBC and OleDb).
            return UseOdbc(connectionString) || UseOleDB(connectionString) ? "?" : "@filterValue";
        }
        //function to fill the Dataset as a whole (this happens when the field is not empty)
        private void FillDetails(IDynaControl dynaControl, IDbDataAdapter dbDataAdapter, string displayMember, string valueMember)
        {
            //using OleDB or SQL
            using (DataSet dts = new DataSet())
            {
                try
                {
                    // Clearing first means a failed query leaves the control with no rows rather
                    // than stale ones.
                    dynaControl.OtherDataSource = null;
                    dbDataAdapter.Fill(dts);

                    if (dts.Tables.Count > 0)
                    {
                        // Only the first result table is used; a query returning no table leaves
                        // the data source null.
                        dynaControl.OtherDataSource = dts.Tables[0];
                        dynaControl.DisplayMemberValue = displayMember;
                        dynaControl.DisplayValue = valueMember;
                    }
                }
                catch (Exception ex)
                {
                    // Errors reach the caller: fld_Click swallows them, while during construction
                    // they propagate.
                    throw ex;
                }
            }
        }
        //this function is used for building dynamic query
        private string BuildQuery(IDynaControl dynaControl, string connectionString, string sqlQuery, string queryMode, string displayMember, string valueMember)
        {
            // The placeholder depends on the provider choice, "?" for OleDb and "@filterValue" for
            // SqlClient.
            string placeholder = FilterPlaceholder(connectionString);
            // A query containing "as " is taken to alias its columns, so the filter must use the
            // real column behind the display alias.
            if (sqlQuery.Trim().ToLower().Contains("as "))
            {
                // Example: "select cust_name as name from customers" with text field "Name" gives
                // the column "cust_name".
                string columnValue = getColumnValue(sqlQuery, displayMember.Trim().ToLower());
                switch (sqlQuery.ToLower().Contains(" where"))
                {
                    case true:
                        // The filter clause is inserted at the existing where keyword.
                        sqlQuery = new Regex(@"\bwhere\b", RegexOptions.IgnoreCase).Replace(sqlQuery, "where " + columnValue + " like " + placeholder + " and", 1);
                        break;
                    case false:
                        switch (sqlQuery.ToLower().Contains(" order by"))
                        {
                            case true:
                                // Example with OleDb: "select name from customers order by name"
                                // becomes "select name from customers where name like ?  order by
                                // name".
                                sqlQuery = Regex.Replace(sqlQuery, " order by", " where " + columnValue + " like " + placeholder + "  order by ", RegexOptions.IgnoreCase);
                                break;
                            default:
                                // With neither clause present the filter is appended, e.g. "select
                                // cust_name as name from customers" becomes "... from customers
                                // where cust_name like ?".
                                sqlQuery = sqlQuery + " where " + columnValue + " like " + placeholder;
                                break;
                        }
                        break;
                }
            }
            else
            {
                switch (sqlQuery.ToLower().Contains(" where"))
                {
                    case true:
                        sqlQuery = new Regex(@"\bwhere\b", RegexOptions.IgnoreCase).Replace(sqlQuery, "where " + displayMember + " like " + placeholder + " and", 1);
                        break;
                    case false:
                        switch (sqlQuery.ToLower().Contains(" order by"))
                        {
                            case true:
                                sqlQuery = Regex.Replace(sqlQuery, " order by", " where " + displayMember + " like " + placeholder + "  order by ", RegexOptions.IgnoreCase);
                                break;
                            default:
                                sqlQuery = sqlQuery + " where " + displayMember + " like " + placeholder;
                                break;
                        }
                        break;
                }
            }
            return sqlQuery;
        }

        /// <summary>
        /// From the Query String split entire columns with from value as indicator (split in all scenarios to get the query part of the Query)
        /// /// Splitted Query are split based on comma with Keyfield value as indicator 
        /// Once we get the Splited Part, then Columnstring will get substring from the Querypart(based on 'comma' indicator). 
        /// /// Get Column name will give the actual column name that would be used in the 'where' condition of the query.
        /// </summary>
        /// <param name="Query"></param>
        /// <param name="textField"></param>
        /// <returns></returns>
        private string getColumnValue(string Query, string textField)
        {

            // Keeps only the select list: everything before the first "from " in the lowercased
            // query.
            string value = Query;

            if (value.ToLower().Contains("from "))
            {
                // "from " is swapped for a marker character so one Split can cut the query there.
                value = value.ToLower().Replace("from ", "~");
                value = value.Split('~')[0].ToString().ToLower().Trim();
            }

            // Splits the select list into column expressions on commas; commas inside function
            // calls would split an expression too.
            string[] QueryStringSplit = value.ToLower().Trim().Split(',');
            return GetColumnName(GetColumnString(QueryStringSplit, textField));
        }

        private string GetColumnString(string[] strQuery, string keyField)
        {
            // Returns the column expression, with "as " replaced by the marker, whose part before
            // or after the alias equals the key field; the last match wins, and no match gives an
            // empty string.
            string columnValue = string.Empty;
            for (int i = 0; i < strQuery.Length; i++)
            {
                string columnString = strQuery[i].ToString().ToLower().Trim();
                // Example: "select cust_name as name" becomes "select cust_name ~name", which
                // splits into "select cust_name " and "name".
                if (columnString.Contains("as "))
                {
                    columnString = columnString.Replace("as ", "~");
                }
                string[] chkArrStr = columnString.Split('~');
                for (int j = 0; j < chkArrStr.Length; j++)
                {
                    // Either side can match, so the key field may name the alias or the source
                    // column.
                    bool chkCondition = keyField.ToLower().Trim() == chkArrStr[j].ToLower().Trim();
                    if (chkCondition)
                    {
                        columnValue = columnString;
                        break;
                    }
                }
            }
            return columnValue;
        }
        /// <summary>
        /// This function would be used to the get the name of the column of the query (based on the where condition into consideration)
        /// </summary>
        /// <param name="QueryExpression"></param>
        /// <returns></returns>
        private string GetColumnName(string QueryExpression)
        {
            // Extracts the source column from an expression such as "select cust_name ~name",
            // returning "cust_name"; an empty input returns an empty string.
            string retColumnName = string.Empty;

            if (QueryExpression.Contains("as "))
            {
                QueryExpression = QueryExpression.Replace("as ", "~");
            }

            string[] arrQueryExpr = QueryExpression.Split('~');
            string temp = string.Empty;
            // For the first column the leading "select" is skipped and the next word taken, e.g.
            // "select", "cust_name" gives "cust_name".
            if (arrQueryExpr[0].Contains("select"))
            {
                string[] arrTempSplit = arrQueryExpr[0].Split(' ');
                for (int i = 0; i < arrTempSplit.Length; i++)
                {
                    if (arrTempSplit[i].ToString().ToLower() != "select" && arrTempSplit[i].ToString().ToLower() != " ")
                    {
                        temp = arrTempSplit[i].ToString().ToLower();
                        // A word without an opening parenthesis is taken as is; otherwise the
                        // parentheses are stripped below.
                        if (!temp.Trim().Contains("("))
                        {
                            break;
                        }
                        if (temp.Trim().Contains(")"))
                        {
                            // Example: "(first+last)" loses its first and last characters and
                            // becomes "first+last".
                            temp = temp.Trim().Substring(1, temp.Trim().Length - 2);
                        }
                        else
                        {
                            temp = temp.Trim().Substring(1, temp.Trim().Length - 1);
                        }
                        break;
                    }
                }
            }
            else
            {
                // Later columns have no "select"; a parenthesised expression is stripped the same
                // way, a plain name is taken as is.
                if (arrQueryExpr[0].Trim().Contains("("))
                {
                    if (arrQueryExpr[0].Trim().Contains(")"))
                    {
                        temp = arrQueryExpr[0].Trim().Substring(1, arrQueryExpr[0].Trim().Length - 2);
                    }
                    else
                    {
                        temp = arrQueryExpr[0].Trim().Substring(1, arrQueryExpr[0].Trim().Length - 1);
                    }
                }
                else
                {
                    temp = arrQueryExpr[0].Trim();
                }
            }
            // For a concatenation only the first operand is used, e.g. "first+last" gives "first".
            if (temp.Contains("+"))
            {
                retColumnName = temp.Split('+')[0].ToLower();
            }
            else
            {
                retColumnName = temp;
            }
            return retColumnName;
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the opacity timer. The fields added at run time are child controls,
            // which the base Form disposal disposes with the form.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Cancel button has CausesValidation off, so clicking it does not run a field's
        /// Validating check and can always close the dialog. The opacity timer is enabled here and
        /// starts ticking as soon as the form's handle exists.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.opacityTimer = new System.Windows.Forms.Timer(this.components);
            this.cmdOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdCancel.CausesValidation = false;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(439, 138);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 1;
            // 
            // opacityTimer
            // 
            this.opacityTimer.Enabled = true;
            this.opacityTimer.Interval = 1000;
            this.opacityTimer.Tick += new System.EventHandler(this.OpacityTimerTick);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(359, 138);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 0;
            // 
            // DocumentIndexingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(526, 173);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "DocumentIndexingDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.MouseEnter += new System.EventHandler(this.DocumentIndexingDialogMouseEnter);
            this.MouseLeave += new System.EventHandler(this.DocumentIndexingDialogMouseLeave);
            this.Resize += new System.EventHandler(this.DocumentIndexingDialogResize);
            this.ResumeLayout(false);
        }
    }
}
