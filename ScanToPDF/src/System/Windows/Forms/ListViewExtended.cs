using System;

namespace System.Windows.Forms
{
    public class ListViewExtended: ListView
    {
    }
}
