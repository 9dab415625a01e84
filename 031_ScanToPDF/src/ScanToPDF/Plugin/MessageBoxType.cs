using System;

namespace ScanToPDF.Plugin
{
    public enum MessageBoxType
    {
        Critical,
        Default,
        Error,
        Information,
        Question,
        Stop,
        Warning,
        YesNoWarning,
        Cancel,
        WarningWithoutBell,
        Ok,
        YesNo,
    }
}
