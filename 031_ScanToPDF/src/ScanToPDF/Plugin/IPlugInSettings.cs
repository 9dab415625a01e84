namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The settings of a plug-in.
    /// </summary>
    public interface IPlugInSettings
    {
        bool Enabled { get; set; }
    }
}
