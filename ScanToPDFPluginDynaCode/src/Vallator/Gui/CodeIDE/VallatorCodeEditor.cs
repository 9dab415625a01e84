using System;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Windows.Forms;
using ScanToPDF.Plugin;

namespace Vallator.Gui.CodeIDE
{
    /// <summary>
    /// The script editor: the code in a text box, a Compile button that lists the compiler's errors
    /// (double-click one to go to its line) and a Save button.
    /// </summary>
    public class VallatorCodeEditor : UserControl
    {
        private readonly TextBox codeTextBox = new TextBox();
        private readonly ListBox errorListBox = new ListBox();
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly ToolStripButton compileButton = new ToolStripButton();
        private readonly ToolStripButton saveButton = new ToolStripButton();
        private readonly ToolStripLabel languageLabel = new ToolStripLabel();
        private IScanToPDF scanToPDFInstance;
        private CodeLanguage currentCodeLanguage;

        public event EventHandler<SaveEventArgs> Saved;

        public event EventHandler<CompileEventArgs> CompileCode;

        public VallatorCodeEditor()
        {
            codeTextBox.Multiline = true;
            codeTextBox.AcceptsTab = true;
            codeTextBox.AcceptsReturn = true;
            codeTextBox.WordWrap = false;
            codeTextBox.ScrollBars = ScrollBars.Both;
            codeTextBox.Font = new Font(FontFamily.GenericMonospace, 9f);
            codeTextBox.Dock = DockStyle.Fill;
            codeTextBox.Name = "codeTextBox";
            errorListBox.Dock = DockStyle.Bottom;
            errorListBox.Height = 80;
            errorListBox.Name = "errorListBox";
            errorListBox.DoubleClick += ErrorListBoxDoubleClick;
            compileButton.Name = "compileButton";
            compileButton.Text = "Compile";
            compileButton.Click += (sender, e) => Compile();
            saveButton.Name = "saveButton";
            saveButton.Text = "Save";
            saveButton.Click += (sender, e) => Save();
            languageLabel.Alignment = ToolStripItemAlignment.Right;
            toolStrip.Items.AddRange(new ToolStripItem[] { compileButton, saveButton, languageLabel });
            toolStrip.Dock = DockStyle.Top;
            Controls.Add(codeTextBox);
            Controls.Add(errorListBox);
            Controls.Add(toolStrip);
            CurrentCodeLanguage = CodeLanguage.CS;
        }

        public string CodeText
        {
            get { return codeTextBox.Text; }
            set { codeTextBox.Text = (value ?? string.Empty).Replace("\r\n", "\n").Replace("\n", Environment.NewLine); }
        }

        public CodeLanguage CurrentCodeLanguage
        {
            get { return currentCodeLanguage; }
            set
            {
                currentCodeLanguage = value;
                languageLabel.Text = value == CodeLanguage.VB ? "VB" : "C#";
            }
        }

        /// <summary>
        /// Takes the texts of the buttons from the program's language.
        /// </summary>
        public void Initialise(IScanToPDF scanToPDFInstance)
        {
            this.scanToPDFInstance = scanToPDFInstance;
            compileButton.Text = scanToPDFInstance.Localiser.ResourceString("CodeIDE.Compile");
            saveButton.Text = scanToPDFInstance.Localiser.ResourceString("CodeIDE.Save");
        }

        /// <summary>
        /// Starts editing the code set: the error list is cleared.
        /// </summary>
        public void StartIt()
        {
            errorListBox.Items.Clear();
            codeTextBox.Select(0, 0);
        }

        /// <summary>
        /// Asks for the code to be compiled and lists the compiler's errors (or that it compiled).
        /// </summary>
        public void Compile()
        {
            CompileEventArgs e = new CompileEventArgs(CodeText);
            if (CompileCode != null)
                CompileCode(this, e);
            errorListBox.Items.Clear();
            if (e.CompilerResults == null)
                return;
            foreach (CompilerError error in e.CompilerResults.Errors)
                errorListBox.Items.Add(error);
            if (!e.CompilerResults.Errors.HasErrors && scanToPDFInstance != null)
                errorListBox.Items.Add(scanToPDFInstance.Localiser.ResourceString("CodeIDE.Compiled"));
        }

        /// <summary>
        /// Hands the code on to be kept.
        /// </summary>
        public void Save()
        {
            if (Saved != null)
                Saved(this, new SaveEventArgs(CodeText));
        }

        private void ErrorListBoxDoubleClick(object sender, EventArgs e)
        {
            CompilerError error = errorListBox.SelectedItem as CompilerError;
            if (error == null || error.Line < 1 || error.Line > codeTextBox.Lines.Length)
                return;
            codeTextBox.Select(codeTextBox.GetFirstCharIndexFromLine(error.Line - 1) + Math.Max(0, error.Column - 1), 0);
            codeTextBox.ScrollToCaret();
            codeTextBox.Focus();
        }
    }
}
