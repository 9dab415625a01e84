/*
 * Carries the mouse data for a tooltip request on a thumbnail, together with the hovered item's
 * index and page, and lets a handler return a tooltip string and a flag to set it.
 */
using System;
using System.Windows.Forms;
using ScanToPDF;

namespace Vallator.Gui.ThumbnailListBox
{
	public class ThumnailListBoxItemToolTipEventArgs : MouseEventArgs
	{
		public int Index = -1;
		public ScanToPDFPage Page;

		public bool SetToolTip;
		public string ToolTip;

		public ThumnailListBoxItemToolTipEventArgs(int index, ScanToPDFPage page, MouseEventArgs e)
			: base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
		{
			this.Index = index;
			this.Page = page;
		}

	}
}
