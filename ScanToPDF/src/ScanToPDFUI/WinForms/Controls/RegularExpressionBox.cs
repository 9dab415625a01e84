/*
 * Supplies the QWhale-based editing controls for regular expressions, C# value expressions and
 * XML. RegularExprParser splits regex text into construct kinds, and GetLexerStyle maps those
 * kinds onto the editor's colour styles. Its State and inGroup carry context between lexer calls,
 * for example from an opening "(?<" to the group name that follows it. The regex boxes use that
 * lexer and, when help handling is on, parse the text with RegexDecoder and show the result in a
 * floating explanation window that is refreshed on text changes. ScanToPDFSyntaxParser wraps the
 * text as the body of a synthetic method and feeds completion with declarations from plug-ins and
 * dynamic variables. ScanToPDFSyntaxEditBoxBase obtains that parser in Initialise, which must run
 * before completion is requested.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QWhale.Editor;
using QWhale.Syntax;
using QWhale.Syntax.Lexer;

using ScanToPDF.Plugin;
using ScanToPDFUI.WinForms.Forms;

namespace ScanToPDFUI.WinForms.Controls
{
	/// <summary>
	/// Lexer for regular-expression text: each LexerProc advances currentPos past one token and
	/// returns a RegExprToken value, which GetLexerStyle turns into a style index.
	/// </summary>
	public class RegularExprParser : SyntaxParser
	{
		/// <summary>
		/// Token kinds returned by the Lex methods; Whitespace_Literal is also the fallback for
		/// text that matched no specific rule.
		/// </summary>
		public enum RegExprToken
		{
			Whitespace_Literal,
			Symbol_Literal,
            EscapeSequence,
            GroupConstruct,
            Repetition,
            CharClasses,
			Comment,
			CaptureName,
			CaptureNumber,
			BalancingGroup,
		}

		/// <summary>
		/// LexGroup sets stateNamedCaptureName after "(?&lt;" or "(?(" so the next '&lt;' or '(' is
		/// read as a capture name, and LexNamedCapture always returns to stateNormal.
		/// </summary>
		private const int stateNormal = 0;
		private const int stateNamedCaptureName = 1;

		/// <summary>
		/// Count of '(' tokens not yet matched by ')'; LexGroupEnd uses it to decide how a ')' is
		/// styled. It lives on the instance, so it carries over between lexer calls.
		/// </summary>
		private int     inGroup = 0;

		public RegularExprParser()
		{
		}

		/// <summary>
		/// These are the styles that GetLexerStyle's categories resolve to: capture names and
		/// numbers take the identifiers colour, escapes the strings colour, and groups and
		/// character classes the directives colour.
		/// </summary>
		protected override void InitStyles()
		{
			AddStyle(QWhale.Common.StringConsts.IdentsInternalName, Color.BurlyWood);
			AddStyle(QWhale.Common.StringConsts.NumbersInternalName, QWhale.Syntax.SyntaxConsts.DefaultNumbersForeColor);
			AddStyle(QWhale.Common.StringConsts.ReswordsInternalName, QWhale.Syntax.SyntaxConsts.DefaultReswordForeColor);
			AddStyle(QWhale.Common.StringConsts.CommentsInternalName, QWhale.Syntax.SyntaxConsts.DefaultCommentsForeColor, FontStyle.Regular, true);
			AddStyle(QWhale.Common.StringConsts.XMLCommentsInternalName, QWhale.Syntax.SyntaxConsts.DefaultXmlCommentsForeColor, FontStyle.Regular, false);
            AddStyle(QWhale.Common.StringConsts.SymbolsInternalName, Color.Blue);
            AddStyle(QWhale.Common.StringConsts.WhiteSpaceInternalName, Color.Empty);
			AddStyle(QWhale.Common.StringConsts.StringsInternalName, QWhale.Syntax.SyntaxConsts.DefaultStringsForeColor, FontStyle.Regular, true);
			AddStyle(QWhale.Common.StringConsts.DirectivesInternalName, QWhale.Syntax.SyntaxConsts.DefaultDirectivesForeColor);
			AddStyle(QWhale.Common.StringConsts.HTMLParamsInternalName, QWhale.Syntax.SyntaxConsts.DefaultHtmlParamsForeColor);
			AddStyle(QWhale.Common.StringConsts.SyntaxErrorsInternalName, QWhale.Syntax.SyntaxConsts.DefaultSyntaxErrorsForeColor);
			AddStyle(QWhale.Common.StringConsts.CodeSnippetsInternalName, Color.Black, QWhale.Syntax.SyntaxConsts.DefaultCodeSnippetBackColor, FontStyle.Regular, false);
        }

        protected override void InitLexer()
        {
            base.InitLexer();
            RegisterLexerProc((int)stateNormal, new LexerProc(this.LexWhitespace));
            RegisterLexerProc((int)stateNormal, '!', '\u00FF', new LexerProc(this.LexSymbol));
            RegisterLexerProc((int)stateNormal, '\\', new LexerProc(this.LexEscapeSequence));
            RegisterLexerProc((int)stateNormal, '(', new LexerProc(this.LexGroup));
            RegisterLexerProc((int)stateNormal, ')', new LexerProc(this.LexGroupEnd));
            RegisterLexerProc((int)stateNormal, '{', new LexerProc(this.LexRepetition));
            RegisterLexerProc((int)stateNormal, '[', new LexerProc(this.LexCharClasses));
            RegisterLexerProc((int)stateNormal, '#', new LexerProc(this.LexComment));
            // In stateNamedCaptureName only '<' (a name closed by '>') and '(' (a name closed by
            // ')') have procs.
            RegisterLexerProc((int)stateNamedCaptureName, '<', new LexerProc(this.LexCaptureNameOrNumber));
            RegisterLexerProc((int)stateNamedCaptureName, '(', new LexerProc(this.LexCaptureNameOrNumberBackReference));
        }

        /// <summary>
        /// Several token kinds share one category; any unlisted value, including
        /// Whitespace_Literal, keeps the WhiteSpace default.
        /// </summary>
        protected override int GetLexerStyle(int token)
        {
            LexToken tokenStyle = LexToken.WhiteSpace;
            switch((RegExprToken)token)
            {
                case RegExprToken.Symbol_Literal:
                case RegExprToken.Repetition:
                    tokenStyle = LexToken.Symbol;
                    break;
                case RegExprToken.EscapeSequence:
                    tokenStyle = LexToken.String;
                    break;
                case RegExprToken.GroupConstruct:
                case RegExprToken.CharClasses:
                    tokenStyle = LexToken.Directive;
                    break;
                case RegExprToken.Comment:
                    tokenStyle = LexToken.Comment;
                    break;
                case RegExprToken.CaptureName:
                case RegExprToken.CaptureNumber:
                case RegExprToken.BalancingGroup:
                    tokenStyle = LexToken.Identifier;
                    break;
                default:
                    break;
            }
            return (int)tokenStyle;
        }
        protected virtual int LexWhitespace()
        {
            LexSpace();
            return (int)RegExprToken.Whitespace_Literal;
        }

        /// <summary>
        /// Reached on '#'. When the two preceding characters are "(?", the comment ends after the
        /// next ')'; otherwise, or when no ')' follows, it runs to the end of the text. For
        /// "(?#note)x", LexGroup returns "(?" as a comment, this method takes "#note)", and "x" is
        /// left.
        /// </summary>
        protected virtual int LexComment()
        {
            int posStart = currentPos;
            int posEnd = 0;
            if (posStart >= 2 && source.Substring(posStart - 2, 2) == "(?")
            {
                posEnd = source.IndexOf(')', posStart);
            }
            currentPos = (posEnd > 0 ? posEnd + 1 : source.Length);
            return (int)RegExprToken.Comment;
        }

        protected virtual int LexEscapeSequence()
        {
            RegExprToken tokenStyle = RegExprToken.Whitespace_Literal;

            // posBackslash records the index just after the backslash, which the \c case rewinds
            // to.
            currentPos++;
            int posBackslash = currentPos;

            switch (CurChar())
            {
                case 'A':
                case 'B':
                case 'D':
                case 'G':
                case 'P':
                case 'S':
                case 'W':
                case 'Z':
                case 'a':
                case 'b':
                case 'd':
                case 'e':
                case 'f':
                case 'k':
                case 'n':
                case 'p':
                case 'r':
                case 's':
                case 't':
                case 'v':
                case 'w':
                case 'z':
                    {
                        currentPos++;
                        tokenStyle = RegExprToken.EscapeSequence;
                        break;
                    }
                case 'c':
                    {
                        currentPos++;
                        // \c counts as an escape token only when followed by 'C'. For "\cX" the
                        // position rewinds to the 'c', so this token covers only the backslash and
                        // "cX" is lexed afterwards.
                        if (currentPos < source.Length && source[currentPos] == 'C')
                        {
                            tokenStyle = RegExprToken.EscapeSequence;
                        }
                        else
                        {
                            currentPos = posBackslash;
                        }
                        break;
                    }
                case 'x':
                    {
                        currentPos++;
                        // Up to two digits follow \x, and only '0'..'9' count: "\x41" is taken as
                        // one four-character token.
                        if ((CurChar() >= '0') && (CurChar() <= '9'))
                        {
                            LexNum(2);
                        }
                        break;
                    }
                case 'u':
                    {
                        currentPos++;
                        // The same rule as \x, with up to four digits.
                        if ((CurChar() >= '0') && (CurChar() <= '9'))
                        {
                            LexNum(4);
                        }
                        break;
                    }
                default:
                    {
                        // A digit after the backslash takes up to three digits: "\123" is one
                        // token, and "\1234" leaves the final '4' for the next token.
                        if (CurChar() >= '0' && CurChar() <= '9')
                        {
                            LexNum(3);
                        }
                        else
                        {
                            // Any other character, such as an escaped '.' or '(', forms a
                            // two-character escape.
                            currentPos++;
                            tokenStyle = RegExprToken.EscapeSequence;
                        }
                        break;
                    }
            }
            return (int)tokenStyle;
        } //Lexer.LexEscapeSequence

        protected virtual int LexSymbol()
        {
            RegExprToken tokenStyle = RegExprToken.Whitespace_Literal;
            char ch = source[currentPos];
            currentPos++;
            switch (ch)
            {
                case ',':
                    {
                        tokenStyle = RegExprToken.Symbol_Literal;
                        break;
                    }
                case '^':
                    {
                        tokenStyle = RegExprToken.Symbol_Literal;
                        break;
                    }
                case '$':
                    {
                        switch (CurChar())
                        {
                            case '$':
                                currentPos++;
                                tokenStyle = RegExprToken.Symbol_Literal;
                                break;
                            case '&':
                                currentPos++;
                                tokenStyle = RegExprToken.Symbol_Literal;
                                break;
                            case '`':
                                currentPos++;
                                tokenStyle = RegExprToken.Symbol_Literal;
                                break;
                            case '\'':
                                currentPos++;
                                tokenStyle = RegExprToken.Symbol_Literal;
                                break;
                            case '+':
                                currentPos++;
                                tokenStyle = RegExprToken.Symbol_Literal;
                                break;
                            case '_':
                                currentPos++;
                                tokenStyle = RegExprToken.Symbol_Literal;
                                break;
                            default:
                                tokenStyle = RegExprToken.Symbol_Literal;
                                break;
                        } //switch
                        tokenStyle = RegExprToken.Symbol_Literal;
                        break;
                    }
                case '*':
                    {
                        if (CurChar() == '?')
                        {
                            tokenStyle = RegExprToken.Symbol_Literal;
                        }
                        else
                        {
                            tokenStyle = RegExprToken.Symbol_Literal;
                        }
                        break;
                    }
                case '+':
                    {
                        if (CurChar() == '?')
                        {
                            tokenStyle = RegExprToken.Symbol_Literal;
                        }
                        else
                        {
                            tokenStyle = RegExprToken.Symbol_Literal;
                        }
                        break;
                    }
                case '?':
                    {
                        if (CurChar() == '?')
                        {
                            tokenStyle = RegExprToken.Symbol_Literal;
                        }
                        else
                        {
                            tokenStyle = RegExprToken.Symbol_Literal;
                        }
                        break;
                    }
                case '|':
                    {
                        tokenStyle = RegExprToken.Symbol_Literal;
                        break;
                    }
                default:
                    break;
            }
            return (int)tokenStyle;
        } //Lexer.LexSymbol

        /// <summary>
        /// Reached on '('. Consumes the '(' and part of the group prefix: all of "(?&lt;=",
        /// "(?&lt;!", "(?:", "(?=", "(?!" and "(?&gt;", and only "(?" in the other '?' cases. Every
        /// call, including one for a comment group, increments inGroup.
        /// </summary>
        protected virtual int LexGroup()
        {
            RegExprToken tokenStyle = RegExprToken.GroupConstruct;

            currentPos++;
            string s = source.Substring(currentPos);
            int delta = 0;
            // For "(?#" only "(?" is returned, and it is styled as a comment; the '#' is left for
            // LexComment.
            if (s.StartsWith("?#"))
            {
                tokenStyle = RegExprToken.Comment;
                delta = 1;
            }
            else if (s.StartsWith("?<=") || s.StartsWith("?<!"))
            {
                // Lookbehind is tested before the plain "?<" branch, which would otherwise claim
                // "(?<=" as a named capture.
                delta = 3;
            }
            else if (s.StartsWith("?<") || s.StartsWith("?("))
            {
                // Stops before the '<' or '(' so that it begins the next token in the new state:
                // "(?<year>" gives "(?" here and "<year>" as a CaptureName.
                State = stateNamedCaptureName;
                delta = 1;
            }
            else if (s.StartsWith("?:") || s.StartsWith("?=") || s.StartsWith("?!") || s.StartsWith("?>"))
            {
                delta = 2;
            }
            else if (s.StartsWith("?"))
            {
                delta = 1;
            }
            currentPos += delta;
            inGroup++;
            return (int)tokenStyle;
        } //Lexer.LexGroup

        /// <summary>
        /// A ')' with no counted open group is returned as Whitespace_Literal.
        /// </summary>
        protected virtual int LexGroupEnd()
        {
            currentPos++;
            if (inGroup > 0)
            {
                inGroup--;
                return (int)RegExprToken.GroupConstruct;
            }
            return (int)RegExprToken.Whitespace_Literal;
        }

        /// <summary>
        /// Reached on '{'. Consumes digits and at most one comma, and takes the closing '}' if it
        /// comes next. "{2,5}" and "{3,}" are taken whole, "{a}" yields only "{", and "{1,2,3}"
        /// stops before the second comma.
        /// </summary>
        protected virtual int LexRepetition()
        {
            currentPos++;

            int count = source.Length;
            int groupCount = 0;
            while (currentPos < count)
            {
                char ch = source[currentPos];
                if ((ch == ',') && (groupCount < 1))
                {
                    groupCount++;
                    currentPos++;
                }
                else if (char.IsDigit(ch))
                {
                    //still a digit?
                    currentPos++;
                }
                else if (ch == '}')
                {
                    //end character?
                    currentPos++;
                    break;
                }
                else
                {
                    break;
                }
            } //while
            return (int)RegExprToken.Repetition;
        } //Lexer.LexRepetition

        /// <summary>
        /// Reached on '['. The token runs up to, but not including, the first ']' or else to the
        /// end of the text; the ']' is lexed as the next token.
        /// </summary>
        protected virtual int LexCharClasses()
        {
            currentPos++;

            int count = source.Length;
            while (currentPos < count)
            {
                if (source[currentPos] == ']') break;
                currentPos++;
            }
            return (int)RegExprToken.CharClasses;
        }

        /// <summary>
        /// Used in stateNamedCaptureName for a "&lt;name&gt;" that follows "(?".
        /// </summary>
        protected virtual int LexCaptureNameOrNumber()
        {
            return LexNamedCapture('>');
        }

        /// <summary>
        /// Used for a "(name)" that follows "(?".
        /// </summary>
        protected virtual int LexCaptureNameOrNumberBackReference()
        {
            return LexNamedCapture(')');
        }

        /// <summary>
        /// Consumes the current character, which callers have already checked is a digit. It then
        /// takes up to count-1 further digits, stopping at the first non-digit or at the end of the
        /// text.
        /// </summary>
        protected virtual void LexNum(int count)
        {
            int i = 1;
            currentPos++;
            int max = source.Length;
            while ((currentPos < max) && (i < count))
            {
                if (!char.IsDigit(source[currentPos])) break;
                currentPos++;
                i++;
            }
        } //Lexer.LexNum

        /// <summary>
        /// Skips the opening '&lt;' or '(' and reads letters and digits plus at most one '-'. It
        /// stops at the first other character and consumes it only if it equals closingChar. A '-'
        /// gives BalancingGroup ("&lt;open-close&gt;"); a name that int.TryParse accepts gives
        /// CaptureNumber ("&lt;2&gt;"); anything else, including the empty name in "&lt;&gt;",
        /// gives CaptureName.
        /// </summary>
        private int LexNamedCapture(char closingChar)
        {
            currentPos++;

            int startPos = currentPos;
            int validEndPos = startPos;

            int groupCount = 0;
            int count = source.Length;
            while (currentPos < count)
            {
                char ch = source[currentPos];
                if ((ch == '-') && (groupCount < 1))
                {
                    groupCount++;
                }
                else if (!char.IsLetterOrDigit(ch))
                {
                    if (ch == closingChar)
                    {
                        currentPos++;
                    }
                    break;
                }
                currentPos++;
                // validEndPos trails each accepted character, so the extracted name excludes the
                // terminator.
                validEndPos = currentPos;
            }

            // The state is reset before the classification, so every return leaves the lexer in
            // stateNormal.
            State = stateNormal;
            string name = string.Empty;
            if ((startPos < count) && (validEndPos > startPos))
            {
                name = source.Substring(startPos, validEndPos - startPos);
            }
            if (groupCount > 0)
            {
                return (int)RegExprToken.BalancingGroup;
            }
            else if (!int.TryParse(name, out int num))
            {
                return (int)RegExprToken.CaptureName;
            }
            else
            {
                return (int)RegExprToken.CaptureNumber;
            }
        } //Lexer.LexNamedCapture
    } //class RegularExprParser

	/// <summary>
	/// Completion parser that treats the editor text as the body of EvaluateExpressionMethod in
	/// class Syntax of namespace ScanToPDFSyntax. Declarations registered into its repository
	/// appear as members of that class, and FilterListMembers hides the wrapper names from lists.
	/// </summary>
	internal class ScanToPDFSyntaxParser : CsMethodBodyParser
	{
		public const string STR_PartialSyntaxNamespaceName = "ScanToPDFSyntax";
		public const string STR_PartialSyntaxClassName = "Syntax";
		public const string STR_PartialSyntaxMethodName = "EvaluateExpressionMethod";

		public IScanToPDF ScanToPDFInstance
		{
			get; private set;
		}

		/// <summary>
		/// The initialiser value true is in effect until the constructor body assigns the argument,
		/// because C# runs field initialisers before the base constructor call.
		/// </summary>
		private bool IgnoreBase = true;
		private ISyntaxTree extraVarsTree = null;

		internal ScanToPDFSyntaxParser(IScanToPDF scanToPDFInstance, bool ignoreBase) : base(STR_PartialSyntaxNamespaceName, STR_PartialSyntaxClassName, STR_PartialSyntaxMethodName, "")
		{
			ScanToPDFInstance = scanToPDFInstance;
			IgnoreBase = ignoreBase;
			Options = SyntaxOptions.Completion | SyntaxOptions.AutoUpdate;
			// With ignoreBase, '{' is appended to the completion trigger characters and the core
			// assembly is not registered; CreateRepository then builds a CsRepositoryEx over this
			// parser's own tree.
			if (ignoreBase)
			{
				int oldCount = CodeCompletionChars.Length;
				char[] completionChars = CodeCompletionChars;
				System.Array.Resize(ref completionChars, oldCount + 1);
				completionChars[oldCount] = '{';
				CodeCompletionChars = completionChars;
				return;
			}
			// Need to load the namespace
			Type scanToPDFType = typeof(ScanToPDF.Core.ScanToPDFCore);
			System.Reflection.Assembly asy = scanToPDFType.Assembly;
			// Otherwise the assembly that contains ScanToPDFCore is registered with the parser.
			RegisterAssembly(asy);
		}

		/// <summary>
		/// Triggers "plugInGetSyntax" so plug-ins can fill in static declarations. Each non-blank
		/// string is then parsed as a body of the partial class ScanToPDFSyntax.Syntax and
		/// registered with the completion repository. Nothing happens when ScanToPDFInstance is
		/// null or no declarations come back. The trees are not stored, so a later call registers
		/// new ones without removing these.
		/// </summary>
		internal void ActualiseStaticDeclarations()
		{
			if (ScanToPDFInstance != null)
			{
				SyntaxEventArgs evT = new SyntaxEventArgs(ScanToPDFInstance);
				ScanToPDFInstance.TriggerSpecificPlugInEvent("plugInGetSyntax", evT, EventTriggerId.PlugIn);
				if ((evT.StaticCodeDeclarations != null) && (evT.StaticCodeDeclarations.Count > 0))
				{
					foreach (string declarations in evT.StaticCodeDeclarations)
					{
						if (!string.IsNullOrWhiteSpace(declarations))
						{
							CsClassBodyParser p = new CsClassBodyParser(ScanToPDFSyntaxParser.STR_PartialSyntaxNamespaceName, ScanToPDFSyntaxParser.STR_PartialSyntaxClassName);
							p.Strings = new QWhale.Syntax.StringList();
							p.Strings.Text = declarations;
							p.Strings.Insert(0, "#define exportSyntax"); //Needs to be there so that static variables in the partial class are completed
							p.ReparseText();
							CompletionRepository.RegisterSyntaxTree(p.SyntaxTree);
						}
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the completion tree for dynamic variables: the tree from the previous call is
		/// unregistered, and each name in each list becomes a public string field. For {"Scanner":
		/// ["Barcode"]}, the body gets a summary reading "Dynamic variable from Scanner" and then
		/// "public string Barcode;". If the dictionary is null or empty, no new tree is registered.
		/// ScanToPDFInstance is read directly here, so it must be set.
		/// </summary>
		internal void ActualiseDynamicDeclarations()
		{
            if (null != extraVarsTree)
			{ 
				// Unregister the old values
				CompletionRepository.UnregisterSyntaxTree(extraVarsTree);
			}
			IDictionary<string, List<string>> dynamicVariablesDictionary = ScanToPDFInstance.DynamicVariablesDictionary;
			if ((dynamicVariablesDictionary != null) && (dynamicVariablesDictionary.Count > 0))
			{
				CsClassBodyParser p = new CsClassBodyParser(ScanToPDFSyntaxParser.STR_PartialSyntaxNamespaceName, ScanToPDFSyntaxParser.STR_PartialSyntaxClassName);
				p.Strings = new QWhale.Syntax.StringList();
				p.Strings.Add("#define exportSyntax"); //Needs to be there so that static variables in the partial class are completed
				foreach (KeyValuePair<string, List<string>> kvp in dynamicVariablesDictionary)
				{
					if (kvp.Value != null)
					{
						foreach (string varName in kvp.Value)
						{
							p.Strings.Add("/// <summary>");
							p.Strings.Add("/// Dynamic variable from " + kvp.Key);
							p.Strings.Add("/// </summary>");
							p.Strings.Add("public string " + varName + ";");
						}
					}
				}
				p.ReparseText();
				// Save the new values
				extraVarsTree = p.SyntaxTree;
				CompletionRepository.RegisterSyntaxTree(extraVarsTree);
			}
		}

		/// <summary>
		/// When IgnoreBase is set, completion uses a CsRepositoryEx over this parser's own syntax
		/// tree with its case sensitivity; otherwise it uses the base repository.
		/// </summary>
		public override QWhale.Syntax.CodeCompletion.ICodeCompletionRepository CreateRepository()
		{
			if (IgnoreBase)
			{
				return new CsRepositoryEx(CaseSensitive, base.SyntaxTree);
			}
			return base.CreateRepository();
		}
	}

	/// <summary>
	/// VBScript repository that adds nothing when it is asked for a type's members.
	/// </summary>
	public class VbScriptRepositoryEx : QWhale.Syntax.CodeCompletion.VbScriptRepository
	{
		public VbScriptRepositoryEx(bool caseSensitive, ISyntaxTree syntaxTree) :base (caseSensitive, syntaxTree)
		{
		}

		protected override void FillTypeMembers(QWhale.Syntax.CodeCompletion.IListMembers members, IList<QWhale.Syntax.CodeCompletion.INetNamespace> namespaces, Type type, QWhale.Syntax.CodeCompletionScope scope)
		{
		}
	}

	/// <summary>
	/// Regex editor base: every instance lexes with a new RegularExprParser, and the help and
	/// text-change handlers are only attached when handleHelp is true.
	/// </summary>
	public class RegularExpressionBoxBase : EditBoxBase
	{
		/// <summary>
		/// Created on the first help request; until then TextChanged does no parsing.
		/// </summary>
		private RegexExplanation regexExplanationFloatingWindow = null;

		public RegularExpressionBoxBase(bool multiLine, bool handleHelp):
			base(multiLine, new RegularExprParser())
		{
			if (handleHelp)
			{
				this.HelpRequested += RegularExpressionEditBox_HelpRequested;
				this.TextChanged += RegularExpressionBoxBase_TextChanged;
			}
		}

		public RegularExpressionBoxBase(IContainer container, bool multiLine, bool handleHelp) :
			base(container, multiLine, new RegularExprParser())
		{
			if (handleHelp)
			{
				this.HelpRequested += RegularExpressionEditBox_HelpRequested;
				this.TextChanged += RegularExpressionBoxBase_TextChanged;
			}
		}

		/// <summary>
		/// Re-parses the text on every change and pushes the result into an existing explanation
		/// window, whether or not it is currently visible.
		/// </summary>
		private void RegularExpressionBoxBase_TextChanged(object sender, EventArgs e)
		{
			if (regexExplanationFloatingWindow != null)
			{
				ScanToPDF.Plugin.RegexDecoder.Expression expression = new ScanToPDF.Plugin.RegexDecoder.Expression(ScanToPDFInstance.Localiser, Text);
				expression.Parse();
				regexExplanationFloatingWindow.SetData(ScanToPDFInstance.VallatorProductName, expression);
			}
		}

		/// <summary>
		/// Blank text shows a localised tooltip at (5, 5). Otherwise the text is parsed and shown
		/// in the explanation window, which is created if needed and made visible.
		/// </summary>
		private void RegularExpressionEditBox_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			if (string.IsNullOrWhiteSpace(Text))
			{
				DoCodeToolTip(ScanToPDFInstance.Localiser.ResourceString("RegularExpressionDecoder.NoRegex.Message"), 5, 5, false);
			}
			else
			{
				if (ScanToPDFInstance != null)
				{
					// Display the window
					ScanToPDF.Plugin.RegexDecoder.Expression expression = new ScanToPDF.Plugin.RegexDecoder.Expression(ScanToPDFInstance.Localiser, Text);
					expression.Parse();
					// Create the floating window explaing REGEX
					ShowRegexExplanationWindow(true);
					regexExplanationFloatingWindow.SetData(ScanToPDFInstance.VallatorProductName, expression);
					regexExplanationFloatingWindow.Visible = true;
				}
			}
		}

		/// <summary>
		/// With true, ensures that a usable window exists and replaces one that has been disposed.
		/// With false, disposes the current window. The field keeps pointing at a disposed window,
		/// so the IsDisposed test is what triggers re-creation.
		/// </summary>
		private void ShowRegexExplanationWindow(bool flag)
		{
			if (flag)
			{
				if ((regexExplanationFloatingWindow == null) || regexExplanationFloatingWindow.IsDisposed)
				{
					regexExplanationFloatingWindow = CreateFloatingWindow();
				}
			}
			else
			{
				if ((regexExplanationFloatingWindow != null) && !regexExplanationFloatingWindow.IsDisposed)
				{
					regexExplanationFloatingWindow.Dispose();
				}
			}
		}
		/// <summary>
		/// Creates the window hidden at (15, 15) and attaches it to the UI's top-left floating
		/// area; the FormClosed handler detaches it again.
		/// </summary>
		private RegexExplanation CreateFloatingWindow()
		{
			// create floating window
			RegexExplanation fltWindow = new RegexExplanation();
			fltWindow.Visible = false;
			fltWindow.FormClosed += (sender, e) => { ScanToPDFInstance.ScanToPDFUI.DetachFloatingObject(fltWindow); };
			fltWindow.Location = new Point(15, 15);
			ScanToPDFInstance.ScanToPDFUI.AttachFloatingObject(fltWindow, UIClientArea.FlostingWinTopLeft);
			return fltWindow;
		} //CreateFloatingWindow
	}

	/// <summary>
	/// Single-line regex box with help handling.
	/// </summary>
	public class RegularExpressionEditBox : RegularExpressionBoxBase
	{
		public RegularExpressionEditBox() : base (false, true)
		{
		}

		public RegularExpressionEditBox(IContainer container) : base(container, false, true)
		{
		}
	}

	/// <summary>
	/// Multi-line regex box without help handling, so it never opens an explanation window.
	/// </summary>
	public class RegularExpressionPropertyEditBox : RegularExpressionBoxBase
	{
		public RegularExpressionPropertyEditBox() : base(true, false)
		{
		}

		public RegularExpressionPropertyEditBox(IContainer container) : base(container, true, false)
		{
		}
	}


	/// <summary>
	/// Multi-line regex box with help handling.
	/// </summary>
	public class RegularExpressionMultilineEditBox : RegularExpressionBoxBase
	{
		public RegularExpressionMultilineEditBox() : base(true, true)
		{
		}

		public RegularExpressionMultilineEditBox(IContainer container) : base(container, true, true)
		{
		}
	}
	/// <summary>
	/// C# expression editor whose lexer and completion come from the ScanToPDFSyntaxParser fetched
	/// in Initialise. Initialise must be called before completion is requested, because
	/// GetGlobalProvider uses the parser field set there.
	/// </summary>
	public abstract class ScanToPDFSyntaxEditBoxBase : EditBoxBase
    {
		private ScanToPDFSyntaxParser scanToPDFSyntaxParser = null;
		private ScanToPDFSyntaxParser csParser = null;

        public ScanToPDFSyntaxEditBoxBase(bool multiLineMode = false) : base(multiLineMode)
        {
			CommonConstructor(multiLineMode);
		}

        public ScanToPDFSyntaxEditBoxBase(IContainer container, bool multiLineMode = false) : base(container, multiLineMode)
        {
			CommonConstructor(multiLineMode);
		}

        private void CommonConstructor(bool multiLineMode = false)
        {
			BorderStyle = QWhale.Common.EditBorderStyle.FlatRectangle;
			NeedCodeCompletion += VallatorSyntaxEdit_NeedCodeCompletion;
			// Only single line
			SetMultilineMode(multiLineMode);
		}

		/// <summary>
		/// Can be called again after construction to switch mode; single-line mode also removes
		/// scroll bars and gutter painting.
		/// </summary>
		public void SetMultilineMode(bool multiLineMode)
		{
			SingleLineMode = !multiLineMode;
			Gutter.Visible = multiLineMode;
            AcceptReturns = multiLineMode;
			AcceptTabs = multiLineMode;
			if (!multiLineMode)
			{
				Scrolling.ScrollBars = RichTextBoxScrollBars.None;
				Gutter.Options = QWhale.Editor.GutterOptions.None;
			}
			else
			{
				Gutter.Options = GutterOptions.PaintLineNumbers | GutterOptions.PaintLinesOnGutter;
			}
		}

		#region Intellisense methods from VallatorSyntaxEdit

		/// <summary>
		/// Typing '{', or a user-invoked completion with no key character, replaces the provider
		/// with the list from GetGlobalProvider and forces it to show, or clears the provider when
		/// that list is empty. For AddChar and User completions, whichever provider results is then
		/// filtered.
		/// </summary>
		private void VallatorSyntaxEdit_NeedCodeCompletion(object sender, CodeCompletionArgs e)
		{
			if (e.CompletionType == CodeCompletionType.AddChar && e.KeyChar == '{')
			{
				QWhale.Syntax.CodeCompletion.ICodeCompletionProvider globalProvider = GetGlobalProvider(e);
				if (globalProvider != null && globalProvider.Count > 0)
				{
					e.Provider = globalProvider;
					e.NeedShow = true;
				}
				else
				{
					e.Provider = null;
				}
			}
			else if (e.CompletionType == CodeCompletionType.User && e.KeyChar == (Char)0)
			{
				QWhale.Syntax.CodeCompletion.ICodeCompletionProvider globalProvider = GetGlobalProvider(e);
				if (globalProvider != null && globalProvider.Count > 0)
				{
					e.Provider = globalProvider;
					e.NeedShow = true;
				}
				else
				{
					e.Provider = null;
				}
			}

			if ((e.CompletionType == CodeCompletionType.AddChar) || (e.CompletionType == CodeCompletionType.User))
			{
				FilterListMembers(e.Provider);
			}
		}
		#endregion
		/// <summary>
		/// Fetches the parser held by the UI as its SyntaxHighlighterParser element; the cast
		/// requires that element to be a ScanToPDFSyntaxParser. The parser's plug-in and
		/// dynamic-variable declarations are refreshed before it becomes this box's lexer. Each
		/// call registers the static declarations again.
		/// </summary>
		public void Initialise(IScanToPDF scanToPDFInstance)
		{
			base.Initialise(scanToPDFInstance);

			scanToPDFSyntaxParser = (ScanToPDFSyntaxParser)ScanToPDFInstance.ScanToPDFUI.GetUIElement(UIElement.SyntaxHighlighterParser);

			scanToPDFSyntaxParser.ActualiseStaticDeclarations();
			scanToPDFSyntaxParser.ActualiseDynamicDeclarations();
			Lexer = scanToPDFSyntaxParser;
		}
		/// <summary>
		/// Builds fresh CodeCompletionArgs with the caller's positions and lexer and asks the
		/// parser for completion on empty text at (0, 0). The resulting list therefore does not
		/// depend on the text around the caret, and the caller's args are left unchanged.
		/// </summary>
		private QWhale.Syntax.CodeCompletion.ICodeCompletionProvider GetGlobalProvider(CodeCompletionArgs e)
        {
			CodeCompletionArgs ei = new CodeCompletionArgs();
			ei.CompletionType = e.CompletionType;
			ei.DisplayPosition = e.DisplayPosition;
			ei.EndPosition = e.EndPosition;
			ei.StartPosition = e.StartPosition;
			ei.Lexer = e.Lexer;
			scanToPDFSyntaxParser.CodeCompletion("", new short[0], new Point(0, 0), ei);
			return ei.Provider;
		}

		private void FilterListMembers(QWhale.Syntax.CodeCompletion.ICodeCompletionProvider provider)
		{
			// Remove these unwanted ones: System, ScanToPDFSyntax, Syntax, EvaluateExpressionMethod
			if (provider != null && provider is QWhale.Syntax.CodeCompletion.IListMembers)
			{
				QWhale.Syntax.CodeCompletion.IListMembers ProviderList = (QWhale.Syntax.CodeCompletion.IListMembers)provider;
				// Walks backwards so that RemoveAt does not shift entries still to be checked;
				// names are compared exactly and case-sensitively.
				for (int i = ProviderList.Count - 1; i >= 0; i--)
				{
					string Value = ProviderList[i].Name;
					if (Value == "System" || Value == "ScanToPDFSyntax"  || Value == "Syntax"  || Value == "EvaluateExpressionMethod") 
					{
						ProviderList.RemoveAt(i);
					}
				}
			}
		}
	}

	/// <summary>
	/// Single-line C# value editor.
	/// </summary>
	public class ValueEditBox : ScanToPDFSyntaxEditBoxBase
	{
		public ValueEditBox() : base(false)
        {
		}

		public ValueEditBox(IContainer container) : base(container, false)
		{
		}
	}

	/// <summary>
	/// Multi-line editor that uses the library's XmlParser for highlighting.
	/// </summary>
	public class XmlEditBox : EditBoxBase
    {
		public XmlEditBox() : base(true, new QWhale.Syntax.XmlParser())
		{
		}

		public XmlEditBox(IContainer container) : base(container, true, new QWhale.Syntax.XmlParser())
		{
		}
	}
}
