/*
 * A SyntaxEdit-based edit box whose two constructors share one setup routine. The routine
 * configures the control either as a single-line box or as a multi-line editor with a
 * line-numbered gutter. The host's IScanToPDF instance is supplied later through Initialise and
 * kept in a protected property for subclasses.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QWhale.Common;
using QWhale.Editor;
using QWhale.Syntax.Lexer;
using ScanToPDF.Plugin;

namespace ScanToPDFUI.WinForms.Controls
{
    public class EditBoxBase : SyntaxEdit
    {
        protected IScanToPDF ScanToPDFInstance { get; set; }

        public EditBoxBase(Boolean multiLineMode = false, ILexer lexer = null)
        {
            CommonConstructor(multiLineMode, lexer);
        }

        public EditBoxBase(IContainer container, Boolean multiLineMode = false, ILexer lexer = null)
            : base(container)
        {
            CommonConstructor(multiLineMode, lexer);
        }

        /// <summary>
        /// Multi-line mode shows the gutter with line numbers and accepts Return and Tab.
        /// Single-line mode hides the gutter, clears its options and removes scroll bars. A null
        /// lexer is passed through as is.
        /// </summary>
        private void CommonConstructor(bool multiLineMode = false, ILexer lexer = null)
        {
            Lexer = lexer;
            BorderStyle = EditBorderStyle.Fixed3D;
            SingleLineMode = !multiLineMode;
            Gutter.Visible = multiLineMode;
            AcceptReturns = multiLineMode;
            AcceptTabs = multiLineMode;
            if (!multiLineMode)
            {
                Gutter.Options = GutterOptions.None;
                Scrolling.ScrollBars = RichTextBoxScrollBars.None;
            }
            else
            {
                Gutter.Options = GutterOptions.PaintLineNumbers | GutterOptions.PaintLinesOnGutter;
            }
        }

        public void Initialise(IScanToPDF scanToPDFInstance)
        {
            ScanToPDFInstance = scanToPDFInstance;
        }
    }
}
