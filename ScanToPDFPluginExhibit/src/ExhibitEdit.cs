/*
 * Edits the parts of an exhibit name (job reference, prefix, suffix, two counters, which counter
 * advances, and a format chosen from a list) and shows the resulting name as a preview. Every
 * input control feeds one handler, which rebuilds the preview through FormatVars and then raises
 * ValueChanged, so subscribers always see an up-to-date preview. FormatVars passes the selected
 * format to an expression parser taken from ScanToPDFInstance, along with Document, Page and six
 * named variables built from the controls. ScanToPDFInstance must be set before a non-empty format
 * can be selected, because FormatVars calls into it whenever one is. BackupValues and
 * RestoreValues hold a snapshot in private fields, and MirrorValuesFrom copies state and the
 * format list from another instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Vallator.Core.Localisation;
using Vallator.Parsers;

using ScanToPDF;
using ScanToPDF.UI;


namespace ScanToPDF.Plugin.Exhibit
{
    public partial class ExhibitEdit : UserControl
    {
        /// <summary>
        /// Supplies the expression parser used by FormatVars; nothing in this control checks it for
        /// null.
        /// </summary>
        private IScanToPDF _ScanToPDFInstance;
        public IScanToPDF ScanToPDFInstance
        {
            get { return _ScanToPDFInstance; }
            set { _ScanToPDFInstance = value; }
        }

        /// <summary>
        /// Handed to the parser as contextual document and page each time a name is formatted.
        /// </summary>
        public ScanToPDFDocument Document;
        public ScanToPDFPage Page;

        /// <summary>
        /// Snapshot written by BackupValues and read by RestoreValues; until a backup is taken, a
        /// restore applies these defaults: empty text, both counters at 1, counter 1 current, and
        /// an empty format pair.
        /// </summary>
        private string storeJobNumber = string.Empty;
        private string storePrefix = string.Empty;
        private string storeSuffix = string.Empty;
        private long storeCounter1 = 1;
        private long storeCounter2 = 1;
        private bool storeSecondCounterIsCurrentCounter = false;
        private KeyValuePair<string, string> storeIncrementFormat = new KeyValuePair<string,string>(string.Empty, string.Empty);

        /// <summary>
        /// Kept so that MirrorValuesFrom can reload the same items into another instance's combo
        /// box.
        /// </summary>
        private System.Collections.Generic.IDictionary<string, string> FormatList
        {
            get;
            set;
        }

        public event EventHandler ValueChanged;
        public event EventHandler DisposeEvent;

        public bool PreviewVisibleOnUI
        {
            get
            {
                return _PreviewVisibleOnUI;
            }
            set
            {
                _PreviewVisibleOnUI = value;
                previewCapLabel.Visible = _PreviewVisibleOnUI;
                previewLabel.Visible = _PreviewVisibleOnUI;
            }
        }
        private bool _PreviewVisibleOnUI = true;

        public bool Counter2Visible
        {
            get
            {
                return _Counter2Visible;
            }
            set
            {
                _Counter2Visible = value;
                counter2numericUpDown.Visible = _Counter2Visible;
                increment2RadioButton.Visible = _Counter2Visible;

                int colSpan = _Counter2Visible ? 1 : 2;

                tableLayoutPanel.SetColumnSpan(counter1numericUpDown, colSpan);
                tableLayoutPanel.SetColumnSpan(increment1RadioButton, colSpan);

                // With counter 2 hidden, the column weights become 25, 25, 1 and 25, so column 2
                // gets about 1/76 of the width and counter 1 spans it. 100 / 4 is integer
                // division, giving 25 when visible.
                float columnPercent = _Counter2Visible ? (100 / 4) : 1;

                tableLayoutPanel.ColumnStyles[2] = new ColumnStyle(SizeType.Percent, columnPercent);
            }
        }
        private bool _Counter2Visible = true;


        public ExhibitEdit()
        {
            // Handlers are attached only after InitializeComponent, so the designer's initial
            // values and Checked state do not trigger Changed.
            InitializeComponent();

            formatListComboBox.SelectedValueChanged += Changed;
            jobReferenceTextBox.TextChanged += Changed;
            prefixTextBox.TextChanged += Changed;
            suffixTextBox.TextChanged += Changed;
            counter1numericUpDown.ValueChanged += Changed;
            counter2numericUpDown.ValueChanged += Changed;
            increment1RadioButton.CheckedChanged += Changed;
            increment2RadioButton.CheckedChanged += Changed;
        }

        public void LoadLanguageDependentResources(ILocaliser localiser)
        {
            // With a null localiser the designer texts stay: "Job reference:" and "Format:", with
            // the other captions blank.
            if (localiser != null)
            {
                jobReferenceLabel.Text = localiser.ResourceString("Exhibit.JobReferenceLabel.Text");
                prefixLabel.Text = localiser.ResourceString("Exhibit.PrefixLabel.Text");
                increment1RadioButton.Text = localiser.ResourceString("Exhibit.Increment1RadioButton.Text");
                increment2RadioButton.Text = localiser.ResourceString("Exhibit.Increment2RadioButton.Text");
                suffixLabel.Text = localiser.ResourceString("Exhibit.SuffixLabel.Text");
                formatLabel.Text = localiser.ResourceString("Exhibit.FormatLabel.Text");
                // The caption label deliberately reads the PreviewLabel resource key, since
                // previewLabel itself holds the computed name.
                previewCapLabel.Text = localiser.ResourceString("Exhibit.PreviewLabel.Text");
            }
        }

        public void SetFormatListComboBox(IDictionary<string,string> fmtList)
        {
            // An empty dictionary is ignored, so the previous items and FormatList stay as they
            // were.
            if (fmtList.Count > 0)
            {
                this.FormatList = fmtList;
                WinformsHelper.LoadListControl(formatListComboBox, fmtList, null, true);
            }
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // DisposeEvent is raised only on explicit disposal and before the designer
                // components are released, so handlers can still read this control's values.
                if (DisposeEvent != null)
                {
                    DisposeEvent(this, new EventArgs());
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public void MirrorValuesFrom(ExhibitEdit srcExhibitEdit)
        {
            this.ScanToPDFInstance = srcExhibitEdit.ScanToPDFInstance;
            this.Document = srcExhibitEdit.Document;
            this.Page = srcExhibitEdit.Page;
            // Each setter that changes a control fires Changed, so ValueChanged can be raised
            // several times during one mirror.
            this.JobNumber = srcExhibitEdit.JobNumber;
            this.Prefix = srcExhibitEdit.Prefix;
            this.Suffix = srcExhibitEdit.Suffix;
            this.SetCounter(1, srcExhibitEdit.GetCounter(1));
            this.SetCounter(2, srcExhibitEdit.GetCounter(2));
            this.SecondCounterIsCurrentCounter = srcExhibitEdit.SecondCounterIsCurrentCounter;
            // This matches against the items this control already holds. The combo box is reloaded
            // below, and its final selection is copied by index, which lines up because both lists
            // come from the same FormatList.
            this.IncrementFormat = srcExhibitEdit.IncrementFormat;
            this.FormatList = srcExhibitEdit.FormatList;
            this.PreviewVisibleOnUI = srcExhibitEdit.PreviewVisibleOnUI;
            this.PreviewInBold = srcExhibitEdit.PreviewInBold;
            // Set after SecondCounterIsCurrentCounter; the source's getter already returns false
            // when its counter 2 is hidden.
            this.Counter2Visible = srcExhibitEdit.Counter2Visible;

            if ((srcExhibitEdit.formatListComboBox != null) && (this.formatListComboBox != null))
            {
                WinformsHelper.LoadListControl(this.formatListComboBox, this.FormatList, null, true);
                if (srcExhibitEdit.formatListComboBox.SelectedIndex > -1)
                {
                    this.formatListComboBox.SelectedIndex = srcExhibitEdit.formatListComboBox.SelectedIndex;
                }
            }
        }



        private void Changed(object sender, EventArgs e)
        {
            // The preview is updated before ValueChanged is raised, so handlers see the new name.
            // The sender passed on is the inner control, not this one.
            Preview = FormatVars(Prefix, GetCounter(1), GetCounter(2), Suffix);
            if (ValueChanged != null) ValueChanged(sender, e);
        }

        internal bool PreviewInBold
        {
            get { return previewLabel.Font.Bold; }
            set
            {
                // The font is replaced only when the weight actually changes, and the new font is
                // always 9.75 pt Microsoft Sans Serif, whatever the label used before.
                if (value != previewLabel.Font.Bold)
                {
                    System.Drawing.FontStyle fontStyle = value ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular;
                    previewLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, fontStyle,
                        System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                }
            }
        }

        internal string JobNumber
        {
            get { return jobReferenceTextBox.Text; }
            set { jobReferenceTextBox.Text = value; }

        }

        internal string Prefix
        {
            get { return prefixTextBox.Text; }
            set { prefixTextBox.Text = value; }
        }

        internal string Suffix
        {
            get { return suffixTextBox.Text; }
            set { suffixTextBox.Text = value; }
        }

        /// <summary>
        /// Index 1 or 2 selects a counter; any other index reads 0. The designer limits both
        /// controls to the range 1 to 999999.
        /// </summary>
        internal long GetCounter(int index)
        {
            if (index == 1) return (long)counter1numericUpDown.Value;
            if (index == 2) return (long)counter2numericUpDown.Value;
            return 0;
        }
        /// <summary>
        /// Indexes other than 1 or 2 are ignored. NumericUpDown rejects values outside its Minimum
        /// and Maximum with an exception.
        /// </summary>
        internal void SetCounter(int index, long value)
        {
            if (index == 1) counter1numericUpDown.Value = (decimal)value;
            if (index == 2) counter2numericUpDown.Value = (decimal)value;
        }

        internal string Preview
        {
            get { return previewLabel.Text; }
            set { previewLabel.Text = value; }
        }

        internal bool SecondCounterIsCurrentCounter
        {
            // Reports false whenever counter 2 is hidden, even if its radio button is still
            // checked.
            get { return this.Counter2Visible && increment2RadioButton.Checked; }
            set
            {
                // Both buttons are set explicitly, so the state does not depend on radio-group
                // auto-checking.
                increment1RadioButton.Checked = !value;
                increment2RadioButton.Checked = value;
            }
        }
        internal KeyValuePair<string, string> IncrementFormat
        {
            get
            {
                if ((formatListComboBox != null) && (formatListComboBox.Items.Count > 0))
                {
                    // The combo box items are KeyValuePair<string, string> entries, so the
                    // selected item is unboxed to that type.
                    return (KeyValuePair<string, string>)this.formatListComboBox.SelectedItem;
                }
                return new KeyValuePair<string, string>(string.Empty, string.Empty);
            }
            set
            {
                if (formatListComboBox != null)
                {
                    int i = -1;
                    // The scan goes through all items and the last pair matching both key and
                    // value wins; with no match the current selection is left unchanged.
                    for (int index = 0; index < formatListComboBox.Items.Count; index++)
                    {
                        KeyValuePair<string, string> option = (KeyValuePair<string, string>)formatListComboBox.Items[index];
                        if ((option.Key == value.Key) && (option.Value == value.Value))
                        {
                            i = index;
                        }
                    }
                    if (i > -1) formatListComboBox.SelectedIndex = i;
                }
            }
        }

        internal void SetCurrentFormat(string currentFormat)
        {
            if (formatListComboBox != null)
            {
                int i = -1;
                // Matching is on the pair's Value only. The last match wins, and with no match the
                // selection is left unchanged.
                for (int index = 0; index < formatListComboBox.Items.Count; index++)
                {
                    KeyValuePair<string, string> option = (KeyValuePair<string, string>)formatListComboBox.Items[index];
                    if (option.Value == currentFormat)
                    {
                        i = index;
                    }
                }
                if (i > -1) formatListComboBox.SelectedIndex = i;
            }
        }


        public string GetExhibitName()
        {
            // Uses the same path as the preview, so the result equals previewLabel's text after
            // the latest Changed.
            return FormatVars(Prefix, GetCounter(1), GetCounter(2), Suffix);
        }

        private string FormatVars(string prefix, long counter1, long counter2, string suffix)
        {
            string result = string.Empty;

            if (prefix == null) prefix = string.Empty;
            if (suffix == null) suffix = string.Empty;

            string currentParseFormat = string.Empty;
            if ((formatListComboBox != null) && (formatListComboBox.SelectedValue != null))
            {
                currentParseFormat = (string)formatListComboBox.SelectedValue;
            }

            // With no format selected, or an empty one, the name is empty and the parser is not
            // requested.
            if (string.IsNullOrEmpty(currentParseFormat)) return string.Empty;

            
            ExpressionParser parser = ScanToPDFInstance.GetExpressionParser(currentParseFormat);
            parser.ContextualDocument = this.Document;
            parser.ContextualPage = this.Page;

            // Sort out parse values.

            string alphaCounter1 = FormatCounterToAlpha(counter1);
            string alphaCounter2 = FormatCounterToAlpha(counter2);

            ScanToPDFVariable prefixVariable = new ScanToPDFVariable("Prefix", prefix);
            ScanToPDFVariable suffixVariable = new ScanToPDFVariable("Suffix", suffix);
            ScanToPDFVariable numCounter1 = new ScanToPDFVariable("Counter1", counter1);
            ScanToPDFVariable numCounter2 = new ScanToPDFVariable("Counter2", counter2);
            ScanToPDFVariable alphaCounter1Var = new ScanToPDFVariable("AlphaCounter1", alphaCounter1);
            ScanToPDFVariable alphaCounter2Var = new ScanToPDFVariable("AlphaCounter2", alphaCounter2);

            ScanToPDFVariableCollection exhibitVars = new ScanToPDFVariableCollection();
            exhibitVars.Add("Prefix", prefixVariable);
            exhibitVars.Add("Suffix", suffixVariable);
            exhibitVars.Add("Counter1", numCounter1);
            exhibitVars.Add("Counter2", numCounter2);
            exhibitVars.Add("AlphaCounter1", alphaCounter1Var);
            exhibitVars.Add("AlphaCounter2", alphaCounter2Var);

            parser.LocalVarCollectionList = new System.Collections.Generic.List<IScanToPDFValueCollection>()
            {exhibitVars};

            parser.LocalVarCollectionList = new System.Collections.Generic.List<IScanToPDFValueCollection>()
            {exhibitVars};
            
            // A failed parse yields an empty name rather than a partial result.
            if (parser.TryParseExpression(out result)) return result;
            return string.Empty;
        }

        private static readonly char[] Digits = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
        private const int ColumnBase = 26;
        /// <summary>
        /// 26^6 is 308,915,776, which is below Int32.MaxValue; 26^7 exceeds it, so seven letters
        /// fit any int.
        /// </summary>
        private const int DigitMax = 7; // ceil(log26(Int32.Max))
        /// <summary>
        /// Converts a positive number to spreadsheet-column letters with no zero digit: 1 becomes
        /// A, 26 becomes Z, 27 becomes AA, 52 becomes AZ and 53 becomes BA.
        /// </summary>
        public static string FormatCounterToAlpha(long number)
        {
            if (number <= 0L)
            {
                throw new IndexOutOfRangeException("index must be a positive number");
            }

            int index = (int)number;

            if (index <= ColumnBase)
            {
                return Digits[index - 1].ToString();
            }

            var sb = new StringBuilder().Append(' ', DigitMax);
            var current = index;
            var offset = DigitMax;
            while (current > 0)
            {
                // The pre-decrement makes the digits run 1 to 26 instead of 0 to 25. For 53: 52 %
                // 26 = 0 gives A, 52 / 26 = 2; then 1 % 26 = 1 gives B, 1 / 26 = 0; filled right
                // to left, the result is BA.
                sb[--offset] = Digits[--current % ColumnBase];
                current /= ColumnBase;
            }

            // Returns only the filled right-hand part of the seven-character buffer.
            return sb.ToString(offset, DigitMax - offset);
        }

        public void BackupValues()
        {
            storeJobNumber = this.JobNumber;
            storePrefix = this.Prefix;
            storeSuffix = this.Suffix;
            storeCounter1 = this.GetCounter(1);
            storeCounter2 = this.GetCounter(2);
            // The getter already folds in Counter2Visible, so a hidden counter 2 is stored as
            // counter 1 being current.
            storeSecondCounterIsCurrentCounter = this.SecondCounterIsCurrentCounter;
            storeIncrementFormat = this.IncrementFormat;
        }

        public void RestoreValues()
        {
            this.JobNumber = storeJobNumber;
            this.Prefix = storePrefix;
            this.Suffix = storeSuffix;
            this.SetCounter(1, storeCounter1);
            this.SetCounter(2, storeCounter2);
            this.SecondCounterIsCurrentCounter = storeSecondCounterIsCurrentCounter;
            // An empty stored pair usually matches no item, so the selection is kept. Each setter
            // above can fire Changed and ValueChanged.
            this.IncrementFormat = storeIncrementFormat;
        }

        public void IncrementCurrentCounter()
        {
            // Advances whichever counter is current, by the same rule as
            // SecondCounterIsCurrentCounter. At 999999 the next value is above the control's
            // Maximum.
            int counterIndex = this.SecondCounterIsCurrentCounter ? 2 : 1;

            long counter = this.GetCounter(counterIndex);
            counter++;
            SetCounter(counterIndex, counter);
        }

        private bool _LockJobReference;
        public bool LockJobReference
        {
            get { return this._LockJobReference; }
            set
            {
                this._LockJobReference = value;
                // Only user editing is blocked; the JobNumber setter still changes the text while
                // the box is disabled.
                jobReferenceTextBox.Enabled = !value;
            }
        }
    }
}
