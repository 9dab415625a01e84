/*
 * Carries one mouse click on the thumbnail list: the original mouse data plus the item index,
 * top-half flag, page, selected-item count and selected rectangle, exposed through the plugin's
 * list event interface.
 */
using ScanToPDF;
using ScanToPDF.Plugin;
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace Vallator.Gui.ThumbnailListBox
{
	public class ListClickEventArgs : MouseEventArgs, ScanToPDF.Plugin.IListEventArgs
	{
		public int Index
		{
			get;
			set;
		}

		public bool TopHalf
		{
			get;
			set;
		}
		
		public ScanToPDFPage Page
		{
			get;
			set;
		}
		
		public int SelectedItemCount
		{
			get;
			set;
		}
		
		public System.Drawing.Rectangle SelectedZone { get; set; }

		/// <summary>
		/// The button, click count, position and wheel delta are copied from e into the base class,
		/// so e must not be null.
		/// </summary>
		public ListClickEventArgs(int index, bool topHalf, ScanToPDFPage page, int selectedItemCount, MouseEventArgs e, System.Drawing.Rectangle selectedZone) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
		{
			Index = index;
			TopHalf = topHalf;
			Page = page;
			SelectedItemCount = selectedItemCount;
			SelectedZone = selectedZone;
		}
	}
}
