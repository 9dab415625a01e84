namespace WebDAV.API.Model
{
    /// <summary>
    /// A file or folder of a WebDAV server, as a PROPFIND answer describes it.
    /// </summary>
    public class Item
    {
        /// <summary>Gets or sets the path of the item on the server.</summary>
        public string Href { get; set; }

        /// <summary>Gets or sets a value indicating whether the item is a folder.</summary>
        public bool IsCollection { get; set; }
    }
}
