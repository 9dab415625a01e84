using System;

namespace Vallator.Gui.CodeIDE
{
    /// <summary>
    /// The code editor's Save: the code to keep.
    /// </summary>
    public class SaveEventArgs : EventArgs
    {
        public SaveEventArgs(string codeText)
        {
            CodeText = codeText;
        }

        public string CodeText { get; private set; }
    }
}
