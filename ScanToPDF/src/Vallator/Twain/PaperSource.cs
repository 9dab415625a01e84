using System;

namespace Vallator.Twain
{
    /// <summary>
    /// Where the device takes the paper from.
    /// </summary>
    public enum PaperSource
    {
        FlatBed,
        DocumentFeeder,
    }
}
