using System;

namespace ScanToPDF.Plugin
{
    public enum MessageBoxType
    {
        Critical,
        Default,
        Error,
        Information,
        /// <summary>Information: <see cref="Information"/> under another name.</summary>
        Info = Information,
        /// <summary>A question the whole program waits on.</summary>
        ApplicationModal,
        Question,
        Stop,
        Warning,
        YesNoWarning,
        Cancel,
        OkCancel,
        WarningWithoutBell,
        Ok,
        YesNo,
        /// <summary>A warning that part of the work failed.</summary>
        AlertRetryAbort,
        /// <summary>A question answered Yes, No or Cancel: <see cref="Question"/> under another name.</summary>
        YESNOCANCEL = Question,
    }
}
