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
    }
}
