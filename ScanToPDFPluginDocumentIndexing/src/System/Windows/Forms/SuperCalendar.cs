/*
 * SuperCalendar is a DateTimePicker that can show no date. Setting Value to DateTime.MinValue
 * saves the current format and switches to a blank custom format, and the getter then reports
 * MinValue. Setting a real date, closing the drop-down or certain keys restore the saved format.
 */
using System.Windows.Forms;

namespace System.Windows.Forms
{
    public class SuperCalendar : DateTimePicker
    {
        /// <summary>
        /// oldFormat and oldCustomFormat hold the format in force before blanking; bIsNull marks
        /// the blank state.
        /// </summary>
        private string oldCustomFormat;
        private bool bIsNull;
        private DateTimePickerFormat oldFormat = DateTimePickerFormat.Long;

        public new DateTime Value
        {
            get
            {
                if (bIsNull)
                {
                    return DateTime.MinValue;
                }
                else
                {
                    return base.Value;
                }
            }
            set
            {
                if (value == DateTime.MinValue)
                {
                    // Saves the format only on the first transition, so setting MinValue twice
                    // does not overwrite the saved format with the blank one. The underlying base
                    // value is left unchanged while blank.
                    if (!bIsNull)
                    {
                        oldFormat = this.Format;
                        oldCustomFormat = this.CustomFormat;
                        bIsNull = true;
                    }

                    this.Format = DateTimePickerFormat.Custom;
                    this.CustomFormat = " ";
                }
                else
                {
                    if (bIsNull)
                    {
                        this.Format = oldFormat;
                        this.CustomFormat = oldCustomFormat;
                        bIsNull = false;
                    }

                    base.Value = value;
                }
            }
        }
        
        protected override void OnCloseUp(System.EventArgs eventargs)
        {
            // Restores the saved format only when the drop-down closes with no mouse button held.
            if (System.Windows.Forms.Control.MouseButtons == MouseButtons.None)
            {
                if (bIsNull)
                {
                    this.Format = oldFormat;
                    this.CustomFormat = oldCustomFormat;
                    bIsNull = false;
                }
            }

            base.OnCloseUp(eventargs);
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Delete blanks the control.
            if (e.KeyCode.Equals(Keys.Delete))
            {
                this.Value = DateTime.MinValue;
                return;
            }

            if ((this.Value.Equals(DateTime.MinValue)) || (bIsNull))
            {
                // In the blank state, Space or an arrow key sets today's date.
                if ((e.KeyCode.Equals(Keys.Space)) || (e.KeyCode.Equals(Keys.Up)) ||
                    (e.KeyCode.Equals(Keys.Down)) || (e.KeyCode.Equals(Keys.Right)) || (e.KeyCode.Equals(Keys.Left)))
                {
                    this.Value = DateTime.Today;
                    return;
                }
                else
                {
                    // Digit keys other than the one with value 48, plus values 97 to 105, set a
                    // date. Values 97 to 105 are shifted down by 48 before parsing, the same as
                    // the other branch. The digit becomes the day of the current month and year,
                    // except 3 uses month 1. The digit is then re-sent with SendKeys.
                    if ((char.IsNumber((char)e.KeyValue) && (!e.KeyValue.Equals(48))) || ((e.KeyValue >= 97) && (e.KeyValue <= 105)))
                    {
                        int newValue = 1;
                        if ((e.KeyValue >= 97) && (e.KeyValue <= 105))
                        {
                            newValue = int.Parse(((char)(e.KeyValue - 48)).ToString());
                        }
                        else
                        {
                            newValue = int.Parse(((char)e.KeyValue).ToString());
                        }

                        int currentMonth = DateTime.Today.Month;
                        if (newValue.Equals(3))
                        {
                            currentMonth = 1;
                        }

                        this.Value = new DateTime(DateTime.Today.Year, currentMonth, newValue);

                        SendKeys.Send(newValue.ToString());
                    }
                }
            }
        }
    }
}
