/*
 * Provides property-grid editors that edit a string as an expression, condition, script or regular
 * expression in a modal window. The four small subclasses only fix the CodeType passed to
 * GenericCodeEditor. EditValue gets the editor service from the provider and builds a form with a
 * monospace text box and an OK button. It returns the edited text only when the dialog closes with
 * OK, and otherwise returns the original value.
 */
using System.Windows.Forms.Design;
using Microsoft.Win32;
using Vallator.Toolkits.ScriptParsers;
using QWhale.Editor;


namespace Vallator.Toolkits.UITypeEditor
{
	public class ExpressionEditor : GenericCodeEditor
	{
		public ExpressionEditor() : base(CodeType.Expression)
		{
		}
	}


	public class ConditionEditor : GenericCodeEditor
	{
		public ConditionEditor() : base(CodeType.Condition)
		{
		}
	}


	public class ScriptEditor : GenericCodeEditor
	{
		public ScriptEditor() : base(CodeType.Script)
		{
		}
	}


	public class RegularExpressionEditor : GenericCodeEditor
	{
		public RegularExpressionEditor() : base(CodeType.Regex)
		{
		}
	}
}

namespace Vallator.Toolkits.UITypeEditor
{
	/// <summary>
	/// Edits a regular expression, expression, condition or script of the property grid in a window of its own.
	/// </summary>
	public class GenericCodeEditor : System.Drawing.Design.UITypeEditor
	{
		private readonly CodeType codeType;

		public GenericCodeEditor(CodeType codeType)
		{
			this.codeType = codeType;
		}

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return System.Drawing.Design.UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			// With no editor service, for example when provider is null, no window opens and the
			// value comes back unchanged.
			IWindowsFormsEditorService service = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (service == null)
				return value;
			using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
			using (System.Windows.Forms.TextBox text = new System.Windows.Forms.TextBox())
			using (System.Windows.Forms.Button ok = new System.Windows.Forms.Button())
			{
				// Scripts and conditions get a 260-pixel-high multi-line box where Enter inserts a
				// new line. Expressions and regexes get a 70-pixel-high single-line box.
				bool multiLine = codeType == CodeType.Script || codeType == CodeType.Condition;
				// The title is the property's display name when the grid supplies one; otherwise
				// it is the CodeType name.
				form.Text = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.DisplayName : codeType.ToString();
				form.ClientSize = new System.Drawing.Size(500, multiLine ? 260 : 70);
				text.Multiline = multiLine;
				text.AcceptsReturn = multiLine;
				text.ScrollBars = System.Windows.Forms.ScrollBars.Both;
				text.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f);
				// The box height is the client height minus 42, for example 260 gives 218. This
				// leaves a strip below for the 24-pixel OK button placed 30 pixels above the
				// bottom.
				text.SetBounds(6, 6, 488, form.ClientSize.Height - 42);
				text.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
				// A value that is not a string shows as an empty box.
				text.Text = value as string;
				ok.Text = "OK";
				ok.DialogResult = System.Windows.Forms.DialogResult.OK;
				ok.SetBounds(419, form.ClientSize.Height - 30, 75, 24);
				ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
				form.Controls.Add(text);
				form.Controls.Add(ok);
				// Enter confirms the dialog only in single-line mode. In multi-line mode the text
				// box keeps Enter for new lines.
				form.AcceptButton = multiLine ? null : ok;
				return service.ShowDialog(form) == System.Windows.Forms.DialogResult.OK ? text.Text : value;
			}
		}
	}
}
