using System.Windows.Forms;
using Vallator.Core.Localisation;

namespace DocumentIndexingConfig
{
	/// <summary>
	/// Asks for the name of a column of a list-view field.
	/// </summary>
	public class AddListViewColumn : Form
	{
		private readonly TextBox txtColumn = new TextBox { Dock = DockStyle.Top, Name = "txtColumn" };

		public AddListViewColumn(ILocaliser localiser)
		{
			Text = localiser.ResourceString("DocumentIndexingConfig.AddListViewColumn.Text");
			Width = 300;
			Height = 110;
			StartPosition = FormStartPosition.CenterParent;
			Button ok = new Button { Text = localiser.ResourceString("DocumentIndexingConfig.OtherDataSourceForm.OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(txtColumn);
			Controls.Add(ok);
			AcceptButton = ok;
		}

		/// <summary>The column name entered.</summary>
		public string ColumnName
		{
			get { return txtColumn.Text; }
		}
	}
}
