using System;
using System.Windows.Forms;

namespace ScanToPDFUI.WinForms.Controls
{
    /// <summary>
    /// Data of a drag inside the page list view: how many items are dragged, where they drop and which they are.
    /// </summary>
    public class PageListViewDragData : DataObject
    {
        public int numberOfItemsToDrag;
        public int indexOfItemUnderMouseToDrop;
        public int[] draggedIndices;

        public PageListViewDragData(int numberOfItemsToDrag, int indexOfItemUnderMouseToDrop, int[] draggedIndices)
        {
            this.numberOfItemsToDrag = numberOfItemsToDrag;
            this.indexOfItemUnderMouseToDrop = indexOfItemUnderMouseToDrop;
            this.draggedIndices = draggedIndices;
        }
    }
}
