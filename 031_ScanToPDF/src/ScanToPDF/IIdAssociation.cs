namespace ScanToPDF
{
    /// <summary>
    /// A control whose values belong to an id that others set (a counter's name, a job number).
    /// </summary>
    public interface IIdAssociation
    {
        string AssociatedId { get; set; }
    }
}
