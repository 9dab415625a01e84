using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.Exhibit
{
    /// <summary>
    /// The exhibit values asked before a document is saved: a copy of the main window's exhibit panel
    /// with OK and Cancel; OK hands the values edited back to the panel.
    /// </summary>
    public class ExhibitForm : Form
    {
        private readonly ExhibitEdit sourceExhibitEdit;
        private readonly ExhibitEdit exhibitEdit;
        private readonly Button cmdOK;
        private readonly Button cmdCancel;

        public ExhibitForm(IScanToPDF scanToPDFInstance, ExhibitEdit sourceExhibitEdit)
        {
            this.sourceExhibitEdit = sourceExhibitEdit;

            exhibitEdit = new ExhibitEdit();
            exhibitEdit.Name = "exhibitEdit";
            exhibitEdit.Dock = DockStyle.Fill;
            exhibitEdit.LoadLanguageDependentResources(scanToPDFInstance.Localiser);
            exhibitEdit.MirrorValuesFrom(sourceExhibitEdit);
            exhibitEdit.LockJobReference = sourceExhibitEdit.LockJobReference;

            cmdOK = new Button { Name = "cmdOK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            cmdOK.Text = scanToPDFInstance.Localiser.ResourceString("Standard.CmdOKText");
            cmdOK.Click += new EventHandler(cmdOK_Click);
            cmdCancel = new Button { Name = "cmdCancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            cmdCancel.Text = scanToPDFInstance.Localiser.ResourceString("Standard.CmdCancelText");

            Panel buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            cmdCancel.Location = new Point(buttonPanel.Width - cmdCancel.Width - 8, 6);
            cmdOK.Location = new Point(cmdCancel.Left - cmdOK.Width - 8, 6);
            buttonPanel.Controls.AddRange(new Control[] { cmdOK, cmdCancel });

            Text = scanToPDFInstance.Localiser.ResourceString("Exhibit.Form.Text");
            ClientSize = new Size(600, 340);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            Controls.Add(exhibitEdit);
            Controls.Add(buttonPanel);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            sourceExhibitEdit.MirrorValuesFrom(exhibitEdit);
        }
    }
}
