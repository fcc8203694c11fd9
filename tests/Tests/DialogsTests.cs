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
        public void An_upgrade_key_that_does_not_decode_carries_no_option()
        {
            Assert.Equal(0, LicenseUtilities.ExtractOption("0123456789ABCDEF0123-1"));
            Assert.Equal(0, LicenseUtilities.ExtractOption(""));
        }

        [Fact]
        public void Upgrade_key_codes_are_formatted_by_their_number_of_parts()
        {
            Assert.Equal("AAAABBBBCCCCDDDDEEEEFFFFGGGGHHHH", LorvitorUpgrade.FormatKeyCode("aaaa-bbbb-cccc-dddd-eeee-ffff-gggg-hhhh"));
            Assert.Equal("0123456789ABCDEF0-1", LorvitorUpgrade.FormatKeyCode("0123456789abcdef0-1"));
            Assert.Equal("short-1", LorvitorUpgrade.FormatKeyCode("short-1"));
            Assert.Equal("nodash", LorvitorUpgrade.FormatKeyCode("nodash"));
        }
    }
}
