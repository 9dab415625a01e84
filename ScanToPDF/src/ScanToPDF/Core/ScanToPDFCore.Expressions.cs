using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Vallator.Parsers;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// The expression language on the core: global variables, the variables and functions that plug-ins make known,
    /// the parsers, and the declarations that the expression boxes complete.
    /// </summary>
    public partial class ScanToPDFCore
    {
        public event EventHandler<GetVariableValueEventArgs> plugInGetVariableValue;
        public event EventHandler<EvaluateFunctionEventArgs> plugInEvaluateFunction;

        private readonly ScanToPDFVariableCollection globalVars = new ScanToPDFVariableCollection();
        private readonly Dictionary<string, VariableDefinition> variableDefinitions = new Dictionary<string, VariableDefinition>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, FunctionDefinition> functionDefinitions = new Dictionary<string, FunctionDefinition>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Variables of the whole run, written by scripts and plug-ins and read by every expression.
        /// </summary>
        public ScanToPDFVariableCollection GlobalVars { get { return globalVars; } }

        public Dictionary<string, VariableDefinition> VariableDefinitions { get { return variableDefinitions; } }

        public Dictionary<string, FunctionDefinition> FunctionDefinitions { get { return functionDefinitions; } }

        /// <summary>
        /// Makes a function known; without an evaluator its value comes from the plug-ins through plugInEvaluateFunction.
        /// </summary>
        public void AddFunction(string name, int minArgs, int maxArgs)
        {
            AddFunction(name, minArgs, maxArgs, null);
        }

        public void AddFunction(string name, int minArgs, int maxArgs, FunctionEvaluatorDelegate evaluator)
        {
            functionDefinitions[name] = new FunctionDefinition(name, minArgs, maxArgs, evaluator);
        }

        public ExpressionParser GetExpressionParser(string expression)
        {
            return GetExpressionParser(expression, (List<IScanToPDFValueCollection>)null);
        }

        public ExpressionParser GetExpressionParser(string expression, IScanToPDFValueCollection localVariables)
        {
            return GetExpressionParser(expression, new List<IScanToPDFValueCollection> { localVariables });
        }

        /// <summary>
        /// A parser of the expression; while a document is saved, that document is its contextual document.
        /// </summary>
        public ExpressionParser GetExpressionParser(string expression, List<IScanToPDFValueCollection> localVariables)
        {
            return new ExpressionParser(this, expression, localVariables) { ContextualDocument = CurrentOutputDocument };
        }

        /// <summary>
        /// Expands the variables and expressions of the text (see ExpressionParser); false when one can't be evaluated.
        /// </summary>
        public bool ExpandVariableExpression(string expression, out string result)
        {
            return GetExpressionParser(expression).TryParseExpression(out result);
        }

        /// <summary>
        /// The value of the variable as an expression sees it for that document (null when it has none).
        /// </summary>
        public object GetVariableValueFromDocument(ScanToPDFDocument document, string variableName)
        {
            ExpressionParser parser = GetExpressionParser("%" + variableName + "%");
            parser.ContextualDocument = document;
            object value;
            return parser.TryParseValue(out value) ? value : null;
        }

        /// <summary>
        /// The value of the variable for the page (its own variables, the global ones, the plug-ins'); null when it has none.
        /// </summary>
        public object GetVariableValueFromPage(ScanToPDFPage page, string variableName)
        {
            ExpressionParser parser = GetExpressionParser(variableName);
            parser.ContextualPage = page;
            object value;
            return parser.TryParseValue(out value) ? value : null;
        }

        private static readonly Regex identifierRegex = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*$");

        /// <summary>
        /// Answers plugInGetSyntax with C# declarations of the defined variables and functions, which the expression
        /// boxes offer for completion.
        /// </summary>
        private void SupplyExpressionSyntax(object sender, SyntaxEventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            foreach (VariableDefinition variable in variableDefinitions.Values)
            {
                if (!identifierRegex.IsMatch(variable.Name))
                    continue;
                string type = variable.DataType == VariableDataType.Integer ? "long" : variable.DataType == VariableDataType.Number ? "double"
                    : variable.DataType == VariableDataType.Bool ? "bool" : "string";
                sb.AppendLine("/// <summary>");
                sb.AppendLine("/// Variable " + variable.Name);
                sb.AppendLine("/// </summary>");
                sb.AppendLine("public static " + type + " " + variable.Name + ";");
            }
            foreach (FunctionDefinition function in functionDefinitions.Values)
            {
                if (!identifierRegex.IsMatch(function.Name))
                    continue;
                List<string> parameters = new List<string>();
                for (int i = 1; i <= function.MaxArgs; i++)
                    parameters.Add("object arg" + i);
                sb.AppendLine("/// <summary>");
                sb.AppendLine(string.Format("/// Function {0} ({1} to {2} arguments)", function.Name, function.MinArgs, function.MaxArgs));
                sb.AppendLine("/// </summary>");
                sb.AppendLine("public static object " + function.Name + "(" + string.Join(", ", parameters) + ") { return null; }");
            }
            if (sb.Length > 0)
                e.StaticCodeDeclarations.Add(sb.ToString());
        }
    }
}
