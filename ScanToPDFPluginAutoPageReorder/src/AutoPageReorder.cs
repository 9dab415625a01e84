using System;
using System.Windows.Forms;
using System.Xml.Serialization;

using ScanToPDF;

using ScanToPDF.Plugin.AutoPageReorder;
using System.Windows.Forms.VisualStyles;

namespace ScanToPDF.Plugin.AutoPageReorder
{
    /// <summary>
    /// mode to be used by the page reorder.  choose between interlaced or booklet
    /// </summary>
    public enum AutopageReoderMode
    {
        None,
        InterleavePages,
        Booklet,
        InterleavePagesReverseOrder,
    }
    /// <summary>
    /// bitmask on the usage of headers and footers after image capturing
    /// </summary>
    [Flags]
    public enum HdrFooterMode
    {
        None=0,
        IncludeHdrInCapture=1,
        IncludeHdrInOutput=2,
        IncludeFtrInCapture=4,
        IncludeFtrInOuput=8,
    }
    /// <summary>
    /// split mode.
    /// </summary>
    public enum PageSplitMode
    {
        None,
        HorizontalSplit,
        VerticalSplit,
    }
    /// <summary>
    /// SplitPositioning enum identifying whether the split position is fixed or determined via the barcode plugin.
    /// </summary>
    public enum SplitPositioning
    {
        Fixed,
        DynamicFromBarcode,

    }

}
