/*
 * Orders document profiles by where each profile's Name appears in SortList: names listed earlier
 * sort first, and names not in the list sort after all listed ones.
 */
using ScanToPDF.Plugin.DocumentProfileSelector;
using System.Collections.Generic;

namespace ScanToPDF.Plugin.DocumentProfileSelector
{
    class DocumentProfileComparer : IComparer<DocumentProfile>
    {
        public List<string> SortList = new List<string>();
        public int Compare(DocumentProfile x, DocumentProfile y)
        {
            int xIndex = SortList.IndexOf(x.Name);
            int yIndex = SortList.IndexOf(y.Name);
            // Two unlisted profiles both become int.MaxValue and so compare equal.
            if (xIndex == -1) xIndex = int.MaxValue;
            if (yIndex == -1) yIndex = int.MaxValue;
            return xIndex.CompareTo(yIndex);
        }
    }
}
