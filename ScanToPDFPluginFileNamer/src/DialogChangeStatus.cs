/*
 * Lists file-dialog change notification codes as negative values counting down from CDN_FIRST,
 * with CDN_LAST reserving room down to CDN_FIRST minus 99.
 */
namespace ScanToPDF.Plugin.FileNamer
{
    public enum DialogChangeStatus
    {
        CDN_FIRST = -601,
        CDN_INITDONE = CDN_FIRST - 0,
        CDN_SELCHANGE = CDN_FIRST - 1,
        CDN_FOLDERCHANGE = CDN_FIRST - 2,
        CDN_SHAREVIOLATION = CDN_FIRST - 3,
        CDN_HELP = CDN_FIRST - 4,
        CDN_FILEOK = CDN_FIRST - 5,
        CDN_TYPECHANGE = CDN_FIRST - 6,
        CDN_INCLUDEITEM = CDN_FIRST - 7,
        CDN_LAST = CDN_FIRST - 99, // allow for expansion
    }
}
