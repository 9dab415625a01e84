namespace ScanToPDF.Core
{
    /// <summary>
    /// How the core runs: the program's first instance, the service, or the programming interface.
    /// </summary>
    public enum ScanToPDFMode
    {
        ProgramFirstInstance,
        Service,
        API,
    }
}
