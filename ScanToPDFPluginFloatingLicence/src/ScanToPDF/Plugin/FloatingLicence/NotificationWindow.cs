/*
 * Shows a modal, fixed-size error dialog and reports whether the caller should stop. The message
 * text is looked up by resource key and drawn directly onto the form. DisplayError builds the
 * window, shows it over the main application form and turns the dialog result into a stop flag.
 * The constructor composes the message, optionally adds a warning and an ignore check box, and
 * sets the form height from the measured text. OnPaint then draws the text inside the rectangle
 * computed there.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.FloatingLicence
{
    /// <summary>
    /// A specific window to inform the user what's gone wrong!
    /// </summary>
    internal sealed partial class NotificationWindow : Form
    {
        /// <summary>
        /// Width used for measuring the text, for the drawing rectangle and for the window's
        /// creation width.
        /// </summary>
        private const int windowWidth = 650;
        private const int WS_EX_LAYERED = 0x20;
        private const int WS_EX_TOPMOST = 0x8;

        /// <summary>
        /// Final text drawn by OnPaint, including the appended warning when ignoring is allowed.
        /// </summary>
        private string notificationMsg;
        /// <summary>
        /// Stays Empty until the constructor sets it, and OnPaint draws nothing while it is Empty.
        /// </summary>
        private RectangleF notificationMsgRectangle = RectangleF.Empty;
        /// <summary>
        /// Top-left corner of the text. Its X of 10 is also added to the form height as a top
        /// margin.
        /// </summary>
        private PointF notificationMsgLocation = new PointF(10, 10);
        private StringFormat notificationFormat;

        /// <summary>
        /// Returns true when the caller should stop. It returns false only when ignoring is allowed
        /// and the user pressed OK with the ignore box ticked. Closing the dialog any other way,
        /// for example with the close button, counts as stop.
        /// </summary>
        static internal bool DisplayError(PlugInMain plugInMain, string errorId, bool canIgnoreStop, string serverName)
        {
            bool stopApplication = true;

            using (NotificationWindow notification = new NotificationWindow(plugInMain, errorId, serverName, canIgnoreStop))
            {
                DialogResult dialogResult;

                dialogResult = notification.ShowDialog((IWin32Window)plugInMain.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.ParentScanToPDFForm));


                if (canIgnoreStop && dialogResult == DialogResult.Ignore)
                {
                    stopApplication = false;
                }
            }

            return stopApplication;
        }

        internal NotificationWindow(PlugInMain pluginMain, string errorId, string serverName, bool canIgnoreStop)
        {
            InitializeComponent();

            // Only the no-connection message takes the server name as a format argument.
            if (errorId == "FloatingLicense.NoConnectionWithServer")
                notificationMsg = pluginMain.ScanToPDFInstance.Localiser.ResourceString(errorId, serverName);
            else
                notificationMsg = pluginMain.ScanToPDFInstance.Localiser.ResourceString(errorId);

            // When the resource is missing, the key itself is shown instead of blank text.
            if (string.IsNullOrEmpty(notificationMsg))
            {
                notificationMsg = errorId;
            }

            this.Icon = pluginMain.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.ApplicationIcon) as Icon;
            this.Text = pluginMain.ScanToPDFInstance.VallatorProductName;
            this.cmdOK.Text = pluginMain.ScanToPDFInstance.Localiser.ResourceString("Standard.CmdOKText");

            this.ignoreAndContinueCheckBox.Visible = canIgnoreStop;

            // Room below the text for the OK button plus a 30-pixel gap; the designer's 28-pixel
            // button gives 58.
            int boxHeight = cmdOK.Height + 30;
            if (canIgnoreStop)
            {
                string productName = pluginMain.ScanToPDFInstance.VallatorProductName;
                string warningString = pluginMain.ScanToPDFInstance.Localiser.ResourceString("FloatingLicense.LicenseWarning", productName);
                // The warning is appended before the text is measured, so the form height includes
                // it.
                notificationMsg += "\n\n\n" + warningString;
                ignoreAndContinueCheckBox.Text = pluginMain.ScanToPDFInstance.Localiser.ResourceString("FloatingLicense.IgnoreCheck", productName);
                // Adds the check box height plus another 40 pixels.
                boxHeight += (int)(ignoreAndContinueCheckBox.Height) + 40;            
            }

            cmdOK.DialogResult = DialogResult.OK;

            // Height is 10 for the top margin, plus the measured text height, plus the box height.
            // For example, 10 + 48 + 58 = 116 when there is no check box.
            int formHeight = (Convert.ToInt32(notificationMsgLocation.X) + CalculateTextHeight(this.Font) + boxHeight);
            // The drawing rectangle is as tall as the whole form, leaving room for all of the
            // measured text.
            notificationMsgRectangle = new RectangleF(notificationMsgLocation, new Size(windowWidth, formHeight));
            this.Height = formHeight;

            // Runs after the button has applied its preset DialogResult.OK, so this handler
            // decides the final result: Ignore only when ignoring is allowed and the box is
            // ticked.
            cmdOK.Click += (sender, e) => this.DialogResult = canIgnoreStop && ignoreAndContinueCheckBox.Checked ? DialogResult.Ignore : DialogResult.OK;
        }

        /// <summary>
        /// ORs both extended-style constants into ExStyle and fixes the window's creation width to
        /// windowWidth.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams paramsToReturn = base.CreateParams;
                // Add WS_EX_LAYERED - see http://stackoverflow.com/questions/33686079/why-does-textrenderer-draw-differently-on-transparent-form
                paramsToReturn.ExStyle |= WS_EX_LAYERED | WS_EX_TOPMOST;
                paramsToReturn.Width = windowWidth;

                return paramsToReturn;
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            Rectangle clientRect = pevent.ClipRectangle;
            // Nothing to paint when the invalidated area is empty.
            if (clientRect.Width == 0 || clientRect.Height == 0)
                return;

            if (!notificationMsgRectangle.IsEmpty && !string.IsNullOrEmpty(notificationMsg))
            {
                try
                {
                    using (Brush textBrush = new SolidBrush(Color.Black))
                    {
                        pevent.Graphics.DrawString(notificationMsg, this.Font, textBrush, notificationMsgRectangle, notificationFormat);
                    }
                }
                catch // This is to stop an odd crash. I dont know why this happens....
                {
                }
            }
        }

        /// <summary>
        /// Measures the word-wrapped message within windowWidth with unbounded height. The result
        /// is at least one line (font.Height), and 0 for an empty message.
        /// </summary>
        private int CalculateTextHeight(Font font)
        {
            if (!String.IsNullOrEmpty(notificationMsg))
            {
                Size constraints = new Size(windowWidth, Int32.MaxValue);
                constraints = System.Windows.Forms.TextRenderer.MeasureText(notificationMsg, font, constraints, TextFormatFlags.WordBreak);
                int outHeight = constraints.Height;
                if (outHeight < font.Height)
                    outHeight = font.Height; // Default height is one line
                return outHeight;
            }
            else // The message is empty!
                return 0; // So set height to 0!
        }
    }
}
