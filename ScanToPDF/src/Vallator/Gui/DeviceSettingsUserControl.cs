/*
 * Provides a WinForms panel that edits a CaptureDeviceSettings object for scanners found through
 * TWAIN and WIA. Initialize wires the control to the host, loads size presets and localised texts,
 * fills the device list asynchronously, and then enables the panel according to the settings'
 * Enabled flag. LoadData copies the stored settings into the controls and then narrows the
 * controls to what the viewed device's capabilities report. FlushData writes the control values
 * back into the same settings object, one field at a time. The actOnChange flag and the prevUnits
 * field are shared across these methods to keep programmatic updates and unit conversions
 * consistent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Vallator.Core;
using Vallator.Core.Localisation;
using Vallator.Capture;
using System.Threading.Tasks;
using System.Xml;
using System.Globalization;
using System.IO;
using ScanToPDF.UI;
using Vallator.Wia;
using Vallator.Twain;
using ScanToPDF.Plugin;
using ScanToPDFUI.WinForms.Controls;

namespace Vallator.Gui
{
  /// <summary>
	/// TWAIN settings user control
	/// </summary>
	public class DeviceSettingsUserControl : UserControl , ILocalisable
	{
    /// <summary>
    /// Created in the constructor rather than the designer, so it sits outside settingsPanel and
    /// stays usable while the panel is disabled; its Checked state becomes EditedSettings.Enabled
    /// in FlushData.
    /// </summary>
    private ScanToPDFUI.WinForms.Controls.ToggleSwitch useCustomDeviceSettings;

    private IScanToPDF ScanToPDFInstance { get; set; }

    private MainFrame mainFrame { get; set; }

    /// <summary>
    /// Name used as the source in trace output; Initialize falls back to the control's Name when
    /// none is given.
    /// </summary>
    private string InternalName { get; set; }

    /// <summary>
    /// Device whose capabilities drive LoadData; replaced when the user picks another entry in the
    /// device list.
    /// </summary>
    internal CaptureDevice CurrentViewedDevice { get; set; }

    /// <summary>
    /// The settings object that LoadData reads and FlushData writes in place; while it is null both
    /// methods return without touching anything.
    /// </summary>
    private CaptureDeviceSettings EditedSettings  { get; set; }

    /// <summary>
    /// Maps each supported unit to its display text; the keys exist from construction with empty
    /// texts, and LoadLanguageDependentResources fills in the texts.
    /// </summary>
    IDictionary<TwUN, string> unitsKeyValueDictionary;

    /// <summary>
    /// Units the custom-size boxes currently hold, so a unit change can convert from the old units
    /// to the new ones.
    /// </summary>
    TwUN prevUnits;

    /// <summary>
    /// Paper-size entry that stands for TWSS_NONE; FlushData maps this text, or an empty selection,
    /// back to TWSS_NONE.
    /// </summary>
    readonly string paperSizeCustomString = " Custom size";

    /// <summary>
    /// Resolution text that reveals the free-entry dpi box; any other non-empty text is parsed as
    /// the resolution itself.
    /// </summary>
    readonly string resolutionCustomString = "Custom";

    /// <summary>
    /// Preset name to rectangle, filled from the XML file or from LoadPredefined; the rectangles
    /// are read as inches when a preset is picked.
    /// </summary>
    Dictionary<string, RectangleF> presetSizes;

    /// <summary>
    /// False while the device list is being changed by code, so its SelectedIndexChanged handler
    /// does not reload data; stays false until Initialize has attached that handler.
    /// </summary>
    bool actOnChange;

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

    public DeviceSettingsUserControl()
    {
      InitializeComponent();
      // The toggle is added to the control's own Controls at the top-left; Initialize later places
      // settingsPanel below it or at the top, depending on whether it is shown.
      SuspendLayout();
      try
      {
        useCustomDeviceSettings = new ToggleSwitch();
        useCustomDeviceSettings.Location = new System.Drawing.Point(0, 0);
        useCustomDeviceSettings.Name = "useCustomTwainSettings";
        this.useCustomDeviceSettings.TabIndex = 1;
        Controls.Add(useCustomDeviceSettings);
        // Panel enabling follows the toggle only when a TWAIN manager is available or at least one
        // device is listed, so an empty system cannot enable the settings.
        useCustomDeviceSettings.CheckedChanged += (sender,e) => {
          if (TWAINManager.IsAvailable || comboBoxDSList.Items.Count > 0)
          {
            settingsPanel.Enabled = useCustomDeviceSettings.Checked;
          }
        };
      } catch {}
      ResumeLayout();

      unitsKeyValueDictionary = new Dictionary<TwUN, string>();
      // Both unit keys must exist before the localiser assigns texts by index and before any list
      // is bound to this dictionary.
      unitsKeyValueDictionary.Add(TwUN.TWUN_CENTIMETERS, string.Empty);
      unitsKeyValueDictionary.Add(TwUN.TWUN_INCHES, string.Empty);
      // Set up event listeners
      presetsComboBox.SelectedIndexChanged += PresetsComboBoxSelectedIndexChanged;
      deviceSizeUnitsComboBox.SelectedIndexChanged += DeviceSizeUnitsComboBoxSelectedIndexChanged;
      autoBrightnessCheckBox.CheckedChanged += autoBrightnessCheckBox_CheckedChanged;
      comboBoxPaperSize.SelectionChangeCommitted += ComboBoxPaperSizeSelectionChangeCommitted;
    }
    
    public void LoadLanguageDependentResources(ILocaliser localiser)
    {
			if(localiser != null)
      {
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
        // Rebinds the units list after its texts change, keeping the current selection; on the
        // first call nothing is selected yet, so CurrentEditUnits yields centimetres.
        WinformsHelper.LoadListControl(deviceSizeUnitsComboBox, unitsKeyValueDictionary, CurrentEditUnits,false);
        labelDeviceSizeUnits.Text = localiser.ResourceString("Preferences.Twain.Units.Text");
        labelSizeLeft.Text = localiser.ResourceString("Preferences.Twain.Left.Text");
        labelSizeTop.Text = localiser.ResourceString("Preferences.Twain.Top.Text");
        labelSizeWidth.Text = localiser.ResourceString("Preferences.Twain.Width.Text");
        labelSizeHeight.Text = localiser.ResourceString("Preferences.Twain.Height.Text");
        customSizeGroupBox.Text = localiser.ResourceString("Preferences.Twain.CustomSizeGroupBox.Text");
        labelPresets.Text = localiser.ResourceString("Preferences.Twain.PresetSizes.Text");
        autoNegateCheckBox.Text = localiser.ResourceString("Preferences.Twain.AutoNegate.Text");
        if (useCustomDeviceSettings != null)
        {
          useCustomDeviceSettings.LoadLanguageDependentResources(localiser);
        }
      }
    }

    /// <summary>
    /// Sequence: store host references, load presets, apply texts, disable the panel, await the
    /// device list, pick the current device, then set the toggle and panel state. Being async void,
    /// it returns to the caller at the first await, so everything from the device list onward
    /// finishes later. The list's change handler is attached last, and actOnChange is set only
    /// after it.
    /// </summary>
    public async void Initialize(IScanToPDF scanToPDFInstance, string internalName, bool showEnableFlag, bool showSource, CaptureDeviceSettings deviceSettings, string customXmlPagesSizesPath)
    {
      ScanToPDFInstance = scanToPDFInstance;
      // The cast yields null when the main UI element is not a MainFrame.
      mainFrame = scanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.Main) as MainFrame;
      InternalName = internalName;

      if(string.IsNullOrEmpty(InternalName))
      {
        InternalName = Name;
      }
      
      // Load the settings
      EditedSettings = deviceSettings;
      CurrentViewedDevice = ScanToPDFInstance.SelectedDevice;
      LoadScanSizePresets(customXmlPagesSizesPath);
      LoadLanguageDependentResources(scanToPDFInstance.Localiser);
      settingsPanel.Enabled = false;
      labelSourceName.Visible = showSource;
      comboBoxDSList.Visible = showSource;

      // The toggle is kept disabled in both branches until the device list has loaded, so it
      // cannot be flipped halfway through initialisation.
      if (showEnableFlag)
      {
        useCustomDeviceSettings.Enabled = false;
        useCustomDeviceSettings.Visible = true;
        // Places the panel 10 pixels below the visible toggle; in the hidden-toggle branch the
        // panel moves up to the top.
        settingsPanel.Top = useCustomDeviceSettings.Top + useCustomDeviceSettings.Height + 10;
      }
      else
      {
        useCustomDeviceSettings.Enabled = false;
        useCustomDeviceSettings.Visible= false;
        settingsPanel.Top = 0;
      }

      IDictionary<CaptureDevice, string> deviceList = await RetrieveDeviceList();
      if (deviceList != null && deviceList.Count > 0)
      {
        // Binds the device dictionary to the list and returns the index of the host's selected
        // device, or a negative value when it is not listed.
        int selectedIndex = WinformsHelper.LoadListControlWithIComparableObject(comboBoxDSList, deviceList, CurrentViewedDevice);

        if (selectedIndex > -1)
        {
          comboBoxDSList.SelectedIndex = selectedIndex;
        }
      }
      else
      {
        // With no TWAIN or WIA devices, the whole control is disabled, not just the panel.
        Enabled = false;
      }

      if (showEnableFlag)
      {
        // The toggle is only checked when the saved settings are enabled and there is a device to
        // apply them to.
        useCustomDeviceSettings.Checked = EditedSettings.Enabled && comboBoxDSList.Items.Count > 0;
        useCustomDeviceSettings.Enabled = true;
        useCustomDeviceSettings.Refresh();
        settingsPanel.Enabled = EditedSettings.Enabled;
      }
      else
      {
        settingsPanel.Enabled = true;
        // Without a visible toggle, the settings are always treated as enabled, so FlushData
        // stores Enabled as true unless LoadData has cleared the toggle.
        useCustomDeviceSettings.Checked = true;
      }

      // Attached after the initial selection, so setting SelectedIndex above does not trigger
      // LoadData.
      comboBoxDSList.SelectedIndexChanged += (sender,e) =>
      {
        if (actOnChange)
        {
          CurrentViewedDevice = (CaptureDevice)comboBoxDSList.SelectedValue;
          LoadData();
        }
      };
      actOnChange = true;
    }

    /// <summary>
    /// Collects TWAIN devices first and WIA devices second into one dictionary keyed by device,
    /// with the display name as the value. An exception from the WIA manager is swallowed, leaving
    /// only the TWAIN devices. When any device was found, it polls every 10 ms until the control
    /// has been created before returning. When no device was found, it returns the empty dictionary
    /// at once.
    /// </summary>
    async Task<IDictionary<CaptureDevice, string>> RetrieveDeviceList()
    {
      IDictionary<CaptureDevice, string> devices = new Dictionary<CaptureDevice, string>();

      List<TwainDevice> twainDevices = TWAINManager.Devices;
      List<WiaDevice> wiaDevices = null;

      try
      {
        wiaDevices = WIAManager.Devices;
      }
      catch
      {
        //Fail silently
      }

      if (twainDevices != null)
      {
        foreach (TwainDevice twainDevice in twainDevices)
        {
          // Dictionary.Add throws if the same device key is added twice.
          devices.Add(twainDevice, twainDevice.DisplayName);
        }
      }
      
      if (wiaDevices != null)
      {
        foreach (WiaDevice wiaDevice in wiaDevices)
        {
          devices.Add(wiaDevice, wiaDevice.DisplayName);
        }
      }

      if (devices != null && devices.Count > 0)
      {
        while (!Created)
        {
          await Task.Delay(10);
        }
      }

      return devices;
    }

    /// <summary>
    /// Reads EditedSettings into the controls first, then queries the viewed device and narrows the
    /// lists and numeric limits to what it reports. If there is no viewed device, or it gives no
    /// capabilities, the toggle is cleared and loading stops early. A non-zero LastError stops
    /// loading after only the UI and progress checkboxes have been set. Most steps sit in their own
    /// try block, so one failure leaves the remaining controls still loaded.
    /// </summary>
    public void LoadData(CaptureDeviceDescriptor captureDeviceDescriptor = null)
    {
      if (EditedSettings == null)
      {
        return;
      }
      
      // The units list is set to the stored units before the coordinates are written, and
      // prevUnits is updated afterwards. A later unit change therefore converts from the units the
      // values were saved in.
      WinformsHelper.LoadListControl(deviceSizeUnitsComboBox, unitsKeyValueDictionary, EditedSettings.CustomScanSize.DeviceSizeUnits,false);
      // The four assignments share one try block, so a value outside the box's 0 to 800 range
      // stops the remaining coordinates from being set.
      try
      {
        RectangleF coords = EditedSettings.CustomScanSize.Coordinates;
        custSizeLeftNumericUpDown.Value =(decimal)coords.Left;
        custSizeTopNumericUpDown.Value =(decimal)coords.Top;
        custSizeWidthNumericUpDown.Value =(decimal)coords.Width;
        custSizeHeightNumericUpDown.Value = (decimal)coords.Height;
      } catch {}
      prevUnits = EditedSettings.CustomScanSize.DeviceSizeUnits;

      try
      {
      if (presetSizes != null && presetSizes.Count > 0)
      {
        // Copies the preset names into the list, which is sorted by the designer; the list is
        // replaced only when at least one preset exists.
        string[] presetSizeNames = new string[presetSizes.Count];
        presetSizes.Keys.CopyTo(presetSizeNames, 0);   
        presetsComboBox.Items.Clear();
        presetsComboBox.Items.AddRange(presetSizeNames);
      }
      }
      catch{}

      showDeviceUICheckBox.Checked = EditedSettings.ShowDeviceUI;
      showProgressCheckBox.Checked = EditedSettings.ShowCaptureProgress;
      duplexCheckBox.Checked = EditedSettings.EnableDuplex;
      autoFeedCheckBox.Checked = EditedSettings.UseAutoFeed;
      autoBrightnessCheckBox.Checked = EditedSettings.AutoBrightness;
      try
      {
        brightnessNumericUpDown.Value = (decimal)EditedSettings.Brightness;
      } catch{}
      try
      {
        contrastNumericUpDown.Value = (decimal)EditedSettings.Contrast;
      } catch{}
      try
      {
        thresholdNumericUpDown.Value = (decimal)EditedSettings.Threshold;
      } catch{}
      try
      {
        autoNegateCheckBox.Checked = EditedSettings.AutoNegate;
      } catch{}

      
      try
      {
        // Selects the list entry whose display name matches the given descriptor. actOnChange is
        // cleared around the selection so the list handler does not call LoadData again from
        // inside LoadData.
        if (captureDeviceDescriptor != null)
        {
          int catureDeviceDescriptorIndex = GetCaptureDeviceIndexFromName(captureDeviceDescriptor.DisplayName);
          if (catureDeviceDescriptorIndex > -1)
          {
            actOnChange = false;
            comboBoxDSList.SelectedIndex = catureDeviceDescriptorIndex;
            KeyValuePair<CaptureDevice, string> currentDevice = (KeyValuePair<CaptureDevice, string>)comboBoxDSList.Items[catureDeviceDescriptorIndex];
            CurrentViewedDevice = currentDevice.Key;
            actOnChange = true;
          }
        }
      } catch 
      {
      }

      // We're working with a capture device not selected as listed device, but treated the same
      try
      {
        ICaptureDeviceCapabilities captureDeviceCapabilities =null;
        if (CurrentViewedDevice == null)
        {
          useCustomDeviceSettings.Checked = false;
          return;
        } else if (!CurrentViewedDevice.GetCaptureDeviceCapabilities(out captureDeviceCapabilities) || captureDeviceCapabilities == null)
        {
          useCustomDeviceSettings.Checked = false;
          return;
        }

        // HasControllableUI is compared with zero, so any non-zero value enables the device-UI
        // checkbox.
        showDeviceUICheckBox.Enabled = captureDeviceCapabilities.HasControllableUI != 0;
        showProgressCheckBox.Enabled = captureDeviceCapabilities.HasControllableProgressUI;
        if (captureDeviceCapabilities.LastError != 0)
        {
          return;
        }
        // The paper-source list is enabled only when the device reports a flatbed or a sheet
        // feeder.
        comboBoxPaperSource.Enabled = LoadAvailablePaperSourceList(captureDeviceCapabilities);
        duplexCheckBox.Enabled = captureDeviceCapabilities.HasDuplexer;
        // Resets the free-entry dpi box to 200 on every load; FlushData only reads it when the
        // resolution text is the custom text or empty.
        customResolutionNumericUpDown.Value = new decimal(200);
        List<float> availableResolutions = captureDeviceCapabilities.SupportedResolutions;
        if (availableResolutions != null && availableResolutions.Count > 0)
        {
          try
          { 
            // Offers the device's resolutions and preselects the stored resolution; an empty or
            // missing list leaves the previous items in place.
            WinformsHelper.LoadListControl(comboBoxResolution, availableResolutions.ConvertAll<object>(g => g).ToArray(), EditedSettings.Resolution);
          } catch {}
        }
        comboBoxResolution.SelectedIndexChanged += ComboBoxResolutionSelectedIndexChanged;
        EnableCustomResolutionFrame(comboBoxResolution.Text);
        string selectedPaperSize = EditedSettings.PaperSize.ToString();
        // Stored TWSS_NONE maps to the custom entry so that it matches the item added below.
        if (selectedPaperSize == TwSS.TWSS_NONE.ToString()) selectedPaperSize = paperSizeCustomString;
        // Each reported size code becomes its enum name, or its number as text when the enum has
        // no such member, via TwSSNameConverter.
        object[] availablePaperSizes = captureDeviceCapabilities.SupportedPaperSizes.ConvertAll<string>(TwSSNameConverter).ToArray();

        comboBoxPaperSize.BeginUpdate();
        comboBoxPaperSize.Items.Clear();
        if (availablePaperSizes != null)
          comboBoxPaperSize.Items.AddRange(availablePaperSizes);
        // The custom entry is always added, so the list is never empty after this load.
        comboBoxPaperSize.Items.Add(paperSizeCustomString);
        if (!string.IsNullOrEmpty(selectedPaperSize))
          comboBoxPaperSize.SelectedItem = selectedPaperSize;
        comboBoxPaperSize.EndUpdate();
       
        try
        {
          EnableCustomSizeFrame(selectedPaperSize);
        } catch {}
        try
        {

          List<int> availableOrientations = captureDeviceCapabilities.SupportedOrientations;
          if (availableOrientations == null || availableOrientations.Count == 0)
          {
            // Devices that report no orientations still get a portrait entry, so the orientation
            // list always has something to select.
            availableOrientations = new List<int> {(int)TwOR.TWOR_PORTRAIT};
          }

          WinformsHelper.LoadListControl(comboBoxOrientation, availableOrientations. ConvertAll<string>(g =>Enum.GetName(typeof(TwOR),g)).ToArray(), EditedSettings.ScanOrientation.ToString());
        } catch (Exception)
        {
        }
        // Colour modes are listed by their TwPT names, and the stored pixel type is preselected by
        // name; FlushData parses the chosen name back.
        WinformsHelper.LoadListControl(comboBoxColourMode, captureDeviceCapabilities.SupportedPixelTypes.ConvertAll<string>(g =>Enum.GetName(typeof(TwPT),g)).ToArray(), EditedSettings.PixelType.ToString());

        // Brightness, Contrast and Threshold
        autoBrightnessCheckBox.Enabled = captureDeviceCapabilities.SupportsCapability(4352);
        
        
        if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
        {
          ScanToPDFInstance.WriteLine(InternalName,"Process ICAP_BRIGHTNESS");
        }
        // Sets the range, step and tooltip of each numeric box from the matching capability. The
        // capability code is passed through unchanged to the device.
        SetMinMax(brightnessNumericUpDown, brightnessToolTip, captureDeviceCapabilities, 4353);
      
        if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
        {
          ScanToPDFInstance.WriteLine(InternalName,"Process ICAP_CONTRAST");
        }	
        SetMinMax(contrastNumericUpDown, contrastToolTip, captureDeviceCapabilities, 4355);

        if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
        {
          ScanToPDFInstance.WriteLine(InternalName,"Process ICAP_THRESHOLD");
        }
        SetMinMax(thresholdNumericUpDown, thresholdToolTip, captureDeviceCapabilities, 4387);
      } catch {}

    }

		/// <summary>
		/// Returns the index of the first list item whose display name equals deviceName, or -1
		/// when none matches. Items are expected to be device/name pairs, as bound in Initialize.
		/// </summary>
		private int GetCaptureDeviceIndexFromName(string deviceName)
		{
			for(int i = 0; i < comboBoxDSList.Items.Count; i ++)
			{
				if(((KeyValuePair<CaptureDevice, string>)comboBoxDSList.Items[i]).Value == deviceName)
				{
					return i;
				}
			}
			return -1;
		}

    /// <summary>
    /// Writes every control back into EditedSettings, each field in its own try block so that a
    /// failing field keeps its previous value and the rest are still stored. Failures are written
    /// to the trace only when error tracing is on.
    /// </summary>
    public void FlushData()
    {
      if (EditedSettings == null)
      {
        return;
      }

      EditedSettings.Enabled = useCustomDeviceSettings.Checked;

      try
      {
        // If the selected value is not a CaptureDeviceDescriptor, the cast throws and the stored
        // descriptor is left unchanged.
        EditedSettings.CaptureDeviceDescriptor = (CaptureDeviceDescriptor)comboBoxDSList.SelectedValue;
      } 
      catch
      {
        // Fail silently;
      }
      
      try
      {
        // A listed resolution is parsed from its text, e.g. "300" gives 300f; the free-entry value
        // is used for the custom text or an empty selection. Text that Convert.ToInt32 cannot
        // parse, such as "300.5", throws and is only traced.
        if (!string.IsNullOrEmpty(comboBoxResolution.Text) && comboBoxResolution.Text != resolutionCustomString)
        {
          EditedSettings.Resolution = (float)Convert.ToInt32(comboBoxResolution.Text);
        } 
        else
        {
          EditedSettings.Resolution = (float)Convert.ToInt32(customResolutionNumericUpDown.Value);
        }
      }
      catch(Exception e)
      {
        if(ScanToPDFInstance.TraceSwitch.TraceError)
        {
          ScanToPDFInstance.WriteLine(InternalName,"Resolution: " + e.Message);
        }
      }
      
      try
      {
        // Coordinates are stored together with the units currently selected, so the units and the
        // numbers always travel as one pair.
        EditedSettings.CustomScanSize.SetCoordinates(CurrentEditUnits,new RectangleF((float)custSizeLeftNumericUpDown.Value,(float)custSizeTopNumericUpDown.Value,(float)custSizeWidthNumericUpDown.Value,(float)custSizeHeightNumericUpDown.Value));
      } 
      catch (Exception e)
      {
        if(ScanToPDFInstance.TraceSwitch.TraceError)
        {
          ScanToPDFInstance.WriteLine(InternalName, e.Message);
        }
      }

      try
      {
        // True only when the DocumentFeeder entry is chosen; a flatbed choice or an empty list
        // gives false.
        EditedSettings.UseADF = comboBoxPaperSource.Text == PaperSource.DocumentFeeder.ToString();
      }
      catch(Exception e)
      {
        if(ScanToPDFInstance.TraceSwitch.TraceError)
        {
          ScanToPDFInstance.WriteLine(InternalName,"UseADF: " + e.Message);
        }	
      }

      try
      {
        if (string.IsNullOrEmpty(comboBoxPaperSize.Text) || comboBoxPaperSize.Text == paperSizeCustomString)
        {
          EditedSettings.PaperSize = TwSS.TWSS_NONE;
        }
        else
        {
          // Turns the displayed enum name back into its TwSS value; a purely numeric name written
          // by TwSSNameConverter goes through the same helper.
          EditedSettings.PaperSize = (TwSS)EnumHelper.GetInternalValueFromText(typeof(TwSS), comboBoxPaperSize.Text);
        }
      }
      catch(Exception e)
      {
        if(ScanToPDFInstance.TraceSwitch.TraceError)
        {
          ScanToPDFInstance.WriteLine(InternalName,"PaperSize: " + e.Message);
        }
      }
      
      try
      {
        EditedSettings.ScanOrientation = (TwOR)EnumHelper.GetInternalValueFromText(typeof(TwOR), comboBoxOrientation.Text);
      }
      catch(Exception e)
      {
        if(ScanToPDFInstance.TraceSwitch.TraceError)
        {
          ScanToPDFInstance.WriteLine(InternalName,"Orientation: " + e.Message);
        }
      }
      
      try
      {
        EditedSettings.PixelType = (TwPT)EnumHelper.GetInternalValueFromText(typeof(TwPT), comboBoxColourMode.Text);
      }
      catch(Exception e)
      {
        if(ScanToPDFInstance.TraceSwitch.TraceError)
        {
          ScanToPDFInstance.WriteLine(InternalName,"PixelType: " + e.Message);
        }
      }
      
      try
      {
        EditedSettings.ShowDeviceUI = showDeviceUICheckBox.Checked;
      }
      catch(Exception e)
      {
        if(ScanToPDFInstance.TraceSwitch.TraceError)
        {
          ScanToPDFInstance.WriteLine(InternalName,"ShowDeviceUI: " + e.Message);
        }
      }
      
      try
      {
        EditedSettings.ShowCaptureProgress = showProgressCheckBox.Checked;
      }
      catch(Exception e)
      {
        if(ScanToPDFInstance.TraceSwitch.TraceError)
        {
          ScanToPDFInstance.WriteLine(InternalName,"ShowTwainProgress: " + e.Message);
        }
      }

      try
      {
        EditedSettings.EnableDuplex = duplexCheckBox.Checked;
      }
      catch(Exception e)
      {
        if(ScanToPDFInstance.TraceSwitch.TraceError)
        {
          ScanToPDFInstance.WriteLine(InternalName,"EnableDuplex; " + e.Message);
        }
      }
      
      try
      {
        EditedSettings.UseAutoFeed = autoFeedCheckBox.Checked;
      }
      catch(Exception e)
      {
        if(ScanToPDFInstance.TraceSwitch.TraceError)
        {
          ScanToPDFInstance.WriteLine(InternalName,"UseAutoFeed; " + e.Message);
        }
      }
				
      try
      {
        EditedSettings.AutoBrightness = autoBrightnessCheckBox.Checked;
      }
      catch(Exception e)
      {
        if(ScanToPDFInstance.TraceSwitch.TraceError)
        {
          ScanToPDFInstance.WriteLine(InternalName,"AutoBrightness; " + e.Message);
        }
      }
      
      try
      {
        EditedSettings.Brightness = (float)brightnessNumericUpDown.Value;
      }
      catch(Exception e)
      {
        if(ScanToPDFInstance.TraceSwitch.TraceError)
        {
          ScanToPDFInstance.WriteLine(InternalName,"Brightness: " + e.Message);
        }
      }
				
      try
      {
        EditedSettings.Contrast = (float)contrastNumericUpDown.Value;
      }
      catch(Exception e)
      {
        if(ScanToPDFInstance.TraceSwitch.TraceError)
        {
          ScanToPDFInstance.WriteLine(InternalName,"Contrast: " + e.Message);
        }
      }
				
      try
      {
        EditedSettings.Threshold = (float)thresholdNumericUpDown.Value;
      }
      catch(Exception e)
      {
        if(ScanToPDFInstance.TraceSwitch.TraceError)
        {
          ScanToPDFInstance.WriteLine(InternalName,"Threshold: " + e.Message);
        }
      }
				
      try
      {
        EditedSettings.AutoNegate = autoNegateCheckBox.Checked;
      }
      catch(Exception e)
      {
        
        if(ScanToPDFInstance.TraceSwitch.TraceError)
        {
          ScanToPDFInstance.WriteLine(InternalName,"AutoNegate: " + e.Message);
        }
      }
    }

    /// <summary>
    /// Units chosen in the units list; falls back to centimetres when nothing is selected or the
    /// selected value is not a TwUN.
    /// </summary>
    TwUN CurrentEditUnits
    {
      get
      {
        TwUN units = TwUN.TWUN_CENTIMETERS;
        if (deviceSizeUnitsComboBox.SelectedValue != null)
        {
          try
          {
            units = (TwUN)deviceSizeUnitsComboBox.SelectedValue;
          } catch{}
        } 
        return units;
      }
    }

    /// <summary>
    /// Converts a paper-size code to its TwSS member name, e.g. the code of TWSS_NONE gives
    /// "TWSS_NONE". A code with no member name is returned as its decimal text.
    /// </summary>
    static string TwSSNameConverter(int twSSValue)
    {
      string result = Enum.GetName(typeof(TwSS), twSSValue);
      if (result == null) 
      {
        result = twSSValue.ToString();
      }
      return result;
    }

    /// <summary>
    /// Fills presetSizes from an XML file whose root element is named "sizes"; each child element's
    /// name is the preset name and its text is a rectangle. Entries that parse to an empty
    /// rectangle are skipped. When the file is missing, unreadable, or yields no entries, the
    /// built-in inch presets are loaded instead. A repeated element name makes Add throw, which the
    /// outer catch absorbs, keeping the presets added so far.
    /// </summary>
    void LoadScanSizePresets(string customXmlPagesSizesPath)
    {
      presetSizes = new Dictionary<string, RectangleF>();
      bool hasCustomPresets = false;

      if (!string.IsNullOrEmpty(customXmlPagesSizesPath) && File.Exists(customXmlPagesSizesPath))
      {
        XmlDocument xmlDoc = new XmlDocument ();
        try
        {
          xmlDoc.Load(customXmlPagesSizesPath);
          XmlElement root = xmlDoc.DocumentElement;

          if (root.HasChildNodes && root.Name == "sizes")
          {
            foreach (XmlElement xSize in root.ChildNodes.OfType<XmlElement>())
            {
              RectangleF rect = RectangleF.Empty;

              try
              {
                rect = DeSerializeRectangleFFromXML(xSize.InnerText);
              }
              catch {}

              if (rect != RectangleF.Empty)
              {
                hasCustomPresets = true;
                presetSizes.Add(xSize.Name, rect);    
              }
            }
          }
        } 
        catch {}
      }
      
      if (!hasCustomPresets)
      {
        //Default readonly presets for Inches
        LoadPredefined();     
      }
    }

    /// <summary>
    /// Parses "left,top,width,height" with invariant culture, e.g. "0,0,8.5,11" gives a rectangle
    /// 8.5 wide and 11 high. Fewer than four parts or a non-number yields RectangleF.Empty, as does
    /// "0,0,0,0", so the caller skips such entries.
    /// </summary>
    RectangleF DeSerializeRectangleFFromXML(string xmlEntry)  
    {
      RectangleF result = RectangleF.Empty;
      
      try
      {
        string[] values = xmlEntry.Split(',');

        float left = float.Parse(values[0],System.Globalization.NumberFormatInfo.InvariantInfo);
        float top = float.Parse(values[1],System.Globalization.NumberFormatInfo.InvariantInfo);
        float width = float.Parse(values[2],System.Globalization.NumberFormatInfo.InvariantInfo);
        float height = float.Parse(values[3],System.Globalization.NumberFormatInfo.InvariantInfo);
        result = new RectangleF(left,top,width,height);	
      }
      catch{}
      
      return result;
    }

    /// <summary>
    /// Every preset starts at the origin, with width and height in the inches that
    /// PresetsComboBoxSelectedIndexChanged assumes.
    /// </summary>
    void LoadPredefined()
    {
      presetSizes.Add ("A0", new RectangleF (0f, 0f, 33.1f, 46.8f));
      presetSizes.Add ("A1", new RectangleF (0f, 0f, 23.4f, 33.1f));
      presetSizes.Add ("A2", new RectangleF (0f, 0f, 16.5f, 23.4f));
      presetSizes.Add ("A3", new RectangleF (0f, 0f, 11.7f, 16.5f));
      presetSizes.Add ("A4", new RectangleF (0f, 0f, 8.3f, 11.7f));
      presetSizes.Add ("A5", new RectangleF (0f, 0f, 5.8f, 8.3f));
      presetSizes.Add ("A6", new RectangleF (0f, 0f, 4.1f, 5.8f));
      presetSizes.Add ("USLetter", new RectangleF (0f, 0f, 8.5f, 11f));
      presetSizes.Add ("B0", new RectangleF (0f, 0f, 39.4f, 55.7f));
      presetSizes.Add ("B1", new RectangleF (0f, 0f, 27.8f, 39.4f));
      presetSizes.Add ("B2", new RectangleF (0f, 0f, 19.7f, 27.8f));
      presetSizes.Add ("B3", new RectangleF (0f, 0f, 13.9f, 19.7f));
      presetSizes.Add ("B4", new RectangleF (0f, 0f, 9.8f, 13.9f));
      presetSizes.Add ("B5", new RectangleF (0f, 0f, 6.9f, 9.8f));
      presetSizes.Add ("B6", new RectangleF (0f, 0f, 4.9f, 6.9f));
    }

    /// <summary>
    /// The dpi box and its label appear and are enabled only while the resolution text equals the
    /// custom text.
    /// </summary>
    void EnableCustomResolutionFrame(string val)
    {
      bool enabled = val == resolutionCustomString;
      customResolutionNumericUpDown.Visible = enabled;
      customResolutionNumericUpDown.Enabled = enabled;
      customDpiLabel.Visible = enabled;
      customDpiLabel.Enabled = enabled;
    }

    /// <summary>
    /// Custom coordinates are editable for the custom entry, and also while the paper-size list has
    /// no items yet.
    /// </summary>
    void EnableCustomSizeFrame(string val)
    {
      customSizeGroupBox.Enabled = ((val == paperSizeCustomString) || (comboBoxPaperSize.Items.Count == 0));
    }

    /// <summary>
    /// Treats the chosen preset rectangle as inches and converts it into the currently selected
    /// units before filling the four boxes. Nothing happens until a unit is selected. For example,
    /// A4 with inches selected shows width 8.30 and height 11.70. Values the boxes reject are
    /// ignored.
    /// </summary>
    void PresetsComboBoxSelectedIndexChanged(object sender, EventArgs e)
    {
      string selectedPreset = (string)presetsComboBox.SelectedItem;
      if (!string.IsNullOrEmpty(selectedPreset))
      {
        RectangleF unitRectangle = presetSizes[selectedPreset];
        ScanSizeRectangle customTwainCoords = new ScanSizeRectangle(TwUN.TWUN_INCHES, unitRectangle);
        if (deviceSizeUnitsComboBox.SelectedValue != null)
        {
          try
          {
            RectangleF rect = customTwainCoords.GetCoordinates(CurrentEditUnits);
            custSizeLeftNumericUpDown.Value =(decimal)rect.Left;
            custSizeTopNumericUpDown.Value =(decimal)rect.Top;
            custSizeWidthNumericUpDown.Value =(decimal)rect.Width;
            custSizeHeightNumericUpDown.Value = (decimal)rect.Height;
          } 
          catch{}
        }
      }
    }
    
    void ComboBoxResolutionSelectedIndexChanged(object sender, System.EventArgs e)
    {
      EnableCustomResolutionFrame(comboBoxResolution.Text);
    }
    
    /// <summary>
    /// Uses SelectionChangeCommitted, so only user choices toggle the custom-size frame; LoadData
    /// calls EnableCustomSizeFrame itself after setting the selection in code.
    /// </summary>
    void ComboBoxPaperSizeSelectionChangeCommitted(object sender, EventArgs e)
    {
      EnableCustomSizeFrame(comboBoxPaperSize.Text);
    }

    /// <summary>
    /// Reads the boxes as values in prevUnits, converts them to the newly selected units, and only
    /// then records the new units in prevUnits; recording them first would relabel the numbers
    /// without converting them.
    /// </summary>
    void DeviceSizeUnitsComboBoxSelectedIndexChanged(object sender, EventArgs e)
    {
      ScanSizeRectangle custom = new ScanSizeRectangle(prevUnits, new RectangleF((float)custSizeLeftNumericUpDown.Value,(float)custSizeTopNumericUpDown.Value,(float)custSizeWidthNumericUpDown.Value,(float)custSizeHeightNumericUpDown.Value));
      TwUN editUnits = CurrentEditUnits;
      RectangleF rectCoords = custom.GetCoordinates(editUnits);
      custSizeLeftNumericUpDown.Value = (decimal)rectCoords.Left;
      custSizeTopNumericUpDown.Value = (decimal)rectCoords.Top;
      custSizeWidthNumericUpDown.Value = (decimal)rectCoords.Width;
      custSizeHeightNumericUpDown.Value = (decimal)rectCoords.Height;
      prevUnits = editUnits;
    }

    void autoBrightnessCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      // Manual brightness is editable only while auto brightness is off; SetMinMax applies the
      // same rule when it re-enables the box.
      brightnessNumericUpDown.Enabled = !autoBrightnessCheckBox.Checked;
    }

    /// <summary>
    /// Disables the box when the device gives no multi-value data for the capability. Otherwise it
    /// sets two decimal places, a minimum, a maximum, a step and a tooltip from one of three
    /// shapes: a range with its own step, an enumeration list, or a min/max pair with step 1.
    /// Changing Minimum and Maximum clamps any value LoadData already put in the box.
    /// </summary>
    void SetMinMax(NumericUpDown nud, ToolTip tt, ICaptureDeviceCapabilities devCaps, int capability)
    {
      TwOn capType;
      object capConstraintsObj, capItemTypeObj;
      if(!devCaps.GetMultiValueCapability(capability, out capType, out capConstraintsObj, out capItemTypeObj))
      {
        nud.Enabled = false;
        return;
      }
      
      string tooltip = null;
      // The localised format receives the minimum, the maximum and the item type object, in that
      // order.
      string tooltipMessageFormat = ScanToPDFInstance.Localiser.ResourceString("Preferences.Twain.RangeToolTip.Msg");
      
      nud.DecimalPlaces = 2;
      switch(capType)
      {
        case TwOn.TWON_RANGE:
        {  
          CapabilityRange range = (CapabilityRange)capConstraintsObj;
          
          if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
          {
            ScanToPDFInstance.WriteLine(InternalName,string.Format("Range is Min={0},Max={1},Step={2}=", range.Min, range.Max, range.Step));
          }
  
          try
          {
            nud.DecimalPlaces = 2;
          } catch {}
          try
          {
            nud.Minimum = (decimal)range.Min;
          }
          catch{}
          
          try
          {
            nud.Maximum = (decimal)range.Max;
          }
          catch{}
          
          try
          {
            nud.Increment = (decimal)range.Step;
          }
          catch{}
          try
          {
            nud.Enabled = nud != brightnessNumericUpDown || !autoBrightnessCheckBox.Checked;
            tooltip = string.Format(tooltipMessageFormat,range.Min,range.Max,capItemTypeObj);
          } catch {}
          break;
        }
          
        case TwOn.TWON_ENUMERATION:	
        {
          if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
          {
            ScanToPDFInstance.WriteLine(InternalName,"Cap=" + capability.ToString() + " is TWON_ENUMERATION");
          }
          // Takes the first and last entries as the limits, e.g. 75, 150, 300 gives 75 to 300 with
          // step 1. An empty list leaves the box and its tooltip unchanged.
          List<float> vals = (List<float>)capConstraintsObj;
          if(vals.Count <= 0) break;
          float min = vals[0];
          float max = vals[vals.Count - 1];
          if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
          {
            ScanToPDFInstance.WriteLine(InternalName,string.Format("Min={0},Max={1},Step={2}=",min,max,1));
          }
          try
          {
            nud.DecimalPlaces = 2;
          } catch {}
          try
          {
            nud.Minimum = (decimal)min;
          }
          catch{}
          try
          {
            nud.Maximum = (decimal)max;
          }
          catch{}
          try
          {
            nud.Increment = 1;
          }
          catch{}
          nud.Enabled = nud != brightnessNumericUpDown || !autoBrightnessCheckBox.Checked;
          tooltip = string.Format(tooltipMessageFormat,min,max,capItemTypeObj);
          break;
        }

        default:
        {
          if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
          {
            ScanToPDFInstance.WriteLine(InternalName,"Cap=" + capability.ToString() + " is else (default)");
          }
          
          // Any other constraint type is expected to carry a (minimum, maximum) pair.
          Tuple<float, float> vals = (Tuple<float, float>)capConstraintsObj;
          if(ScanToPDFInstance.TraceSwitch.TraceVerbose)
          {
            ScanToPDFInstance.WriteLine(InternalName,string.Format("Min={0},Max={1},Step={2}=",vals.Item1,vals.Item2,1));
          }
          try
          {
            nud.DecimalPlaces = 2;
          } catch {}
          try
          {
            nud.Minimum = (decimal)vals.Item1;
          }
          catch{}
          
          try
          {
            nud.Maximum = (decimal)vals.Item2;
          }
          catch{}
          
          try
          {
            nud.Increment = 1;
          }
          catch{}
          
          nud.Enabled = nud != brightnessNumericUpDown || !autoBrightnessCheckBox.Checked;
          tooltip = string.Format(tooltipMessageFormat,vals.Item1,vals.Item2,capItemTypeObj);
        }
          break;
      }
      
      // A null or empty tooltip leaves the previous tooltip text in place.
      if (!string.IsNullOrEmpty(tooltip))
      {
        tt.SetToolTip(nud,tooltip);
      }
    }

    /// <summary>
    /// Lists the flatbed before the document feeder, and selects the feeder only when the settings
    /// ask for ADF. For example, both present with UseADF true gives [FlatBed, DocumentFeeder] with
    /// index 1 selected; a feeder-only device selects index 0 either way. Returns false, leaving
    /// the list untouched, when the device has neither.
    /// </summary>
    bool LoadAvailablePaperSourceList(ICaptureDeviceCapabilities deviceCapabilities)
    {
      int currentlySelelected = 0;
      if (!deviceCapabilities.HasSheetFeeder && !deviceCapabilities.HasFlatBed)
        return false;

      comboBoxPaperSource.BeginUpdate();
      comboBoxPaperSource.Items.Clear();
      if (deviceCapabilities.HasFlatBed)
      {
        comboBoxPaperSource.Items.Add(PaperSource.FlatBed.ToString());
      }
      if (deviceCapabilities.HasSheetFeeder)
      {
        int currentItem = comboBoxPaperSource.Items.Add(PaperSource.DocumentFeeder.ToString());
        if (EditedSettings.UseADF) currentlySelelected = currentItem;
      }
      comboBoxPaperSource.SelectedIndex = currentlySelelected;
      comboBoxPaperSource.EndUpdate();
      return true;
    }

    /// <summary>
    /// Builds the designer layout. Every setting control lives in settingsPanel, so disabling the
    /// panel disables them all. The custom-size boxes allow 0 to 800 with two decimals. Brightness,
    /// contrast and threshold start at −1000 to 1000 until SetMinMax narrows them.
    /// </summary>
    void InitializeComponent()
    {
      components = new Container();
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
      ((ISupportInitialize)contrastNumericUpDown).BeginInit();
      ((ISupportInitialize)customResolutionNumericUpDown).BeginInit();
      customSizeGroupBox.SuspendLayout();
      ((ISupportInitialize)custSizeTopNumericUpDown).BeginInit();
      ((ISupportInitialize)custSizeLeftNumericUpDown).BeginInit();
      ((ISupportInitialize)custSizeHeightNumericUpDown).BeginInit();
      ((ISupportInitialize)custSizeWidthNumericUpDown).BeginInit();
      ((ISupportInitialize)brightnessNumericUpDown).BeginInit();
      ((ISupportInitialize)thresholdNumericUpDown).BeginInit();
      settingsPanel.SuspendLayout();
      SuspendLayout();
      //
      // autoBrightnessCheckBox
      //
      autoBrightnessCheckBox.Location = new Point(440, 633);
      autoBrightnessCheckBox.Margin = new Padding(6);
      autoBrightnessCheckBox.Name = "autoBrightnessCheckBox";
      autoBrightnessCheckBox.Size = new Size(491, 44);
      autoBrightnessCheckBox.TabIndex = 128;
      autoBrightnessCheckBox.UseVisualStyleBackColor = true;
      //
      // customDpiLabel
      //
      customDpiLabel.Location = new Point(688, 532);
      customDpiLabel.Margin = new Padding(6, 0, 6, 0);
      customDpiLabel.Name = "customDpiLabel";
      customDpiLabel.Size = new Size(77, 40);
      customDpiLabel.TabIndex = 127;
      customDpiLabel.Text = "dpi";
      customDpiLabel.TextAlign = ContentAlignment.MiddleLeft;
      customDpiLabel.Visible = false;
      //
      // comboBoxOrientation
      //
      comboBoxOrientation.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxOrientation.Location = new Point(198, 408);
      comboBoxOrientation.Margin = new Padding(6);
      comboBoxOrientation.Name = "comboBoxOrientation";
      comboBoxOrientation.Size = new Size(263, 32);
      comboBoxOrientation.TabIndex = 111;
      //
      // labelOrientation
      //
      labelOrientation.Location = new Point(4, 412);
      labelOrientation.Margin = new Padding(6, 0, 6, 0);
      labelOrientation.Name = "labelOrientation";
      labelOrientation.Size = new Size(193, 32);
      labelOrientation.TabIndex = 112;
      labelOrientation.TextAlign = ContentAlignment.MiddleLeft;
      //
      // comboBoxPaperSize
      //
      comboBoxPaperSize.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxPaperSize.Location = new Point(196, 172);
      comboBoxPaperSize.Margin = new Padding(6);
      comboBoxPaperSize.Name = "comboBoxPaperSize";
      comboBoxPaperSize.Size = new Size(358, 32);
      comboBoxPaperSize.Sorted = true;
      comboBoxPaperSize.TabIndex = 109;
      //
      // labelPaperSize
      //
      labelPaperSize.Location = new Point(2, 172);
      labelPaperSize.Margin = new Padding(6, 0, 6, 0);
      labelPaperSize.Name = "labelPaperSize";
      labelPaperSize.Size = new Size(193, 32);
      labelPaperSize.TabIndex = 110;
      labelPaperSize.TextAlign = ContentAlignment.MiddleLeft;
      //
      // comboBoxDSList
      //
      comboBoxDSList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      comboBoxDSList.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxDSList.Location = new Point(198, 792);
      comboBoxDSList.Margin = new Padding(6);
      comboBoxDSList.Name = "comboBoxDSList";
      comboBoxDSList.Size = new Size(490, 32);
      comboBoxDSList.TabIndex = 103;
      //
      // labelColourMode
      //
      labelColourMode.Location = new Point(4, 462);
      labelColourMode.Margin = new Padding(6, 0, 6, 0);
      labelColourMode.Name = "labelColourMode";
      labelColourMode.Size = new Size(193, 32);
      labelColourMode.TabIndex = 116;
      labelColourMode.TextAlign = ContentAlignment.MiddleLeft;
      //
      // labelSourceName
      //
      labelSourceName.Location = new Point(0, 794);
      labelSourceName.Margin = new Padding(6, 0, 6, 0);
      labelSourceName.Name = "labelSourceName";
      labelSourceName.Size = new Size(193, 32);
      labelSourceName.TabIndex = 102;
      labelSourceName.TextAlign = ContentAlignment.MiddleLeft;
      //
      // labelBrightness
      //
      labelBrightness.Location = new Point(4, 580);
      labelBrightness.Margin = new Padding(6, 0, 6, 0);
      labelBrightness.Name = "labelBrightness";
      labelBrightness.Size = new Size(193, 32);
      labelBrightness.TabIndex = 122;
      labelBrightness.TextAlign = ContentAlignment.MiddleLeft;
      //
      // labelContrast
      //
      labelContrast.Location = new Point(4, 634);
      labelContrast.Margin = new Padding(6, 0, 6, 0);
      labelContrast.Name = "labelContrast";
      labelContrast.Size = new Size(193, 32);
      labelContrast.TabIndex = 120;
      labelContrast.TextAlign = ContentAlignment.MiddleLeft;
      //
      // labelThreshold
      //
      labelThreshold.Location = new Point(4, 683);
      labelThreshold.Margin = new Padding(6, 0, 6, 0);
      labelThreshold.Name = "labelThreshold";
      labelThreshold.Size = new Size(193, 32);
      labelThreshold.TabIndex = 119;
      labelThreshold.TextAlign = ContentAlignment.MiddleLeft;
      //
      // contrastNumericUpDown
      //
      contrastNumericUpDown.Location = new Point(198, 630);
      contrastNumericUpDown.Margin = new Padding(6);
      contrastNumericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
      contrastNumericUpDown.Minimum = new decimal(new int[] { 1000, 0, 0, int.MinValue });
      contrastNumericUpDown.Name = "contrastNumericUpDown";
      contrastNumericUpDown.Size = new Size(183, 29);
      contrastNumericUpDown.TabIndex = 117;
      contrastNumericUpDown.TextAlign = HorizontalAlignment.Right;
      //
      // comboBoxColourMode
      //
      comboBoxColourMode.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxColourMode.Location = new Point(198, 458);
      comboBoxColourMode.Margin = new Padding(6);
      comboBoxColourMode.Name = "comboBoxColourMode";
      comboBoxColourMode.Size = new Size(266, 32);
      comboBoxColourMode.TabIndex = 113;
      //
      // customResolutionNumericUpDown
      //
      customResolutionNumericUpDown.Location = new Point(526, 534);
      customResolutionNumericUpDown.Margin = new Padding(6);
      customResolutionNumericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
      customResolutionNumericUpDown.Name = "customResolutionNumericUpDown";
      customResolutionNumericUpDown.Size = new Size(158, 29);
      customResolutionNumericUpDown.TabIndex = 126;
      customResolutionNumericUpDown.TextAlign = HorizontalAlignment.Right;
      customResolutionNumericUpDown.Visible = false;
      //
      // comboBoxPaperSource
      //
      comboBoxPaperSource.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxPaperSource.Location = new Point(196, 113);
      comboBoxPaperSource.Margin = new Padding(6);
      comboBoxPaperSource.Name = "comboBoxPaperSource";
      comboBoxPaperSource.Size = new Size(358, 32);
      comboBoxPaperSource.TabIndex = 124;
      //
      // paperSourceLabel
      //
      paperSourceLabel.Location = new Point(2, 115);
      paperSourceLabel.Margin = new Padding(6, 0, 6, 0);
      paperSourceLabel.Name = "paperSourceLabel";
      paperSourceLabel.Size = new Size(193, 32);
      paperSourceLabel.TabIndex = 125;
      paperSourceLabel.TextAlign = ContentAlignment.MiddleLeft;
      //
      // autoNegateCheckBox
      //
      autoNegateCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      autoNegateCheckBox.Location = new Point(198, 744);
      autoNegateCheckBox.Margin = new Padding(6);
      autoNegateCheckBox.Name = "autoNegateCheckBox";
      autoNegateCheckBox.Size = new Size(493, 36);
      autoNegateCheckBox.TabIndex = 105;
      //
      // showProgressCheckBox
      //
      showProgressCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      showProgressCheckBox.Location = new Point(200, 50);
      showProgressCheckBox.Margin = new Padding(6);
      showProgressCheckBox.Name = "showProgressCheckBox";
      showProgressCheckBox.Size = new Size(493, 36);
      showProgressCheckBox.TabIndex = 106;
      //
      // customSizeGroupBox
      //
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
      customSizeGroupBox.Location = new Point(196, 262);
      customSizeGroupBox.Margin = new Padding(6);
      customSizeGroupBox.Name = "customSizeGroupBox";
      customSizeGroupBox.Padding = new Padding(6);
      customSizeGroupBox.Size = new Size(733, 128);
      customSizeGroupBox.TabIndex = 123;
      customSizeGroupBox.TabStop = false;
      //
      // presetsComboBox
      //
      presetsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      presetsComboBox.DropDownWidth = 70;
      presetsComboBox.Location = new Point(629, 72);
      presetsComboBox.Margin = new Padding(6);
      presetsComboBox.MaxDropDownItems = 15;
      presetsComboBox.Name = "presetsComboBox";
      presetsComboBox.Size = new Size(83, 32);
      presetsComboBox.Sorted = true;
      presetsComboBox.TabIndex = 17;
      //
      // deviceSizeUnitsComboBox
      //
      deviceSizeUnitsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      deviceSizeUnitsComboBox.Location = new Point(480, 72);
      deviceSizeUnitsComboBox.Margin = new Padding(6);
      deviceSizeUnitsComboBox.Name = "deviceSizeUnitsComboBox";
      deviceSizeUnitsComboBox.Size = new Size(114, 32);
      deviceSizeUnitsComboBox.TabIndex = 16;
      //
      // custSizeTopNumericUpDown
      //
      custSizeTopNumericUpDown.DecimalPlaces = 2;
      custSizeTopNumericUpDown.Location = new Point(127, 72);
      custSizeTopNumericUpDown.Margin = new Padding(6);
      custSizeTopNumericUpDown.Maximum = new decimal(new int[] { 800, 0, 0, 0 });
      custSizeTopNumericUpDown.Name = "custSizeTopNumericUpDown";
      custSizeTopNumericUpDown.Size = new Size(114, 29);
      custSizeTopNumericUpDown.TabIndex = 13;
      //
      // custSizeLeftNumericUpDown
      //
      custSizeLeftNumericUpDown.DecimalPlaces = 2;
      custSizeLeftNumericUpDown.Location = new Point(13, 72);
      custSizeLeftNumericUpDown.Margin = new Padding(6);
      custSizeLeftNumericUpDown.Maximum = new decimal(new int[] { 800, 0, 0, 0 });
      custSizeLeftNumericUpDown.Name = "custSizeLeftNumericUpDown";
      custSizeLeftNumericUpDown.Size = new Size(114, 29);
      custSizeLeftNumericUpDown.TabIndex = 12;
      //
      // custSizeHeightNumericUpDown
      //
      custSizeHeightNumericUpDown.DecimalPlaces = 2;
      custSizeHeightNumericUpDown.Location = new Point(354, 72);
      custSizeHeightNumericUpDown.Margin = new Padding(6);
      custSizeHeightNumericUpDown.Maximum = new decimal(new int[] { 800, 0, 0, 0 });
      custSizeHeightNumericUpDown.Name = "custSizeHeightNumericUpDown";
      custSizeHeightNumericUpDown.Size = new Size(114, 29);
      custSizeHeightNumericUpDown.TabIndex = 15;
      //
      // custSizeWidthNumericUpDown
      //
      custSizeWidthNumericUpDown.DecimalPlaces = 2;
      custSizeWidthNumericUpDown.Location = new Point(240, 72);
      custSizeWidthNumericUpDown.Margin = new Padding(6);
      custSizeWidthNumericUpDown.Maximum = new decimal(new int[] { 800, 0, 0, 0 });
      custSizeWidthNumericUpDown.Name = "custSizeWidthNumericUpDown";
      custSizeWidthNumericUpDown.Size = new Size(114, 29);
      custSizeWidthNumericUpDown.TabIndex = 14;
      //
      // labelSizeTop
      //
      labelSizeTop.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      labelSizeTop.Location = new Point(130, 36);
      labelSizeTop.Margin = new Padding(6, 0, 6, 0);
      labelSizeTop.Name = "labelSizeTop";
      labelSizeTop.Size = new Size(103, 36);
      labelSizeTop.TabIndex = 35;
      labelSizeTop.TextAlign = ContentAlignment.MiddleCenter;
      //
      // labelSizeLeft
      //
      labelSizeLeft.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      labelSizeLeft.Location = new Point(13, 36);
      labelSizeLeft.Margin = new Padding(6, 0, 6, 0);
      labelSizeLeft.Name = "labelSizeLeft";
      labelSizeLeft.Size = new Size(103, 36);
      labelSizeLeft.TabIndex = 34;
      labelSizeLeft.TextAlign = ContentAlignment.MiddleCenter;
      //
      // labelDeviceSizeUnits
      //
      labelDeviceSizeUnits.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      labelDeviceSizeUnits.Location = new Point(493, 36);
      labelDeviceSizeUnits.Margin = new Padding(6, 0, 6, 0);
      labelDeviceSizeUnits.Name = "labelDeviceSizeUnits";
      labelDeviceSizeUnits.Size = new Size(103, 36);
      labelDeviceSizeUnits.TabIndex = 30;
      labelDeviceSizeUnits.TextAlign = ContentAlignment.MiddleCenter;
      //
      // labelSizeHeight
      //
      labelSizeHeight.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      labelSizeHeight.Location = new Point(361, 36);
      labelSizeHeight.Margin = new Padding(6, 0, 6, 0);
      labelSizeHeight.Name = "labelSizeHeight";
      labelSizeHeight.Size = new Size(103, 36);
      labelSizeHeight.TabIndex = 24;
      labelSizeHeight.TextAlign = ContentAlignment.MiddleCenter;
      //
      // labelSizeWidth
      //
      labelSizeWidth.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      labelSizeWidth.Location = new Point(251, 36);
      labelSizeWidth.Margin = new Padding(6, 0, 6, 0);
      labelSizeWidth.Name = "labelSizeWidth";
      labelSizeWidth.Size = new Size(103, 36);
      labelSizeWidth.TabIndex = 22;
      labelSizeWidth.Text = "\r\n";
      labelSizeWidth.TextAlign = ContentAlignment.MiddleCenter;
      //
      // labelPresets
      //
      labelPresets.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      labelPresets.Location = new Point(618, 16);
      labelPresets.Margin = new Padding(6, 0, 6, 0);
      labelPresets.Name = "labelPresets";
      labelPresets.Size = new Size(103, 56);
      labelPresets.TabIndex = 33;
      labelPresets.TextAlign = ContentAlignment.MiddleCenter;
      //
      // labelResolution
      //
      labelResolution.Location = new Point(4, 510);
      labelResolution.Margin = new Padding(6, 0, 6, 0);
      labelResolution.Name = "labelResolution";
      labelResolution.Size = new Size(193, 32);
      labelResolution.TabIndex = 121;
      labelResolution.TextAlign = ContentAlignment.MiddleLeft;
      //
      // autoFeedCheckBox
      //
      autoFeedCheckBox.Location = new Point(616, 226);
      autoFeedCheckBox.Margin = new Padding(6);
      autoFeedCheckBox.Name = "autoFeedCheckBox";
      autoFeedCheckBox.Size = new Size(315, 46);
      autoFeedCheckBox.TabIndex = 107;
      //
      // duplexCheckBox
      //
      duplexCheckBox.Location = new Point(616, 172);
      duplexCheckBox.Margin = new Padding(6);
      duplexCheckBox.Name = "duplexCheckBox";
      duplexCheckBox.Size = new Size(315, 46);
      duplexCheckBox.TabIndex = 108;
      //
      // showDeviceUICheckBox
      //
      showDeviceUICheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      showDeviceUICheckBox.Location = new Point(200, 6);
      showDeviceUICheckBox.Margin = new Padding(6);
      showDeviceUICheckBox.Name = "showDeviceUICheckBox";
      showDeviceUICheckBox.Size = new Size(499, 42);
      showDeviceUICheckBox.TabIndex = 104;
      //
      // brightnessNumericUpDown
      //
      brightnessNumericUpDown.Location = new Point(198, 576);
      brightnessNumericUpDown.Margin = new Padding(6);
      brightnessNumericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
      brightnessNumericUpDown.Minimum = new decimal(new int[] { 1000, 0, 0, int.MinValue });
      brightnessNumericUpDown.Name = "brightnessNumericUpDown";
      brightnessNumericUpDown.Size = new Size(183, 29);
      brightnessNumericUpDown.TabIndex = 115;
      brightnessNumericUpDown.TextAlign = HorizontalAlignment.Right;
      //
      // comboBoxResolution
      //
      comboBoxResolution.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxResolution.Location = new Point(198, 506);
      comboBoxResolution.Margin = new Padding(6);
      comboBoxResolution.Name = "comboBoxResolution";
      comboBoxResolution.Size = new Size(268, 32);
      comboBoxResolution.TabIndex = 114;
      //
      // thresholdNumericUpDown
      //
      thresholdNumericUpDown.Location = new Point(198, 680);
      thresholdNumericUpDown.Margin = new Padding(6);
      thresholdNumericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
      thresholdNumericUpDown.Minimum = new decimal(new int[] { 1000, 0, 0, int.MinValue });
      thresholdNumericUpDown.Name = "thresholdNumericUpDown";
      thresholdNumericUpDown.Size = new Size(183, 29);
      thresholdNumericUpDown.TabIndex = 118;
      thresholdNumericUpDown.TextAlign = HorizontalAlignment.Right;
      //
      // settingsPanel
      //
      settingsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      settingsPanel.Controls.Add(comboBoxDSList);
      settingsPanel.Controls.Add(thresholdNumericUpDown);
      settingsPanel.Controls.Add(labelSourceName);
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
      settingsPanel.Controls.Add(autoNegateCheckBox);
      settingsPanel.Controls.Add(labelBrightness);
      settingsPanel.Controls.Add(paperSourceLabel);
      settingsPanel.Controls.Add(labelContrast);
      settingsPanel.Controls.Add(comboBoxPaperSource);
      settingsPanel.Controls.Add(labelThreshold);
      settingsPanel.Controls.Add(customResolutionNumericUpDown);
      settingsPanel.Controls.Add(contrastNumericUpDown);
      settingsPanel.Controls.Add(comboBoxColourMode);
      settingsPanel.Location = new Point(0, 50);
      settingsPanel.Margin = new Padding(6);
      settingsPanel.Name = "settingsPanel";
      settingsPanel.Size = new Size(942, 860);
      settingsPanel.TabIndex = 130;
      //
      // DeviceSettingsUserControl
      //
      AutoScaleDimensions = new SizeF(11F, 24F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(settingsPanel);
      Margin = new Padding(6);
      Name = "DeviceSettingsUserControl";
      Size = new Size(948, 934);
      ((ISupportInitialize)contrastNumericUpDown).EndInit();
      ((ISupportInitialize)customResolutionNumericUpDown).EndInit();
      customSizeGroupBox.ResumeLayout(false);
      ((ISupportInitialize)custSizeTopNumericUpDown).EndInit();
      ((ISupportInitialize)custSizeLeftNumericUpDown).EndInit();
      ((ISupportInitialize)custSizeHeightNumericUpDown).EndInit();
      ((ISupportInitialize)custSizeWidthNumericUpDown).EndInit();
      ((ISupportInitialize)brightnessNumericUpDown).EndInit();
      ((ISupportInitialize)thresholdNumericUpDown).EndInit();
      settingsPanel.ResumeLayout(false);
      ResumeLayout(false);
    }
  }
}
