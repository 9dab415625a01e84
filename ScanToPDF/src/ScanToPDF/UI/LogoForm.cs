/*
 * Shows a borderless, rounded, slightly translucent window that paints a gradient background, a
 * supplied bitmap and coloured product text, in one of two modes chosen at construction. In splash
 * mode it sits offset from the parent's top-left corner, takes an extra window style, and closes
 * itself after a timer fires through CloseIt, which disposes the bitmap and the timer once. In
 * about mode it is centred on the parent and closes on a click or the OK button. In about mode it
 * can also show a read-only serial number, which a click offers to copy to the clipboard.
 * ExecuteCommand lets a caller swap the painted splash message after the form is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Vallator.Core.Localisation;
using ScanToPDF.Core;
using ScanToPDF.Plugin;

namespace ScanToPDF.UI
{
    internal class LogoForm : Form
    {
        /// <summary>
        /// Only started in splash mode; CloseIt disposes it and sets it to null, so it can tick at
        /// most once before it is gone.
        /// </summary>
        private Timer closingTimer = new Timer();
        private bool isAboutForm;
        /// <summary>
        /// Set by CloseIt so that a second call, from the timer or from a caller, does nothing.
        /// </summary>
        private bool closed;

        /// <summary>
        /// The form owns this bitmap once it is passed in: CloseIt disposes it, and OnPaint then
        /// skips drawing because the field is null.
        /// </summary>
        private Bitmap splashBitmap = null;
        /// <summary>
        /// One path serves three uses: the window Region, the background fill and the border
        /// stroke, so all three share the same rounded outline.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath roundedGraphicsPath;
        /// <summary>
        /// Extra client width for bitmaps wider than 168 pixels, so text painted at fixed x
        /// positions stays beside the picture.
        /// </summary>
        private int bmpOffset = 0;
        private string version = string.Empty;
        private string splashMessage = string.Empty;
        private string copyrightText = string.Empty;

        private Button cmdOK;
        private TextBox serialNumberBox;
        private TransparentLabel serialNumberLabel;
        private TransparentLinkLabel scanToPDFUrlLinkLabel;

        internal LogoForm(Form parentForm, ILocaliser localiser, Bitmap splashBitmap, bool aboutForm, string serialNumber, string productUrl, System.Windows.Forms.LinkLabelLinkClickedEventHandler urlClicked)
        {
            // Stored before anything else so that CreateParams, which is read whenever the window
            // handle is created, already sees the right mode.
            this.isAboutForm = aboutForm;

            InitializeComponent();

            //Splash design
            this.splashBitmap = splashBitmap;
            // Example: a 200-pixel-wide bitmap gives an offset of 32 and a client width of 569; a
            // null or narrow bitmap keeps the offset at 0.
            if ((this.splashBitmap != null) && (this.splashBitmap.Width > 168))
            {
                bmpOffset = this.splashBitmap.Width - 168;
            }

            StartPosition = FormStartPosition.Manual;
            FormBorderStyle = FormBorderStyle.None;
            Opacity = 0.95;

            // Replaces the designer's 551 by 282 size; the anchored OK button and serial box move
            // with the right and bottom edges.
            ClientSize = new Size(537 + bmpOffset, 232);

            ShowInTaskbar = false;
            // Must come after ClientSize is set, because the path is built from ClientRectangle;
            // the Region then clips the window to the rounded corners.
            roundedGraphicsPath = RoundedGraphicsPathFromRectangle(this.ClientRectangle, 5);
            this.Region = new Region(roundedGraphicsPath);

            if (aboutForm)
            {
                StartPosition = FormStartPosition.CenterParent;
            }
            else
            {
                //Set location to parent form's top left corner
                var _Location = parentForm.Location;                                                //Top left corner
                // Example: parent client 1000x700 and form 537x232 give offsets (463/2)+150 = 381
                // and (468/2)+100 = 334. Math.Max stops a small parent from pushing the form above
                // or left of its corner.
                _Location.Offset(
                    Math.Max(0, (parentForm.ClientSize.Width - this.Width) / 2 + 150),
                    Math.Max(0, (parentForm.ClientSize.Height - this.Height) / 2 + 100)
                );
                Location = _Location;

                //Timer initialisation
                closingTimer.Tick += new EventHandler(closingTimer_Tick);
                // The splash closes itself after 7 seconds through closingTimer_Tick and CloseIt.
                closingTimer.Interval = 7000;
                closingTimer.Enabled = true;
            }

            this.version = localiser.ResourceString(
                "Dialog.About.VersionNumber",
                 ScanToPDFCore.ProductVersion.ToString().Split(".".ToCharArray()));
            // A null lookup falls back to the raw version followed by the CPU string.
            if (version == null)
            {
                version = ScanToPDFCore.ProductVersion.ToString() + " " + ScanToPDFCore.CPUX86OrX64String;
            }

            if (aboutForm)
            {
                // Clicks on the form surface, not only on the OK button, close the about box.
                this.Click += (object sender, EventArgs e) =>
                {
                    Close();
                };
                cmdOK.Click += (object sender, EventArgs e) =>
                {
                    Close();
                };
                cmdOK.Text = localiser.ResourceString("Standard.CmdOKText");
                copyrightText = localiser.ResourceString("Product.CopyrightText");

                if (!string.IsNullOrEmpty(serialNumber))
                {
                    serialNumberBox.Text = serialNumber;
                    serialNumberLabel.Text = localiser.ResourceString("Dialog.Activation.SerialNumberLabel");
                    serialNumberBox.HideSelection = false;
                    serialNumberBox.MouseClick += (object sender, MouseEventArgs e) =>
                    {
                        serialNumberBox.SelectAll();
                        string msg = localiser.ResourceString("Dialog.Activation.MessageBox.CopySerialNumberToClipboard.Text", serialNumber);
                        // A result above zero counts as confirmation to copy. The call relies on
                        // the parent form implementing IScanToPDFUI.
                        if ((parentForm as IScanToPDFUI).MessageBoxQuestion(MessageBoxType.Warning, msg, null, MessageBoxButtonType.YesCancel, false) > 0)
                        {
                            System.Windows.Forms.Clipboard.SetText(serialNumber);
                        }
                    };
                }
            }
            else
            {
                splashMessage = localiser.ResourceString("Splash.Message");
            }

            // With no product URL the link label is hidden. With a URL, the caller's handler is
            // attached only when one is supplied.
            if (!string.IsNullOrEmpty(productUrl))
            {
                scanToPDFUrlLinkLabel.Text = localiser.ResourceString("Product.UrlText.ScanToPDF");
                if (urlClicked != null)
                {
                    scanToPDFUrlLinkLabel.LinkClicked += urlClicked;
                }
            }
            else
            {
                scanToPDFUrlLinkLabel.Visible = false;
            }

            // The serial box and its label appear only in about mode and only with a non-empty
            // serial; the OK button depends on the mode alone.
            bool showSNDetailsOnAboutBox = aboutForm && !string.IsNullOrEmpty(serialNumber);
            serialNumberBox.Visible = showSNDetailsOnAboutBox;
            serialNumberLabel.Visible = showSNDetailsOnAboutBox;
            cmdOK.Visible = aboutForm;
        }


        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                // About mode keeps the default window styles; only the splash adds the extended
                // style below.
                if (isAboutForm)
                {
                    return cp;
                }
                cp.ExStyle |= 0x20;   // ws_ex_transparent
                return cp;
            }
        }


        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            var clipRect = pevent.ClipRectangle;
            if ((clipRect.Width == 0) || (clipRect.Height == 0))
            {
                return;      //invalid rectangle, message asked by forms framework (other than for mono)
            }
            try
            {
                Color topColour = Color.White;
                Color bottomColour = Color.LightGray;
                // The gradient spans the clip rectangle, so a partial repaint shades the
                // invalidated area from white to light grey rather than the whole form. Paint
                // errors are swallowed so a drawing failure does not escape the paint handler.
                using (LinearGradientBrush bgBrush = new LinearGradientBrush(clipRect, topColour, bottomColour, LinearGradientMode.Vertical))
                {
                    pevent.Graphics.FillPath(bgBrush, roundedGraphicsPath);
                }
            }
            catch (Exception) { }
            try
            {
                using (Pen penRedBorder = new Pen(Color.Gray, 2f))
                {
                    // The 2-pixel stroke is centred on the path, so its outer half falls outside
                    // the window Region and is clipped.
                    pevent.Graphics.DrawPath(penRedBorder, roundedGraphicsPath);
                }
            }
            catch (Exception) { }
        }


        protected override void OnPaint(PaintEventArgs pevent)
        {
            var clipRect = pevent.ClipRectangle;
            if ((clipRect.Width == 0) || (clipRect.Height == 0))
            {
                return;      //invalid rectangle, message asked by forms framework (other than for mono)
            }

            //Paint picture
            try
            {
                if (splashBitmap != null)
                {
                    // Skipped once CloseIt has disposed the bitmap and set it to null.
                    pevent.Graphics.DrawImage(splashBitmap, (20), (21));
                }
            }
            catch (Exception) { }

            //Paint scanToPDF string
            try
            {
                Color scanToPddColor1 = Color.FromArgb(0x00, 0xac, 0xdc);   //same as in .doc
                Color scanToPddColor2 = Color.FromArgb(0x74, 0xb0, 0x5a);   //Don't use a darker green because unvisible in game mode screen shots
                float yPos = 149f;                                          //same as in .doc
                using (Font fontScanPdf = new Font("Calibri", 20, FontStyle.Bold))
                {
                    float currentXPos = 14f;
                    using (SolidBrush brushToPDDColor1 = new SolidBrush(scanToPddColor1))
                    {
                        pevent.Graphics.DrawString("scan", fontScanPdf, brushToPDDColor1, currentXPos, yPos);
                        // Each word advances by its measured width minus 10, which closes the
                        // padding MeasureString includes so "scan", "to" and "pdf" read as one
                        // word in two colours.
                        currentXPos += pevent.Graphics.MeasureString("scan", fontScanPdf).Width - 10F;
                    }
                    using (SolidBrush brushToPDDColor2 = new SolidBrush(scanToPddColor2))
                    {
                        pevent.Graphics.DrawString("to", fontScanPdf, brushToPDDColor2, currentXPos, yPos);
                        currentXPos += pevent.Graphics.MeasureString("to", fontScanPdf).Width - 10F;
                    }
                    using (SolidBrush brushToPDDColor1 = new SolidBrush(scanToPddColor1))
                    {
                        pevent.Graphics.DrawString("pdf", fontScanPdf, brushToPDDColor1, currentXPos, yPos);
                    }
                }
            }
            catch (Exception) { }

            //Paint version
            try
            {
                PaintLabel(pevent.Graphics, version,
                    "Arial", 8f, FontStyle.Bold, Color.DarkSlateGray,
                    14f /*same as in .doc*/, 6f /*same as in .doc*/);
            }
            catch (Exception) { }

            //Paint cpu type
            PaintLabel(pevent.Graphics, ScanToPDF.Core.ScanToPDFCore.CPUX86OrX64String,
                "Arial", 7f, FontStyle.Regular, Color.Gray,
                120f /*same as in .doc*/, 6f /*same as in .doc*/);

            // splashMessage is filled only in splash mode or through ExecuteCommand, so the about
            // box normally paints no message.
            if (!string.IsNullOrEmpty(splashMessage))
            {
                try
                {
                    PaintLabel(pevent.Graphics, splashMessage,
                        "Arial", 15f, FontStyle.Regular, Color.SlateGray,
                        150f /*same as in .doc*/, 199f /*same as in .doc*/);
                }
                catch (Exception) { }
            }

            if (!string.IsNullOrEmpty(copyrightText))
            {
                try
                {
                    PaintLabel(pevent.Graphics, copyrightText,
                        "Microsoft Sans Serif", 9f, FontStyle.Regular, isAboutForm ? Color.Black : Color.Gray,
                        18f /*same as in .doc*/, 209f /*same as in .doc*/);
                }
                catch (Exception) { }
            }
        }


        /// <summary>
        /// Builds a closed figure that runs clockwise from the top edge, with an arc of diameter
        /// 2*radius at each corner joined by straight sides; GraphicsPath adds a connecting segment
        /// wherever one piece does not start where the previous one ended.
        /// </summary>
        private GraphicsPath RoundedGraphicsPathFromRectangle(Rectangle rectangle, int radius)
        {
            float x = rectangle.X, y = rectangle.Y;

            var path = new GraphicsPath();
            path.StartFigure();
            path.AddLine(x + radius, y, x + rectangle.Width - (radius * 2), y);                                                                 //TopLine
            path.AddArc(x + rectangle.Width - (radius * 2), y, radius * 2, radius * 2, 270, 90);                                                //TopRightArc
            path.AddLine(x + rectangle.Width, y + radius, x + rectangle.Width, y + rectangle.Height - (radius * 2));                            //RightLine
            path.AddArc(x + rectangle.Width - (radius * 2), y + rectangle.Height - (radius * 2), radius * 2, radius * 2, 0, 90);                 //BottomRightArc
            path.AddLine(x + rectangle.Width - (radius * 2), y + rectangle.Height, x + radius, y + rectangle.Height);                           //BottomLine
            path.AddArc(x, y + rectangle.Height - (radius * 2), radius * 2, radius * 2, 90, 90);                                                //BottomLeftArc
            path.AddLine(x, y + rectangle.Height - (radius * 2), x, y + radius);                                                                //LeftLine
            path.AddArc(x, y, radius * 2, radius * 2, 180, 90);                                                                                 //TopLeftArc
            path.CloseFigure();

            return path;
        }


        private void PaintLabel(Graphics g, string str, string fontName, float fontSize, FontStyle fontStyle, Color color, float x, float y)
        {
            // A new brush and font are created and disposed on every call, so nothing is cached
            // between paints.
            using (SolidBrush brush = new SolidBrush(color))
            using (Font fontVersion = new Font(fontName, fontSize, fontStyle))
            {
                g.DrawString(str, fontVersion, brush, x, y);
            }
        }


        void closingTimer_Tick(object sender, EventArgs e)
        {
            CloseIt();
        }


        /// <summary>
        /// Closes the form, either from the splash timer or from a caller, releasing the bitmap and
        /// the timer first.
        /// </summary>
        internal void CloseIt()
        {
            // The flag makes repeated calls harmless; the bitmap and timer are released only on
            // the first call.
            if (!closed)
            {
                if (splashBitmap != null)
                {
                    splashBitmap.Dispose();
                    splashBitmap = null;
                }
                if (closingTimer != null)
                {
                    closingTimer.Dispose();
                    closingTimer = null;
                }
                closed = true;
                Close();
            }
        }


        /// <summary>
        /// Designer-style setup. The OK button is anchored bottom-right and the serial box
        /// top-right, each with a 12-pixel margin to the right edge, so both follow the corner when
        /// the constructor resizes the form.
        /// </summary>
        private void InitializeComponent()
        {
            cmdOK = new Button();
            serialNumberBox = new TextBox();
            serialNumberLabel = new TransparentLabel();
            scanToPDFUrlLinkLabel = new TransparentLinkLabel();
            SuspendLayout();
            // 
            // cmdOK
            // 
            cmdOK.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            cmdOK.Location = new Point(464, 247);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new Size(75, 23);
            cmdOK.TabIndex = 0;
            cmdOK.UseVisualStyleBackColor = true;
            // 
            // serialNumberBox
            // 
            serialNumberBox.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            serialNumberBox.BorderStyle = BorderStyle.FixedSingle;
            serialNumberBox.Location = new Point(359, 5);
            serialNumberBox.Name = "serialNumberBox";
            serialNumberBox.ReadOnly = true;
            serialNumberBox.Size = new Size(180, 29);
            serialNumberBox.TabIndex = 2;
            serialNumberBox.TextAlign = HorizontalAlignment.Center;
            serialNumberBox.WordWrap = false;
            // 
            // serialNumberLabel
            // 
            serialNumberLabel.AutoSize = true;
            serialNumberLabel.Location = new Point(268, 7);
            serialNumberLabel.Name = "serialNumberLabel";
            serialNumberLabel.Size = new Size(0, 25);
            serialNumberLabel.TabIndex = 2;
            serialNumberLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // scanToPDFUrlLinkLabel
            // 
            scanToPDFUrlLinkLabel.AutoSize = true;
            scanToPDFUrlLinkLabel.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            scanToPDFUrlLinkLabel.LinkColor = Color.Gray;
            scanToPDFUrlLinkLabel.Location = new Point(15, 184);
            scanToPDFUrlLinkLabel.Name = "scanToPDFUrlLinkLabel";
            scanToPDFUrlLinkLabel.Size = new Size(0, 44);
            scanToPDFUrlLinkLabel.TabIndex = 3;
            scanToPDFUrlLinkLabel.VisitedLinkColor = Color.Gray;
            scanToPDFUrlLinkLabel.ActiveLinkColor = Color.Gray;
            scanToPDFUrlLinkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
            // 
            // LogoForm
            // 
            ClientSize = new Size(551, 282);
            Controls.Add(scanToPDFUrlLinkLabel);
            Controls.Add(serialNumberLabel);
            Controls.Add(serialNumberBox);
            Controls.Add(cmdOK);
            Name = "LogoForm";
            ResumeLayout(false);
            PerformLayout();
        }
        
        /// <summary>
        /// Handles only the command that sets the "setmsg" string. Any other command, or a disposed
        /// form, returns false with a null result.
        /// </summary>
        internal bool ExecuteCommand(UICommand uiCommand, out object result, params object[] parameters)
        {
            result = null;
            if (IsDisposed)
            {
                return false;
            }

            // The key is compared without regard to case, and parameters must hold at least the
            // key and the message string.
            if ((uiCommand == UICommand.SetLangString) && (string.Compare(((string)parameters[0]), "setmsg", true) == 0))
            {
                string strMessage = (string)parameters[1];

                splashMessage = strMessage;
                // Refresh repaints at once, so the new message shows even while the caller keeps
                // the UI thread busy.
                Refresh();
                return true;
            }
            return false;
        }


    }
}
