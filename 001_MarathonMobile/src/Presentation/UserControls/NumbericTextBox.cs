using System;
using System.Linq;
using System.Windows.Forms;

namespace Marathon.Mobile.Presentation.UserControls
{
    public class NumbericTextBox : TextBox
    {
        public NumbericTextBox()
        {
            KeyPress += NumbericTextBox_KeyPress;
        }

        /// <summary>
        /// Only typed characters are filtered. Accepted are digits, backspace, '.' in every
        /// culture, and the culture's separators. Minus signs are rejected.
        /// </summary>
        void NumbericTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || e.KeyChar > '9') // Basic 0-9 validation
                if(e.KeyChar != 8 &&  //backspace
                    !Global.CurrentCulture.NumberFormat.NumberDecimalSeparator.Contains(e.KeyChar) && //culture specific radix
                    !Global.CurrentCulture.NumberFormat.NumberGroupSeparator.Contains(e.KeyChar) && //culture specific group divider
                    !Global.CurrentCulture.NumberFormat.CurrencyGroupSeparator.Contains(e.KeyChar) && //culture specific group divider
                   e.KeyChar != '.') //Only accept real numbers.
                    e.Handled = true;
        }
    }
}
