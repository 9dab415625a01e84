using System;
using System.CodeDom.Compiler;

namespace Vallator.Gui.CodeIDE
{
    /// <summary>
    /// The code editor's Compile: the code to compile, and the compiler's results set by the handler.
    /// </summary>
    public class CompileEventArgs : EventArgs
    {
        public CompileEventArgs(string codeText)
        {
            CodeText = codeText;
        }

        public string CodeText { get; private set; }

        public CompilerResults CompilerResults { get; set; }
    }
}
