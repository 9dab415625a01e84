/*
 * Edits the settings of a data-entry window and its list of fields, and reads and writes them as
 * an XML file. Window values live in the top controls and GetFormValue takes a snapshot of them.
 * Each field is a DynaFormSettings in alFromControl, shown in lv_Control_Collection and in
 * cmb_EditField, where entry 0 means a new field and entry i+1 means field i. intOPId marks the
 * field being edited, or -1, and FieldUpdate writes control changes back into that entry. Static
 * fields carry list items, tree nodes and a data source between handlers and panels. ReadFormXml
 * fills the list on load and CreateXmlFile writes it on save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using Vallator.Core;
using Vallator.Core.Localisation;
using ScanToPDF;
using ListViewItem = System.Windows.Forms.ListViewItem;
using TreeNode = System.Windows.Forms.TreeNode;

namespace DocumentIndexingConfig
{
    /// <summary>
    /// Interface for maintaining configuration settings
    /// </summary>
    public class DocumentIndexingSettingsMainForm : Form
    {
        /// <summary>
        /// Constant string for default name
        /// </summary>
        private const string STR_Defaultxml = "Default.xml";
        /// <summary>
        /// Depth of the previous tree node written by CreateXmlFile. SaveXml resets it to 0 before
        /// writing, and CreateXmlFile resets it after each field, so every tree starts again from
        /// depth 0.
        /// </summary>
        private static int intCount = 0;
        /// <summary>
        /// Comma-joined fixed list of the field being edited, such as "Red,Green,Blue".
        /// btn_Col_Save_Click sets it, GetListItemValue loads it from a stored field, GetFieldValue
        /// copies it into list-type fields, and ClearFields empties it.
        /// </summary>
        public static string strDefaultList = "";
        /// <summary>
        /// Flat depth-first list of "Text|Tag" strings for the tree of the field being edited.
        /// GetFieldValue attaches it to the field as CollectionItem, and LoadNodeToTree rebuilds
        /// the TreeView from it.
        /// </summary>
        public static ArrayList alTreeNodes = null;
        /// <summary>
        /// Index in alFromControl of the field whose values the controls are editing, or -1 while a
        /// new field is being entered. FieldUpdate writes back only when it is 0 or more.
        /// </summary>
        public static int intOPId = -1;
        /// <summary>
        /// Index of the field last chosen in the list view or the edit combo. ItemMoveUp,
        /// ItemMoveDown, ItemRemove and cmnuEdit_Click act on this index, not on intOPId.
        /// </summary>
        public static int intOPId1 = -1;
        public static bool bFlagNew = false;
        /// <summary>
        /// Depth of the previous entry while LoadNodeToTree rebuilds a tree. Depth is the count of
        /// '_'-separated parts in a tag, so "0" has depth 1 and "0_1" has depth 2.
        /// </summary>
        public static int intTagCount = 0;
        /// <summary>
        /// Number of fields after the last file load.
        /// </summary>
        public static int intFieldCount = 0;
        /// <summary>
        /// Set once a settings file has been read. Because it is static it stays set for any later
        /// instance in the same process, whose Load handler then takes the SetFormValue branch and
        /// gives btn_Add the New caption.
        /// </summary>
        public static bool bFlag = false;
        /// <summary>
        /// True after the tree panel is saved, so GetListItemValue keeps the freshly built
        /// alTreeNodes instead of replacing it with the stored field's CollectionItem. ClearFields
        /// and the tree panel's Cancel reset it.
        /// </summary>
        public static bool bFlagTree = false;
        /// <summary>
        /// When false, lb_Control_SelectedIndexChanged restores btn_AddItem's caption and clears
        /// both fill-source radio buttons. Handlers set it to true once a field has been loaded or
        /// a panel closed.
        /// </summary>
        public static bool bFlagAddClick = false;
        /// <summary>
        /// Database lookup settings of the field being edited. It is public and static, so it can
        /// be read and set from outside this form. GetFieldValue stores it only on the three
        /// drop-down field types.
        /// </summary>
        public static OtherDataSource objOtherDataSource = null;
        /// <summary>
        /// Decides at Load between reading CurrentSettingsFilePath and starting blank settings.
        /// When true, SaveXml also skips its confirmation message.
        /// </summary>
        private bool NewFileFlag;
        /// <summary>
        /// Set by AttemptToSaveCurrentSettings when the user answers No to saving.
        /// </summary>
        private bool SaveDeclinedFlag;
        /// <summary>
        /// Each dictionary maps an enum value to the text shown in its combo box. The constructor
        /// adds the keys, so their order fixes the list order, and LoadLanguageDependentStuff fills
        /// in the texts.
        /// </summary>
        private IDictionary<ConfigWindowModes, string> windowModeKeyValueDictionary;
        private IDictionary<ConfigDisplayModes, string> displayModeKeyValueDictionary;
        /// <summary>
        /// Items bound from this dictionary into lb_Control carry the FieldType as their key, which
        /// SelectedFieldType and SetFieldType read back.
        /// </summary>
        private IDictionary<FieldType, string> fieldTypeKeyValueDictionary;
        public string[] FIELD_FIELDITEM;
        /// <summary>
        /// Casing names offered for a field. The chosen name is stored as plain text in the
        /// CharacterCasing attribute.
        /// </summary>
        public string[] FIELD_CHARACTERCASINGITEM;
        /// <summary>
        /// Header texts for the seven columns of the field list. InitializeListViewWithControlsLang
        /// reads indexes 0 to 6, so the array must hold at least seven entries.
        /// </summary>
        public string[] FIELD_LISTITEM;
        private ILocaliser Localiser { get; set; }
        /// <summary>
        /// Set by most edit handlers through SetSettingsChangedFlagToTrue. It is cleared after a
        /// save, after new settings are started and at the end of Load.
        /// AttemptToSaveCurrentSettings asks to save only while it is true.
        /// </summary>
        private bool SettingsChangedFlag { get; set; }
        /// <summary>
        /// Path used when saving without a dialog: the settings file path, falling back to
        /// DefaultFilePath when that is empty. An empty result makes AttemptToSaveCurrentSettings
        /// open the save dialog instead.
        /// </summary>
        private string ValidPath
        {
            get
            {
                string path = SettingsFilePath;
                if (string.IsNullOrEmpty(path))
                {
                    path = DefaultFilePath;
                }
                return path;
            }
        }

        /// <summary>
        /// Folder plus file name, or empty when no file name is set.
        /// </summary>
        private string SettingsFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(SettingsFileName))
                {
                    return string.Empty;
                }
                return Path.Combine(SettingsFolder, SettingsFileName);
            }
        }

        /// <summary>
        /// Default.xml in the settings folder, but only when a settings file name is set; otherwise
        /// empty.
        /// </summary>
        private string DefaultFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(SettingsFileName))
                {
                    return string.Empty;
                }
                return Path.Combine(SettingsFolder, STR_Defaultxml);
            }
        }

        /// <summary>
        /// Full path of the file to load at startup. It is null unless both the folder and the file
        /// name are non-empty; for example, folder Settings and name Scan.xml give
        /// Settings\Scan.xml.
        /// </summary>
        public string CurrentSettingsFilePath
        {
            get
            {
                if (!string.IsNullOrEmpty(SettingsFolder) && !string.IsNullOrEmpty(SettingsFileName))
                {
                    return Path.Combine(SettingsFolder, SettingsFileName);
                }
                return null;
            }
        }

        #region Writing Messages
        /// <summary>
        /// Plain modal message with no caption and no icon.
        /// </summary>
        public static void MessageBoxMessage(string message)
        {
            MessageBox.Show(message);
        }

        /// <summary>
        /// A null or empty caption falls back to "Document Indexing". Callers compare the returned
        /// DialogResult with Yes.
        /// </summary>
        public static DialogResult MessageBoxQuestion(string message, string caption, MessageBoxButtons buttons)
        {
            if (string.IsNullOrEmpty(caption)) caption = "Document Indexing";
            return MessageBox.Show(message, caption, buttons);
        }

        /// <summary>
        /// Error box with a Stop icon and an OK button. An empty caption becomes "Error".
        /// </summary>
        public static void MessageBoxError(string errorMessage, string caption)
        {
            if (string.IsNullOrEmpty(caption)) caption = "Error";
            MessageBox.Show(errorMessage, caption, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
        #endregion

        #region "LIST COLLECTION VARIABLES"
        /// <summary>
        /// Copy of the edited field's DefaultList taken by GetListItemValue. LoadCollectionItem
        /// splits it on commas to refill lbCollection.
        /// </summary>
        private string strList = "";
        /// <summary>
        /// The working list of DynaFormSettings, one per field, in display and save order. After a
        /// file load it is the same object as alFormFields.
        /// </summary>
        private ArrayList alFromControl = new ArrayList();
        #endregion

        #region Variables

        /// <summary>
        /// Window settings that ReadFormXml fills in place and that btn_Preview_Click refreshes
        /// from the controls.
        /// </summary>
        private DynaWindowSettings objFormProperties = new DynaWindowSettings();
        /// <summary>
        /// List that ReadFormXml appends fields to. Loading then makes alFromControl refer to this
        /// same list.
        /// </summary>
        private ArrayList alFormFields = new ArrayList();
        /// <summary>
        /// Accumulator that GetNodes appends to. btn_TreeNode_Save_Click replaces it before each walk
        /// and keeps the result as alTreeNodes.
        /// </summary>
        private ArrayList alList1 = new ArrayList();

        /// <summary>
        /// Folder for settings files, set by the four-argument constructor. It is also the save
        /// dialog's starting folder.
        /// </summary>
        private string SettingsFolder = string.Empty;
        private string SettingsFileName = string.Empty;
        #endregion
        #region Default Constructor
        /// <summary>
        /// Keys are added in a fixed order with empty texts. LoadLanguageDependentStuff later fills
        /// the texts and binds the dictionaries, and this order becomes the order of the combo box
        /// entries that LoadListControl searches by position.
        /// </summary>
        public DocumentIndexingSettingsMainForm(ILocaliser localiser)
        {
            Localiser = localiser;

           
            displayModeKeyValueDictionary = new Dictionary<ConfigDisplayModes, string>();
            displayModeKeyValueDictionary.Add(ConfigDisplayModes.ShowAtStart, string.Empty);
            displayModeKeyValueDictionary.Add(ConfigDisplayModes.ShowForEachDocument, string.Empty);

            windowModeKeyValueDictionary = new Dictionary<ConfigWindowModes, string>();
            windowModeKeyValueDictionary.Add(ConfigWindowModes.DesignMode, string.Empty);
            windowModeKeyValueDictionary.Add(ConfigWindowModes.FullResizing, string.Empty);
            windowModeKeyValueDictionary.Add(ConfigWindowModes.HorizontalResizing, string.Empty);
            windowModeKeyValueDictionary.Add(ConfigWindowModes.Locked, string.Empty);

            fieldTypeKeyValueDictionary = new Dictionary<FieldType, string>();
            fieldTypeKeyValueDictionary.Add(FieldType.TextBox, string.Empty);
            fieldTypeKeyValueDictionary.Add(FieldType.RadioButton, string.Empty);
            fieldTypeKeyValueDictionary.Add(FieldType.CheckBox, string.Empty);
            fieldTypeKeyValueDictionary.Add(FieldType.TextArea, string.Empty);
            fieldTypeKeyValueDictionary.Add(FieldType.DropDownList, string.Empty);
            fieldTypeKeyValueDictionary.Add(FieldType.DropDownCombo, string.Empty);
            fieldTypeKeyValueDictionary.Add(FieldType.DropDownSimple, string.Empty);
            fieldTypeKeyValueDictionary.Add(FieldType.Date, string.Empty);
            fieldTypeKeyValueDictionary.Add(FieldType.ListBox, string.Empty);
            fieldTypeKeyValueDictionary.Add(FieldType.TreeView, string.Empty);
            fieldTypeKeyValueDictionary.Add(FieldType.Label, string.Empty);
            fieldTypeKeyValueDictionary.Add(FieldType.ListView, string.Empty);

            // Controls exist only after this call, so the panel alignment, event wiring and
            // localisation must come after it.
            InitializeComponent();
            // set position of grpAddDropDown
            grpAddDropDown.Left = grpAddTreeView.Left;

            SubscribeToControlEvents();
            LoadLanguageDependentStuff(localiser);
        }

        /// <summary>
        /// Stores where the settings live and whether to start blank. Only the Load handler reads
        /// these values, so they still take effect although the chained constructor has already
        /// run.
        /// </summary>
        public DocumentIndexingSettingsMainForm(ILocaliser localiser,string settingsFolder, string strFileName, bool newFile)
            : this (localiser)
        {
            SettingsFolder = settingsFolder;
            SettingsFileName = strFileName;
            NewFileFlag = newFile;
        }
        /// <summary>
        /// Create a new form with this constructor.
        /// </summary>
        /// <param name="objClsFormProperties">A DynaWindowSettings object</param>
        /// <param name="alFields">An ArrayList object</param>
        public DocumentIndexingSettingsMainForm(ILocaliser localiser, DynaWindowSettings objClsFormProperties, ArrayList alFields)
            : this(localiser)
        {
            // The caller's field list is kept by reference, so edits made in this form change that
            // same list.
            alFromControl = alFields;
            objFormProperties = objClsFormProperties;
        }

        #endregion

        #region SubscribeToControlEvents
        /// <summary>
        /// Sets up events for control
        /// </summary>
        private void SubscribeToControlEvents()
        {
            // Leave events write the current control values into the edited field without marking
            // the settings as changed. The TextChanged, Click and SelectedIndexChanged events
            // wired below go through FieldUpdateU, which also sets SettingsChangedFlag.
            txt_Default.Leave += FieldUpdate;
            txt_Error.Leave += FieldUpdate;
            txt_Pattern.Leave += FieldUpdate;
            lb_character_Casing.Leave += FieldUpdate;
            lb_Control.Leave += FieldUpdate;
            mandatoryCheckBox.Leave += FieldUpdate;
            includeInPDFMetadataCheckBox.Leave += FieldUpdate;

            txt_Prompt.Leave += txt_Prompt_Leave;
            txt_WindowCaption.Leave += txt_WindowCaption_Leave;
            txt_Name.Leave += txt_Name_Leave;
            cmb_Opacity.Leave += cmb_Opacity_Leave;

            // Window-level controls only mark the settings as changed here. GetFormValue reads
            // their values all at once when saving or previewing.
            interFldNumericUpDown.ValueChanged += SetSettingsChangedFlagToTrue; 
            conditionTextBox.TextChanged += SetSettingsChangedFlagToTrue;
            txt_WindowCaption.TextChanged += SetSettingsChangedFlagToTrue;
            lb_WindowMode.SelectedIndexChanged += SetSettingsChangedFlagToTrue;
            chk_RetMN.CheckedChanged += SetSettingsChangedFlagToTrue;
            cmb_Opacity.SelectedIndexChanged += SetSettingsChangedFlagToTrue;
            lb_DisplayMode.SelectedIndexChanged += SetSettingsChangedFlagToTrue;
            txt_Default.TextChanged += FieldUpdateU;
            txt_Error.TextChanged += FieldUpdateU;
            txt_Pattern.TextChanged += FieldUpdateU;
            txt_Prompt.TextChanged += txt_Prompt_TextChanged;
            txt_Name.TextChanged += txt_Name_TextChanged;
            mandatoryCheckBox.Click += FieldUpdateU;
            includeInPDFMetadataCheckBox.Click += FieldUpdateU;
            // A single click only records the row's index for Up, Down and Remove. A double click
            // loads the field for editing.
            lv_Control_Collection.Click += lv_Control_Collection_Click;
            lv_Control_Collection.DoubleClick += lv_Control_Collection_DoubleClick;
            lb_character_Casing.SelectedIndexChanged += FieldUpdateU;

            cmb_EditField.SelectedIndexChanged += cmb_EditField_SelectedIndexChanged;
            lb_Control.SelectedIndexChanged += lb_Control_SelectedIndexChanged;
            btnConfigureOtherDataSource.Click += btnOtherDataSource_Click;
            rbFillFromList.Click += rbFillFromList_Click;
            rbFillFrmDB.Click += rbFillFrmDB_Click;
            btn_AddItem.Click += btn_AddItem_Click;
            btn_TreeNode_Cancel.Click += btn_TreeNode_Cancel_Click;
            btn_TreeNode_Save.Click += btn_TreeNode_Save_Click;
            
            // Buttons and context-menu items share handlers, so both act on intOPId1.
            btn_Remove.Click += ItemRemove;
            cmnuRemove.Click += ItemRemove;
            btnDn.Click += ItemMoveDown;
            cmnuDown.Click += ItemMoveDown;
            btnUp.Click += ItemMoveUp;
            cmnuUp.Click += ItemMoveUp;
            btn_Collection_Add.Click += btn_Collection_Add_Click;
            btn_Collection_Remove.Click += btn_Collection_Remove_Click;
            btn_Collection_Sort.Click += btn_Collection_Sort_Click;
            btn_Col_Cancel.Click += btn_Col_Cancel_Click;
            btn_Col_Save.Click += btn_Col_Save_Click;
            btn_RootNode_Add.Click += btn_RootNode_Add_Click;
            btn_AddNode.Click += btn_AddNode_Click;
            btn_RemoveNode.Click += btn_RemoveNode_Click;
            btn_Preview.Click += btn_Preview_Click;
            btn_Add.Click += btn_Add_Click;

            // Closing offers to save unsaved changes. Load decides whether to read a file or start
            // blank settings.
            FormClosing += DocumentIndexingSettingsMainForm_FormClosing;
            Load += DocumentIndexingSettingsMainForm_Load;
        }
        #endregion

        #region LoadLanguageDependentStuff
        /// <summary>
        /// Used to initialise the form with the string corresponding to the usercode's language
        /// </summary>
        private void LoadLanguageDependentStuff(ILocaliser localiser)
        {
            // Everything below, including binding the mode and type lists and building the list
            // columns, runs only when a localiser is given.
            Localiser = localiser;

            if (localiser != null)
            {
                Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.Text");
                mnu_File.Text = localiser.ResourceString("Menu.File");
                mnu_New.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.mnu_New.Text");
                mnu_Open.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.mnu_Open.Text");
                mnu_Save.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.mnu_Save.Text");
                mnnu_Exit.Text = localiser.ResourceString("Menu.Exit");
                btn_TreeNode_Cancel.Text = localiser.ResourceString("Standard.CmdCancelText");

                //Window Settings
                grpWindow.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.grpWindow.Text");
                lbl_WindowCaption.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_WindowCaption.Text");
                lbl_Interfld.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_Interfld.Text");
                lbl_WindowMode.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_WindowMode.Text");
                lbl_ReturnMovetoNextField.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_ReturnMovetoNextField.Text");
                lbl_DisplayMode.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_DisplayMode.Text");
                lbl_Opacity.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_Opacity.Text");

                //Field Properties
                grp_FieldProperty.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.grp_FieldProperty.Text");
                lbl_Name.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_Name.Text");
                includeInPDFMetadataCheckBox.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.includeInPDFMetadataCheckBox.Text");
                lbl_Prompt.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_Prompt.Text");
                lbl_Pattern.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_Pattern.Text");
                lbl_Error.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_Error.Text");
                lbl_Default.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_Default.Text");
                lbl_FieldType.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_FieldType.Text");
                mandatoryCheckBox.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.mandatoryCheckBox.Text");
                lbl_CharacterCasing.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_CharacterCasing.Text");
                btn_Add.Text = localiser.ResourceString("Standard.CmdAddText");
                btn_Remove.Text = localiser.ResourceString("Standard.CmdRemoveText");
                btn_Preview.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.CmdPreviewText");
                btnUp.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.btnUp.Text");
                btnDn.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.btnDn.Text");

                //Add TreeView
                grpAddTreeView.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.grpAddTreeView.Text");
                lbl_RootNode.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_RootNode.Text");
                btn_RootNode_Add.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.btn_RootNode_Add.Text");
                lbl_SelectNode.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_SelectNode.Text");
                lbl_NodeName.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.lbl_NodeName.Text");
                btn_AddNode.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.btn_AddNode.Text");
                btn_RemoveNode.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.btn_RemoveNode.Text");
                btn_TreeNode_Cancel.Text = localiser.ResourceString("Standard.CmdCancelText");
                btn_TreeNode_Save.Text = localiser.ResourceString("Standard.CmdSaveText");

                //Add/Edit/Remove 
                grpAddDropDown.Text = localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.grpAddDropDown.Text");
                btn_Collection_Add.Text = localiser.ResourceString("Standard.CmdAddText");
                btn_Collection_Remove.Text = localiser.ResourceString("Standard.CmdRemoveText");
                btn_Col_Save.Text = localiser.ResourceString("Standard.CmdSaveText");
                btn_Col_Cancel.Text = localiser.ResourceString("Standard.CmdCancelText");
                btn_Collection_Sort.Text = localiser.ResourceString("Standard.CmdSortText");

                displayModeKeyValueDictionary[ConfigDisplayModes.ShowAtStart] = localiser.ResourceString("DocumentIndexingConfig.DisplayModes.ShowAtStart");
                displayModeKeyValueDictionary[ConfigDisplayModes.ShowForEachDocument] = localiser.ResourceString("DocumentIndexingConfig.DisplayModes.ShowForEachDocument");

                windowModeKeyValueDictionary[ConfigWindowModes.DesignMode] = localiser.ResourceString("DocumentIndexingConfig.WindowModes.DesignMode");
                windowModeKeyValueDictionary[ConfigWindowModes.FullResizing] = localiser.ResourceString("DocumentIndexingConfig.WindowModes.FullResizing");
                windowModeKeyValueDictionary[ConfigWindowModes.HorizontalResizing] = localiser.ResourceString("DocumentIndexingConfig.WindowModes.HorizontalResizing");
                windowModeKeyValueDictionary[ConfigWindowModes.Locked] = localiser.ResourceString("DocumentIndexingConfig.WindowModes.Locked");

                // The shown type names are the same as the FieldType member names that ToString
                // writes into the Type attribute.
                fieldTypeKeyValueDictionary[FieldType.TextBox] = "TextBox"; //No localisation needed; proper name
                fieldTypeKeyValueDictionary[FieldType.RadioButton] = "RadioButton"; //No localisation needed; proper name
                fieldTypeKeyValueDictionary[FieldType.CheckBox] = "CheckBox"; //No localisation needed; proper name
                fieldTypeKeyValueDictionary[FieldType.TextArea] = "TextArea"; //No localisation needed; proper name
                fieldTypeKeyValueDictionary[FieldType.DropDownList] = "DropDownList"; //No localisation needed; proper name
                fieldTypeKeyValueDictionary[FieldType.DropDownCombo] = "DropDownCombo"; //No localisation needed; proper name
                fieldTypeKeyValueDictionary[FieldType.DropDownSimple] = "DropDownSimple"; //No localisation needed; proper name
                fieldTypeKeyValueDictionary[FieldType.Date] = "Date";
                fieldTypeKeyValueDictionary[FieldType.ListBox] = "ListBox"; //No localisation needed; proper name
                fieldTypeKeyValueDictionary[FieldType.TreeView] = "TreeView"; //No localisation needed; proper name
                fieldTypeKeyValueDictionary[FieldType.Label] = "Label"; //No localisation needed; proper name
                fieldTypeKeyValueDictionary[FieldType.ListView] = "ListView"; //No localisation needed; proper name

                // Replaces the designer's casing items with the same three names, so index 0 is
                // always Normal, the entry that ClearFields and Load select.
                FIELD_CHARACTERCASINGITEM = new string[] { "Normal", "Lower", "Upper" };
                FIELD_LISTITEM = new string[] { "Name", "Type", "Prompt", "Pattern", "Error", "Default", "Defaultlist" };

                // Binds each combo to its dictionary and selects the modes currently held in
                // objFormProperties. lb_Control gets no preselection here.
                LoadListControl(lb_DisplayMode, displayModeKeyValueDictionary, objFormProperties.DisplayMode);
                LoadListControl(lb_WindowMode, windowModeKeyValueDictionary, objFormProperties.WindowMode);
                LoadListControl(lb_Control, fieldTypeKeyValueDictionary, null);

                if (FIELD_CHARACTERCASINGITEM.Length > 0)
                {
                    lb_character_Casing.Items.Clear();
                    for (int i = 0; i < FIELD_CHARACTERCASINGITEM.Length; i++)
                    {
                        lb_character_Casing.Items.Add(FIELD_CHARACTERCASINGITEM[i]);
                    }
                }
                // Creates the seven column headers from FIELD_LISTITEM.
                InitializeListViewWithControlsLang(lv_Control_Collection, FIELD_LISTITEM);
            }
        }

        #endregion

        #region SetSettingsChangedFlagToTrue
        /// <summary>
        /// Set the SettingsChangedFlag to true
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void SetSettingsChangedFlagToTrue(object sender, EventArgs e)
        {
            SettingsChangedFlag = true;
        }
        #endregion

        #region btn_Preview_Click
        /// <summary>
        /// Shows a preview of the configured window
        /// </summary>
        private void btn_Preview_Click(object sender, EventArgs e)
        {
            // The window settings are re-read from the controls first, so the preview shows
            // unsaved window edits. Fields come directly from alFromControl, which already holds
            // every FieldUpdate result.
            objFormProperties = GetFormValue();
            PreviewForm Pform = new PreviewForm(Localiser,objFormProperties, alFromControl);
            Pform.ShowDialog();
        }
        #endregion

        #region btn_Add_Click
        private void btn_Add_Click(object sender, EventArgs e)
        {
            // btn_Add's caption is its mode. It reads New while an existing field is loaded, set
            // by GetListItemValue, and Add while a new field is being entered, set by ClearFields.
            // Both captions are compared with the localised strings.
            SetSettingsChangedFlagToTrue(sender, e);
            if (btn_Add.Text == Localiser.ResourceString("Standard.CmdNew"))
            {
                // The checks run while intOPId still marks the loaded field. Selecting entry 0 runs
                // cmb_EditField_SelectedIndexChanged, which sets intOPId to -1 and hides the
                // editing label.
                if (intOPId > -1)
                {
                    if (txt_Name.Text.Trim().Length == 0)
                    {
                        MessageBoxMessage(Localiser.ResourceString("DocumentIndexingConfig.PleaseDoNotLeaveTheFieldBlankMessage.Text", "Name"));
                        txt_Name.Focus();
                        return;
                    }

                    if (txt_Prompt.Text.Trim().Length == 0)
                    {
                        MessageBoxMessage(Localiser.ResourceString("DocumentIndexingConfig.PleaseDoNotLeaveTheFieldBlankMessage.Text", "Prompt"));
                        txt_Prompt.Focus();
                        return;
                    }
                }
                cmb_EditField.SelectedIndex = 0;
                // Resets the controls for a new field. The collection list and the tree are also
                // emptied, so a previous field's items are not carried into the next field.
                ClearFields();
                BtnEnable();
                cmb_EditField.SelectedIndex = 0;
                bFlagAddClick = false;
                lbCollection.Items.Clear();
                treeView.Nodes.Clear();
            }
            else if (btn_Add.Text == Localiser.ResourceString("Standard.CmdAddText"))
            {
                // Checks run in on-screen order: type, window caption, name, unique name, prompt.
                // The first failure shows a message, focuses the box concerned and stops without
                // adding anything.
                bFlagAddClick = true;
                if (lb_Control.SelectedIndex == -1)
                {
                    MessageBoxMessage(Localiser.ResourceString("DocumentIndexingConfig.PleaseSelectControl.Text"));
                    return;
                }

                if (txt_WindowCaption.Text.Trim().Length == 0)
                {
                    MessageBoxMessage(Localiser.ResourceString("DocumentIndexingConfig.PleaseDoNotLeaveTheFieldBlankMessage.Text", "Window Caption"));
                    txt_WindowCaption.Focus();
                    return;
                }

                if (txt_Name.Text.Trim().Length == 0)
                {
                    MessageBoxMessage(Localiser.ResourceString("DocumentIndexingConfig.PleaseDoNotLeaveTheFieldBlankMessage.Text", "Name"));
                    txt_Name.Focus();
                    return;
                }

                // The trimmed input is compared exactly and case-sensitively with the stored
                // names, so "Invoice" and "invoice" count as different fields.
                if (GetNameCount(txt_Name.Text.Trim()) == 1)
                {
                    MessageBoxMessage(Localiser.ResourceString("DocumentIndexingConfig.FieldAlreadyExistsMessage.Text"));
                    txt_Name.Focus();
                    return;
                }

                if (txt_Prompt.Text.Trim().Length == 0)
                {
                    MessageBoxMessage(Localiser.ResourceString("DocumentIndexingConfig.PleaseDoNotLeaveTheFieldBlankMessage.Text", "Prompt"));
                    txt_Prompt.Focus();
                    return;
                }

                DynaWindowSettings objClsFormProperties = new DynaWindowSettings();
                DynaFormSettings objFormFields = new DynaFormSettings();
                // A snapshot of the controls becomes the new field. The shared state is then
                // reset, so the next field starts without this field's list, data source or
                // selection.
                objClsFormProperties = GetFormValue();
                objFormFields = GetFieldValue();
                alFromControl.Add(objFormFields);
                strDefaultList = "";
                objOtherDataSource = null;
                // Clearing the type selection runs lb_Control_SelectedIndexChanged with no
                // selection. ClearFields then selects TextBox again.
                lb_Control.SelectedIndex = -1;
                intOPId = -1;
                ClearFields();
                lbCollection.Items.Clear();
                treeView.Nodes.Clear();
                // Both views are rebuilt from the list, and entry 0 is selected so the form is
                // ready for another new field.
                FillControlListView(alFromControl);
                LoadCombo(alFromControl, cmb_EditField);
                cmb_EditField.Enabled = true;
                cmb_EditField.SelectedIndex = 0;

            }

        }
        #endregion

        #region SetFieldType
        /// <summary>
        /// Selects the given field type in the field type list
        /// </summary>
        /// <param name="fieldType">The field type to select</param>
        private void SetFieldType(FieldType fieldType)
        {
            // Searches the bound KeyValuePair items for the matching key. FieldType.None clears
            // the selection, and a type that is not in the list leaves the selection unchanged.
            if (fieldType == FieldType.None)
            {
                lb_Control.SelectedIndex = -1;
                return;
            }
            for (int i = 0; i < lb_Control.Items.Count; i++)
            {
                if (((KeyValuePair<FieldType, string>)lb_Control.Items[i]).Key == fieldType)
                {
                    lb_Control.SelectedIndex = i;
                    return;
                }
            }
        }
        #endregion

        #region SelectedFieldType
        /// <summary>
        /// The field type currently selected in the field type list
        /// </summary>
        private FieldType SelectedFieldType
        {
            get
            {
                // With ValueMember set to Key, SelectedValue is the FieldType itself. The
                // KeyValuePair branch covers a list bound without a value member. No selection
                // gives FieldType.None.
                if (lb_Control != null && lb_Control.SelectedIndex >= 0)
                {
                    if (lb_Control.SelectedValue is KeyValuePair<FieldType, string>)
                    {
                        return ((KeyValuePair<FieldType, string>)lb_Control.SelectedValue).Key;
                    }
                    if (lb_Control.SelectedValue is FieldType)
                    {
                        return (FieldType)lb_Control.SelectedValue;
                    }
                }
                return FieldType.None;
            }
        }
        #endregion

        #region btn_AddItem_Click
        /// <summary>
        /// Click event of btn_AddItem used to configure the items of a field
        /// Initialize all required field
        /// Hide and show proper group box
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void btn_AddItem_Click(object sender, EventArgs e)
        {
            // The button either opens the column dialog or opens the list or tree panel for the
            // current field. For a new field the panel follows the selected type; for an existing
            // field it follows the stored type.
            SetSettingsChangedFlagToTrue(sender, e);
            // The caption is lower-cased and compared with the literal text, so the column dialog
            // opens only when the caption reads Add Column in any casing.
            if (btn_AddItem.Text.ToLower() == "add column")
            {
                AddListViewColumn objAddListViewColumn = new AddListViewColumn(Localiser);
                objAddListViewColumn.ShowDialog();
            }
            else
            {
                // New field: nothing is loaded, so the panel opens empty. Its items are kept only
                // in the static holders until Add stores them through GetFieldValue.
                if (intOPId == -1)
                {
                    if (lb_Control.SelectedIndex > -1)
                    {
                        FieldType fieldType = SelectedFieldType;
                        if ((fieldType == FieldType.DropDownList || fieldType == FieldType.DropDownCombo || fieldType == FieldType.DropDownSimple || fieldType == FieldType.ListBox))
                        {
                            if (fieldType == FieldType.DropDownList || fieldType == FieldType.DropDownCombo || fieldType == FieldType.DropDownSimple)
                            {
                                grpAddDropDown.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.grpAddDropDown.Text");
                            }
                            if (fieldType == FieldType.ListBox)
                            {
                                grpAddDropDown.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.AddListItem.Text");
                            }

                            grpAddTreeView.Visible = false;
                            grpAddDropDown.Visible = true;
                            // While a panel is open, the type list and the main buttons are
                            // disabled. The field being configured therefore cannot change until
                            // Save or Cancel enables them again.
                            lb_Control.Enabled = false;
                            BtnDisable();
                            //Set the cursor to txt_Collection
                            txt_Collection.Focus();
                        }

                        if (fieldType == FieldType.TextBox || fieldType == FieldType.RadioButton)
                        {
                            grpAddDropDown.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.grpAddDropDown.Text");
                            grpAddTreeView.Visible = false;
                            grpAddDropDown.Visible = true;
                            lb_Control.Enabled = false;
                            BtnDisable();
                            //Set the cursor to txt_Collection
                            txt_Collection.Focus();
                        }
                        else if (fieldType == FieldType.TreeView)
                        {
                            grpAddTreeView.Visible = true;
                            grpAddDropDown.Visible = false;
                            lb_Control.Enabled = false;
                            BtnDisable();
                            txt_RootNode.Focus();
                        }
                    }
                }

                if (intOPId > -1)
                {
                    DynaFormSettings objCls_Form_Fields = new DynaFormSettings();
                    // Reloads the stored field into the controls and statics. This also fills
                    // strList and alTreeNodes, which prefill the panel below.
                    objCls_Form_Fields = GetListItemValue(intOPId);

                    if (lb_Control.SelectedIndex > -1)
                    {
                        if (objCls_Form_Fields.Type.ToString().ToLower() == "dropdownlist".ToLower() || objCls_Form_Fields.Type.ToString().ToLower() == "DropDownSimple".ToLower() || objCls_Form_Fields.Type.ToString().ToLower() == "DropDownCombo".ToLower() || objCls_Form_Fields.Type.ToString().ToLower() == "listbox".ToLower())
                        {
                            if (objCls_Form_Fields.Type.ToString().ToLower() == "dropdownlist".ToLower() || objCls_Form_Fields.Type.ToString().ToLower() == "DropDownSimple".ToLower() || objCls_Form_Fields.Type.ToString().ToLower() == "DropDownCombo".ToLower())
                            {
                                grpAddDropDown.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.grpAddDropDown.Text");
                            }
                            else if (objCls_Form_Fields.Type.ToString().ToLower() == "listbox".ToLower())
                            {
                                grpAddDropDown.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.AddListItem.Text");
                            }

                            grpAddTreeView.Visible = false;
                            grpAddDropDown.Visible = true;
                            lb_Control.Enabled = false;
                            BtnDisable();
                            if (intOPId > -1)
                            {
                                // Splits strList on commas into lbCollection so the stored items
                                // can be edited.
                                LoadCollectionItem();
                            }
                            //Set the cursor to txt_Collection
                            txt_Collection.Focus();
                        }

                        if (objCls_Form_Fields.Type.ToString().ToLower() == "radiobutton".ToLower() || objCls_Form_Fields.Type.ToString().ToLower() == "checkbox".ToLower())
                        {
                            grpAddDropDown.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.grpAddDropDown.Text");
                            grpAddTreeView.Visible = false;
                            grpAddDropDown.Visible = true;
                            lb_Control.Enabled = false;
                            BtnDisable();

                            if (intOPId > -1)
                            {
                                LoadCollectionItem();
                            }
                            //Set the cursor to txt_Collection
                            txt_Collection.Focus();
                        }
                        if (objCls_Form_Fields.Type.ToString().ToLower() == "treeview")
                        {
                            grpAddTreeView.Visible = true;
                            grpAddDropDown.Visible = false;
                            lb_Control.Enabled = false;
                            BtnDisable();
                            if (intOPId > -1 && intOPId > -1)
                            {
                                // Rebuilds the TreeView from the flat alTreeNodes list.
                                LoadNodeToTree();
                            }
                            txt_RootNode.Focus();
                        }
                    }
                }
                // The button stays hidden until Save or Cancel on the panel shows it again.
                btn_AddItem.Visible = false;
            }
        }
        #endregion

        #region btn_Col_Save_Click
        /// <summary>
        /// Click event of btn_Col_Save used to save collection
        /// Initialize all required field
        /// Hide and show proper group box
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void btn_Col_Save_Click(object sender, EventArgs e)
        {
            // Joins the items in their current order with commas; for example, Red, Green and Blue
            // become "Red,Green,Blue". An empty list gives an empty string, which clears the
            // field's list.
            string str = "";
            if (lbCollection.Items.Count > 0)
            {
                for (int i = 0; i < lbCollection.Items.Count; i++)
                {
                    if (i == 0)
                    {
                        str += lbCollection.Items[i].ToString();
                    }
                    else
                    {
                        str = str + "," + lbCollection.Items[i].ToString();
                    }
                }
            }
            strDefaultList = str;
            // Writes the list into the edited field when intOPId is 0 or more. For a new field the
            // list waits in strDefaultList until Add reads it through GetFieldValue.
            FieldUpdateU(this, null);

            grpAddTreeView.Visible = false;
            grpAddDropDown.Visible = false;
            lb_Control.Enabled = true;
            txt_Collection.Text = "";//v-1.2(20131116) used for add item to collection(Bug 9002)
            BtnEnable();
            btn_AddItem.Visible = true;
            btn_AddItem.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.Configure");
            btn_Add.Enabled = true;
        }
        #endregion

        #region btn_Collection_Add_Click
        /// <summary>
        /// Click event of btn_Collection_Add used to add collection item 
        /// initialize required field
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void btn_Collection_Add_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only entries are ignored. Other text is added exactly as typed,
            // without trimming.
            SetSettingsChangedFlagToTrue(sender, e);
            if (txt_Collection.Text.Trim().Length > 0)
            {
                lbCollection.Items.Add(txt_Collection.Text);
            }
            txt_Collection.Text = "";
            txt_Collection.Focus();
        }
        #endregion

        #region btn_Collection_Remove_Click
        /// <summary>
        /// Click event of btn_Collection_Remove used to remove collection item 
        /// initialize required field
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void btn_Collection_Remove_Click(object sender, EventArgs e)
        {
            SetSettingsChangedFlagToTrue(sender, e);
            // lbCollection allows several items to be selected, so items are removed one at a time
            // until none is selected.
            while (lbCollection.SelectedItems.Count > 0)
            {
                lbCollection.Items.Remove(lbCollection.SelectedItem);
            }
        }
        #endregion

        #region btn_Collection_Sort_Click
        /// <summary>
        /// Click event of btn_Collection_Sort used to sort collection item 
        /// initialize required field
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void btn_Collection_Sort_Click(object sender, EventArgs e)
        {
            SetSettingsChangedFlagToTrue(sender, e);
            // Turning Sorted on sorts the current items. Turning it off again keeps that order but
            // lets later additions go to the end of the list.
            lbCollection.Sorted = true;
            lbCollection.Sorted = false;
        }
        #endregion

        #region btn_Col_Cancel_Click
        /// <summary>
        /// Click event of btn_Col_Cancel used to cancel action form collection 
        /// initialize required field
        /// Hide and show proper group box
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void btn_Col_Cancel_Click(object sender, EventArgs e)
        {
            // Discards the panel's items without touching strDefaultList, so an edited field keeps
            // its stored list.
            grpAddTreeView.Visible = false;
            grpAddDropDown.Visible = false;
            lb_Control.Enabled = true;
            lbCollection.Items.Clear();
            txt_Collection.Text = "";
            BtnEnable();
            btn_AddItem.Visible = true;
            btn_Add.Enabled = true;
        }
        #endregion

        #region btn_RootNode_Add_Click
        /// <summary>
        ///  Click event of btn_RootNode_Add used to Add RootNode to TreeView 
        ///  initialize required field
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void btn_RootNode_Add_Click(object sender, EventArgs e)
        {
            // Only one root is allowed. The root gets tag 0, and every child tag is built from its
            // parent's tag by appending "_" and an index.
            if (treeView.Nodes.Count > 0)
            {
                MessageBoxMessage(Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.OnlyOneRootNodeAllowedMessage.Text"));
                txt_RootNode.Text = "";
                return;
            }
            else
            {
                if (txt_RootNode.Text.Trim().Length > 0)
                {
                    TreeNode objTreeNode = new TreeNode();
                    objTreeNode.Tag = 0;
                    objTreeNode.Text = txt_RootNode.Text;
                    treeView.Nodes.Add(objTreeNode);
                    txt_RootNode.Text = "";
                    treeView.SelectedNode = objTreeNode;
                    txt_NodeName.Focus();
                }
            }
        }
        #endregion

        #region btn_AddNode_Click
        /// <summary>
        ///  Click event of btn_AddNode used to add a child node to the selected node 
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void btn_AddNode_Click(object sender, EventArgs e)
        {
            // A child tag is the parent tag plus "_" and one more than the last child's index, or
            // "_0" for a first child. Example: under root 0 with children 0_0 and 0_1, the next
            // child gets 0_2.
            if (txt_NodeName.Text.Trim().Length > 0)
            {
                if (treeView.SelectedNode != null)
                {
                    TreeNode objTreeNode = new TreeNode();
                    objTreeNode.Text = txt_NodeName.Text;
                    string str1 = treeView.SelectedNode.Tag.ToString();

                    if (treeView.SelectedNode.LastNode != null)
                    {
                        str1 = str1 + "_" + (treeView.SelectedNode.LastNode.Index + 1);
                    }
                    else if (treeView.SelectedNode.LastNode == null)
                    {
                        str1 = str1 + "_0";
                    }

                    objTreeNode.Tag = str1;
                    objTreeNode.Text = txt_NodeName.Text;
                    TreeNode objTreeNr = new TreeNode();
                    objTreeNr = treeView.SelectedNode;
                    objTreeNr.Nodes.Add(objTreeNode);
                    // The parent stays selected, so several children can be added in a row.
                    treeView.SelectedNode = objTreeNr;
                    treeView.ExpandAll();

                    txt_NodeName.Text = "";
                    txt_NodeName.Focus();
                }
            }
        }
        #endregion

        #region btn_RemoveNode_Click
        /// <summary>
        /// Click event of btn_RemoveNode used to Remove node from treeview 
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void btn_RemoveNode_Click(object sender, EventArgs e)
        {
            // Removes the selected node together with all of its children.
            if (treeView.SelectedNode != null)
            {
                treeView.SelectedNode.Remove();
            }
        }
        #endregion

        #region btn_TreeNode_Cancel_Click
        /// <summary>
        /// Click event of btn_TreeNode_Cancel used to cancel action of Addinga node 
        /// initialize required field
        /// Hide and show proper group box
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void btn_TreeNode_Cancel_Click(object sender, EventArgs e)
        {
            // Clears the tree and bFlagTree. alTreeNodes is left as it was, so an edited field
            // keeps its stored tree.
            bFlagAddClick = true;
            bFlagTree = false;
            grpAddTreeView.Visible = false;
            grpAddDropDown.Visible = false;
            lb_Control.Enabled = true;
            treeView.Nodes.Clear();
            txt_RootNode.Text = "";
            txt_NodeName.Text = "";
            BtnEnable();
            btn_AddItem.Visible = true;
            btn_Add.Enabled = true;
        }
        #endregion

        #region btn_TreeNode_Save_Click
        /// <summary>
        /// Click event of btn_TreeNode_Save used to save and node in treeview 
        /// initialize required field
        /// Hide and show proper group box
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void btn_TreeNode_Save_Click(object sender, EventArgs e)
        {
            // alList1 is replaced by a new list first because GetNodes appends to it. The depth-first result
            // becomes alTreeNodes. Example: root A with children B, which holds D, and C gives
            // A|0, B|0_0, D|0_0_0, C|0_1.
            bFlagAddClick = true;

            if (treeView.Nodes.Count > 0)
            {
                ArrayList alNs = new ArrayList();
                alList1 = new ArrayList();

                alTreeNodes = GetNodes(treeView.Nodes[0]);
                // bFlagTree stops GetListItemValue from replacing this new list with the field's
                // stored collection.
                bFlagTree = true;
                txt_RootNode.Text = "";
                txt_NodeName.Text = "";
                grpAddTreeView.Visible = false;
                grpAddDropDown.Visible = false;
            }
            // Writes alTreeNodes into the edited field through GetFieldValue when intOPId is 0 or
            // more. A new field picks it up later, when Add is clicked.
            FieldUpdate(this, null);
            lb_Control.Enabled = true;
            BtnEnable();
            btn_Add.Enabled = true;
            btn_AddItem.Visible = true;
        }
        #endregion

        #region txt_Prompt_TextChanged
        /// <summary>
        /// TextChange event of txt_Prompt used set savefile enable form prompt 
        /// initialize required field
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void txt_Prompt_TextChanged(object sender, EventArgs e)
        {
            // Applies only to an existing field. An empty prompt disables Save and returns before
            // FieldUpdateU, so the stored field keeps its last non-empty prompt. For a new field
            // every change goes to FieldUpdateU, which marks the settings as changed but writes
            // nothing while intOPId is -1.
            if (cmb_EditField.SelectedIndex > 0)
            {
                //ITM8117
                if (txt_Prompt.Text.Trim().Length == 0)
                {
                    mnu_Save.Enabled = false;
                    txt_Prompt.Focus();
                    return;
                }
                else //End ITM8117
                {
                    mnu_Save.Enabled = true;
                }
            }
            FieldUpdateU(sender, e);

        }
        #endregion

        #region txt_Name_TextChanged
        /// <summary>
        /// TextChange event of txt_Name used set savefile enable form Name 
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void txt_Name_TextChanged(object sender, EventArgs e)
        {
            // Same rule as for the prompt. An existing field may not have an empty name, so Save
            // is disabled and the stored name stays as it was until text is typed again.
            if (cmb_EditField.SelectedIndex > 0)
            {
                //ITM8117
                if (txt_Name.Text.Trim().Length == 0)
                {
                    mnu_Save.Enabled = false;
                    txt_Name.Focus();
                    return;
                }
                else //End ITM8117
                {
                    mnu_Save.Enabled = true;
                }
            }
            FieldUpdateU(sender, e);

        }
        #endregion

        #region txt_WindowCaption_Leave
        /// <summary>
        /// Leave event of txt_WindowCaption used to check it is empty or not
        /// initialize required field
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void txt_WindowCaption_Leave(object sender, EventArgs e)
        {

            // The empty-caption warning appears only while an existing field is selected.
            // Otherwise, leaving the box just enables Save again.
            if (txt_WindowCaption.Text.Trim().Length == 0 && cmb_EditField.SelectedIndex > 0)
            {
                MessageBoxMessage(Localiser.ResourceString("DocumentIndexingConfig.PleaseDoNotLeaveTheFieldBlankMessage.Text", "Window Caption"));//ITM8117
                txt_WindowCaption.Focus();
                return;
            }
            else
            {
                mnu_Save.Enabled = true;
            }
        }
        #endregion

        #region txt_Prompt_Leave
        /// <summary>
        /// Leave event of txt_Prompt used validday of prompt
        /// Call all text change field
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void txt_Prompt_Leave(object sender, EventArgs e)
        {
            // For an existing field, both the prompt and the name must be non-empty before
            // FieldUpdate runs. The first empty one disables Save and takes the focus back.
            if (cmb_EditField.SelectedIndex > 0)
            {
                //ITM8117
                if (txt_Prompt.Text.Trim().Length == 0)
                {
                    mnu_Save.Enabled = false;
                    txt_Prompt.Focus();
                    return;
                }
                else //End ITM8117
                {
                    mnu_Save.Enabled = true;
                }
            }
            if (cmb_EditField.SelectedIndex > 0)
            {
                //ITM8117
                if (txt_Name.Text.Trim().Length == 0)
                {
                    mnu_Save.Enabled = false;
                    txt_Name.Focus();
                    return;
                }
                else //End ITM8117
                {
                    mnu_Save.Enabled = true;
                }
            }
            // Leave writes the field without setting SettingsChangedFlag; the TextChanged handler
            // already set it while the user typed.
            FieldUpdate(sender, e);
        }
        #endregion

        #region txt_Name_Leave
        /// <summary>
        /// Leave event of txt_Name used validday of name
        /// Call all text change field
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void txt_Name_Leave(object sender, EventArgs e)
        {
            // Same checks as txt_Prompt_Leave, prompt first and then name, so an empty prompt
            // takes the focus even when the user is leaving the name box.
            if (cmb_EditField.SelectedIndex > 0)
            {
                if (txt_Prompt.Text.Trim().Length == 0)
                {
                    mnu_Save.Enabled = false;
                    txt_Prompt.Focus();
                    return;
                }
                else
                {
                    mnu_Save.Enabled = true;
                }
            }
            if (cmb_EditField.SelectedIndex > 0)
            {
                if (txt_Name.Text.Trim().Length == 0)
                {
                    mnu_Save.Enabled = false;
                    txt_Name.Focus();
                    return;
                }
                else
                {
                    mnu_Save.Enabled = true;
                }
            }
            FieldUpdate(sender, e);
        }
        #endregion

        #region cmb_Opacity_Leave
        /// <summary>
        /// Leave event of cmb_Opacity do to cmb_Opacitycheck conition befor save
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void cmb_Opacity_Leave(object sender, EventArgs e)
        {
            // Text that does not parse as a number under the current culture shows the
            // invalid-format message, puts the focus back in the box and selects its text for
            // retyping.
            string strMessage = null;

            try
            {
                double intValue = Convert.ToDouble(cmb_Opacity.Text);
                if (intValue < 0 || intValue > 1)
                {
                    strMessage = Localiser.ResourceString("DocumentIndexingConfig.ValueMustBeBetweenError.Text", 0, 1); //"Value must be between 0 and 1 inclusive";
                }
            }
            catch (Exception)
            {
                strMessage = Localiser.ResourceString("DocumentIndexingConfig.InvalidFormatError.Text"); //"Invalid format";
            }
            if (!string.IsNullOrEmpty(strMessage))
            {
                MessageBoxMessage(strMessage);
                cmb_Opacity.Focus();
                cmb_Opacity.Select(0, cmb_Opacity.Text.Length);
            }
        }
        #endregion

        #region cmb_EditField_SelectedIndexChanged
        /// <summary>
        /// Used to perform the action on the cmb_EditField's Selection Change event
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void cmb_EditField_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Entry 0 is the add-new entry, so entry i maps to field i - 1. Choosing entry 0 sets
            // intOPId and intOPId1 to -1, hides the editing label and stops. Even a plain
            // selection marks the settings as changed.
            SetSettingsChangedFlagToTrue(sender, e);
            if (cmb_EditField.SelectedIndex == 0)
            {
                btn_Add.Text = Localiser.ResourceString("Standard.CmdAddText");
            }
            int intId = -1;
            bFlagAddClick = false;
            grpAddTreeView.Visible = false;
            grpAddDropDown.Visible = false;
            intId = cmb_EditField.SelectedIndex - 1;
            // intOPId stays -1 while the controls are filled, so change handlers raised by the
            // filling do not reach FieldUpdate; it is set once the field is loaded.
            intOPId = -1;
            intOPId1 = intId;
            DynaFormSettings objCls_Form_Fields = new DynaFormSettings();

            if (intId > -1)
            {
                objCls_Form_Fields = GetListItemValue(intId);
                intOPId = intId;
                // The label is built from a fixed English phrase followed by the field name.
                string strFieldName = "Editing Existing Item";
                lbl_FieldName.Text = strFieldName + " " + objCls_Form_Fields.Name;
                lbl_FieldName.Visible = true;
            }
            else
            {
                lbl_FieldName.Visible = false;
                return;
            }

            if (cmb_EditField.SelectedIndex > -1)
            {
                // List types show the database Configure button when the field has a data source,
                // and the fixed-list Configure button when it has none. Radio button, check box
                // and tree fields always show the fixed-list button, and any other type hides it.
                if (objCls_Form_Fields.Type.ToString().ToLower() == "dropdownlist" || objCls_Form_Fields.Type.ToString().ToLower() == "DropDownSimple".ToLower() || objCls_Form_Fields.Type.ToString().ToLower() == "DropDownCombo".ToLower() || objCls_Form_Fields.Type.ToString().ToLower() == "listbox")
                {
                    if (objCls_Form_Fields.OtherDataSource != null && !string.IsNullOrEmpty(objCls_Form_Fields.OtherDataSource.ConnectionString))
                    {
                        if (objCls_Form_Fields.OtherDataSource.ConnectionString != null || objCls_Form_Fields.OtherDataSource.ConnectionString != String.Empty)
                        {
                            rbFillFrmDB.Checked = true;
                            btnConfigureOtherDataSource.Location = new System.Drawing.Point(758, 58);
                            btn_AddItem.Visible = false;
                            btnConfigureOtherDataSource.Visible = true;
                            btnConfigureOtherDataSource.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.Configure");
                        }
                    }
                    else
                    {
                        rbFillFromList.Checked = true;
                        btn_AddItem.Location = new System.Drawing.Point(758, 58);
                        btn_AddItem.Visible = true;
                        btnConfigureOtherDataSource.Visible = false;
                        btn_AddItem.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.Configure");
                    }
                }
                else if (objCls_Form_Fields.Type.ToString().ToLower() == "radiobutton" || objCls_Form_Fields.Type.ToString().ToLower() == "checkbox")
                {
                    btn_AddItem.Visible = true;
                }
                else if (objCls_Form_Fields.Type.ToString().ToLower() == "treeview")
                {
                    btn_AddItem.Visible = true;
                }
                else
                {
                    btn_AddItem.Visible = false;
                }
            }

            btn_AddItem.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.Configure");
            // Set last, after the fill-source radio buttons are settled, so later changes to the
            // type list keep them.
            bFlagAddClick = true;
            BtnEnable();
            btn_Add.Enabled = true;
        }
        #endregion

        #region lb_Control_SelectedIndexChanged
        /// <summary>
        /// Used to check selectedindex of control
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void lb_Control_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unless a field has just been loaded, which bFlagAddClick records, changing the type
            // clears the fill-source choice and restores btn_AddItem's caption.
            SetSettingsChangedFlagToTrue(sender, e);
            if (!bFlagAddClick)
            {
                btn_AddItem.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.btn_AddItem.Text");
                rbFillFromList.Checked = false;
                rbFillFrmDB.Checked = false;
            }
            if (lb_Control.SelectedIndex > -1)
            {
                FieldType fieldType = SelectedFieldType;
                // Drop-down types first offer the fixed-list and database radio buttons and hide
                // both Configure buttons until one is chosen. List box, list view and tree show
                // btn_AddItem directly, and every other type hides all four controls.
                switch (fieldType)
                {
                    case FieldType.DropDownList:
                    case FieldType.DropDownSimple:
                    case FieldType.DropDownCombo:
                        grpAddDropDown.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.grpAddDropDown.Text");
                        btn_AddItem.Visible = false;
                        btnConfigureOtherDataSource.Visible = false;
                        rbFillFrmDB.Visible = true;
                        rbFillFromList.Visible = true;
                        btn_AddItem.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.Configure");
                        break;

                    case FieldType.ListView:
                        grpAddDropDown.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.AddListItem.Text");
                        btn_AddItem.Visible = true;
                        btnConfigureOtherDataSource.Visible = false;
                        rbFillFrmDB.Visible = false;
                        rbFillFromList.Visible = false;
                        break;

                    case FieldType.ListBox:
                        grpAddDropDown.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.grpAddDropDown.Text");
                        btn_AddItem.Location = new System.Drawing.Point(431, 57);
                        btn_AddItem.Visible = true;
                        rbFillFrmDB.Visible = false;
                        rbFillFromList.Visible = false;
                        btn_AddItem.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.Configure");
                        break;

                    case FieldType.TreeView:
                        btn_AddItem.Location = new System.Drawing.Point(431, 57);
                        btn_AddItem.Visible = true;
                        btnConfigureOtherDataSource.Visible = false;
                        rbFillFrmDB.Visible = false;
                        rbFillFromList.Visible = false;
                        btn_AddItem.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.Configure");
                        break;

                    default:
                        btn_AddItem.Visible = false;
                        btnConfigureOtherDataSource.Visible = false;
                        rbFillFrmDB.Visible = false;
                        rbFillFromList.Visible = false;
                        break;
                }
            }
        }
        #endregion

        #region lv_Control_Collection_Click
        /// <summary>
        /// Used to store the index of the clicked field
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void lv_Control_Collection_Click(object sender, EventArgs e)
        {
            // The row's Tag is its index in alFromControl, stored as text by FillControlListView.
            SetSettingsChangedFlagToTrue(sender, e);
            lbl_FieldName.Visible = false;
            intOPId1 = Convert.ToInt32(lv_Control_Collection.Items[Convert.ToInt32(lv_Control_Collection.SelectedIndices[0])].Tag.ToString());
        }
        #endregion

        #region lv_Control_Collection_DoubleClick
        /// <summary>
        /// Used to lv_Control_Collection issing cmb_EditField.SelectedIndex event 
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void lv_Control_Collection_DoubleClick(object sender, EventArgs e)
        {
            // Loads the clicked field, then selects its combo entry. That selection runs
            // cmb_EditField_SelectedIndexChanged, which loads the same field again.
            int intId = -1;
            intOPId = intId;
            bFlagAddClick = false;
            grpAddTreeView.Visible = false;
            grpAddDropDown.Visible = false;
            try
            {
                // If reading the clicked row fails, intId stays -1, so the editing label is hidden
                // and the method returns.
                intId = Convert.ToInt32(lv_Control_Collection.Items[Convert.ToInt32(lv_Control_Collection.SelectedIndices[0])].Tag.ToString());
            }
            catch (Exception)
            {
            }
            DynaFormSettings objCls_Form_Fields = new DynaFormSettings();

            if (intId > -1)
            {
                objCls_Form_Fields = GetListItemValue(intId);
                intOPId = intId;
                lbl_FieldName.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.EditingExistingItem.Text", objCls_Form_Fields.Name);
                lbl_FieldName.Visible = true;
            }
            else
            {
                lbl_FieldName.Visible = false;
                return;
            }

            if (lb_Control.SelectedIndex > -1)
            {
                if (objCls_Form_Fields.Type.ToString().ToLower() == "dropdownlist".ToLower() || objCls_Form_Fields.Type.ToString().ToLower() == "DropDownSimple".ToLower() || objCls_Form_Fields.Type.ToString().ToLower() == "DropDownCombo".ToLower() || objCls_Form_Fields.Type.ToString().ToLower() == "listbox".ToLower())
                {
                    if (objCls_Form_Fields.OtherDataSource != null && !string.IsNullOrEmpty(objCls_Form_Fields.OtherDataSource.ConnectionString))
                    {
                        if (objCls_Form_Fields.OtherDataSource.ConnectionString != null || objCls_Form_Fields.OtherDataSource.ConnectionString != String.Empty)
                        {
                            rbFillFrmDB.Checked = true;
                            btnConfigureOtherDataSource.Location = new System.Drawing.Point(758, 58);
                            btn_AddItem.Visible = false;
                            btnConfigureOtherDataSource.Visible = true;                            
                            btnConfigureOtherDataSource.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.Configure");
                        }
                    }
                    else
                    {
                        rbFillFromList.Checked = true;
                        btn_AddItem.Location = new System.Drawing.Point(758, 58);
                        btn_AddItem.Visible = true;
                        btn_AddItem.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.Configure");
                        btnConfigureOtherDataSource.Visible = false;
                    }
                }
                else if (objCls_Form_Fields.Type.ToString().ToLower() == "radiobutton" || objCls_Form_Fields.Type.ToString().ToLower() == "checkbox")
                {
                    btn_AddItem.Visible = true;
                }
                else if (objCls_Form_Fields.Type.ToString().ToLower() == "treeview")
                {
                    btn_AddItem.Visible = true;
                }
                else
                {
                    btn_AddItem.Visible = false;
                }
            }

            btn_AddItem.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.Configure");

            bFlagAddClick = true;
            btn_Add.Enabled = true;
            // Entry intId + 1 is the clicked field, because entry 0 is the add-new entry.
            cmb_EditField.SelectedIndex = intId + 1;            
        }
        #endregion

        #region mnu_New_Click
        /// <summary>
        /// Click event of mnu_New used to create new xml 
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void mnu_New_Click(object sender, EventArgs e)
        {
            // Passes true so that unsaved changes are offered for saving first.
            NewSettings(true);
        }
        #endregion

        #region mnu_Open_Click
        /// <summary>
        /// Click event of mnu_Open used to open saved xml 
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void mnu_Open_Click(object sender, EventArgs e)
        {
            // Goes ahead only when AttemptToSaveCurrentSettings returns true, meaning nothing
            // changed or the save succeeded. Answering No or cancelling the save dialog leaves the
            // current settings open.
            if (AttemptToSaveCurrentSettings())
            {
                intOPId = -1;
                // After the first load, alFromControl and alFormFields are the same list, so this
                // Clear also empties the list that ReadFormXml appends to.
                alFromControl.Clear();
                openFileDialog.Filter = Localiser.ResourceString("DocumentIndexingConfig.SettingsFileFilter");
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string strFileName = openFileDialog.FileName.ToString();
                    // bFlag is static and stays true for the rest of the process.
                    bFlag = true;
                    ReadFormXml(strFileName.Trim(), objFormProperties, alFormFields);
                    if (objFormProperties != null)
                    {
                        ClearFields();
                        alFromControl = alFormFields;
                        SetFormValue(objFormProperties);
                        lv_Control_Collection.Items.Clear();
                        InitializeListViewWithControlsLang(lv_Control_Collection, FIELD_LISTITEM);
                        FillControlListView(alFromControl);
                        LoadCombo(alFromControl, cmb_EditField);
                    }
                    grpAddTreeView.Visible = false;
                    grpAddDropDown.Visible = false;
                    mnu_Save.Enabled = true;
                    intFieldCount = alFromControl.Count;
                }
                intOPId = -1;
                BtnEnable();
                cmb_EditField.Enabled = true;
                cmb_EditField.SelectedIndex = 0;
                lv_Control_Collection.Enabled = true;
            }
            
        }

        #endregion

        #region mnu_Save_Click
        /// <summary>
        /// Click event of mnu_Save used to save xml. Call all text change field
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void mnu_Save_Click(object sender, EventArgs e)
        {
            // Always shows the Save As dialog, starting in the settings folder.
            SaveXml(SettingsFolder, true);
        }
        #endregion

        #region mnnu_Exit_Click
        /// <summary>
        /// Click event of mnnuExit used to close configuration saver 
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void mnnu_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region cmnuEdit_Click
        /// <summary>
        /// Click event of cmnuEdit  
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void cmnuEdit_Click(object sender, EventArgs e)
        {
            // Selecting entry intOPId1 + 1 loads the last clicked field for editing.
            if (intOPId1 > -1)
            {
                cmb_EditField.SelectedIndex = intOPId1 + 1;
            }
        }
        #endregion

        #region btnOtherDataSource_Click
        /// <summary>
        /// This function is called to configure Database
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void btnOtherDataSource_Click(object sender, EventArgs e)
        {
            // After the dialog closes, a non-null objOtherDataSource is written into the edited
            // field. For a new field it waits until Add reads it through GetFieldValue.
            OtherDataSourceForm objFrm1 = new OtherDataSourceForm(Localiser);
            objFrm1.ShowDialog();
            if (objOtherDataSource != null && intOPId > -1)
            {
                FieldUpdateU(sender, e);
            }
        }
        #endregion

        #region DocumentIndexingSettingsMainForm_Load
        /// <summary>
        /// Form Load event will call LoadCombo function
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void DocumentIndexingSettingsMainForm_Load(object sender, EventArgs e)
        {
            // Save stays disabled until LoadConfigFile or NewSettings enables it.
            mnu_Save.Enabled = false;
            InitializeListViewWithControlsLang(lv_Control_Collection, FIELD_LISTITEM);
            // bFlag is set only by an earlier file load, which may have happened in another
            // instance because the flag is static.
            if (bFlag)
            {
                btn_Add.Text = Localiser.ResourceString("Standard.CmdNew");
                SetFormValue(objFormProperties);
            }
            else
            {
                // Fresh form: TextBox type and the first entry of the window mode, display mode
                // and casing lists.
                SetFieldType(FieldType.TextBox);
                lb_WindowMode.SelectedIndex = 0;
                lb_DisplayMode.SelectedIndex = 0;

                lb_character_Casing.SelectedIndex = 0;

            }
            FillControlListView(alFromControl);
            txt_WindowCaption.Focus();
            intOPId = -1;
            bFlagTree = false;

            // NewFileFlag comes from the four-argument constructor. The other constructors leave
            // it false; CurrentSettingsFilePath is then loaded when it is set.
            if (NewFileFlag == false)
            {
                if (CurrentSettingsFilePath != null)
                {
                    LoadConfigFile(CurrentSettingsFilePath);
                }
            }
            else
            {
                NewSettings(false);

            }
            //Preload the settings file in case of new settingsFile and set the SettingsChangedFlag to false.           
            SettingsChangedFlag = false;
        }
        #endregion

        #region DocumentIndexingSettingsMainForm_FormClosing
        /// <summary>
        /// Call when DocumentIndexingSettingsMainForm is closing 
        /// Used to override title bar close button action
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of FormClosingEventArgs that contains event data</param>
        private void DocumentIndexingSettingsMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled only when the user chose to save and the save did not happen.
            e.Cancel = !AttemptToSaveCurrentSettings() && !SaveDeclinedFlag;
        }
        #endregion

        #region rbFillFromList_Click
        /// <summary>
        /// Click event of rbFillFromList used to FillFromList in collection 
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void rbFillFromList_Click(object sender, EventArgs e)
        {

            // Switching to a fixed list while a database source exists asks for confirmation. Yes
            // drops the source and, for an existing field, writes the field and opens the list
            // panel. No switches back to the database option and its Configure button.
            if (rbFillFromList.Checked)
            {
                btn_AddItem.Location = new System.Drawing.Point(758, 58);
                rbFillFrmDB.Checked = false;
                btn_AddItem.Visible = true;
                btn_AddItem.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.Configure");
                btnConfigureOtherDataSource.Visible = false;
                if (objOtherDataSource != null && objOtherDataSource.ConnectionString != String.Empty)
                {
                    if (MessageBoxQuestion(Localiser.ResourceString("DocumentIndexingConfig.FileExistsMessage.Text"), null, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        objOtherDataSource = null;
                        if (intOPId > -1)
                        {
                            FieldUpdateU(sender, e);
                            rbFillFromList.Checked = true;
                            // Calls btn_AddItem_Click so the fixed-list panel opens at once.
                            btn_AddItem_Click(sender, e); //return new fixed maintainer form
                        }
                        return;
                    }
                    else
                    {
                        rbFillFrmDB.Checked = true;
                        btnConfigureOtherDataSource.Location = new System.Drawing.Point(758, 58);
                        rbFillFromList.Checked = false;
                        btn_AddItem.Visible = false;
                        btn_AddItem.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.Configure");
                        btnConfigureOtherDataSource.Visible = true;
                        return;
                    }
                }
            }
        }
        #endregion

        #region rbFillFrmDB_Click
        /// <summary>
        /// Click event of rbFillFrmDB used to fill the collection from a database 
        /// </summary>
        /// <param name="sender">The sender of the event that raised the flag</param>
        /// <param name="e">An instance of EventArgs that contains no event data</param>
        private void rbFillFrmDB_Click(object sender, EventArgs e)
        {
            // Mirror of rbFillFromList_Click: an existing fixed list must be confirmed away. Yes
            // clears it and, for an existing field, writes the field and opens the data source
            // dialog. No returns to the fixed-list option.
            if (rbFillFrmDB.Checked)
            {
                btnConfigureOtherDataSource.Location = new System.Drawing.Point(758, 58);
                rbFillFromList.Checked = false;
                btn_AddItem.Visible = false;
                btn_AddItem.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.Configure");
                btnConfigureOtherDataSource.Visible = true;
                if (strDefaultList != null && strDefaultList != String.Empty)
                {
                    if (MessageBoxQuestion(Localiser.ResourceString("DocumentIndexingConfig.ListExistsMessage.Text"), null, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        strDefaultList = String.Empty;
                        lbCollection.Items.Clear();
                        if (intOPId > -1)
                        {
                            FieldUpdateU(sender, e);
                            rbFillFrmDB.Checked = true;
                            btnOtherDataSource_Click(sender, e);
                            return;
                        }

                    }
                    else
                    {
                        rbFillFromList.Checked = true;
                        btn_AddItem.Location = new System.Drawing.Point(758, 58);
                        rbFillFrmDB.Checked = false;
                        btn_AddItem.Visible = true;
                        btn_AddItem.Text = Localiser.ResourceString("DocumentIndexingConfig.DocumentIndexingSettingsMainForm.Configure");
                        btnConfigureOtherDataSource.Visible = false;
                    }
                }
            }

        }
        #endregion

        #region LoadConfigFile
        /// <summary>
        /// This function is used to read settings file. Called from various forms to load the settings file
        /// </summary>
        private void LoadConfigFile(string strFilePath)
        {
            // Same steps as mnu_Open_Click without the dialog or the save prompt. It reads the
            // file into objFormProperties and alFormFields, adopts that list, then refills the
            // window controls, the list view and the edit combo.
            intOPId = -1;
            alFromControl.Clear();
            bFlag = true;
            ReadFormXml(strFilePath.Trim(), objFormProperties, alFormFields);
            if (objFormProperties != null)
            {
                ClearFields();
                // From here on, alFromControl and alFormFields are one list, so a later Clear on
                // either of them empties both.
                alFromControl = alFormFields;
                SetFormValue(objFormProperties);
                lv_Control_Collection.Items.Clear();
                InitializeListViewWithControlsLang(lv_Control_Collection, FIELD_LISTITEM);
                FillControlListView(alFromControl);
                LoadCombo(alFromControl, cmb_EditField);
            }
            grpAddTreeView.Visible = false;
            grpAddDropDown.Visible = false;
            mnu_Save.Enabled = true;
            intFieldCount = alFromControl.Count;

            intOPId = -1;
            BtnEnable();
            cmb_EditField.Enabled = true;
            // Entry 0 puts the form into add-new mode.
            cmb_EditField.SelectedIndex = 0;
            lv_Control_Collection.Enabled = true;
        }
        #endregion

        #region LoadCombo
        /// <summary>
        /// This function is used to Edit existing entry in the settings file 
        /// </summary>
        /// <param name="alFrom">An array of values read from the xml file</param>
        /// <param name="cmbSource">Source combomax object </param>
        public void LoadCombo(ArrayList alFrom, ComboBox cmbSource)
        {
            // Entry 0 is the localised add-new text and entry i+1 is field i. Every handler uses
            // this mapping when it converts between combo index and list index.
            cmbSource.Items.Clear();
            cmbSource.Items.Add(Localiser.ResourceString("DocumentIndexingConfig.AddNewField.Text"));
            //Combo is loaded with field names which are read from xml
            for (int i = 0; i < alFrom.Count; i++)
            {
                DynaFormSettings objCls_Form_Fields = new DynaFormSettings();
                objCls_Form_Fields = (DynaFormSettings)alFrom[i];
                cmbSource.Items.Add(objCls_Form_Fields.Name);
            }
        }
        #endregion

        #region ReadFormXml
        /// <summary>
        /// This function is used to read settings file. Called from various forms to load the settings file
        /// </summary>
        /// <param name="strFilePath">Used to set file path for ReadFormXml </param>
        /// <param name="objClsFormProperties">An object of DynaWindowSettings in which the properties read from xml are stored.</param>
        /// <param name="alFormFields">ArrayList in which fields from xml are stored after reading them</param>
        public void ReadFormXml(string strFilePath, DynaWindowSettings objClsFormProperties, ArrayList alFormFields)
        {
            // A single streaming pass that keeps one field open at a time. Simple fields are
            // complete on their start element, drop-down fields stay open until their own end tag,
            // and tree fields stay open until their DefaultList closes. Because XmlResolver is
            // null, external references are not resolved.
            XmlTextReader xmlreader = new XmlTextReader(strFilePath);
            xmlreader.XmlResolver = null;
            // Any exception closes the reader and is swallowed. A broken file therefore leaves
            // whatever was read before the error in the two outputs.
            try
            {
                string strValue = string.Empty;
                DynaFormSettings objFormFields = new DynaFormSettings();
                OtherDataSource objOtherDataSource = new OtherDataSource();
                ArrayList alColItems = new ArrayList();
                // strNodeTag rebuilds the tag of the current tree node in the "|0_1" form that
                // GetNodes writes. iEmptyNode counts siblings already closed at the current depth,
                // so the next sibling's index can be raised.
                int iEmptyNode = 0;
                string strNodeTag = "|0";
                while (xmlreader.Read())
                {
                    // Window attributes missing from the file get defaults: empty caption, return
                    // moves to next field True, interfld 5, opacity 1.0. Mode names that cannot be
                    // parsed leave the modes as they were.
                    if (xmlreader.Name.ToLower() == "window" && xmlreader.IsStartElement())
                    {
                        if (xmlreader.AttributeCount > 0)
                        {
                            if (xmlreader.GetAttribute("caption") != null)
                            {
                                objClsFormProperties.WindowCaption = xmlreader.GetAttribute("caption");
                            }
                            else
                            {
                                objClsFormProperties.WindowCaption = "";
                            }
                            if (xmlreader.GetAttribute("returnmovestonextfield") != null)
                            {
                                objClsFormProperties.ReturnMoveToNext = xmlreader.GetAttribute("returnmovestonextfield");
                            }
                            else
                            {
                                objClsFormProperties.ReturnMoveToNext = "True";
                            }
                            if (xmlreader.GetAttribute("interfld") != null)
                            {
                                objClsFormProperties.Interfld = xmlreader.GetAttribute("interfld");
                            }
                            else
                            {
                                objClsFormProperties.Interfld = "5";
                            }
                            if (xmlreader.GetAttribute("opacity") != null)
                            {
                                objClsFormProperties.Opacity = xmlreader.GetAttribute("opacity");
                            }
                            else
                            {
                                objClsFormProperties.Opacity = "1.0";
                            }
                            if (xmlreader.GetAttribute("windowmode") != null)
                            {
                                try
                                {
                                    objClsFormProperties.WindowMode = (ConfigWindowModes)Enum.Parse(typeof(ConfigWindowModes), xmlreader.GetAttribute("windowmode"));
                                }
                                catch
                                {
                                    //do nothing, let it take the default value 
                                }
                            }
                            if (xmlreader.GetAttribute("displaymode") != null)
                            {
                                try
                                {
                                    objClsFormProperties.DisplayMode = (ConfigDisplayModes)Enum.Parse(typeof(ConfigDisplayModes), xmlreader.GetAttribute("displaymode"));
                                }
                                catch { }
                            }
                        }
                    }
                    else if (xmlreader.Name.ToLower() == "condition")
                    {
                        // ReadString takes the element's text content as the window condition.
                        objClsFormProperties.WindowCondition = xmlreader.ReadString();
                    }
                    else
                    {
                        // Any element with a Type attribute starts a field. Node elements also
                        // carry attributes but have no Type, so they skip this block.
                        if (xmlreader.AttributeCount > 0)
                        {
                            int j;
                            j = xmlreader.AttributeCount;

                            if (xmlreader.GetAttribute("Type") != null)
                            {
                                if (xmlreader.GetAttribute("Type") != null)
                                {
                                    try
                                    {
                                        // A Type value that is not a FieldType name leaves the
                                        // field's type unchanged.
                                        objFormFields.Type = (FieldType)Enum.Parse(typeof(FieldType), xmlreader.GetAttribute("Type"));
                                    }
                                    catch
                                    {
                                        //do nothing, let it take the default value 
                                    }
                                }
                                else
                                    objFormFields.Type = FieldType.None;


                                if (xmlreader.GetAttribute("Name") != null)
                                {
                                    objFormFields.Name = xmlreader.GetAttribute("Name");
                                }
                                else
                                {
                                    // Without a Name attribute the element name is used;
                                    // CreateXmlFile builds that name from the field name with its
                                    // spaces removed.
                                    objFormFields.Name = xmlreader.Name;
                                }
                                if (xmlreader.GetAttribute("Prompt") != null)
                                {
                                    objFormFields.Prompt = xmlreader.GetAttribute("Prompt");
                                }
                                else
                                {
                                    objFormFields.Prompt = "";
                                }
                                if (xmlreader.GetAttribute("Pattern") != null)
                                {
                                    objFormFields.Pattern = xmlreader.GetAttribute("Pattern");
                                }
                                else
                                {
                                    objFormFields.Pattern = "";
                                }
                                if (xmlreader.GetAttribute("Error") != null)
                                {
                                    objFormFields.Error = xmlreader.GetAttribute("Error");
                                }
                                else
                                {
                                    objFormFields.Error = "";
                                }
                                // Default is read only when the element has more than five
                                // attributes. Files written by CreateXmlFile carry ten, so for
                                // them it is always read.
                                if (5 < j)
                                {
                                    objFormFields.Default = xmlreader.GetAttribute("Default");
                                }
                                else
                                {
                                    objFormFields.Default = "";
                                }
                                if (xmlreader.GetAttribute("Mandatory") != null)
                                {
                                    objFormFields.Mandatory = xmlreader.GetAttribute("Mandatory");
                                }
                                else
                                {
                                    objFormFields.Mandatory = "False";
                                }
                                if (xmlreader.GetAttribute("includeinpdfmetadata") != null)
                                {
                                    objFormFields.IncludeInPDFMetaData = xmlreader.GetAttribute("includeinpdfmetadata");
                                }
                                else
                                {
                                    objFormFields.IncludeInPDFMetaData = "False";
                                }
                                if (xmlreader.GetAttribute("CharacterCasing") != null)
                                {
                                    objFormFields.CharacterCasing = xmlreader.GetAttribute("CharacterCasing");
                                }
                                else
                                {
                                    objFormFields.CharacterCasing = "Normal";
                                }
                                if (xmlreader.GetAttribute("DefaultList") != null)
                                {
                                    objFormFields.DefaultList = xmlreader.GetAttribute("DefaultList");
                                }
                                else
                                {
                                    objFormFields.DefaultList = "";
                                }

                                // Attribute 0 is Type in files written by CreateXmlFile. Types
                                // other than tree and drop-down have no child content, so the
                                // field is complete here: it is stored unless its type is None,
                                // and the holders are reset.
                                if (xmlreader.GetAttribute(0).ToLower() != "treeview" && xmlreader.GetAttribute(0).ToLower() != "dropdownlist" && xmlreader.GetAttribute(0).ToLower() != "dropdowncombo" && xmlreader.GetAttribute(0).ToLower() != "DropDownSimple".ToLower())
                                {
                                    if (objFormFields.Type != FieldType.None)
                                    {
                                        alFormFields.Add(objFormFields);
                                    }
                                    objFormFields = new DynaFormSettings();
                                    objOtherDataSource = new OtherDataSource();
                                }
                            }
                        }
                        // The text is kept so that the closing tag of each SQL child element can
                        // assign it to the matching data source property.
                        if (xmlreader.NodeType == XmlNodeType.Text)
                        {
                            strValue = xmlreader.Value;
                        }
                        if (xmlreader.Name.ToLower() == "sqlconnectionstring" && xmlreader.NodeType == XmlNodeType.EndElement)
                        {
                            objOtherDataSource.ConnectionString = strValue;
                        }
                        if (xmlreader.Name.ToLower() == "sqlstatement" && xmlreader.NodeType == XmlNodeType.EndElement)
                        {
                            objOtherDataSource.SqlQuery = strValue;
                        }
                        if (xmlreader.Name.ToLower() == "sqlquerymode" && xmlreader.NodeType == XmlNodeType.EndElement)
                        {
                            objOtherDataSource.QueryType = strValue;
                        }
                        if (xmlreader.Name.ToLower() == "textfield" && xmlreader.NodeType == XmlNodeType.EndElement)
                        {
                            objOtherDataSource.TextField = strValue;
                        }
                        if (xmlreader.Name.ToLower() == "valuefield" && xmlreader.NodeType == XmlNodeType.EndElement)
                        {
                            objOtherDataSource.ValueField = strValue;
                        }

                    }
                    // Tree nodes are turned back into the "Text|tag" entries that GetNodes
                    // produces, with the tag tracked in strNodeTag. Trace for root A holding B,
                    // which holds an empty D, followed by an empty C: A|0, B|0_0, D|0_0_0, C|0_1.
                    if (xmlreader.Name.ToLower() == "node")
                    {
                        if (xmlreader.NodeType != XmlNodeType.EndElement && alColItems.Count >= 1)
                        {
                            if (!xmlreader.IsEmptyElement)
                            {
                                string strAttr = xmlreader.GetAttribute(0);
                                // After a sibling has closed (iEmptyNode above 0), the last index
                                // is raised: the part after the last '_' is read as the index and
                                // replaced, so |0_0 becomes |0_1. Otherwise a
                                // first-child index _0 is appended, so |0 becomes |0_0.
                                if (strNodeTag.Length >= 2 && iEmptyNode > 0)
                                {
                                    int iSep = strNodeTag.LastIndexOf('_');
                                    var value = iSep > 0 ? strNodeTag.Substring(0, iSep) : "";

                                    int iValue = Convert.ToInt32(strNodeTag.Substring(iSep > 0 ? iSep + 1 : 1));
                                    iValue = iValue + 1;
                                    if (value != "")
                                    {
                                        strNodeTag = value + "_" + iValue;
                                    }
                                    else
                                    {
                                        strNodeTag = strNodeTag + "_" + iValue;
                                    }
                                    iEmptyNode = 0;
                                }
                                else
                                {
                                    strNodeTag = strNodeTag + "_" + iEmptyNode;
                                }

                                strAttr = strAttr + strNodeTag;

                                alColItems.Add(strAttr);
                            }

                            // An empty node follows the same tag rules as a node with children.
                            if (xmlreader.IsEmptyElement)
                            {
                                string strAttr = xmlreader.GetAttribute(0);
                                if (strNodeTag.Length >= 2 && iEmptyNode > 0)
                                {
                                    int iSep = strNodeTag.LastIndexOf('_');
                                    var value = iSep > 0 ? strNodeTag.Substring(0, iSep) : "";

                                    int iValue = Convert.ToInt32(strNodeTag.Substring(iSep > 0 ? iSep + 1 : 1));
                                    iValue = iValue + 1;
                                    if (value != "")
                                    {
                                        strNodeTag = value + "_" + iValue;
                                    }
                                    else
                                    {
                                        strNodeTag = strNodeTag + "_" + iValue;
                                    }
                                    iEmptyNode = 0;
                                }
                                else
                                {
                                    strNodeTag = strNodeTag + "_" + iEmptyNode;
                                }

                                strAttr = strAttr + strNodeTag;
                                // An empty node has no end tag, so it counts at once as a closed
                                // sibling.
                                iEmptyNode = iEmptyNode + 1;
                                alColItems.Add(strAttr);
                            }
                        }

                        else if (xmlreader.NodeType == XmlNodeType.EndElement && alColItems.Count >= 1)
                        {
                            // A node's end tag drops the last part of the tag, leaving the tag of
                            // the node just closed. After D, B's end tag turns |0_0_0 into |0_0,
                            // B's own tag. It also counts one more closed sibling.
                            var sValue = strNodeTag.Substring(1); //sValue is 1_0
                            string[] str = new string[10];
                            str = sValue.Split('_');
                            strNodeTag = "|";

                            for (int l = 0; l < str.Length - 1; l++)
                            {
                                if (l != (str.Length - 2))
                                    strNodeTag = strNodeTag + str[l] + "_";
                                else
                                {
                                    strNodeTag = strNodeTag + str[l];
                                }
                            }
                            iEmptyNode++;
                        }
                        else if (alColItems.Count == 0)
                        {
                            // The first node is the root and takes the starting tag |0.
                            string strAttr = xmlreader.GetAttribute(0);
                            strAttr = strAttr + strNodeTag;
                            alColItems.Add(strAttr);
                        }
                    }
                    // On every pass, the running node list is assigned to whichever field is open.
                    objFormFields.CollectionItem = alColItems;
                    if (objFormFields.Type != FieldType.None)
                    {
                        if (alColItems.Count > 0)
                        {
                            // A tree field is complete when its DefaultList element closes. It is
                            // then stored, and all holders, including the node list, start fresh.
                            if (objFormFields.Type == FieldType.TreeView && xmlreader.Name.ToLower() == "defaultlist" && xmlreader.NodeType == XmlNodeType.EndElement)
                            {
                                alFormFields.Add(objFormFields);
                                objFormFields = new DynaFormSettings();
                                objOtherDataSource = new OtherDataSource();
                                alColItems = new ArrayList();
                            }
                        }
                    }
                    if (objFormFields.Type != FieldType.None)
                    {
                        if (objFormFields.Type == FieldType.DropDownList || objFormFields.Type == FieldType.DropDownCombo || objFormFields.Type == FieldType.DropDownSimple)
                        {
                            // A drop-down field written without SQL content is an empty element,
                            // so it is stored on its start tag.
                            if (xmlreader.IsEmptyElement)
                            {
                                if (objFormFields.Type != FieldType.None)
                                {
                                    alFormFields.Add(objFormFields);
                                }
                                objFormFields = new DynaFormSettings();
                                objOtherDataSource = new OtherDataSource();
                            }
                            // A drop-down field with an SQL block is stored at its own end tag,
                            // recognised as any end tag other than SQL and its five children. Only
                            // then does it receive the data source built from those children.
                            if (!xmlreader.IsEmptyElement && xmlreader.NodeType == XmlNodeType.EndElement && xmlreader.Name.ToLower() != "sql" && xmlreader.Name.ToLower() != "sqlconnectionstring" && xmlreader.Name.ToLower() != "sqlstatement" && xmlreader.Name.ToLower() != "sqlquerymode" && xmlreader.Name.ToLower() != "textfield" && xmlreader.Name.ToLower() != "valuefield")
                            {
                                objFormFields.OtherDataSource = objOtherDataSource;
                                if (objFormFields.Type != FieldType.None)
                                {
                                    alFormFields.Add(objFormFields);
                                }
                                objFormFields = new DynaFormSettings();
                                objOtherDataSource = new OtherDataSource();
                            }
                        }
                    }
                }
                xmlreader.Close();
            }
            catch (Exception)
            {
                xmlreader.Close();
            }
        }
        #endregion

        #region ReadDropDownFormXml
        /// <summary>
        /// Used to read data from xml. Call to show drop down data.
        /// </summary>
        /// <param name="strFilePath">Used to set file path for ReadFormXml </param>

        public string ReadDropDownFormXml(string strFilePath)
        {
            // Walks the file like ReadFormXml but only looks for a list. It returns the first
            // non-empty DefaultList attribute of a field element, or an empty string when there is
            // none or reading fails. Mode names are matched here ignoring case.
            string strValue = string.Empty;
            string strDropDownList = string.Empty;
            XmlTextReader xmlreader = null;
            try
            {
                DynaWindowSettings objClsFormProperties = new DynaWindowSettings();
                ArrayList alColItems = new ArrayList();
                xmlreader = new XmlTextReader(strFilePath);
                xmlreader.XmlResolver = null;
                DynaFormSettings objFormFields = new DynaFormSettings();
                OtherDataSource objOtherDataSource = new OtherDataSource();

                ArrayList alColItems1 = new ArrayList();
                while (xmlreader.Read())
                {
                    if (xmlreader.Name.ToLower() == "window" && xmlreader.IsStartElement())
                    {
                        if (xmlreader.AttributeCount > 0)
                        {
                            if (xmlreader.GetAttribute("caption") != null)
                            {
                                objClsFormProperties.WindowCaption = xmlreader.GetAttribute("caption");
                            }
                            else
                            {
                                objClsFormProperties.WindowCaption = "";
                            }
                            if (xmlreader.GetAttribute("returnmovestonextfield") != null)
                            {
                                objClsFormProperties.ReturnMoveToNext = xmlreader.GetAttribute("returnmovestonextfield");
                            }
                            else
                            {
                                objClsFormProperties.ReturnMoveToNext = "True";
                            }
                            if (xmlreader.GetAttribute("interfld") != null)
                            {
                                objClsFormProperties.Interfld = xmlreader.GetAttribute("interfld");
                            }
                            else
                            {
                                objClsFormProperties.Interfld = "5";
                            }
                            if (xmlreader.GetAttribute("opacity") != null)
                            {
                                objClsFormProperties.Opacity = xmlreader.GetAttribute("opacity");
                            }
                            else
                            {
                                objClsFormProperties.Opacity = "1.0";
                            }
                            if (xmlreader.GetAttribute("windowmode") != null)
                            {
                                try
                                {
                                    objClsFormProperties.WindowMode = (ConfigWindowModes)Enum.Parse(typeof(ConfigWindowModes), xmlreader.GetAttribute("windowmode"), true);
                                }
                                catch { }
                            }
                            if (xmlreader.GetAttribute("displaymode") != null)
                            {
                                try
                                {
                                    objClsFormProperties.DisplayMode = (ConfigDisplayModes)Enum.Parse(typeof(ConfigDisplayModes), xmlreader.GetAttribute("displaymode"), true);
                                }
                                catch { }
                            }
                        }
                    }
                    else
                    {
                        if (xmlreader.AttributeCount > 0)
                        {
                            int j;
                            j = xmlreader.AttributeCount;

                            if (xmlreader.GetAttribute("Type") != null)
                            {
                                if (xmlreader.GetAttribute("Type") != null)
                                {
                                    try
                                    {
                                        objFormFields.Type = (FieldType)Enum.Parse(typeof(FieldType), xmlreader.GetAttribute("Type"));
                                    }
                                    catch
                                    {
                                        //do nothing, let it take the default value 
                                    }
                                }
                                else
                                    objFormFields.Type = FieldType.None;



                                if (xmlreader.GetAttribute("Name") != null)
                                {
                                    objFormFields.Name = xmlreader.GetAttribute("Name");
                                }
                                else
                                {
                                    objFormFields.Name = xmlreader.Name;
                                }
                                if (xmlreader.GetAttribute("Prompt") != null)
                                {
                                    objFormFields.Prompt = xmlreader.GetAttribute("Prompt");
                                }
                                else
                                {
                                    objFormFields.Prompt = "";
                                }
                                if (xmlreader.GetAttribute("Pattern") != null)
                                {
                                    objFormFields.Pattern = xmlreader.GetAttribute("Pattern");
                                }
                                else
                                {
                                    objFormFields.Pattern = "";
                                }
                                if (xmlreader.GetAttribute("Error") != null)
                                {
                                    objFormFields.Error = xmlreader.GetAttribute("Error");
                                }
                                else
                                {
                                    objFormFields.Error = "";
                                }
                                if (5 < j)
                                {
                                    objFormFields.Default = xmlreader.GetAttribute("Default");
                                }
                                else
                                {
                                    objFormFields.Default = "";
                                }
                                if (xmlreader.GetAttribute("Mandatory") != null)
                                {
                                    objFormFields.Mandatory = xmlreader.GetAttribute("Mandatory");
                                }
                                else
                                {
                                    objFormFields.Mandatory = "False";
                                }
                                if (xmlreader.GetAttribute("includeinpdfmetadata") != null)
                                {
                                    objFormFields.IncludeInPDFMetaData = xmlreader.GetAttribute("includeinpdfmetadata");
                                }
                                else
                                {
                                    objFormFields.IncludeInPDFMetaData = "False";
                                }
                                if (xmlreader.GetAttribute("CharacterCasing") != null)
                                {
                                    objFormFields.CharacterCasing = xmlreader.GetAttribute("CharacterCasing");
                                }
                                else
                                {
                                    objFormFields.CharacterCasing = "Normal";
                                }

                                if (xmlreader.GetAttribute("DefaultList") != null)
                                {
                                    objFormFields.DefaultList = xmlreader.GetAttribute("DefaultList");
                                    strDropDownList = xmlreader.GetAttribute("DefaultList");
                                    if (strDropDownList != String.Empty)
                                    {
                                        // Returns as soon as a non-empty list is found, so later
                                        // fields are not examined.
                                        return strDropDownList;
                                    }
                                }
                                else
                                {
                                    objFormFields.DefaultList = "";
                                }
                            }
                        }
                    }
                }
                xmlreader.Close();
            }
            catch
            {
            }
            finally
            {
                if (xmlreader != null)
                {
                    xmlreader.Close();
                }
            }
            return strDropDownList;
        }
        #endregion

        #region "GetNodes"
        /// <summary>
        /// Collects the node and all of its child nodes recursively
        /// </summary>
        /// <param name="tnNode">Used as treenode to store selected Node</param>
        private ArrayList GetNodes(TreeNode tnNode)
        {
            // Depth-first pre-order walk: each node is added as "Text|Tag" before its children.
            // Both branches add the same entry, and recursion happens only when there are
            // children. The returned list is alList1 itself, so callers must clear it first.
            if (tnNode.Nodes.Count > 0)
            {
                alList1.Add(tnNode.Text + "|" + tnNode.Tag);
                foreach (TreeNode childNode in tnNode.Nodes)
                {
                    GetNodes(childNode);
                }
            }
            else
            {
                alList1.Add(tnNode.Text + "|" + tnNode.Tag);
            }
            return alList1;
        }
        #endregion "GetNodes"

        #region LoadNodeToTree
        /// <summary>
        /// Used to select proper selected tree node
        /// </summary>
        private void LoadNodeToTree()
        {
            // Rebuilds the tree from the flat list by comparing each entry's depth, its count of
            // '_'-separated tag parts, with the previous entry's depth. Deeper means a child of
            // the current node, equal means a sibling, and shallower means climbing up first.
            treeView.Nodes.Clear();
            if (alTreeNodes != null && alTreeNodes.Count > 0)
            {
                ArrayList alNodes = new ArrayList();

                alNodes = alTreeNodes;
                for (int i = 0; i < alNodes.Count; i++)
                {
                    String[] str = new string[10];
                    str = alNodes[i].ToString().Split('|');
                    string[] str1 = new string[20];
                    str1 = str[1].Split('_');

                    if (i == 0)
                    {
                        TreeNode objTreeNode = new TreeNode();
                        objTreeNode.Text = str[0];
                        // Tags come back as strings, so the root's tag becomes "0" instead of the
                        // integer set by btn_RootNode_Add_Click. Both turn into the same text when
                        // child tags are built.
                        objTreeNode.Tag = str[1];
                        treeView.Nodes.Add(objTreeNode);
                        treeView.SelectedNode = objTreeNode;
                    }
                    else if (str1.Length < intTagCount)
                    {
                        int k;
                        // Climbs (previous depth minus current depth plus one) levels to reach the
                        // new parent. Example: after D at depth 3, C at depth 2 climbs 3 - 2 + 1 =
                        // 2 levels, from D through B to A, and is added under A.
                        k = (intTagCount - str1.Length) + 1;
                        for (int j = 0; j < k; j++)
                        {
                            treeView.SelectedNode = treeView.SelectedNode.Parent;
                        }
                        TreeNode objtreeNode = new TreeNode();
                        objtreeNode = new TreeNode();
                        objtreeNode.Text = str[0];
                        objtreeNode.Tag = str[1];
                        treeView.SelectedNode.Nodes.Add(objtreeNode);
                        treeView.SelectedNode = objtreeNode;
                    }
                    else if (str1.Length > intTagCount)
                    {
                        // Deeper than the previous entry: added as a child of the current node,
                        // which it then becomes.
                        TreeNode objTreeNode = new TreeNode();
                        objTreeNode.Text = str[0];
                        objTreeNode.Tag = str[1];
                        TreeNode objTreeNr = new TreeNode();
                        treeView.SelectedNode.Nodes.Add(objTreeNode);
                        treeView.SelectedNode = objTreeNode;
                    }
                    else if (str1.Length == intTagCount)
                    {
                        // Same depth: added under the current node's parent, which makes it a
                        // sibling.
                        treeView.SelectedNode = treeView.SelectedNode.Parent;
                        TreeNode objTreeNode = new TreeNode();
                        TreeNode objTreeNr = new TreeNode();
                        objTreeNr = treeView.SelectedNode;
                        objTreeNode.Text = str[0];
                        objTreeNode.Tag = str[1];
                        objTreeNr.Nodes.Add(objTreeNode);
                        treeView.SelectedNode = objTreeNode;
                    }
                    // The depth is kept in the static intTagCount for the next entry.
                    intTagCount = str1.Length;
                }
            }
        }
        #endregion

        #region BtnDisable
        /// <summary>
        /// Used to disable button (used for common function) 
        /// This will called when DropDownList and TreeView is selected
        /// </summary>
        private void BtnDisable()
        {
            // The field list is disabled too, so no row can be double-clicked into editing while a
            // panel is open.
            btnUp.Enabled = false;
            btnDn.Enabled = false;
            btn_Preview.Enabled = false;
            btn_Remove.Enabled = false;
            btn_Add.Enabled = false;
            lv_Control_Collection.Enabled = false;
        }
        #endregion

        #region BtnEnable
        /// <summary>
        /// This will called when 
        /// 	1.click on lv_Control_Collection,?
        /// 	2.Add Field
        /// 	3.Cancel option from list box and tree view
        /// </summary>
        private void BtnEnable()
        {
            btnUp.Enabled = true;
            btnDn.Enabled = true;
            btn_Preview.Enabled = true;
            btn_Remove.Enabled = true;
            btn_Add.Enabled = true;
            lv_Control_Collection.Enabled = true;
        }
        #endregion

        #region GetListItemValue
        /// <summary>
        /// Used to List view
        /// </summary>
        /// <param name="intId">Used to intId integer to get index for Control collection</param>
        private DynaFormSettings GetListItemValue(int intId)
        {
            // Copies the stored field into the controls and into the statics used by the panels
            // and GetFieldValue. The list entry itself is returned, not a copy.
            DynaFormSettings objFormFields = new DynaFormSettings();
            objFormFields = (DynaFormSettings)alFromControl[intId];

            strList = objFormFields.DefaultList;
            strDefaultList = objFormFields.DefaultList;
            // While bFlagTree is set, a tree just built in the panel is kept instead of the stored
            // one.
            if (bFlagTree == false)
            {
                alTreeNodes = objFormFields.CollectionItem;
            }
            objOtherDataSource = objFormFields.OtherDataSource;
            // The type is selected only when the type list already has a selection.
            if (objFormFields.Type != FieldType.None && lb_Control.SelectedIndex > -1)
            {
                SetFieldType(objFormFields.Type);
            }

            txt_Name.Text = objFormFields.Name;
            txt_Prompt.Text = objFormFields.Prompt;
            txt_Pattern.Text = objFormFields.Pattern;
            txt_Error.Text = objFormFields.Error;
            txt_Default.Text = objFormFields.Default;
            strDefaultList = objFormFields.DefaultList;
            objOtherDataSource = objFormFields.OtherDataSource;
            // Stored flags are the strings True and False. Any other text, compared ignoring case,
            // reads as unchecked.
            mandatoryCheckBox.Checked = (objFormFields.Mandatory.ToLower() == "true" ? true : false);
            includeInPDFMetadataCheckBox.Checked = (objFormFields.IncludeInPDFMetaData.ToLower() == "true" ? true : false);
            // Setting Text selects the casing entry whose display text matches.
            lb_character_Casing.Text = objFormFields.CharacterCasing;
            // The Add button switches to New mode while an existing field is loaded.
            btn_Add.Text = Localiser.ResourceString("Standard.CmdNew");
            return objFormFields;
        }
        #endregion

        #region SetFormValue
        /// <summary>
        /// Used to Set all values in window setting groupbox
        /// </summary>
        /// <param name="objClsFormProperties">Used as object for Cls_Form_Properties</param>
        private void SetFormValue(DynaWindowSettings objClsFormProperties)
        {
            // A null caption is treated as having no settings, so the defaults below are applied
            // and alFromControl is emptied. After a file read the caption is at least an empty
            // string whenever the Window element had attributes.
            if (objClsFormProperties.WindowCaption != null)
            {
                conditionTextBox.Text = objClsFormProperties.WindowCondition;
                txt_WindowCaption.Text = objClsFormProperties.WindowCaption;
                chk_RetMN.Checked = (objClsFormProperties.ReturnMoveToNext.ToLower() == "true" ? true : false);

                //The interfield must not be empty to avoid conversion errors
                if (string.IsNullOrEmpty(objClsFormProperties.Interfld))
                {
                    interFldNumericUpDown.Value = 0;
                }
                else
                {
                    // Interfld is stored as text, so "5" becomes 5. The value must lie between the
                    // control's Minimum and Maximum, because NumericUpDown rejects other values.
                    interFldNumericUpDown.Value = (decimal)Convert.ToInt32(objClsFormProperties.Interfld);
                }
                cmb_Opacity.Text = objClsFormProperties.Opacity;
                LoadListControl(lb_DisplayMode, displayModeKeyValueDictionary, objClsFormProperties.DisplayMode);
                LoadListControl(lb_WindowMode, windowModeKeyValueDictionary, objClsFormProperties.WindowMode);
            }
            else
            {
                //variable assigned for new xml.
                conditionTextBox.Text = "";
                txt_WindowCaption.Text = "";
                chk_RetMN.Checked = true;
                interFldNumericUpDown.Value = 5;
                cmb_Opacity.Text = "1.0";
                LoadListControl(lb_WindowMode, windowModeKeyValueDictionary, ConfigWindowModes.Locked);
                LoadListControl(lb_DisplayMode, displayModeKeyValueDictionary, ConfigDisplayModes.ShowForEachDocument);
                alFromControl.Clear();
            }
        }
        #endregion

        #region SaveXml
        /// <summary>
        /// With isFolder true, the argument is the save dialog's starting folder and the chosen
        /// file replaces it. With isFolder false, it is already a full file path. Returns false
        /// only when the dialog is cancelled.
        /// </summary>
        private bool SaveXml(string settingsFileFolderPath, bool isFolder)
        {
            // CreateXmlFile tracks tree depth in the static intCount, which must start at 0.
            intCount = 0;
            DynaWindowSettings objClsFormProperties = new DynaWindowSettings();
            DynaFormSettings objFieldProperty = new DynaFormSettings();
            objClsFormProperties = GetFormValue();
            objFieldProperty = GetFieldValue();

            if (isFolder)
            {
                saveFileDialog.Filter = Localiser.ResourceString("DocumentIndexingConfig.SettingsFileFilter");
                saveFileDialog.InitialDirectory = settingsFileFolderPath;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    settingsFileFolderPath = saveFileDialog.FileName;
                }
                else
                {
                    //cancel
                    return false;
                }
            }


            // Writes the current window values and the whole field list. Edits to an existing
            // field are already in the list through FieldUpdate.
            CreateXmlFile(objClsFormProperties, alFromControl, settingsFileFolderPath);
            if (NewFileFlag == false)
            {
                // The confirmation is skipped for a form started in new-file mode.
                MessageBoxMessage(Localiser.ResourceString("DocumentIndexingConfig.FileSaveOKMessage.Text"));
            }
            SettingsChangedFlag = false;
            return true;
        }
        #endregion

        #region ItemMoveUp
        /// <summary>
        /// Used to Move Up item to one step
        /// </summary>
        private void ItemMoveUp(object sender, EventArgs e)
        {
            int intOP1 = -1;
            if (cmb_EditField.SelectedIndex == 0)
            {
                MessageBoxMessage(Localiser.ResourceString("DocumentIndexingConfig.PleaseSelectFieldMessage.Text"));
                cmb_EditField.Focus();
                return;
            }
            else
            {
                if (intOPId1 > 0)
                {
                    intOP1 = intOPId1;
                    DynaFormSettings objFormFields = (DynaFormSettings)alFromControl[intOP1];
                    DynaFormSettings objFormField1 = (DynaFormSettings)alFromControl[intOP1 - 1];

                    // Swaps the selected field with the one above it. Example with A, B, C and C
                    // selected (intOPId1 2): B is removed and C inserted at 1, giving A, C, C;
                    // then index 2 is removed and B inserted, giving A, C, B.
                    alFromControl.RemoveAt(intOP1 - 1);
                    alFromControl.Insert(intOP1 - 1, objFormFields);

                    alFromControl.RemoveAt(intOP1);
                    alFromControl.Insert(intOP1, objFormField1);
                    FillControlListView(alFromControl);
                    LoadCombo(alFromControl, cmb_EditField);
                    // The selection follows the moved field: its new index is intOP1 - 1, and combo
                    // entry intOP1 shows it.
                    intOPId1 = intOP1 - 1;
                    cmb_EditField.SelectedIndex = intOP1;
                }
            }
        }
        #endregion

        #region ItemMoveDown
        /// <summary>
        /// Used to Move Down item to one step
        /// </summary>
        private void ItemMoveDown(object sender, EventArgs e)
        {
            int intOP2 = -1;
            if (cmb_EditField.SelectedIndex == 0)
            {
                MessageBoxMessage(Localiser.ResourceString("DocumentIndexingConfig.PleaseSelectFieldMessage.Text"));
                cmb_EditField.Focus();
                return;
            }
            // The last field stays where it is. Example with A, B, C and A selected (intOPId1 0):
            // A is removed and B inserted at 0, giving B, B, C; then index 1 is removed and A
            // inserted, giving B, A, C.
            if (intOPId1 < alFromControl.Count - 1)
            {
                intOP2 = intOPId1;

                DynaFormSettings objFormFields = (DynaFormSettings)alFromControl[intOP2];
                DynaFormSettings objFormFields1 = (DynaFormSettings)alFromControl[intOP2 + 1];
                alFromControl.RemoveAt(intOP2);
                alFromControl.Insert(intOP2, objFormFields1);

                alFromControl.RemoveAt(intOP2 + 1);
                alFromControl.Insert(intOP2 + 1, objFormFields);

                FillControlListView(alFromControl);
                LoadCombo(alFromControl, cmb_EditField);
                // The moved field now sits at intOP2 + 1, which is combo entry intOP2 + 2.
                intOPId1 = intOP2 + 1;
                cmb_EditField.SelectedIndex = intOP2 + 2;
            }
        }
        #endregion

        #region ItemRemove
        /// <summary>
        /// Used to remove existing entry from the field list
        /// </summary>
        private void ItemRemove(object sender, EventArgs e)
        {
            // Needs a field selected in the edit combo. The index removed is intOPId1, the row
            // last clicked or the field last selected.
            if (cmb_EditField.SelectedIndex > 0)
            {
                if (MessageBoxQuestion(Localiser.ResourceString("DocumentIndexingConfig.RemoveFieldQuestion.Message"), null, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {

                    int intOP = -1;
                    intOP = intOPId1;
                    alFromControl.RemoveAt(intOP);
                    ClearFields();
                    FillControlListView(alFromControl);
                    LoadCombo(alFromControl, cmb_EditField);
                    cmb_EditField.SelectedIndex = 0;
                }
            }
            else
            {
                MessageBoxMessage(Localiser.ResourceString("DocumentIndexingConfig.PleaseSelectFieldMessage.Text"));
                cmb_EditField.Focus();
                return;
            }
        }
        #endregion "ItemRemove"

        #region FieldUpdateU
        /// <summary>
        /// Variant of FieldUpdate for the typing and clicking handlers: it marks the settings as
        /// changed, then writes the field back.
        /// </summary>
        public void FieldUpdateU(object sender, EventArgs e)
        {
            //On every character change we are making sure settings have been altered and saving becomes necessary.
            SetSettingsChangedFlagToTrue(sender, e);
            FieldUpdate(sender, e);
        }
        #endregion

        #region FieldUpdate
        public void FieldUpdate(object sender, EventArgs e)
        {

            // Only an existing field is written here. For a new field, the controls are read once,
            // when Add is clicked.
            if (intOPId > -1)
            {
                // The index is copied first because selecting a combo entry runs
                // cmb_EditField_SelectedIndexChanged, which reassigns intOPId; the reselection
                // below uses the value held on entry.
                int intOP = intOPId;
                DynaFormSettings objFormField = new DynaFormSettings();
                objFormField = GetFieldValue();
                // Removing and inserting at the same index replaces the entry in place and keeps
                // the field order.
                alFromControl.RemoveAt(intOPId);
                alFromControl.Insert(intOPId, objFormField);
                FillControlListView(alFromControl);
                LoadCombo(alFromControl, cmb_EditField);
                // Reselects the edited field, which reloads the controls from the entry just
                // written.
                cmb_EditField.SelectedIndex = intOP + 1;
            }
        }
        #endregion

        #region ClearFields
        private void ClearFields()
        {
            // Returns the form to add-new mode: no edited field, empty texts, TextBox type, Normal
            // casing, and no list, data source or fresh tree. btn_Add's caption goes back to Add.
            intOPId = -1;
            txt_Name.Text = "";
            txt_Prompt.Text = "";
            txt_Pattern.Text = "";
            txt_Error.Text = "";
            txt_Default.Text = "";

            mandatoryCheckBox.Checked = false;
            includeInPDFMetadataCheckBox.Checked = false;
            txt_Name.Focus();

            SetFieldType(FieldType.TextBox);
            lb_character_Casing.SelectedIndex = 0;
            strDefaultList = "";
            objOtherDataSource = null;
            bFlagTree = false;
            lb_Control.Enabled = true;
            grpAddDropDown.Visible = false;
            grpAddTreeView.Visible = false;
            lbl_FieldName.Visible = false;
            btn_Add.Text = Localiser.ResourceString("Standard.CmdAddText");
        }
        #endregion

        #region GetFormValue
        /// <summary>
        /// Used to get all groupbox values
        /// </summary>
        /// <returns>Cls_Form_Properties object</returns>
        private DynaWindowSettings GetFormValue()
        {
            // Booleans are stored as the text True or False, and interfld as the text of the
            // spinner value. A mode list with no selection leaves the mode at the
            // DynaWindowSettings default.
            DynaWindowSettings objClsFormProperties = new DynaWindowSettings();
            objClsFormProperties.WindowCondition = conditionTextBox.Text;
            objClsFormProperties.WindowCaption = txt_WindowCaption.Text;
            objClsFormProperties.ReturnMoveToNext = chk_RetMN.Checked == true ? "True" : "False";
            objClsFormProperties.Interfld = interFldNumericUpDown.Value.ToString();
            objClsFormProperties.Opacity = cmb_Opacity.Text;
            if (lb_WindowMode.SelectedValue != null)
            {
                objClsFormProperties.WindowMode = (ConfigWindowModes)lb_WindowMode.SelectedValue;
            }

            if (lb_DisplayMode.SelectedValue != null)
            {
                objClsFormProperties.DisplayMode = (ConfigDisplayModes)lb_DisplayMode.SelectedValue;
            }

            return objClsFormProperties;
        }
        #endregion

        #region GetFieldValue
        /// <summary>
        /// Used to get all groupbox filed property values
        /// </summary>
        /// <returns>Cls_Form_Properties object</returns>
        private DynaFormSettings GetFieldValue()
        {
            // Builds a new DynaFormSettings from the controls. The list and the data source are
            // kept only for the types that use them, while alTreeNodes is attached to any type
            // whenever it is set.
            DynaFormSettings objFormFields = new DynaFormSettings();
            objFormFields.Name = txt_Name.Text;
            FieldType fieldType = SelectedFieldType;
            if (lb_Control.SelectedIndex > -1)
            {
                objFormFields.Type = fieldType;
            }
            objFormFields.Prompt = txt_Prompt.Text;
            objFormFields.Pattern = txt_Pattern.Text;
            objFormFields.Error = txt_Error.Text;
            objFormFields.Default = txt_Default.Text;
            objFormFields.Mandatory = mandatoryCheckBox.Checked == true ? "True" : "False";
            objFormFields.IncludeInPDFMetaData = includeInPDFMetadataCheckBox.Checked == true ? "True" : "False";
            // Casing is stored as the selected entry's text: Normal, Lower or Upper.
            objFormFields.CharacterCasing = lb_character_Casing.SelectedItem.ToString();
            if (strDefaultList != null)
            {
                // DefaultList is stored for radio button, check box, the three drop-down types and
                // list box.
                if (fieldType == FieldType.RadioButton || fieldType == FieldType.CheckBox || fieldType == FieldType.DropDownList || fieldType == FieldType.DropDownCombo || fieldType == FieldType.DropDownSimple || fieldType == FieldType.ListBox)
                {
                    objFormFields.DefaultList = strDefaultList;
                }
            }
            if (objOtherDataSource != null)
            {
                // Database sources apply only to the three drop-down types.
                if (fieldType == FieldType.DropDownList || fieldType == FieldType.DropDownCombo || fieldType == FieldType.DropDownSimple)
                {
                    objFormFields.OtherDataSource = objOtherDataSource;
                }
            }
            if (alTreeNodes != null)
            {
                objFormFields.CollectionItem = alTreeNodes;
            }
            return objFormFields;
        }
        #endregion

        #region FillControlListView
        /// <summary>
        /// Used to fill the field list view
        /// </summary>
        /// <param name="alFormControl">The list of fields to show</param>
        public void FillControlListView(ArrayList alFormControl)
        {
            // Rebuilds every row. Each row's Tag is its list index as text, which the click
            // handlers read back. Column order follows FIELD_LISTITEM: name, type, prompt,
            // pattern, error, default, default list.
            lv_Control_Collection.Items.Clear();
            if (alFormControl.Count > 0)
            {
                for (int i = 0; i < alFormControl.Count; i++)
                {
                    DynaFormSettings objClsFormFields = new DynaFormSettings();
                    objClsFormFields = (DynaFormSettings)alFormControl[i];

                    //Setting the item to null means that you are unable to get the value sent to lv_Control_Collection_DoubleClick for a selected item.
                    //Doing the code below in two lines so that a proper list view item is set.
                    ListViewItem newItm = new ListViewItem();
                    newItm = new ListViewItem(objClsFormFields.Name.ToString());
                    newItm.Tag = i.ToString();
                    newItm.SubItems.Add(objClsFormFields.Type.ToString());
                    newItm.SubItems.Add(objClsFormFields.Prompt.ToString());
                    newItm.SubItems.Add(objClsFormFields.Pattern.ToString());
                    newItm.SubItems.Add(objClsFormFields.Error.ToString());
                    newItm.SubItems.Add(objClsFormFields.Default.ToString());
                    // A null DefaultList leaves the last column empty.
                    if (objClsFormFields.DefaultList != null)
                    {
                        newItm.SubItems.Add(objClsFormFields.DefaultList.ToString());
                    }

                    lv_Control_Collection.Items.Add(newItm);
                }
            }
        }
        #endregion

        #region GetNameCount
        /// <summary>
        /// Used to check name
        /// </summary>
        /// <param name="strName">Used to pass name of string</param>
        /// <returns>This function returns 1/0 to indicate whether item is in list or not</returns>
        private int GetNameCount(string strName)
        {
            // Stops at the first exact, case-sensitive match and returns 1. No match gives 0, and
            // so does an empty list.
            for (int i = 0; i < alFromControl.Count; i++)
            {
                DynaFormSettings objClsFieldFields = new DynaFormSettings();
                objClsFieldFields = (DynaFormSettings)alFromControl[i];
                if (strName == objClsFieldFields.Name)
                {
                    return 1;
                }
            }
            return 0;
        }
        #endregion

        #region ClearItems
        /// <summary>
        /// Used to clear all listitem
        /// </summary>
        private void ClearItems()
        {
            // A lighter reset than ClearFields: it keeps intOPId, the selected type and btn_Add's
            // caption, and clears strDefaultList only while the add-new entry is selected.
            txt_Name.Text = "";
            txt_Prompt.Text = "";
            txt_Pattern.Text = "";
            txt_Error.Text = "";
            txt_Default.Text = "";
            mandatoryCheckBox.Checked = false;
            includeInPDFMetadataCheckBox.Checked = false;
            lb_character_Casing.SelectedIndex = 0;
            if (cmb_EditField.SelectedIndex == 0)
            {
                strDefaultList = "";
            }
            bFlagTree = false;
            lb_Control.Enabled = true;
            grpAddDropDown.Visible = false;
            grpAddTreeView.Visible = false;
        }
        #endregion

        #region LoadCollectionItem
        /// <summary>
        /// Load all item in collection
        /// </summary>
        private void LoadCollectionItem()
        {
            // Refills lbCollection from strList only for an existing field; an empty list string
            // leaves lbCollection empty. Example: "Red,Green" gives the two items Red and Green.
            if (strList != null)
            {
                lbCollection.Items.Clear();
                if (intOPId > -1 && strList.Trim().Length > 0)
                {
                    string[] str = new string[100];
                    str = strList.Split(',');
                    if (str.Length > 0)
                    {
                        for (int i = 0; i < str.Length; i++)
                        {
                            lbCollection.Items.Add(str[i].ToString());
                        }
                    }
                }
            }
        }
        #endregion

        #region "List View Settings"
        /// <summary>
        /// This function is used to Set up ListView For adding controls on form
        /// </summary>
        /// <param name="lvQuestion">Used to ListView as object lvQuestion</param>
        public void InitializeListViewWithControls(ListView lvQuestion)
        {

            // Column widths are a multiple of the font size in whole points. A 9 point font gives
            // 108, 117 and 126 pixels for the multipliers 12, 13 and 14.
            lvQuestion.Columns.Clear();
            lvQuestion.Columns.Add("Name", (12 * Convert.ToInt32(lvQuestion.Font.SizeInPoints)), HorizontalAlignment.Left);
            lvQuestion.Columns.Add("Type", (13 * Convert.ToInt32(lvQuestion.Font.SizeInPoints)), HorizontalAlignment.Left);
            lvQuestion.Columns.Add("Prompt", (13 * Convert.ToInt32(lvQuestion.Font.SizeInPoints)), HorizontalAlignment.Left);
            lvQuestion.Columns.Add("Pattern", (14 * Convert.ToInt32(lvQuestion.Font.SizeInPoints)), HorizontalAlignment.Left);
            lvQuestion.Columns.Add("Error", (14 * Convert.ToInt32(lvQuestion.Font.SizeInPoints)), HorizontalAlignment.Left);
            lvQuestion.Columns.Add("Default", (14 * Convert.ToInt32(lvQuestion.Font.SizeInPoints)), HorizontalAlignment.Left);
            lvQuestion.Columns.Add("Default List", (14 * Convert.ToInt32(lvQuestion.Font.SizeInPoints)), HorizontalAlignment.Left);
        }
        /// <summary>
        /// This function is used to Set up ListView For adding controls on form
        /// </summary>
        /// <param name="lvField">Used to ListView as object lvField</param>
        /// <param name="arrListViewItem">Used to pass strig of listview item as string arrListViewItem </param>
        public void InitializeListViewWithControlsLang(ListView lvField, string[] arrListViewItem)
        {
            // Same widths as InitializeListViewWithControls, with the header texts taken from the
            // array in order.
            lvField.Columns.Clear();
            lvField.Columns.Add("" + arrListViewItem[0], (12 * Convert.ToInt32(lvField.Font.SizeInPoints)), HorizontalAlignment.Left);
            lvField.Columns.Add("" + arrListViewItem[1], (13 * Convert.ToInt32(lvField.Font.SizeInPoints)), HorizontalAlignment.Left);
            lvField.Columns.Add("" + arrListViewItem[2], (13 * Convert.ToInt32(lvField.Font.SizeInPoints)), HorizontalAlignment.Left);
            lvField.Columns.Add("" + arrListViewItem[3], (14 * Convert.ToInt32(lvField.Font.SizeInPoints)), HorizontalAlignment.Left);
            lvField.Columns.Add("" + arrListViewItem[4], (14 * Convert.ToInt32(lvField.Font.SizeInPoints)), HorizontalAlignment.Left);
            lvField.Columns.Add("" + arrListViewItem[5], (14 * Convert.ToInt32(lvField.Font.SizeInPoints)), HorizontalAlignment.Left);
            lvField.Columns.Add("" + arrListViewItem[6], (14 * Convert.ToInt32(lvField.Font.SizeInPoints)), HorizontalAlignment.Left);
        }
        #endregion"List View Settings" "

        #region AttemptToSaveCurrentSettings
        /// <summary>
        /// Attempts to save the current settings if any have been loaded before trying to change the state of the window
        /// </summary>
        /// <returns>
        /// Returns false if the user declines to save the changes or the save is cancelled
        /// </returns>
        private bool AttemptToSaveCurrentSettings()
        {
            // If nothing changed, returns true so callers go ahead. If something changed, Yes
            // saves, directly to ValidPath when it has a value and through the save dialog
            // otherwise, and returns whether the save happened. No returns false.
            SaveDeclinedFlag = false;
            if (SettingsChangedFlag)
            {
                if (MessageBoxQuestion(Localiser.ResourceString("DocumentIndexingConfig.DoYouWantToSaveTheChangesToXML"), null, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    string validSettingsFilePath = ValidPath;

                    if (string.IsNullOrEmpty(validSettingsFilePath))
                    {
                        return SaveXml(SettingsFolder, true);
                    }

                    return SaveXml(validSettingsFilePath, false);
                }

                SaveDeclinedFlag = true;
                return false;
            }

            return true;
        }
        #endregion

        #region NewSettings
        /// <summary>
        /// Used to load new settings file
        /// </summary>
        /// <param name="savePrevious">Boolean used to specify whether previous settings should be saved or not</param>
        private void NewSettings(bool savePrevious)
        {
            // Clears the file name and replaces the fields and window values with defaults. With
            // savePrevious false, nothing is offered for saving first.
            var isSaved = true;

            if (savePrevious)
            {
                isSaved = AttemptToSaveCurrentSettings();
            }
            
            if (isSaved)
            {
                // With no file name, ValidPath is empty, so a later save goes through the dialog.
                SettingsFileName = string.Empty;
                cmb_EditField.SelectedIndex = 0;
                ClearFields();
                cmb_EditField.Items.Clear();
                cmb_EditField.Enabled = true;
                alFromControl.Clear();
                BtnEnable();
                lv_Control_Collection.Enabled = true;
                FillControlListView(alFromControl);
                LoadCombo(alFromControl, cmb_EditField);
                cmb_EditField.SelectedIndex = 0;

                if (true)
                {
                    //variable assigned for new xml.
                    conditionTextBox.Text = "";
                    txt_WindowCaption.Text = "";
                    chk_RetMN.Checked = false;
                    interFldNumericUpDown.Value = 0;
                    cmb_Opacity.Text = "1.0";
                    lb_WindowMode.SelectedIndex = 0;
                    lb_DisplayMode.SelectedIndex = 0;
                    txt_WindowCaption.Focus();
                    mnu_Save.Enabled = true;

                    bFlagAddClick = true;
                    intOPId = -1;
                    txt_WindowCaption.Text = "";
                    // The second set of assignments overrides the first. The final defaults are:
                    // empty caption, return moves to next field on, interfld 5, opacity 1.0,
                    // Locked window mode and ShowForEachDocument display mode.
                    chk_RetMN.Checked = true;
                    interFldNumericUpDown.Value = 5;
                    cmb_Opacity.Text = "1.0";
                    // Setting SelectedValue works because the combos use the enum key as their
                    // ValueMember.
                    lb_WindowMode.SelectedValue = ConfigWindowModes.Locked;
                    lbCollection.Items.Clear();
                    treeView.Nodes.Clear();
                    lb_DisplayMode.SelectedValue = ConfigDisplayModes.ShowForEachDocument; ;
                    objOtherDataSource = null;
                    SettingsChangedFlag = false; //Once New Form is loaded, set the SettingsChangedFlag to false.
                }
            }
        }
        #endregion

        #region LoadListControl
        /// <summary>
        /// Binds a ComboBox or a CheckedListBox to the dictionary through a BindingSource, so each
        /// item is a KeyValuePair that shows Value and returns Key as SelectedValue. Other control
        /// types are left untouched.
        /// </summary>
        public void LoadListControl<TObject>(ListControl ctrl, IDictionary<TObject, string> keyValueDictionary, object defaultValue)
        {
            if ((ctrl as ComboBox) != null)
            {
                var comboBox = (ComboBox)ctrl;
                comboBox.BeginUpdate();
                if (keyValueDictionary != null)
                {
                    comboBox.DataSource = new BindingSource(keyValueDictionary, null);
                    comboBox.DisplayMember = "Value";
                    comboBox.ValueMember = "Key";
                }

                if (defaultValue != null)
                {
                    int selectedIndex = -1;
                    // The default is found by its position in the dictionary's key order, which is
                    // also the order of the bound items. Example: Locked, the fourth window mode
                    // added, is index 3.
                    foreach (var key in keyValueDictionary.Keys)
                    {
                        selectedIndex++;

                            if (Object.Equals(key, defaultValue))
                            {
                                // Errors while selecting are ignored, leaving whatever selection
                                // the binding made.
                                try
                                {
                                    comboBox.SelectedIndex = selectedIndex;
                                }
                                catch
                                {
                                }
                                break;
                            }
                        

                    }
                }
                comboBox.EndUpdate();
            }

            else if ((ctrl as CheckedListBox) != null)
            {
                CheckedListBox checkedListBox = (CheckedListBox)ctrl;
                checkedListBox.BeginUpdate();

                if (keyValueDictionary != null)
                {
                    checkedListBox.DataSource = new BindingSource(keyValueDictionary, null);
                    checkedListBox.DisplayMember = "Value";
                    checkedListBox.ValueMember = "Key";
                }

                if (defaultValue != null)
                {
                    int selectedIndex = -1;
                    foreach (var key in keyValueDictionary.Keys)
                    {
                        selectedIndex++;
                        if (Object.Equals(key, defaultValue))
                        {
                            checkedListBox.SelectedIndex = selectedIndex;
                            break;
                        }
                    }
                    if (selectedIndex != -1)
                    {
                        checkedListBox.SelectedIndex = selectedIndex;
                    }
                }
                checkedListBox.EndUpdate();
            }
        }
        #endregion

        #region CreateXmlFile
        /// <summary>
        /// Used to create XML File
        /// Add all tags and its node in proper format
        /// </summary>
        /// <param name="objCls_Form_Properties">Used as object for Cls_Form_Properties</param>
        /// <param name="strPath">Used to select file path for save</param>
        /// <param name="alFormControls">Used as list for alFormControl</param>
        public void CreateXmlFile(DynaWindowSettings objCls_Form_Properties, ArrayList alFormControls, string strPath)
        {
            // Writes the root Indexing element, then a Window element whose attributes hold the
            // window settings and whose Condition child holds the condition text, then a Fields
            // element with one element per field. The file is overwritten, encoded as UTF-8 and
            // indented by three spaces.
            XmlTextWriter objWcreatexml = new XmlTextWriter(strPath, System.Text.Encoding.UTF8);
            try
            {
            objWcreatexml.WriteStartDocument();
            objWcreatexml.Formatting = Formatting.Indented;
            objWcreatexml.Indentation = 3;
            objWcreatexml.WriteStartElement("Indexing");
            objWcreatexml.WriteStartElement("Window");
            objWcreatexml.WriteAttributeString("caption", objCls_Form_Properties.WindowCaption);
            objWcreatexml.WriteAttributeString("returnmovestonextfield", objCls_Form_Properties.ReturnMoveToNext);
            objWcreatexml.WriteAttributeString("interfld", objCls_Form_Properties.Interfld);
            objWcreatexml.WriteAttributeString("opacity", objCls_Form_Properties.Opacity);
            objWcreatexml.WriteAttributeString("windowmode", objCls_Form_Properties.WindowMode.ToString());
            objWcreatexml.WriteAttributeString("displaymode", objCls_Form_Properties.DisplayMode.ToString());
            objWcreatexml.WriteStartElement("Condition");
            objWcreatexml.WriteString(objCls_Form_Properties.WindowCondition);
            objWcreatexml.WriteEndElement();
            objWcreatexml.WriteEndElement();

            objWcreatexml.WriteStartElement("Fields");

            for (int i = 0; i < alFormControls.Count; i++)
            {
                string strTag = "";
                DynaFormSettings objCls_Form_Fields = new DynaFormSettings();
                objCls_Form_Fields = (DynaFormSettings)alFormControls[i];
                // The element name is the field name with its spaces removed; for example,
                // "Invoice No" becomes InvoiceNo. ReadFormXml reads the real name from the Name
                // attribute.
                string[] strTagName = objCls_Form_Fields.Name.Replace(" ", "ø").Split('ø');
                for (int k = 0; k < strTagName.Length; k++)
                {
                    strTag += strTagName[k];
                }
                objWcreatexml.WriteStartElement(strTag);
                // Attributes are written in this order with Type first, and ReadFormXml reads
                // attribute 0 as the type. There are ten attributes, so its more-than-five check
                // always reads Default.
                objWcreatexml.WriteAttributeString("Type", objCls_Form_Fields.Type.ToString());
                objWcreatexml.WriteAttributeString("Name", objCls_Form_Fields.Name);
                objWcreatexml.WriteAttributeString("Prompt", objCls_Form_Fields.Prompt);
                objWcreatexml.WriteAttributeString("Pattern", objCls_Form_Fields.Pattern);
                objWcreatexml.WriteAttributeString("Error", objCls_Form_Fields.Error);
                objWcreatexml.WriteAttributeString("Default", objCls_Form_Fields.Default);
                objWcreatexml.WriteAttributeString("Mandatory", objCls_Form_Fields.Mandatory);
                objWcreatexml.WriteAttributeString("includeinpdfmetadata", objCls_Form_Fields.IncludeInPDFMetaData);
                objWcreatexml.WriteAttributeString("CharacterCasing", objCls_Form_Fields.CharacterCasing);
                objWcreatexml.WriteAttributeString("DefaultList", objCls_Form_Fields.DefaultList);

                if (objCls_Form_Fields.Type.ToString().ToLower() == "dropdownlist".ToLower() || objCls_Form_Fields.Type.ToString().ToLower() == "DropDownCombo".ToLower() || objCls_Form_Fields.Type.ToString().ToLower() == "DropDownSimple".ToLower())
                {
                    if (objCls_Form_Fields.OtherDataSource != null)
                    {
                        // An SQL block with its five child elements is written only when the
                        // connection string is not blank.
                        if (objCls_Form_Fields.OtherDataSource.ConnectionString.Trim().Length > 0)
                        {
                            objWcreatexml.WriteStartElement("SQL");
                            objWcreatexml.WriteElementString("SQLConnectionString", objCls_Form_Fields.OtherDataSource.ConnectionString);
                            objWcreatexml.WriteElementString("SQLStatement", objCls_Form_Fields.OtherDataSource.SqlQuery);
                            objWcreatexml.WriteElementString("SQLQueryMode", objCls_Form_Fields.OtherDataSource.QueryType);
                            objWcreatexml.WriteElementString("TextField", objCls_Form_Fields.OtherDataSource.TextField);
                            objWcreatexml.WriteElementString("ValueField", objCls_Form_Fields.OtherDataSource.ValueField);
                            objWcreatexml.WriteEndElement();
                        }
                    }
                }
                // Tree entries are written as nested node elements inside DefaultList. intCount
                // holds the previous depth, each depth being the count of '_'-separated parts in
                // the tag.
                if (objCls_Form_Fields.Type.ToString().ToLower() == "treeview")
                {
                    objWcreatexml.WriteStartElement("DefaultList");
                    if (objCls_Form_Fields.CollectionItem.Count > 0)
                    {
                        //'v-9713(20131025) - (Bug ID-9639)
                        for (int j = 0; j < objCls_Form_Fields.CollectionItem.Count; j++)
                        {
                            string[] str1 = new string[10];
                            string[] str2 = new string[10];
                            str1 = objCls_Form_Fields.CollectionItem[j].ToString().Split('|');
                            str2 = str1[1].Split('_');
                            // Deeper than the previous entry, or the first entry: open a node
                            // inside the current one.
                            if (str2.Length >= 1 && intCount < str2.Length)
                            {
                                objWcreatexml.WriteStartElement("node");
                                objWcreatexml.WriteAttributeString("Text", str1[0].ToString());
                            }
                            else if (intCount > str2.Length)
                            {
                                // Shallower: close (previous depth minus current depth plus one)
                                // elements, then open. Example: after D at depth 3, C at depth 2
                                // closes 3 - 2 + 1 = 2 elements, D and B, and opens inside A.
                                var iValue2 = intCount - str2.Length + 1;
                                for (int k = 0; k < iValue2; k++)
                                {
                                    objWcreatexml.WriteEndElement();
                                }
                                objWcreatexml.WriteStartElement("node");
                                objWcreatexml.WriteAttributeString("Text", str1[0].ToString());
                            }
                            else if (intCount == str2.Length)
                            {
                                // Same depth: close the previous sibling and open the next one.
                                objWcreatexml.WriteEndElement();
                                objWcreatexml.WriteStartElement("node");
                                objWcreatexml.WriteAttributeString("Text", str1[0].ToString());
                            }
                            intCount = str2.Length;
                            if (j == objCls_Form_Fields.CollectionItem.Count - 1)
                            {
                                // Every node still open except the root is closed here; the
                                // end element after the loop closes the root.
                                for (int k = 0; k < intCount - 1; k++)
                                {
                                    objWcreatexml.WriteEndElement();
                                }
                            }
                        }
                    }
                    objWcreatexml.WriteEndElement();
                    if (objCls_Form_Fields.Type == FieldType.TreeView)
                    {
                        objWcreatexml.WriteEndElement();
                    }
                }
                // Closes the field's own element. intCount is reset so the next tree starts again
                // at depth 0.
                objWcreatexml.WriteEndElement();
                intCount = 0;
            }
            objWcreatexml.WriteEndElement();
            // Flush and Close write the buffered content and release the file.
            objWcreatexml.Flush();
            }
            finally
            {
                objWcreatexml.Close();
            }
        }
        #endregion

        #region Used To Generated IDE Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components together with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentIndexingSettingsMainForm));
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.mnu_File = new System.Windows.Forms.MenuItem();
            this.mnu_New = new System.Windows.Forms.MenuItem();
            this.mnu_Open = new System.Windows.Forms.MenuItem();
            this.mnu_Save = new System.Windows.Forms.MenuItem();
            this.mnnu_Exit = new System.Windows.Forms.MenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.cmnuUp = new System.Windows.Forms.MenuItem();
            this.cmnuDown = new System.Windows.Forms.MenuItem();
            this.cmnuRemove = new System.Windows.Forms.MenuItem();
            this.grpWindow = new System.Windows.Forms.GroupBox();
            this.labelCondition = new System.Windows.Forms.Label();
            this.conditionTextBox = new System.Windows.Forms.TextBox();
            this.starLabel = new System.Windows.Forms.Label();
            this.interFldNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.lbl_ReturnMovetoNextField = new System.Windows.Forms.Label();
            this.lb_DisplayMode = new System.Windows.Forms.ComboBox();
            this.lb_WindowMode = new System.Windows.Forms.ComboBox();
            this.cmb_Opacity = new System.Windows.Forms.ComboBox();
            this.lbl_Opacity = new System.Windows.Forms.Label();
            this.lbl_DisplayMode = new System.Windows.Forms.Label();
            this.lbl_WindowMode = new System.Windows.Forms.Label();
            this.lbl_Interfld = new System.Windows.Forms.Label();
            this.chk_RetMN = new System.Windows.Forms.CheckBox();
            this.lbl_WindowCaption = new System.Windows.Forms.Label();
            this.txt_WindowCaption = new System.Windows.Forms.TextBox();
            this.lv_Control_Collection = new System.Windows.Forms.ListView();
            this.grp_FieldProperty = new System.Windows.Forms.GroupBox();
            this.includeInPDFMetadataCheckBox = new System.Windows.Forms.CheckBox();
            this.grpAddDropDown = new System.Windows.Forms.GroupBox();
            this.lbCollection = new System.Windows.Forms.ListBox();
            this.btn_Collection_Remove = new System.Windows.Forms.Button();
            this.btn_Collection_Add = new System.Windows.Forms.Button();
            this.btn_Col_Cancel = new System.Windows.Forms.Button();
            this.btn_Collection_Sort = new System.Windows.Forms.Button();
            this.btn_Col_Save = new System.Windows.Forms.Button();
            this.txt_Collection = new System.Windows.Forms.TextBox();
            this.grpAddTreeView = new System.Windows.Forms.GroupBox();
            this.btn_RootNode_Add = new System.Windows.Forms.Button();
            this.txt_RootNode = new System.Windows.Forms.TextBox();
            this.lbl_RootNode = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lbl_SelectNode = new System.Windows.Forms.Label();
            this.treeView = new System.Windows.Forms.TreeView();
            this.lblParentNode = new System.Windows.Forms.Label();
            this.txt_NodeName = new System.Windows.Forms.TextBox();
            this.lbl_NodeName = new System.Windows.Forms.Label();
            this.btn_RemoveNode = new System.Windows.Forms.Button();
            this.cmb_ParentNode = new System.Windows.Forms.ComboBox();
            this.lb_ChildNode = new System.Windows.Forms.ListBox();
            this.btn_AddNode = new System.Windows.Forms.Button();
            this.btn_TreeNode_Save = new System.Windows.Forms.Button();
            this.btn_TreeNode_Cancel = new System.Windows.Forms.Button();
            this.btnConfigureOtherDataSource = new System.Windows.Forms.Button();
            this.cmb_EditField = new System.Windows.Forms.ComboBox();
            this.lbl_EditItem = new System.Windows.Forms.Label();
            this.lbl_FieldName = new System.Windows.Forms.Label();
            this.btn_AddItem = new System.Windows.Forms.Button();
            this.starLabel1 = new System.Windows.Forms.Label();
            this.starLabel2 = new System.Windows.Forms.Label();
            this.btnDn = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.lb_Control = new System.Windows.Forms.ComboBox();
            this.lbl_FieldType = new System.Windows.Forms.Label();
            this.lb_character_Casing = new System.Windows.Forms.ComboBox();
            this.lbl_Name = new System.Windows.Forms.Label();
            this.txt_Name = new System.Windows.Forms.TextBox();
            this.btn_Remove = new System.Windows.Forms.Button();
            this.btn_Add = new System.Windows.Forms.Button();
            this.btn_Preview = new System.Windows.Forms.Button();
            this.lbl_CharacterCasing = new System.Windows.Forms.Label();
            this.mandatoryCheckBox = new System.Windows.Forms.CheckBox();
            this.lbl_Default = new System.Windows.Forms.Label();
            this.txt_Default = new System.Windows.Forms.TextBox();
            this.lbl_Error = new System.Windows.Forms.Label();
            this.txt_Error = new System.Windows.Forms.TextBox();
            this.lbl_Pattern = new System.Windows.Forms.Label();
            this.txt_Pattern = new System.Windows.Forms.TextBox();
            this.lbl_Prompt = new System.Windows.Forms.Label();
            this.txt_Prompt = new System.Windows.Forms.TextBox();
            this.rbFillFrmDB = new System.Windows.Forms.RadioButton();
            this.rbFillFromList = new System.Windows.Forms.RadioButton();
            this.grpWindow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.interFldNumericUpDown)).BeginInit();
            this.grp_FieldProperty.SuspendLayout();
            this.grpAddDropDown.SuspendLayout();
            this.grpAddTreeView.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "xml";
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_File});
            // 
            // mnu_File
            // 
            this.mnu_File.Index = 0;
            this.mnu_File.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_New,
            this.mnu_Open,
            this.mnu_Save,
            this.mnnu_Exit});
            this.mnu_File.Text = "&File";
            // 
            // mnu_New
            // 
            this.mnu_New.Index = 0;
            this.mnu_New.Text = "&New";
            this.mnu_New.Visible = false;
            this.mnu_New.Click += new System.EventHandler(this.mnu_New_Click);
            // 
            // mnu_Open
            // 
            this.mnu_Open.Index = 1;
            this.mnu_Open.Text = "&Open";
            this.mnu_Open.Visible = false;
            this.mnu_Open.Click += new System.EventHandler(this.mnu_Open_Click);
            // 
            // mnu_Save
            // 
            this.mnu_Save.Index = 2;
            this.mnu_Save.Text = "&Save As";
            this.mnu_Save.Click += new System.EventHandler(this.mnu_Save_Click);
            // 
            // mnnu_Exit
            // 
            this.mnnu_Exit.Index = 3;
            this.mnnu_Exit.Text = "E&xit";
            this.mnnu_Exit.Click += new System.EventHandler(this.mnnu_Exit_Click);
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.cmnuUp,
            this.cmnuDown,
            this.cmnuRemove});
            // 
            // cmnuUp
            // 
            this.cmnuUp.Index = 0;
            this.cmnuUp.Text = "Up";
            // 
            // cmnuDown
            // 
            this.cmnuDown.Index = 1;
            this.cmnuDown.Text = "Down";
            // 
            // cmnuRemove
            // 
            this.cmnuRemove.Index = 2;
            this.cmnuRemove.Text = "Remove";
            // 
            // grpWindow
            // 
            this.grpWindow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpWindow.BackColor = System.Drawing.SystemColors.Control;
            this.grpWindow.Controls.Add(this.labelCondition);
            this.grpWindow.Controls.Add(this.conditionTextBox);
            this.grpWindow.Controls.Add(this.starLabel);
            this.grpWindow.Controls.Add(this.interFldNumericUpDown);
            this.grpWindow.Controls.Add(this.lbl_ReturnMovetoNextField);
            this.grpWindow.Controls.Add(this.lb_DisplayMode);
            this.grpWindow.Controls.Add(this.lb_WindowMode);
            this.grpWindow.Controls.Add(this.cmb_Opacity);
            this.grpWindow.Controls.Add(this.lbl_Opacity);
            this.grpWindow.Controls.Add(this.lbl_DisplayMode);
            this.grpWindow.Controls.Add(this.lbl_WindowMode);
            this.grpWindow.Controls.Add(this.lbl_Interfld);
            this.grpWindow.Controls.Add(this.chk_RetMN);
            this.grpWindow.Controls.Add(this.lbl_WindowCaption);
            this.grpWindow.Controls.Add(this.txt_WindowCaption);
            this.grpWindow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.grpWindow.Location = new System.Drawing.Point(2, 1);
            this.grpWindow.Name = "grpWindow";
            this.grpWindow.Size = new System.Drawing.Size(882, 149);
            this.grpWindow.TabIndex = 98;
            this.grpWindow.TabStop = false;
            this.grpWindow.Tag = "";
            this.grpWindow.Text = "Window Settings";
            // 
            // labelCondition
            // 
            this.labelCondition.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCondition.Location = new System.Drawing.Point(8, 19);
            this.labelCondition.Name = "labelCondition";
            this.labelCondition.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelCondition.Size = new System.Drawing.Size(128, 23);
            this.labelCondition.TabIndex = 122;
            this.labelCondition.Text = "Condition";
            this.labelCondition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // conditionTextBox
            // 
            this.conditionTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.conditionTextBox.Location = new System.Drawing.Point(152, 20);
            this.conditionTextBox.Name = "conditionTextBox";
            this.conditionTextBox.Size = new System.Drawing.Size(720, 21);
            this.conditionTextBox.TabIndex = 121;
            // 
            // starLabel
            // 
            this.starLabel.AutoSize = true;
            this.starLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.starLabel.ForeColor = System.Drawing.Color.Red;
            this.starLabel.Location = new System.Drawing.Point(136, 57);
            this.starLabel.Name = "starLabel";
            this.starLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.starLabel.Size = new System.Drawing.Size(12, 15);
            this.starLabel.TabIndex = 120;
            this.starLabel.Text = "*";
            // 
            // interFldNumericUpDown
            // 
            this.interFldNumericUpDown.Location = new System.Drawing.Point(152, 88);
            this.interFldNumericUpDown.Name = "interFldNumericUpDown";
            this.interFldNumericUpDown.Size = new System.Drawing.Size(40, 20);
            this.interFldNumericUpDown.TabIndex = 6;
            // 
            // lbl_ReturnMovetoNextField
            // 
            this.lbl_ReturnMovetoNextField.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ReturnMovetoNextField.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_ReturnMovetoNextField.Location = new System.Drawing.Point(408, 55);
            this.lbl_ReturnMovetoNextField.Name = "lbl_ReturnMovetoNextField";
            this.lbl_ReturnMovetoNextField.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_ReturnMovetoNextField.Size = new System.Drawing.Size(208, 16);
            this.lbl_ReturnMovetoNextField.TabIndex = 117;
            this.lbl_ReturnMovetoNextField.Text = "Return Moves To Next Field";
            this.lbl_ReturnMovetoNextField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lb_DisplayMode
            // 
            this.lb_DisplayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lb_DisplayMode.Location = new System.Drawing.Point(632, 121);
            this.lb_DisplayMode.Name = "lb_DisplayMode";
            this.lb_DisplayMode.Size = new System.Drawing.Size(240, 21);
            this.lb_DisplayMode.TabIndex = 10;
            // 
            // lb_WindowMode
            // 
            this.lb_WindowMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lb_WindowMode.Location = new System.Drawing.Point(152, 121);
            this.lb_WindowMode.Name = "lb_WindowMode";
            this.lb_WindowMode.Size = new System.Drawing.Size(256, 21);
            this.lb_WindowMode.TabIndex = 7;
            // 
            // cmb_Opacity
            // 
            this.cmb_Opacity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmb_Opacity.Items.AddRange(new object[] {
            "1.0",
            "0.9",
            "0.8",
            "0.7",
            "0.6",
            "0.5",
            "0.4",
            "0.3",
            "0.2",
            "0.1"});
            this.cmb_Opacity.Location = new System.Drawing.Point(632, 87);
            this.cmb_Opacity.Name = "cmb_Opacity";
            this.cmb_Opacity.Size = new System.Drawing.Size(48, 23);
            this.cmb_Opacity.TabIndex = 9;
            this.cmb_Opacity.Text = "1.0";
            // 
            // lbl_Opacity
            // 
            this.lbl_Opacity.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Opacity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Opacity.Location = new System.Drawing.Point(416, 90);
            this.lbl_Opacity.Name = "lbl_Opacity";
            this.lbl_Opacity.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_Opacity.Size = new System.Drawing.Size(200, 17);
            this.lbl_Opacity.TabIndex = 116;
            this.lbl_Opacity.Text = "Opacity";
            this.lbl_Opacity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_DisplayMode
            // 
            this.lbl_DisplayMode.BackColor = System.Drawing.Color.Transparent;
            this.lbl_DisplayMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_DisplayMode.Location = new System.Drawing.Point(416, 123);
            this.lbl_DisplayMode.Name = "lbl_DisplayMode";
            this.lbl_DisplayMode.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_DisplayMode.Size = new System.Drawing.Size(200, 17);
            this.lbl_DisplayMode.TabIndex = 115;
            this.lbl_DisplayMode.Text = "Display Mode";
            this.lbl_DisplayMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_WindowMode
            // 
            this.lbl_WindowMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_WindowMode.Location = new System.Drawing.Point(0, 120);
            this.lbl_WindowMode.Name = "lbl_WindowMode";
            this.lbl_WindowMode.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_WindowMode.Size = new System.Drawing.Size(136, 23);
            this.lbl_WindowMode.TabIndex = 113;
            this.lbl_WindowMode.Text = "Window Mode";
            this.lbl_WindowMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_Interfld
            // 
            this.lbl_Interfld.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Interfld.Location = new System.Drawing.Point(8, 87);
            this.lbl_Interfld.Name = "lbl_Interfld";
            this.lbl_Interfld.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_Interfld.Size = new System.Drawing.Size(128, 23);
            this.lbl_Interfld.TabIndex = 110;
            this.lbl_Interfld.Text = "Interfld";
            this.lbl_Interfld.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chk_RetMN
            // 
            this.chk_RetMN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chk_RetMN.Location = new System.Drawing.Point(632, 47);
            this.chk_RetMN.Name = "chk_RetMN";
            this.chk_RetMN.Size = new System.Drawing.Size(24, 32);
            this.chk_RetMN.TabIndex = 8;
            // 
            // lbl_WindowCaption
            // 
            this.lbl_WindowCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_WindowCaption.Location = new System.Drawing.Point(8, 53);
            this.lbl_WindowCaption.Name = "lbl_WindowCaption";
            this.lbl_WindowCaption.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_WindowCaption.Size = new System.Drawing.Size(128, 23);
            this.lbl_WindowCaption.TabIndex = 108;
            this.lbl_WindowCaption.Text = "Window Caption";
            this.lbl_WindowCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_WindowCaption
            // 
            this.txt_WindowCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_WindowCaption.Location = new System.Drawing.Point(152, 54);
            this.txt_WindowCaption.Name = "txt_WindowCaption";
            this.txt_WindowCaption.Size = new System.Drawing.Size(256, 21);
            this.txt_WindowCaption.TabIndex = 5;
            // 
            // lv_Control_Collection
            // 
            this.lv_Control_Collection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lv_Control_Collection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lv_Control_Collection.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lv_Control_Collection.GridLines = true;
            this.lv_Control_Collection.Location = new System.Drawing.Point(2, 429);
            this.lv_Control_Collection.MultiSelect = false;
            this.lv_Control_Collection.Name = "lv_Control_Collection";
            this.lv_Control_Collection.Size = new System.Drawing.Size(882, 197);
            this.lv_Control_Collection.TabIndex = 107;
            this.lv_Control_Collection.UseCompatibleStateImageBehavior = false;
            this.lv_Control_Collection.View = System.Windows.Forms.View.Details;
            // 
            // grp_FieldProperty
            // 
            this.grp_FieldProperty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grp_FieldProperty.BackColor = System.Drawing.SystemColors.Control;
            this.grp_FieldProperty.Controls.Add(this.includeInPDFMetadataCheckBox);
            this.grp_FieldProperty.Controls.Add(this.grpAddDropDown);
            this.grp_FieldProperty.Controls.Add(this.grpAddTreeView);
            this.grp_FieldProperty.Controls.Add(this.btnConfigureOtherDataSource);
            this.grp_FieldProperty.Controls.Add(this.cmb_EditField);
            this.grp_FieldProperty.Controls.Add(this.lbl_EditItem);
            this.grp_FieldProperty.Controls.Add(this.lbl_FieldName);
            this.grp_FieldProperty.Controls.Add(this.btn_AddItem);
            this.grp_FieldProperty.Controls.Add(this.starLabel1);
            this.grp_FieldProperty.Controls.Add(this.starLabel2);
            this.grp_FieldProperty.Controls.Add(this.btnDn);
            this.grp_FieldProperty.Controls.Add(this.btnUp);
            this.grp_FieldProperty.Controls.Add(this.lb_Control);
            this.grp_FieldProperty.Controls.Add(this.lbl_FieldType);
            this.grp_FieldProperty.Controls.Add(this.lb_character_Casing);
            this.grp_FieldProperty.Controls.Add(this.lbl_Name);
            this.grp_FieldProperty.Controls.Add(this.txt_Name);
            this.grp_FieldProperty.Controls.Add(this.btn_Remove);
            this.grp_FieldProperty.Controls.Add(this.btn_Add);
            this.grp_FieldProperty.Controls.Add(this.btn_Preview);
            this.grp_FieldProperty.Controls.Add(this.lbl_CharacterCasing);
            this.grp_FieldProperty.Controls.Add(this.mandatoryCheckBox);
            this.grp_FieldProperty.Controls.Add(this.lbl_Default);
            this.grp_FieldProperty.Controls.Add(this.txt_Default);
            this.grp_FieldProperty.Controls.Add(this.lbl_Error);
            this.grp_FieldProperty.Controls.Add(this.txt_Error);
            this.grp_FieldProperty.Controls.Add(this.lbl_Pattern);
            this.grp_FieldProperty.Controls.Add(this.txt_Pattern);
            this.grp_FieldProperty.Controls.Add(this.lbl_Prompt);
            this.grp_FieldProperty.Controls.Add(this.txt_Prompt);
            this.grp_FieldProperty.Controls.Add(this.rbFillFrmDB);
            this.grp_FieldProperty.Controls.Add(this.rbFillFromList);
            this.grp_FieldProperty.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grp_FieldProperty.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grp_FieldProperty.Location = new System.Drawing.Point(2, 156);
            this.grp_FieldProperty.Name = "grp_FieldProperty";
            this.grp_FieldProperty.Size = new System.Drawing.Size(882, 270);
            this.grp_FieldProperty.TabIndex = 106;
            this.grp_FieldProperty.TabStop = false;
            this.grp_FieldProperty.Text = "Field Settings";
            // 
            // includeInPDFMetadataCheckBox
            // 
            this.includeInPDFMetadataCheckBox.Location = new System.Drawing.Point(432, 127);
            this.includeInPDFMetadataCheckBox.Name = "includeInPDFMetadataCheckBox";
            this.includeInPDFMetadataCheckBox.Size = new System.Drawing.Size(256, 18);
            this.includeInPDFMetadataCheckBox.TabIndex = 131;
            this.includeInPDFMetadataCheckBox.UseVisualStyleBackColor = true;
            // 
            // grpAddDropDown
            // 
            this.grpAddDropDown.BackColor = System.Drawing.SystemColors.Control;
            this.grpAddDropDown.Controls.Add(this.lbCollection);
            this.grpAddDropDown.Controls.Add(this.btn_Collection_Remove);
            this.grpAddDropDown.Controls.Add(this.btn_Collection_Add);
            this.grpAddDropDown.Controls.Add(this.btn_Col_Cancel);
            this.grpAddDropDown.Controls.Add(this.btn_Collection_Sort);
            this.grpAddDropDown.Controls.Add(this.btn_Col_Save);
            this.grpAddDropDown.Controls.Add(this.txt_Collection);
            this.grpAddDropDown.Location = new System.Drawing.Point(881, 14);
            this.grpAddDropDown.Name = "grpAddDropDown";
            this.grpAddDropDown.Size = new System.Drawing.Size(456, 250);
            this.grpAddDropDown.TabIndex = 130;
            this.grpAddDropDown.TabStop = false;
            this.grpAddDropDown.Text = "Add DropDownList";
            this.grpAddDropDown.Visible = false;
            // 
            // lbCollection
            // 
            this.lbCollection.ItemHeight = 15;
            this.lbCollection.Location = new System.Drawing.Point(266, 14);
            this.lbCollection.Name = "lbCollection";
            this.lbCollection.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lbCollection.Size = new System.Drawing.Size(186, 139);
            this.lbCollection.TabIndex = 17;
            // 
            // btn_Collection_Remove
            // 
            this.btn_Collection_Remove.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Collection_Remove.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Collection_Remove.Location = new System.Drawing.Point(135, 60);
            this.btn_Collection_Remove.Name = "btn_Collection_Remove";
            this.btn_Collection_Remove.Size = new System.Drawing.Size(128, 23);
            this.btn_Collection_Remove.TabIndex = 14;
            this.btn_Collection_Remove.Text = "Remove";
            this.btn_Collection_Remove.UseVisualStyleBackColor = false;
            // 
            // btn_Collection_Add
            // 
            this.btn_Collection_Add.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Collection_Add.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Collection_Add.Location = new System.Drawing.Point(4, 60);
            this.btn_Collection_Add.Name = "btn_Collection_Add";
            this.btn_Collection_Add.Size = new System.Drawing.Size(128, 23);
            this.btn_Collection_Add.TabIndex = 13;
            this.btn_Collection_Add.Text = "Add";
            this.btn_Collection_Add.UseVisualStyleBackColor = false;
            // 
            // btn_Col_Cancel
            // 
            this.btn_Col_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Col_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Col_Cancel.Location = new System.Drawing.Point(84, 218);
            this.btn_Col_Cancel.Name = "btn_Col_Cancel";
            this.btn_Col_Cancel.Size = new System.Drawing.Size(128, 23);
            this.btn_Col_Cancel.TabIndex = 15;
            this.btn_Col_Cancel.Text = "Cancel";
            this.btn_Col_Cancel.UseVisualStyleBackColor = false;
            // 
            // btn_Collection_Sort
            // 
            this.btn_Collection_Sort.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Collection_Sort.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Collection_Sort.Location = new System.Drawing.Point(266, 157);
            this.btn_Collection_Sort.Name = "btn_Collection_Sort";
            this.btn_Collection_Sort.Size = new System.Drawing.Size(128, 23);
            this.btn_Collection_Sort.TabIndex = 16;
            this.btn_Collection_Sort.Text = "Sort";
            this.btn_Collection_Sort.UseVisualStyleBackColor = false;
            // 
            // btn_Col_Save
            // 
            this.btn_Col_Save.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Col_Save.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Col_Save.Location = new System.Drawing.Point(217, 218);
            this.btn_Col_Save.Name = "btn_Col_Save";
            this.btn_Col_Save.Size = new System.Drawing.Size(128, 23);
            this.btn_Col_Save.TabIndex = 16;
            this.btn_Col_Save.Text = "Save";
            this.btn_Col_Save.UseVisualStyleBackColor = false;
            // 
            // txt_Collection
            // 
            this.txt_Collection.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_Collection.Location = new System.Drawing.Point(73, 28);
            this.txt_Collection.Name = "txt_Collection";
            this.txt_Collection.Size = new System.Drawing.Size(128, 21);
            this.txt_Collection.TabIndex = 12;
            // 
            // grpAddTreeView
            // 
            this.grpAddTreeView.BackColor = System.Drawing.SystemColors.Control;
            this.grpAddTreeView.Controls.Add(this.btn_RootNode_Add);
            this.grpAddTreeView.Controls.Add(this.txt_RootNode);
            this.grpAddTreeView.Controls.Add(this.lbl_RootNode);
            this.grpAddTreeView.Controls.Add(this.groupBox3);
            this.grpAddTreeView.Controls.Add(this.btn_TreeNode_Save);
            this.grpAddTreeView.Controls.Add(this.btn_TreeNode_Cancel);
            this.grpAddTreeView.Location = new System.Drawing.Point(420, 20);
            this.grpAddTreeView.Name = "grpAddTreeView";
            this.grpAddTreeView.Size = new System.Drawing.Size(456, 250);
            this.grpAddTreeView.TabIndex = 129;
            this.grpAddTreeView.TabStop = false;
            this.grpAddTreeView.Text = "TreeView-Properties";
            this.grpAddTreeView.Visible = false;
            // 
            // btn_RootNode_Add
            // 
            this.btn_RootNode_Add.BackColor = System.Drawing.SystemColors.Control;
            this.btn_RootNode_Add.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_RootNode_Add.Location = new System.Drawing.Point(320, 19);
            this.btn_RootNode_Add.Name = "btn_RootNode_Add";
            this.btn_RootNode_Add.Size = new System.Drawing.Size(128, 23);
            this.btn_RootNode_Add.TabIndex = 4;
            this.btn_RootNode_Add.Text = "Add Root Node";
            this.btn_RootNode_Add.UseVisualStyleBackColor = false;
            // 
            // txt_RootNode
            // 
            this.txt_RootNode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_RootNode.Location = new System.Drawing.Point(144, 20);
            this.txt_RootNode.Name = "txt_RootNode";
            this.txt_RootNode.Size = new System.Drawing.Size(168, 21);
            this.txt_RootNode.TabIndex = 3;
            // 
            // lbl_RootNode
            // 
            this.lbl_RootNode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_RootNode.Location = new System.Drawing.Point(16, 19);
            this.lbl_RootNode.Name = "lbl_RootNode";
            this.lbl_RootNode.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_RootNode.Size = new System.Drawing.Size(128, 23);
            this.lbl_RootNode.TabIndex = 9;
            this.lbl_RootNode.Text = "Root Node";
            this.lbl_RootNode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox3.Controls.Add(this.lbl_SelectNode);
            this.groupBox3.Controls.Add(this.treeView);
            this.groupBox3.Controls.Add(this.lblParentNode);
            this.groupBox3.Controls.Add(this.txt_NodeName);
            this.groupBox3.Controls.Add(this.lbl_NodeName);
            this.groupBox3.Controls.Add(this.btn_RemoveNode);
            this.groupBox3.Controls.Add(this.cmb_ParentNode);
            this.groupBox3.Controls.Add(this.lb_ChildNode);
            this.groupBox3.Controls.Add(this.btn_AddNode);
            this.groupBox3.Location = new System.Drawing.Point(16, 45);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(424, 170);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            // 
            // lbl_SelectNode
            // 
            this.lbl_SelectNode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SelectNode.Location = new System.Drawing.Point(6, 13);
            this.lbl_SelectNode.Name = "lbl_SelectNode";
            this.lbl_SelectNode.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_SelectNode.Size = new System.Drawing.Size(410, 23);
            this.lbl_SelectNode.TabIndex = 8;
            this.lbl_SelectNode.Text = "Select a node to add child node";
            this.lbl_SelectNode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // treeView
            // 
            this.treeView.Location = new System.Drawing.Point(241, 37);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(176, 128);
            this.treeView.TabIndex = 6;
            // 
            // lblParentNode
            // 
            this.lblParentNode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblParentNode.Location = new System.Drawing.Point(0, 69);
            this.lblParentNode.Name = "lblParentNode";
            this.lblParentNode.Size = new System.Drawing.Size(94, 20);
            this.lblParentNode.TabIndex = 6;
            this.lblParentNode.Text = "Parent Node";
            this.lblParentNode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblParentNode.Visible = false;
            // 
            // txt_NodeName
            // 
            this.txt_NodeName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_NodeName.Location = new System.Drawing.Point(104, 37);
            this.txt_NodeName.Name = "txt_NodeName";
            this.txt_NodeName.Size = new System.Drawing.Size(134, 21);
            this.txt_NodeName.TabIndex = 3;
            // 
            // lbl_NodeName
            // 
            this.lbl_NodeName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_NodeName.Location = new System.Drawing.Point(6, 37);
            this.lbl_NodeName.Name = "lbl_NodeName";
            this.lbl_NodeName.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_NodeName.Size = new System.Drawing.Size(88, 23);
            this.lbl_NodeName.TabIndex = 4;
            this.lbl_NodeName.Text = "Node Name";
            this.lbl_NodeName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btn_RemoveNode
            // 
            this.btn_RemoveNode.BackColor = System.Drawing.SystemColors.Control;
            this.btn_RemoveNode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_RemoveNode.Location = new System.Drawing.Point(110, 141);
            this.btn_RemoveNode.Name = "btn_RemoveNode";
            this.btn_RemoveNode.Size = new System.Drawing.Size(128, 23);
            this.btn_RemoveNode.TabIndex = 5;
            this.btn_RemoveNode.Text = "Remove Node";
            this.btn_RemoveNode.UseVisualStyleBackColor = false;
            // 
            // cmb_ParentNode
            // 
            this.cmb_ParentNode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmb_ParentNode.Location = new System.Drawing.Point(104, 66);
            this.cmb_ParentNode.Name = "cmb_ParentNode";
            this.cmb_ParentNode.Size = new System.Drawing.Size(134, 23);
            this.cmb_ParentNode.TabIndex = 2;
            this.cmb_ParentNode.Text = "--Select--";
            this.cmb_ParentNode.Visible = false;
            // 
            // lb_ChildNode
            // 
            this.lb_ChildNode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_ChildNode.ItemHeight = 15;
            this.lb_ChildNode.Location = new System.Drawing.Point(288, 88);
            this.lb_ChildNode.Name = "lb_ChildNode";
            this.lb_ChildNode.Size = new System.Drawing.Size(120, 64);
            this.lb_ChildNode.TabIndex = 1;
            // 
            // btn_AddNode
            // 
            this.btn_AddNode.BackColor = System.Drawing.SystemColors.Control;
            this.btn_AddNode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_AddNode.Location = new System.Drawing.Point(110, 112);
            this.btn_AddNode.Name = "btn_AddNode";
            this.btn_AddNode.Size = new System.Drawing.Size(128, 23);
            this.btn_AddNode.TabIndex = 4;
            this.btn_AddNode.Text = "Add Node";
            this.btn_AddNode.UseVisualStyleBackColor = false;
            // 
            // btn_TreeNode_Save
            // 
            this.btn_TreeNode_Save.BackColor = System.Drawing.SystemColors.Control;
            this.btn_TreeNode_Save.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_TreeNode_Save.Location = new System.Drawing.Point(224, 221);
            this.btn_TreeNode_Save.Name = "btn_TreeNode_Save";
            this.btn_TreeNode_Save.Size = new System.Drawing.Size(128, 23);
            this.btn_TreeNode_Save.TabIndex = 7;
            this.btn_TreeNode_Save.Text = "Save";
            this.btn_TreeNode_Save.UseVisualStyleBackColor = false;
            // 
            // btn_TreeNode_Cancel
            // 
            this.btn_TreeNode_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_TreeNode_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_TreeNode_Cancel.Location = new System.Drawing.Point(94, 221);
            this.btn_TreeNode_Cancel.Name = "btn_TreeNode_Cancel";
            this.btn_TreeNode_Cancel.Size = new System.Drawing.Size(128, 23);
            this.btn_TreeNode_Cancel.TabIndex = 6;
            this.btn_TreeNode_Cancel.Text = "Cancel";
            this.btn_TreeNode_Cancel.UseVisualStyleBackColor = false;
            // 
            // btnConfigureOtherDataSource
            // 
            this.btnConfigureOtherDataSource.BackColor = System.Drawing.SystemColors.Control;
            this.btnConfigureOtherDataSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConfigureOtherDataSource.Location = new System.Drawing.Point(758, 56);
            this.btnConfigureOtherDataSource.Name = "btnConfigureOtherDataSource";
            this.btnConfigureOtherDataSource.Size = new System.Drawing.Size(80, 24);
            this.btnConfigureOtherDataSource.TabIndex = 126;
            this.btnConfigureOtherDataSource.Text = "Configure";
            this.btnConfigureOtherDataSource.UseVisualStyleBackColor = false;
            this.btnConfigureOtherDataSource.Visible = false;
            // 
            // cmb_EditField
            // 
            this.cmb_EditField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_EditField.ItemHeight = 15;
            this.cmb_EditField.Location = new System.Drawing.Point(152, 27);
            this.cmb_EditField.Name = "cmb_EditField";
            this.cmb_EditField.Size = new System.Drawing.Size(256, 23);
            this.cmb_EditField.TabIndex = 124;
            // 
            // lbl_EditItem
            // 
            this.lbl_EditItem.BackColor = System.Drawing.Color.Transparent;
            this.lbl_EditItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_EditItem.Location = new System.Drawing.Point(24, 27);
            this.lbl_EditItem.Name = "lbl_EditItem";
            this.lbl_EditItem.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_EditItem.Size = new System.Drawing.Size(112, 17);
            this.lbl_EditItem.TabIndex = 125;
            this.lbl_EditItem.Text = "Select Item To Edit";
            this.lbl_EditItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_FieldName
            // 
            this.lbl_FieldName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_FieldName.ForeColor = System.Drawing.Color.Red;
            this.lbl_FieldName.Location = new System.Drawing.Point(424, 24);
            this.lbl_FieldName.Name = "lbl_FieldName";
            this.lbl_FieldName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_FieldName.Size = new System.Drawing.Size(224, 17);
            this.lbl_FieldName.TabIndex = 123;
            this.lbl_FieldName.Text = "Editing Existing Item";
            this.lbl_FieldName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_FieldName.Visible = false;
            // 
            // btn_AddItem
            // 
            this.btn_AddItem.BackColor = System.Drawing.SystemColors.Control;
            this.btn_AddItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_AddItem.Location = new System.Drawing.Point(758, 56);
            this.btn_AddItem.Name = "btn_AddItem";
            this.btn_AddItem.Size = new System.Drawing.Size(80, 24);
            this.btn_AddItem.TabIndex = 122;
            this.btn_AddItem.Text = "Configure";
            this.btn_AddItem.UseVisualStyleBackColor = false;
            this.btn_AddItem.Visible = false;
            // 
            // starLabel1
            // 
            this.starLabel1.AutoSize = true;
            this.starLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.starLabel1.ForeColor = System.Drawing.Color.Red;
            this.starLabel1.Location = new System.Drawing.Point(136, 91);
            this.starLabel1.Name = "starLabel1";
            this.starLabel1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.starLabel1.Size = new System.Drawing.Size(12, 15);
            this.starLabel1.TabIndex = 121;
            this.starLabel1.Text = "*";
            // 
            // starLabel2
            // 
            this.starLabel2.AutoSize = true;
            this.starLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.starLabel2.ForeColor = System.Drawing.Color.Red;
            this.starLabel2.Location = new System.Drawing.Point(136, 123);
            this.starLabel2.Name = "starLabel2";
            this.starLabel2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.starLabel2.Size = new System.Drawing.Size(12, 15);
            this.starLabel2.TabIndex = 120;
            this.starLabel2.Text = "*";
            // 
            // btnDn
            // 
            this.btnDn.BackColor = System.Drawing.SystemColors.Control;
            this.btnDn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDn.Location = new System.Drawing.Point(768, 216);
            this.btnDn.Name = "btnDn";
            this.btnDn.Size = new System.Drawing.Size(72, 24);
            this.btnDn.TabIndex = 20;
            this.btnDn.Text = "Down";
            this.btnDn.UseVisualStyleBackColor = false;
            // 
            // btnUp
            // 
            this.btnUp.BackColor = System.Drawing.SystemColors.Control;
            this.btnUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUp.Location = new System.Drawing.Point(696, 216);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(64, 24);
            this.btnUp.TabIndex = 19;
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = false;
            // 
            // lb_Control
            // 
            this.lb_Control.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lb_Control.ItemHeight = 15;
            this.lb_Control.Location = new System.Drawing.Point(152, 59);
            this.lb_Control.Name = "lb_Control";
            this.lb_Control.Size = new System.Drawing.Size(256, 23);
            this.lb_Control.TabIndex = 8;
            // 
            // lbl_FieldType
            // 
            this.lbl_FieldType.BackColor = System.Drawing.Color.Transparent;
            this.lbl_FieldType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_FieldType.Location = new System.Drawing.Point(8, 59);
            this.lbl_FieldType.Name = "lbl_FieldType";
            this.lbl_FieldType.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_FieldType.Size = new System.Drawing.Size(128, 17);
            this.lbl_FieldType.TabIndex = 108;
            this.lbl_FieldType.Text = "Field Type";
            this.lbl_FieldType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lb_character_Casing
            // 
            this.lb_character_Casing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lb_character_Casing.Items.AddRange(new object[] {
            "Normal",
            "Lower",
            "Upper"});
            this.lb_character_Casing.Location = new System.Drawing.Point(565, 155);
            this.lb_character_Casing.Name = "lb_character_Casing";
            this.lb_character_Casing.Size = new System.Drawing.Size(75, 23);
            this.lb_character_Casing.TabIndex = 15;
            // 
            // lbl_Name
            // 
            this.lbl_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Name.Location = new System.Drawing.Point(16, 91);
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_Name.Size = new System.Drawing.Size(120, 17);
            this.lbl_Name.TabIndex = 100;
            this.lbl_Name.Text = "Name";
            this.lbl_Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_Name
            // 
            this.txt_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_Name.Location = new System.Drawing.Point(152, 91);
            this.txt_Name.Name = "txt_Name";
            this.txt_Name.Size = new System.Drawing.Size(256, 21);
            this.txt_Name.TabIndex = 9;
            // 
            // btn_Remove
            // 
            this.btn_Remove.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Remove.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Remove.Location = new System.Drawing.Point(504, 216);
            this.btn_Remove.Name = "btn_Remove";
            this.btn_Remove.Size = new System.Drawing.Size(88, 24);
            this.btn_Remove.TabIndex = 17;
            this.btn_Remove.Text = "Remove";
            this.btn_Remove.UseVisualStyleBackColor = false;
            // 
            // btn_Add
            // 
            this.btn_Add.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Add.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Add.Location = new System.Drawing.Point(432, 216);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(64, 24);
            this.btn_Add.TabIndex = 16;
            this.btn_Add.Text = "Add";
            this.btn_Add.UseVisualStyleBackColor = false;
            // 
            // btn_Preview
            // 
            this.btn_Preview.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Preview.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_Preview.Location = new System.Drawing.Point(600, 216);
            this.btn_Preview.Name = "btn_Preview";
            this.btn_Preview.Size = new System.Drawing.Size(88, 24);
            this.btn_Preview.TabIndex = 18;
            this.btn_Preview.Text = "Preview";
            this.btn_Preview.UseVisualStyleBackColor = false;
            // 
            // lbl_CharacterCasing
            // 
            this.lbl_CharacterCasing.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_CharacterCasing.Location = new System.Drawing.Point(431, 157);
            this.lbl_CharacterCasing.Name = "lbl_CharacterCasing";
            this.lbl_CharacterCasing.Size = new System.Drawing.Size(131, 21);
            this.lbl_CharacterCasing.TabIndex = 10;
            this.lbl_CharacterCasing.Text = "Character Casing";
            this.lbl_CharacterCasing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mandatoryCheckBox
            // 
            this.mandatoryCheckBox.Location = new System.Drawing.Point(434, 93);
            this.mandatoryCheckBox.Name = "mandatoryCheckBox";
            this.mandatoryCheckBox.Size = new System.Drawing.Size(326, 24);
            this.mandatoryCheckBox.TabIndex = 14;
            // 
            // lbl_Default
            // 
            this.lbl_Default.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Default.Location = new System.Drawing.Point(8, 219);
            this.lbl_Default.Name = "lbl_Default";
            this.lbl_Default.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_Default.Size = new System.Drawing.Size(128, 17);
            this.lbl_Default.TabIndex = 7;
            this.lbl_Default.Text = "Default";
            this.lbl_Default.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_Default
            // 
            this.txt_Default.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_Default.Location = new System.Drawing.Point(152, 219);
            this.txt_Default.Name = "txt_Default";
            this.txt_Default.Size = new System.Drawing.Size(256, 21);
            this.txt_Default.TabIndex = 13;
            // 
            // lbl_Error
            // 
            this.lbl_Error.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Error.Location = new System.Drawing.Point(8, 187);
            this.lbl_Error.Name = "lbl_Error";
            this.lbl_Error.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_Error.Size = new System.Drawing.Size(128, 17);
            this.lbl_Error.TabIndex = 5;
            this.lbl_Error.Text = "Error";
            this.lbl_Error.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_Error
            // 
            this.txt_Error.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_Error.Location = new System.Drawing.Point(152, 187);
            this.txt_Error.Name = "txt_Error";
            this.txt_Error.Size = new System.Drawing.Size(256, 21);
            this.txt_Error.TabIndex = 12;
            // 
            // lbl_Pattern
            // 
            this.lbl_Pattern.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Pattern.Location = new System.Drawing.Point(8, 155);
            this.lbl_Pattern.Name = "lbl_Pattern";
            this.lbl_Pattern.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_Pattern.Size = new System.Drawing.Size(128, 17);
            this.lbl_Pattern.TabIndex = 3;
            this.lbl_Pattern.Text = "Pattern";
            this.lbl_Pattern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_Pattern
            // 
            this.txt_Pattern.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_Pattern.Location = new System.Drawing.Point(152, 155);
            this.txt_Pattern.Name = "txt_Pattern";
            this.txt_Pattern.Size = new System.Drawing.Size(256, 21);
            this.txt_Pattern.TabIndex = 11;
            // 
            // lbl_Prompt
            // 
            this.lbl_Prompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Prompt.Location = new System.Drawing.Point(8, 123);
            this.lbl_Prompt.Name = "lbl_Prompt";
            this.lbl_Prompt.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lbl_Prompt.Size = new System.Drawing.Size(128, 17);
            this.lbl_Prompt.TabIndex = 1;
            this.lbl_Prompt.Text = "Prompt";
            this.lbl_Prompt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_Prompt
            // 
            this.txt_Prompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_Prompt.Location = new System.Drawing.Point(152, 123);
            this.txt_Prompt.Name = "txt_Prompt";
            this.txt_Prompt.Size = new System.Drawing.Size(256, 21);
            this.txt_Prompt.TabIndex = 10;
            // 
            // rbFillFrmDB
            // 
            this.rbFillFrmDB.AutoSize = true;
            this.rbFillFrmDB.Location = new System.Drawing.Point(565, 59);
            this.rbFillFrmDB.Name = "rbFillFrmDB";
            this.rbFillFrmDB.Size = new System.Drawing.Size(194, 19);
            this.rbFillFrmDB.TabIndex = 128;
            this.rbFillFrmDB.TabStop = true;
            this.rbFillFrmDB.Text = "Fill From Database Connection";
            this.rbFillFrmDB.UseVisualStyleBackColor = true;
            this.rbFillFrmDB.Visible = false;
            // 
            // rbFillFromList
            // 
            this.rbFillFromList.AutoSize = true;
            this.rbFillFromList.Location = new System.Drawing.Point(434, 59);
            this.rbFillFromList.Name = "rbFillFromList";
            this.rbFillFromList.Size = new System.Drawing.Size(128, 19);
            this.rbFillFromList.TabIndex = 127;
            this.rbFillFromList.TabStop = true;
            this.rbFillFromList.Text = "Fill From Fixed List";
            this.rbFillFromList.UseVisualStyleBackColor = true;
            this.rbFillFromList.Visible = false;
            // 
            // DocumentIndexingSettingsMainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(886, 632);
            this.Controls.Add(this.lv_Control_Collection);
            this.Controls.Add(this.grp_FieldProperty);
            this.Controls.Add(this.grpWindow);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(865, 565);
            this.Name = "DocumentIndexingSettingsMainForm";
            this.grpWindow.ResumeLayout(false);
            this.grpWindow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.interFldNumericUpDown)).EndInit();
            this.grp_FieldProperty.ResumeLayout(false);
            this.grp_FieldProperty.PerformLayout();
            this.grpAddDropDown.ResumeLayout(false);
            this.grpAddDropDown.PerformLayout();
            this.grpAddTreeView.ResumeLayout(false);
            this.grpAddTreeView.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem mnu_File;
        private System.Windows.Forms.MenuItem mnu_New;
        private System.Windows.Forms.MenuItem mnu_Open;
        /// <summary>
        /// Shown as Save As. Handlers disable it while an existing field lacks a name or a prompt.
        /// </summary>
        private System.Windows.Forms.MenuItem mnu_Save;
        private System.Windows.Forms.MenuItem mnnu_Exit;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ContextMenu contextMenu;
        private System.Windows.Forms.MenuItem cmnuUp;
        private System.Windows.Forms.MenuItem cmnuDown;
        private System.Windows.Forms.MenuItem cmnuRemove;
        private System.Windows.Forms.GroupBox grpWindow;
        private System.Windows.Forms.Label starLabel;
        private System.Windows.Forms.NumericUpDown interFldNumericUpDown;
        private System.Windows.Forms.Label lbl_ReturnMovetoNextField;
        /// <summary>
        /// Bound by LoadListControl to displayModeKeyValueDictionary; its SelectedValue is a
        /// ConfigDisplayModes.
        /// </summary>
        private System.Windows.Forms.ComboBox lb_DisplayMode;
        /// <summary>
        /// Bound by LoadListControl to windowModeKeyValueDictionary; its SelectedValue is a
        /// ConfigWindowModes.
        /// </summary>
        private System.Windows.Forms.ComboBox lb_WindowMode;
        /// <summary>
        /// Editable, with choices from 1.0 down to 0.1. The text is stored exactly as entered.
        /// </summary>
        private System.Windows.Forms.ComboBox cmb_Opacity;
        private System.Windows.Forms.Label lbl_Opacity;
        private System.Windows.Forms.Label lbl_DisplayMode;
        private System.Windows.Forms.Label lbl_WindowMode;
        private System.Windows.Forms.Label lbl_Interfld;
        private System.Windows.Forms.CheckBox chk_RetMN;
        private System.Windows.Forms.Label lbl_WindowCaption;
        private System.Windows.Forms.TextBox txt_WindowCaption;
        /// <summary>
        /// One row per field; each row's Tag is that field's list index.
        /// </summary>
        private System.Windows.Forms.ListView lv_Control_Collection;
        private System.Windows.Forms.GroupBox grp_FieldProperty;
        private System.Windows.Forms.RadioButton rbFillFrmDB;
        private System.Windows.Forms.Button btnConfigureOtherDataSource;
        /// <summary>
        /// Entry 0 adds a new field; entry i + 1 edits field i.
        /// </summary>
        private System.Windows.Forms.ComboBox cmb_EditField;
        private System.Windows.Forms.Label lbl_EditItem;
        private System.Windows.Forms.Label lbl_FieldName;
        /// <summary>
        /// The caption Configure opens the list or tree panel; the caption Add Column opens the
        /// column dialog.
        /// </summary>
        private System.Windows.Forms.Button btn_AddItem;
        private System.Windows.Forms.Label starLabel1;
        private System.Windows.Forms.Label starLabel2;
        private System.Windows.Forms.Button btnDn;
        private System.Windows.Forms.Button btnUp;
        /// <summary>
        /// Field type list bound to fieldTypeKeyValueDictionary.
        /// </summary>
        private System.Windows.Forms.ComboBox lb_Control;
        private System.Windows.Forms.Label lbl_FieldType;
        private System.Windows.Forms.ComboBox lb_character_Casing;
        private System.Windows.Forms.Label lbl_Name;
        private System.Windows.Forms.TextBox txt_Name;
        private System.Windows.Forms.Button btn_Remove;
        /// <summary>
        /// The caption decides the action: Add stores a new field, New leaves the loaded field and
        /// starts a new one.
        /// </summary>
        private System.Windows.Forms.Button btn_Add;
        private System.Windows.Forms.Button btn_Preview;
        private System.Windows.Forms.Label lbl_CharacterCasing;
        private System.Windows.Forms.CheckBox mandatoryCheckBox;
        private System.Windows.Forms.Label lbl_Default;
        private System.Windows.Forms.TextBox txt_Default;
        private System.Windows.Forms.Label lbl_Error;
        private System.Windows.Forms.TextBox txt_Error;
        private System.Windows.Forms.Label lbl_Pattern;
        private System.Windows.Forms.TextBox txt_Pattern;
        private System.Windows.Forms.Label lbl_Prompt;
        private System.Windows.Forms.TextBox txt_Prompt;
        private System.Windows.Forms.RadioButton rbFillFromList;
        private System.Windows.Forms.GroupBox grpAddTreeView;
        private System.Windows.Forms.GroupBox grpAddDropDown;
        /// <summary>
        /// Items of a fixed list while its panel is open; saving joins them with commas.
        /// </summary>
        private System.Windows.Forms.ListBox lbCollection;
        private System.Windows.Forms.Button btn_Collection_Remove;
        private System.Windows.Forms.Button btn_Collection_Add;
        private System.Windows.Forms.Button btn_Col_Cancel;
        private System.Windows.Forms.Button btn_Col_Save;
        private System.Windows.Forms.TextBox txt_Collection;
        private System.Windows.Forms.Button btn_RootNode_Add;
        private System.Windows.Forms.TextBox txt_RootNode;
        private System.Windows.Forms.Label lbl_RootNode;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lbl_SelectNode;
        /// <summary>
        /// Tree being built in the tree panel; it allows only one root.
        /// </summary>
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.Label lblParentNode;
        private System.Windows.Forms.TextBox txt_NodeName;
        private System.Windows.Forms.Label lbl_NodeName;
        private System.Windows.Forms.Button btn_RemoveNode;
        private System.Windows.Forms.ComboBox cmb_ParentNode;
        private System.Windows.Forms.ListBox lb_ChildNode;
        private System.Windows.Forms.Button btn_AddNode;
        private System.Windows.Forms.Button btn_TreeNode_Save;
        private System.Windows.Forms.Button btn_TreeNode_Cancel;
        private System.Windows.Forms.Button btn_Collection_Sort;
        private System.Windows.Forms.CheckBox includeInPDFMetadataCheckBox;
        private System.Windows.Forms.Label labelCondition;
        /// <summary>
        /// Window display condition, written as the text of the Condition element.
        /// </summary>
        private System.Windows.Forms.TextBox conditionTextBox;
        #endregion
    }
}
