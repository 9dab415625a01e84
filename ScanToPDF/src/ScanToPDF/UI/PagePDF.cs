/*
 * Presents the PDF output settings as a property page with five tabs: document info, security,
 * restrictions, viewer preferences and format. It moves values between those controls and the
 * PDFPreferences and CapturePreferences held in OptionsForm.EditCoreSettings. The constructor
 * builds four enum-to-text dictionaries that back the drop-down lists, creates the controls and
 * hands the scan core to the four expression boxes. OnInit copies the settings into the controls
 * through LoadData. LoadLanguageDependentResources replaces label texts and the empty list texts
 * while keeping each list's current selection, and OnApply copies control values back through
 * FlushData. The JPEG slider shows compression, the inverse of the stored quality, with -1
 * reserved for lossless.
 */
using Microsoft.Win32;
using Vallator.Core.Localisation;
using Vallator.Gui.OptionsDialog;
using QWhale.Common;
using ScanToPDF.Plugin;
using ScanToPDFUI.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ScanToPDF.UI
{
  /// <summary>
  /// Settings UI representation
  /// </summary>
  internal class PagePDF : PropertyPage, IScanToPDFPropertyPage, ILocalisable
  {
    /// <summary>
    /// The owning dialog supplies both the settings object being edited (EditCoreSettings) and the
    /// scan core used for localisation and help topics. It must be set before any other member
    /// runs, which is why the constructor assigns it first.
    /// </summary>
    private OptionsForm OptionsForm { get; set; }

    #region Local variables

    /// <summary>
    /// Each dictionary maps an enum value to the text shown for it in one drop-down list. The enum
    /// value is what FlushData reads back from the list's SelectedValue and writes into the
    /// settings.
    /// </summary>
    private IDictionary<PDFDisplayMode, string> PDFDisplayModeKeyValueDictionary;
    private IDictionary<PDFPageLayout, string> PDFPageLayoutKeyValueDictionary;
    private IDictionary<PDFVersion, string> PDFVersionKeyValueDictionary;
    private IDictionary<PDFDocumentSaveFormat, string> PDFSaveFormatKeyValueDictionary;

    #endregion Local variables

    #region Designer variables

    /// <summary>
    /// Container for the components created by the designer code; the four expression boxes are
    /// constructed with it, and Dispose releases it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TabControl PDFPropertiesTabControl;
    private System.Windows.Forms.TabPage docInfoTabPage;
    private System.Windows.Forms.CheckBox embedInfoCheckBox;
    /// <summary>
    /// Expression edit boxes for the document properties; each is given the scan core through
    /// Initialise in the constructor, after InitializeComponent has created it.
    /// </summary>
    private ExpressionEditBox keywordsTextBox;
    private ExpressionEditBox subjectTextBox;
    private ExpressionEditBox titleTextBox;
    private ExpressionEditBox authorTextBox;
    private System.Windows.Forms.Label labelKeywords;
    private System.Windows.Forms.Label labelSubject;
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.Label labelAuthor;
    private System.Windows.Forms.TabPage docSecurityTabPage;
    private System.Windows.Forms.TextBox userPasswordTextBox;
    private System.Windows.Forms.Label labelUserPassword;
    private System.Windows.Forms.CheckBox passwordProtectCheckBox;
    private System.Windows.Forms.TextBox masterPasswordTextBox;
    private System.Windows.Forms.Label labelMasterPassword;
    private System.Windows.Forms.TabPage viewerPrefTabPage;
    private System.Windows.Forms.TabPage formatTabPage;
    private System.Windows.Forms.ComboBox pdfVersionComboBox;
    private System.Windows.Forms.Label pdfVersionLabel;
    private System.Windows.Forms.CheckBox linearisedCheckBox;
    private System.Windows.Forms.Label labelJpegQuality;
    private System.Windows.Forms.CheckBox hideWindowUICheckBox;
    private System.Windows.Forms.CheckBox hideToolbarCheckBox;
    private System.Windows.Forms.CheckBox hideMenubarCheckBox;
    private System.Windows.Forms.CheckBox fitWindowCheckBox;
    private System.Windows.Forms.CheckBox centerWindowCheckBox;
    private System.Windows.Forms.ComboBox displayModeComboBox;
    private System.Windows.Forms.Label labelDisplayMode;
    private System.Windows.Forms.ComboBox pageLayoutComboBox;
    private System.Windows.Forms.Label labelPageLayout;
    private System.Windows.Forms.TabPage docRestrictions;
    private System.Windows.Forms.CheckBox allowAccessibilityExtractContentCheckBox;
    private System.Windows.Forms.CheckBox allowDocumentAssemblyCheckBox;
    private System.Windows.Forms.CheckBox allowExtractContentCheckBox;
    private System.Windows.Forms.CheckBox allowModifyDocumentCheckBox;
    private System.Windows.Forms.CheckBox allowPrintCheckBox;
    private System.Windows.Forms.CheckBox allowFullQualityPrintCheckBox;
    private System.Windows.Forms.CheckBox allowInteractiveEditCheckBox;
    /// <summary>
    /// The slider's range is -1 to 100. -1 stands for lossless, and 0 to 100 is a compression
    /// percentage equal to 100 minus the stored JPEG quality.
    /// </summary>
    private System.Windows.Forms.TrackBar jpgCompressionTrackBar;
    private System.Windows.Forms.Label labelCompHigh;
    private System.Windows.Forms.Label labelCompValue;
    private System.Windows.Forms.Label labelCompLow;
    private System.Windows.Forms.Label labelQuality;
    private System.Windows.Forms.Label labelComp;
    private System.Windows.Forms.Label labelQualHigh;
    private System.Windows.Forms.Label labelQualLow;
    /// <summary>
    /// Offers 100, 200 or 300 as a resolution limit. This list and reduceImageSizeCheckBox start
    /// hidden and disabled in the designer code, and the list is enabled only while the checkbox is
    /// ticked.
    /// </summary>
    private System.Windows.Forms.ComboBox maxResolutionComboBox;
    private System.Windows.Forms.CheckBox reduceImageSizeCheckBox;
    private System.Windows.Forms.ComboBox pdfSaveFormatComboBox;
    private System.Windows.Forms.Label pdfSaveFormatLabel;
    /// <summary>
    /// Warning text for the PDF/A formats; the constructor colours it red and hides it.
    /// </summary>
    private System.Windows.Forms.Label pdfAWarning;

    #endregion Designer variables

    /// <summary>
    /// The order of steps matters: the dictionaries must exist before any list is loaded, and the
    /// designer controls must exist before the warning label and expression boxes are touched.
    /// </summary>
    internal PagePDF(OptionsForm optionsForm)
    {

      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      this.OptionsForm = optionsForm;

      // Display mode and page layout texts start empty and are filled only by
      // LoadLanguageDependentResources, so until that runs the lists show blank entries.
      PDFDisplayModeKeyValueDictionary = new Dictionary<PDFDisplayMode, string>();
      PDFDisplayModeKeyValueDictionary.Add(PDFDisplayMode.DisplayNone, string.Empty);
      PDFDisplayModeKeyValueDictionary.Add(PDFDisplayMode.DisplayOutlines, string.Empty);
      PDFDisplayModeKeyValueDictionary.Add(PDFDisplayMode.DisplayThumbs, string.Empty);
      PDFDisplayModeKeyValueDictionary.Add(PDFDisplayMode.DisplayFullScreen, string.Empty);
      PDFDisplayModeKeyValueDictionary.Add(PDFDisplayMode.DisplayOC, string.Empty);
      PDFDisplayModeKeyValueDictionary.Add(PDFDisplayMode.DisplayAttachments, string.Empty);

      PDFPageLayoutKeyValueDictionary = new Dictionary<PDFPageLayout, string>();
      PDFPageLayoutKeyValueDictionary.Add(PDFPageLayout.SinglePage, string.Empty);
      PDFPageLayoutKeyValueDictionary.Add(PDFPageLayout.OneColumn, string.Empty);
      PDFPageLayoutKeyValueDictionary.Add(PDFPageLayout.TwoColumnLeft, string.Empty);
      PDFPageLayoutKeyValueDictionary.Add(PDFPageLayout.TwoColumnRight, string.Empty);
      PDFPageLayoutKeyValueDictionary.Add(PDFPageLayout.TwoPageLeft, string.Empty);
      PDFPageLayoutKeyValueDictionary.Add(PDFPageLayout.TwoPageRight, string.Empty);

      // Version texts are fixed strings and are not replaced on localisation.
      PDFVersionKeyValueDictionary = new Dictionary<PDFVersion, string>();
      PDFVersionKeyValueDictionary.Add(PDFVersion.ePDFVersion10, "PDF 1.0 - Acrobat 1.0 (Carousel)");
      PDFVersionKeyValueDictionary.Add(PDFVersion.ePDFVersion11, "PDF 1.1 - Acrobat 2.0");
      PDFVersionKeyValueDictionary.Add(PDFVersion.ePDFVersion12, "PDF 1.2 - Acrobat 3.0");
      PDFVersionKeyValueDictionary.Add(PDFVersion.ePDFVersion13, "PDF 1.3 - Acrobat 4.0");
      PDFVersionKeyValueDictionary.Add(PDFVersion.ePDFVersion14, "PDF 1.4 - Acrobat 5.0");
      PDFVersionKeyValueDictionary.Add(PDFVersion.ePDFVersion15, "PDF 1.5 - Acrobat 6.0");
      PDFVersionKeyValueDictionary.Add(PDFVersion.ePDFVersion16, "PDF 1.6 - Acrobat 7.0");
      PDFVersionKeyValueDictionary.Add(PDFVersion.ePDFVersion17, "PDF 1.7 - Acrobat 8");

      PDFSaveFormatKeyValueDictionary = new Dictionary<PDFDocumentSaveFormat, string>();
      // Only the regular format's text is localised later; the PDF/A entries keep the fixed
      // standard names given here.
      PDFSaveFormatKeyValueDictionary.Add(PDFDocumentSaveFormat.PDFRegular, string.Empty);
      PDFSaveFormatKeyValueDictionary.Add(PDFDocumentSaveFormat.PDFA1B, "PDF/A-1b (ISO 19005-1)");
      PDFSaveFormatKeyValueDictionary.Add(PDFDocumentSaveFormat.PDFA2B, "PDF/A-2b (ISO 19005-2)");
      PDFSaveFormatKeyValueDictionary.Add(PDFDocumentSaveFormat.PDFA2U, "PDF/A-2u (ISO 19005-2)");
      PDFSaveFormatKeyValueDictionary.Add(PDFDocumentSaveFormat.PDFA3B, "PDF/A-3b (ISO 19005-3)");
      PDFSaveFormatKeyValueDictionary.Add(PDFDocumentSaveFormat.PDFA3U, "PDF/A-3u (ISO 19005-3)");

      components = new System.ComponentModel.Container();
      InitializeComponent();

      IScanToPDF core = optionsForm.scanToPDFCore;

      pdfAWarning.ForeColor = Color.IndianRed;
      pdfAWarning.Visible = false;

      // The expression boxes can only be initialised here, once InitializeComponent has created
      // them.
      this.authorTextBox.Initialise(core);
      this.titleTextBox.Initialise(core);
      this.subjectTextBox.Initialise(core);
      this.keywordsTextBox.Initialise(core);

    }

    #region IScanToPDFPropertyPage Members

    /// <summary>
    /// These members tell the hosting dialog that the page cannot be disabled, is not tied to a
    /// document profile and does not request a flush. The IsDisabled setter discards any value.
    /// </summary>
    public bool CanBeDisabled { get { return false; } }

    public bool IsDisabled
    {
      get { return false; }
      set { }
    }

    public bool CanBeDocumentProfileDependent { get { return false; } }

    public bool IsDocumentProfileDependent { get { return false; } }

    public bool ShouldFlush { get { return false; } }

    /// <summary>
    /// Explicit implementation that forwards the interface's IsDisposed to the control's own
    /// IsDisposed.
    /// </summary>
    bool IScanToPDFPropertyPage.IsDisposed { get { return IsDisposed; } }

    /// <summary>
    /// Null means the page supplies no handler for global option check changes.
    /// </summary>
    public EventHandler RepondToGlobalOptionCheckChange { get { return null; } }

    #endregion IScanToPDFPropertyPage Members

    #region PropertyPage overrides

    /// <summary>
    /// Layout is suspended while LoadData sets every control, so the page is laid out once at the
    /// end rather than after each change.
    /// </summary>
    public override void OnInit()
    {
      SuspendLayout();
      LoadData();
      ResumeLayout();
    }

    /// <summary>
    /// Localises tab titles, labels and checkbox texts, then fills the empty list texts and reloads
    /// those lists. With a null localiser nothing is changed, so the tab titles keep their designer
    /// defaults and most labels stay empty.
    /// </summary>
    public override void LoadLanguageDependentResources(ILocaliser localiser)
    {
      base.LoadLanguageDependentResources(localiser);

      if (localiser != null)
      {
        //localise the categories
        docInfoTabPage.Text = localiser.ResourceString("Dialog.Preferences.DocInfoTab.Text");
        docSecurityTabPage.Text = localiser.ResourceString("Dialog.Preferences.DocSecurityTab.Text");
        docRestrictions.Text = localiser.ResourceString("Dialog.Preferences.DocRestrictionsTab.Text");
        viewerPrefTabPage.Text = localiser.ResourceString("Dialog.Preferences.ViewerPrefTab.Text");
        formatTabPage.Text = localiser.ResourceString("Dialog.Preferences.PDFFormatTab.Text");

        //localise Doc Info tab
        labelAuthor.Text = localiser.ResourceString("Dialog.Preferences.DocInfoTab.LabelAuthor.Text");
        labelTitle.Text = localiser.ResourceString("Dialog.Preferences.DocInfoTab.LabelTitle.Text");
        labelSubject.Text = localiser.ResourceString("Dialog.Preferences.DocInfoTab.LabelSubject.Text");
        labelKeywords.Text = localiser.ResourceString("Dialog.Preferences.DocInfoTab.LabelKeywords.Text");
        embedInfoCheckBox.Text = localiser.ResourceString("Dialog.Preferences.DocInfoTab.EmbedInfo.Text");

        //localise Doc Security tab
        passwordProtectCheckBox.Text = localiser.ResourceString("Dialog.Preferences.DocSecurityTab.PasswordProtectCheckBox.Text");
        labelMasterPassword.Text = localiser.ResourceString("Dialog.Preferences.DocSecurityTab.LabelMasterPassword.Text");
        labelUserPassword.Text = localiser.ResourceString("Dialog.Preferences.DocSecurityTab.LabelUserPassword.Text");

        //localise Doc Security Access Tab
        allowPrintCheckBox.Text = localiser.ResourceString("Dialog.Preferences.DocSecurityTab.AllowPrintCheckBox.Text");
        allowFullQualityPrintCheckBox.Text = localiser.ResourceString("Dialog.Preferences.DocSecurityTab.AllowFullQualityPrintCheckBox.Text");
        allowDocumentAssemblyCheckBox.Text = localiser.ResourceString("Dialog.Preferences.DocSecurityTab.AllowDocumentAssemblyCheckBox.Text");
        allowModifyDocumentCheckBox.Text = localiser.ResourceString("Dialog.Preferences.DocSecurityTab.AllowModifyDocumentCheckBox.Text");
        allowExtractContentCheckBox.Text = localiser.ResourceString("Dialog.Preferences.DocSecurityTab.AllowExtractContentCheckBox.Text");
        allowAccessibilityExtractContentCheckBox.Text = localiser.ResourceString("Dialog.Preferences.DocSecurityTab.AllowAccessibilityExtractContentCheckBox.Text");
        allowInteractiveEditCheckBox.Text = localiser.ResourceString("Dialog.Preferences.DocSecurityTab.AllowInteractiveEditCheckBox.Text");

        // localise Viewer Preferences tab
        labelDisplayMode.Text = localiser.ResourceString("Dialog.Preferences.ViewerPrefTab.LabelDisplayMode.Text");
        labelPageLayout.Text = localiser.ResourceString("Dialog.Preferences.ViewerPrefTab.LabelPageLayout.Text");
        fitWindowCheckBox.Text = localiser.ResourceString("Dialog.Preferences.ViewerPrefTab.FitWindowCheckBox.Text");
        centerWindowCheckBox.Text = localiser.ResourceString("Dialog.Preferences.ViewerPrefTab.CenterWindowCheckBox.Text");
        hideMenubarCheckBox.Text = localiser.ResourceString("Dialog.Preferences.ViewerPrefTab.HideMenubarCheckBox.Text");
        hideToolbarCheckBox.Text = localiser.ResourceString("Dialog.Preferences.ViewerPrefTab.HideToolbarCheckBox.Text");
        hideWindowUICheckBox.Text = localiser.ResourceString("Dialog.Preferences.ViewerPrefTab.HideWindowUICheckBox.Text");

        // Load diaply mode strings.
        PDFDisplayModeKeyValueDictionary[PDFDisplayMode.DisplayNone] = localiser.ResourceString("DisplayMode.DisplayNone.DisplayString");
        PDFDisplayModeKeyValueDictionary[PDFDisplayMode.DisplayOutlines] = localiser.ResourceString("DisplayMode.DisplayOutlines.DisplayString");
        PDFDisplayModeKeyValueDictionary[PDFDisplayMode.DisplayThumbs] = localiser.ResourceString("DisplayMode.DisplayThumbs.DisplayString");
        PDFDisplayModeKeyValueDictionary[PDFDisplayMode.DisplayFullScreen] = localiser.ResourceString("DisplayMode.DisplayFullScreen.DisplayString");
        PDFDisplayModeKeyValueDictionary[PDFDisplayMode.DisplayOC] = localiser.ResourceString("DisplayMode.DisplayOC.DisplayString");
        PDFDisplayModeKeyValueDictionary[PDFDisplayMode.DisplayAttachments] = localiser.ResourceString("DisplayMode.DisplayAttachments.DisplayString");
        // The current selection is read back and passed in so that the reloaded list keeps it.
        // This unboxes SelectedValue, so the list must already have been loaded by LoadData; a
        // null value would make the cast throw.
        WinformsHelper.LoadListControl(displayModeComboBox, PDFDisplayModeKeyValueDictionary, (PDFDisplayMode)displayModeComboBox.SelectedValue, false);

        // Load page layout strings.
        PDFPageLayoutKeyValueDictionary[PDFPageLayout.SinglePage] = localiser.ResourceString("PageLayout.SinglePage.DisplayString");
        PDFPageLayoutKeyValueDictionary[PDFPageLayout.OneColumn] = localiser.ResourceString("PageLayout.OneColumn.DisplayString");
        PDFPageLayoutKeyValueDictionary[PDFPageLayout.TwoColumnLeft] = localiser.ResourceString("PageLayout.TwoColumnLeft.DisplayString");
        PDFPageLayoutKeyValueDictionary[PDFPageLayout.TwoColumnRight] = localiser.ResourceString("PageLayout.TwoColumnRight.DisplayString");
        PDFPageLayoutKeyValueDictionary[PDFPageLayout.TwoPageLeft] = localiser.ResourceString("PageLayout.TwoPageLeft.DisplayString");
        PDFPageLayoutKeyValueDictionary[PDFPageLayout.TwoPageRight] = localiser.ResourceString("PageLayout.TwoPageRight.DisplayString");
        WinformsHelper.LoadListControl(pageLayoutComboBox, PDFPageLayoutKeyValueDictionary, (PDFPageLayout)pageLayoutComboBox.SelectedValue, false);

        // localise PDF Format tab here

        pdfVersionLabel.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.PDFVersionLabel.Text");

        linearisedCheckBox.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.LinearisedLabel.Text");

        pdfSaveFormatLabel.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.PDFSaveFormatLabel.Text");

        // Only the regular entry is localised; the PDF/A entries keep the fixed names set in the
        // constructor.
        PDFSaveFormatKeyValueDictionary[PDFDocumentSaveFormat.PDFRegular] = localiser.ResourceString("Standard.Regular");
        WinformsHelper.LoadListControl(pdfSaveFormatComboBox, PDFSaveFormatKeyValueDictionary, (PDFDocumentSaveFormat)pdfSaveFormatComboBox.SelectedValue, false);

        pdfAWarning.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.PDFAWarning.Text");


        // localise Document Format tab here
        labelJpegQuality.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.LabelJpegQuality.Text");
        labelComp.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.LabelJpegCompressionDesc.Text");
        labelCompHigh.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.LabelJpegCompressionHigh.Text");
        labelCompLow.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.LabelJpegCompressionLow.Text");
        labelQuality.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.LabelJpegQualityDesc.Text");
        labelQualHigh.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.LabelJpegQualityHigh.Text");
        labelQualLow.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.LabelJpegQualityLow.Text");
        reduceImageSizeCheckBox.Text = localiser.ResourceString("Dialog.Preferences.OptionsTab.MaxResolution.Text");

      }
    }

    /// <summary>
    /// Points the help system at the selected tab, or at the page as a whole when no tab is
    /// selected.
    /// </summary>
    public override void OnSetActive()
    {
      ActivateHelpTopic(PDFPropertiesTabControl.SelectedTab);
    }

    public override void OnApply()
    {
      FlushData();
    }

    /// <summary>
    /// Copies every setting from EditCoreSettings into its control. It is called from OnInit and is
    /// the inverse of FlushData, so a field added here needs a matching line there.
    /// </summary>
    public void LoadData()
    {

      authorTextBox.Text = OptionsForm.EditCoreSettings.PDFPreferences.author;
      titleTextBox.Text = OptionsForm.EditCoreSettings.PDFPreferences.title;
      subjectTextBox.Text = OptionsForm.EditCoreSettings.PDFPreferences.subject;
      keywordsTextBox.Text = OptionsForm.EditCoreSettings.PDFPreferences.keywords;
      embedInfoCheckBox.Checked = OptionsForm.EditCoreSettings.PDFPreferences.embedInfo;
      passwordProtectCheckBox.Checked = OptionsForm.EditCoreSettings.PDFPreferences.UseSecurity;
      masterPasswordTextBox.Text = OptionsForm.EditCoreSettings.PDFPreferences.MasterPassword;
      userPasswordTextBox.Text = OptionsForm.EditCoreSettings.PDFPreferences.UserPassword;
      // Called explicitly because setting Checked to the value it already holds raises no
      // CheckedChanged event, which would leave the password boxes in their designer state.
      TogglePassword(passwordProtectCheckBox.Checked);
      allowPrintCheckBox.Checked = OptionsForm.EditCoreSettings.PDFPreferences.AllowPrint;
      allowFullQualityPrintCheckBox.Checked = OptionsForm.EditCoreSettings.PDFPreferences.AllowFullQualityPrint;
      allowDocumentAssemblyCheckBox.Checked = OptionsForm.EditCoreSettings.PDFPreferences.AllowAssembleDocument;
      allowModifyDocumentCheckBox.Checked = OptionsForm.EditCoreSettings.PDFPreferences.AllowModifyDocument;
      allowExtractContentCheckBox.Checked = OptionsForm.EditCoreSettings.PDFPreferences.AllowExtractContent;
      allowAccessibilityExtractContentCheckBox.Checked = OptionsForm.EditCoreSettings.PDFPreferences.AllowAccessibilityExtractContent;
      allowInteractiveEditCheckBox.Checked = OptionsForm.EditCoreSettings.PDFPreferences.AllowInteractiveEdit;
      // The lists are filled from the dictionaries with the stored enum value preselected. Their
      // texts may still be empty at this point if localisation has not yet run.
      WinformsHelper.LoadListControl<PDFDisplayMode>(displayModeComboBox, PDFDisplayModeKeyValueDictionary, OptionsForm.EditCoreSettings.PDFPreferences.displayMode, false);
      WinformsHelper.LoadListControl<PDFPageLayout>(pageLayoutComboBox, PDFPageLayoutKeyValueDictionary, OptionsForm.EditCoreSettings.PDFPreferences.pageLayout, false);
      fitWindowCheckBox.Checked = OptionsForm.EditCoreSettings.PDFPreferences.fitWindow;
      centerWindowCheckBox.Checked = OptionsForm.EditCoreSettings.PDFPreferences.centerWindow;
      hideMenubarCheckBox.Checked = OptionsForm.EditCoreSettings.PDFPreferences.hideMenubar;
      hideToolbarCheckBox.Checked = OptionsForm.EditCoreSettings.PDFPreferences.hideToolbar;
      hideWindowUICheckBox.Checked = OptionsForm.EditCoreSettings.PDFPreferences.hideWindowUI;

      WinformsHelper.LoadListControl<PDFVersion>(pdfVersionComboBox, PDFVersionKeyValueDictionary, OptionsForm.EditCoreSettings.PDFPreferences.pdfVersion, false);
      linearisedCheckBox.Checked = OptionsForm.EditCoreSettings.PDFPreferences.Linearised;

      WinformsHelper.LoadListControl<PDFDocumentSaveFormat>(pdfSaveFormatComboBox, PDFSaveFormatKeyValueDictionary, OptionsForm.EditCoreSettings.PDFPreferences.PDFDocumentSaveFormat, false);

      // Stored quality becomes compression as 100 minus quality, with -1 (lossless) passed
      // through: quality 75 becomes 25, and quality 0 becomes 100. Quality 101 would give -1 and
      // read back as lossless. Anything above 101 falls below the slider minimum, and TrackBar
      // rejects that with an exception.
      jpgCompressionTrackBar.Value = OptionsForm.EditCoreSettings.CapturePreferences.JpegQuality == -1 ? -1 : 100 - (int)OptionsForm.EditCoreSettings.CapturePreferences.JpegQuality;
      // Refreshes the value label directly, because ValueChanged does not fire when the slider
      // already holds the value just assigned.
      DisplayCompression();
      // Resolution choices are 100, 200 and 300, with 300 selected by default; a stored limit
      // above zero then replaces that selection.
      WinformsHelper.LoadListControl(maxResolutionComboBox, new object[] { 100, 200, 300 }, 300);
      if (OptionsForm.EditCoreSettings.CapturePreferences.MaxImageResolution > 0)
      {
        maxResolutionComboBox.SelectedItem = OptionsForm.EditCoreSettings.CapturePreferences.MaxImageResolution;
      }
      // A limit of zero or less means no limit and leaves the checkbox clear. The checkbox's
      // CheckedChanged handler keeps the list's Enabled state in step with it.
      reduceImageSizeCheckBox.Checked = OptionsForm.EditCoreSettings.CapturePreferences.MaxImageResolution > 0;

    }

    /// <summary>
    /// Copies every control back into EditCoreSettings, mirroring LoadData. The enum casts require
    /// each list to have a selection.
    /// </summary>
    public void FlushData()
    {

      OptionsForm.EditCoreSettings.PDFPreferences.author = authorTextBox.Text;
      OptionsForm.EditCoreSettings.PDFPreferences.title = titleTextBox.Text;
      OptionsForm.EditCoreSettings.PDFPreferences.subject = subjectTextBox.Text;
      OptionsForm.EditCoreSettings.PDFPreferences.keywords = keywordsTextBox.Text;
      OptionsForm.EditCoreSettings.PDFPreferences.embedInfo = embedInfoCheckBox.Checked;
      OptionsForm.EditCoreSettings.PDFPreferences.UseSecurity = passwordProtectCheckBox.Checked;
      OptionsForm.EditCoreSettings.PDFPreferences.MasterPassword = masterPasswordTextBox.Text;
      OptionsForm.EditCoreSettings.PDFPreferences.UserPassword = userPasswordTextBox.Text;
      OptionsForm.EditCoreSettings.PDFPreferences.AllowPrint = allowPrintCheckBox.Checked;
      OptionsForm.EditCoreSettings.PDFPreferences.AllowFullQualityPrint = allowFullQualityPrintCheckBox.Checked;
      OptionsForm.EditCoreSettings.PDFPreferences.AllowAssembleDocument = allowDocumentAssemblyCheckBox.Checked;
      OptionsForm.EditCoreSettings.PDFPreferences.AllowModifyDocument = allowModifyDocumentCheckBox.Checked;
      OptionsForm.EditCoreSettings.PDFPreferences.AllowExtractContent = allowExtractContentCheckBox.Checked;
      OptionsForm.EditCoreSettings.PDFPreferences.AllowAccessibilityExtractContent = allowAccessibilityExtractContentCheckBox.Checked;
      OptionsForm.EditCoreSettings.PDFPreferences.AllowInteractiveEdit = allowInteractiveEditCheckBox.Checked;
      OptionsForm.EditCoreSettings.PDFPreferences.displayMode = (PDFDisplayMode)displayModeComboBox.SelectedValue;
      OptionsForm.EditCoreSettings.PDFPreferences.pageLayout = (PDFPageLayout)pageLayoutComboBox.SelectedValue;
      OptionsForm.EditCoreSettings.PDFPreferences.fitWindow = fitWindowCheckBox.Checked;
      OptionsForm.EditCoreSettings.PDFPreferences.centerWindow = centerWindowCheckBox.Checked;
      OptionsForm.EditCoreSettings.PDFPreferences.hideMenubar = hideMenubarCheckBox.Checked;
      OptionsForm.EditCoreSettings.PDFPreferences.hideToolbar = hideToolbarCheckBox.Checked;
      OptionsForm.EditCoreSettings.PDFPreferences.hideWindowUI = hideWindowUICheckBox.Checked;

      OptionsForm.EditCoreSettings.PDFPreferences.pdfVersion = (PDFVersion)pdfVersionComboBox.SelectedValue;
      OptionsForm.EditCoreSettings.PDFPreferences.Linearised = linearisedCheckBox.Checked;

      OptionsForm.EditCoreSettings.PDFPreferences.PDFDocumentSaveFormat = (PDFDocumentSaveFormat)pdfSaveFormatComboBox.SelectedValue;

      // Reverses the mapping in LoadData: slider 25 gives quality 75, slider 100 gives quality 0,
      // and -1 is stored unchanged as lossless.
      OptionsForm.EditCoreSettings.CapturePreferences.JpegQuality = jpgCompressionTrackBar.Value == -1 ? (int)jpgCompressionTrackBar.Value : 100 - (int)jpgCompressionTrackBar.Value;
      // When the limit is on, the chosen item is converted through its text, so 200 becomes "200"
      // and then 200. With the limit off, 0 is stored, which LoadData reads as no limit. A null
      // SelectedItem would make this throw.
      if (reduceImageSizeCheckBox.Checked)
        OptionsForm.EditCoreSettings.CapturePreferences.MaxImageResolution = Convert.ToInt32(maxResolutionComboBox.SelectedItem.ToString());
      else
        OptionsForm.EditCoreSettings.CapturePreferences.MaxImageResolution = 0;

    }

    #endregion PropertyPage overrides

    #region Event handling

    /// <summary>
    /// Switching tabs retargets context help at the newly selected tab.
    /// </summary>
    private void PDFPropertiesTabControl_Selected(object sender, TabControlEventArgs e)
    {
      ActivateHelpTopic(e.TabPage);
    }

    private void passwordProtectCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      TogglePassword(passwordProtectCheckBox.Checked);
    }

    private void jpgCompressionTrackBar_ValueChanged(object sender, EventArgs e)
    {
      DisplayCompression();
    }

    /// <summary>
    /// Shows the lossless text for any negative slider value and otherwise the value with a percent
    /// sign, so 25 shows "25%". The lossless text is fetched from the core's localiser on every
    /// call rather than cached.
    /// </summary>
    private void DisplayCompression()
    {
      if (jpgCompressionTrackBar.Value < 0)
      {
        labelCompValue.Text = OptionsForm.scanToPDFCore.Localiser.ResourceString("Dialog.Preferences.OptionsTab.LabelJpegQualityLossless.Text");
      }
      else
      {
        labelCompValue.Text = jpgCompressionTrackBar.Value.ToString() + "%";
      }
    }

    /// <summary>
    /// The user and master password boxes are editable only while password protection is ticked.
    /// Their text is kept either way and still saved by FlushData.
    /// </summary>
    private void TogglePassword(bool flag)
    {
      userPasswordTextBox.Enabled = masterPasswordTextBox.Enabled = flag;
    }

    /// <summary>
    /// Keeps the resolution list usable only while the resolution limit is ticked.
    /// </summary>
    private void reduceImageSizeCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      maxResolutionComboBox.Enabled = reduceImageSizeCheckBox.Checked;
    }

    #endregion Event handling

    #region IDisposable Members

    /// <summary>
    /// Releases the designer container when disposing explicitly, then lets the base class release
    /// the control itself.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #endregion IDisposable Members

    #region help

    /// <summary>
    /// Passes the page and the given tab or control to the UI's help setup. When no control is
    /// given, it uses the page-only overload.
    /// </summary>
    private void ActivateHelpTopic(Control ctrl)
    {
      if (ctrl != null)
      {
        OptionsForm.scanToPDFCore.ScanToPDFUI.InitialiseHelpTopics(this, ctrl);
      }
      else
      {
        OptionsForm.scanToPDFCore.ScanToPDFUI.InitialiseHelpTopics(this);
      }
    }

    #endregion help

    #region Windows Form Designer generated code

    /// <summary>
    /// Designer-generated layout that creates and positions every control, sets the slider range to
    /// -1..100, and hides the embed-info, linearised and resolution controls. It also wires the
    /// tab, password, slider and resolution event handlers. Changes here should keep those handler
    /// hookups, since the enabled states and value label rely on them after LoadData.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.PDFPropertiesTabControl = new System.Windows.Forms.TabControl();
      this.docInfoTabPage = new System.Windows.Forms.TabPage();
      this.embedInfoCheckBox = new System.Windows.Forms.CheckBox();
      this.keywordsTextBox = new ExpressionEditBox(this.components);
      this.subjectTextBox = new ExpressionEditBox(this.components);
      this.titleTextBox = new ExpressionEditBox(this.components);
      this.authorTextBox = new ExpressionEditBox(this.components);
      this.labelKeywords = new System.Windows.Forms.Label();
      this.labelSubject = new System.Windows.Forms.Label();
      this.labelTitle = new System.Windows.Forms.Label();
      this.labelAuthor = new System.Windows.Forms.Label();
      this.docSecurityTabPage = new System.Windows.Forms.TabPage();
      this.userPasswordTextBox = new System.Windows.Forms.TextBox();
      this.labelUserPassword = new System.Windows.Forms.Label();
      this.passwordProtectCheckBox = new System.Windows.Forms.CheckBox();
      this.masterPasswordTextBox = new System.Windows.Forms.TextBox();
      this.labelMasterPassword = new System.Windows.Forms.Label();
      this.docRestrictions = new System.Windows.Forms.TabPage();
      this.allowAccessibilityExtractContentCheckBox = new System.Windows.Forms.CheckBox();
      this.allowDocumentAssemblyCheckBox = new System.Windows.Forms.CheckBox();
      this.allowExtractContentCheckBox = new System.Windows.Forms.CheckBox();
      this.allowModifyDocumentCheckBox = new System.Windows.Forms.CheckBox();
      this.allowPrintCheckBox = new System.Windows.Forms.CheckBox();
      this.allowFullQualityPrintCheckBox = new System.Windows.Forms.CheckBox();
      this.allowInteractiveEditCheckBox = new System.Windows.Forms.CheckBox();
      this.viewerPrefTabPage = new System.Windows.Forms.TabPage();
      this.hideWindowUICheckBox = new System.Windows.Forms.CheckBox();
      this.hideToolbarCheckBox = new System.Windows.Forms.CheckBox();
      this.hideMenubarCheckBox = new System.Windows.Forms.CheckBox();
      this.fitWindowCheckBox = new System.Windows.Forms.CheckBox();
      this.centerWindowCheckBox = new System.Windows.Forms.CheckBox();
      this.displayModeComboBox = new System.Windows.Forms.ComboBox();
      this.labelDisplayMode = new System.Windows.Forms.Label();
      this.pageLayoutComboBox = new System.Windows.Forms.ComboBox();
      this.labelPageLayout = new System.Windows.Forms.Label();
      this.formatTabPage = new System.Windows.Forms.TabPage();
      this.pdfAWarning = new System.Windows.Forms.Label();
      this.reduceImageSizeCheckBox = new System.Windows.Forms.CheckBox();
      this.maxResolutionComboBox = new System.Windows.Forms.ComboBox();
      this.labelQuality = new System.Windows.Forms.Label();
      this.labelComp = new System.Windows.Forms.Label();
      this.labelQualHigh = new System.Windows.Forms.Label();
      this.labelQualLow = new System.Windows.Forms.Label();
      this.labelCompValue = new System.Windows.Forms.Label();
      this.labelCompLow = new System.Windows.Forms.Label();
      this.labelCompHigh = new System.Windows.Forms.Label();
      this.jpgCompressionTrackBar = new System.Windows.Forms.TrackBar();
      this.labelJpegQuality = new System.Windows.Forms.Label();
      this.pdfSaveFormatComboBox = new System.Windows.Forms.ComboBox();
      this.pdfSaveFormatLabel = new System.Windows.Forms.Label();
      this.pdfVersionComboBox = new System.Windows.Forms.ComboBox();
      this.pdfVersionLabel = new System.Windows.Forms.Label();
      this.linearisedCheckBox = new System.Windows.Forms.CheckBox();
      this.PDFPropertiesTabControl.SuspendLayout();
      this.docInfoTabPage.SuspendLayout();
      this.docSecurityTabPage.SuspendLayout();
      this.docRestrictions.SuspendLayout();
      this.viewerPrefTabPage.SuspendLayout();
      this.formatTabPage.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.jpgCompressionTrackBar)).BeginInit();
      this.SuspendLayout();
      // 
      // PDFPropertiesTabControl
      // 
      this.PDFPropertiesTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.PDFPropertiesTabControl.Controls.Add(this.docInfoTabPage);
      this.PDFPropertiesTabControl.Controls.Add(this.docSecurityTabPage);
      this.PDFPropertiesTabControl.Controls.Add(this.docRestrictions);
      this.PDFPropertiesTabControl.Controls.Add(this.viewerPrefTabPage);
      this.PDFPropertiesTabControl.Controls.Add(this.formatTabPage);
      this.PDFPropertiesTabControl.Location = new System.Drawing.Point(0, 0);
      this.PDFPropertiesTabControl.Margin = new System.Windows.Forms.Padding(6);
      this.PDFPropertiesTabControl.Name = "PDFPropertiesTabControl";
      this.PDFPropertiesTabControl.SelectedIndex = 0;
      this.PDFPropertiesTabControl.Size = new System.Drawing.Size(1062, 526);
      this.PDFPropertiesTabControl.TabIndex = 0;
      this.PDFPropertiesTabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.PDFPropertiesTabControl_Selected);
      // 
      // docInfoTabPage
      // 
      this.docInfoTabPage.BackColor = System.Drawing.Color.Transparent;
      this.docInfoTabPage.Controls.Add(this.embedInfoCheckBox);
      this.docInfoTabPage.Controls.Add(this.keywordsTextBox);
      this.docInfoTabPage.Controls.Add(this.subjectTextBox);
      this.docInfoTabPage.Controls.Add(this.titleTextBox);
      this.docInfoTabPage.Controls.Add(this.authorTextBox);
      this.docInfoTabPage.Controls.Add(this.labelKeywords);
      this.docInfoTabPage.Controls.Add(this.labelSubject);
      this.docInfoTabPage.Controls.Add(this.labelTitle);
      this.docInfoTabPage.Controls.Add(this.labelAuthor);
      this.docInfoTabPage.Location = new System.Drawing.Point(4, 33);
      this.docInfoTabPage.Margin = new System.Windows.Forms.Padding(6);
      this.docInfoTabPage.Name = "docInfoTabPage";
      this.docInfoTabPage.Padding = new System.Windows.Forms.Padding(6);
      this.docInfoTabPage.Size = new System.Drawing.Size(1054, 489);
      this.docInfoTabPage.TabIndex = 0;
      this.docInfoTabPage.Text = "Description";
      // 
      // embedInfoCheckBox
      // 
      this.embedInfoCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.embedInfoCheckBox.Location = new System.Drawing.Point(284, 432);
      this.embedInfoCheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.embedInfoCheckBox.Name = "embedInfoCheckBox";
      this.embedInfoCheckBox.Size = new System.Drawing.Size(733, 44);
      this.embedInfoCheckBox.TabIndex = 5;
      this.embedInfoCheckBox.Visible = false;
      // 
      // keywordsTextBox
      // 
      this.keywordsTextBox.AcceptReturns = false;
      this.keywordsTextBox.AcceptTabs = false;
      this.keywordsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.keywordsTextBox.BackColor = System.Drawing.SystemColors.Window;
      this.keywordsTextBox.BorderStyle = QWhale.Common.EditBorderStyle.Fixed3D;
      this.keywordsTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
      this.keywordsTextBox.Font = new System.Drawing.Font("Courier New", 10F);
      this.keywordsTextBox.Location = new System.Drawing.Point(284, 196);
      this.keywordsTextBox.Margin = new System.Windows.Forms.Padding(6);
      this.keywordsTextBox.Name = "keywordsTextBox";
      this.keywordsTextBox.SearchGlobal = false;
      this.keywordsTextBox.SingleLineMode = true;
      this.keywordsTextBox.Size = new System.Drawing.Size(746, 224);
      this.keywordsTextBox.TabIndex = 4;
      this.keywordsTextBox.Text = "";
      // 
      // subjectTextBox
      // 
      this.subjectTextBox.AcceptReturns = false;
      this.subjectTextBox.AcceptTabs = false;
      this.subjectTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.subjectTextBox.BackColor = System.Drawing.SystemColors.Window;
      this.subjectTextBox.BorderStyle = QWhale.Common.EditBorderStyle.Fixed3D;
      this.subjectTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
      this.subjectTextBox.Font = new System.Drawing.Font("Courier New", 10F);
      this.subjectTextBox.Location = new System.Drawing.Point(284, 136);
      this.subjectTextBox.Margin = new System.Windows.Forms.Padding(6);
      this.subjectTextBox.Name = "subjectTextBox";
      this.subjectTextBox.SearchGlobal = false;
      this.subjectTextBox.SingleLineMode = true;
      this.subjectTextBox.Size = new System.Drawing.Size(746, 36);
      this.subjectTextBox.TabIndex = 3;
      this.subjectTextBox.Text = "";
      // 
      // titleTextBox
      // 
      this.titleTextBox.AcceptReturns = false;
      this.titleTextBox.AcceptTabs = false;
      this.titleTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.titleTextBox.BackColor = System.Drawing.SystemColors.Window;
      this.titleTextBox.BorderStyle = QWhale.Common.EditBorderStyle.Fixed3D;
      this.titleTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
      this.titleTextBox.Font = new System.Drawing.Font("Courier New", 10F);
      this.titleTextBox.Location = new System.Drawing.Point(284, 18);
      this.titleTextBox.Margin = new System.Windows.Forms.Padding(6);
      this.titleTextBox.Name = "titleTextBox";
      this.titleTextBox.SearchGlobal = false;
      this.titleTextBox.SingleLineMode = true;
      this.titleTextBox.Size = new System.Drawing.Size(746, 36);
      this.titleTextBox.TabIndex = 1;
      this.titleTextBox.Text = "";
      // 
      // authorTextBox
      // 
      this.authorTextBox.AcceptReturns = false;
      this.authorTextBox.AcceptTabs = false;
      this.authorTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.authorTextBox.BackColor = System.Drawing.SystemColors.Window;
      this.authorTextBox.BorderStyle = QWhale.Common.EditBorderStyle.Fixed3D;
      this.authorTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
      this.authorTextBox.Font = new System.Drawing.Font("Courier New", 10F);
      this.authorTextBox.Location = new System.Drawing.Point(284, 78);
      this.authorTextBox.Margin = new System.Windows.Forms.Padding(6);
      this.authorTextBox.Name = "authorTextBox";
      this.authorTextBox.SearchGlobal = false;
      this.authorTextBox.SingleLineMode = true;
      this.authorTextBox.Size = new System.Drawing.Size(746, 36);
      this.authorTextBox.TabIndex = 2;
      this.authorTextBox.Text = "";
      // 
      // labelKeywords
      // 
      this.labelKeywords.Location = new System.Drawing.Point(6, 196);
      this.labelKeywords.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelKeywords.Name = "labelKeywords";
      this.labelKeywords.Size = new System.Drawing.Size(264, 42);
      this.labelKeywords.TabIndex = 12;
      // 
      // labelSubject
      // 
      this.labelSubject.Location = new System.Drawing.Point(6, 136);
      this.labelSubject.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelSubject.Name = "labelSubject";
      this.labelSubject.Size = new System.Drawing.Size(264, 42);
      this.labelSubject.TabIndex = 9;
      // 
      // labelTitle
      // 
      this.labelTitle.Location = new System.Drawing.Point(6, 18);
      this.labelTitle.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new System.Drawing.Size(264, 42);
      this.labelTitle.TabIndex = 8;
      // 
      // labelAuthor
      // 
      this.labelAuthor.Location = new System.Drawing.Point(9, 78);
      this.labelAuthor.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelAuthor.Name = "labelAuthor";
      this.labelAuthor.Size = new System.Drawing.Size(264, 42);
      this.labelAuthor.TabIndex = 6;
      // 
      // docSecurityTabPage
      // 
      this.docSecurityTabPage.BackColor = System.Drawing.Color.Transparent;
      this.docSecurityTabPage.Controls.Add(this.userPasswordTextBox);
      this.docSecurityTabPage.Controls.Add(this.labelUserPassword);
      this.docSecurityTabPage.Controls.Add(this.passwordProtectCheckBox);
      this.docSecurityTabPage.Controls.Add(this.masterPasswordTextBox);
      this.docSecurityTabPage.Controls.Add(this.labelMasterPassword);
      this.docSecurityTabPage.Location = new System.Drawing.Point(4, 33);
      this.docSecurityTabPage.Margin = new System.Windows.Forms.Padding(6);
      this.docSecurityTabPage.Name = "docSecurityTabPage";
      this.docSecurityTabPage.Padding = new System.Windows.Forms.Padding(6);
      this.docSecurityTabPage.Size = new System.Drawing.Size(1054, 489);
      this.docSecurityTabPage.TabIndex = 1;
      this.docSecurityTabPage.Text = "Security";
      // 
      // userPasswordTextBox
      // 
      this.userPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.userPasswordTextBox.Location = new System.Drawing.Point(407, 64);
      this.userPasswordTextBox.Margin = new System.Windows.Forms.Padding(6);
      this.userPasswordTextBox.Name = "userPasswordTextBox";
      this.userPasswordTextBox.Size = new System.Drawing.Size(613, 29);
      this.userPasswordTextBox.TabIndex = 7;
      // 
      // labelUserPassword
      // 
      this.labelUserPassword.Location = new System.Drawing.Point(15, 64);
      this.labelUserPassword.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelUserPassword.Name = "labelUserPassword";
      this.labelUserPassword.Size = new System.Drawing.Size(381, 42);
      this.labelUserPassword.TabIndex = 23;
      // 
      // passwordProtectCheckBox
      // 
      this.passwordProtectCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.passwordProtectCheckBox.Location = new System.Drawing.Point(17, 14);
      this.passwordProtectCheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.passwordProtectCheckBox.Name = "passwordProtectCheckBox";
      this.passwordProtectCheckBox.Size = new System.Drawing.Size(1012, 44);
      this.passwordProtectCheckBox.TabIndex = 6;
      this.passwordProtectCheckBox.CheckedChanged += new System.EventHandler(this.passwordProtectCheckBox_CheckedChanged);
      // 
      // masterPasswordTextBox
      // 
      this.masterPasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.masterPasswordTextBox.Location = new System.Drawing.Point(407, 114);
      this.masterPasswordTextBox.Margin = new System.Windows.Forms.Padding(6);
      this.masterPasswordTextBox.Name = "masterPasswordTextBox";
      this.masterPasswordTextBox.Size = new System.Drawing.Size(613, 29);
      this.masterPasswordTextBox.TabIndex = 8;
      // 
      // labelMasterPassword
      // 
      this.labelMasterPassword.Location = new System.Drawing.Point(11, 114);
      this.labelMasterPassword.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelMasterPassword.Name = "labelMasterPassword";
      this.labelMasterPassword.Size = new System.Drawing.Size(396, 42);
      this.labelMasterPassword.TabIndex = 18;
      // 
      // docRestrictions
      // 
      this.docRestrictions.BackColor = System.Drawing.Color.Transparent;
      this.docRestrictions.Controls.Add(this.allowAccessibilityExtractContentCheckBox);
      this.docRestrictions.Controls.Add(this.allowDocumentAssemblyCheckBox);
      this.docRestrictions.Controls.Add(this.allowExtractContentCheckBox);
      this.docRestrictions.Controls.Add(this.allowModifyDocumentCheckBox);
      this.docRestrictions.Controls.Add(this.allowPrintCheckBox);
      this.docRestrictions.Controls.Add(this.allowFullQualityPrintCheckBox);
      this.docRestrictions.Controls.Add(this.allowInteractiveEditCheckBox);
      this.docRestrictions.Location = new System.Drawing.Point(4, 33);
      this.docRestrictions.Margin = new System.Windows.Forms.Padding(6);
      this.docRestrictions.Name = "docRestrictions";
      this.docRestrictions.Size = new System.Drawing.Size(1054, 489);
      this.docRestrictions.TabIndex = 4;
      this.docRestrictions.Text = "Document Restrictions";
      // 
      // allowAccessibilityExtractContentCheckBox
      // 
      this.allowAccessibilityExtractContentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.allowAccessibilityExtractContentCheckBox.Location = new System.Drawing.Point(15, 262);
      this.allowAccessibilityExtractContentCheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.allowAccessibilityExtractContentCheckBox.Name = "allowAccessibilityExtractContentCheckBox";
      this.allowAccessibilityExtractContentCheckBox.Size = new System.Drawing.Size(1012, 44);
      this.allowAccessibilityExtractContentCheckBox.TabIndex = 13;
      // 
      // allowDocumentAssemblyCheckBox
      // 
      this.allowDocumentAssemblyCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.allowDocumentAssemblyCheckBox.Location = new System.Drawing.Point(15, 144);
      this.allowDocumentAssemblyCheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.allowDocumentAssemblyCheckBox.Name = "allowDocumentAssemblyCheckBox";
      this.allowDocumentAssemblyCheckBox.Size = new System.Drawing.Size(1012, 44);
      this.allowDocumentAssemblyCheckBox.TabIndex = 11;
      // 
      // allowExtractContentCheckBox
      // 
      this.allowExtractContentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.allowExtractContentCheckBox.Location = new System.Drawing.Point(15, 204);
      this.allowExtractContentCheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.allowExtractContentCheckBox.Name = "allowExtractContentCheckBox";
      this.allowExtractContentCheckBox.Size = new System.Drawing.Size(1012, 44);
      this.allowExtractContentCheckBox.TabIndex = 12;
      // 
      // allowModifyDocumentCheckBox
      // 
      this.allowModifyDocumentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.allowModifyDocumentCheckBox.Location = new System.Drawing.Point(15, 322);
      this.allowModifyDocumentCheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.allowModifyDocumentCheckBox.Name = "allowModifyDocumentCheckBox";
      this.allowModifyDocumentCheckBox.Size = new System.Drawing.Size(1012, 44);
      this.allowModifyDocumentCheckBox.TabIndex = 14;
      // 
      // allowPrintCheckBox
      // 
      this.allowPrintCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.allowPrintCheckBox.Location = new System.Drawing.Point(15, 26);
      this.allowPrintCheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.allowPrintCheckBox.Name = "allowPrintCheckBox";
      this.allowPrintCheckBox.Size = new System.Drawing.Size(1012, 44);
      this.allowPrintCheckBox.TabIndex = 9;
      // 
      // allowFullQualityPrintCheckBox
      // 
      this.allowFullQualityPrintCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.allowFullQualityPrintCheckBox.Location = new System.Drawing.Point(15, 84);
      this.allowFullQualityPrintCheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.allowFullQualityPrintCheckBox.Name = "allowFullQualityPrintCheckBox";
      this.allowFullQualityPrintCheckBox.Size = new System.Drawing.Size(1012, 44);
      this.allowFullQualityPrintCheckBox.TabIndex = 10;
      // 
      // allowInteractiveEditCheckBox
      // 
      this.allowInteractiveEditCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.allowInteractiveEditCheckBox.Location = new System.Drawing.Point(15, 380);
      this.allowInteractiveEditCheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.allowInteractiveEditCheckBox.Name = "allowInteractiveEditCheckBox";
      this.allowInteractiveEditCheckBox.Size = new System.Drawing.Size(1012, 44);
      this.allowInteractiveEditCheckBox.TabIndex = 15;
      // 
      // viewerPrefTabPage
      // 
      this.viewerPrefTabPage.BackColor = System.Drawing.Color.Transparent;
      this.viewerPrefTabPage.Controls.Add(this.hideWindowUICheckBox);
      this.viewerPrefTabPage.Controls.Add(this.hideToolbarCheckBox);
      this.viewerPrefTabPage.Controls.Add(this.hideMenubarCheckBox);
      this.viewerPrefTabPage.Controls.Add(this.fitWindowCheckBox);
      this.viewerPrefTabPage.Controls.Add(this.centerWindowCheckBox);
      this.viewerPrefTabPage.Controls.Add(this.displayModeComboBox);
      this.viewerPrefTabPage.Controls.Add(this.labelDisplayMode);
      this.viewerPrefTabPage.Controls.Add(this.pageLayoutComboBox);
      this.viewerPrefTabPage.Controls.Add(this.labelPageLayout);
      this.viewerPrefTabPage.Location = new System.Drawing.Point(4, 33);
      this.viewerPrefTabPage.Margin = new System.Windows.Forms.Padding(6);
      this.viewerPrefTabPage.Name = "viewerPrefTabPage";
      this.viewerPrefTabPage.Size = new System.Drawing.Size(1054, 489);
      this.viewerPrefTabPage.TabIndex = 2;
      this.viewerPrefTabPage.Text = "Viewer";
      // 
      // hideWindowUICheckBox
      // 
      this.hideWindowUICheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.hideWindowUICheckBox.Location = new System.Drawing.Point(15, 386);
      this.hideWindowUICheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.hideWindowUICheckBox.Name = "hideWindowUICheckBox";
      this.hideWindowUICheckBox.Size = new System.Drawing.Size(1012, 42);
      this.hideWindowUICheckBox.TabIndex = 22;
      // 
      // hideToolbarCheckBox
      // 
      this.hideToolbarCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.hideToolbarCheckBox.Location = new System.Drawing.Point(15, 326);
      this.hideToolbarCheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.hideToolbarCheckBox.Name = "hideToolbarCheckBox";
      this.hideToolbarCheckBox.Size = new System.Drawing.Size(1012, 44);
      this.hideToolbarCheckBox.TabIndex = 21;
      // 
      // hideMenubarCheckBox
      // 
      this.hideMenubarCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.hideMenubarCheckBox.Location = new System.Drawing.Point(15, 268);
      this.hideMenubarCheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.hideMenubarCheckBox.Name = "hideMenubarCheckBox";
      this.hideMenubarCheckBox.Size = new System.Drawing.Size(1012, 44);
      this.hideMenubarCheckBox.TabIndex = 20;
      // 
      // fitWindowCheckBox
      // 
      this.fitWindowCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.fitWindowCheckBox.Location = new System.Drawing.Point(15, 150);
      this.fitWindowCheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.fitWindowCheckBox.Name = "fitWindowCheckBox";
      this.fitWindowCheckBox.Size = new System.Drawing.Size(1012, 44);
      this.fitWindowCheckBox.TabIndex = 18;
      // 
      // centerWindowCheckBox
      // 
      this.centerWindowCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.centerWindowCheckBox.Location = new System.Drawing.Point(15, 208);
      this.centerWindowCheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.centerWindowCheckBox.Name = "centerWindowCheckBox";
      this.centerWindowCheckBox.Size = new System.Drawing.Size(1012, 44);
      this.centerWindowCheckBox.TabIndex = 19;
      // 
      // displayModeComboBox
      // 
      this.displayModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.displayModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.displayModeComboBox.DropDownWidth = 560;
      this.displayModeComboBox.Location = new System.Drawing.Point(260, 20);
      this.displayModeComboBox.Margin = new System.Windows.Forms.Padding(6);
      this.displayModeComboBox.Name = "displayModeComboBox";
      this.displayModeComboBox.Size = new System.Drawing.Size(759, 32);
      this.displayModeComboBox.TabIndex = 16;
      // 
      // labelDisplayMode
      // 
      this.labelDisplayMode.Location = new System.Drawing.Point(9, 20);
      this.labelDisplayMode.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelDisplayMode.Name = "labelDisplayMode";
      this.labelDisplayMode.Size = new System.Drawing.Size(249, 42);
      this.labelDisplayMode.TabIndex = 10;
      // 
      // pageLayoutComboBox
      // 
      this.pageLayoutComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pageLayoutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.pageLayoutComboBox.DropDownWidth = 560;
      this.pageLayoutComboBox.Location = new System.Drawing.Point(260, 84);
      this.pageLayoutComboBox.Margin = new System.Windows.Forms.Padding(6);
      this.pageLayoutComboBox.Name = "pageLayoutComboBox";
      this.pageLayoutComboBox.Size = new System.Drawing.Size(759, 32);
      this.pageLayoutComboBox.TabIndex = 17;
      // 
      // labelPageLayout
      // 
      this.labelPageLayout.Location = new System.Drawing.Point(9, 84);
      this.labelPageLayout.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelPageLayout.Name = "labelPageLayout";
      this.labelPageLayout.Size = new System.Drawing.Size(249, 42);
      this.labelPageLayout.TabIndex = 8;
      // 
      // formatTabPage
      // 
      this.formatTabPage.BackColor = System.Drawing.Color.Transparent;
      this.formatTabPage.Controls.Add(this.pdfAWarning);
      this.formatTabPage.Controls.Add(this.reduceImageSizeCheckBox);
      this.formatTabPage.Controls.Add(this.maxResolutionComboBox);
      this.formatTabPage.Controls.Add(this.labelQuality);
      this.formatTabPage.Controls.Add(this.labelComp);
      this.formatTabPage.Controls.Add(this.labelQualHigh);
      this.formatTabPage.Controls.Add(this.labelQualLow);
      this.formatTabPage.Controls.Add(this.labelCompValue);
      this.formatTabPage.Controls.Add(this.labelCompLow);
      this.formatTabPage.Controls.Add(this.labelCompHigh);
      this.formatTabPage.Controls.Add(this.jpgCompressionTrackBar);
      this.formatTabPage.Controls.Add(this.labelJpegQuality);
      this.formatTabPage.Controls.Add(this.pdfSaveFormatComboBox);
      this.formatTabPage.Controls.Add(this.pdfSaveFormatLabel);
      this.formatTabPage.Controls.Add(this.pdfVersionComboBox);
      this.formatTabPage.Controls.Add(this.pdfVersionLabel);
      this.formatTabPage.Controls.Add(this.linearisedCheckBox);
      this.formatTabPage.Location = new System.Drawing.Point(4, 33);
      this.formatTabPage.Margin = new System.Windows.Forms.Padding(6);
      this.formatTabPage.Name = "formatTabPage";
      this.formatTabPage.Size = new System.Drawing.Size(1054, 489);
      this.formatTabPage.TabIndex = 3;
      this.formatTabPage.Text = "Format";
      // 
      // pdfAWarning
      // 
      this.pdfAWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pdfAWarning.Location = new System.Drawing.Point(609, 93);
      this.pdfAWarning.Name = "pdfAWarning";
      this.pdfAWarning.Size = new System.Drawing.Size(428, 58);
      this.pdfAWarning.TabIndex = 32;
      // 
      // reduceImageSizeCheckBox
      // 
      this.reduceImageSizeCheckBox.AutoSize = true;
      this.reduceImageSizeCheckBox.Enabled = false;
      this.reduceImageSizeCheckBox.Location = new System.Drawing.Point(26, 392);
      this.reduceImageSizeCheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.reduceImageSizeCheckBox.Name = "reduceImageSizeCheckBox";
      this.reduceImageSizeCheckBox.Size = new System.Drawing.Size(22, 21);
      this.reduceImageSizeCheckBox.TabIndex = 30;
      this.reduceImageSizeCheckBox.UseVisualStyleBackColor = true;
      this.reduceImageSizeCheckBox.Visible = false;
      this.reduceImageSizeCheckBox.CheckedChanged += new System.EventHandler(this.reduceImageSizeCheckBox_CheckedChanged);
      // 
      // maxResolutionComboBox
      // 
      this.maxResolutionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.maxResolutionComboBox.Enabled = false;
      this.maxResolutionComboBox.FormattingEnabled = true;
      this.maxResolutionComboBox.Location = new System.Drawing.Point(691, 386);
      this.maxResolutionComboBox.Margin = new System.Windows.Forms.Padding(6);
      this.maxResolutionComboBox.Name = "maxResolutionComboBox";
      this.maxResolutionComboBox.Size = new System.Drawing.Size(219, 32);
      this.maxResolutionComboBox.TabIndex = 31;
      this.maxResolutionComboBox.Visible = false;
      // 
      // labelQuality
      // 
      this.labelQuality.Location = new System.Drawing.Point(374, 176);
      this.labelQuality.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelQuality.Name = "labelQuality";
      this.labelQuality.Size = new System.Drawing.Size(150, 40);
      this.labelQuality.TabIndex = 31;
      this.labelQuality.TextAlign = System.Drawing.ContentAlignment.BottomRight;
      // 
      // labelComp
      // 
      this.labelComp.Location = new System.Drawing.Point(374, 294);
      this.labelComp.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelComp.Name = "labelComp";
      this.labelComp.Size = new System.Drawing.Size(150, 40);
      this.labelComp.TabIndex = 30;
      this.labelComp.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // labelQualHigh
      // 
      this.labelQualHigh.Location = new System.Drawing.Point(543, 176);
      this.labelQualHigh.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelQualHigh.Name = "labelQualHigh";
      this.labelQualHigh.Size = new System.Drawing.Size(138, 40);
      this.labelQualHigh.TabIndex = 29;
      this.labelQualHigh.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      // 
      // labelQualLow
      // 
      this.labelQualLow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.labelQualLow.Location = new System.Drawing.Point(871, 176);
      this.labelQualLow.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelQualLow.Name = "labelQualLow";
      this.labelQualLow.Size = new System.Drawing.Size(138, 40);
      this.labelQualLow.TabIndex = 28;
      this.labelQualLow.TextAlign = System.Drawing.ContentAlignment.BottomRight;
      // 
      // labelCompValue
      // 
      this.labelCompValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.labelCompValue.Location = new System.Drawing.Point(680, 292);
      this.labelCompValue.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelCompValue.Name = "labelCompValue";
      this.labelCompValue.Size = new System.Drawing.Size(191, 88);
      this.labelCompValue.TabIndex = 27;
      this.labelCompValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // labelCompLow
      // 
      this.labelCompLow.Location = new System.Drawing.Point(543, 294);
      this.labelCompLow.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelCompLow.Name = "labelCompLow";
      this.labelCompLow.Size = new System.Drawing.Size(138, 40);
      this.labelCompLow.TabIndex = 26;
      // 
      // labelCompHigh
      // 
      this.labelCompHigh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.labelCompHigh.Location = new System.Drawing.Point(871, 294);
      this.labelCompHigh.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelCompHigh.Name = "labelCompHigh";
      this.labelCompHigh.Size = new System.Drawing.Size(138, 40);
      this.labelCompHigh.TabIndex = 25;
      this.labelCompHigh.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // jpgCompressionTrackBar
      // 
      this.jpgCompressionTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.jpgCompressionTrackBar.Location = new System.Drawing.Point(530, 214);
      this.jpgCompressionTrackBar.Margin = new System.Windows.Forms.Padding(6);
      this.jpgCompressionTrackBar.Maximum = 100;
      this.jpgCompressionTrackBar.Minimum = -1;
      this.jpgCompressionTrackBar.Name = "jpgCompressionTrackBar";
      this.jpgCompressionTrackBar.Size = new System.Drawing.Size(497, 80);
      this.jpgCompressionTrackBar.TabIndex = 26;
      this.jpgCompressionTrackBar.TickFrequency = 10;
      this.jpgCompressionTrackBar.ValueChanged += new System.EventHandler(this.jpgCompressionTrackBar_ValueChanged);
      // 
      // labelJpegQuality
      // 
      this.labelJpegQuality.Location = new System.Drawing.Point(20, 222);
      this.labelJpegQuality.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.labelJpegQuality.Name = "labelJpegQuality";
      this.labelJpegQuality.Size = new System.Drawing.Size(499, 42);
      this.labelJpegQuality.TabIndex = 23;
      // 
      // pdfSaveFormatComboBox
      // 
      this.pdfSaveFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.pdfSaveFormatComboBox.Location = new System.Drawing.Point(255, 92);
      this.pdfSaveFormatComboBox.Margin = new System.Windows.Forms.Padding(6);
      this.pdfSaveFormatComboBox.Name = "pdfSaveFormatComboBox";
      this.pdfSaveFormatComboBox.Size = new System.Drawing.Size(345, 32);
      this.pdfSaveFormatComboBox.TabIndex = 24;
      // 
      // pdfSaveFormatLabel
      // 
      this.pdfSaveFormatLabel.Location = new System.Drawing.Point(11, 92);
      this.pdfSaveFormatLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.pdfSaveFormatLabel.Name = "pdfSaveFormatLabel";
      this.pdfSaveFormatLabel.Size = new System.Drawing.Size(233, 42);
      this.pdfSaveFormatLabel.TabIndex = 21;
      this.pdfSaveFormatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // pdfVersionComboBox
      // 
      this.pdfVersionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.pdfVersionComboBox.Location = new System.Drawing.Point(255, 28);
      this.pdfVersionComboBox.Margin = new System.Windows.Forms.Padding(6);
      this.pdfVersionComboBox.Name = "pdfVersionComboBox";
      this.pdfVersionComboBox.Size = new System.Drawing.Size(345, 32);
      this.pdfVersionComboBox.TabIndex = 23;
      // 
      // pdfVersionLabel
      // 
      this.pdfVersionLabel.Location = new System.Drawing.Point(11, 28);
      this.pdfVersionLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.pdfVersionLabel.Name = "pdfVersionLabel";
      this.pdfVersionLabel.Size = new System.Drawing.Size(233, 42);
      this.pdfVersionLabel.TabIndex = 21;
      this.pdfVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // linearisedCheckBox
      // 
      this.linearisedCheckBox.Location = new System.Drawing.Point(15, 146);
      this.linearisedCheckBox.Margin = new System.Windows.Forms.Padding(6);
      this.linearisedCheckBox.Name = "linearisedCheckBox";
      this.linearisedCheckBox.Size = new System.Drawing.Size(1012, 42);
      this.linearisedCheckBox.TabIndex = 25;
      this.linearisedCheckBox.Visible = false;
      // 
      // PagePDF
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.PDFPropertiesTabControl);
      this.Margin = new System.Windows.Forms.Padding(6);
      this.Name = "PagePDF";
      this.Size = new System.Drawing.Size(1067, 532);
      this.PDFPropertiesTabControl.ResumeLayout(false);
      this.docInfoTabPage.ResumeLayout(false);
      this.docSecurityTabPage.ResumeLayout(false);
      this.docSecurityTabPage.PerformLayout();
      this.docRestrictions.ResumeLayout(false);
      this.viewerPrefTabPage.ResumeLayout(false);
      this.formatTabPage.ResumeLayout(false);
      this.formatTabPage.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.jpgCompressionTrackBar)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion Windows Form Designer generated code
  }
}
