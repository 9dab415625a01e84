using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Vallator.Core.Localisation;

namespace ScanToPDF.Plugin.RegexDecoder
{
    /// <summary>
    /// A regular expression decoded into the parts that the regex explanation window shows, with texts from the localiser.
    /// </summary>
    public class Expression
    {
        public ILocaliser Localiser { get; private set; }
        public string Text { get; private set; }

        public Expression(ILocaliser localiser, string text)
        {
            Localiser = localiser;
            Text = text;
        }

        /// <summary>
        /// The parts found by Parse, in order.
        /// </summary>
        public List<Element> Elements { get; private set; } = new List<Element>();

        /// <summary>
        /// Why .NET refuses the expression, or null when it is valid.
        /// </summary>
        public string Error { get; private set; }

        /// <summary>
        /// Splits the text into its parts (literals, escapes, classes, groups, quantifiers, anchors, alternation),
        /// each with a plain explanation.
        /// </summary>
        public void Parse()
        {
            Elements = new List<Element>();
            Error = null;
            string text = Text ?? string.Empty;
            try
            {
                new Regex(text);
            }
            catch (ArgumentException ex)
            {
                Error = ex.Message;
            }
            int level = 0;
            int groupNumber = 0;
            StringBuilder literal = new StringBuilder();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                int start = i;
                string key = null;
                object[] args = new object[0];
                if (c == '\\' && i + 1 < text.Length)
                {
                    i = ParseEscape(text, i, out key, out args);
                }
                else if (c == '[')
                {
                    int end = FindClassEnd(text, i);
                    i = end < 0 ? text.Length : end + 1;
                    bool negated = i - start > 1 && text[start + 1] == '^';
                    key = negated ? "NegatedCharacterClass" : "CharacterClass";
                    args = new object[] { text.Substring(start + (negated ? 2 : 1), Math.Max(0, i - start - (negated ? 3 : 2))) };
                }
                else if (c == '(')
                {
                    i = ParseGroupStart(text, i, ref groupNumber, out key, out args);
                    if (key != "Comment" && key != "Options")
                    {
                        AddLiteral(literal, level);
                        Elements.Add(new Element(text.Substring(start, i - start), Describe(key, args), level));
                        level++;
                        continue;
                    }
                }
                else if (c == ')')
                {
                    i++;
                    AddLiteral(literal, level);
                    level = Math.Max(0, level - 1);
                    Elements.Add(new Element(")", Describe("GroupEnd"), level));
                    continue;
                }
                else if (c == '*' || c == '+' || c == '?' || c == '{' && IsRepetition(text, i))
                {
                    i = ParseQuantifier(text, i, out key, out args);
                }
                else if (c == '|')
                {
                    i++;
                    key = "Alternation";
                }
                else if (c == '^')
                {
                    i++;
                    key = "StartOfLine";
                }
                else if (c == '$')
                {
                    i++;
                    key = "EndOfLine";
                }
                else if (c == '.')
                {
                    i++;
                    key = "AnyCharacter";
                }
                else
                {
                    literal.Append(c);
                    i++;
                    continue;
                }
                AddLiteral(literal, level);
                Elements.Add(new Element(text.Substring(start, i - start), Describe(key, args), level));
            }
            AddLiteral(literal, level);
            if (Error != null)
                Elements.Add(new Element(string.Empty, Describe("Invalid", Error), 0));
        }

        private string Describe(string key, params object[] args)
        {
            string resourceKey = "RegularExpressionDecoder." + key;
            return Localiser != null ? Localiser.ResourceString(resourceKey, args) : resourceKey;
        }

        private void AddLiteral(StringBuilder literal, int level)
        {
            if (literal.Length == 0)
                return;
            Elements.Add(new Element(literal.ToString(), Describe("Literal", literal.ToString()), level));
            literal.Length = 0;
        }

        private int ParseEscape(string text, int i, out string key, out object[] args)
        {
            char e = text[i + 1];
            args = new object[] { e };
            int next = i + 2;
            switch (e)
            {
                case 'd': key = "Digit"; break;
                case 'D': key = "NonDigit"; break;
                case 'w': key = "WordCharacter"; break;
                case 'W': key = "NonWordCharacter"; break;
                case 's': key = "WhiteSpace"; break;
                case 'S': key = "NonWhiteSpace"; break;
                case 'b': key = "WordBoundary"; break;
                case 'B': key = "NonWordBoundary"; break;
                case 'A': key = "StartOfText"; break;
                case 'z':
                case 'Z': key = "EndOfText"; break;
                case 'G': key = "ContiguousMatch"; break;
                case 'n': key = "NewLine"; break;
                case 'r': key = "CarriageReturn"; break;
                case 't': key = "Tab"; break;
                case 'k':
                    {
                        int close = next < text.Length && (text[next] == '<' || text[next] == '\'') ? text.IndexOf(text[next] == '<' ? '>' : '\'', next + 1) : -1;
                        if (close > 0)
                        {
                            args = new object[] { text.Substring(next + 1, close - next - 1) };
                            next = close + 1;
                        }
                        key = "BackReference";
                        break;
                    }
                case 'p':
                case 'P':
                    {
                        int close = next < text.Length && text[next] == '{' ? text.IndexOf('}', next) : -1;
                        if (close > 0)
                        {
                            args = new object[] { text.Substring(next + 1, close - next - 1) };
                            next = close + 1;
                        }
                        key = e == 'p' ? "UnicodeCategory" : "NonUnicodeCategory";
                        break;
                    }
                case 'x':
                case 'u':
                    {
                        int length = e == 'x' ? 2 : 4;
                        int end = next;
                        while (end < text.Length && end - next < length && Uri.IsHexDigit(text[end]))
                            end++;
                        args = new object[] { text.Substring(next, end - next) };
                        next = end;
                        key = "HexCharacter";
                        break;
                    }
                default:
                    if (char.IsDigit(e))
                    {
                        int end = next;
                        while (end < text.Length && char.IsDigit(text[end]))
                            end++;
                        args = new object[] { text.Substring(i + 1, end - i - 1) };
                        next = end;
                        key = "BackReference";
                    }
                    else
                        key = "EscapedCharacter";
                    break;
            }
            return next;
        }

        private static int FindClassEnd(string text, int i)
        {
            int j = i + 1;
            if (j < text.Length && text[j] == '^')
                j++;
            if (j < text.Length && text[j] == ']')
                j++;
            for (; j < text.Length; j++)
            {
                if (text[j] == '\\')
                    j++;
                else if (text[j] == ']')
                    return j;
            }
            return -1;
        }

        private static bool IsRepetition(string text, int i)
        {
            return Regex.IsMatch(text.Substring(i), @"^\{\d+(,\d*)?\}");
        }

        private static int ParseQuantifier(string text, int i, out string key, out object[] args)
        {
            char c = text[i];
            int next = i + 1;
            args = new object[0];
            if (c == '*')
                key = "ZeroOrMore";
            else if (c == '+')
                key = "OneOrMore";
            else if (c == '?')
                key = "ZeroOrOne";
            else
            {
                Match m = Regex.Match(text.Substring(i), @"^\{(\d+)(,(\d*))?\}");
                next = i + m.Length;
                if (!m.Groups[2].Success)
                {
                    key = "Exactly";
                    args = new object[] { m.Groups[1].Value };
                }
                else if (m.Groups[3].Length == 0)
                {
                    key = "AtLeast";
                    args = new object[] { m.Groups[1].Value };
                }
                else
                {
                    key = "Between";
                    args = new object[] { m.Groups[1].Value, m.Groups[3].Value };
                }
            }
            if (next < text.Length && text[next] == '?')
            {
                next++;
                key += "Lazy";
            }
            return next;
        }

        private static int ParseGroupStart(string text, int i, ref int groupNumber, out string key, out object[] args)
        {
            args = new object[0];
            string rest = text.Substring(i);
            Match named = Regex.Match(rest, @"^\(\?(<([A-Za-z_][A-Za-z0-9_]*)>|'([A-Za-z_][A-Za-z0-9_]*)')");
            if (named.Success)
            {
                key = "NamedGroup";
                args = new object[] { named.Groups[2].Success && named.Groups[2].Length > 0 ? named.Groups[2].Value : named.Groups[3].Value };
                return i + named.Length;
            }
            if (rest.StartsWith("(?#"))
            {
                int close = text.IndexOf(')', i);
                key = "Comment";
                return close < 0 ? text.Length : close + 1;
            }
            string[][] kinds =
            {
                new[] { "(?:", "NonCapturingGroup" }, new[] { "(?=", "PositiveLookahead" }, new[] { "(?!", "NegativeLookahead" },
                new[] { "(?<=", "PositiveLookbehind" }, new[] { "(?<!", "NegativeLookbehind" }, new[] { "(?>", "AtomicGroup" },
            };
            foreach (string[] kind in kinds)
            {
                if (rest.StartsWith(kind[0]))
                {
                    key = kind[1];
                    return i + kind[0].Length;
                }
            }
            Match options = Regex.Match(rest, @"^\(\?([imnsx]*(-[imnsx]+)?)(\)|:)");
            if (options.Success && options.Groups[1].Length > 0)
            {
                args = new object[] { options.Groups[1].Value };
                if (options.Groups[3].Value == ")")
                {
                    key = "Options";
                    return i + options.Length;
                }
                key = "OptionsGroup";
                return i + options.Length;
            }
            groupNumber++;
            key = "CapturingGroup";
            args = new object[] { groupNumber };
            return i + 1;
        }
    }
}
