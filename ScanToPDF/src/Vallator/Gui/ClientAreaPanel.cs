/*
 * A panel that lays out its children with a ClientAreaLayoutEngine and offers add and remove
 * operations through IClientAreaPanel. The engine is created the first time LayoutEngine is read
 * and is then reused, and its measured height is read back through MeasuredHeight. Adding and
 * removing wrap the collection changes in SuspendLayout and ResumeLayout, so the children are
 * stacked once per call rather than once per control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

using ScanToPDF.Plugin;

namespace Vallator.Gui
{
    class ClientAreaPanel : Panel, IClientAreaPanel
    {
        private ClientAreaLayoutEngine layoutEngine;

        public ClientAreaPanel()
            : base()
        {
        }

        public override LayoutEngine LayoutEngine
        {
            get 
            {
                // Creating the engine once means MeasuredHeight reports the result of the latest
                // layout run by the framework.
                if (layoutEngine == null)
                {
                    layoutEngine = new ClientAreaLayoutEngine();
                }
                return layoutEngine; 
            }
        }

        internal int MeasuredHeight
        {
            get
            {
                // Until the engine has been requested, the height is reported as zero.
                if (layoutEngine != null)
                {
                    return layoutEngine.MeasuredHeight;
                }
                return 0;
            }
        }

        internal void RecalculateSize()
        {
            // Runs the engine directly with null event args, and the engine resizes this panel. It
            // requires that LayoutEngine has already been read, because until then the field is
            // null.
            layoutEngine.Layout(this, null);
        }
        #region IClientAreaPanel Members

        public void AddClientControls(params Object[] controls)
        {
            if (controls != null)
            {
                //
                // suspend layout whilst adding the controls
                // adding them doesn't trigger a LayoutEngine.Layout
                //
                this.SuspendLayout();

                // Each argument is cast to Control; controls that are already present or disposed
                // are skipped, so a duplicate is added only once.
                foreach (Control control in controls)
                {
                    if (!this.Controls.Contains(control) && !control.IsDisposed)
                    {
                        this.Controls.Add(control);
                    }
                }
                //
                // now they're all added ask the LayoutEngine to recalculate the size of the
                // Control 
                // 
                this.ResumeLayout( );
            }
        }

        public void RemoveClientControls(params Object[] controls)
        {
            // Nothing happens when no controls are passed or when the panel has no children.
            if (controls != null && this.HasChildren)
            {
                //
                // remove the controls without re-calulating the size of the
                // control each time
                //
                this.SuspendLayout();

                foreach (Control control in controls)
                {
                    if (this.Controls.Contains(control))
                    {
                        this.Controls.Remove(control);
                    }
                }
                // After layout resumes, RecalculateSize runs the engine once more so the panel's
                // height matches the remaining children.
                this.ResumeLayout();

                //
                // resize 'this' control so that it's just as tall as the
                // claimed 'controls'
                //
                RecalculateSize();
            }
        }

        /// <summary>
        /// The explicit interface member returns the panel's own Size to callers that use
        /// IClientAreaPanel.
        /// </summary>
        Size IClientAreaPanel.Size
        {
            get { return this.Size; }
        }

        #endregion
    }

}
