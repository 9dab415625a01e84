using System;
using System.Collections.Generic;
using Vallator.Twain;

namespace Vallator.Capture
{
    /// <summary>
    /// What a capture device supports: its user interface, paper handling, resolutions, sizes, orientations, colour modes and value ranges.
    /// </summary>
    public interface ICaptureDeviceCapabilities
    {
        int LastError { get; }
        int HasControllableUI { get; }
        bool HasControllableProgressUI { get; }
        bool HasDuplexer { get; }
        bool HasFlatBed { get; }
        bool HasSheetFeeder { get; }
        List<float> SupportedResolutions { get; }
        List<int> SupportedPaperSizes { get; }
        List<int> SupportedOrientations { get; }
        List<int> SupportedPixelTypes { get; }
        bool SupportsCapability(int capability);
        bool GetMultiValueCapability(int capability, out TwOn containerType, out object constraints, out object itemType);
    }
}
