using System;

namespace ScanToPDF
{
    /// <summary>
    /// The main window's objects that a user may hide.
    /// </summary>
    [Flags]
    public enum UIObjects
    {
        None = 0,
        DeviceUIDisplayToggle = 1,
        AutomaticSaveToggle = 2,
        MailClientLaunchToggle = 4,
        SaveAstemplate = 8,
        ImageCrop = 16,
        DocumentViewToggle = 32,
        ScanAndSend = 64,
        Options = 128,
    }
}
