/*
 * Edit box that passes true to its ScanToPDFSyntaxEditBoxBase constructor, exactly as
 * ExpressionPropertyEditBox does, so only the type name differs.
 */
using System.ComponentModel;

namespace ScanToPDFUI.WinForms.Controls
{
    public class ExpressionMultilineEditBox : ScanToPDFSyntaxEditBoxBase
    {
        public ExpressionMultilineEditBox() : base(true)
        {
        }

        public ExpressionMultilineEditBox(IContainer container) : base(container, true)
        {
        }
    }
}
