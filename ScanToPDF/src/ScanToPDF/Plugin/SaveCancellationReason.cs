namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Why a save stopped before its document was written.
    /// </summary>
    public enum SaveCancellationReason
    {
        None,
        UserCancelled,
        PlugInCancelled,
        InvalidOutputPath,
        WriteError,
        AppendError,
        ProtectionError,
    }
}
