/*
 * Compares the current time with two deadlines: after the first it shows a message, and after the
 * second it closes the application through the form.
 */
using System;
using System.Windows.Forms;

namespace Marathon.Mobile.Presentation.UserInterface
{
    public class BetaWarning
    {
        public static void Show(DateTime warningTimeout, DateTime shutdownTimeout, MainForm form)
        {
            //Alert user
            if(DateTime.Now > warningTimeout)
            {
                // Convert.ToInt64 rounds the fractional day count to the nearest whole number,
                // with exact halves going to the even one.
                long days = Convert.ToInt64((DateTime.Now - new DateTime(2009, 8, 15)).TotalDays);
                MessageBox.Show(string.Format(MiscFormResources.BetaWarning, days, MiscFormResources.Url));
            }

            //Check if time to shut down
            if(DateTime.Now > shutdownTimeout)
            {
                form.ExitApp();
            }
        }
    }
}
