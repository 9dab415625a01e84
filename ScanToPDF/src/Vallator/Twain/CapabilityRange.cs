using System;

namespace Vallator.Twain
{
    /// <summary>
    /// The values of a TWON_RANGE capability container.
    /// </summary>
    public class CapabilityRange
    {
        public float Min { get; set; }
        public float Max { get; set; }
        public float Step { get; set; }
    }
}
