/*
 * Lets the user edit the plugin's DocumentVisualisationSettings: header, footer and page-caption
 * expressions with their colours, a bracket colour, two status-bar message expressions and a
 * preview flag. LoadData copies editedSettings into the controls and FlushData copies them back,
 * so in between the controls hold the pending edits. Colours are kept only as the BackColor of the
 * small swatch labels, not in separate fields. The four colour buttons share one click handler
 * that picks the swatch by the sender's Name. The reset button rewrites editedSettings with
 * defaults and then reloads the controls, and OnApply passes the current captured pages to
 * plugInMain.DocumentVisualisation.
 */
namespace ScanToPDF.Plugin.DocumentVisualisation
{
    using Vallator.Core.Localisation;
    using ScanToPDFUI.WinForms.Controls;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ScanToPDF.UI;

    public partial class DocumentVisualisationSettingsPage : PluginPropertyPageBase<DocumentVisualisationSettings, PlugInMain>
    {
        public DocumentVisualisationSettingsPage(PlugInMain plugInMain)
            : base(plugInMain)
        {
            try
            {
                // InitializeComponent creates the expression boxes, so it has to run before the
                // Initialise calls below that bind them to the ScanToPDF instance.
                this.InitializeComponent();
            }
            catch { }

            IScanToPDF scanToPDFInstance = plugInMain.ScanToPDFInstance;

            captureCompleteStatusBarMessageTextBox.Initialise(scanToPDFInstance);
            documentHeaderTextBox.Initialise(scanToPDFInstance);
            documentFooterTextBox.Initialise(scanToPDFInstance);
            pageCaptionTextBox.Initialise(scanToPDFInstance);
            captureCompleteStatusBarMessageTextBox.Initialise(scanToPDFInstance);
            endOfSaveBatchStatusBarMessageTextBox.Initialise(scanToPDFInstance);
        }

        #region Overridden methods

        /// <summary>
        /// Calls the base class first, then sets every caption on the page. The designer assigns no
        /// Text to these controls, so with a null localiser they keep whatever text they already
        /// had.
        /// </summary>
        public override void LoadLanguageDependentResources(ILocaliser localiser)
        {
            base.LoadLanguageDependentResources(localiser);

            if (localiser != null)
            {
                // One shared string labels all four colour Set buttons, and another labels all
                // four colour captions, so changing either key changes all four controls at once.
                string cmdSetText = localiser.ResourceString("Standard.CmdSetText");

                getBracketsColorButton.Text = cmdSetText;
                getDocHeaderColorButton.Text = cmdSetText;
                getDocFooterColorButton.Text = cmdSetText;
                getPageCaptionColorButton.Text = cmdSetText;

                string visualisationColor = localiser.ResourceString("DocumentVisualisation.VisualisationColor.Text");

                bracketsColorLabel.Text = visualisationColor;
                docHeaderColorLabel.Text = visualisationColor;
                pageCaptionColorLabel.Text = visualisationColor;
                docFooterColorLabel.Text = visualisationColor;

                // group names
                bracketsGroupBox.Text = localiser.ResourceString("DocumentVisualisation.Brackets.Group");
                documentHeaderGroupBox.Text = localiser.ResourceString("DocumentVisualisation.DocumentHeader.Group");
                documentFooterGroupBox.Text = localiser.ResourceString("DocumentVisualisation.DocumentFooter.Group");
                pageCaptionGroupBox.Text = localiser.ResourceString("DocumentVisualisation.PageCaption.Group");

                statusBarGroupBox.Text = localiser.ResourceString("DocumentVisualisation.StatusBar.Group");

                // sub entry names
                labelDocumentHeader.Text = localiser.ResourceString("DocumentVisualisation.DocumentHeaderLabel.Text");
                labelDocumentFooter.Text = localiser.ResourceString("DocumentVisualisation.DocumentFooterLabel.Text");
                labelPageCaption.Text = localiser.ResourceString("DocumentVisualisation.PageCaptionLabel.Text");

                captureCompleteStatusBarMessageLabel.Text = localiser.ResourceString("DocumentVisualisation.CaptureCompleteStatusBarMessage.Text");
                endOfSaveBatchStatusBarMessageLabel.Text = localiser.ResourceString("DocumentVisualisation.EOSaveBatchStatusBarMessage.Text");

                cmdResetToDefaults.Text = localiser.ResourceString("DocumentVisualisation.CmdResetVisualisationDefaults.Text");
                previewOutputFileNameCheckBox.Text = localiser.ResourceString("DocumentVisualisation.PreviewOutputFileName.Text");
            }
        }

        /// <summary>
        /// After the base apply, this page is passed as the sender to
        /// plugInMain.DocumentVisualisation, together with the ScanToPDF instance and its current
        /// CapturedPageCollection, so the captured pages are processed again.
        /// </summary>
        public override void OnApply()
        {
            base.OnApply();

            plugInMain.DocumentVisualisation(this, new DocumentBatchEventArgs(plugInMain.ScanToPDFInstance, plugInMain.ScanToPDFInstance.CapturedPageCollection));
        }

        /// <summary>
        /// Loads the data to internal cache and makes it available in internal variables.
        /// </summary>
        public override void LoadData()
        {
            // After base.LoadData, each of the ten settings is copied into its control. FlushData
            // writes the same ten values back, so a new setting must be added to both methods and
            // to cmdResetToDefaults_Click.
            base.LoadData();

            //
            // update page data 
            //
            bracketsColorEntryLabel.BackColor = editedSettings.VisualisationColor;
            documentHeaderTextBox.Text = editedSettings.DocumentHeaderExpression;
            docHeaderColorEntryLabel.BackColor = editedSettings.DocumentHeaderExpressionColor;
            documentFooterTextBox.Text = editedSettings.DocumentFooterExpression;
            docFooterColorEntryLabel.BackColor = editedSettings.DocumentFooterExpressionColor;
            // The page caption box maps to PageFooterExpression, and its swatch maps to
            // PageExpressionColor.
            pageCaptionTextBox.Text = editedSettings.PageFooterExpression;
            pageCaptionColorEntryLabel.BackColor = editedSettings.PageExpressionColor;
            captureCompleteStatusBarMessageTextBox.Text = editedSettings.CaptureCompleteStatusBarExpression;
            endOfSaveBatchStatusBarMessageTextBox.Text = editedSettings.EndOfSaveBatchStatusBarExpression;
            previewOutputFileNameCheckBox.Checked = editedSettings.PreviewOutputFileName;
        }

        /// <summary>
        /// Sets the data in the internal cache.
        /// </summary>
        public override void FlushData()
        {
            base.FlushData();

            // A colour picked in the dialog lives only in a swatch label's BackColor until this
            // copy, so editedSettings does not see it before FlushData runs.
            editedSettings.VisualisationColor = bracketsColorEntryLabel.BackColor;
            editedSettings.DocumentHeaderExpression = documentHeaderTextBox.Text;
            editedSettings.DocumentHeaderExpressionColor = docHeaderColorEntryLabel.BackColor;
            editedSettings.DocumentFooterExpression = documentFooterTextBox.Text;
            editedSettings.DocumentFooterExpressionColor = docFooterColorEntryLabel.BackColor;
            editedSettings.PageFooterExpression = pageCaptionTextBox.Text;
            editedSettings.PageExpressionColor = pageCaptionColorEntryLabel.BackColor;
            editedSettings.CaptureCompleteStatusBarExpression = captureCompleteStatusBarMessageTextBox.Text;
            editedSettings.EndOfSaveBatchStatusBarExpression = endOfSaveBatchStatusBarMessageTextBox.Text;
            editedSettings.PreviewOutputFileName = previewOutputFileNameCheckBox.Checked;
        }

        #endregion Overridden methods

        #region Event handling

        /// <summary>
        /// Shared click handler for the four colour Set buttons. The dialog is disposed by the
        /// using block whether or not a colour was chosen.
        /// </summary>
        private void getColorButton_Click(object sender, EventArgs e)
        {
            using (ColorDialog colorDialog = new ColorDialog())
            {
                // prepare dialog options before displaying
                colorDialog.Color = bracketsColorEntryLabel.BackColor;

                // Cancel leaves every swatch unchanged; any other dialog result applies the chosen
                // colour.
                if (colorDialog.ShowDialog() != DialogResult.Cancel)
                {
                    // The sender's Name is compared with each button's Name in turn. A sender that
                    // matches none of them, which includes the brackets button, falls through to
                    // the else branch and sets the bracket swatch.
                    string senderName = ((Control)sender).Name;

                    if (senderName == getDocHeaderColorButton.Name)
                    {
                        docHeaderColorEntryLabel.BackColor = colorDialog.Color;
                    }
                    else if (senderName == getDocFooterColorButton.Name)
                    {
                        docFooterColorEntryLabel.BackColor = colorDialog.Color;
                    }
                    else if (senderName == getPageCaptionColorButton.Name)
                    {
                        pageCaptionColorEntryLabel.BackColor = colorDialog.Color;
                    }
                    else
                    {
                        bracketsColorEntryLabel.BackColor = colorDialog.Color;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the defaults straight into editedSettings, using the instance's localiser, and
        /// then reloads every control from it. Since FlushData later reads the controls back, the
        /// reloaded values survive that copy.
        /// </summary>
        private void cmdResetToDefaults_Click(object sender, EventArgs e)
        {
            // Remember that the edit settings are available internally.
            editedSettings.SetVisualisationDefaults(plugInMain.ScanToPDFInstance.Localiser);

            // reload the entries
            bracketsColorEntryLabel.BackColor = editedSettings.VisualisationColor;
            // Each swatch and box gets the same property that LoadData reads for it, so the page
            // shows exactly what the reset put into editedSettings.
            docHeaderColorEntryLabel.BackColor = editedSettings.DocumentHeaderExpressionColor;
            docFooterColorEntryLabel.BackColor = editedSettings.DocumentFooterExpressionColor;
            pageCaptionColorEntryLabel.BackColor = editedSettings.PageExpressionColor;
            documentHeaderTextBox.Text = editedSettings.DocumentHeaderExpression;
            documentFooterTextBox.Text = editedSettings.DocumentFooterExpression;
            pageCaptionTextBox.Text = editedSettings.PageFooterExpression;
            captureCompleteStatusBarMessageTextBox.Text = editedSettings.CaptureCompleteStatusBarExpression;
            endOfSaveBatchStatusBarMessageTextBox.Text = editedSettings.EndOfSaveBatchStatusBarExpression;
            previewOutputFileNameCheckBox.Checked = editedSettings.PreviewOutputFileName;
        }

        #endregion Event handling
    }
}
