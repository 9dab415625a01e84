/*
 * Edit box that passes true as the first argument to its ScanToPDFSyntaxEditBoxBase constructor,
 * with or without a container.
 */
using System.ComponentModel;

namespace ScanToPDFUI.WinForms.Controls
{
    public class ExpressionPropertyEditBox : ScanToPDFSyntaxEditBoxBase
    {
        public ExpressionPropertyEditBox() : base(true)
        {
        }

        public ExpressionPropertyEditBox(IContainer container) : base(container, true)
        {
        }
    }
}
