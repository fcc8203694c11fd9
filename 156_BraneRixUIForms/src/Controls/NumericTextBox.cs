using System;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    //ref http://www.codeproject.com/KB/edit/arithmeticedits.aspx
    //http://www.codeproject.com/KB/cs/AmpControl.aspx
    //http://msdn.microsoft.com/en-us/library/aa969992.aspx
    public class NumericTextBox : TextBox
    {
        /// <summary>
        /// Defaults to Float, so decimal separators and e are accepted until Type is changed.
        /// </summary>
        public NumericTextBox()
        {
            this.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
        }


        public Lorvitor.ApplicationModel.ViewModels.NumericType Type { get; set; }

        /// <summary>
        /// The sender is the boxed raw key code, not the control. It is raised for every
        /// intercepted message before any filtering.
        /// </summary>
        public event EventHandler ExamineKeyDown;

        /// <summary>
        /// Returning true marks the message as handled, so it never reaches the text box. Returning
        /// false lets it through, possibly with WParam rewritten.
        /// </summary>
        public override bool PreProcessMessage(ref Message msg)
        {

            // Intercept key stroke.
            if (msg.Msg >= 256 && msg.Msg <= 258)
            {

                // Intercept keys.
                int KeyCode = msg.WParam.ToInt32();
                if (ExamineKeyDown != null)
                    ExamineKeyDown(KeyCode, EventArgs.Empty);
                if (KeyCode == 37 || KeyCode == 39) return false;  // left and right arrow keys
                // These keys are passed to the base for processing, then always reported as
                // handled, whatever the base returns.
                switch (KeyCode)
                {
                    case 9:
                    case 13:
                    case 18:
                    case 27:
                        base.PreProcessMessage(ref msg);
                        return true;
                }


                // Escape keys characters that match backspace keys or period keys
                if (KeyCode == 8) return false;  // backspace keys
                // Separator keys are blocked for Integer, blocked when the text is empty, and
                // blocked when the text already holds the culture separator. Otherwise WParam is
                // rewritten to the code matching that separator.
                if (KeyCode == 188 || KeyCode == 190 || KeyCode == 110)
                {
                    // integers have no decimal point
                    if (Type == Lorvitor.ApplicationModel.ViewModels.NumericType.Integer)
                        return true;

                    //ref http://www.codeproject.com/KB/datetime/UsingTheCultureCurrency.aspx
                    if (this.Text.Length == 0 || this.Text.Contains(NumericTextBox.CurrentCulturePrefix))  // inhibit multiple decimal points.
                    {
                        return true;
                    }
                    else
                    {
                        // Handle difference in regional settings.
                        // Fortunately windows automatically handles the process of 
                        // converting comma to periods for localized eurpean systems 
                        // (that is why you pass 190 for KeyCode in your specific case.
                        switch (NumericTextBox.CurrentCulturePrefix)
                        {
                            case ",":
                                msg.WParam = (IntPtr)188;
                                break;
                            case ".":
                                msg.WParam = (IntPtr)190;
                                break;
                        }
                    }

                    return false;
                }

                #region Escape non numeric keys.
                // For message 258, WParam is a character value rather than a key code, so these
                // values are compared as characters.
                if (msg.Msg == 258) // if keyboard input
                {
                    // The point of this is to allow the alternate keyboard layouts that have the numbers in the upper case layer.
                    // Alternate keyboard can send SysChar keystrokes to produce the upper case numbers or symbols without needing to send shift key.
                    // So if a legitimate number, then we let it through
                    if (KeyCode == 44 || KeyCode == 46 || KeyCode == 45) return false; // , . -
                }
                // If not numeric code (windows for current culture ignores numpad keystrokes for conversion to numeric type),
                // and not user keystrokes then don't allow input.
                if (msg.Msg == 256 && KeyCode == 219) // left [ (square bracket)
                {
                    // I have not manufactured a condition in which this key is used, but I am sure it is something in crazy symbols-land.
                    // For now, just allow it to be treated as a negative number sign.
                    msg.WParam = (IntPtr)109;
                    // Rewritten to 109, which the final check below lets through.
                    return false;
                }
                #endregion
                // Anything not listed is blocked. 69 (e) passes only when Type is not Integer.
                return !((KeyCode >= 48 && KeyCode <= 57) // numbers
                || (KeyCode >= 96 && KeyCode <= 105) // numeric keypad
                || KeyCode == 69 && Type != Lorvitor.ApplicationModel.ViewModels.NumericType.Integer // e
                || KeyCode == 109 // using the char within numeric keypad
                || KeyCode == 189); // neg

            }
            return false;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // NumericTextBox
            // 
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Read once when the type is first used, so a later culture change is not picked up. It
        /// uses the currency decimal separator, not the number one.
        /// </summary>
        private static String CurrentCulturePrefix = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
    }
}
