/*
 * Shows a borderless, rounded, slightly translucent splash window beside a parent form, carrying
 * an optional bitmap, a version line and a localised message. The constructor sizes the window
 * from the bitmap, builds the rounded outline, places the window and prepares both strings.
 * OnPaint then draws into that outline in layers. A timer closes the window after seven seconds
 * unless CloseIt is called first. Dispose also disposes the bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Vallator.Core.Localisation;
using ScanToPDF.Core;

namespace ScanToPDF.UI
{
	internal class SplashForm : Form
	{

		private GraphicsPath roundedGraphicsPath;
		/// <summary>
		/// Extra width for bitmaps wider than 168 pixels, e.g. a 200-wide bitmap gives 32 and a
		/// client width of 569; otherwise 0.
		/// </summary>
		private int bmpOffset;
		private const Int32 WS_EX_LAYERED = 0x00000020;
		private const Int32 WS_EX_TRANSPARENT = 0x00080000;
		private const Int32 WS_EX_TOOLWINDOW = 0x00000080;
		private const Int32 WS_EX_TOPMOST = 0x00000008;

		private Bitmap SplashBitmap
		{
			get;
			set;
		}

		private Timer closingTimer = new Timer();
		private bool closed;
		private string version = string.Empty;
		private string splashMessage = string.Empty;

		/// <summary>
		/// The form takes ownership of splashBitmap and disposes it in Dispose, so the caller must
		/// not use it afterwards.
		/// </summary>
		internal SplashForm(System.Windows.Forms.Form parentForm, ILocaliser localiser, Bitmap splashBitmap)
		{
			SplashBitmap = splashBitmap;

			if ((SplashBitmap != null) &&
				(SplashBitmap.Width > 168))
			{
				bmpOffset = SplashBitmap.Width - 168;
			}

			this.StartPosition = FormStartPosition.Manual;

			this.FormBorderStyle = FormBorderStyle.None;
			this.Opacity = .95;
			this.ClientSize = new Size(537 + bmpOffset, 248);
			this.ShowInTaskbar = false;

			this.TopMost = true;

			roundedGraphicsPath = RoundedGraphicsPathFromRectangle(this.ClientRectangle, 5);
			this.Region = new Region(roundedGraphicsPath);


			Point newLocation = parentForm.Location;
			// Centres on the parent's client size, then shifts 150 right and 100 down, clamped at
			// 0; e.g. parent 1000x700 gives (463/2)+150=381 and (452/2)+100=326 from the parent's
			// location.
			newLocation.Offset(Math.Max(0, (parentForm.ClientSize.Width - this.Width) / 2 + 150),
			Math.Max(0, (parentForm.ClientSize.Height - this.Height) / 2 + 100));

			this.Location = newLocation;

			closingTimer.Tick += closingTimer_Tick;
			closingTimer.Interval = 7000;
			closingTimer.Enabled = true;

			// The version parts are passed as format arguments; if the lookup returns null, the
			// raw version plus CPU string is used.
			version = localiser.ResourceString("Dialog.About.VersionNumber", ScanToPDFCore.ProductVersion.ToString().Split(".".ToCharArray()));
			if (version == null)
			{
				version = ScanToPDFCore.ProductVersion.ToString() + " " + ScanToPDFCore.CPUX86OrX64String;
			}

			splashMessage = localiser.ResourceString("Splash.Message");

		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// ORs the four extended-style values into the base window's extended style.
				cp.ExStyle = cp.ExStyle | WS_EX_LAYERED |
							  WS_EX_TRANSPARENT |
							  WS_EX_TOOLWINDOW |
							  WS_EX_TOPMOST;
				return cp;
			}
		}

		/// <summary>
		/// Paints back to front: gradient fill, border, bitmap, then the two labels. Each step has
		/// its own try so one failure does not stop the later steps.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pevent)
		{
			Rectangle r = this.ClientRectangle;
			try
			{
				using (LinearGradientBrush lb = new LinearGradientBrush(r, Color.White, Color.SeaGreen, LinearGradientMode.Vertical))
				{
					pevent.Graphics.FillPath(lb, roundedGraphicsPath);
				}
			}
			catch (Exception)
			{
				// Clashed somewhow with another thread painting
			}

			try
			{
				using (Pen p = new Pen(Color.Gray, 2))
				{
					pevent.Graphics.DrawPath(p, roundedGraphicsPath);
				}
			}
			catch (Exception)
			{
				// Clashed somewhow with another thread painting
			}

			try
			{
				if (SplashBitmap != null)
				{
					pevent.Graphics.DrawImage(SplashBitmap, 20, 10);
				}
			}
			catch { }

			try
			{
				PaintLabel(pevent.Graphics, version, "Verdana Bold", 7.0F, Color.Black, 12, 5);
			}
			catch { }

			try
			{
				PaintLabel(pevent.Graphics, splashMessage, "Arial", 15.0F, Color.DarkGray, 150, 200);
			}
			catch { }

		}

		/// <summary>
		/// Traces the outline clockwise from the top edge, turning each corner with a 90-degree arc
		/// of diameter 2*radius; radius 5 gives 10-pixel arcs.
		/// </summary>
		private GraphicsPath RoundedGraphicsPathFromRectangle(Rectangle rectangle, int radius)
		{
			float diameter = radius * 2;

			float x = rectangle.X;
			float y = rectangle.Y;

			GraphicsPath path = new GraphicsPath();
			path.StartFigure();
			path.AddLine(x + radius, y, x + rectangle.Width - diameter, y);
			path.AddArc(x + rectangle.Width - diameter, y, diameter, diameter, 270, 90);
			path.AddLine(x + rectangle.Width, y + radius, x + rectangle.Width, y + rectangle.Height - diameter);
			path.AddArc(x + rectangle.Width - diameter, y + rectangle.Height - diameter, diameter, diameter, 0, 90);
			path.AddLine(x + rectangle.Width - diameter, y + rectangle.Height, x + radius, y + rectangle.Height);
			path.AddArc(x, y + rectangle.Height - diameter, diameter, diameter, 90, 90);
			path.AddLine(x, y + rectangle.Height - diameter, x, y + radius);
			path.AddArc(x, y, diameter, diameter, 180, 90);
			path.CloseFigure();
			return path;
		}

		private void PaintLabel(Graphics g, string str, string fontName, float fontSize, Color color, float x, float y)
		{
			using (SolidBrush brush = new SolidBrush(color))
			{
				using (Font f = new Font(fontName, fontSize))
				{
					g.DrawString(str, f, brush, x, y);
				}
			}
		}

		private void closingTimer_Tick(object sender, EventArgs e)
		{
			CloseIt();
		}

		internal void CloseIt()
		{
			// The flag makes repeat calls, from the timer or from outside, do nothing after the
			// first close.
			if (!closed)
			{
				closed = true;
				closingTimer.Stop();
				closingTimer.Dispose();
				Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && SplashBitmap != null)
			{
				SplashBitmap.Dispose();
				SplashBitmap = null;
			}
			base.Dispose(disposing);
		}
	}
}
