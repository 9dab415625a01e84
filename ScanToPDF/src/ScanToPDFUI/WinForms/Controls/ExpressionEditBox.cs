/*
 * Edit box that passes false as the first argument to its ScanToPDFSyntaxEditBoxBase constructor,
 * with or without a container.
 */
using System.ComponentModel;

namespace ScanToPDFUI.WinForms.Controls
{
    public class ExpressionEditBox : ScanToPDFSyntaxEditBoxBase
    {
        public ExpressionEditBox() : base(false)
        {
            
        }

        public ExpressionEditBox(IContainer container) : base(container, false)
        {
        }
    }
}
