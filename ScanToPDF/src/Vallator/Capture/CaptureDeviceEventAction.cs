using System;

namespace Vallator.Capture
{
    /// <summary>
    /// What happened to a capture device: it was plugged in or removed.
    /// </summary>
    public enum CaptureDeviceEventAction
    {
        Add,
        Delete,
    }
}
