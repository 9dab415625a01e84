/*
 * Stacks a container's child controls vertically, four pixels from the left with a one-pixel gap,
 * and then sets the container's height to the stack's total. Children are first sorted by dock
 * style, with hidden ones ranked last and skipped during placement. Visible docked children are
 * stretched to the container's client width, and the measured height is kept so the owning panel
 * can read it after each layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

using ScanToPDF.Plugin;

namespace Vallator.Gui
{
    class ClientAreaLayoutEngine : LayoutEngine
    {
        private class ControlComparer : IComparer<Control>
        {
            /// <summary>
            /// Orders only by GetPosition rank, so equal ranks compare equal; List.Sort is not
            /// stable, so controls of the same rank may change their relative order.
            /// </summary>
            int IComparer<Control>.Compare(Control x, Control y)
            {
                int compared = 0;
                if (x != y)
                {
                    int order_x = GetPosition(x);
                    int order_y = GetPosition(y);

                    if (order_x == order_y)
                    {
                        return 0;
                    }
                    else if (order_x > order_y)
                    {
                        return 1;
                    }
                    else if (order_x < order_y)
                    {
                        return -1;
                    }
                }

                return compared;
            }

            private int GetPosition(Control ctrl)
            {
                // Ranks: Top -2, Fill -1, Bottom 1, and 0 for the other dock styles (None, Left,
                // Right); hidden controls get 99, so they sort after every visible one.
                int position = 99;
                if (ctrl.Visible)
                {
                    if (ctrl.Dock == DockStyle.Top)
                    {
                        position = -2;
                    }
                    else if (ctrl.Dock == DockStyle.Fill)
                    {
                        position = -1;
                    }
                    else if (ctrl.Dock == DockStyle.Bottom)
                    {
                        position = 1;
                    }
                    else
                    {
                        position = 0;
                    }
                }

                return position;
            }
        }

        private int _MeasuredHeight = 0;
        public int MeasuredHeight
        {
            get { return _MeasuredHeight; }
        }

        public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
        {
            Control host = (container as Control);

            List<Control> listControls = new List<Control>();
            foreach (Control ctrl in host.Controls)
            {
                listControls.Add(ctrl);
            }
            listControls.Sort(new ControlComparer());

            // Reset before each pass so the total counts only the children placed in this run.
            _MeasuredHeight = 0;

            if (listControls.Count > 0)
            {
                foreach (Control ctrl in listControls)
                {
                    if (ctrl.Visible)
                    {
                        ctrl.Location = new Point(4, _MeasuredHeight);

                        // Each visible child adds its height plus a one-pixel gap; for example,
                        // heights 20 and 30 give tops of 0 and 21 and a measured height of 52.
                        _MeasuredHeight += ctrl.Height + 1;

                        if ((ctrl.Dock == DockStyle.Fill) || (ctrl.Dock == DockStyle.Top) || (ctrl.Dock == DockStyle.Bottom))
                        {
                            // Left is 4 from the line above, so a docked child spans from x=4 to
                            // the right edge of the client area.
                            ctrl.Width = host.ClientSize.Width - ctrl.Left;
                        }
                    }
                }
            }

            // The host's height includes the trailing one-pixel gap after the last child.
            host.Height = _MeasuredHeight;

            // Returning false tells the parent that it does not need to run layout again.
            return false;
        }
    }

}
