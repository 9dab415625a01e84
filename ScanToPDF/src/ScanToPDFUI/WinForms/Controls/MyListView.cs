using System;

namespace ScanToPDFUI.WinForms.Controls
{
    /// <summary>
    /// The list view of the Options dialog's module lists: a list view that shows a message when it is empty.
    /// </summary>
    public class MyListView : EmptyMessageListView
    {
    }
}
