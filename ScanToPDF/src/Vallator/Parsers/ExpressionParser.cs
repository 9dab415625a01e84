using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ScanToPDF;
using ScanToPDF.Plugin;

namespace Vallator.Parsers
{
    /// <summary>
    /// The program's expression language.
    /// A text to expand (TryParseExpression) is plain text in which <c>{expression}</c> or <c>{expression:format}</c>
    /// is replaced by the value of the expression (the format as in .NET, e.g. <c>{ImageIncrement:D4}</c>), and a legacy
    /// <c>%name%</c> by the value of the variable of that name when there is one; a brace block that is not an expression
    /// stays as written.
    /// An expression has numbers (whole numbers are long, others double), strings in single or double quotes (a quote
    /// doubled stands for itself), true, false, null, variables (letters, digits and _, or a name between % signs),
    /// function calls <c>Name(arg, ...)</c>, parentheses, unary - and ! (not), * / %, + - (+ joins text when either side
    /// is text), comparisons = == != &lt;&gt; &lt; &lt;= &gt; &gt;= (numeric when both sides are numbers, else text, ignoring
    /// case) and &amp;&amp; (and), || (or). A script is statements separated by ; or line ends: an assignment
    /// <c>Name = expression</c> (written to the global variables) or an expression.
    /// Variables are looked up in the local collections, the contextual page's variables, the page's (or document's)
    /// barcodes for the plug-ins' dynamic variables, the global variables, the plug-ins (plugInGetVariableValue, with the
    /// contextual document, else the batch), then the built-in OutputFilePath, ImportFilePath (the file the page was
    /// imported from) and DocumentProfileName (the current profile); functions among the built-in
    /// GetFileNameWithoutExtension, the defined functions (their delegate, else plugInEvaluateFunction) and the plug-ins.
    /// </summary>
    public class ExpressionParser
    {
        public ExpressionParser(IScanToPDF scanToPDFInstance, string expression, List<IScanToPDFValueCollection> localVarCollectionList)
        {
            ScanToPDFInstance = scanToPDFInstance;
            Expression = expression;
            LocalVarCollectionList = localVarCollectionList ?? new List<IScanToPDFValueCollection>();
        }

        public IScanToPDF ScanToPDFInstance { get; private set; }

        public string Expression { get; set; }

        public ScanToPDFDocument ContextualDocument { get; set; }

        public ScanToPDFPage ContextualPage { get; set; }

        public List<IScanToPDFValueCollection> LocalVarCollectionList { get; set; }

        /// <summary>When set, a variable that has no value reads as an empty text instead of failing the expression.</summary>
        public bool DefaultNullValuesToEmpty { get; set; }

        public ExpressionType ExpressionType { get; set; }

        /// <summary>
        /// The names of the variables that the text refers to (in its blocks and %name% variables, or, for a
        /// BinaryExpression without blocks, in the whole text), each once, in order; nothing is evaluated.
        /// </summary>
        public List<string> VariableNameList
        {
            get
            {
                List<string> names = new List<string>();
                string text = Expression ?? string.Empty;
                referencedNames = names;
                try
                {
                    if (ExpressionType == ExpressionType.BinaryExpression && text.IndexOf('{') < 0 && !percentVariableRegex.IsMatch(text))
                        CompileQuietly(text);
                    int i = 0;
                    while (i < text.Length)
                    {
                        int open = text.IndexOf('{', i);
                        int close = open < 0 ? -1 : FindBlockEnd(text, open + 1);
                        foreach (Match m in percentVariableRegex.Matches(text.Substring(i, (close < 0 ? text.Length : open) - i)))
                            referencedNames.Add(m.Value);
                        if (close < 0)
                            break;
                        string block = text.Substring(open + 1, close - open - 1);
                        int colon = FindFormatSeparator(block);
                        CompileQuietly(colon < 0 ? block : block.Substring(0, colon));
                        i = close + 1;
                    }
                }
                finally
                {
                    referencedNames = null;
                }
                return names.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            }
        }

        private List<string> referencedNames;

        private void CompileQuietly(string expression)
        {
            try
            {
                new Compiler(this, expression).CompileSingleExpression();
            }
            catch (ExpressionException)
            {
            }
        }

        #region Entry points
        public bool TryParseExpression(out string result)
        {
            return TryParseExpression(Expression, out result);
        }

        /// <summary>
        /// Expands the text given (not the parser's Expression) in this parser's context.
        /// </summary>
        public bool TryParseExpression(string expression, out string result)
        {
            result = null;
            return Run(expression, () => Expand(expression ?? string.Empty), out result);
        }

        public bool TryParseValue(out object result)
        {
            return Run(Expression, () => new Compiler(this, Expression).CompileSingleExpression()(), out result);
        }

        public bool TryParseCondition(out bool result)
        {
            return Run(Expression, () => ToBool(new Compiler(this, Expression).CompileSingleExpression()()), out result);
        }

        public bool TryParseScript()
        {
            object unused;
            return Run(Expression, () => { new Compiler(this, Expression).CompileScript()(); return null; }, out unused);
        }

        /// <summary>
        /// True when the text is one assignment <c>Name = expression</c>: gives the name and the value, without storing it.
        /// </summary>
        public bool TryParseAssignment(out Tuple<string, object> assignment)
        {
            return Run(Expression, () =>
            {
                string name;
                Func<object> value = new Compiler(this, Expression).CompileSingleAssignment(out name);
                return name == null ? null : Tuple.Create(name, value());
            }, out assignment) && assignment != null;
        }

        private bool Run<T>(string expression, Func<T> work, out T result)
        {
            result = default(T);
            try
            {
                result = work();
                return true;
            }
            catch (Exception ex)
            {
                if (ScanToPDFInstance != null && ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine("ExpressionParser", string.Format("{0}: {1}", expression, ex.Message));
                return false;
            }
        }
        #endregion

        #region Text expansion
        private static readonly Regex percentVariableRegex = new Regex(@"%[A-Za-z_][A-Za-z0-9_]*%");

        private string Expand(string text)
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < text.Length)
            {
                int open = text.IndexOf('{', i);
                if (open < 0)
                {
                    sb.Append(ExpandPercentVariables(text.Substring(i)));
                    break;
                }
                sb.Append(ExpandPercentVariables(text.Substring(i, open - i)));
                int close = FindBlockEnd(text, open + 1);
                if (close < 0)
                {
                    sb.Append(text.Substring(open));
                    break;
                }
                string block = text.Substring(open + 1, close - open - 1);
                int colon = FindFormatSeparator(block);
                string body = colon < 0 ? block : block.Substring(0, colon);
                Func<object> compiled = null;
                try
                {
                    compiled = new Compiler(this, body).CompileSingleExpression();
                }
                catch (ExpressionException)
                {
                }
                if (compiled == null)
                    sb.Append(text, open, close - open + 1);
                else
                    sb.Append(FormatValue(compiled(), colon < 0 ? null : block.Substring(colon + 1)));
                i = close + 1;
            }
            return sb.ToString();
        }

        private string ExpandPercentVariables(string text)
        {
            return percentVariableRegex.Replace(text, m =>
            {
                object value;
                return TryGetVariable(m.Value, out value) ? FormatValue(value, null) : m.Value;
            });
        }

        private static int FindBlockEnd(string text, int start)
        {
            char quote = '\0';
            for (int i = start; i < text.Length; i++)
            {
                char c = text[i];
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '\'' || c == '"')
                    quote = c;
                else if (c == '}')
                    return i;
            }
            return -1;
        }

        private static int FindFormatSeparator(string block)
        {
            char quote = '\0';
            int depth = 0;
            for (int i = 0; i < block.Length; i++)
            {
                char c = block[i];
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '\'' || c == '"')
                    quote = c;
                else if (c == '(')
                    depth++;
                else if (c == ')')
                    depth--;
                else if (c == ':' && depth == 0)
                    return i;
            }
            return -1;
        }

        private static string FormatValue(object value, string format)
        {
            if (value == null)
                return string.Empty;
            if (!string.IsNullOrEmpty(format) && value is IFormattable)
            {
                try
                {
                    return ((IFormattable)value).ToString(format, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    throw new ExpressionException("Invalid format: " + format);
                }
            }
            return ToText(value);
        }
        #endregion

        #region Variables and functions
        private bool TryGetVariable(string name, out object value)
        {
            value = null;
            if (LocalVarCollectionList != null)
                foreach (IScanToPDFValueCollection collection in LocalVarCollectionList)
                    if (collection != null && TryRead(collection, name, out value))
                        return true;
            // the page's and the global variables are read as named, else without the % signs (%Invoice%)
            string plainName = name.Trim('%');
            if (ContextualPage != null && ContextualPage.Variables != null
                && (TryRead(ContextualPage.Variables, name, out value) || TryRead(ContextualPage.Variables, plainName, out value)))
                return true;
            if (TryReadDynamicVariable(name, out value))
                return true;
            if (ScanToPDFInstance == null)
                return false;
            string globalName = ScanToPDFInstance.GlobalVars.ContainsKey(name) ? name : plainName;
            if (ScanToPDFInstance.GlobalVars.ContainsKey(globalName))
            {
                value = ScanToPDFInstance.GlobalVars.Read(globalName);
                return true;
            }
            GetVariableValueEventArgs args = new GetVariableValueEventArgs(ScanToPDFInstance, name);
            args.Document = ContextualDocument ?? ScanToPDFInstance.CapturedPageCollection;
            args.Page = ContextualPage;
            ScanToPDFInstance.TriggerSpecificPlugInEvent("plugInGetVariableValue", this, args, EventTriggerId.PlugIn);
            if (args.HasValue)
            {
                value = args.Value;
                return true;
            }
            // The built-in variables are read with or without the % signs (%DocumentProfileName%).
            string builtIn = name.Trim('%');
            if (string.Equals(builtIn, "OutputFilePath", StringComparison.OrdinalIgnoreCase))
            {
                value = ContextualDocument != null && !string.IsNullOrEmpty(ContextualDocument.OutputFilePath)
                    ? ContextualDocument.OutputFilePath : ScanToPDFInstance.LastOutputFilePath;
                return true;
            }
            if (string.Equals(builtIn, "ImportFilePath", StringComparison.OrdinalIgnoreCase) && ContextualPage != null)
            {
                value = ContextualPage.ImportFilePath ?? string.Empty;
                return true;
            }
            if (string.Equals(builtIn, "DocumentProfileName", StringComparison.OrdinalIgnoreCase))
            {
                value = ScanToPDFInstance.DocumentProfile;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A variable that a plug-in declares in DynamicVariablesDictionary (a named group of a barcode capture regex):
        /// its value is read from the first barcode of the contextual page (else of the contextual document) that has it.
        /// </summary>
        private bool TryReadDynamicVariable(string name, out object value)
        {
            value = null;
            name = name.Trim('%');
            if (ScanToPDFInstance == null || !ScanToPDFInstance.DynamicVariablesDictionary.Values.Any(l => l.Exists(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase))))
                return false;
            IEnumerable<ScanToPDFPage> pages = ContextualPage != null ? new[] { ContextualPage } : (IEnumerable<ScanToPDFPage>)ContextualDocument ?? new ScanToPDFPage[0];
            foreach (ScanToPDFPage page in pages)
                lock (page.BarcodeList)
                    foreach (IScanToPDFValueCollection token in page.BarcodeList.OfType<IScanToPDFValueCollection>())
                        if ((value = token.Read(name)) != null)
                            return true;
            return false;
        }

        private static bool TryRead(IScanToPDFValueCollection collection, string name, out object value)
        {
            value = collection.Read(name);
            if (value != null)
                return true;
            List<string> names = collection.VariableNameList;
            return names != null && names.Exists(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        }

        private object GetVariable(string name)
        {
            object value;
            if (!TryGetVariable(name, out value) && !DefaultNullValuesToEmpty)
                throw new ExpressionException("Unknown variable: " + name);
            return value == null && DefaultNullValuesToEmpty ? string.Empty : value;
        }

        private object CallFunction(string name, List<object> arguments)
        {
            if (string.Equals(name, "GetFileNameWithoutExtension", StringComparison.OrdinalIgnoreCase))
            {
                CheckArgumentCount(name, arguments.Count, 1, 1);
                return Path.GetFileNameWithoutExtension(ToText(arguments[0]));
            }
            ParameterList parameters = new ParameterList();
            foreach (object argument in arguments)
                parameters.Add(new Operand(argument));
            FunctionDefinition definition = null;
            if (ScanToPDFInstance != null)
                ScanToPDFInstance.FunctionDefinitions.TryGetValue(name, out definition);
            if (definition != null)
            {
                CheckArgumentCount(name, arguments.Count, definition.MinArgs, definition.MaxArgs);
                if (definition.Evaluator != null)
                {
                    object result;
                    if (!definition.Evaluator(name, parameters, out result))
                        throw new ExpressionException("Function failed: " + name);
                    return result;
                }
            }
            if (ScanToPDFInstance == null)
                throw new ExpressionException("Unknown function: " + name);
            EvaluateFunctionEventArgs args = new EvaluateFunctionEventArgs(ScanToPDFInstance, name, parameters);
            args.Document = ContextualDocument ?? ScanToPDFInstance.CapturedPageCollection;
            args.CurrentPage = ContextualPage;
            ScanToPDFInstance.TriggerSpecificPlugInEvent("plugInEvaluateFunction", this, args, EventTriggerId.PlugIn);
            if (args.HasValue)
                return args.Value;
            if (definition == null)
                throw new ExpressionException("Unknown function: " + name);
            return null;
        }

        private static void CheckArgumentCount(string name, int count, int min, int max)
        {
            if (count < min || count > max)
                throw new ExpressionException(string.Format("{0} takes {1} to {2} arguments, not {3}", name, min, max, count));
        }

        private void Assign(string name, object value)
        {
            if (ScanToPDFInstance == null)
                throw new ExpressionException("No variables to assign " + name);
            ScanToPDFInstance.GlobalVars.Write(name, value);
        }
        #endregion

        #region Values
        private static bool IsIntegral(object value)
        {
            return value is long || value is int || value is short || value is byte || value is sbyte || value is uint || value is ushort;
        }

        private static bool IsNumber(object value)
        {
            return IsIntegral(value) || value is double || value is float || value is decimal || value is ulong;
        }

        /// <summary>
        /// A number, or text that reads as one (invariant culture); null when neither.
        /// </summary>
        private static object AsNumber(object value)
        {
            if (IsIntegral(value))
                return Convert.ToInt64(value);
            if (IsNumber(value))
                return Convert.ToDouble(value);
            string text = value as string;
            if (text != null)
            {
                long l;
                double d;
                if (long.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
                    return l;
                if (double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    return d;
            }
            return null;
        }

        private static string ToText(object value)
        {
            if (value == null)
                return string.Empty;
            if (value is bool)
                return (bool)value ? "true" : "false";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static bool ToBool(object value)
        {
            if (value is bool)
                return (bool)value;
            if (value == null)
                return false;
            object number = AsNumber(value);
            if (number != null)
                return Convert.ToDouble(number) != 0;
            bool b;
            if (value is string && bool.TryParse(((string)value).Trim(), out b))
                return b;
            throw new ExpressionException("Not a condition: " + ToText(value));
        }

        private static object Arithmetic(string op, object left, object right)
        {
            if (op == "+" && (left is string || right is string || left == null || right == null) && !(IsNumber(left) && IsNumber(right)))
                return ToText(left) + ToText(right);
            object a = AsNumber(left), b = AsNumber(right);
            if (a == null || b == null)
                throw new ExpressionException(string.Format("'{0}' needs numbers: {1} {0} {2}", op, ToText(left), ToText(right)));
            if (a is long && b is long)
            {
                long x = (long)a, y = (long)b;
                switch (op)
                {
                    case "+": return x + y;
                    case "-": return x - y;
                    case "*": return x * y;
                    case "/":
                        if (y == 0)
                            throw new ExpressionException("Division by zero");
                        return x % y == 0 ? (object)(x / y) : (double)x / y;
                    default:
                        if (y == 0)
                            throw new ExpressionException("Division by zero");
                        return x % y;
                }
            }
            double dx = Convert.ToDouble(a), dy = Convert.ToDouble(b);
            switch (op)
            {
                case "+": return dx + dy;
                case "-": return dx - dy;
                case "*": return dx * dy;
                case "/": return dx / dy;
                default: return dx % dy;
            }
        }

        private static bool Compare(string op, object left, object right)
        {
            int c;
            object a = AsNumber(left), b = AsNumber(right);
            if (left is bool || right is bool)
                c = ToBool(left).CompareTo(ToBool(right));
            else if (a != null && b != null && (IsNumber(left) || IsNumber(right) || op != "=" && op != "==" && op != "!=" && op != "<>"))
                c = Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            else
                c = string.Compare(ToText(left), ToText(right), StringComparison.OrdinalIgnoreCase);
            switch (op)
            {
                case "=":
                case "==": return c == 0;
                case "!=":
                case "<>": return c != 0;
                case "<": return c < 0;
                case "<=": return c <= 0;
                case ">": return c > 0;
                default: return c >= 0;
            }
        }
        #endregion

        #region Lexer and compiler
        /// <summary>
        /// A syntax or evaluation error in an expression.
        /// </summary>
        private class ExpressionException : Exception
        {
            public ExpressionException(string message)
                : base(message)
            {
            }
        }

        private enum TokenKind { Number, String, Identifier, Operator, End }

        private class Token
        {
            public TokenKind Kind;
            public string Text;
            public object Value;
            public int Position;
            public bool NewLineBefore;

            public bool Is(string text)
            {
                return (Kind == TokenKind.Operator || Kind == TokenKind.Identifier) && string.Equals(Text, text, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Turns the text into tokens and then into delegates that evaluate it in the parser's context.
        /// </summary>
        private class Compiler
        {
            private static readonly string[] operators = { "==", "!=", "<>", "<=", ">=", "&&", "||", "=", "<", ">", "+", "-", "*", "/", "%", "!", "(", ")", ",", ";" };

            private readonly ExpressionParser owner;
            private readonly List<Token> tokens = new List<Token>();
            private int pos;

            public Compiler(ExpressionParser owner, string text)
            {
                this.owner = owner;
                Tokenize(text ?? string.Empty);
            }

            private Token Current { get { return tokens[pos]; } }

            private void Tokenize(string text)
            {
                int i = 0;
                bool newLine = false;
                while (true)
                {
                    while (i < text.Length && char.IsWhiteSpace(text[i]))
                    {
                        if (text[i] == '\n' || text[i] == '\r')
                            newLine = true;
                        i++;
                    }
                    Token token = new Token { Position = i, NewLineBefore = newLine };
                    newLine = false;
                    tokens.Add(token);
                    if (i >= text.Length)
                    {
                        token.Kind = TokenKind.End;
                        token.Text = string.Empty;
                        return;
                    }
                    char c = text[i];
                    if (char.IsDigit(c) || c == '.' && i + 1 < text.Length && char.IsDigit(text[i + 1]))
                    {
                        int start = i;
                        while (i < text.Length && char.IsDigit(text[i]))
                            i++;
                        bool isDouble = false;
                        if (i + 1 < text.Length && text[i] == '.' && char.IsDigit(text[i + 1]))
                        {
                            isDouble = true;
                            i++;
                            while (i < text.Length && char.IsDigit(text[i]))
                                i++;
                        }
                        token.Kind = TokenKind.Number;
                        token.Text = text.Substring(start, i - start);
                        long l;
                        if (!isDouble && long.TryParse(token.Text, NumberStyles.None, CultureInfo.InvariantCulture, out l))
                            token.Value = l;
                        else
                            token.Value = double.Parse(token.Text, NumberStyles.Float, CultureInfo.InvariantCulture);
                    }
                    else if (c == '\'' || c == '"')
                    {
                        StringBuilder sb = new StringBuilder();
                        i++;
                        while (true)
                        {
                            if (i >= text.Length)
                                throw new ExpressionException("Unterminated string at " + token.Position);
                            if (text[i] == c)
                            {
                                if (i + 1 < text.Length && text[i + 1] == c)
                                {
                                    sb.Append(c);
                                    i += 2;
                                    continue;
                                }
                                i++;
                                break;
                            }
                            sb.Append(text[i++]);
                        }
                        token.Kind = TokenKind.String;
                        token.Value = sb.ToString();
                        token.Text = token.Value.ToString();
                    }
                    else if (char.IsLetter(c) || c == '_' || c == '%' && IsPercentName(text, i))
                    {
                        int start = i;
                        if (c == '%')
                            i = text.IndexOf('%', i + 1) + 1;
                        else
                            while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_'))
                                i++;
                        token.Kind = TokenKind.Identifier;
                        token.Text = text.Substring(start, i - start);
                    }
                    else
                    {
                        string op = Array.Find(operators, o => string.CompareOrdinal(text, i, o, 0, o.Length) == 0);
                        if (op == null)
                            throw new ExpressionException(string.Format("Unexpected '{0}' at {1}", c, i));
                        token.Kind = TokenKind.Operator;
                        token.Text = op;
                        i += op.Length;
                    }
                }
            }

            private static bool IsPercentName(string text, int i)
            {
                int j = i + 1;
                if (j >= text.Length || !(char.IsLetter(text[j]) || text[j] == '_'))
                    return false;
                while (j < text.Length && (char.IsLetterOrDigit(text[j]) || text[j] == '_'))
                    j++;
                return j < text.Length && text[j] == '%';
            }

            private Token Next()
            {
                Token token = tokens[pos];
                if (token.Kind != TokenKind.End)
                    pos++;
                return token;
            }

            private void Expect(string op)
            {
                if (!Current.Is(op))
                    throw Unexpected();
                Next();
            }

            private ExpressionException Unexpected()
            {
                return Current.Kind == TokenKind.End
                    ? new ExpressionException("Unexpected end of expression")
                    : new ExpressionException(string.Format("Unexpected '{0}' at {1}", Current.Text, Current.Position));
            }

            public Func<object> CompileSingleExpression()
            {
                if (Current.Kind == TokenKind.End)
                    throw new ExpressionException("Empty expression");
                Func<object> expression = ParseOr();
                if (Current.Kind != TokenKind.End)
                    throw Unexpected();
                return expression;
            }

            /// <summary>
            /// The value of a single assignment, with its name; a null name when the text is not an assignment.
            /// </summary>
            public Func<object> CompileSingleAssignment(out string name)
            {
                name = null;
                if (!IsAssignmentStart())
                    return null;
                string target = Next().Text;
                Next();
                Func<object> value = CompileSingleExpression();
                name = target;
                return value;
            }

            public Action CompileScript()
            {
                List<Action> statements = new List<Action>();
                while (Current.Kind != TokenKind.End)
                {
                    if (Current.Is(";"))
                    {
                        Next();
                        continue;
                    }
                    statements.Add(ParseStatement());
                    if (Current.Kind != TokenKind.End && !Current.Is(";") && !Current.NewLineBefore)
                        throw Unexpected();
                }
                return () => statements.ForEach(s => s());
            }

            private bool IsAssignmentStart()
            {
                return Current.Kind == TokenKind.Identifier && pos + 1 < tokens.Count && tokens[pos + 1].Is("=") && !IsWord(Current.Text);
            }

            private static bool IsWord(string text)
            {
                return string.Equals(text, "and", StringComparison.OrdinalIgnoreCase) || string.Equals(text, "or", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(text, "not", StringComparison.OrdinalIgnoreCase) || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(text, "false", StringComparison.OrdinalIgnoreCase) || string.Equals(text, "null", StringComparison.OrdinalIgnoreCase);
            }

            private Action ParseStatement()
            {
                if (IsAssignmentStart())
                {
                    string name = Next().Text;
                    Next();
                    Func<object> value = ParseOr();
                    return () => owner.Assign(name, value());
                }
                Func<object> expression = ParseOr();
                return () => expression();
            }

            private Func<object> ParseOr()
            {
                Func<object> left = ParseAnd();
                while (Current.Is("||") || Current.Is("or"))
                {
                    Next();
                    Func<object> l = left, r = ParseAnd();
                    left = () => ToBool(l()) || ToBool(r());
                }
                return left;
            }

            private Func<object> ParseAnd()
            {
                Func<object> left = ParseNot();
                while (Current.Is("&&") || Current.Is("and"))
                {
                    Next();
                    Func<object> l = left, r = ParseNot();
                    left = () => ToBool(l()) && ToBool(r());
                }
                return left;
            }

            private Func<object> ParseNot()
            {
                if (Current.Is("!") || Current.Is("not"))
                {
                    Next();
                    Func<object> operand = ParseNot();
                    return () => !ToBool(operand());
                }
                return ParseComparison();
            }

            private Func<object> ParseComparison()
            {
                Func<object> left = ParseAdditive();
                if (Current.Kind == TokenKind.Operator && Array.IndexOf(new[] { "=", "==", "!=", "<>", "<", "<=", ">", ">=" }, Current.Text) >= 0)
                {
                    string op = Next().Text;
                    Func<object> l = left, r = ParseAdditive();
                    left = () => Compare(op, l(), r());
                }
                return left;
            }

            private Func<object> ParseAdditive()
            {
                Func<object> left = ParseMultiplicative();
                while (Current.Is("+") || Current.Is("-"))
                {
                    string op = Next().Text;
                    Func<object> l = left, r = ParseMultiplicative();
                    left = () => Arithmetic(op, l(), r());
                }
                return left;
            }

            private Func<object> ParseMultiplicative()
            {
                Func<object> left = ParseUnary();
                while (Current.Is("*") || Current.Is("/") || Current.Is("%"))
                {
                    string op = Next().Text;
                    Func<object> l = left, r = ParseUnary();
                    left = () => Arithmetic(op, l(), r());
                }
                return left;
            }

            private Func<object> ParseUnary()
            {
                if (Current.Is("-"))
                {
                    Next();
                    Func<object> operand = ParseUnary();
                    return () => Arithmetic("-", 0L, operand());
                }
                return ParsePrimary();
            }

            private Func<object> ParsePrimary()
            {
                Token token = Current;
                switch (token.Kind)
                {
                    case TokenKind.Number:
                    case TokenKind.String:
                        Next();
                        object value = token.Value;
                        return () => value;
                    case TokenKind.Identifier:
                        Next();
                        if (token.Is("true"))
                            return () => true;
                        if (token.Is("false"))
                            return () => false;
                        if (token.Is("null"))
                            return () => null;
                        if (IsWord(token.Text))
                            throw new ExpressionException(string.Format("Unexpected '{0}' at {1}", token.Text, token.Position));
                        string name = token.Text;
                        if (!Current.Is("("))
                        {
                            if (owner.referencedNames != null)
                                owner.referencedNames.Add(name);
                            return () => owner.GetVariable(name);
                        }
                        Next();
                        List<Func<object>> arguments = new List<Func<object>>();
                        if (!Current.Is(")"))
                        {
                            arguments.Add(ParseOr());
                            while (Current.Is(","))
                            {
                                Next();
                                arguments.Add(ParseOr());
                            }
                        }
                        Expect(")");
                        return () => owner.CallFunction(name, arguments.ConvertAll(a => a()));
                    default:
                        if (token.Is("("))
                        {
                            Next();
                            Func<object> inner = ParseOr();
                            Expect(")");
                            return inner;
                        }
                        throw Unexpected();
                }
            }
        }
        #endregion
    }
}
