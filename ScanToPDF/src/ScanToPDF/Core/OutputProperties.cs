namespace ScanToPDF.Core
{
    /// <summary>
    /// What is done with the documents of the save under way: printed (the Print commands) as well as saved.
    /// </summary>
    public class OutputProperties
    {
        public bool ShouldPrint { get; set; }
    }
}
