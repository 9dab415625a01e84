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
        private readonly ListView elementsListView = new ListView();

        public RegexExplanation()
        {
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Size = new System.Drawing.Size(480, 300);
            elementsListView.Dock = DockStyle.Fill;
            elementsListView.View = View.Details;
            elementsListView.FullRowSelect = true;
            elementsListView.HeaderStyle = ColumnHeaderStyle.None;
            elementsListView.Columns.Add(string.Empty, 140);
            elementsListView.Columns.Add(string.Empty, 320);
            this.Controls.Add(elementsListView);
        }

        /// <summary>
        /// Shows the parsed expression: one row a part, indented by its depth in groups, with its explanation.
        /// </summary>
        public void SetData(string productName, Expression expression)
        {
            this.Text = string.IsNullOrEmpty(expression.Text) ? productName : productName + " - " + expression.Text;
            elementsListView.BeginUpdate();
            elementsListView.Items.Clear();
            foreach (Element element in expression.Elements)
            {
                ListViewItem item = new ListViewItem(new string(' ', 4 * element.Level) + element.Text);
                item.SubItems.Add(element.Description);
                elementsListView.Items.Add(item);
            }
            elementsListView.EndUpdate();
        }
    }
}
