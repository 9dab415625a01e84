/*
 * A ListView that, while it has no items and EmptyMessage is non-empty, draws that message after
 * each background erase; _messageDrawn records the drawing so the view is invalidated once items
 * appear.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ScanToPDFUI.WinForms.Controls
{
    public class EmptyMessageListView : System.Windows.Forms.ListView
	{
		#region Public member variables
		public string EmptyMessage
		{
			get; set;
		}
		#endregion

		#region Private member variables
		private bool _messageDrawn;
		#endregion

		public EmptyMessageListView()
		{
			EmptyMessage = string.Empty;
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (!string.IsNullOrEmpty(EmptyMessage))
			{
				if (m.Msg == 0x14)
				{ // WM_ERASEBKGND
					if (this.Items.Count == 0)
					{
						this._messageDrawn = true;
						using (Graphics g = this.CreateGraphics())
						{
							// The text is centred and clamped at 0: a width of 300 and a text
							// width of 120 give x = 90, and y is fixed at 55.
							int x = (this.Width - g.MeasureString(EmptyMessage, this.Font).ToSize().Width) / 2;
							if (x < 0) x = 0;
							g.DrawString(EmptyMessage, this.Font, SystemBrushes.ControlText, x, 55);
						}
					}
					else if (this._messageDrawn)
					{
						this.Invalidate();
						this._messageDrawn = false;
					}
				}
				if (m.Msg == 0x101F)
				{ // LVM_GETHEADER
					this.Invalidate();
				}
			}
		}
	}
}
