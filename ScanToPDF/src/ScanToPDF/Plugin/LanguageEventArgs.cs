using Vallator.Core.Localisation;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// The localiser to take texts from after a change of language.
    /// </summary>
    public class LanguageEventArgs : ScanToPDFBaseEventArgs
    {
        public LanguageEventArgs(IScanToPDF scanToPDFInstance, ILocaliser localiser)
            : base(scanToPDFInstance)
        {
            Localiser = localiser;
        }

        public ILocaliser Localiser { get; private set; }
    }
}
