using System.IO;
using ScanToPDF.Plugin;

namespace ScanToPDF.UI
{
    /// <summary>
    /// A plug-in as its settings page sees it.
    /// </summary>
    public interface IPlugIn<T> where T : IPlugInSettings
    {
        T PlugInSettings { get; }
        bool CanBeDisabled { get; }
        bool CanBeDocumentDependent { get; }
        bool IsDocumentProfileDependent { get; set; }
        string PlugInDataFolder { get; }
        void ChangeGlobalFlag(bool isGlobal);
        IScanToPDF ScanToPDFInstance { get; }
        string Name { get; }
        Stream HelpTableResourceStream { get; }
        void SaveEditSettings(T settings);
    }
}
