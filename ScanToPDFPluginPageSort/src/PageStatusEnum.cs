namespace ScanToPDF.Plugin.PageSort
{
    /// <summary>
    /// Status of a page when split into parent, child or orphan
    /// </summary>
    internal enum PageStatusEnum
    {
        Unknown = 0,
        Parent = 1,
        Child = 2,
        Orphan = 3,
    }
}
