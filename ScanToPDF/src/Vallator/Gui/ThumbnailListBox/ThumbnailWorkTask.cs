using System;
using System.Drawing;

namespace Vallator.Gui.ThumbnailListBox
{
	/// <summary>
	/// Makes one thumbnail of the list at a new size on a worker thread, then redraws its item on the list's thread.
	/// </summary>
	public class ThumbnailWorkTask
	{
		private readonly ThumbnailListBox list;
		private readonly int index;
		private readonly string filePath;
		private readonly Size size;

		public ThumbnailWorkTask(ThumbnailListBox list, int index, string filePath, Size size)
		{
			this.list = list;
			this.index = index;
			this.filePath = filePath;
			this.size = size;
		}

		public void DoWork(object state)
		{
			if (index >= list.Items.Count)
				return;
			ScanToPDF.ScanToPDFPage page = list[index].Page;
			if (page == null || page.FilePath != filePath)
				return;
			page.ThumbnaillSize = size;
			Image thumbnail = page.Thumbnail;
			if (list.IsHandleCreated && !list.IsDisposed)
				list.BeginInvoke(list.delegateThumbnail, index);
		}
	}
}
