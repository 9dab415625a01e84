using System;
using Vallator.Core.Localisation;

namespace ScanToPDF.Plugin.RegexDecoder
{
    /// <summary>
    /// A regular expression decoded into the parts that the regex explanation window shows, with texts from the localiser.
    /// </summary>
    public class Expression
    {
        public ILocaliser Localiser { get; private set; }
        public string Text { get; private set; }

        public Expression(ILocaliser localiser, string text)
        {
            Localiser = localiser;
            Text = text;
        }

        public void Parse()
        {
            // Filled with the regex explanation job (J13).
            throw new NotImplementedException();
        }
    }
}
