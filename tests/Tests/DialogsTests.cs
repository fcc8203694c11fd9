/*
 * Checks the dialog service and two upgrade-key helpers. Without a main form the service shows
 * nothing; with a workspace whose app service hands out a shown form, it opens the subject dialog
 * modally, and a timer acts as the user until OK closes it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BraneRix.Licensing;
using BraneRix.UI.Forms.Settings;
using Lorvitor.ApplicationModel;
using Xunit;

namespace Tests
{
    public class DialogsTests
    {
        [Fact]
        public void Dialogs_without_a_main_form_show_nothing_and_return_None()
        {
            var dialogs = new BraneRix.UI.Forms.Controls.Dialogs();

            Assert.Equal(DialogResult.None, dialogs.Show(DialogID.Aliasing));
            Assert.Equal(DialogResult.None, dialogs.Show(DialogID.UploadRecording, null));
        }

        [Fact]
        public void The_subject_info_dialog_edits_the_subject_it_is_handed_and_OK_applies_it()
        {
            var workspace = RecordingPropertiesSheetTests.Opened(RecordingPropertiesSheetTests.Made());
            var subject = new BraneRix.DataEngine.SubjectInfo { LastName = "Doe" };
            using (new FormsContext())
            using (var main = new Form())
            {
                main.Show();
                // The app service answers its MainForm getter, keyed by the name get_MainForm,
                // with the shown form.
                workspace.AddService(typeof(BraneRix.UI.Core.IAppService), Answering<BraneRix.UI.Core.IAppService>.Make(new Dictionary<string, object> { ["get_MainForm"] = main }));
                var dialogs = new BraneRix.UI.Forms.Controls.Dialogs { Workspace = workspace };
                // the user changes the name on the dialog's first page and presses OK
                var user = new Timer { Interval = 300 };
                // Show blocks in the dialog's own message loop, so a timer makes the edit. It
                // polls every 300 ms until the name box shows Doe, which means the subject has
                // loaded, and stops itself before acting so it acts once.
                user.Tick += (s, e) =>
                {
                    var dialog = System.Windows.Forms.Application.OpenForms.OfType<SettingsDialog>().FirstOrDefault();
                    var name = dialog?.Controls.Find("_lastNameTextBox", true).SingleOrDefault();
                    if (name == null || name.Text != "Doe") return;
                    user.Stop();
                    name.Text = "Smith";
                    ((Button)dialog.Controls.Find("_okButton", true).Single()).PerformClick();
                };
                // Started before Show, because Show does not return until the dialog closes.
                user.Start();
                Assert.Equal(DialogResult.OK, dialogs.Show(DialogID.SubjectInfo, subject));
            }
            // Checked after the forms are gone: OK wrote the edit into the same SubjectInfo
            // instance that was passed in.
            Assert.Equal("Smith", subject.LastName);
        }

        [Fact]
        public void An_upgrade_key_that_does_not_decode_carries_no_option()
        {
            Assert.Equal(0, LicenseUtilities.ExtractOption("0123456789ABCDEF0123-1"));
            Assert.Equal(0, LicenseUtilities.ExtractOption(""));
        }

        [Fact]
        public void Upgrade_key_codes_are_formatted_by_their_number_of_parts()
        {
            // An eight-part code loses its dashes and is uppercased; a 17-character code with a
            // one-character suffix is uppercased and keeps its dash; a short two-part code and a
            // code with no dash come back as given.
            Assert.Equal("AAAABBBBCCCCDDDDEEEEFFFFGGGGHHHH", LorvitorUpgrade.FormatKeyCode("aaaa-bbbb-cccc-dddd-eeee-ffff-gggg-hhhh"));
            Assert.Equal("0123456789ABCDEF0-1", LorvitorUpgrade.FormatKeyCode("0123456789abcdef0-1"));
            Assert.Equal("short-1", LorvitorUpgrade.FormatKeyCode("short-1"));
            Assert.Equal("nodash", LorvitorUpgrade.FormatKeyCode("nodash"));
        }
    }
}
