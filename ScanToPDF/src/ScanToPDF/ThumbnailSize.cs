using System;

namespace ScanToPDF
{
    public enum ThumbnailSize
    {
        Regular,
        Large,
        ExtraLarge,
    }
}
