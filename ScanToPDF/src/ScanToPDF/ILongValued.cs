namespace ScanToPDF
{
    /// <summary>
    /// A control that shows a whole number (a counter).
    /// </summary>
    public interface ILongValued
    {
        long Value { get; set; }
    }
}
