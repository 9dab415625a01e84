/*
 * Shows a counter either as a number in a NumericUpDown or as a letter A to Z in a DomainUpDown
 * placed over it, and lets the user reset it. The stored value is internal, and GetExternalValue
 * and GetInternalValue convert between it and what is on screen. Setting AssociatedId loads the
 * stored value through GetStoredIncrement, so that callback should be assigned first. Clicking
 * reset reads the stored value again, asks for a localised Yes/No confirmation and on Yes writes
 * the shown value back through SetStoredIncrement. Without a Localiser, set by
 * LoadLanguageDependentResources, a reset never prompts or stores.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.FileNamer
{
    public class CounterResetUserControl : UserControl, IIdAssociation, ILongValued
    {
        bool _IsUIButton;
        public bool IsUIButton
        {
            get => _IsUIButton;
            set
            {
                _IsUIButton = value;
                var _ = _IsUIButton;
            }
        }

        string _AssociatedId;
        public string AssociatedId
        {
            get => _AssociatedId;
            set
            {
                // The id is stored before the lookup so later resets use the same key.
                _AssociatedId = value;
                if (GetStoredIncrement != null)
                {
                    this.Counter = GetStoredIncrement(value);
                }
            }
        }

        bool IsCutomCounter => !string.IsNullOrEmpty(AssociatedId);

        /// <summary>
        /// True by default from the constructor; the numeric box then shows the internal value plus
        /// one, so a stored 0 appears as 1.
        /// </summary>
        public bool HasValueOffset { get; set; }

        bool _IsAlpha;
        public bool IsAlpha
        {
            get => _IsAlpha;
            set
            {
                _IsAlpha = value;
                counterNumericUpDown.Visible = !_IsAlpha;
                counterAlphaUpDown.Visible = _IsAlpha;
                // Reassigning the current value makes the newly visible box show it, once a value
                // has been loaded.
                if (resetIncrementValue != -2)
                    Counter = Counter;
            }
        }

        /// <summary>
        /// Serves both as the DomainUpDown items and as the lookup for turning a value into its
        /// letter.
        /// </summary>
        char[] alpha = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();

        /// <summary>
        /// Last value loaded or confirmed; the reset button is enabled only when the shown value
        /// differs from it.
        /// </summary>
        long resetIncrementValue = -2;

        public CounterResetUserControl()
        {
            InitializeComponent();

            // Both boxes share one position, and IsAlpha decides which one is visible.
            counterAlphaUpDown.Left = counterNumericUpDown.Left;
            counterAlphaUpDown.Top = counterNumericUpDown.Top;
            counterAlphaUpDown.Items.AddRange(alpha);
            
            HasValueOffset = true;
            counterResetButton.Enabled = false;

            counterResetButton.Click += delegate
            {
                // With no callback the old value is taken as 0.
                long o = 0;
                if (GetStoredIncrement != null)
                {
                    o = GetStoredIncrement(AssociatedId);
                }
                var n = GetInternalValue();
                // True only when the values differ and the user answers Yes; on No the edited
                // value stays shown but nothing is stored.
                if (ResetCounter(Localiser, AssociatedId, o, n))
                {
                        resetIncrementValue = n;
                        if (SetStoredIncrement != null)
                        {
                        SetStoredIncrement(AssociatedId, resetIncrementValue);
                        }
                }
            };
            counterNumericUpDown.ValueChanged += delegate
            {
                // With the offset, a stored 4 shows as 5; setting the box back to 5 gives internal
                // 4 and disables the button.
                counterResetButton.Enabled = GetInternalValue() != resetIncrementValue;
            };
            // Typing enables the button at once, because Value does not change until the typed
            // text is committed.
            counterNumericUpDown.KeyPress += delegate
            {
                counterResetButton.Enabled = true;
            };
            counterAlphaUpDown.KeyPress += delegate
            {
                counterResetButton.Enabled = true;
            };
            counterAlphaUpDown.SelectedItemChanged += delegate
            {
                counterResetButton.Enabled = GetInternalValue() != resetIncrementValue;
            };
        }

        public Vallator.Core.Localisation.ILocaliser Localiser { get; set; }
        public Func<string, long> GetStoredIncrement { get; set; }
        public Action<string, long> SetStoredIncrement { get; set; }

        /// <summary>
        /// Keeps the localiser for later reset prompts; set IsUIButton before calling this, since
        /// it picks the button caption.
        /// </summary>
        public void LoadLanguageDependentResources(Vallator.Core.Localisation.ILocaliser localiser)
        {
            Localiser = localiser;
            labelCounter.Text = localiser.ResourceString("FileNamer.CounterReset.Caption");
            if (IsUIButton)
                counterResetButton.Text = localiser.ResourceString("FileNamer.CounterResetUIButton.Caption");
            else
                counterResetButton.Text = localiser.ResourceString("FileNamer.CounterResetButton.Caption");
        }

        bool ResetCounter(Vallator.Core.Localisation.ILocaliser localiser, string id, long oldValue, long newValue)
        {
            // No dialog appears when there is no localiser or nothing would change, and No is the
            // default button.
            if (localiser != null && oldValue != newValue)
            {
                var message = string.IsNullOrEmpty(id) ? localiser.ResourceString("FileNamer.IncrementReset.ResetQuestion", GetExternalValue(oldValue), GetExternalValue(newValue)) : localiser.ResourceString("FileNamer.IncrementReset.ResetQuestion", GetExternalValue(oldValue), GetExternalValue(newValue));
                var caption = localiser.ResourceString("FileNamer.IncrementReset.Text");
                if (MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The getter returns the last loaded or confirmed value, not what is currently typed in
        /// the box.
        /// </summary>
        public long Counter
        {
            get => resetIncrementValue;
            set
            {
                resetIncrementValue = value;
                if (IsAlpha)
                {
                    // A value of 3 selects index 2 ('C'); any value of 26 or more selects the last letter.
                    int v = (int)value;
                    if (v < counterAlphaUpDown.Items.Count)
                        counterAlphaUpDown.SelectedIndex = v - 1;
                    else
                        counterAlphaUpDown.SelectedIndex = counterAlphaUpDown.Items.Count - 1;
                }
                else
                    counterNumericUpDown.Value = (decimal)GetExternalValue(value);
            }
        }

        #region ILongValued implementation
        public long Value
        {
            get => Counter;
            set => Counter = value;
        }
        #endregion ILongValued implementation

        /// <summary>
        /// Legacy support, use the Counter property
        /// </summary>
        public void SetCounter(long value)
        {
            Counter = value;
        }

        /// <summary>
        /// In letter mode the value is capped at 26 and the letter's character code is returned, so
        /// 3 gives the code of 'C'; in number mode 0 gives 1 with the offset.
        /// </summary>
        long GetExternalValue(long value)
        {
            if (IsAlpha)
            {
                int v = (int)value;
                if (v > alpha.Length)
                    v = alpha.Length;
                return alpha[v - 1];
            }
            else if (HasValueOffset)
                return value + 1;
            return value;
        }

        /// <summary>
        /// Reverses GetExternalValue for the visible box: shown number minus one with the offset,
        /// or the selected letter index plus one.
        /// </summary>
        long GetInternalValue()
        {
            if (IsAlpha)
                return counterAlphaUpDown.SelectedIndex + 1;
            else if (HasValueOffset)
                return (long)counterNumericUpDown.Value - 1;
            return (long)counterNumericUpDown.Value;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelCounter;
        private System.Windows.Forms.NumericUpDown counterNumericUpDown;
        private System.Windows.Forms.Button counterResetButton;
        private System.Windows.Forms.DomainUpDown counterAlphaUpDown;

        /// <summary>
        /// Builds the child controls; the letter box starts hidden and is moved onto the number box
        /// by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelCounter = new System.Windows.Forms.Label();
            this.counterNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.counterResetButton = new System.Windows.Forms.Button();
            this.counterAlphaUpDown = new System.Windows.Forms.DomainUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.counterNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCounter
            // 
            this.labelCounter.Location = new System.Drawing.Point(0, 0);
            this.labelCounter.Name = "labelCounter";
            this.labelCounter.Size = new System.Drawing.Size(79, 18);
            this.labelCounter.TabIndex = 9;
            this.labelCounter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // counterNumericUpDown
            // 
            this.counterNumericUpDown.Location = new System.Drawing.Point(85, 0);
            this.counterNumericUpDown.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.counterNumericUpDown.Name = "counterNumericUpDown";
            this.counterNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.counterNumericUpDown.TabIndex = 10;
            this.counterNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // counterResetButton
            // 
            this.counterResetButton.AutoSize = true;
            this.counterResetButton.Location = new System.Drawing.Point(166, 0);
            this.counterResetButton.Name = "counterResetButton";
            this.counterResetButton.Size = new System.Drawing.Size(25, 20);
            this.counterResetButton.TabIndex = 11;
            // 
            // counterAlphaUpDown
            // 
            this.counterAlphaUpDown.Location = new System.Drawing.Point(210, 0);
            this.counterAlphaUpDown.Name = "counterDomainUpDown";
            this.counterAlphaUpDown.Size = new System.Drawing.Size(48, 20);
            this.counterAlphaUpDown.TabIndex = 12;
            this.counterAlphaUpDown.Visible = false;
            // 
            // CounterResetUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.counterAlphaUpDown);
            this.Controls.Add(this.labelCounter);
            this.Controls.Add(this.counterNumericUpDown);
            this.Controls.Add(this.counterResetButton);
            this.Name = "CounterResetUserControl";
            this.Size = new System.Drawing.Size(401, 23);
            ((System.ComponentModel.ISupportInitialize)(this.counterNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
