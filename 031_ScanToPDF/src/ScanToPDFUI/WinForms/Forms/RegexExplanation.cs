using System;
using System.Windows.Forms;
using ScanToPDF.Plugin.RegexDecoder;

namespace ScanToPDFUI.WinForms.Forms
{
    /// <summary>
    /// Floating window that explains, part by part, the regular expression typed in a regex edit box.
    /// </summary>
    public class RegexExplanation : Form
    {
        public RegexExplanation()
        {
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
        }

        public void SetData(string productName, Expression expression)
        {
            // Filled with the regex explanation job (J13).
            throw new NotImplementedException();
        }
    }
}
