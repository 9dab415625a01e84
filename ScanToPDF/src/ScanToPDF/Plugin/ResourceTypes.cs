using System;

namespace ScanToPDF.Plugin
{
    public enum ResourceTypes
    {
        BinaryData,
        Forms,
        Icon,
        Icons,
        Image,
        Sprite,
    }
}
