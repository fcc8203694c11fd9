/*
 * Calls the modal MessageBoxEx.Show and inspects its form from a WinForms timer, whose ticks are
 * handled inside the dialog's own message loop. The tick reads the caption, the text and the
 * labels of the visible buttons, then clicks the third button, which ends Show.
 */
using System.Linq;
using System.Windows.Forms;
using Lorvitor.SystemUI;
using Lorvitor.SystemUI.Dialogs;
using Xunit;

namespace Tests
{
    public class SystemUITests
    {
        [Fact]
        public void MessageBoxEx_Show_builds_its_form_and_returns_the_button_pressed()
        {
            string seenText = null, seenCaption = null;
            string[] seenButtons = null;
            // Show blocks until its form closes, so the checks run from this timer, which polls
            // every 200 ms until the form is open.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<MessageBoxExForm>().FirstOrDefault();
                if (form == null) return;
                // Stopping before the click keeps a later tick from clicking again.
                timer.Stop();
                seenCaption = form.Text;
                seenText = form.Controls.Find("textBox1", true).Single().Text;
                // Hidden buttons are dropped, so with YesNo only two of the three button labels
                // remain.
                seenButtons = new[] { "btnButton1", "btnButton2", "btnButton3" }
                    .Select(n => (Button)form.Controls.Find(n, true).Single())
                    .Where(b => b.Visible).Select(b => b.Text).ToArray();
                ((Button)form.Controls.Find("btnButton3", true).Single()).PerformClick();
            };
            timer.Start();

            DialogResult result = MessageBoxEx.Show("Save changes?", "Editor", MessageBoxButtons.YesNo);

            // The click on btnButton3 returns No, so for YesNo the third button carries No.
            Assert.Equal(DialogResult.No, result);
            Assert.Equal("Editor", seenCaption);
            Assert.Equal("Save changes?", seenText);
            Assert.Equal(new[] { "YesButtonLabel", "NoButtonLabel" }, seenButtons);
        }
    }
}
