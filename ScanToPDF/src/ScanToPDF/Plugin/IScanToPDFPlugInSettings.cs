namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A plug-in with settings pages for the Options dialog.
    /// </summary>
    public interface IScanToPDFPlugInSettings
    {
        IPropertyPage[] PropertyPages { get; }
    }
}
