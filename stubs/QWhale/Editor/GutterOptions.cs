// Stand-in for QWhale.Editor.GutterOptions of the commercial Quantum Whale Editor.NET (QWhale).
using System;

namespace QWhale.Editor
{
    [Flags]
    public enum GutterOptions
    {
        None = 0,
        PaintLineNumbers = 1,
        PaintLinesOnGutter = 2
    }
}
