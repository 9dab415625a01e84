namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Where a page stands in its output document. Each position has a second name that callers use (Any, First, Last, Only).
    /// </summary>
    public enum DocumentPagePositions
    {
        Undefined = 0,
        Beginning = 1,
        End = 2,
        BeginningAndEnd = 3,
        Middle = 4,
        Any = Undefined,
        First = Beginning,
        Last = End,
        Only = BeginningAndEnd,
    }
}
