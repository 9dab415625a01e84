using System;

namespace Vallator.Capture
{
    public enum ImageCaptureEngine
    {
        Twain,
        Wia,
    }
}
