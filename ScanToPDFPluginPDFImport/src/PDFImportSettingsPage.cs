/*
 * Moves plugin settings between editedSettings and the page's controls. LoadData copies the stored
 * values into the controls, and FlushData writes the control states back into the same object.
 * LoadLanguageDependentResources fills in the control texts. It also rebuilds the
 * content-preservation combo from a dictionary that maps each ContentPreservation value to its
 * display text. FlushData casts the combo's SelectedValue, so one of the other two methods must
 * have filled and selected the combo first.
 */
using ScanToPDF.UI;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.PDFImport
{
    public partial class PDFImportSettingsPage : PluginPropertyPageBase<PDFImportSettings, PlugInMain>
    {
        /// <summary>
        /// Maps each ContentPreservation value to the text shown in the combo. Its keys never
        /// change; only their texts are replaced.
        /// </summary>
        private IDictionary<ContentPreservation, string> contentPreservationValueDictionary;

        public PDFImportSettingsPage(PlugInMain plugInMain) :
            base(plugInMain)
        {
            try
            {
                InitializeComponent();
            }
            catch
            { }

            // All three keys start with empty texts, so the combo lists every value even before
            // any localiser is applied.
            this.contentPreservationValueDictionary =
                new Dictionary<ContentPreservation, string>()
                {
                    { ContentPreservation.None, string.Empty },
                    { ContentPreservation.ContentWithoutAnnotations, string.Empty },
                    { ContentPreservation.EntireContent, string.Empty }
                };
        }

        public override void LoadLanguageDependentResources(Vallator.Core.Localisation.ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);

            // With a null localiser, the texts are left unchanged and the combo is not rebuilt
            // here.
            if (localiser != null)
            {
                this.PDFImportGroupBox.Text = localiser.ResourceString("PDFImport.Group.Text");
                this.labelResolution.Text = localiser.ResourceString("PDFImport.RenderResolution.Text");
                this.colourRender.Text = localiser.ResourceString("PDFImport.ColourRenderOption.Text");
                this.grayscaleRender.Text = localiser.ResourceString("PDFImport.GrayscaleRenderOption.Text");
                this.monochromeRender.Text = localiser.ResourceString("PDFImport.MonochromeRenderOption.Text");
                this.collectTextDataCheckBox.Text = localiser.ResourceString("PDFImport.CollectTextData.Text");
                this.doNotAlwaysRenderCheckBox.Text = localiser.ResourceString("PDFImport.DoNotAlwaysRender.Text");
                this.contentPreservationLabel.Text = localiser.ResourceString("PDFImport.ContentPreservation.Text");
                this.contentPreservationValueDictionary[ContentPreservation.None] = localiser.ResourceString("PDFImport.ContentPreservation.None");
                this.contentPreservationValueDictionary[ContentPreservation.ContentWithoutAnnotations] = localiser.ResourceString("PDFImport.ContentPreservation.ContentWithoutAnnotations");
                this.contentPreservationValueDictionary[ContentPreservation.EntireContent] = localiser.ResourceString("PDFImport.ContentPreservation.EntireContent");
                // Reloading the combo replaces its items, so the current choice is read first and
                // passed back in. If nothing is selected yet, None is used.
                ContentPreservation lastSelectedConservation = ContentPreservation.None;
                if (this.contentPreservationComboBox.SelectedValue != null)
                {
                    lastSelectedConservation = (ContentPreservation)this.contentPreservationComboBox.SelectedValue;
                }
                WinformsHelper.LoadListControl(this.contentPreservationComboBox, this.contentPreservationValueDictionary, lastSelectedConservation, false);
            }
        }

        public override void LoadData()
        {
            base.LoadData();

            // The stored float becomes a decimal. A value outside the control's Minimum to Maximum
            // range makes this setter throw ArgumentOutOfRangeException.
            RenderResolutionUpDown.Value = (decimal)editedSettings.RenderResolution;
            // RGB, and any value not listed here, selects the colour option.
            switch (editedSettings.RenderType)
            {
                case RenderType.Grayscale:
                    grayscaleRender.Checked = true;
                    break;

                case RenderType.Monochrome:
                    monochromeRender.Checked = true;
                    break;

                default:
                    colourRender.Checked = true;
                    break;
            }

            // Grayscale is offered only when the GhostScript or MuPDF flag is set. For example,
            // PDF4Net|MuPDF (0x9) enables it, while PDF4Net alone (0x1) does not. A loaded
            // grayscale choice stays checked even when the button is disabled.
            grayscaleRender.Enabled = plugInMain.AvailableEngines.HasFlag(RenderingEngine.GhostScript) || plugInMain.AvailableEngines.HasFlag(RenderingEngine.MuPDF);

            collectTextDataCheckBox.Checked = editedSettings.CollectTextData;

            WinformsHelper.LoadListControl(this.contentPreservationComboBox, this.contentPreservationValueDictionary, editedSettings.ContentPreservation, false);
            doNotAlwaysRenderCheckBox.Checked = editedSettings.DoNotAlwaysRender;
        }

        public override void FlushData()
        {
            base.FlushData();

            editedSettings.RenderResolution = (float)RenderResolutionUpDown.Value;

            // The three radio buttons share one group box, so at most one is checked. If none is
            // checked, the result is RGB.
            if (monochromeRender.Checked)
            {
                editedSettings.RenderType = RenderType.Monochrome;
            }
            else if (grayscaleRender.Checked)
            {
                editedSettings.RenderType = RenderType.Grayscale;
            }
            else
            {
                editedSettings.RenderType = RenderType.RGB;
            }

            editedSettings.CollectTextData = collectTextDataCheckBox.Checked;
            // This needs a selected item. A null SelectedValue cannot be unboxed to the enum and
            // would throw.
            editedSettings.ContentPreservation = (ContentPreservation)contentPreservationComboBox.SelectedValue;
            editedSettings.DoNotAlwaysRender = doNotAlwaysRenderCheckBox.Checked;
        }
    }
}
