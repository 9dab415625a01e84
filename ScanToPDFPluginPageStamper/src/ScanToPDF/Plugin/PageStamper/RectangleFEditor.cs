using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ScanToPDF.Plugin.PageStamper
{
    /// <summary>
    /// Edits a stamp's rectangle from the property grid in the coordinates editor.
    /// </summary>
    public class RectangleFEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService service = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (service == null || !(value is RectangleF))
                return value;
            using (CoordinatesEditorForm form = new CoordinatesEditorForm(service))
            {
                form.LoadLanguageDependentResources(Vallator.Core.Localisation.GlobalizedPropertyDescriptor.Localiser);
                form.Coordinates = (RectangleF)value;
                return service.ShowDialog(form) == DialogResult.OK ? form.Coordinates : value;
            }
        }
    }
}
