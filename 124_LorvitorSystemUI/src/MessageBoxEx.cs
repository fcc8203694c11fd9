using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.SystemUI.Dialogs;

namespace Lorvitor.SystemUI
{
    /// <summary>
    /// MessageBox-like static front of <see cref="MessageBoxExForm"/>: shows the form modally
    /// (centred on the owner, or on the screen under the cursor without one) and returns the
    /// DialogResult of the button pressed. An exception passed in becomes the form's details.
    /// </summary>
    public static class MessageBoxEx
    {
        /// <summary>Font of the message text and the form.</summary>
        public static Font Font { get; set; } = SystemFonts.MessageBoxFont;

        /// <summary>Largest form width and height as fractions of the working area (the form keeps them within 0.2..1).</summary>
        public static double MaxWidthFactor { get; set; } = 0.6;

        public static double MaxHeightFactor { get; set; } = 0.8;

        public static DialogResult Show(string text)
        {
            return 
                Show(null, text, string.Empty);
        }

        public static DialogResult Show(string text, string caption)
        {
            return 
                Show(null, text, caption);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return 
                Show(null, text, caption, buttons);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return 
                Show(null, text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text)
        {
            return 
                Show(owner, text, string.Empty);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return 
                Show(owner, text, caption, MessageBoxButtons.OK);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return 
                Show(owner, text, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return 
                Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton) =>
            ShowForm(new MessageBoxExForm(owner, text, null, caption ?? string.Empty, buttons, icon, defaultButton), owner);

        public static DialogResult Show(IWin32Window owner, Exception exception, string text, string caption, MessageBoxButtons buttons,
            MessageBoxIcon icon) =>
            ShowForm(new MessageBoxExForm(owner, text, exception?.ToString(), caption ?? string.Empty, buttons, icon,
                MessageBoxDefaultButton.Button1), owner);

        /// <summary>
        /// For an exception nobody caught: shows the text with the exception as details, an OK
        /// button and a quit button; returns Abort when the user chose to quit.
        /// </summary>
        public static DialogResult ShowUnhandled(Exception exception, string text)
        {
            var form = new MessageBoxExForm(null, text, exception?.ToString(), Application.ProductName, MessageBoxButtons.OK,
                MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            form.ShowExitApplication();
            return ShowForm(form, null);
        }

        private static DialogResult ShowForm(MessageBoxExForm form, IWin32Window owner)
        {
            using (form)
            {
                return owner == null ? form.ShowDialog() : form.ShowDialog(owner);
            }
        }
    }
}
