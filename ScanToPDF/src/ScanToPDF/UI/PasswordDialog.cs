/*
 * Asks for the password of a protected document. The constructor fills the caption, labels and
 * button texts from localised resources and puts the document's file name into the explanatory
 * label. The caller reads Password once the modal dialog closes. The OK and Cancel buttons carry
 * the dialog results, and Enter and Escape trigger them, so no click handlers are needed.
 */
using System.Drawing;
using System.Windows.Forms;

using ScanToPDF.Plugin;

#pragma warning disable 1591

namespace ScanToPDF.UI
{
    /// <summary>
    /// Represents the windows form that asks the user for a password for the selected PDF file.
    /// </summary>
    internal partial class PasswordDialog : Form
    {

        // ***********************************************
        // 
        // *****************  INTERNAL  ******************
        // 
        // ***********************************************

        internal PasswordDialog(PDFProgressEventArgs evArgs)
        {
            InitializeComponent();

            // The icon and texts are set only when the event arguments and their instance exist;
            // otherwise the designer defaults stay.
            if (evArgs != null && evArgs.ScanToPDFInstance != null)
            {
                this.Icon = evArgs.ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.ICON) as System.Drawing.Icon;

                // Without a localiser the labels and buttons keep their empty designer text, while
                // the icon set above still applies.
                if (evArgs.ScanToPDFInstance.Localiser != null)
                {
                    this.Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("Dialog.Password.Caption");

                    // The file name is passed as a format argument, so the resource string decides
                    // where it appears in the sentence.
                    this.protectedFileLabel.Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("Dialog.Password.FileProtected", new object[] { evArgs.FileName });
                    this.passwordLabel.Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("Dialog.Password.PasswordLabel");

                    this.cmdOK.Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("Standard.CmdOKText");
                    this.cmdCancel.Text = evArgs.ScanToPDFInstance.Localiser.ResourceString("Standard.CmdCancelText");
                }
            }

            evArgs.ScanToPDFInstance.ScanToPDFUI.InitialiseHelpTopics(this);
        }

        // ***********************************************
        // 
        // *************  INTERNAL Properties  ***********
        // 
        // ***********************************************

        internal string Password
        {
            // Reads the masked text box directly; an untouched box yields an empty string, since
            // the designer initialises it to one.
            get { return this.passwordTextBox.Text; }
            set { this.passwordTextBox.Text = value; }
        }

    }
}
