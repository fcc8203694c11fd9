/*
 * Tests the wizard and small settings dialogs: page moves and apply order in Wizard,
 * WizardDialog's handling of a failed apply, EditNumberDialog's parsing into the setting's field
 * type, and LanConnectionControl's validity. StepPage writes each activation and apply into a
 * shared list, which lets a test check the order of calls. Its MayLeave flag lets a test block
 * leaving a page. Only the WizardDialog test runs a modal loop, which a WinForms timer drives.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Settings;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    public class UIFormsTests
    {
        private class StepPage : WizardPage
        {
            public readonly List<string> Log;
            public bool MayLeave = true;
            public StepPage(string title, List<string> log) { Title = title; Log = log; }
            public override void OnSetActive() { Log.Add("enter " + Title); }
            /// <summary>
            /// Returning false keeps the wizard on this page.
            /// </summary>
            public override bool OnPageBecomingInactive() { return MayLeave; }
            public override void OnApply() { Log.Add("apply " + Title); }
        }

        [Fact]
        public void Wizard_moves_from_page_to_page_stops_at_a_page_that_refuses_and_applies_every_page_at_the_end()
        {
            var log = new List<string>();
            var wizard = new Wizard();
            var first = new StepPage("Source", log);
            var second = new StepPage("Options", log) { MayLeave = false };
            var third = new StepPage("Finish", log);
            wizard.AddWizardPage(first);
            wizard.AddWizardPage(second);
            wizard.AddWizardPage(third);

            // The first Next moves from no page to the first one.
            wizard.Next();
            Assert.Same(first, wizard.ActivePage);
            Assert.True(wizard.IsAtBeginning);
            wizard.Next();
            Assert.Same(second, wizard.ActivePage);
            // the page refuses to be left
            wizard.Next();
            Assert.Same(second, wizard.ActivePage);
            second.MayLeave = true;
            wizard.Next();
            Assert.Same(third, wizard.ActivePage);
            Assert.True(wizard.IsAtEnd);
            // Back re-enters Options, which logs it again.
            wizard.Back();
            Assert.Same(second, wizard.ActivePage);
            wizard.Next();

            // Applies every page in the order they were added.
            wizard.Apply();
            // Traced through, there are five entries from the moves: Back and the following Next
            // re-enter Options and Finish, while the refused Next logs nothing. After these come
            // three applies.
            Assert.Equal(new[] { "enter Source", "enter Options", "enter Finish", "enter Options", "enter Finish",
                                 "apply Source", "apply Options", "apply Finish" }, log);
        }

        private class FailingPage : WizardPage
        {
            /// <summary>
            /// Always fails and names itself as the page at fault.
            /// </summary>
            public override void OnApply() { throw new SettingsException("The epoch length must be positive", this); }
        }

        [Fact]
        public void WizardDialog_stays_open_when_finish_fails_to_apply_the_settings()
        {
            SignalSheetViewsTests.Natives(typeof(Lorvitor.SystemUI.Dialogs.MessageBoxExForm).Assembly);
            using (var dialog = new WizardDialog())
            using (var user = new Timer { Interval = 200 })
            {
                dialog.Wizard.AddWizardPage(new FailingPage());
                var finish = (Button)typeof(WizardDialog).GetField("_finishButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
                var errors = 0;
                var pressed = false;
                // the user presses finish, closes the error box, then gives up and closes the wizard
                user.Tick += (s, e) =>
                {
                    // First tick: no box is open, so finish is posted with BeginInvoke and the
                    // tick returns before the click runs. Next tick: the error box is closed and
                    // counted. Last tick: the wizard is closed.
                    var box = Application.OpenForms.OfType<Lorvitor.SystemUI.Dialogs.MessageBoxExForm>().FirstOrDefault(f => f.Visible);
                    if (box != null) { errors++; box.Close(); }
                    else if (!pressed) { pressed = true; dialog.BeginInvoke((MethodInvoker)finish.PerformClick); }
                    else { user.Stop(); dialog.Close(); }
                };
                user.Start();
                // Closing the dialog without a result gives Cancel, which shows that the failed
                // finish did not end it with OK.
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                // Exactly one error box appeared.
                Assert.Equal(1, errors);
            }
        }

        /// <summary>
        /// Types the text into the number box, presses OK and returns the dialog's parsed Value.
        /// </summary>
        private static object EditNumber(FieldType type, object oldValue, string typed)
        {
            using (var dialog = new EditNumberDialog(new SettingsValue("Display", "Epoch", "EpochLength", type, oldValue, false, "")))
            {
                // a button clicks only when it can be selected
                dialog.Show();
                dialog.Controls.Find("_numberTextbox", true)[0].Text = typed;
                ((Button)dialog.Controls.Find("_okButton", true)[0]).PerformClick();
                return dialog.Value;
            }
        }

        [Fact]
        public void EditNumberDialog_shows_the_setting_and_returns_the_typed_number_in_the_setting_type()
        {
            using (var dialog = new EditNumberDialog(new SettingsValue("Display", "Epoch", "EpochLength", FieldType.Long, 30L, false, "")))
            {
                // The old value is shown as the starting text.
                Assert.Equal("30", dialog.Controls.Find("_numberTextbox", true)[0].Text);
            }
            Assert.Equal(2.5, EditNumber(FieldType.Double, 1.0, "2.5"));
            // rounded half to even
            Assert.Equal(2L, EditNumber(FieldType.Long, 30L, "2.5"));
            // 3.5 rounds to 4 and 2.5 to 2, so a half goes to the even neighbour.
            Assert.Equal(4L, EditNumber(FieldType.Long, 30L, "3.5"));
            // For Ticks, the number becomes a DateTime of that many ticks.
            Assert.Equal(new System.DateTime(600), EditNumber(FieldType.Ticks, 1L, "600"));
        }

        [Fact]
        public void EditNumberDialog_stays_open_on_OK_while_the_text_is_no_number()
        {
            using (var dialog = new EditNumberDialog(new SettingsValue("Display", "Epoch", "EpochLength", FieldType.Long, 30L, false, "")))
            {
                dialog.Show();
                dialog.Controls.Find("_numberTextbox", true)[0].Text = "20 s";
                ((Button)dialog.Controls.Find("_okButton", true)[0]).PerformClick();
                // A result of None means the dialog stays open, and no Value is set.
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                Assert.Null(dialog.Value);
            }
        }

        [Fact]
        public void LanConnectionControl_is_valid_only_with_a_whole_address_and_hands_it_back_under_IPAddress()
        {
            using (var control = new BraneRix.UI.Forms.Controls.LanConnectionControl(new PropertyBag()))
            {
                int changes = 0;
                control.DataChanged += (s, e) => changes++;
                // An empty property bag gives no address, so the data is invalid.
                Assert.False(control.DataValid());
                var box = control.Controls.OfType<IPAddressControlLib.IPAddressControl>().Single();
                box.Text = "10.0.0.7";
                Assert.True(control.DataValid());
                // The address is returned under the "IPAddress" key.
                Assert.Equal("10.0.0.7", (string)control.GetProperties()["IPAddress"]);
                // Setting the text raised DataChanged at least once.
                Assert.True(changes > 0);
            }
        }
    }
}
