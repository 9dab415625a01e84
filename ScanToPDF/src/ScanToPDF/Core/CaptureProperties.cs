using Vallator.Gui.ThumbnailListBox;

namespace ScanToPDF.Core
{
    /// <summary>
    /// Where the next capture goes: appended, inserted at a position, or replacing the clicked page.
    /// </summary>
    public class CaptureProperties
    {
        public ListClickEventArgs ListClickEventArgs { get; set; }

        public bool Append { get; private set; } = true;

        public bool Replace { get; private set; }

        public int InsertionIndex { get; private set; } = -1;

        public void Set(bool append, bool replace, int insertionIndex = -1)
        {
            Append = append;
            Replace = replace;
            InsertionIndex = insertionIndex;
        }
    }
}
