using ScanToPDF;
using ScanToPDF.Plugin;

namespace Vallator.Win32
{
	/// <summary>
	/// The end of a job on the batch (a capture) with the pages it gave.
	/// </summary>
	public class StatusDocumentJobEventArgs : DocumentJobEventArgs
	{
		public StatusDocumentJobEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFDocument document)
			: base(scanToPDFInstance, document)
		{
		}
	}
}
