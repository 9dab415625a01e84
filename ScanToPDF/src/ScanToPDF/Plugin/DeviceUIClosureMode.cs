using System;

namespace ScanToPDF.Plugin
{
    public enum DeviceUIClosureMode
    {
        AutomaticallyCloseAfterCapture,
        DoNotAutomaticallyClose,
    }
}
