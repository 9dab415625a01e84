/*
 * Edits one TwainDeviceSettings object through a Windows Forms panel. Initilialize stores the
 * collaborators, loads the size presets and localised text, then lists the TWAIN sources on a
 * background worker and queues the source list and LoadData back onto the UI thread. LoadData
 * copies the settings into the controls, and ActOnSupportedCaps then asks the device for what it
 * supports so it can fill the lists and set the numeric ranges. FlushData writes the controls back
 * into the same object, one field at a time. Custom-size values are tracked with prevUnits so that
 * a change of units converts the four numbers in place. Call Initilialize before relying on
 * LoadData or FlushData, since both use the state it sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Vallator.Core;
using Vallator.Core.Localisation;
using Vallator.Twain;
using ScanToPDF.Plugin;
using ScanToPDF.UI;

namespace Vallator.Gui
{
	/// <summary>
	/// Implements ILocalisable, so LoadLanguageDependentResources can be called again later to
	/// relabel every control.
	/// </summary>
	public class TwainSettingsUserControl : System.Windows.Forms.UserControl, ILocalisable
	{
		/// <summary>
		/// Extra item always appended to the paper size list. It is matched by exact string
		/// equality: FlushData turns it (or empty text) into TWSS_NONE, and ActOnSupportedCaps
		/// turns TWSS_NONE back into it.
		/// </summary>
		private readonly string paperSizeCustomString = " Custom size";
		/// <summary>
		/// Compared with comboBoxResolution.Text. When it matches, the custom dpi box is shown and
		/// FlushData reads the resolution from that box instead of the list.
		/// </summary>
		private readonly string resolutionCustomString = "Custom";
		/// <summary>
		/// Maps the two supported units to their display names and is the data source of
		/// deviceSizeUnitsComboBox. The keys are fixed in the constructor, and the names stay empty
		/// until a localiser fills them.
		/// </summary>
		private IDictionary<TwUN, string> unitsKeyValueDictionary;
		/// <summary>
		/// Units in which the four custom-size boxes currently hold their numbers. LoadData sets
		/// it, and the units handler updates it after converting.
		/// </summary>
		private TwUN prevUnits;
		/// <summary>
		/// Preset name to rectangle, built once by LoadScanSizePresets. The presets handler always
		/// reads these rectangles as inches.
		/// </summary>
		private Dictionary<string, RectangleF> presetSizes;
		private BackgroundWorker _bw;
		private bool bRetainSourceName;
		#region Properties
		private ScanToPDF.Plugin.IScanToPDF ScanToPDFInstance { get; set; }
		private string InternalName { get; set; }
		private ITwain TwainInterface { get; set; }
		private TwainDeviceSettings EditedSettings { get; set; }
		/// <summary>
		/// Falls back to centimetres when the cast fails, for example when SelectedValue is still
		/// null before the units list is loaded, because unboxing null throws.
		/// </summary>
		private TwUN CurrentEditUnits
		{
			get
			{
				TwUN eu = TwUN.TWUN_CENTIMETERS;
				try
				{
					eu = (TwUN) deviceSizeUnitsComboBox.SelectedValue;
				}
				catch
				{
				}

				return eu;
			}
		}
		#endregion
		/// <summary>
		/// Handlers are attached after InitializeComponent because the controls do not exist before
		/// it runs.
		/// </summary>
		public TwainSettingsUserControl()
		{
			InitializeComponent();
			presetsComboBox.SelectedIndexChanged += PresetsComboBoxSelectedIndexChanged;
			deviceSizeUnitsComboBox.SelectedIndexChanged += DeviceSizeUnitsComboBoxSelectedIndexChanged;
			autoBrightnessCheckBox.CheckedChanged += autoBrightnessCheckBox_CheckedChanged;
			comboBoxPaperSize.SelectionChangeCommitted += ComboBoxPaperSizeSelectionChangeCommitted;
			comboBoxDSList.SelectedIndexChanged += ComboBoxDSListSelectedIndexChanged;
			unitsKeyValueDictionary = new Dictionary<TwUN, string>();
			unitsKeyValueDictionary.Add(TwUN.TWUN_CENTIMETERS, string.Empty);
			unitsKeyValueDictionary.Add(TwUN.TWUN_INCHES, string.Empty);
		}

		/// <summary>
		/// A null localiser leaves every caption as it is. Reloading the units combo keeps the
		/// units currently selected.
		/// </summary>
		public void LoadLanguageDependentResources(ILocaliser localiser)
		{
			if (localiser != null)
			{
				useCustomTwainSettings.Text = localiser.ResourceString("Preferences.Twain.Enabled.Text");
				labelSourceName.Text = localiser.ResourceString("Preferences.Twain.SourceName.Text");
				labelPaperSize.Text = localiser.ResourceString("Preferences.Twain.PaperSize.Text");
				labelOrientation.Text = localiser.ResourceString("Preferences.Twain.Orientation.Text");
				labelColourMode.Text = localiser.ResourceString("Preferences.Twain.ColourMode.Text");
				labelResolution.Text = localiser.ResourceString("Preferences.Twain.Resolution.Text");
				duplexCheckBox.Text = localiser.ResourceString("Preferences.Twain.Duplex.Text");
				autoFeedCheckBox.Text = localiser.ResourceString("Preferences.Twain.AutoFeed.Text");
				labelBrightness.Text = localiser.ResourceString("Preferences.Twain.Brightness.Text");
				labelContrast.Text = localiser.ResourceString("Preferences.Twain.Contrast.Text");
				labelThreshold.Text = localiser.ResourceString("Preferences.Twain.Threshold.Text");
				paperSourceLabel.Text = localiser.ResourceString("Preferences.Twain.PaperSource.Text");
				showProgressCheckBox.Text = localiser.ResourceString("Preferences.Twain.ShowProgress.Text");
				showDeviceUICheckBox.Text = localiser.ResourceString("Preferences.Twain.ShowDeviceUI.Text");
				autoBrightnessCheckBox.Text = localiser.ResourceString("Preferences.Twain.AutoBrightness.Text");
				unitsKeyValueDictionary[TwUN.TWUN_CENTIMETERS] = localiser.ResourceString("Preferences.Twain.Centimeters.Text");
				unitsKeyValueDictionary[TwUN.TWUN_INCHES] = localiser.ResourceString("Preferences.Twain.Inches.Text");
				deviceSizeUnitsComboBox.LoadListControl(unitsKeyValueDictionary, CurrentEditUnits);
				labelDeviceSizeUnits.Text = localiser.ResourceString("Preferences.Twain.Units.Text");
				labelSizeLeft.Text = localiser.ResourceString("Preferences.Twain.Left.Text");
				labelSizeTop.Text = localiser.ResourceString("Preferences.Twain.Top.Text");
				labelSizeWidth.Text = localiser.ResourceString("Preferences.Twain.Width.Text");
				labelSizeHeight.Text = localiser.ResourceString("Preferences.Twain.Height.Text");
				customSizeGroupBox.Text = localiser.ResourceString("Preferences.Twain.CustomSizeGroupBox.Text");
				labelPresets.Text = localiser.ResourceString("Preferences.Twain.PresetSizes.Text");
				autoNegateCheckBox.Text = localiser.ResourceString("Preferences.Twain.AutoNegate.Text");
			}
		}
		/// <summary>
		/// scanToPDFInstance is dereferenced at once, so it must not be null. The panel and the
		/// enable box stay disabled until the worker completes.
		/// </summary>
		public void Initilialize(ScanToPDF.Plugin.IScanToPDF scanToPDFInstance, string internalName, ITwain twainInterface, bool showEnableFlag, bool retainSourceName, TwainDeviceSettings deviceSettings, string customXmlPagesSizesPath)
		{
			ScanToPDFInstance = scanToPDFInstance;
			InternalName = internalName;
			// Falls back to the control's Name so trace lines always carry some label.
			if (string.IsNullOrEmpty(InternalName))
				InternalName = Name;
			TwainInterface = twainInterface;
			EditedSettings = deviceSettings;
			bRetainSourceName = retainSourceName;
			LoadScanSizePresets(customXmlPagesSizesPath);
			LoadLanguageDependentResources(scanToPDFInstance.Localiser);
			// When TwainInterface is null or TWAIN is unavailable, no worker runs, so nothing here
			// enables the panel again.
			settingsPanel.Enabled = false;
			if (showEnableFlag)
			{
				useCustomTwainSettings.Enabled = false;
				useCustomTwainSettings.Visible = true;
			}
			else
			{
				useCustomTwainSettings.Enabled = false;
				useCustomTwainSettings.Visible = false;
			}
            if ((TwainInterface != null) && scanToPDFInstance.IsTwainAvailable)
			{
                _bw = new BackgroundWorker();
                // Runs on a worker thread. It reads the source list and picks the source to
                // preselect: with retain set, the saved settings name; otherwise the interface's
                // current source. An empty choice falls back to DefaultSourceName.
                _bw.DoWork += (sender, e) =>  {
								 string[] sources = TwainInterface.Sources.ToArray();
								 string defaultSourceName = string.Empty;
								 if (bRetainSourceName)
								 {
									 defaultSourceName = EditedSettings.Name;
								 }else{
									 defaultSourceName = TwainInterface.CurrentSourceName;
								 }
								 if (string.IsNullOrEmpty(defaultSourceName))
									defaultSourceName = TwainInterface.DefaultSourceName;
								 // BeginInvoke needs the control's window handle, so the loop
								 // polls every 10 ms until the control has been created.
								 while (!Created)
									Thread.Sleep(10);
								 // Both delegates are posted to the UI thread in this order, so
								 // the source list is loaded before LoadData queries the device's
								 // capabilities.
								 BeginInvoke(new MethodInvoker(() => {
									comboBoxDSList.LoadListControl(sources, defaultSourceName);
								 }));
                                 BeginInvoke(new MethodInvoker(() => {
                                                                                  LoadData();
                                                                              }));
                             };
                // With the enable flag, the checkbox shows the saved Enabled state and the panel
                // follows it. Without the flag, the settings are always treated as in use.
                _bw.RunWorkerCompleted += (sender, e) =>  {
								if (showEnableFlag){
									useCustomTwainSettings.Checked = EditedSettings.Enabled;
									useCustomTwainSettings.Enabled = true;
									settingsPanel.Enabled = EditedSettings.Enabled;
								}else{
									settingsPanel.Enabled = true;
									useCustomTwainSettings.Checked = true;
								}
							};
                // kickoff the worker thread to begin it's DoWork function
                _bw.RunWorkerAsync();
			}
		}

		/// <summary>
		/// Returns at once when there are no settings. Each NumericUpDown assignment sits in its
		/// own try because Value throws ArgumentOutOfRangeException outside Minimum..Maximum; on
		/// failure the box keeps its old value. For example, the coordinate boxes top out at 800.
		/// </summary>
		public void LoadData()
		{
			if (EditedSettings == null)
				return;
			// The units are loaded before the coordinates so CurrentEditUnits matches the units
			// the stored rectangle is in.
			deviceSizeUnitsComboBox.LoadListControl(unitsKeyValueDictionary, EditedSettings.CustomScanSize.DeviceSizeUnits);
			try
			{
				RectangleF coords = EditedSettings.CustomScanSize.Coordinates;
				custSizeLeftNumericUpDown.Value = (decimal) coords.Left;
				custSizeTopNumericUpDown.Value = (decimal) coords.Top;
				custSizeWidthNumericUpDown.Value = (decimal) coords.Width;
				custSizeHeightNumericUpDown.Value = (decimal) coords.Height;
			}
			catch
			{
			}
			// Recorded after the boxes are filled so that a later unit change converts from the
			// stored units.
			prevUnits = EditedSettings.CustomScanSize.DeviceSizeUnits;

			try
			{
				// The list is rebuilt from the dictionary keys on every load. The combo is Sorted,
				// so it shows the names alphabetically whatever order they were added in.
				if (presetSizes != null && presetSizes.Count > 0)
				{
					string[] keys = new string[presetSizes.Count];
					presetSizes.Keys.CopyTo(keys, 0);
					presetsComboBox.Items.Clear();
					presetsComboBox.Items.AddRange(keys);
				}
			}
			catch
			{
			}

			showDeviceUICheckBox.Checked = EditedSettings.ShowDeviceUI;
			showProgressCheckBox.Checked = EditedSettings.ShowTwainProgress;
			duplexCheckBox.Checked = EditedSettings.EnableDuplex;
			autoFeedCheckBox.Checked = EditedSettings.UseAutoFeed;
			autoBrightnessCheckBox.Checked = EditedSettings.AutoBrightness;
			try
			{
				brightnessNumericUpDown.Value = (decimal) EditedSettings.Brightness;
			}
			catch
			{
			}
			try
			{
				contrastNumericUpDown.Value = (decimal) EditedSettings.Contrast;
			}
			catch
			{
			}
			try
			{
				thresholdNumericUpDown.Value = (decimal) EditedSettings.Threshold;
			}
			catch
			{
			}
			try
			{
				autoNegateCheckBox.Checked = EditedSettings.AutoNegate;
			}
			catch
			{
			}
			// Runs last. The ranges it sets on brightness, contrast and threshold pull any value
			// loaded above into the device's Minimum..Maximum.
			ActOnSupportedCaps();
		}

		/// <summary>
		/// Returns when there are no settings. Each field is written inside its own try, so a
		/// failing conversion is traced (when TraceError is on) and leaves that field unchanged
		/// while the rest are still written.
		/// </summary>
		public void FlushData()
		{
			if (EditedSettings == null)
				return;
			EditedSettings.Enabled = useCustomTwainSettings.Checked;
            try
            {
                EditedSettings.Name = comboBoxDSList.Text;
            }
            catch {}
			
            try
            {
				// Example: list text "300" gives 300f. "Custom" or empty text uses the custom box
				// instead. Text that is not an integer, such as "150.5", makes Convert.ToInt32
				// throw, and the old resolution is kept.
				if (!string.IsNullOrEmpty(comboBoxResolution.Text) && comboBoxResolution.Text != resolutionCustomString)
					EditedSettings.Resolution = (float)Convert.ToInt32(comboBoxResolution.Text);
				else
					EditedSettings.Resolution = (float)Convert.ToInt32(customResolutionNumericUpDown.Value);
			}catch(Exception err){
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, "Resolution: " + err.Message);
                }
            }
            try
            {
                // The rectangle is stored together with the units it was typed in, so no
                // conversion happens here.
                EditedSettings.CustomScanSize.SetCoordinates(CurrentEditUnits,
                                                             new RectangleF((float) custSizeLeftNumericUpDown.Value,
                                                                            (float) custSizeTopNumericUpDown.Value,
                                                                            (float) custSizeWidthNumericUpDown.Value,
                                                                            (float) custSizeHeightNumericUpDown.Value));
            }
            catch (Exception err)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, err.Message);
                }
            }
            try
            {
                // True only when the selected text equals DocumentFeeder's name; flatbed or no
                // selection gives false.
                EditedSettings.UseADF = comboBoxPaperSource.Text == PaperSource.DocumentFeeder.ToString();
            }
            catch (Exception err)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, "UseADF: " + err.Message);
                }
            }
            try
            {
				// The list items come from Enum.GetName, so a name maps straight back to its TwSS
				// value. The custom item has no such value and is stored as TWSS_NONE.
				if (string.IsNullOrEmpty(comboBoxPaperSize.Text) || comboBoxPaperSize.Text == paperSizeCustomString)
					EditedSettings.PaperSize = TwSS.TWSS_NONE;
				else
					EditedSettings.PaperSize = (TwSS)EnumHelper.GetInternalValueFromText(typeof(TwSS), comboBoxPaperSize.Text);
			}catch(Exception err){
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, "PaperSize: " + err.Message);
                }
            }
            try
            {
                // The orientation and colour-mode texts likewise come from Enum.GetName in
                // ActOnSupportedCaps, which is what lets EnumHelper turn them back into values.
                EditedSettings.ScanOrientation =
                    (TwOR) EnumHelper.GetInternalValueFromText(typeof (TwOR), comboBoxOrientation.Text);
            }
            catch (Exception err)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, "Orientation: " + err.Message);
                }
            }
            try
            {
                EditedSettings.PixelType =
                    (TwPT) EnumHelper.GetInternalValueFromText(typeof (TwPT), comboBoxColourMode.Text);
            }
            catch (Exception err)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, "PixelType: " + err.Message);
                }
            }
            try
            {
                EditedSettings.ShowDeviceUI = showDeviceUICheckBox.Checked;
            }
            catch (Exception err)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, "ShowDeviceUI: " + err.Message);
                }
            }
            try
            {
                EditedSettings.ShowTwainProgress = showProgressCheckBox.Checked;
            }
            catch (Exception err)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, "ShowTwainProgress: " + err.Message);
                }
            }
            try
            {
                EditedSettings.EnableDuplex = duplexCheckBox.Checked;
            }
            catch (Exception err)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, "EnableDuplex; " + err.Message);
                }
            }
            try
            {
                EditedSettings.UseAutoFeed = autoFeedCheckBox.Checked;
            }
            catch (Exception err)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, "UseAutoFeed; " + err.Message);
                }
            }
            try
            {
                EditedSettings.AutoBrightness = autoBrightnessCheckBox.Checked;
            }
            catch (Exception err)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, "AutoBrightness; " + err.Message);
                }
            }
			try
			{
				EditedSettings.Brightness = (float)brightnessNumericUpDown.Value;
			}catch(Exception err){
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, "Brightness: " + err.Message);
                }
            }
			try
			{
				EditedSettings.Contrast = (float)contrastNumericUpDown.Value;
			}catch(Exception err){
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, "Contrast: " + err.Message);
                }
            }
			try
			{
				EditedSettings.Threshold = (float) thresholdNumericUpDown.Value;
			}catch(Exception err){
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, "Threshold: " + err.Message);
                }
            }

			try
			{
				EditedSettings.AutoNegate = autoNegateCheckBox.Checked;
			}catch(Exception err){
                if (ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    ScanToPDFInstance.WriteLine(InternalName, "AutoNegate: " + err.Message);
                }
            }
		}

		/// <summary>
		/// Casts TwainInterface, so the interface must also implement IDeviceCapabilities. The
		/// device-UI box stays enabled unless the device reports FALSE. If that first query leaves
		/// an error, the method returns and every other control keeps its previous contents.
		/// </summary>
		private void ActOnSupportedCaps()
		{
			IDeviceCapabilities devCaps = (IDeviceCapabilities) TwainInterface;
			devCaps.ClearError();
			showDeviceUICheckBox.Enabled = (devCaps.HasControllableUI != BOOL.FALSE);

			if (devCaps.LastError != TWCC.SUCCESS)
				return;
			LoadAvailablePaperSourceList(devCaps);
			duplexCheckBox.Enabled = devCaps.CanDoDuplex;
			// Always reset to 200 here. Choosing Custom without editing the box therefore saves
			// 200.
			customResolutionNumericUpDown.Value = 200;
			List<float> listRes = devCaps.SupportedResolutions;
			if (listRes != null && listRes.Count > 0)
			{
				try
				{
					// The resolutions are boxed to object[] for LoadListControl, with the saved
					// resolution as the selection. A failure leaves the combo as it was.
					comboBoxResolution.LoadListControl(listRes.ConvertAll(g => (object) g).ToArray(), EditedSettings.Resolution);
				}catch{}
			}
			comboBoxResolution.SelectedIndexChanged += ComboBoxResolutionSelectedIndexChanged;

			EnableCustomResolutionFrame(comboBoxResolution.Text);
			TwSS ps = EditedSettings.PaperSize;
			string psText = ps.ToString();
			// TWSS_NONE is shown as the custom item, so a saved custom area reopens with the
			// custom frame enabled.
			if (psText == TwSS.TWSS_NONE.ToString())
				psText = paperSizeCustomString;

			object[] psNames =
				devCaps.SupportedPaperSizes.ConvertAll(g => Enum.GetName(typeof (TwSS), g)).ToArray();

			// The list was just cleared, so a saved size the device does not offer matches no item
			// and leaves nothing selected.
			comboBoxPaperSize.BeginUpdate();
			comboBoxPaperSize.Items.Clear();
			if (psNames != null)
				comboBoxPaperSize.Items.AddRange(psNames);
			comboBoxPaperSize.Items.Add(paperSizeCustomString);
			if (!string.IsNullOrEmpty(psText))
				comboBoxPaperSize.SelectedItem = psText;
			comboBoxPaperSize.EndUpdate();
			try
			{
				EnableCustomSizeFrame(psText);
			}catch{}
			// Falls back to a portrait-only list when the device reports no orientations.
			List<int> orList = devCaps.SupportedOrientations;
			if (orList == null || orList.Count == 0)
				orList = new List<int>(new int[]
				                       	{
				                       		(int) TwOR.TWOR_PORTRAIT
				                       	});
			comboBoxOrientation.LoadListControl(orList.ConvertAll(g => Enum.GetName(typeof (TwOR), g)).ToArray(),
			                                               EditedSettings.ScanOrientation.ToString());

			comboBoxColourMode.LoadListControl(
				devCaps.SupportedPixelTypes.ConvertAll(g => Enum.GetName(typeof (TwPT), g)).ToArray(),
				EditedSettings.PixelType.ToString());
			autoBrightnessCheckBox.Enabled = devCaps.SupportsCapability((int) TwCap.ICAP_AUTOBRIGHT);
			if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
				ScanToPDFInstance.WriteLine(InternalName, "Process ICAP_BRIGHTNESS");
			// Each of brightness, contrast and threshold is reset on the device before SetMinMax
			// reads its range and default.
			devCaps.ResetCapability((int) TwCap.ICAP_BRIGHTNESS);
			SetMinMax(brightnessNumericUpDown, brightnessToolTip, devCaps, (int) TwCap.ICAP_BRIGHTNESS);
			if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
				ScanToPDFInstance.WriteLine(InternalName, "Process ICAP_CONTRAST");
			devCaps.ResetCapability((int) TwCap.ICAP_CONTRAST);
			SetMinMax(contrastNumericUpDown, contrastToolTip, devCaps, (int) TwCap.ICAP_CONTRAST);
			if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
				ScanToPDFInstance.WriteLine(InternalName, "Process ICAP_THRESHOLD");
			devCaps.ResetCapability((int) TwCap.ICAP_THRESHOLD);
			SetMinMax(thresholdNumericUpDown, thresholdToolTip, devCaps, (int) TwCap.ICAP_THRESHOLD);
		}
		/// <summary>
		/// Expects a root element named "sizes". Each child element's name becomes the preset name
		/// and its text holds "left,top,width,height". If no usable rectangle is read (no file, bad
		/// XML, a different root, or only bad entries), the built-in list is used instead.
		/// </summary>
		private void LoadScanSizePresets(string customXmlPagesSizesPath)
		{
			presetSizes = new Dictionary<string, RectangleF>();
			bool readcustom = false;
			if (!string.IsNullOrEmpty(customXmlPagesSizesPath) && File.Exists(customXmlPagesSizesPath))
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, external resources that the file refers to are not fetched
				// while it loads.
				doc.XmlResolver = null;
				try
				{
					doc.Load(customXmlPagesSizesPath);
					XmlElement root = doc.DocumentElement;
					if (root.HasChildNodes && root.Name == "sizes")
					{
						// A child that is not an element (a comment, for example) is skipped. A
						// repeated element name makes Add throw; the exception lands in the outer
						// catch and ends the loop, keeping the presets already added.
						foreach (XmlElement element in root.ChildNodes.OfType<XmlElement>())
						{
							RectangleF coord = RectangleF.Empty;
							try
							{
								coord = DeSerializeRectangleFFromXML(element.InnerText);
							}
							catch
							{
							}
							// Entries that parse to an empty rectangle, including "0,0,0,0", are
							// skipped.
							if (coord != System.Drawing.RectangleF.Empty)
							{
								readcustom = true;
								presetSizes.Add(element.Name, coord);
							}
						}
					}
				}
				catch
				{
				}
			}
			if (!readcustom)
			{
				LoadPredefined();
			}
		}

		/// <summary>
		/// Splits the text on commas and parses it with the invariant culture, so the decimal
		/// separator is always '.'. Example: "0,0,8.5,11" gives Left 0, Top 0, Width 8.5, Height
		/// 11. Fewer than four parts or a bad number gives RectangleF.Empty; parts after the fourth
		/// are ignored.
		/// </summary>
		private RectangleF DeSerializeRectangleFFromXML(string xmlEntry)
		{
			RectangleF theRect = RectangleF.Empty;
			try
			{
				string[] floatsStr = xmlEntry.Split(",".ToCharArray());
				float l = float.Parse(floatsStr[0], NumberFormatInfo.InvariantInfo);
				float t = float.Parse(floatsStr[1], NumberFormatInfo.InvariantInfo);
				float w = float.Parse(floatsStr[2], NumberFormatInfo.InvariantInfo);
				float h = float.Parse(floatsStr[3], NumberFormatInfo.InvariantInfo);
				theRect = new RectangleF(l, t, w, h);
			}
			catch
			{
			}
			return theRect;
		}

		/// <summary>
		/// Fallback presets. All start at the origin, and the presets handler reads them as inches.
		/// </summary>
		private void LoadPredefined()
		{
			presetSizes.Add("A0",new RectangleF(0F	,0F,	    33.1F,    46.8F));
			presetSizes.Add("A1",new RectangleF(0F	,0F,	    23.4F,    33.1F));
			presetSizes.Add("A2",new RectangleF(0F	,0F,	    16.5F,    23.4F));
			presetSizes.Add("A3",new RectangleF(0F	,0F,	    11.7F,    16.5F));
			presetSizes.Add("A4",new RectangleF(0F	,0F,	    8.3F, 	11.7F));
			presetSizes.Add("A5",new RectangleF(0F	,0F,	    5.8F, 	8.3F));
			presetSizes.Add("A6",new RectangleF(0F	,0F,	    4.1F, 	5.8F));
			presetSizes.Add("USLetter",new RectangleF(0F	,0F,	    8.5F, 	11F));
			presetSizes.Add("B0",new RectangleF(0F	,0F,	    39.4F,        55.7F));
			presetSizes.Add("B1",new RectangleF(0F	,0F,	    27.8F,        39.4F));
			presetSizes.Add("B2",new RectangleF(0F	,0F,	    19.7F,	27.8F));
			presetSizes.Add("B3",new RectangleF(0F	,0F,	    13.9F,        19.7F));
			presetSizes.Add("B4",new RectangleF(0F	,0F,	    9.8F, 	13.9F));
			presetSizes.Add("B5",new RectangleF(0F	,0F,	    6.9F, 	9.8F));
			presetSizes.Add("B6",new RectangleF(0F	,0F,	    4.9F, 	6.9F));
		}
		/// <summary>
		/// The custom dpi box and its label are shown and enabled only while "Custom" is selected.
		/// </summary>
		private void EnableCustomResolutionFrame(string val)
		{
			bool enCustRes = val == resolutionCustomString;
			customResolutionNumericUpDown.Visible = enCustRes;
			customResolutionNumericUpDown.Enabled = enCustRes;
			customDpiLabel.Visible = enCustRes;
			customDpiLabel.Enabled = enCustRes;
		}
		/// <summary>
		/// The custom-area frame is also enabled when the paper size list is empty, so some scan
		/// area can still be entered.
		/// </summary>
		private void EnableCustomSizeFrame(string val)
		{
			bool enCustSize = (val == paperSizeCustomString) || (comboBoxPaperSize.Items.Count == 0);
			customSizeGroupBox.Enabled = enCustSize;
		}
		/// <summary>
		/// Converts the chosen preset from inches into the units currently selected and fills the
		/// four boxes. It does nothing until the units combo has a value. If a converted number is
		/// outside a box's range, the boxes after it keep their old values. prevUnits is not
		/// touched because the units do not change.
		/// </summary>
		private void PresetsComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			string val = (string) presetsComboBox.SelectedItem;
			if (!string.IsNullOrEmpty(val))
			{
				RectangleF rf = presetSizes[val];
				ScanSizeRectangle scanSizeRect = new ScanSizeRectangle(TwUN.TWUN_INCHES, rf);
				if (deviceSizeUnitsComboBox.SelectedValue != null)
				{
					try
					{
						RectangleF newUnits = scanSizeRect.GetCoordinates(CurrentEditUnits);
						custSizeLeftNumericUpDown.Value = (decimal) newUnits.Left;
						custSizeTopNumericUpDown.Value = (decimal) newUnits.Top;
						custSizeWidthNumericUpDown.Value = (decimal) newUnits.Width;
						custSizeHeightNumericUpDown.Value = (decimal) newUnits.Height;
					}
					catch
					{
					}
				}
			}
		}

		private void ComboBoxResolutionSelectedIndexChanged(object sender, EventArgs e)
		{
			EnableCustomResolutionFrame(comboBoxResolution.Text);
		}

		private void ComboBoxPaperSizeSelectionChangeCommitted(object sender, EventArgs e)
		{
			EnableCustomSizeFrame(comboBoxPaperSize.Text);
		}

		/// <summary>
		/// Builds a rectangle from the boxes in prevUnits, uses ScanSizeRectangle to express it in
		/// the newly selected unit, writes it back and then records the new unit. Without this step
		/// the numbers would be kept as they are and read in the new unit.
		/// </summary>
		private void DeviceSizeUnitsComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			ScanSizeRectangle scanSizeRect = new ScanSizeRectangle(prevUnits, new RectangleF((float) custSizeLeftNumericUpDown.Value, (float) custSizeTopNumericUpDown.Value, (float) custSizeWidthNumericUpDown.Value, (float) custSizeHeightNumericUpDown.Value));
			TwUN newUnit = CurrentEditUnits;
			RectangleF newUnits = scanSizeRect.GetCoordinates(newUnit);
			custSizeLeftNumericUpDown.Value = (decimal) newUnits.Left;
			custSizeTopNumericUpDown.Value = (decimal) newUnits.Top;
			custSizeWidthNumericUpDown.Value = (decimal) newUnits.Width;
			custSizeHeightNumericUpDown.Value = (decimal) newUnits.Height;
			prevUnits = newUnit;
		}

		/// <summary>
		/// Pushes the selection to the TWAIN interface at once, so the next capability queries are
		/// made against the chosen source.
		/// </summary>
		private void ComboBoxDSListSelectedIndexChanged(object sender, EventArgs e)
		{
			TwainInterface.CurrentSourceName = (string) comboBoxDSList.Items[comboBoxDSList.SelectedIndex];
		}

		/// <summary>
		/// Manual brightness can be edited only while automatic brightness is off.
		/// </summary>
		private void autoBrightnessCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			brightnessNumericUpDown.Enabled = !autoBrightnessCheckBox.Checked;
		}

		/// <summary>
		/// The panel follows this box only when a TWAIN interface exists.
		/// </summary>
		void useCustomTwainSettings_CheckedChanged(object sender, EventArgs e)
		{
			if (TwainInterface != null)
			{
				settingsPanel.Enabled = useCustomTwainSettings.Checked;
			}
		}
		/// <summary>
		/// A container of 0 means the device gives no value for the capability, and the box is then
		/// disabled. Otherwise the range comes from the container's format, and the container is
		/// freed before returning. The tooltip text fills the localised format with min, max and
		/// the device default. Each property is set in its own try; for example, a float-to-decimal
		/// cast throws OverflowException for NaN or for values beyond decimal's range.
		/// </summary>
		private void SetMinMax(NumericUpDown nud, ToolTip tt, IDeviceCapabilities devCaps, int capability)
		{
			string ttText = null;
			string ttFormat = ScanToPDFInstance.Localiser.ResourceString("Preferences.Twain.RangeToolTip.Msg");
			nud.DecimalPlaces = 2;
			int container = devCaps.GetCapabilityContainer(capability);
			if (container != 0)
			{
				int contFormat = devCaps.GetCapabilityContainerFormat(container);
				float def = devCaps.GetCapabilityDefaultValueFloat(container);
				if (contFormat == (int) TwOn.TWON_ENUMERATION)
				{
					if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
						ScanToPDFInstance.WriteLine(InternalName, "Cap=" + capability + " is TWON_ENUMERATION");

					// Collects the listed values and sorts them; the first and last become the
					// bounds. Example: {100, -100, 0} sorts to -100, 0, 100, giving Minimum -100,
					// Maximum 100 and an increment of 1.
					List<float> setCap = new List<float>();
					int count = devCaps.GetCapabilityListItemCount(container);
					float newVal;
					for (int i = 0; i < count; i++)
					{
						bool ok = devCaps.GetCapabilityListContainerFloatValue(container, i, out newVal);
						if (ok)
							setCap.Add((float) newVal);
					}
					setCap.Sort();
					if (setCap.Count > 0)
					{
						float min = setCap[0];
						float max = setCap[setCap.Count - 1];
						if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
							ScanToPDFInstance.WriteLine(InternalName, string.Format("Min={0},Max={1},Step={2}=", min, max, 1));
						try
						{
							nud.DecimalPlaces = 2;
						}
						catch
						{
						}
						try
						{
							nud.Minimum = (decimal) min;
						}
						catch
						{
						}
						try
						{
							nud.Maximum = (decimal) max;
						}
						catch
						{
						}
						try
						{
							nud.Increment = 1;
						}
						catch
						{
						}
						ttText = string.Format(ttFormat, min, max, def);
					}
				}
				else if (contFormat == (int) TwOn.TWON_RANGE)
				{
					if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
						ScanToPDFInstance.WriteLine(InternalName, "Cap=" + capability + " is TWON_RANGE");
					// A range container gives Min, Max and Step directly, and Step becomes the box
					// increment.
					CapabilityRange setCap;
					bool ok = devCaps.GetContainerCapabilityRange(container, out setCap);
					if (ok)
					{
                        if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                            ScanToPDFInstance.WriteLine(InternalName, string.Format("Range is Min={0},Max={1},Step={2}=", setCap.Min, setCap.Max, setCap.Step));
						try
						{
							nud.DecimalPlaces = 2;
						}
						catch
						{
						}
						try
						{
							nud.Minimum = (decimal) setCap.Min;
						}
						catch
						{
						}
						try
						{
							nud.Maximum = (decimal) setCap.Max;
						}
						catch
						{
						}
						try
						{
							nud.Increment = (decimal) setCap.Step;
						}
						catch
						{
						}
						try
						{
							nud.Enabled = nud != brightnessNumericUpDown || !autoBrightnessCheckBox.Checked;
							ttText = string.Format(ttFormat, setCap.Min, setCap.Max, def);
						}
						catch
						{
						}
					}
				}
				else
				{
					if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
						ScanToPDFInstance.WriteLine(InternalName, "Cap=" + capability + " is else (default)");
					// Any other format uses item 0 as the minimum and the last item as the
					// maximum. A failed read falls back to -127 for the minimum and 127 for the
					// maximum, and an item count of 0 always gives 127 for the maximum.
					float min;
					float max;
					bool ok = devCaps.GetCapabilityListContainerFloatValue(container, 0, out min);
					if (!ok)
						min = -127F;
					int count = devCaps.GetCapabilityListItemCount(container);
					if (count <= 0
						|| !devCaps.GetCapabilityListContainerFloatValue(container, count - 1, out max))
						max = 127F;
					if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
						ScanToPDFInstance.WriteLine(InternalName, string.Format("Min={0},Max={1},Step={2}=", min, max, 1));
					try
					{
						nud.DecimalPlaces = 2;
					}
					catch
					{
					}
					try
					{
						nud.Minimum = (decimal) min;
					}
					catch
					{
					}
					try
					{
						nud.Maximum = (decimal) max;
					}
					catch
					{
					}
					try
					{
						nud.Increment = 1;
					}
					catch
					{
					}
					ttText = string.Format(ttFormat, min, max, def);
				}
				nud.Enabled = nud != brightnessNumericUpDown || !autoBrightnessCheckBox.Checked;
				devCaps.FreeCapabilityContainer(container);
				if (!string.IsNullOrEmpty(ttText))
					tt.SetToolTip(nud, ttText);
			}
			else
			{			
				nud.Enabled = false;
			}
		}
		/// <summary>
		/// Lists the flatbed first, then the feeder, whichever the device has. The feeder is
		/// preselected when the saved settings use the ADF; otherwise index 0 is selected.
		/// </summary>
		private void LoadAvailablePaperSourceList(IDeviceCapabilities deviceCapabilities)
		{
			int indexToSelect = 0;
			comboBoxPaperSource.BeginUpdate();
			comboBoxPaperSource.Items.Clear();
			if (deviceCapabilities.HasFlatBed)
				comboBoxPaperSource.Items.Add(PaperSource.FlatBed.ToString());
			if (deviceCapabilities.HasFeeder)
			{
				int k = comboBoxPaperSource.Items.Add(PaperSource.DocumentFeeder.ToString());
				if (EditedSettings.UseADF)
					indexToSelect = k;
			}
			comboBoxPaperSource.SelectedIndex = indexToSelect;
			comboBoxPaperSource.EndUpdate();
		}

		#region Designer
		/// <summary>
		/// Owns the three tool tips so that Dispose releases them.
		/// </summary>
		private IContainer components;
		private CheckBox autoBrightnessCheckBox;
		private Label customDpiLabel;
		private ComboBox comboBoxOrientation;
		private Label labelOrientation;
		private ComboBox comboBoxPaperSize;
		private Label labelPaperSize;
		private ComboBox comboBoxDSList;
		private Label labelColourMode;
		private Label labelSourceName;
		private Label labelBrightness;
		private Label labelContrast;
		private Label labelThreshold;
		private NumericUpDown contrastNumericUpDown;
		private ComboBox comboBoxColourMode;
		private NumericUpDown customResolutionNumericUpDown;
		private ComboBox comboBoxPaperSource;
		private Label paperSourceLabel;
		private CheckBox autoNegateCheckBox;
		private CheckBox showProgressCheckBox;
		private GroupBox customSizeGroupBox;
		private ComboBox presetsComboBox;
		private ComboBox deviceSizeUnitsComboBox;
		private NumericUpDown custSizeTopNumericUpDown;
		private NumericUpDown custSizeLeftNumericUpDown;
		private NumericUpDown custSizeHeightNumericUpDown;
		private NumericUpDown custSizeWidthNumericUpDown;
		private Label labelSizeTop;
		private Label labelSizeLeft;
		private Label labelDeviceSizeUnits;
		private Label labelSizeHeight;
		private Label labelSizeWidth;
		private Label labelPresets;
		private Label labelResolution;
		private CheckBox autoFeedCheckBox;
		private CheckBox duplexCheckBox;
		private CheckBox showDeviceUICheckBox;
		private NumericUpDown brightnessNumericUpDown;
		private ComboBox comboBoxResolution;
		private NumericUpDown thresholdNumericUpDown;
		private ToolTip brightnessToolTip;
		private ToolTip contrastToolTip;
		private ToolTip thresholdToolTip;
		private Panel settingsPanel;
		private CheckBox useCustomTwainSettings;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Every editing control lives inside settingsPanel, so disabling the panel disables them
		/// all at once. The enable checkbox sits outside the panel and so stays usable while the
		/// panel is disabled.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			autoBrightnessCheckBox = new CheckBox();
			customDpiLabel = new Label();
			comboBoxOrientation = new ComboBox();
			labelOrientation = new Label();
			comboBoxPaperSize = new ComboBox();
			labelPaperSize = new Label();
			comboBoxDSList = new ComboBox();
			labelColourMode = new Label();
			labelSourceName = new Label();
			labelBrightness = new Label();
			labelContrast = new Label();
			labelThreshold = new Label();
			contrastNumericUpDown = new NumericUpDown();
			comboBoxColourMode = new ComboBox();
			customResolutionNumericUpDown = new NumericUpDown();
			comboBoxPaperSource = new ComboBox();
			paperSourceLabel = new Label();
			autoNegateCheckBox = new CheckBox();
			showProgressCheckBox = new CheckBox();
			customSizeGroupBox = new GroupBox();
			presetsComboBox = new ComboBox();
			deviceSizeUnitsComboBox = new ComboBox();
			custSizeTopNumericUpDown = new NumericUpDown();
			custSizeLeftNumericUpDown = new NumericUpDown();
			custSizeHeightNumericUpDown = new NumericUpDown();
			custSizeWidthNumericUpDown = new NumericUpDown();
			labelSizeTop = new Label();
			labelSizeLeft = new Label();
			labelDeviceSizeUnits = new Label();
			labelSizeHeight = new Label();
			labelSizeWidth = new Label();
			labelPresets = new Label();
			labelResolution = new Label();
			autoFeedCheckBox = new CheckBox();
			duplexCheckBox = new CheckBox();
			showDeviceUICheckBox = new CheckBox();
			brightnessNumericUpDown = new NumericUpDown();
			comboBoxResolution = new ComboBox();
			thresholdNumericUpDown = new NumericUpDown();
			brightnessToolTip = new ToolTip(components);
			contrastToolTip = new ToolTip(components);
			thresholdToolTip = new ToolTip(components);
			settingsPanel = new Panel();
			useCustomTwainSettings = new CheckBox();
			((ISupportInitialize) contrastNumericUpDown).BeginInit();
			((ISupportInitialize) customResolutionNumericUpDown).BeginInit();
			customSizeGroupBox.SuspendLayout();
			((ISupportInitialize) custSizeTopNumericUpDown).BeginInit();
			((ISupportInitialize) custSizeLeftNumericUpDown).BeginInit();
			((ISupportInitialize) custSizeHeightNumericUpDown).BeginInit();
			((ISupportInitialize) custSizeWidthNumericUpDown).BeginInit();
			((ISupportInitialize) brightnessNumericUpDown).BeginInit();
			((ISupportInitialize) thresholdNumericUpDown).BeginInit();
			settingsPanel.SuspendLayout();
			SuspendLayout();

			autoBrightnessCheckBox.Location = new Point(240, 325);
			autoBrightnessCheckBox.Name = "autoBrightnessCheckBox";
			autoBrightnessCheckBox.Size = new Size(268, 24);
			autoBrightnessCheckBox.TabIndex = 128;
			autoBrightnessCheckBox.UseVisualStyleBackColor = true;

			customDpiLabel.Location = new Point(375, 288);
			customDpiLabel.Name = "customDpiLabel";
			customDpiLabel.Size = new Size(42, 22);
			customDpiLabel.TabIndex = 127;
			customDpiLabel.Text = "dpi";
			customDpiLabel.TextAlign = ContentAlignment.MiddleLeft;
			customDpiLabel.Visible = false;

			comboBoxOrientation.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxOrientation.Location = new Point(109, 235);
			comboBoxOrientation.Name = "comboBoxOrientation";
			comboBoxOrientation.Size = new Size(145, 21);
			comboBoxOrientation.TabIndex = 111;

			labelOrientation.Location = new Point(3, 237);
			labelOrientation.Name = "labelOrientation";
			labelOrientation.Size = new Size(105, 17);
			labelOrientation.TabIndex = 112;
			labelOrientation.TextAlign = ContentAlignment.MiddleLeft;

			comboBoxPaperSize.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxPaperSize.Location = new Point(108, 125);
			comboBoxPaperSize.Name = "comboBoxPaperSize";
			comboBoxPaperSize.Size = new Size(197, 21);
			comboBoxPaperSize.Sorted = true;
			comboBoxPaperSize.TabIndex = 109;

			labelPaperSize.Location = new Point(2, 125);
			labelPaperSize.Name = "labelPaperSize";
			labelPaperSize.Size = new Size(105, 17);
			labelPaperSize.TabIndex = 110;
			labelPaperSize.TextAlign = ContentAlignment.MiddleLeft;

			comboBoxDSList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBoxDSList.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxDSList.Location = new Point(110, 3);
			comboBoxDSList.Name = "comboBoxDSList";
			comboBoxDSList.Size = new Size(269, 21);
			comboBoxDSList.TabIndex = 103;

			labelColourMode.Location = new Point(3, 264);
			labelColourMode.Name = "labelColourMode";
			labelColourMode.Size = new Size(105, 17);
			labelColourMode.TabIndex = 116;
			labelColourMode.TextAlign = ContentAlignment.MiddleLeft;

			labelSourceName.Location = new Point(2, 4);
			labelSourceName.Name = "labelSourceName";
			labelSourceName.Size = new Size(105, 17);
			labelSourceName.TabIndex = 102;
			labelSourceName.TextAlign = ContentAlignment.MiddleLeft;

			labelBrightness.Location = new Point(3, 328);
			labelBrightness.Name = "labelBrightness";
			labelBrightness.Size = new Size(105, 17);
			labelBrightness.TabIndex = 122;
			labelBrightness.TextAlign = ContentAlignment.MiddleLeft;

			labelContrast.Location = new Point(3, 357);
			labelContrast.Name = "labelContrast";
			labelContrast.Size = new Size(105, 17);
			labelContrast.TabIndex = 120;
			labelContrast.TextAlign = ContentAlignment.MiddleLeft;

			labelThreshold.Location = new Point(3, 384);
			labelThreshold.Name = "labelThreshold";
			labelThreshold.Size = new Size(105, 17);
			labelThreshold.TabIndex = 119;
			labelThreshold.TextAlign = ContentAlignment.MiddleLeft;

			contrastNumericUpDown.Location = new Point(109, 355);
			contrastNumericUpDown.Maximum = 1000;
			contrastNumericUpDown.Minimum = -1000;
			contrastNumericUpDown.Name = "contrastNumericUpDown";
			contrastNumericUpDown.Size = new Size(100, 20);
			contrastNumericUpDown.TabIndex = 117;
			contrastNumericUpDown.TextAlign = HorizontalAlignment.Right;

			comboBoxColourMode.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxColourMode.Location = new Point(109, 262);
			comboBoxColourMode.Name = "comboBoxColourMode";
			comboBoxColourMode.Size = new Size(147, 21);
			comboBoxColourMode.TabIndex = 113;

			customResolutionNumericUpDown.Location = new Point(287, 289);
			customResolutionNumericUpDown.Maximum = 1000;
			customResolutionNumericUpDown.Name = "customResolutionNumericUpDown";
			customResolutionNumericUpDown.Size = new Size(86, 20);
			customResolutionNumericUpDown.TabIndex = 126;
			customResolutionNumericUpDown.TextAlign = HorizontalAlignment.Right;
			customResolutionNumericUpDown.Visible = false;

			comboBoxPaperSource.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxPaperSource.Location = new Point(108, 93);
			comboBoxPaperSource.Name = "comboBoxPaperSource";
			comboBoxPaperSource.Size = new Size(197, 21);
			comboBoxPaperSource.TabIndex = 124;

			paperSourceLabel.Location = new Point(2, 94);
			paperSourceLabel.Name = "paperSourceLabel";
			paperSourceLabel.Size = new Size(105, 17);
			paperSourceLabel.TabIndex = 125;
			paperSourceLabel.TextAlign = ContentAlignment.MiddleLeft;

			autoNegateCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			autoNegateCheckBox.Location = new Point(108, 417);
			autoNegateCheckBox.Name = "autoNegateCheckBox";
			autoNegateCheckBox.Size = new Size(269, 19);
			autoNegateCheckBox.TabIndex = 105;

			showProgressCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			showProgressCheckBox.Location = new Point(110, 59);
			showProgressCheckBox.Name = "showProgressCheckBox";
			showProgressCheckBox.Size = new Size(269, 19);
			showProgressCheckBox.TabIndex = 106;

			customSizeGroupBox.Controls.Add(presetsComboBox);
			customSizeGroupBox.Controls.Add(deviceSizeUnitsComboBox);
			customSizeGroupBox.Controls.Add(custSizeTopNumericUpDown);
			customSizeGroupBox.Controls.Add(custSizeLeftNumericUpDown);
			customSizeGroupBox.Controls.Add(custSizeHeightNumericUpDown);
			customSizeGroupBox.Controls.Add(custSizeWidthNumericUpDown);
			customSizeGroupBox.Controls.Add(labelSizeTop);
			customSizeGroupBox.Controls.Add(labelSizeLeft);
			customSizeGroupBox.Controls.Add(labelDeviceSizeUnits);
			customSizeGroupBox.Controls.Add(labelSizeHeight);
			customSizeGroupBox.Controls.Add(labelSizeWidth);
			customSizeGroupBox.Controls.Add(labelPresets);
			customSizeGroupBox.Location = new Point(108, 156);
			customSizeGroupBox.Name = "customSizeGroupBox";
			customSizeGroupBox.Size = new Size(400, 69);
			customSizeGroupBox.TabIndex = 123;
			customSizeGroupBox.TabStop = false;

			presetsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			presetsComboBox.DropDownWidth = 70;
			presetsComboBox.Location = new Point(343, 39);
			presetsComboBox.MaxDropDownItems = 15;
			presetsComboBox.Name = "presetsComboBox";
			presetsComboBox.Size = new Size(47, 21);
			presetsComboBox.Sorted = true;
			presetsComboBox.TabIndex = 17;

			deviceSizeUnitsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			deviceSizeUnitsComboBox.Location = new Point(262, 39);
			deviceSizeUnitsComboBox.Name = "deviceSizeUnitsComboBox";
			deviceSizeUnitsComboBox.Size = new Size(64, 21);
			deviceSizeUnitsComboBox.TabIndex = 16;

			custSizeTopNumericUpDown.DecimalPlaces = 2;
			custSizeTopNumericUpDown.Location = new Point(69, 39);
			custSizeTopNumericUpDown.Maximum = 800;
			custSizeTopNumericUpDown.Name = "custSizeTopNumericUpDown";
			custSizeTopNumericUpDown.Size = new Size(62, 20);
			custSizeTopNumericUpDown.TabIndex = 13;

			custSizeLeftNumericUpDown.DecimalPlaces = 2;
			custSizeLeftNumericUpDown.Location = new Point(7, 39);
			custSizeLeftNumericUpDown.Maximum = 800;
			custSizeLeftNumericUpDown.Name = "custSizeLeftNumericUpDown";
			custSizeLeftNumericUpDown.Size = new Size(62, 20);
			custSizeLeftNumericUpDown.TabIndex = 12;

			custSizeHeightNumericUpDown.DecimalPlaces = 2;
			custSizeHeightNumericUpDown.Location = new Point(193, 39);
			custSizeHeightNumericUpDown.Maximum = 800;
			custSizeHeightNumericUpDown.Name = "custSizeHeightNumericUpDown";
			custSizeHeightNumericUpDown.Size = new Size(62, 20);
			custSizeHeightNumericUpDown.TabIndex = 15;

			custSizeWidthNumericUpDown.DecimalPlaces = 2;
			custSizeWidthNumericUpDown.Location = new Point(131, 39);
			custSizeWidthNumericUpDown.Maximum = 800;
			custSizeWidthNumericUpDown.Name = "custSizeWidthNumericUpDown";
			custSizeWidthNumericUpDown.Size = new Size(62, 20);
			custSizeWidthNumericUpDown.TabIndex = 14;

			labelSizeTop.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			labelSizeTop.Location = new Point(71, 19);
			labelSizeTop.Name = "labelSizeTop";
			labelSizeTop.Size = new Size(56, 20);
			labelSizeTop.TabIndex = 35;
			labelSizeTop.TextAlign = ContentAlignment.MiddleCenter;

			labelSizeLeft.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			labelSizeLeft.Location = new Point(7, 19);
			labelSizeLeft.Name = "labelSizeLeft";
			labelSizeLeft.Size = new Size(56, 20);
			labelSizeLeft.TabIndex = 34;
			labelSizeLeft.TextAlign = ContentAlignment.MiddleCenter;

			labelDeviceSizeUnits.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			labelDeviceSizeUnits.Location = new Point(269, 19);
			labelDeviceSizeUnits.Name = "labelDeviceSizeUnits";
			labelDeviceSizeUnits.Size = new Size(56, 20);
			labelDeviceSizeUnits.TabIndex = 30;
			labelDeviceSizeUnits.TextAlign = ContentAlignment.MiddleCenter;

			labelSizeHeight.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			labelSizeHeight.Location = new Point(197, 19);
			labelSizeHeight.Name = "labelSizeHeight";
			labelSizeHeight.Size = new Size(56, 20);
			labelSizeHeight.TabIndex = 24;
			labelSizeHeight.TextAlign = ContentAlignment.MiddleCenter;

			labelSizeWidth.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			labelSizeWidth.Location = new Point(137, 19);
			labelSizeWidth.Name = "labelSizeWidth";
			labelSizeWidth.Size = new Size(56, 20);
			labelSizeWidth.TabIndex = 22;
			labelSizeWidth.Text = "\r\n";
			labelSizeWidth.TextAlign = ContentAlignment.MiddleCenter;

			labelPresets.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			labelPresets.Location = new Point(337, 9);
			labelPresets.Name = "labelPresets";
			labelPresets.Size = new Size(56, 30);
			labelPresets.TabIndex = 33;
			labelPresets.TextAlign = ContentAlignment.MiddleCenter;

			labelResolution.Location = new Point(3, 290);
			labelResolution.Name = "labelResolution";
			labelResolution.Size = new Size(105, 17);
			labelResolution.TabIndex = 121;
			labelResolution.TextAlign = ContentAlignment.MiddleLeft;

			autoFeedCheckBox.Location = new Point(336, 122);
			autoFeedCheckBox.Name = "autoFeedCheckBox";
			autoFeedCheckBox.Size = new Size(172, 25);
			autoFeedCheckBox.TabIndex = 107;

			duplexCheckBox.Location = new Point(336, 93);
			duplexCheckBox.Name = "duplexCheckBox";
			duplexCheckBox.Size = new Size(172, 25);
			duplexCheckBox.TabIndex = 108;

			showDeviceUICheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			showDeviceUICheckBox.Location = new Point(110, 35);
			showDeviceUICheckBox.Name = "showDeviceUICheckBox";
			showDeviceUICheckBox.Size = new Size(272, 23);
			showDeviceUICheckBox.TabIndex = 104;

			brightnessNumericUpDown.Location = new Point(109, 326);
			brightnessNumericUpDown.Maximum = 1000;
			brightnessNumericUpDown.Minimum = -1000;
			brightnessNumericUpDown.Name = "brightnessNumericUpDown";
			brightnessNumericUpDown.Size = new Size(100, 20);
			brightnessNumericUpDown.TabIndex = 115;
			brightnessNumericUpDown.TextAlign = HorizontalAlignment.Right;

			comboBoxResolution.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxResolution.Location = new Point(109, 288);
			comboBoxResolution.Name = "comboBoxResolution";
			comboBoxResolution.Size = new Size(148, 21);
			comboBoxResolution.TabIndex = 114;

			thresholdNumericUpDown.Location = new Point(109, 382);
			thresholdNumericUpDown.Maximum = 1000;
			thresholdNumericUpDown.Minimum = -1000;
			thresholdNumericUpDown.Name = "thresholdNumericUpDown";
			thresholdNumericUpDown.Size = new Size(100, 20);
			thresholdNumericUpDown.TabIndex = 118;
			thresholdNumericUpDown.TextAlign = HorizontalAlignment.Right;

			settingsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			settingsPanel.Controls.Add(comboBoxDSList);
			settingsPanel.Controls.Add(thresholdNumericUpDown);
			settingsPanel.Controls.Add(autoBrightnessCheckBox);
			settingsPanel.Controls.Add(comboBoxResolution);
			settingsPanel.Controls.Add(customDpiLabel);
			settingsPanel.Controls.Add(brightnessNumericUpDown);
			settingsPanel.Controls.Add(comboBoxOrientation);
			settingsPanel.Controls.Add(showDeviceUICheckBox);
			settingsPanel.Controls.Add(labelOrientation);
			settingsPanel.Controls.Add(duplexCheckBox);
			settingsPanel.Controls.Add(comboBoxPaperSize);
			settingsPanel.Controls.Add(autoFeedCheckBox);
			settingsPanel.Controls.Add(labelPaperSize);
			settingsPanel.Controls.Add(labelResolution);
			settingsPanel.Controls.Add(customSizeGroupBox);
			settingsPanel.Controls.Add(labelColourMode);
			settingsPanel.Controls.Add(showProgressCheckBox);
			settingsPanel.Controls.Add(labelSourceName);
			settingsPanel.Controls.Add(autoNegateCheckBox);
			settingsPanel.Controls.Add(labelBrightness);
			settingsPanel.Controls.Add(paperSourceLabel);
			settingsPanel.Controls.Add(labelContrast);
			settingsPanel.Controls.Add(comboBoxPaperSource);
			settingsPanel.Controls.Add(labelThreshold);
			settingsPanel.Controls.Add(customResolutionNumericUpDown);
			settingsPanel.Controls.Add(contrastNumericUpDown);
			settingsPanel.Controls.Add(comboBoxColourMode);
			settingsPanel.Location = new Point(0, 35);
			settingsPanel.Name = "settingsPanel";
			settingsPanel.Size = new Size(514, 446);
			settingsPanel.TabIndex = 130;

			useCustomTwainSettings.AutoSize = true;
			useCustomTwainSettings.Location = new Point(4, 4);
			useCustomTwainSettings.Name = "useCustomTwainSettings";
			useCustomTwainSettings.Size = new Size(15, 14);
			useCustomTwainSettings.TabIndex = 131;
			useCustomTwainSettings.UseVisualStyleBackColor = true;
			useCustomTwainSettings.CheckedChanged += useCustomTwainSettings_CheckedChanged;

			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(useCustomTwainSettings);
			Controls.Add(settingsPanel);
			Name = "TwainSettingsUserControl";
			Size = new Size(517, 484);
			((ISupportInitialize) contrastNumericUpDown).EndInit();
			((ISupportInitialize) customResolutionNumericUpDown).EndInit();
			customSizeGroupBox.ResumeLayout(false);
			((ISupportInitialize) custSizeTopNumericUpDown).EndInit();
			((ISupportInitialize) custSizeLeftNumericUpDown).EndInit();
			((ISupportInitialize) custSizeHeightNumericUpDown).EndInit();
			((ISupportInitialize) custSizeWidthNumericUpDown).EndInit();
			((ISupportInitialize) brightnessNumericUpDown).EndInit();
			((ISupportInitialize) thresholdNumericUpDown).EndInit();
			settingsPanel.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
