// Stand-in for QWhale.Common.EditBorderStyle of the commercial Quantum Whale Editor.NET (QWhale).
namespace QWhale.Common
{
    public enum EditBorderStyle
    {
        None,
        Single,
        FixedSingle,
        Fixed3D,
        Flat3D,
        FixedPane,
        BorderSingleFlat,
        RaisedThin,
        FlatRectangle
    }
}
