/*
 * Sets when the indexing form is shown; ShowForEachDocument has value 0, so it is the default.
 */
namespace ScanToPDF.Plugin.DocumentIndexing
{
	public enum DisplayModes
	{
		ShowForEachDocument,
		ShowAtStart
	}
}
