using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Files dropped on a page list, with the position they go to.
    /// </summary>
    public class FileDropEventArgs : EventArgs
    {
        public FileDropEventArgs(int index, string[] dropFiles)
        {
            Index = index;
            DropFiles = dropFiles;
        }

        public int Index { get; private set; }

        public string[] DropFiles { get; private set; }
    }
}
