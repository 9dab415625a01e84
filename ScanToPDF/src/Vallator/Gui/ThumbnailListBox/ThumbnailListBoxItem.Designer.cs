using System;
using ScanToPDF;
using ScanToPDF.Plugin;
using System.ComponentModel;
using System.Drawing;

namespace Vallator.Gui.ThumbnailListBox
{
	/*
	<summary>
	The state-based Plugin ListBoxItem which encapsulates a ScanToPDFPage object inside.
	</summary>
	*/

	[DesignTimeVisible(false)]
	[DefaultProperty("Text")]
	[ToolboxItem(false)]
	public class ThumbnailListBoxItem : IThumbnailListBoxItem
	{
		public  ScanToPDFPage Page { get; private set; }

        public int ItemIndex = -1;
        public Size EstimatedBitmapSize = Size.Empty;

        public ThumbnailListBoxItem(	ScanToPDFPage page, Size thumbnailSize) 
		{
			Page = page;
            if( page != null)
            {
                Page.ThumbnaillSize = thumbnailSize;
            }
		}

        [Browsable(false)]
		public  int Index
        {
			get { return ItemIndex; }
		}

		public override string ToString()
		{
			return "Item: {" + ItemIndex.ToString() + "}";
		}

	}

}
