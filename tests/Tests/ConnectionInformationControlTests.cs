/*
 * Builds a connection banner for three statuses. Each banner's text must appear somewhere among
 * its child controls, and its background colour must match the status: yellow for a failed retry
 * and for a lost connection, green for a resumed one. The using blocks dispose all three controls
 * at the end.
 */
using System.Linq;
using System.Windows.Forms;
using BraneRix.UI.Forms.Controls;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel.Cloud;
using Xunit;

namespace Tests
{
    // The cloud connection banner: each connection status gets its own text and colours.
    public class ConnectionInformationControlTests
    {
        [Fact]
        public void Connection_banner_is_yellow_when_saving_fails_or_the_connection_is_lost_and_green_when_it_resumes()
        {
            using (var failed = new ConnectionInformationControl(ConnectionStatus.RetryingFailed))
            using (var lost = new ConnectionInformationControl(ConnectionStatus.Lost))
            using (var resumed = new ConnectionInformationControl(ConnectionStatus.Resumed))
            {
                Assert.Contains(Strings.ConnectionErrorSaving, Texts(failed));
                Assert.Equal(Colors.Cloud.Yellow, failed.BackColor);
                Assert.Contains(Strings.ConnectionLost, Texts(lost));
                Assert.Equal(Colors.Cloud.Yellow, lost.BackColor);
                Assert.Contains(Strings.ConnectionRestored, Texts(resumed));
                Assert.Equal(Colors.Cloud.Green, resumed.BackColor);
            }
        }

        /// <summary>
        /// Collects the Text of every descendant control depth-first, each child's own text before
        /// its children's. The control passed in adds nothing of its own, so a banner's text must
        /// come from one of its children.
        /// </summary>
        private static string[] Texts(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c.Text }.Concat(Texts(c))).ToArray();
    }
}
