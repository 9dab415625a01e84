namespace ScanToPDF.Plugin
{
    /// <summary>
    /// How the program ends.
    /// </summary>
    public enum TerminationMode
    {
        Graceful,
        NowAsNormal,
        Restart,
        RestartImmediately,
        Expired,
    }
}
