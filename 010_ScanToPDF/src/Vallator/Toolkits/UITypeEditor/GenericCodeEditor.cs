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
