using System;
using System.Collections.Generic;
using Vallator.Capture;

namespace Vallator.Twain
{
    /// <summary>
    /// What an open TWAIN source reports about itself (CAP_SUPPORTEDCAPS and the MSG_GET containers of the capabilities
    /// that the device settings show), read once so that it can be used after the source is closed.
    /// </summary>
    public class TwainDeviceCapabilities : ICaptureDeviceCapabilities
    {
        private static readonly TwCap[] ReadCapabilities =
        {
            TwCap.CAP_UICONTROLLABLE, TwCap.CAP_INDICATORS, TwCap.CAP_FEEDERENABLED, TwCap.CAP_DUPLEX, TwCap.ICAP_XRESOLUTION,
            TwCap.ICAP_SUPPORTEDSIZES, TwCap.ICAP_ORIENTATION, TwCap.ICAP_PIXELTYPE, TwCap.ICAP_AUTOBRIGHT, TwCap.ICAP_BRIGHTNESS,
            TwCap.ICAP_CONTRAST, TwCap.ICAP_THRESHOLD,
        };

        // The usual resolutions offered where a source reports a range.
        private static readonly float[] CommonResolutions = { 75F, 100F, 150F, 200F, 240F, 300F, 400F, 600F, 1200F };

        private readonly Dictionary<int, TwainCapabilityContainer> containers = new Dictionary<int, TwainCapabilityContainer>();
        private readonly List<int> supportedCapabilities = new List<int>();

        public TwainDeviceCapabilities(TwainSession session)
        {
            TwainCapabilityContainer supported = session.GetCapability(TwCap.CAP_SUPPORTEDCAPS, TwMSG.MSG_GET);
            if (supported != null)
                supportedCapabilities.AddRange(supported.Values.ConvertAll(v => (int)v));
            foreach (TwCap capability in ReadCapabilities)
            {
                if (supported != null && !supportedCapabilities.Contains((int)capability))
                    continue;
                TwainCapabilityContainer container = session.GetCapability(capability, TwMSG.MSG_GET);
                if (container != null)
                    containers[(int)capability] = container;
                else if (capability == TwCap.ICAP_PIXELTYPE)
                    LastError = (int)session.LastConditionCode;
            }
            if (supported == null)
                supportedCapabilities.AddRange(containers.Keys);
        }

        public int LastError { get; private set; }

        public int HasControllableUI
        {
            get { return ValueOf(TwCap.CAP_UICONTROLLABLE) != 0F ? (int)BOOL.TRUE : (int)BOOL.FALSE; }
        }

        public bool HasControllableProgressUI
        {
            get { return containers.ContainsKey((int)TwCap.CAP_INDICATORS); }
        }

        // CAP_DUPLEX: TWDX_NONE (0), TWDX_1PASSDUPLEX or TWDX_2PASSDUPLEX.
        public bool HasDuplexer
        {
            get { return ValueOf(TwCap.CAP_DUPLEX) != 0F; }
        }

        // CAP_FEEDERENABLED offers FALSE (scan from the glass) and/or TRUE (scan from the feeder); no such capability: a flatbed.
        public bool HasFlatBed
        {
            get
            {
                TwainCapabilityContainer feeder;
                return !containers.TryGetValue((int)TwCap.CAP_FEEDERENABLED, out feeder) || feeder.Values.Contains(0F) || feeder.ContainerType == TwOn.TWON_ONEVALUE;
            }
        }

        public bool HasSheetFeeder
        {
            get
            {
                TwainCapabilityContainer feeder;
                return containers.TryGetValue((int)TwCap.CAP_FEEDERENABLED, out feeder) && (feeder.Values.Contains(1F) || feeder.ContainerType == TwOn.TWON_ONEVALUE);
            }
        }

        public List<float> SupportedResolutions
        {
            get
            {
                TwainCapabilityContainer container;
                if (!containers.TryGetValue((int)TwCap.ICAP_XRESOLUTION, out container))
                    return new List<float>();
                if (container.ContainerType != TwOn.TWON_RANGE)
                    return new List<float>(container.Values);
                CapabilityRange range = container.Range;
                return new List<float>(Array.FindAll(CommonResolutions, r => r >= range.Min && r <= range.Max
                    && (range.Step <= 0F || Math.Abs(Math.IEEERemainder(r - range.Min, range.Step)) < 0.01F)));
            }
        }

        public List<int> SupportedPaperSizes
        {
            get { return IntValues(TwCap.ICAP_SUPPORTEDSIZES).FindAll(s => s != (int)TwSS.TWSS_NONE); }
        }

        public List<int> SupportedOrientations
        {
            get { return IntValues(TwCap.ICAP_ORIENTATION); }
        }

        public List<int> SupportedPixelTypes
        {
            get { return IntValues(TwCap.ICAP_PIXELTYPE); }
        }

        public bool SupportsCapability(int capability)
        {
            return supportedCapabilities.Contains(capability);
        }

        // constraints: CapabilityRange for TWON_RANGE, List<float> for TWON_ENUMERATION, Tuple<float, float> (lowest, highest) otherwise.
        public bool GetMultiValueCapability(int capability, out TwOn containerType, out object constraints, out object itemType)
        {
            TwainCapabilityContainer container;
            if (!containers.TryGetValue(capability, out container))
            {
                containerType = TwOn.TWON_ONEVALUE;
                constraints = null;
                itemType = null;
                return false;
            }
            containerType = container.ContainerType;
            itemType = container.ItemType;
            if (container.ContainerType == TwOn.TWON_RANGE)
                constraints = container.Range;
            else if (container.ContainerType == TwOn.TWON_ENUMERATION)
                constraints = new List<float>(container.Values);
            else
            {
                List<float> values = container.Values;
                float min = values.Count > 0 ? values[0] : container.CurrentValue, max = min;
                foreach (float value in values)
                {
                    min = Math.Min(min, value);
                    max = Math.Max(max, value);
                }
                constraints = Tuple.Create(min, max);
            }
            return true;
        }

        private float ValueOf(TwCap capability)
        {
            TwainCapabilityContainer container;
            return containers.TryGetValue((int)capability, out container) ? container.CurrentValue : 0F;
        }

        private List<int> IntValues(TwCap capability)
        {
            TwainCapabilityContainer container;
            if (!containers.TryGetValue((int)capability, out container))
                return new List<int>();
            if (container.ContainerType != TwOn.TWON_RANGE)
                return container.Values.ConvertAll(v => (int)v);
            List<int> values = new List<int>();
            for (float v = container.Range.Min; v <= container.Range.Max; v += Math.Max(1F, container.Range.Step))
                values.Add((int)v);
            return values;
        }
    }
}
