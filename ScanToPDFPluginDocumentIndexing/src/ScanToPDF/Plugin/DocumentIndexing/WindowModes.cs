/*
 * Lists the window modes, from Locked to FullResizing; Locked is the default value 0.
 */
namespace ScanToPDF.Plugin.DocumentIndexing
{
	public enum WindowModes
	{
		Locked,
		DesignMode,
		HorizontalResizing,
		FullResizing
	}
}
