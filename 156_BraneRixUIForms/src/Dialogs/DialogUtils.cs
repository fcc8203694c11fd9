/*
 * Static helpers that show a message box through MessageBoxEx with one shared caption, choosing
 * the buttons and icon by the kind of message. Methods that offer a choice of buttons return the
 * DialogResult for the button the user pressed. ErrorBox and InfoBox only inform and return
 * nothing.
 */
using System.Windows.Forms;
using Lorvitor.SystemUI;

namespace BraneRix.UI.Forms.Dialogs
{
    public class DialogUtils
    {
        public static void ErrorBox(IWin32Window parent, string message)
        {
            MessageBoxEx.Show(parent, message, "Contoso Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shows OK and Cancel with the error icon, so the caller can decide from the result
        /// whether to go on after the error.
        /// </summary>
        public static DialogResult ErrorBoxOKCancel(IWin32Window parent, string message)
        {
            return MessageBoxEx.Show(parent, message, "Contoso Diagnostics", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
        }

        public static void InfoBox(IWin32Window parent, string message)
        {
            MessageBoxEx.Show(parent, message, "Contoso Diagnostics", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        public static DialogResult InfoBoxOKCancel(IWin32Window parent, string message)
        {
            return MessageBoxEx.Show(parent, message, "Contoso Diagnostics", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Same buttons as InfoBoxOKCancel but with the question icon, for prompts rather than
        /// notices.
        /// </summary>
        public static DialogResult AskOKCancel(IWin32Window parent, string question)
        {
            return MessageBoxEx.Show(parent, question, "Contoso Diagnostics", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        public static DialogResult AskYesNo(IWin32Window parent, string question)
        {
            return MessageBoxEx.Show(parent, question, "Contoso Diagnostics", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Offers three outcomes, so callers must handle Cancel separately from No.
        /// </summary>
        public static DialogResult AskYesNoCancel(IWin32Window parent, string question)
        {
            return MessageBoxEx.Show(parent, question, "Contoso Diagnostics", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }
    }
}
