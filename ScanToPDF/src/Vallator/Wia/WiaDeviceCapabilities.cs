using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Vallator.Capture;
using Vallator.Twain;

namespace Vallator.Wia
{
    /// <summary>
    /// What a WIA device reports about itself (its document handling, and the resolutions and data types of its scanning
    /// item), in the terms of the device settings: TWAIN pixel types. WIA offers no paper size or orientation list here,
    /// and no capability range of the TWAIN kind.
    /// </summary>
    public class WiaDeviceCapabilities : ICaptureDeviceCapabilities
    {
        // The usual resolutions offered where a device gives a range.
        private static readonly int[] CommonResolutions = { 75, 100, 150, 200, 240, 300, 400, 600, 1200 };

        private readonly int handling;
        private readonly List<float> resolutions;
        private readonly List<int> pixelTypes = new List<int>();

        public WiaDeviceCapabilities(object device, object item)
        {
            handling = WiaAutomation.Value(device, WiaAutomation.HandlingCapabilities, WiaAutomation.Flatbed);
            resolutions = ValidValues(WiaAutomation.Property(item, WiaAutomation.XResolution), CommonResolutions).ConvertAll(r => (float)r);
            foreach (int dataType in ValidValues(WiaAutomation.Property(item, WiaAutomation.DataType), new int[0]))
            {
                if (dataType == WiaAutomation.DataThreshold)
                    pixelTypes.Add((int)TwPT.TWPT_BW);
                else if (dataType == WiaAutomation.DataGrayscale)
                    pixelTypes.Add((int)TwPT.TWPT_GRAY);
                else if (dataType == WiaAutomation.DataColor)
                    pixelTypes.Add((int)TwPT.TWPT_RGB);
            }
        }

        public int LastError { get { return 0; } }

        public int HasControllableUI { get { return (int)BOOL.FALSE; } }

        public bool HasControllableProgressUI { get { return false; } }

        public bool HasDuplexer { get { return (handling & WiaAutomation.Duplex) != 0; } }

        public bool HasFlatBed { get { return (handling & WiaAutomation.Flatbed) != 0; } }

        public bool HasSheetFeeder { get { return (handling & WiaAutomation.Feeder) != 0; } }

        public List<float> SupportedResolutions { get { return new List<float>(resolutions); } }

        public List<int> SupportedPaperSizes { get { return new List<int>(); } }

        public List<int> SupportedOrientations { get { return new List<int>(); } }

        public List<int> SupportedPixelTypes { get { return new List<int>(pixelTypes); } }

        public bool SupportsCapability(int capability)
        {
            return false;
        }

        public bool GetMultiValueCapability(int capability, out TwOn containerType, out object constraints, out object itemType)
        {
            containerType = TwOn.TWON_ONEVALUE;
            constraints = null;
            itemType = null;
            return false;
        }

        // The values a property takes: its list, or the common values within its range, or its present value.
        private static List<int> ValidValues(object property, int[] common)
        {
            if (property == null)
                return new List<int>();
            int subType = Convert.ToInt32(WiaAutomation.Get(property, "SubType"), CultureInfo.InvariantCulture);
            if (subType == 2)
                return WiaAutomation.Items(WiaAutomation.Get(property, "SubTypeValues")).Select(v => Convert.ToInt32(v, CultureInfo.InvariantCulture)).ToList();
            if (subType == 1)
            {
                int min = Convert.ToInt32(WiaAutomation.Get(property, "SubTypeMin"), CultureInfo.InvariantCulture);
                int max = Convert.ToInt32(WiaAutomation.Get(property, "SubTypeMax"), CultureInfo.InvariantCulture);
                return common.Where(v => v >= min && v <= max).ToList();
            }
            return new List<int> { Convert.ToInt32(WiaAutomation.Get(property, "Value"), CultureInfo.InvariantCulture) };
        }
    }
}
