// Stand-in for QWhale.Editor.SyntaxEdit of the commercial Quantum Whale Editor.NET (QWhale): a plain text box
// with the members that the edit boxes use. A parser set as Lexer with AutoUpdate reads the text whenever it
// changes; Ctrl+Space or one of the parser's completion characters raises NeedCodeCompletion and shows the
// names offered in a list under the caret, the chosen one replacing the word before the caret. The typing stays
// with the box: while the list shows, it keeps the names that begin with the word typed (and closes when none
// does); Up and Down choose, Enter (or a click) takes the name, Escape closes the list.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QWhale.Common;
using QWhale.Syntax;
using QWhale.Syntax.CodeCompletion;
using QWhale.Syntax.Lexer;

namespace QWhale.Editor
{
    public class SyntaxEdit : TextBox
    {
        private readonly ToolTip codeToolTip = new ToolTip();
        private readonly ListBox memberList = new ListBox { Visible = false, TabStop = false, Width = 220 };
        private readonly List<string> memberNames = new List<string>();
        private Point memberStart;
        private EditBorderStyle borderStyle = EditBorderStyle.Fixed3D;
        private ILexer lexer;
        private bool codeToolTipShown;

        public SyntaxEdit()
        {
            Multiline = true;
            WordWrap = false;
            AcceptsReturn = true;
            AcceptsTab = true;
            Gutter = new Gutter();
            Scrolling = new Scrolling(this);
            Scrolling.ScrollBars = RichTextBoxScrollBars.Both;
            memberList.MouseClick += (sender, e) => TakeMember();
        }

        public SyntaxEdit(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public event CodeCompletionEvent NeedCodeCompletion;

        public Gutter Gutter { get; }
        public Scrolling Scrolling { get; }
        public bool SearchGlobal { get; set; }

        public ILexer Lexer
        {
            get { return lexer; }
            set
            {
                lexer = value;
                UpdateParser();
            }
        }

        public new EditBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                switch (value)
                {
                    case EditBorderStyle.None:
                        base.BorderStyle = System.Windows.Forms.BorderStyle.None;
                        break;
                    case EditBorderStyle.Fixed3D:
                    case EditBorderStyle.Flat3D:
                    case EditBorderStyle.FixedPane:
                    case EditBorderStyle.RaisedThin:
                        base.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                        break;
                    default:
                        base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                        break;
                }
            }
        }

        public bool SingleLineMode
        {
            get { return !Multiline; }
            set { Multiline = !value; }
        }

        public bool AcceptReturns
        {
            get { return AcceptsReturn; }
            set { AcceptsReturn = value; }
        }

        public bool AcceptTabs
        {
            get { return AcceptsTab; }
            set { AcceptsTab = value; }
        }

        // Shows text at (x, y) in the box: for 5 seconds when autoHide, else until the next key.
        public void DoCodeToolTip(string text, int x, int y, bool autoHide)
        {
            if (autoHide)
                codeToolTip.Show(text, this, x, y, 5000);
            else
                codeToolTip.Show(text, this, x, y);
            codeToolTipShown = !autoHide;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            UpdateParser();
            if (memberList.Visible)
                FilterMembers();
            base.OnTextChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (codeToolTipShown)
            {
                codeToolTip.Hide(this);
                codeToolTipShown = false;
            }
            if (memberList.Visible && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape))
            {
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                    memberList.SelectedIndex = Math.Max(0, Math.Min(memberList.Items.Count - 1, memberList.SelectedIndex + (e.KeyCode == Keys.Up ? -1 : 1)));
                else if (e.KeyCode == Keys.Enter)
                    TakeMember();
                else
                    HideMembers();
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
            base.OnKeyDown(e);
            if (!e.Handled && e.Control && e.KeyCode == Keys.Space)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                RequestCodeCompletion(CodeCompletionType.User, '\0');
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && lexer is SyntaxParser parser && parser.CodeCompletionChars != null
                && Array.IndexOf(parser.CodeCompletionChars, e.KeyChar) >= 0)
            {
                // after the character is in the text
                char keyChar = e.KeyChar;
                BeginInvoke((Action)(() => RequestCodeCompletion(CodeCompletionType.AddChar, keyChar)));
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (IsHandleCreated)
                BeginInvoke((Action)(() =>
                {
                    if (!memberList.Focused)
                        HideMembers();
                }));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                codeToolTip.Dispose();
                memberList.Dispose();
            }
            base.Dispose(disposing);
        }

        private void UpdateParser()
        {
            if (lexer is SyntaxParser parser && (parser.Options & SyntaxOptions.AutoUpdate) != 0)
            {
                if (parser.Strings == null)
                    parser.Strings = new StringList();
                parser.Strings.Text = Text;
                parser.ReparseText();
            }
        }

        // Column and line of a character index, counted in Text ("\r\n", "\n" or "\r" end a line).
        private Point PositionFromIndex(int index)
        {
            string text = Text;
            int line = 0, lineStart = 0;
            for (int i = 0; i < index && i < text.Length; i++)
            {
                if (text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    i++;
                if (text[i] == '\n' || text[i] == '\r')
                {
                    line++;
                    lineStart = i + 1;
                }
            }
            return new Point(Math.Min(index, text.Length) - lineStart, line);
        }

        private int IndexFromPosition(Point position)
        {
            string text = Text;
            int index = 0;
            for (int line = 0; line < position.Y; line++)
            {
                while (index < text.Length && text[index] != '\n' && text[index] != '\r')
                    index++;
                if (index >= text.Length)
                    return -1;
                index += text[index] == '\r' && index + 1 < text.Length && text[index + 1] == '\n' ? 2 : 1;
            }
            return index + position.X;
        }

        private void RequestCodeCompletion(CodeCompletionType type, char keyChar)
        {
            Point position = PositionFromIndex(SelectionStart);
            int lineStart = IndexFromPosition(new Point(0, position.Y));
            string lineText = Text.Substring(lineStart, position.X);
            Point display = GetPositionFromCharIndex(Math.Max(0, Math.Min(SelectionStart, TextLength - 1)));
            CodeCompletionArgs args = new CodeCompletionArgs
            {
                CompletionType = type,
                KeyChar = keyChar,
                Lexer = lexer,
                StartPosition = position,
                EndPosition = position,
                DisplayPosition = new Point(display.X, display.Y + Font.Height)
            };
            if (lexer is SyntaxParser parser && (parser.Options & SyntaxOptions.Completion) != 0)
            {
                UpdateParser();
                parser.CodeCompletion(lineText, null, position, args);
                args.NeedShow = args.Provider != null && args.Provider.Count > 0;
            }
            NeedCodeCompletion?.Invoke(this, args);
            if (args.NeedShow && args.Provider is IListMembers list && list.Count > 0)
                ShowMembers(list, args.StartPosition, args.EndPosition, args.DisplayPosition);
        }

        private void ShowMembers(IListMembers list, Point start, Point end, Point display)
        {
            Form form = FindForm();
            if (form == null)
                return;
            memberNames.Clear();
            for (int i = 0; i < list.Count; i++)
                memberNames.Add(list[i].Name);
            memberNames.Sort(StringComparer.OrdinalIgnoreCase);
            memberStart = start;
            if (memberList.Parent != form)
                form.Controls.Add(memberList);
            memberList.Location = form.PointToClient(PointToScreen(display));
            memberList.Height = memberList.ItemHeight * 8 + 4;
            memberList.BringToFront();
            memberList.Visible = true;
            FilterMembers();
        }

        // Keeps the names that begin with what was typed since the list opened; closes the list when none does.
        private void FilterMembers()
        {
            int from = IndexFromPosition(memberStart);
            string typed = from >= 0 && from <= SelectionStart ? Text.Substring(from, SelectionStart - from) : null;
            List<string> names = typed == null ? new List<string>()
                : memberNames.FindAll(n => n.StartsWith(typed, StringComparison.OrdinalIgnoreCase));
            if (names.Count == 0)
            {
                HideMembers();
                return;
            }
            memberList.BeginUpdate();
            memberList.Items.Clear();
            memberList.Items.AddRange(names.ToArray());
            memberList.SelectedIndex = 0;
            memberList.EndUpdate();
        }

        private void TakeMember()
        {
            string name = memberList.SelectedItem as string;
            HideMembers();
            if (name != null)
                InsertMember(name, memberStart, PositionFromIndex(SelectionStart));
        }

        private void HideMembers()
        {
            memberList.Visible = false;
        }

        private void InsertMember(string name, Point start, Point end)
        {
            int from = IndexFromPosition(start);
            int to = IndexFromPosition(end);
            if (start.X < 0 || from < 0 || to < from || to > TextLength)
                return;
            Select(from, to - from);
            SelectedText = name;
            Focus();
        }
    }
}
