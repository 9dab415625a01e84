/*
 * Keeps indeterminate items, and every item while ReadOnly is set, from changing check state, and
 * draws indeterminate items in a grey text colour with a filled light-grey square at the left of
 * the item. OnItemCheck cancels these changes before the event is raised.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// Extends CheckedListBox with a new CheckState: CheckState.Indeterminate
    /// Items in CheckState.Indeterminate are shown with a filled square and can't be checked/unchecked.
    /// ReadOnly = true
    ///  no item can be checked/unchecked
    /// </summary>
    public class CheckedListBoxEx : CheckedListBox
    {
        private bool _readOnly;
        public bool ReadOnly
        {
            get
            { 
                return _readOnly;
            }
            set
            {
                _readOnly = value;

                // Each set also overwrites any BackColor assigned earlier.
                this.BackColor = _readOnly ? 
                    Color.FromKnownColor(KnownColor.Window): 
                    Color.FromKnownColor(KnownColor.Control);
            }
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Indices outside the item list fall through to plain base drawing.
            if (e.Index >= 0 &&  e.Index < this.Items.Count)
            {
                if (this.GetItemCheckState(e.Index) == CheckState.Indeterminate)
                {
                    base.OnDrawItem(new DrawItemEventArgs(
                        e.Graphics, e.Font, e.Bounds, e.Index, e.State,
                       SystemColors.InactiveCaptionText, e.BackColor));

                    // Square inset 3 pixels with side Height - 6: a 16-pixel-high item gets a
                    // 10x10 square at (X+3, Y+3).
                    RectangleF rectangle = new RectangleF(
                            e.Bounds.Location.X + 3,
                            e.Bounds.Location.Y + 3,
                            e.Bounds.Height - 6,
                            e.Bounds.Height - 6);

                    e.Graphics.FillRectangle(Brushes.LightGray, rectangle);

                    // Returning skips the base call below, which would draw the item again.
                    return;

                }

            }
        
            base.OnDrawItem(e);
        }

        protected override void OnItemCheck(ItemCheckEventArgs e)
        {
            if (e.Index >= 0 && e.Index < this.Items.Count)
            {
                CheckState status = this.GetItemCheckState(e.Index);
                if (this._readOnly || status == CheckState.Indeterminate)
                { 
                    // Restoring CurrentValue cancels the change, and returning skips
                    // base.OnItemCheck, so ItemCheck is not raised.
                    e.NewValue = e.CurrentValue;
                    return;
                }

            }
        
            base.OnItemCheck(e);
            
        }
    
    }
}
