using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ScanToPDF.Plugin.DataGatherer
{
    /// <summary>
    /// Edits a zone's rectangle (inches) in the property grid's drop-down: left, top, width and height.
    /// </summary>
    public class RectangleFEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var editorService = (IWindowsFormsEditorService)provider?.GetService(typeof(IWindowsFormsEditorService));
            if (!(value is RectangleF) || editorService == null)
                return value;
            RectangleF zone = (RectangleF)value;
            NumericUpDown[] boxes = Array.ConvertAll(new[] { zone.X, zone.Y, zone.Width, zone.Height },
                f => new NumericUpDown { Width = 64, DecimalPlaces = 2, Increment = 0.1m, Maximum = 100m, Value = (decimal)Math.Max(0f, Math.Min(100f, f)) });
            using (FlowLayoutPanel panel = new FlowLayoutPanel { Width = 280, Height = 30 })
            {
                panel.Controls.AddRange(boxes);
                editorService.DropDownControl(panel);
            }
            return new RectangleF((float)boxes[0].Value, (float)boxes[1].Value, (float)boxes[2].Value, (float)boxes[3].Value);
        }
    }
}
