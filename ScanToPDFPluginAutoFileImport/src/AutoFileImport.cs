/*
 * Declares three option enums whose members take implicit values from zero, so each enum's default
 * is its first member.
 */
namespace ScanToPDF.Plugin.AutoFileImport
{
    public enum CopyMode
    {
        Overwrite,
        MakeUniqueFileNameUsingIncrementSuffix
    }

    public enum ErrorActionMode
    {
        None,
        Delete,
        Move
    }

    public enum OperatingMode
    {
        None,
        Timer
    }
}
