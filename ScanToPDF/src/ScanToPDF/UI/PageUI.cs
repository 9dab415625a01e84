/*
 * Builds an options page that shows and edits interface preferences: display language, default
 * capture command, scan and capture-interruption hotkeys, thumbnail size, several capture
 * checkboxes and which UI items are visible. The constructor seeds key-to-text dictionaries with
 * empty labels and creates the controls. OnInit then runs LoadData to fill the controls from
 * OptionsForm.EditCoreSettings and mainFrame.UISettings, and only afterwards hooks the language
 * combo, so loading raises no LanguageChanged. LoadLanguageDependentResources fills in the
 * dictionary texts and reloads each list while keeping its current selection or checked rows.
 * OnApply calls FlushData, which writes the controls back, building each hotkey from a key plus
 * modifier checkboxes and the hidden items as a flag set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Vallator.Core.Localisation;
using Vallator.Gui.OptionsDialog;

using ScanToPDF.Plugin;

namespace ScanToPDF.UI
{
    internal class PageUI : PropertyPage, IScanToPDFPropertyPage, ILocalisable
    {
        #region Variables

        /// <summary>
        /// Raised from the language combo handler set up in OnInit, and only when a subscriber
        /// exists and the new language's Name differs from oldLanguage's. The args carry the
        /// scanToPDF instance, the previous language and the new one.
        /// </summary>
        internal EventHandler<LanguageChangeEventArgs> LanguageChanged;

        /// <summary>
        /// Scan hotkey choices: Keys.None plus F1 to F20, built by CreateFList(false). The None
        /// label stays empty until LoadLanguageDependentResources sets it.
        /// </summary>
        private IDictionary<Keys, string> scanKeysKeyValueDictionary = null;

        /// <summary>
        /// Capture-interruption hotkey choices: the same as the scan list, but with Keys.Escape
        /// added after Keys.None. None and Escape get localised text, while the F keys keep their
        /// enum names.
        /// </summary>
        private IDictionary<Keys, string> captureInteruptionKeysKeyValueDictionary = null;

        /// <summary>
        /// Display texts for the two device UI closure modes, filled by
        /// LoadLanguageDependentResources.
        /// </summary>
        private IDictionary<DeviceUIClosureMode, string> deviceUIClosureModeKeyValueDictionary = null;

        /// <summary>
        /// Items the user can show or hide. A checked row in uiObjectVisibilityCheckedListBox means
        /// visible, and GetObjectVisibilityDisabledValue ORs the unchecked keys into
        /// HiddenUIObjects.
        /// </summary>
        private IDictionary<UIObjects, string> uiObjectsKeyValueDictionary = null;

        /// <summary>
        /// The four capture commands offered as the default capture action; their toolbar texts are
        /// filled in at localisation time.
        /// </summary>
        private IDictionary<ScanToPDFCommand, string> defaultCaptureButtonDictionary = null;

        /// <summary>
        /// Last language seen by the combo handler, starting from the saved user setting. It is
        /// updated on every non-null selection, so each change is compared with the one before it,
        /// not with the saved value.
        /// </summary>
        private ILanguage oldLanguage = null;

        #endregion

        #region Designer Variables

        private IContainer components = null;
        /// <summary>
        /// Controls with an s prefix edit the scan hotkey, and those with a ci prefix edit the
        /// capture-interruption hotkey. In each group the combo holds the base key and the
        /// checkboxes add Shift, Ctrl and Alt.
        /// </summary>
        private ComboBox fnKeyListBox;
        private CheckBox sAltCheckBox;
        private CheckBox sCtrlCheckBox;
        private CheckBox sShiftCheckBox;
        private Label scanHotKeyLabel;
        private ComboBox languageComboBox;
        private Label labelLanguage;
        private CheckBox ecoRefreshModeCheckBox;
        private Label scanActionLabel;
        private CheckBox allowImageFileDropCheckBox;
        private ComboBox fnCaptureInterruptionKeyListBox;
        private Label captureInterruptionHotKeyLabel;
        private CheckBox ciAltCheckBox;
        private CheckBox ciCtrlCheckBox;
        private CheckBox ciShiftCheckBox;
        private CheckBox minimizeDuringCaptureCheckBox;
        private CheckBox selectFirstPageCheckBox;
        private Label deviceUIClosureModeLabel;
        private ComboBox deviceUIClosureModeComboBox;
        private CheckedListBox uiObjectVisibilityCheckedListBox;
        private Label uiItemsVisibilityLlabel;
        private ComboBox defaultCaptureButtonListbox;
        private RadioButton thumbnailRegularRadioButton;
        private RadioButton thumbnailLargeRadioButton;
        private RadioButton thumbnailExtraLargeRadioButton;
        private Label thumbnailSizeLabel;
        private CheckBox multiChoiceCaptureButtonCheckBox;

        #endregion

        #region Properties

        private IScanToPDF scanToPDFInstance { get; set; }

        /// <summary>
        /// Source of EditCoreSettings, which LoadData reads and FlushData writes, and of
        /// scanToPDFCore, which supplies the languages and help topics.
        /// </summary>
        private OptionsForm OptionsForm { get; set; }

        /// <summary>
        /// Holds UISettings, which is read and written directly for the hotkeys, thumbnail size and
        /// hidden items rather than through EditCoreSettings.
        /// </summary>
        private MainFrame mainFrame { get; set; }
        #endregion

        #region Interface Properties

        /// <summary>
        /// The page reports fixed capabilities: it can't be disabled, is never document-profile
        /// dependent and never asks to be flushed. The IsDisabled setter ignores its value.
        /// </summary>
        public bool CanBeDisabled { get { return false; } }

        public bool IsDisabled { get { return false; } set { } }

        public bool CanBeDocumentProfileDependent { get { return false; } }

        public bool IsDocumentProfileDependent { get { return false; } }

        public bool ShouldFlush { get { return false; } }

        /// <summary>
        /// No handler is offered for global option check changes.
        /// </summary>
        public EventHandler RepondToGlobalOptionCheckChange { get { return null; } }

        /// <summary>
        /// Explicit implementation that forwards to the control's own IsDisposed.
        /// </summary>
        bool IScanToPDFPropertyPage.IsDisposed
        {
            get { return this.IsDisposed; }
        }

        #endregion

        internal PageUI(IScanToPDF parentInstance, MainFrame mainFrame, OptionsForm optionsForm)
        {
            this.scanToPDFInstance = parentInstance;
            this.mainFrame = mainFrame;
            this.OptionsForm = optionsForm;

            //Core

            defaultCaptureButtonDictionary = new Dictionary<ScanToPDFCommand, string>();
            // Every command starts with an empty label, so the key set is fixed before the
            // controls exist; LoadLanguageDependentResources fills in the texts later.
            defaultCaptureButtonDictionary.Add(ScanToPDFCommand.ScanFromSelectedDevice, String.Empty);
            defaultCaptureButtonDictionary.Add(ScanToPDFCommand.ScanFromFileSystemFolder, String.Empty);
            defaultCaptureButtonDictionary.Add(ScanToPDFCommand.ImportSingleFile, String.Empty);
            defaultCaptureButtonDictionary.Add(ScanToPDFCommand.ScanAndSend, String.Empty);

            // The scan list gets no Escape entry; only the interruption list below includes one.
            this.scanKeysKeyValueDictionary = CreateFList(false);

            this.captureInteruptionKeysKeyValueDictionary = CreateFList(true);

            deviceUIClosureModeKeyValueDictionary = new Dictionary<DeviceUIClosureMode, string>();
            deviceUIClosureModeKeyValueDictionary.Add(DeviceUIClosureMode.AutomaticallyCloseAfterCapture, String.Empty);
            deviceUIClosureModeKeyValueDictionary.Add(DeviceUIClosureMode.DoNotAutomaticallyClose, String.Empty);

            uiObjectsKeyValueDictionary = new Dictionary<UIObjects, string>();
            // These six items are the rows of the visibility list. A UIObjects value not added
            // here can't be shown or hidden from this page.
            uiObjectsKeyValueDictionary.Add(UIObjects.DeviceUIDisplayToggle, String.Empty);
            uiObjectsKeyValueDictionary.Add(UIObjects.AutomaticSaveToggle, String.Empty);
            uiObjectsKeyValueDictionary.Add(UIObjects.MailClientLaunchToggle, String.Empty);
            uiObjectsKeyValueDictionary.Add(UIObjects.SaveAstemplate, String.Empty);
            uiObjectsKeyValueDictionary.Add(UIObjects.ImageCrop, String.Empty);
            uiObjectsKeyValueDictionary.Add(UIObjects.DocumentViewToggle, String.Empty);

            // The controls are created only here, so nothing above this call may touch them.
            this.InitializeComponent();

            // Selecting a row flips its check through this handler, which reads the row's current
            // state and sets the opposite.
            this.uiObjectVisibilityCheckedListBox.SelectedIndexChanged += (sender, e) =>
            {
                int i = uiObjectVisibilityCheckedListBox.SelectedIndex;
                bool itemState = uiObjectVisibilityCheckedListBox.GetItemChecked(i);
                uiObjectVisibilityCheckedListBox.SetItemChecked(i, !itemState);
            };

            // Left off so that a row's check changes only through the handler above.
            this.uiObjectVisibilityCheckedListBox.CheckOnClick = false;


            // Read after OptionsForm is assigned. This is the baseline that the first language
            // change is compared against.
            this.oldLanguage = this.OptionsForm.EditCoreSettings.UserSettings.language;
        }

        #region PropertyPage overrides

        public override void OnInit()
        {
            // Layout is suspended while LoadData fills every control, then resumed.
            this.SuspendLayout();
            this.LoadData();
            this.ResumeLayout();

            // Subscribed after LoadData, so selecting the saved language during loading raises no
            // event.
            this.languageComboBox.SelectedValueChanged += (sender, e) =>
            {
                // A null selection is skipped entirely, which leaves oldLanguage unchanged.
                ILanguage lang = (ILanguage)this.languageComboBox.SelectedValue;

                if (lang != null)
                {
                    // The comparison is by Name, so two ILanguage objects with the same Name count
                    // as no change.
                    if (this.LanguageChanged != null && oldLanguage.Name != lang.Name)
                    {
                        LanguageChangeEventArgs args = new LanguageChangeEventArgs(this.scanToPDFInstance, oldLanguage, lang);
                        this.LanguageChanged(this, args);
                    }

                    oldLanguage = lang;
                }
            };
        }

        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);
            // load resources in there

            if (localiser != null)
            {
                // With a null localiser, none of the labels or lists below change; only the base
                // call runs.
                this.labelLanguage.Text = localiser.ResourceString("Dialog.Preferences.GeneralTab.LanguageLabel.Text");
                this.multiChoiceCaptureButtonCheckBox.Text = localiser.ResourceString("Dialog.Preferences.UITab.MultiChoiceCaptureButton.Text");
                this.scanActionLabel.Text = localiser.ResourceString("Dialog.Preferences.UITab.ScanActionLabel.Text");

                this.defaultCaptureButtonDictionary[ScanToPDFCommand.ScanFromSelectedDevice] = localiser.ResourceString("ToolBar.tbScanFromSelectedDevice.Text");
                this.defaultCaptureButtonDictionary[ScanToPDFCommand.ScanFromFileSystemFolder] = localiser.ResourceString("ToolBar.tbScanFromFolder.Text");
                this.defaultCaptureButtonDictionary[ScanToPDFCommand.ImportSingleFile] = localiser.ResourceString("ToolBar.tbImportSingleFile.Text");
                // Replace turns each doubled ampersand in the toolbar text into a single one for
                // display in the combo.
                this.defaultCaptureButtonDictionary[ScanToPDFCommand.ScanAndSend] = localiser.ResourceString("ToolBar.tbScanAndSend.Text").Replace("&&", "&");

                // The current selection is read before the list is rebuilt and then passed back as
                // the selection, so relabelling does not change the chosen command. The hotkey and
                // closure-mode combos below follow the same pattern.
                ScanToPDFCommand currentDefaultCaptureAction = (ScanToPDFCommand)this.defaultCaptureButtonListbox.SelectedValue;

                WinformsHelper.LoadListControl<ScanToPDFCommand>(this.defaultCaptureButtonListbox, this.defaultCaptureButtonDictionary, currentDefaultCaptureAction);

                this.ecoRefreshModeCheckBox.Text = localiser.ResourceString("Dialog.Preferences.UITab.EcoRefresh.Text");

                this.thumbnailSizeLabel.Text = localiser.ResourceString("Dialog.Preferences.UITab.ThumbnailSize.Text");

                this.thumbnailRegularRadioButton.Text = localiser.ResourceString("Standard.Regular");
                this.thumbnailLargeRadioButton.Text = localiser.ResourceString("Standard.Large");
                this.thumbnailExtraLargeRadioButton.Text = localiser.ResourceString("Standard.ExtraLarge");

                this.minimizeDuringCaptureCheckBox.Text = localiser.ResourceString("Dialog.Preferences.GeneralTab.MinimizeDuringCapture.Text");
                this.selectFirstPageCheckBox.Text = localiser.ResourceString("Dialog.Preferences.GeneralTab.SelectFirstPage.Text");
                this.allowImageFileDropCheckBox.Text = localiser.ResourceString("Dialog.Preferences.UITab.AllowImageFileDrop.Text");

                this.scanHotKeyLabel.Text = localiser.ResourceString("Dialog.Preferences.UITab.ScanHotKeyLabel.Text");
                this.sShiftCheckBox.Text = localiser.ResourceString("Dialog.Preferences.UITab.ShiftCheckBox.Text");
                this.sCtrlCheckBox.Text = localiser.ResourceString("Dialog.Preferences.UITab.CtrlCheckBox.Text");
                this.sAltCheckBox.Text = localiser.ResourceString("Dialog.Preferences.UITab.AltCheckBox.Text");

                // Only the None and Escape labels are localised; the F-key entries keep the names
                // set by AddFkey.
                this.scanKeysKeyValueDictionary[Keys.None] = localiser.ResourceString("Standard.NoneText");

                this.captureInteruptionKeysKeyValueDictionary[Keys.None] = localiser.ResourceString("Standard.NoneText");
                this.captureInteruptionKeysKeyValueDictionary[Keys.Escape] = localiser.ResourceString("Standard.EscapeText");

                Keys currentScanHotKey = (Keys)this.fnKeyListBox.SelectedValue;
                WinformsHelper.LoadListControl<Keys>(this.fnKeyListBox, this.scanKeysKeyValueDictionary, currentScanHotKey);

                this.captureInterruptionHotKeyLabel.Text = localiser.ResourceString("Dialog.Preferences.UITab.CaptureInterruptionHotKeyLabel.Text");
                this.ciShiftCheckBox.Text = localiser.ResourceString("Dialog.Preferences.UITab.ShiftCheckBox.Text");
                this.ciCtrlCheckBox.Text = localiser.ResourceString("Dialog.Preferences.UITab.CtrlCheckBox.Text");
                this.ciAltCheckBox.Text = localiser.ResourceString("Dialog.Preferences.UITab.AltCheckBox.Text");

                Keys currentCaptureInterruptionHotkey = (Keys)this.fnCaptureInterruptionKeyListBox.SelectedValue;
                WinformsHelper.LoadListControl<Keys>(this.fnCaptureInterruptionKeyListBox, this.captureInteruptionKeysKeyValueDictionary, currentCaptureInterruptionHotkey);

                this.deviceUIClosureModeLabel.Text = localiser.ResourceString("Dialog.Preferences.UITab.DeviceUIClosureMode.Text");

                this.deviceUIClosureModeKeyValueDictionary[DeviceUIClosureMode.AutomaticallyCloseAfterCapture] = localiser.ResourceString("DeviceUIClosureMode.AutomaticallyCloseAfterCapture.DisplayString");
                this.deviceUIClosureModeKeyValueDictionary[DeviceUIClosureMode.DoNotAutomaticallyClose] = localiser.ResourceString("DeviceUIClosureMode.DoNotAutomaticallyClose.DisplayString");

                // Here the current selection is read inline as the argument, which has the same
                // effect as the pattern above.
                WinformsHelper.LoadListControl<DeviceUIClosureMode>(this.deviceUIClosureModeComboBox, this.deviceUIClosureModeKeyValueDictionary, (DeviceUIClosureMode)this.deviceUIClosureModeComboBox.SelectedValue);

                this.uiItemsVisibilityLlabel.Text = localiser.ResourceString("UI.VisibleItems.DisplayString");

                this.uiObjectsKeyValueDictionary[UIObjects.DeviceUIDisplayToggle] = localiser.ResourceString("UI.UIObjects.Device");
                this.uiObjectsKeyValueDictionary[UIObjects.AutomaticSaveToggle] = localiser.ResourceString("UI.UIObjects.AutomaticSave");
                this.uiObjectsKeyValueDictionary[UIObjects.MailClientLaunchToggle] = localiser.ResourceString("UI.UIObjects.MailClient");
                this.uiObjectsKeyValueDictionary[UIObjects.SaveAstemplate] = localiser.ResourceString("Dialog.Preferences.UITab.ShowSaveAsTemplate.Text");
                this.uiObjectsKeyValueDictionary[UIObjects.ImageCrop] = localiser.ResourceString("UI.UIObjects.ImageCrop");
                this.uiObjectsKeyValueDictionary[UIObjects.DocumentViewToggle] = localiser.ResourceString("Dialog.Preferences.UITab.DocumentViewToggle.Text");

                //keep track of checked items
                int[] indices = null;

                // Checked positions are copied before the reload and reapplied after it, so a
                // language change keeps the user's unsaved visibility choices. Restoring by index
                // assumes the rows come back in the same order.
                int checkedItemsCount = this.uiObjectVisibilityCheckedListBox.CheckedIndices.Count;

                if (checkedItemsCount > 0)
                {
                    // indices stays null when nothing is checked, which is why the restore loop is
                    // guarded by the same count test.
                    indices = new int[this.uiObjectVisibilityCheckedListBox.CheckedIndices.Count];
                    this.uiObjectVisibilityCheckedListBox.CheckedIndices.CopyTo(indices, 0);
                }

                //now reload list with updated language values
                WinformsHelper.LoadListControl<UIObjects>(this.uiObjectVisibilityCheckedListBox, this.uiObjectsKeyValueDictionary, null);

                //restore the checked state
                if (checkedItemsCount > 0)
                {
                    foreach (int ix in indices)
                    {
                        this.uiObjectVisibilityCheckedListBox.SetItemChecked(ix, true);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the core UI to set up help topics for this page when it is activated.
        /// </summary>
        public override void OnSetActive()
        {
            //Work out the appropriate help page to show, based on the selected node.
            this.OptionsForm.scanToPDFCore.ScanToPDFUI.InitialiseHelpTopics(this);
        }

        /// <summary>
        /// Applying the dialog writes the controls back through FlushData.
        /// </summary>
        public override void OnApply()
        {
            this.FlushData();
        }

        #endregion

        #region IScanToPDFPropertyPage members

        /// <summary>
        /// Loads the data from the asscoicated user settings.
        /// </summary>
        public void LoadData()
        {
            //Languages
            IDictionary<ILanguage, string> languageKeyValueDictionary = new Dictionary<ILanguage, string>();

            // Default languages go straight into the dictionary in the order GetAvailableLanguages
            // yields them; the others are collected here so they can be sorted first.
            List<KeyValuePair<ILanguage, string>> userLangList = new List<KeyValuePair<ILanguage, string>>();

            foreach (ILanguage lang in this.OptionsForm.scanToPDFCore.Localiser.GetAvailableLanguages())
            {
                // Null entries from the provider are skipped.
                if (lang != null)
                {
                    if (lang.IsDefaultLanguage)
                    {
                        // Dictionary.Add throws ArgumentException if the same ILanguage appears
                        // twice.
                        languageKeyValueDictionary.Add(lang, lang.NativeDisplayName);
                    }
                    else
                    {
                        userLangList.Add(new KeyValuePair<ILanguage, string>(lang, lang.NativeDisplayName));
                    }
                }
            }

            //sort the non-default languages by display name; they are added to the dictionary after the default languages
            userLangList.Sort(delegate (KeyValuePair<ILanguage, string> x, KeyValuePair<ILanguage, string> y)
            {
                // string.CompareTo uses the current culture, so the native display names sort by
                // that culture's rules.
                return x.Value.CompareTo(y.Value);
            });

            foreach (var item in userLangList)
            {
                languageKeyValueDictionary.Add(item);
            }

            // The saved language is passed as the initial selection.
            WinformsHelper.LoadListControl(languageComboBox, languageKeyValueDictionary, this.OptionsForm.EditCoreSettings.UserSettings.language);

            // The checkbox shows the inverse of the stored flag: checked means multiple capture
            // command buttons are enabled.
            this.multiChoiceCaptureButtonCheckBox.Checked = !this.OptionsForm.EditCoreSettings.UserSettings.disableMultipleCaptureCommandButtons;

            WinformsHelper.LoadListControl<ScanToPDFCommand>(this.defaultCaptureButtonListbox, this.defaultCaptureButtonDictionary, this.OptionsForm.EditCoreSettings.UserSettings.captureActionDefault);

            // The stored hotkey combines a key with modifier bits, and each checkbox is set from
            // one bit. For example, Keys.F5 | Keys.Control (0x74 | 0x20000 = 0x20074) checks only
            // Ctrl.
            Keys sKeyCode = mainFrame.UISettings.ScanHotKeyCode;

            this.sShiftCheckBox.Checked = this.IsKeyModifiedBy(sKeyCode, Keys.Shift);
            this.sCtrlCheckBox.Checked = this.IsKeyModifiedBy(sKeyCode, Keys.Control);
            this.sAltCheckBox.Checked = this.IsKeyModifiedBy(sKeyCode, Keys.Alt);

            // The combo's selection comes from WinformsHelper.UnmodifiedHotKey applied to the same
            // stored code, while the checkboxes above show the modifiers.
            WinformsHelper.LoadListControl<Keys>(this.fnKeyListBox, this.scanKeysKeyValueDictionary, WinformsHelper.UnmodifiedHotKey(mainFrame.UISettings.ScanHotKeyCode));

            Keys ciKeyCode = mainFrame.UISettings.CaptureInterruptionHotKeyCode;

            this.ciShiftCheckBox.Checked = this.IsKeyModifiedBy(ciKeyCode, Keys.Shift);
            this.ciCtrlCheckBox.Checked = this.IsKeyModifiedBy(ciKeyCode, Keys.Control);
            this.ciAltCheckBox.Checked = this.IsKeyModifiedBy(ciKeyCode, Keys.Alt);

            WinformsHelper.LoadListControl<Keys>(this.fnCaptureInterruptionKeyListBox, this.captureInteruptionKeysKeyValueDictionary, WinformsHelper.UnmodifiedHotKey(mainFrame.UISettings.CaptureInterruptionHotKeyCode));

            this.ecoRefreshModeCheckBox.Checked = this.OptionsForm.EditCoreSettings.CapturePreferences.UseRefreshEcoMode;

            // If the stored size matches none of the three values, no radio button is set here,
            // and FlushData then saves Regular unless the user picks one.
            if (mainFrame.UISettings.ThumbnailSize == ThumbnailSize.Regular)
            {
                this.thumbnailRegularRadioButton.Checked = true;
            }
            else if (mainFrame.UISettings.ThumbnailSize == ThumbnailSize.Large)
            {
                this.thumbnailLargeRadioButton.Checked = true;
            }
            else if (mainFrame.UISettings.ThumbnailSize == ThumbnailSize.ExtraLarge)
            {
                this.thumbnailExtraLargeRadioButton.Checked = true;
            }

            this.minimizeDuringCaptureCheckBox.Checked = this.OptionsForm.EditCoreSettings.CapturePreferences.MinimizeDuringCapture;

            this.selectFirstPageCheckBox.Checked = this.OptionsForm.EditCoreSettings.CapturePreferences.SelectFirstPage;

            this.allowImageFileDropCheckBox.Checked = this.OptionsForm.EditCoreSettings.CapturePreferences.AllowImageFileDrop;

            // The stored closure mode is cast to DeviceUIClosureMode before being passed as the
            // selection.
            WinformsHelper.LoadListControl<DeviceUIClosureMode>(this.deviceUIClosureModeComboBox, this.deviceUIClosureModeKeyValueDictionary, (DeviceUIClosureMode)this.OptionsForm.EditCoreSettings.CapturePreferences.DeviceUIClosureMode);

            WinformsHelper.LoadListControl<UIObjects>(this.uiObjectVisibilityCheckedListBox, this.uiObjectsKeyValueDictionary, null);

            // Each row's key is read back from the item, so a check follows the item rather than a
            // fixed position. A row is checked when IsVisibleOnUI reports that item as visible.
            for (int index = 0; index < this.uiObjectVisibilityCheckedListBox.Items.Count; index++)
            {
                KeyValuePair<UIObjects, string> item = (KeyValuePair<UIObjects, string>)this.uiObjectVisibilityCheckedListBox.Items[index];
                bool itemShouldBeVisible = mainFrame.UISettings.IsVisibleOnUI(item.Key);
                this.uiObjectVisibilityCheckedListBox.SetItemChecked(index, itemShouldBeVisible);
            }
        }

        /// <summary>
        /// Flushes all the controls edited data to the associated user settings data object.
        /// </summary>
        public void FlushData()
        {
            // The enum casts of SelectedValue below need every combo to have a selection when
            // FlushData runs.
            ILanguage lang = (ILanguage)this.languageComboBox.SelectedValue;
            this.OptionsForm.EditCoreSettings.UserSettings.language = lang;

            // Stored inverted, matching LoadData.
            this.OptionsForm.EditCoreSettings.UserSettings.disableMultipleCaptureCommandButtons = !this.multiChoiceCaptureButtonCheckBox.Checked;

            this.OptionsForm.EditCoreSettings.UserSettings.captureActionDefault = (ScanToPDFCommand)this.defaultCaptureButtonListbox.SelectedValue;

            // GetKey ORs the checked modifiers onto the selected key; for example, F5 with Shift
            // and Alt gives Keys.F5 | Keys.Shift | Keys.Alt. A checkbox counts whenever it is
            // Checked, whether or not it is enabled.
            Keys sKeyCode = this.GetKey((Keys)this.fnKeyListBox.SelectedValue, this.sShiftCheckBox.Checked, this.sCtrlCheckBox.Checked, this.sAltCheckBox.Checked);
            mainFrame.UISettings.ScanHotKeyCode = sKeyCode;

            Keys ciKeyCode = this.GetKey((Keys)this.fnCaptureInterruptionKeyListBox.SelectedValue, this.ciShiftCheckBox.Checked, this.ciCtrlCheckBox.Checked, this.ciAltCheckBox.Checked);
            mainFrame.UISettings.CaptureInterruptionHotKeyCode = ciKeyCode;

            this.OptionsForm.EditCoreSettings.CapturePreferences.UseRefreshEcoMode = this.ecoRefreshModeCheckBox.Checked;

            // Large and ExtraLarge are tested explicitly; any other state, including no radio
            // button checked, saves Regular.
            if (thumbnailLargeRadioButton.Checked)
            {
                mainFrame.UISettings.ThumbnailSize = ThumbnailSize.Large;
            }
            else if (thumbnailExtraLargeRadioButton.Checked)
            {
                mainFrame.UISettings.ThumbnailSize = ThumbnailSize.ExtraLarge;
            }
            else
            {
                mainFrame.UISettings.ThumbnailSize = ThumbnailSize.Regular;
            }

            this.OptionsForm.EditCoreSettings.CapturePreferences.MinimizeDuringCapture = minimizeDuringCaptureCheckBox.Checked;

            this.OptionsForm.EditCoreSettings.CapturePreferences.SelectFirstPage = selectFirstPageCheckBox.Checked;

            this.OptionsForm.EditCoreSettings.CapturePreferences.AllowImageFileDrop = allowImageFileDropCheckBox.Checked;

            this.OptionsForm.EditCoreSettings.CapturePreferences.DeviceUIClosureMode = (DeviceUIClosureMode)deviceUIClosureModeComboBox.SelectedValue;

            // Only unchecked rows end up in the hidden set.
            UIObjects value = this.GetObjectVisibilityDisabledValue();

            mainFrame.UISettings.HiddenUIObjects = value;
        }

        private UIObjects GetObjectVisibilityDisabledValue()
        {
            // Starts at None and ORs in each unchecked row's key. For example, with only ImageCrop
            // and DocumentViewToggle unchecked the result is ImageCrop | DocumentViewToggle, and
            // with every row checked it stays None.
            UIObjects value = UIObjects.None;

            for (int index = 0; index < this.uiObjectVisibilityCheckedListBox.Items.Count; index++)
            {
                bool itemShouldBeVisible = this.uiObjectVisibilityCheckedListBox.GetItemChecked(index);

                if (!itemShouldBeVisible)
                {
                    // The cast expects each row to be the KeyValuePair entry it was loaded from,
                    // as LoadData also assumes.
                    KeyValuePair<UIObjects, string> item = (KeyValuePair<UIObjects, string>)this.uiObjectVisibilityCheckedListBox.Items[index];

                    value = value | item.Key;
                }
            }

            return value;
        }

        #endregion

        #region UI Event Handlers
        /// <summary>
        /// Handles SelectedValueChanged for the two hotkey combos and also for the closure-mode and
        /// default-capture combos. For those last two the value is not a Keys, so the type test
        /// means nothing happens.
        /// </summary>
        private void KeyListBox_SelectedValueChanged(object sender, EventArgs e)
        {
            //see if nonIf so disable the modifiers
            if (sender is ComboBox)
            {
                ComboBox cb = sender as ComboBox;

                if (cb.SelectedValue is Keys)
                {
                    // The flag is true when a key other than Keys.None is chosen. It sets Enabled
                    // on the modifier checkboxes, so picking None disables them without clearing
                    // their Checked state.
                    bool none = ((Keys)cb.SelectedValue != Keys.None);

                    // Any Keys-valued combo other than fnKeyListBox drives the
                    // capture-interruption checkboxes.
                    if (cb == fnKeyListBox)
                    {
                        this.sShiftCheckBox.Enabled = this.sCtrlCheckBox.Enabled = this.sAltCheckBox.Enabled = none;
                    }
                    else
                    {
                        this.ciShiftCheckBox.Enabled = this.ciCtrlCheckBox.Enabled = this.ciAltCheckBox.Enabled = none;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Builds the ordered key list for a hotkey combo: None first, then Escape if requested,
        /// then F1 to F20. None and Escape start with empty text, which is localised later.
        /// </summary>
        private Dictionary<Keys, string> CreateFList(bool includeEscape)
        {
            Dictionary<Keys, string> fListKeyValueDictionary = new Dictionary<Keys, string>();

            fListKeyValueDictionary.Add(Keys.None, String.Empty);

            if (includeEscape)
            {
                fListKeyValueDictionary.Add(Keys.Escape, String.Empty);
            }

            this.AddFkey(fListKeyValueDictionary, Keys.F1);
            this.AddFkey(fListKeyValueDictionary, Keys.F2);
            this.AddFkey(fListKeyValueDictionary, Keys.F3);
            this.AddFkey(fListKeyValueDictionary, Keys.F4);
            this.AddFkey(fListKeyValueDictionary, Keys.F5);
            this.AddFkey(fListKeyValueDictionary, Keys.F6);
            this.AddFkey(fListKeyValueDictionary, Keys.F7);
            this.AddFkey(fListKeyValueDictionary, Keys.F8);
            this.AddFkey(fListKeyValueDictionary, Keys.F9);
            this.AddFkey(fListKeyValueDictionary, Keys.F10);
            this.AddFkey(fListKeyValueDictionary, Keys.F11);
            this.AddFkey(fListKeyValueDictionary, Keys.F12);
            this.AddFkey(fListKeyValueDictionary, Keys.F13);
            this.AddFkey(fListKeyValueDictionary, Keys.F14);
            this.AddFkey(fListKeyValueDictionary, Keys.F15);
            this.AddFkey(fListKeyValueDictionary, Keys.F16);
            this.AddFkey(fListKeyValueDictionary, Keys.F17);
            this.AddFkey(fListKeyValueDictionary, Keys.F18);
            this.AddFkey(fListKeyValueDictionary, Keys.F19);
            this.AddFkey(fListKeyValueDictionary, Keys.F20);

            return fListKeyValueDictionary;
        }

        private void AddFkey(IDictionary<Keys, string> dictionary, Keys key)
        {
            // The display text is the enum name, so Keys.F7 shows as F7. Add throws if the key is
            // already present.
            dictionary.Add(key, key.ToString());
        }

        /// <summary>
        /// Returns keyCode with a modifier bit ORed in for each true flag. ORing is idempotent, so
        /// a keyCode that already carries Shift stays unchanged when xShift is true. For example,
        /// (F2, false, true, false) gives Keys.F2 | Keys.Control.
        /// </summary>
        private Keys GetKey(Keys keyCode, bool xShift, bool xControl, bool xAlt)
        {
            if (xShift)
            {
                keyCode |= Keys.Shift;
            }

            if (xControl)
            {
                keyCode |= Keys.Control;
            }

            if (xAlt)
            {
                keyCode |= Keys.Alt;
            }

            return keyCode;
        }

        /// <summary>
        /// True only when every bit of modifier is set in hotKey. For a single modifier such as
        /// Keys.Alt, that means the Alt bit is present, whatever other bits are set.
        /// </summary>
        private bool IsKeyModifiedBy(Keys hotKey, Keys modifier)
        {
            return (hotKey & modifier) == modifier;
        }

        /// <summary>
        /// Disposes the component container, then lets the base class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out every control on the page. The key combos use DropDownList, so only listed
        /// values can be chosen. Three combos share KeyListBox_SelectedValueChanged, and AutoScroll
        /// lets the tall page scroll inside the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.scanActionLabel = new System.Windows.Forms.Label();
            this.allowImageFileDropCheckBox = new System.Windows.Forms.CheckBox();
            this.minimizeDuringCaptureCheckBox = new System.Windows.Forms.CheckBox();
            this.ecoRefreshModeCheckBox = new System.Windows.Forms.CheckBox();
            this.fnCaptureInterruptionKeyListBox = new System.Windows.Forms.ComboBox();
            this.fnKeyListBox = new System.Windows.Forms.ComboBox();
            this.ciAltCheckBox = new System.Windows.Forms.CheckBox();
            this.ciCtrlCheckBox = new System.Windows.Forms.CheckBox();
            this.sAltCheckBox = new System.Windows.Forms.CheckBox();
            this.sCtrlCheckBox = new System.Windows.Forms.CheckBox();
            this.ciShiftCheckBox = new System.Windows.Forms.CheckBox();
            this.captureInterruptionHotKeyLabel = new System.Windows.Forms.Label();
            this.sShiftCheckBox = new System.Windows.Forms.CheckBox();
            this.scanHotKeyLabel = new System.Windows.Forms.Label();
            this.languageComboBox = new System.Windows.Forms.ComboBox();
            this.labelLanguage = new System.Windows.Forms.Label();
            this.selectFirstPageCheckBox = new System.Windows.Forms.CheckBox();
            this.deviceUIClosureModeLabel = new System.Windows.Forms.Label();
            this.deviceUIClosureModeComboBox = new System.Windows.Forms.ComboBox();
            this.uiObjectVisibilityCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.uiItemsVisibilityLlabel = new System.Windows.Forms.Label();
            this.defaultCaptureButtonListbox = new System.Windows.Forms.ComboBox();
            this.thumbnailRegularRadioButton = new System.Windows.Forms.RadioButton();
            this.thumbnailLargeRadioButton = new System.Windows.Forms.RadioButton();
            this.thumbnailExtraLargeRadioButton = new System.Windows.Forms.RadioButton();
            this.thumbnailSizeLabel = new System.Windows.Forms.Label();
            this.multiChoiceCaptureButtonCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // scanActionLabel
            // 
            this.scanActionLabel.Location = new System.Drawing.Point(1, 138);
            this.scanActionLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.scanActionLabel.Name = "scanActionLabel";
            this.scanActionLabel.Size = new System.Drawing.Size(468, 42);
            this.scanActionLabel.TabIndex = 35;
            this.scanActionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // allowImageFileDropCheckBox
            // 
            this.allowImageFileDropCheckBox.Location = new System.Drawing.Point(11, 646);
            this.allowImageFileDropCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.allowImageFileDropCheckBox.Name = "allowImageFileDropCheckBox";
            this.allowImageFileDropCheckBox.Size = new System.Drawing.Size(1021, 44);
            this.allowImageFileDropCheckBox.TabIndex = 18;
            // 
            // minimizeDuringCaptureCheckBox
            // 
            this.minimizeDuringCaptureCheckBox.Location = new System.Drawing.Point(11, 554);
            this.minimizeDuringCaptureCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.minimizeDuringCaptureCheckBox.Name = "minimizeDuringCaptureCheckBox";
            this.minimizeDuringCaptureCheckBox.Size = new System.Drawing.Size(1021, 44);
            this.minimizeDuringCaptureCheckBox.TabIndex = 16;
            // 
            // ecoRefreshModeCheckBox
            // 
            this.ecoRefreshModeCheckBox.Location = new System.Drawing.Point(11, 418);
            this.ecoRefreshModeCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.ecoRefreshModeCheckBox.Name = "ecoRefreshModeCheckBox";
            this.ecoRefreshModeCheckBox.Size = new System.Drawing.Size(1021, 44);
            this.ecoRefreshModeCheckBox.TabIndex = 12;
            // 
            // fnCaptureInterruptionKeyListBox
            // 
            this.fnCaptureInterruptionKeyListBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fnCaptureInterruptionKeyListBox.Location = new System.Drawing.Point(903, 277);
            this.fnCaptureInterruptionKeyListBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.fnCaptureInterruptionKeyListBox.Name = "fnCaptureInterruptionKeyListBox";
            this.fnCaptureInterruptionKeyListBox.Size = new System.Drawing.Size(129, 32);
            this.fnCaptureInterruptionKeyListBox.TabIndex = 10;
            this.fnCaptureInterruptionKeyListBox.SelectedValueChanged += new System.EventHandler(this.KeyListBox_SelectedValueChanged);
            // 
            // fnKeyListBox
            // 
            this.fnKeyListBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fnKeyListBox.Location = new System.Drawing.Point(903, 210);
            this.fnKeyListBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.fnKeyListBox.Name = "fnKeyListBox";
            this.fnKeyListBox.Size = new System.Drawing.Size(129, 32);
            this.fnKeyListBox.TabIndex = 6;
            this.fnKeyListBox.SelectedValueChanged += new System.EventHandler(this.KeyListBox_SelectedValueChanged);
            // 
            // ciAltCheckBox
            // 
            this.ciAltCheckBox.Location = new System.Drawing.Point(742, 272);
            this.ciAltCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.ciAltCheckBox.Name = "ciAltCheckBox";
            this.ciAltCheckBox.Size = new System.Drawing.Size(132, 44);
            this.ciAltCheckBox.TabIndex = 9;
            // 
            // ciCtrlCheckBox
            // 
            this.ciCtrlCheckBox.Location = new System.Drawing.Point(610, 272);
            this.ciCtrlCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.ciCtrlCheckBox.Name = "ciCtrlCheckBox";
            this.ciCtrlCheckBox.Size = new System.Drawing.Size(132, 44);
            this.ciCtrlCheckBox.TabIndex = 8;
            // 
            // sAltCheckBox
            // 
            this.sAltCheckBox.Location = new System.Drawing.Point(742, 205);
            this.sAltCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.sAltCheckBox.Name = "sAltCheckBox";
            this.sAltCheckBox.Size = new System.Drawing.Size(132, 44);
            this.sAltCheckBox.TabIndex = 5;
            // 
            // sCtrlCheckBox
            // 
            this.sCtrlCheckBox.Location = new System.Drawing.Point(610, 205);
            this.sCtrlCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.sCtrlCheckBox.Name = "sCtrlCheckBox";
            this.sCtrlCheckBox.Size = new System.Drawing.Size(132, 44);
            this.sCtrlCheckBox.TabIndex = 4;
            // 
            // ciShiftCheckBox
            // 
            this.ciShiftCheckBox.Location = new System.Drawing.Point(478, 272);
            this.ciShiftCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.ciShiftCheckBox.Name = "ciShiftCheckBox";
            this.ciShiftCheckBox.Size = new System.Drawing.Size(132, 44);
            this.ciShiftCheckBox.TabIndex = 7;
            // 
            // captureInterruptionHotKeyLabel
            // 
            this.captureInterruptionHotKeyLabel.Location = new System.Drawing.Point(1, 273);
            this.captureInterruptionHotKeyLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.captureInterruptionHotKeyLabel.Name = "captureInterruptionHotKeyLabel";
            this.captureInterruptionHotKeyLabel.Size = new System.Drawing.Size(468, 42);
            this.captureInterruptionHotKeyLabel.TabIndex = 18;
            this.captureInterruptionHotKeyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sShiftCheckBox
            // 
            this.sShiftCheckBox.Location = new System.Drawing.Point(478, 205);
            this.sShiftCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.sShiftCheckBox.Name = "sShiftCheckBox";
            this.sShiftCheckBox.Size = new System.Drawing.Size(132, 44);
            this.sShiftCheckBox.TabIndex = 3;
            // 
            // scanHotKeyLabel
            // 
            this.scanHotKeyLabel.Location = new System.Drawing.Point(1, 206);
            this.scanHotKeyLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.scanHotKeyLabel.Name = "scanHotKeyLabel";
            this.scanHotKeyLabel.Size = new System.Drawing.Size(468, 42);
            this.scanHotKeyLabel.TabIndex = 18;
            this.scanHotKeyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // languageComboBox
            // 
            this.languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageComboBox.Location = new System.Drawing.Point(479, 10);
            this.languageComboBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.languageComboBox.MaxDropDownItems = 15;
            this.languageComboBox.Name = "languageComboBox";
            this.languageComboBox.Size = new System.Drawing.Size(552, 32);
            this.languageComboBox.TabIndex = 0;
            // 
            // labelLanguage
            // 
            this.labelLanguage.Location = new System.Drawing.Point(1, 6);
            this.labelLanguage.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.labelLanguage.Name = "labelLanguage";
            this.labelLanguage.Size = new System.Drawing.Size(468, 42);
            this.labelLanguage.TabIndex = 16;
            this.labelLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // selectFirstPageCheckBox
            // 
            this.selectFirstPageCheckBox.Location = new System.Drawing.Point(11, 601);
            this.selectFirstPageCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.selectFirstPageCheckBox.Name = "selectFirstPageCheckBox";
            this.selectFirstPageCheckBox.Size = new System.Drawing.Size(1021, 44);
            this.selectFirstPageCheckBox.TabIndex = 17;
            // 
            // deviceUIClosureModeLabel
            // 
            this.deviceUIClosureModeLabel.Location = new System.Drawing.Point(1, 332);
            this.deviceUIClosureModeLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.deviceUIClosureModeLabel.Name = "deviceUIClosureModeLabel";
            this.deviceUIClosureModeLabel.Size = new System.Drawing.Size(468, 42);
            this.deviceUIClosureModeLabel.TabIndex = 18;
            this.deviceUIClosureModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceUIClosureModeComboBox
            // 
            this.deviceUIClosureModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.deviceUIClosureModeComboBox.Location = new System.Drawing.Point(479, 336);
            this.deviceUIClosureModeComboBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.deviceUIClosureModeComboBox.Name = "deviceUIClosureModeComboBox";
            this.deviceUIClosureModeComboBox.Size = new System.Drawing.Size(553, 32);
            this.deviceUIClosureModeComboBox.TabIndex = 11;
            this.deviceUIClosureModeComboBox.SelectedValueChanged += new System.EventHandler(this.KeyListBox_SelectedValueChanged);
            // 
            // uiObjectVisibilityCheckedListBox
            // 
            this.uiObjectVisibilityCheckedListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.uiObjectVisibilityCheckedListBox.FormattingEnabled = true;
            this.uiObjectVisibilityCheckedListBox.Location = new System.Drawing.Point(12, 735);
            this.uiObjectVisibilityCheckedListBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.uiObjectVisibilityCheckedListBox.Name = "uiObjectVisibilityCheckedListBox";
            this.uiObjectVisibilityCheckedListBox.Size = new System.Drawing.Size(1019, 170);
            this.uiObjectVisibilityCheckedListBox.TabIndex = 19;
            // 
            // uiItemsVisibilityLlabel
            // 
            this.uiItemsVisibilityLlabel.Location = new System.Drawing.Point(6, 691);
            this.uiItemsVisibilityLlabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.uiItemsVisibilityLlabel.Name = "uiItemsVisibilityLlabel";
            this.uiItemsVisibilityLlabel.Size = new System.Drawing.Size(1038, 42);
            this.uiItemsVisibilityLlabel.TabIndex = 39;
            this.uiItemsVisibilityLlabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // defaultCaptureButtonListbox
            // 
            this.defaultCaptureButtonListbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.defaultCaptureButtonListbox.Location = new System.Drawing.Point(479, 142);
            this.defaultCaptureButtonListbox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.defaultCaptureButtonListbox.Name = "defaultCaptureButtonListbox";
            this.defaultCaptureButtonListbox.Size = new System.Drawing.Size(553, 32);
            this.defaultCaptureButtonListbox.TabIndex = 2;
            this.defaultCaptureButtonListbox.SelectedValueChanged += new System.EventHandler(this.KeyListBox_SelectedValueChanged);
            // 
            // thumbnailRegularRadioButton
            // 
            this.thumbnailRegularRadioButton.Location = new System.Drawing.Point(271, 471);
            this.thumbnailRegularRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this.thumbnailRegularRadioButton.Name = "thumbnailRegularRadioButton";
            this.thumbnailRegularRadioButton.Size = new System.Drawing.Size(207, 55);
            this.thumbnailRegularRadioButton.TabIndex = 13;
            this.thumbnailRegularRadioButton.TabStop = true;
            this.thumbnailRegularRadioButton.UseVisualStyleBackColor = true;
            // 
            // thumbnailLargeRadioButton
            // 
            this.thumbnailLargeRadioButton.Location = new System.Drawing.Point(478, 471);
            this.thumbnailLargeRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this.thumbnailLargeRadioButton.Name = "thumbnailLargeRadioButton";
            this.thumbnailLargeRadioButton.Size = new System.Drawing.Size(207, 55);
            this.thumbnailLargeRadioButton.TabIndex = 14;
            this.thumbnailLargeRadioButton.TabStop = true;
            this.thumbnailLargeRadioButton.UseVisualStyleBackColor = true;
            // 
            // thumbnailExtraLargeRadioButton
            // 
            this.thumbnailExtraLargeRadioButton.Location = new System.Drawing.Point(684, 471);
            this.thumbnailExtraLargeRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this.thumbnailExtraLargeRadioButton.Name = "thumbnailExtraLargeRadioButton";
            this.thumbnailExtraLargeRadioButton.Size = new System.Drawing.Size(286, 55);
            this.thumbnailExtraLargeRadioButton.TabIndex = 15;
            this.thumbnailExtraLargeRadioButton.TabStop = true;
            this.thumbnailExtraLargeRadioButton.UseVisualStyleBackColor = true;
            // 
            // thumbnailSizeLabel
            // 
            this.thumbnailSizeLabel.Location = new System.Drawing.Point(6, 475);
            this.thumbnailSizeLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.thumbnailSizeLabel.Name = "thumbnailSizeLabel";
            this.thumbnailSizeLabel.Size = new System.Drawing.Size(255, 48);
            this.thumbnailSizeLabel.TabIndex = 41;
            this.thumbnailSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // multiChoiceCaptureButtonCheckBox
            // 
            this.multiChoiceCaptureButtonCheckBox.Location = new System.Drawing.Point(12, 78);
            this.multiChoiceCaptureButtonCheckBox.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.multiChoiceCaptureButtonCheckBox.Name = "multiChoiceCaptureButtonCheckBox";
            this.multiChoiceCaptureButtonCheckBox.Size = new System.Drawing.Size(1019, 44);
            this.multiChoiceCaptureButtonCheckBox.TabIndex = 12;
            // 
            // PageUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.thumbnailSizeLabel);
            this.Controls.Add(this.thumbnailExtraLargeRadioButton);
            this.Controls.Add(this.thumbnailLargeRadioButton);
            this.Controls.Add(this.thumbnailRegularRadioButton);
            this.Controls.Add(this.uiItemsVisibilityLlabel);
            this.Controls.Add(this.uiObjectVisibilityCheckedListBox);
            this.Controls.Add(this.labelLanguage);
            this.Controls.Add(this.scanActionLabel);
            this.Controls.Add(this.languageComboBox);
            this.Controls.Add(this.allowImageFileDropCheckBox);
            this.Controls.Add(this.scanHotKeyLabel);
            this.Controls.Add(this.selectFirstPageCheckBox);
            this.Controls.Add(this.sShiftCheckBox);
            this.Controls.Add(this.minimizeDuringCaptureCheckBox);
            this.Controls.Add(this.deviceUIClosureModeLabel);
            this.Controls.Add(this.captureInterruptionHotKeyLabel);
            this.Controls.Add(this.multiChoiceCaptureButtonCheckBox);
            this.Controls.Add(this.ecoRefreshModeCheckBox);
            this.Controls.Add(this.ciShiftCheckBox);
            this.Controls.Add(this.sCtrlCheckBox);
            this.Controls.Add(this.sAltCheckBox);
            this.Controls.Add(this.ciCtrlCheckBox);
            this.Controls.Add(this.deviceUIClosureModeComboBox);
            this.Controls.Add(this.fnCaptureInterruptionKeyListBox);
            this.Controls.Add(this.ciAltCheckBox);
            this.Controls.Add(this.defaultCaptureButtonListbox);
            this.Controls.Add(this.fnKeyListBox);
            this.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Name = "PageUI";
            this.Size = new System.Drawing.Size(1054, 961);
            this.ResumeLayout(false);
        }
    }
}
