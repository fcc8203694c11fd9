/*
 * A TextBox that undoes any edit Validator rejects by restoring the last accepted text, and
 * exposes Value through Converter, falling back to the raw text. The defaults accept everything
 * and return the text unchanged.
 */
using System;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// Represents a text box that can validate input and convert the input to value.
    /// </summary>
    public class ValidatingTextBox : TextBox
    {
        /// <summary>
        /// The last text that passed validation; it starts empty, so a rejection before any
        /// accepted edit clears the box.
        /// </summary>
        private string _oldText = string.Empty;

        public ValidatingTextBox()
        {
            Validator = x => true;
            Converter = x => x;
        }

        public Func<string, bool> Validator { get; set; }

        public Func<string, object> Converter { get; set; }

        public object Value
        {
            get
            {
                try
                {
                    return Converter(Text);
                }
                catch (Exception)
                {
                    // Any Converter exception falls back to the raw string, so the type of Value
                    // depends on whether conversion succeeded.
                    return Text;
                }
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // A null Validator turns validation off completely.
            if (Validator != null)
            {
                if (!Validator(Text))
                {
                    int selStart = SelectionStart;
                    Text = _oldText;
                    // Steps the caret back one place, as for a single typed character: "12" plus a
                    // rejected "a" at position 3 restores "12" with the caret at 2.
                    SelectionStart = Math.Max(selStart - 1, 0);
                }
                else
                {
                    _oldText = Text;
                }
            }
            // Runs for rejected edits too, so TextChanged subscribers see the text after it has
            // been restored.
            base.OnTextChanged(e);
        }
    }
}
