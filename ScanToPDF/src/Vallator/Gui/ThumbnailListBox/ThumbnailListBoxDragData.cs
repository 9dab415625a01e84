using System;
using System.Windows.Forms;

namespace Vallator.Gui.ThumbnailListBox
{
    /// <summary>
    /// Data of a drag inside the thumbnail list: how many items are dragged, where they drop and which they are.
    /// </summary>
    public class ThumbnailListBoxDragData : DataObject
    {
        public int numberOfItemsToDrag;
        public int indexOfItemUnderMouseToDrop;
        public int[] draggedIndices;

        public ThumbnailListBoxDragData(int numberOfItemsToDrag, int indexOfItemUnderMouseToDrop, int[] draggedIndices)
        {
            this.numberOfItemsToDrag = numberOfItemsToDrag;
            this.indexOfItemUnderMouseToDrop = indexOfItemUnderMouseToDrop;
            this.draggedIndices = draggedIndices;
        }
    }
}
