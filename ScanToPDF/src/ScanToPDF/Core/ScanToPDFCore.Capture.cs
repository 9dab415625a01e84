using System;
using System.Collections.Generic;
using Vallator.Capture;
using Vallator.Twain;
using Vallator.Wia;

namespace ScanToPDF.Core
{
    /// <summary>
    /// The core's capture source: the selected device (kept in the capture device settings) and whether TWAIN or WIA devices are present.
    /// </summary>
    public partial class ScanToPDFCore
    {
        private CaptureDevice selectedDevice;
        private bool? isTwainAvailable;
        private bool? isWiaAvailable;

        public CaptureDevice SelectedDevice
        {
            get
            {
                if (selectedDevice == null && CoreSettings != null && CoreSettings.CaptureDeviceSettings != null)
                    selectedDevice = FindCaptureDevice(CoreSettings.CaptureDeviceSettings.CaptureDeviceDescriptor);
                return selectedDevice;
            }
        }

        internal bool _IsTwainAvailable
        {
            get
            {
                if (!isTwainAvailable.HasValue)
                    isTwainAvailable = TWAINManager.Devices.Count > 0;
                return isTwainAvailable.Value;
            }
            set { isTwainAvailable = value; }
        }

        internal bool _IsWiaAvailable
        {
            get
            {
                if (!isWiaAvailable.HasValue)
                {
                    try
                    {
                        isWiaAvailable = WIAManager.Devices.Count > 0;
                    }
                    catch (Exception ex)
                    {
                        if (TraceSwitch.TraceError) WriteLine("WIA: " + ex.Message);
                        isWiaAvailable = false;
                    }
                }
                return isWiaAvailable.Value;
            }
            set { isWiaAvailable = value; }
        }

        public bool IsTwainAvailable { get { return _IsTwainAvailable; } }

        public bool IsWiaAvailable { get { return _IsWiaAvailable; } }

        public bool HardwareCaptureDevicesNotAvailable { get { return !_IsTwainAvailable && !_IsWiaAvailable; } }

        public ITwain TwainInterface { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Makes the device the capture source and stores it in the settings; null (nothing chosen) keeps the current source.
        /// </summary>
        public void SetCaptureSource(CaptureDeviceDescriptor captureDeviceDescriptor)
        {
            if (captureDeviceDescriptor == null)
                return;
            CoreSettings.CaptureDeviceSettings.CaptureDeviceDescriptor = new CaptureDeviceDescriptor(captureDeviceDescriptor.Engine, captureDeviceDescriptor.DeviceId, captureDeviceDescriptor.DisplayName);
            selectedDevice = (captureDeviceDescriptor as CaptureDevice) ?? FindCaptureDevice(captureDeviceDescriptor);
            SaveSettings();
        }

        public void SetCaptureDevice(CaptureDevice captureDevice)
        {
            SetCaptureSource(captureDevice);
        }

        private static CaptureDevice FindCaptureDevice(CaptureDeviceDescriptor captureDeviceDescriptor)
        {
            if (captureDeviceDescriptor == null)
                return null;
            IEnumerable<CaptureDevice> devices;
            if (captureDeviceDescriptor.Engine == ImageCaptureEngine.Wia)
                devices = WIAManager.Devices;
            else
                devices = TWAINManager.Devices;
            foreach (CaptureDevice device in devices)
            {
                if (device.Engine == captureDeviceDescriptor.Engine && device.DeviceId == captureDeviceDescriptor.DeviceId)
                    return device;
            }
            return null;
        }
    }
}
