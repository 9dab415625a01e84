namespace ScanToPDF.Plugin
{
    /// <summary>
    /// What the core is doing.
    /// </summary>
    public enum ApplicationState
    {
        StandbyNoProcessing,
        Capturing,
        File,
        FinishedReady,
        Saving,
        UserInterruption,
        movingPages,
        Idle = StandbyNoProcessing,
        TaskWaiting = FinishedReady,
        /// <summary>Nothing runs and the batch's pages wait: <see cref="FinishedReady"/> under another name.</summary>
        None = FinishedReady,
        /// <summary>A plug-in works on the batch (the program takes no command meanwhile).</summary>
        PluginProcessing,
        /// <summary>Capturing from a scanner: <see cref="Capturing"/> under another name.</summary>
        Scanning = Capturing,
    }
}
