using System;
using System.Collections.Generic;

namespace Vallator.Twain
{
    /// <summary>
    /// What the current TWAIN source supports, and low-level access to its capability containers.
    /// </summary>
    public interface IDeviceCapabilities
    {
        TWCC LastError { get; }
        void ClearError();
        BOOL HasControllableUI { get; }
        bool CanDoDuplex { get; }
        bool HasFlatBed { get; }
        bool HasFeeder { get; }
        List<float> SupportedResolutions { get; }
        List<int> SupportedPaperSizes { get; }
        List<int> SupportedOrientations { get; }
        List<int> SupportedPixelTypes { get; }
        bool SupportsCapability(int capability);
        void ResetCapability(int capability);
        int GetCapabilityContainer(int capability);
        int GetCapabilityContainerFormat(int container);
        float GetCapabilityDefaultValueFloat(int container);
        int GetCapabilityListItemCount(int container);
        bool GetCapabilityListContainerFloatValue(int container, int index, out float value);
        bool GetContainerCapabilityRange(int container, out CapabilityRange range);
        void FreeCapabilityContainer(int container);
    }
}
