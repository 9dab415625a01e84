/*
 * Provides a text box that accepts only digit keys and backspace, and exposes its contents as an
 * integer, with -1 for empty or unparseable text.
 */
namespace System.Windows.Forms
{
    using System;
    using System.Windows.Forms;

    internal class IntegerTextBox : TextBox
    {

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            if(!Char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back)
            {
                e.Handled = true;
            }
        }


        public int IntValue
        {
            get
            {
                if(Text == String.Empty)
                {
                    return -1;
                }
                
                int value;
                // Digits alone can still overflow, so "3000000000" fails TryParse and yields -1.
                if(!Int32.TryParse(Text, out value))
                {
                    return -1;
                }

                return value;
            }
        }
    }
}
