// Stand-in for QWhale.Syntax.StringList of the commercial Quantum Whale Editor.NET (QWhale): the lines of a
// text; Text joins them and splits a text into them.
using System.Collections.Generic;

namespace QWhale.Syntax
{
    public class StringList : List<string>
    {
        public string Text
        {
            get { return string.Join("\r\n", this); }
            set
            {
                Clear();
                AddRange((value ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'));
            }
        }
    }
}
