namespace ScanToPDF
{
    /// <summary>
    /// A control tied to a named item (a counter), set by scripts that place it on the main window.
    /// </summary>
    public interface IIdAssociation
    {
        string AssociatedId { get; set; }
    }
}
