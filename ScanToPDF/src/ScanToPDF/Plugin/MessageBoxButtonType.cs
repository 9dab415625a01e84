using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The buttons of a question box; the values are those of System.Windows.Forms.MessageBoxButtons (YesCancel shows OK and Cancel).
    /// </summary>
    public enum MessageBoxButtonType
    {
        OK = 0,
        OK_Cancel = 1,
        YesNoCancel = 3,
        YesNo = 4,
        RetryCancel = 5,
        YesCancel = 1,
        Yes = YesNo,
        /// <summary>Yes, No and Cancel: <see cref="YesNoCancel"/> under another name.</summary>
        NO = YesNoCancel,
    }
}
