using System;
using System.Collections.Generic;

namespace Vallator.Twain
{
    /// <summary>
    /// A session with the TWAIN data source manager: the sources it lists and the one in use.
    /// </summary>
    public interface ITwain
    {
        List<string> Sources { get; }
        string CurrentSourceName { get; set; }
        string DefaultSourceName { get; }
    }
}
