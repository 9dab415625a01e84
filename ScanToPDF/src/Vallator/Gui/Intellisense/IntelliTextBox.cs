/*
 * Shows a pop-up suggestion list when an opening brace is typed, and inserts the chosen word.
 * OnKeyPress raises PopulateList with the word before the caret. If the handler returns items,
 * ShowAutoComplete fills the list, places it under the caret and adds it to the owning form.
 * OnKeyDown then builds up typed from letter and digit keys to preselect the first matching item,
 * and moves the selection with Up and Down. On Enter, Tab or Space it calls SelectItem to replace
 * the typed text. The typed and wordMatched fields carry this state between keystrokes, and a
 * closing brace, other non-letter keys or a mouse click hide the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Vallator.Gui.Intellisense
{

	public class IntelliTextBox : TextBox
	{
		// fields
		string typed = string.Empty;
		/// <summary>
		/// Created once and reused; it sits in the form's Controls only while shown and is removed
		/// again on hide.
		/// </summary>
		ListBox listBoxAutoComplete;

		/// <summary>
		/// True when the list selection should be inserted. It is set by a prefix match, an arrow
		/// key or a double-click, and cleared when typed matches no item. SelectItem does nothing
		/// while it is false.
		/// </summary>
		bool wordMatched;

		private const string STR_OpenSquiggly = "{";
		private const string STR_CloseSquiggly = "}";

		// events
		public event EventHandler<PopulateListEventArgs> PopulateList;

		// constructor
		public IntelliTextBox()
		{
			listBoxAutoComplete = new ListBox();
			listBoxAutoComplete.Width = 190;
			listBoxAutoComplete.Visible = false;

			listBoxAutoComplete.KeyDown += new KeyEventHandler(listBoxAutoComplete_KeyDown);
			listBoxAutoComplete.DoubleClick += new System.EventHandler(listBoxAutoComplete_DoubleClick);
			listBoxAutoComplete.SelectedIndexChanged += new EventHandler(listBoxAutoComplete_SelectedIndexChanged);
		}

		// overridden methods
		// if we implement the Dispose method of a control, it’s mandatory to always call its base class Dispose method 
		// at the end of the override of the method otherwise memory will leak.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Release the managed resources you added in
				// this derived class here.
				listBoxAutoComplete.Dispose();
			}

			base.Dispose(disposing);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			char openSquiggly = STR_OpenSquiggly.ToCharArray()[0];
			char closeSquiggly = STR_CloseSquiggly.ToCharArray()[0];

			if (e.KeyChar == openSquiggly)
			{
				if (PopulateList != null)
				{
					// The brace has not been added to Text yet because base.OnKeyPress runs
					// afterwards, so the handler gets the word just before it.
					PopulateListEventArgs args = new PopulateListEventArgs(GetLastWord());
					PopulateList(this, args);

					// A cancel, or empty or null Items, shows nothing; Sorted sorts with the
					// default string comparer before display.
					if ((args.Cancel == false) && (args.HasItems))
					{
						if (args.Sorted)
						{
							args.Items.Sort();
						}

						ShowAutoComplete(args.Items.ToArray());
					}
				}
			}
			else if (e.KeyChar == closeSquiggly)
			{
				HideAutoComplete();
			}

			base.OnKeyPress(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// what's the character before the current position?
			int pos = this.SelectionStart;
			string lastChar = string.Empty;

			if (pos > 0)
			{
				// OnKeyDown runs before the key edits the text, so for Backspace this is the
				// character about to be deleted.
				lastChar = this.Text.Substring(pos - 1, 1);
			}

			int keyCode = e.KeyValue;

			if (e.KeyCode == Keys.Back)
			{
				if (typed.Length > 0)
				{
					typed = typed.Substring(0, typed.Length - 1);
				}

				// just deleted any opening squiggly
				if (lastChar == STR_OpenSquiggly)
				{
					HideAutoComplete();
				}
			}
			else if (e.KeyCode == Keys.Up)
			{
				// if autocomplete list is visible move up one item
				if (listBoxAutoComplete.Visible == true)
				{
					this.wordMatched = true;

					// The selection stops at the first item rather than wrapping; Handled keeps
					// the arrow from moving the caret.
					if (listBoxAutoComplete.SelectedIndex > 0)
					{
						listBoxAutoComplete.SelectedIndex -= 1;
					}

					e.Handled = true;
				}
			}
			else if (e.KeyCode == Keys.Down)
			{
				// if autocomplete list is visible move down one item
				if (listBoxAutoComplete.Visible == true)
				{
					this.wordMatched = true;

					if (listBoxAutoComplete.SelectedIndex < listBoxAutoComplete.Items.Count - 1)
					{
						listBoxAutoComplete.SelectedIndex += 1;
					}

					e.Handled = true;
				}
			}
			else if (e.KeyCode == Keys.ShiftKey)
			{
				// Shift alone leaves the list and the typed string as they are
			}
			else if ((keyCode < 48) ||
				((keyCode >= 58) && (keyCode <= 64)) ||
				(keyCode >= 91))
			{
				// Key codes outside 48-57 and 65-90 land here, for example Return 13, Tab
				// 9 and Space 32. With the list open, those three insert the selection, and every
				// key in this branch hides the list.
				if (listBoxAutoComplete.Visible == true)
				{
					if ((e.KeyCode == Keys.Return) ||
						(e.KeyCode == Keys.Tab) ||
						(e.KeyCode == Keys.Space))
					{
						SelectItem();

						typed = string.Empty;
						this.wordMatched = false;
						e.Handled = true;
					}

					HideAutoComplete();
				}
			}
			else if (listBoxAutoComplete.Visible == true)
			{
				// add last typed key to the typed string and select the word in the
				// autocomplete list closet to this string
				char chTyped = (char) e.KeyValue;
				// The key code is cast straight to a char, so letters arrive upper-case; the match
				// below lower-cases both sides.
				typed += chTyped.ToString();

				this.wordMatched = false;

				pos = 0;

				// The first item whose text starts with typed wins; for example, typed "NA"
				// against "Date", "Name" selects index 1. If nothing matches, the old selection
				// stays but will not be inserted.
				while ((pos < listBoxAutoComplete.Items.Count))
				{
					if (listBoxAutoComplete.Items[pos].ToString().ToLower().StartsWith(typed.ToLower()))
					{
						this.wordMatched = true;
						listBoxAutoComplete.SelectedIndex = pos;
						break;
					}
					pos += 1;
				}
			}
			else
			{
				// some non-significant character - just reset the typed string
				typed = string.Empty;
			}

			base.OnKeyDown(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Call HideAutoComplete on any mouse click in the text box.  This will close
			// the list box if it is visible.
			HideAutoComplete();

			base.OnMouseDown(e);
		}

		private void listBoxAutoComplete_KeyDown(object sender, KeyEventArgs e)
		{
			// Returns focus to the text box so the following keys are handled by OnKeyDown rather
			// than the list.
			this.Focus();
		}

		private void listBoxAutoComplete_DoubleClick(object sender, EventArgs e)
		{
			if (listBoxAutoComplete.SelectedItems.Count == 1)
			{
				// Forced true so the clicked item is inserted even if no typed prefix matched,
				// then reset afterwards.
				this.wordMatched = true;
				SelectItem();
				HideAutoComplete();
				this.Focus();
				typed = string.Empty;
				this.wordMatched = false;
			}
		}

		private void listBoxAutoComplete_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.Focus();
		}

		private void textBoxTooltip_Enter(object sender, EventArgs e)
		{
			this.Focus();
		}

		// this method retreives the last word typed before the caret
		private string GetLastWord()
		{
			string revtopicalWord = "";
			int pos = this.SelectionStart;

			if (pos > 1)
			{
				char lastChar = '\0';

				// Walks back from the caret until a space, a newline or the start. The stop
				// character is collected too and removed by Trim. For "my name" with the caret at
				// 7, it collects "eman ", which reverses to " name" and trims to "name". A caret
				// at 0 or 1 gives an empty string.
				while ((lastChar != ' ') && (lastChar != '\n') && (pos > 0))
				{
					pos -= 1;
					lastChar = this.Text.Substring(pos, 1)[0];
					// reading a character in reverse scans end to beginning by appending end to our result string
					revtopicalWord += lastChar;
				}

				// then simply reverse the string by Array.Reverse
				char[] revChars = revtopicalWord.ToCharArray();
				Array.Reverse(revChars);
				revtopicalWord = new string(revChars);
			}

			return revtopicalWord.Trim();
		}

		private void SelectItem()
		{   
			// validate
			if (this.wordMatched && listBoxAutoComplete.SelectedItem != null)
			{
				// eg case1
				// this = "abc"
				// typed = "" - ie we have just typed a character

				// eg case2
				// this = "abcq"
				// typed = "q" - ie we are typing
				int SelectionStart = this.SelectionStart;
				// The replaced range spans the typed.Length characters before the caret, with
				// end clamped to the text length. For Text "{ab", caret 3 and typed "AB", start is
				// 1 and end is 3. So "ab" is replaced by the item, and the caret
				// moves after it.
				int start = this.SelectionStart - typed.Length;
				int end = this.SelectionStart;

				if (end >= this.Text.Length)
				{
					end = this.Text.Length;
				}

				// the text before the tooltip
				string prefix = this.Text.Substring(0, start);
				// the item selected
				string vartoSelect = listBoxAutoComplete.SelectedItem.ToString();
				// the text after the caret
				string postfix = this.Text.Substring(end, this.Text.Length - end);
				this.Text = prefix + vartoSelect + postfix;
				this.SelectionStart = prefix.Length + vartoSelect.Length;
			}
		}

		private void ShowAutoComplete(string[] items) 
		{
			listBoxAutoComplete.Items.Clear();
			listBoxAutoComplete.Items.AddRange(items);

			// The position is in form coordinates because the list is added to the form's own
			// Controls, not to this box's parent.
			listBoxAutoComplete.Location = GetPoint();
			listBoxAutoComplete.BringToFront();

			listBoxAutoComplete.Visible = true;
			this.FindForm().Controls.Add(listBoxAutoComplete);
			listBoxAutoComplete.BringToFront();

			listBoxAutoComplete.Show();
		}

		private void HideAutoComplete()
		{
			listBoxAutoComplete.Hide();
			// Called on many keys even while the list is hidden; the next ShowAutoComplete adds
			// the list back.
			this.FindForm().Controls.Remove(listBoxAutoComplete);
		}

		private Point GetPoint()
		{
			SizeF size;
			using (Graphics g = Graphics.FromHwnd(this.Handle))
			{
				// The size of the text up to the caret, added to the box's form position, places the
				// list; 10 more pixels drop it below the line. For a box at (20,40) with text
				// measuring 60 by 13, the result is (80,63).
				size = g.MeasureString(this.Text.Substring(0, this.SelectionStart), this.Font);
			}
			Point point = GetPositionInForm(this);
			return new Point(point.X + (int) size.Width, point.Y + (int) size.Height + 10);
		}

		private Point GetPositionInForm(Control ctrl)
		{
			Point pt = ctrl.Location;

			// Adds each parent's Location up to the first Form, giving the position in that form's
			// client area.
			for (Control objTempControl = ctrl.Parent; !(objTempControl is Form); objTempControl = objTempControl.Parent)
			{
				pt.Offset(objTempControl.Location.X, objTempControl.Location.Y);
			}

			return pt;
		}
	}

	public class PopulateListEventArgs : EventArgs
	{
		// properties
		public bool Cancel
		{
			get;
			set;
		}

		public string TopicalWord
		{
			get;
			private set;
		}

		public List<string> Items
		{
			get;
			set;
		}

		public bool Sorted
		{
			get;
			set;
		}

		public bool HasItems
		{
			get
			{
				// Null and empty both count as no items, so OnKeyPress then shows nothing.
				return (this.Items != null) && (this.Items.Count > 0);
			}
		}

		// constructor
		public PopulateListEventArgs(string topicalWord)
		{
			this.Cancel = false;
			this.TopicalWord = topicalWord;
			// Starts empty for the PopulateList handler to fill.
			this.Items = new List<string>();
			this.Sorted = false;

		}
	}
}
