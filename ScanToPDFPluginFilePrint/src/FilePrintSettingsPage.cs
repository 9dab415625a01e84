/*
 * Lets the user edit the file-print plugin's settings. LoadData copies editedSettings into the
 * controls, FlushData copies the controls back into editedSettings, and OnApply then has the
 * plugin rebuild its UI. The printer combo always has a fixed layout: index 0 means no printer (an
 * empty name), index 1 means a dynamic printer (stored as the literal "Dynamic"), and installed
 * printers follow. ShowControls works out which printer controls are enabled; it runs from both
 * change handlers and at the end of LoadData.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using Vallator.Core.Localisation;

using ScanToPDFUI.WinForms.Controls;
using ScanToPDF.UI;
using ScanToPDF;

namespace ScanToPDF.Plugin.FilePrint
{
	public partial class FilePrintSettingsPage : PluginPropertyPageBase<FilePrintSettings, PlugInMain>
	{
		/// <summary>
		/// Display text for combo entries 0 and 1. These defaults are replaced once a localiser is
		/// given, and LoadData uses whatever text is current when it fills the combo.
		/// </summary>
		private string NoneString = "None";
		private string DynamicString = "Dynamic";
		
		public FilePrintSettingsPage(PlugInMain plugInMain)
		: base(plugInMain)
		{
			try {
				//
				// The InitializeComponent() call is required for Windows Forms designer support.
				//
				InitializeComponent();
			}
			catch
			{ throw; }

			// Initialises the expression box with the plugin's ScanToPDF instance.
			var scanToPDFObject = plugInMain.ScanToPDFInstance;
			dynamicPrinterNameTextBox.Initialise(scanToPDFObject);
			// Seeds every trigger key with empty text so LoadData has a complete list even before
			// localisation. LoadLanguageDependentResources later overwrites these values through
			// the indexer.
			eventTriggerIdDictionary = new Dictionary<EventTriggerId, string>();
			eventTriggerIdDictionary.Add(EventTriggerId.None, string.Empty);
			eventTriggerIdDictionary.Add(EventTriggerId.FileImport, string.Empty);
			eventTriggerIdDictionary.Add(EventTriggerId.DocumentPrint, string.Empty);
			
			// The "is default" option only makes sense while the print-only save button is shown,
			// so its enabled state follows that checkbox.
			showPrintOnlySaveButtonCheckBox.CheckedChanged += (sender, e) => { printOnlySaveButtonIsDefaultCheckBox.Enabled = showPrintOnlySaveButtonCheckBox.Checked; };
		}
		
		IDictionary<EventTriggerId, string> eventTriggerIdDictionary;
		
		public override void LoadLanguageDependentResources(ILocaliser localiser)
		{
			base.LoadLanguageDependentResources(localiser);

			if (localiser != null) {
				filePrintGroupBox.Text = localiser.ResourceString("FilePrint.Group.Text");
				showPrinterSelectionDialogCheckBox.Text = localiser.ResourceString("FilePrint.ShowPrinterSelectionDialog.Text");
				printersLabel.Text = localiser.ResourceString("FilePrint.PrinterNames.Text");
				cancelPrintIfInvalidCheckBox.Text = localiser.ResourceString("FilePrint.CancelPrintIfInvalid.Text");
				printPreviewCheckBox.Text = localiser.ResourceString("FilePrint.PrintPreview.Text");
				autoRotateCheckBox.Text = localiser.ResourceString("FilePrint.AutoRotate.Text");
				stopIfPrintCancelledCheckBox.Text = localiser.ResourceString("FilePrint.StopIfPrintCancelled.Text");
				printTriggerLabel.Text = localiser.ResourceString("FilePrint.PrintTrigger.Text");
				autoPrintVisibleOnUICheckBox.Text = localiser.ResourceString("FilePrint.AutoPrintVisibleOnUI.Text");
				showPrintOnlySaveButtonCheckBox.Text = localiser.ResourceString("FilePrint.ShowPrintOnlySaveButton.Text");
				printOnlySaveButtonIsDefaultCheckBox.Text = localiser.ResourceString("FilePrint.PrintOnlySaveButtonIsDefault.Text");
				dynamicPrinterNameLabel.Text = localiser.ResourceString("FilePrint.DynamicPrinterNameLabel.Text");

				NoneString = localiser.ResourceString("Standard.NoneText");
				DynamicString = localiser.ResourceString("FilePrint.DynamicPrinter.Text");
				
				eventTriggerIdDictionary[EventTriggerId.None] = localiser.ResourceString("Standard.NoneText");
				eventTriggerIdDictionary[EventTriggerId.FileImport] = localiser.ResourceString("FilePrint.EventTriggerId.FileImport");
				eventTriggerIdDictionary[EventTriggerId.DocumentPrint] = localiser.ResourceString("FilePrint.EventTriggerId.DocumentPrint");
				// Reads the current trigger before the combo is reloaded with translated names, so
				// the user's choice survives a language change. It falls back to None when nothing
				// is selected yet.
				EventTriggerId id = EventTriggerId.None;
				if (printTriggerComboBox.SelectedValue != null)
				{
					id = (EventTriggerId)printTriggerComboBox.SelectedValue;
				}
				printTriggerComboBox.LoadListControl(eventTriggerIdDictionary, id, false);
			}
		}
		
		public override void OnApply()
		{
			base.OnApply();
			// We've got clean setting, so rebuild UI
			plugInMain.BuildUI(this, null);
		}

		public override void LoadData()
		{
			base.LoadData();

			int selectedPrinter = -1;
			// Empty name selects "None" at index 0; the literal "Dynamic" selects index 1. Both
			// stop the search loop from trying to match an installed printer.
			if (editedSettings.PrinterName == string.Empty) {
				selectedPrinter = 0;
			}
			if (editedSettings.PrinterName == "Dynamic") {
				selectedPrinter = 1;
			} else {
				dynamicPrinterNameTextBox.Text = string.Empty;
			}
			
			printersComboBox.Items.Add(NoneString);
			printersComboBox.Items.Add(DynamicString);
			// printerId counts from 1 for the first installed printer, which sits at combo index
			// 2, hence printerId + 1. Example: the third installed printer gives printerId 3 and
			// index 4. Only the first name match is used.
			int printerId = 0;
			foreach (string printerName in PrinterSettings.InstalledPrinters)
			{
				printerId++;
				printersComboBox.Items.Add(printerName);
				if (selectedPrinter == -1 && printerName == editedSettings.PrinterName) {
					selectedPrinter = printerId + 1;
				}
			}
			// If the saved printer is no longer installed, no index is selected.
			if (selectedPrinter != -1) {
				printersComboBox.SelectedIndex = selectedPrinter;
			}
			dynamicPrinterNameTextBox.Text = editedSettings.DynamicPrinterName;
			printTriggerComboBox.LoadListControl(eventTriggerIdDictionary, editedSettings.AutoPrintTrigger, false);

			showPrinterSelectionDialogCheckBox.Checked = editedSettings.ShowPrinterSelectionDialog;
			cancelPrintIfInvalidCheckBox.Checked = editedSettings.CancelPrintIfInvalid;
			printPreviewCheckBox.Checked = editedSettings.PrintPreview;
			autoRotateCheckBox.Checked = editedSettings.AutoRotate;
			stopIfPrintCancelledCheckBox.Checked = editedSettings.StopIfPrintCancelled;
			autoPrintVisibleOnUICheckBox.Checked = editedSettings.OnOffOptionVisibleOnUI;
			showPrintOnlySaveButtonCheckBox.Checked = editedSettings.ShowPrintOnlySaveButton;
			// Set directly because assigning Checked an unchanged value raises no CheckedChanged,
			// so the lambda would not run.
			printOnlySaveButtonIsDefaultCheckBox.Enabled = editedSettings.ShowPrintOnlySaveButton;
			printOnlySaveButtonIsDefaultCheckBox.Checked = editedSettings.PrintOnlySaveButtonIsDefault;
			ShowControls();
		}
		
		public override void FlushData()
		{
			base.FlushData();

			editedSettings.ShowPrinterSelectionDialog = showPrinterSelectionDialogCheckBox.Checked;
			// Reverses LoadData's index mapping. Index 1 always stores the fixed "Dynamic" marker,
			// not the localised display text, so the saved value does not depend on the language.
			// Any other index stores the printer name itself.
			switch (printersComboBox.SelectedIndex)
			{
				case 0:
					editedSettings.PrinterName = string.Empty;
					break;
				case 1:
					editedSettings.PrinterName = "Dynamic";
					break;
				default:
					editedSettings.PrinterName = printersComboBox.SelectedItem == null ? string.Empty : printersComboBox.SelectedItem.ToString();
					break;
			}
			editedSettings.DynamicPrinterName = dynamicPrinterNameTextBox.Text;
			editedSettings.CancelPrintIfInvalid = cancelPrintIfInvalidCheckBox.Checked;
			editedSettings.PrintPreview = printPreviewCheckBox.Checked;
			editedSettings.AutoRotate = autoRotateCheckBox.Checked;
			editedSettings.StopIfPrintCancelled = stopIfPrintCancelledCheckBox.Checked;
			editedSettings.AutoPrintTrigger = (EventTriggerId)printTriggerComboBox.SelectedValue;
			editedSettings.OnOffOptionVisibleOnUI = autoPrintVisibleOnUICheckBox.Checked;
			editedSettings.ShowPrintOnlySaveButton = showPrintOnlySaveButtonCheckBox.Checked;
			editedSettings.PrintOnlySaveButtonIsDefault = printOnlySaveButtonIsDefaultCheckBox.Checked;
		}
		
		void showPrinterSelectionDialogCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			ShowControls();
		}
		
		void printersComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ShowControls();
		}
		
		void ShowControls()
		{
			// While the printer selection dialog is enabled, the fixed printer choice is disabled.
			// The dynamic name box is enabled only when "Dynamic" (index 1) is selected.
			bool show = showPrinterSelectionDialogCheckBox.Checked;
			printersLabel.Enabled = !show;
			printersComboBox.Enabled = !show;
			dynamicPrinterNameLabel.Enabled = !show && printersComboBox.SelectedIndex == 1;
			dynamicPrinterNameTextBox.Enabled = !show && printersComboBox.SelectedIndex == 1;
		}
	}
}
