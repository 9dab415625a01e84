using System;
using System.IO;
using System.Windows.Forms;
using Vallator.Core.Localisation;

namespace ScanToPDF.Plugin.FileNamer
{
    /// <summary>
    /// The Save dialog of <see cref="FilenameDoubleInputSaveFileDialog"/> where the Win32 common dialog can't be shown:
    /// the file path (typed or chosen with Browse) and the file name typed a second time, which must match.
    /// </summary>
    internal class DoubleInputFileNameForm : Form
    {
        private readonly FilenameDoubleInputSaveFileDialog owner;
        private readonly TextBox pathTextBox = new TextBox();
        private readonly TextBox secondTextBox = new TextBox();

        public DoubleInputFileNameForm(FilenameDoubleInputSaveFileDialog owner, ILocaliser localiser)
        {
            this.owner = owner;
            Text = string.IsNullOrEmpty(owner.Title) ? localiser.ResourceString("StatusBar.EnterFileName") : owner.Title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(460, 150);

            Label pathLabel = new Label { Text = localiser.ResourceString("FileNamer.SaveFileDialogWithFilenameDoubleInput.Filename.Text"), Left = 10, Top = 12, Width = 440 };
            pathTextBox.SetBounds(10, 32, 350, 20);
            pathTextBox.Text = string.IsNullOrEmpty(owner.InitialDir) ? owner.FileName : Path.Combine(owner.InitialDir, owner.FileName ?? string.Empty);
            Button browseButton = new Button { Text = localiser.ResourceString("Standard.CmdBrowseFolder.Text"), Left = 370, Top = 30, Width = 80 };
            browseButton.Click += Browse;
            Label secondLabel = new Label { Text = localiser.ResourceString("FileNamer.SaveFileDialogWithFilenameDoubleInput.SecondaryFilename.Text"), Left = 10, Top = 62, Width = 440 };
            secondTextBox.SetBounds(10, 82, 350, 20);
            Button okButton = new Button { Text = localiser.ResourceString("Standard.CmdOKText"), Left = 290, Top = 115, Width = 75 };
            okButton.Click += (sender, e) =>
            {
                if (owner.NamesMatch(Path.GetFileName(pathTextBox.Text), secondTextBox.Text))
                    DialogResult = DialogResult.OK;
            };
            Button cancelButton = new Button { Text = localiser.ResourceString("Standard.CmdCancelText"), Left = 375, Top = 115, Width = 75, DialogResult = DialogResult.Cancel };
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { pathLabel, pathTextBox, browseButton, secondLabel, secondTextBox, okButton, cancelButton });
        }

        /// <summary>The path typed or chosen, with the .pdf extension when it has none.</summary>
        public string FilePath
        {
            get { return Path.HasExtension(pathTextBox.Text) ? pathTextBox.Text : pathTextBox.Text + ".pdf"; }
        }

        private void Browse(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = owner.Filter;
                dialog.InitialDirectory = owner.InitialDir;
                dialog.FileName = Path.GetFileName(pathTextBox.Text);
                dialog.OverwritePrompt = false;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    pathTextBox.Text = dialog.FileName;
            }
        }
    }
}
