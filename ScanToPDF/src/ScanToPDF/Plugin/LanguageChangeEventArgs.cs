using Vallator.Core.Localisation;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A change of the user interface's language.
    /// </summary>
    public class LanguageChangeEventArgs : ScanToPDFBaseEventArgs
    {
        public LanguageChangeEventArgs(IScanToPDF scanToPDFInstance, ILanguage oldLanguage, ILanguage newLanguage)
            : base(scanToPDFInstance)
        {
            OldLanguage = oldLanguage;
            NewLanguage = newLanguage;
        }

        public ILanguage OldLanguage { get; private set; }

        public ILanguage NewLanguage { get; private set; }
    }
}
