/*
 * Hosts the single main view as the only tab of a title-bar tab window and passes that view's
 * lifecycle events on to it. The host is created hidden; AddMainTab then hands over the view,
 * whose settings supply the start position when the form loads. Closing and closed events are
 * forwarded to the view, and the reference is dropped after closing. Resizing keeps a 400 by 400
 * minimum in the normal state, and two specific window messages go to the view before normal
 * handling.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Stratman.Windows.Forms.TitleBarTabs;
using ScanToPDF.Core;
using ScanToPDF.Plugin;

namespace ScanToPDF.UI
{
    /// <summary>
    /// Represents TabbedMainFrame windows form.
    /// </summary>
    public class TabbedMainFrame : Stratman.Windows.Forms.TitleBarTabs.TitleBarTabs
    {
        #region private fields

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The hosted view; null until AddMainTab runs and again after the form has closed, which
        /// is why the close handlers test it.
        /// </summary>
        private MainFrame mainFrame;
        private Stratman.Windows.Forms.TitleBarTabs.ChromeTabRenderer chromeTabRenderer;

        private ScanToPDFCore scanToPDFCore;

        #endregion private fields


        // ***********************************************
        // 
        // ************  PUBLIC CONSTRUCTORS  ************
        // 
        // ***********************************************

        /// <summary>
        /// Construct the TabbedMainFrame
        /// </summary>
        /// <param name="scanToPDFCore"></param>
        public TabbedMainFrame(ScanToPDFCore scanToPDFCore)
        {
            this.scanToPDFCore = scanToPDFCore;
            this.mainFrame = null;
            this.Visible = false;

            InitializeComponent();

            // Visibility is forced off again after InitializeComponent, so the frame stays hidden
            // until it is shown explicitly.
            this.Visible = false;

            this.Name = "TabbedMainFrame";

            this.chromeTabRenderer = new Stratman.Windows.Forms.TitleBarTabs.ChromeTabRenderer(this);
            // The add button is hidden because this window never creates tabs on its own;
            // CreateTab returns null to match.
            this.chromeTabRenderer.ShowAddButton = false;
            this.chromeTabRenderer.LoadbitmapResources(this.scanToPDFCore.Resourcer);

            this.TabRenderer = this.chromeTabRenderer;

            Load += new System.EventHandler(this.TabbedMainFrame_Load);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TabbedMainFrame_FormClosing);
            FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TabbedMainFrame_FormClosed);
        }


        // ***********************************************
        // 
        // ********  PRIVATE EVENT-RELATED METHODS ********
        // 
        // ***********************************************


        /// <summary>
        /// Occurs before the form is closed. Can set e.Cancel = true to stop formClosing from occuring.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabbedMainFrame_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (this.mainFrame != null)
            {
                // The view receives the same arguments, so setting e.Cancel there keeps this
                // window open.
                mainFrame.FormClosingEvent(sender, e);
            }
        }

        /// <summary>
        /// Occurs when the form is closed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabbedMainFrame_FormClosed(object sender, FormClosedEventArgs e)
        {

            if (this.mainFrame != null)
            {
                mainFrame.FormClosedEvent(sender, e);
                // Cleared after forwarding so that the view receives the closed notification only
                // once.
                this.mainFrame = null;
            }
        }

        /// <summary>
        /// Raised before the form is displayed for the first time.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabbedMainFrame_Load(object sender, EventArgs e)
        {
            // Relies on AddMainTab having been called before the form loads, since the view's
            // settings are read here without a null check.
            Rectangle savedPosition = this.mainFrame.UISettings.windowPosition;

            // The saved bounds are reused only when they were stored and their top-left corner
            // lies on a connected screen. A window saved on a monitor that is now detached falls
            // back to 900 by 600 at (50, 50).
            if (!savedPosition.Equals(Rectangle.Empty) && WinformsHelper.PointIsOnOneOfTheConnectedScreens(savedPosition.Location))
            {
                this.SetDesktopBounds(savedPosition.Left, savedPosition.Top, savedPosition.Width, savedPosition.Height);
            }
            else
            {
                this.SetDesktopBounds(50, 50, 900, 600);
            }
        }

        /// <summary>
        /// Add the MainFrame to the clickable tabs on this form
        /// </summary>
        /// <param name="mainFrame">The mainForm that must be header of the form.</param>
        public void AddMainTab(MainFrame mainFrame)
        {
            this.mainFrame = mainFrame;
            this.Text = this.mainFrame.Text;
            this.Icon = this.mainFrame.Icon;

            // The tab has no close button, so the main view can't be closed apart from the window
            // itself.
            TitleBarTab tab = new TitleBarTab(this, "_Main") { ShowCloseButton = false, Content = this.mainFrame };
            this.Tabs.Add(tab);

            this.SelectedTabIndex = 0;
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Resets to Normal <see cref="System.Windows.Forms.FormWindowState"/> before becomes visible.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // While the window is hidden, any minimized or maximized state is reset, so it first
            // appears in the normal state.
            if (!Visible)
            {
                this.WindowState = FormWindowState.Normal;
            }

            if (this.WindowState == FormWindowState.Normal)
            {
                // The minimum applies only in the normal state. For example, a 300 by 500 window
                // becomes 400 by 500, while maximized sizes are left alone.
                if (this.Width < 400)
                    this.Width = 400;
                if (this.Height < 400)
                    this.Height = 400;
            }

            base.OnResize(e);
        }

        /// <summary>
        /// Overrides the CreateTab method to do nothing - we don't use the plus button - so don't
        /// need to deal with
        /// </summary>
        /// <returns></returns>
        public override TitleBarTab CreateTab()
        {
            // Returning null means the base class gets no new tab when it asks for one.
            return null;
        }

        /// <summary>
        /// <see cref="System.Windows.Forms.Control.WndProc"/>
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // The messages are delegated to the mainform that is the other part of the duplicate window
            if (m.Msg == 74 || m.Msg == 1041)
            {
                // These two message numbers go to the view first; the message still reaches the
                // base handling below afterwards.
                this.mainFrame.SharedWindProc(ref m);
            }

            try
            {
                // An InvalidOperationException raised while the base class handles a message is
                // discarded, so message processing carries on.
                base.WndProc(ref m);
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

    }

}
