namespace ScanToPDF.Plugin.RegexDecoder
{
    /// <summary>
    /// One part of a decoded regular expression: its text, what it means and how deep it is in groups.
    /// </summary>
    public class Element
    {
        public Element(string text, string description, int level)
        {
            Text = text;
            Description = description;
            Level = level;
        }

        public string Text { get; private set; }

        public string Description { get; private set; }

        public int Level { get; private set; }
    }
}
