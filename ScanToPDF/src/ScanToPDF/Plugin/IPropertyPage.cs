using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A page shown in the Options dialog.
    /// </summary>
    public interface IPropertyPage : IDisposable
    {
        bool IsInit { get; set; }
        bool IsUpToDateOnLanguage { get; set; }
        object Tag { get; set; }
        void OnInit();
        void OnSetActive();
        void OnSetInactive();
        void OnApply();
        void OnDisabledChanged(bool disabled);
        void OnCommand(string command);
        void LoadLanguageDependentResources(Vallator.Core.Localisation.ILocaliser localiser);
    }
}
