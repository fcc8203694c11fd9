/*
 * Builds an in-memory store of signal templates, shows a SignalTemplateEditor over it on a form,
 * and checks the list's rows and columns and the buttons' enabled state. The rows asserted below
 * show that each Name assignment starts the entry that the following SetValue calls fill. Both
 * tests find the single ListView through a depth-first walk of the page's controls. The first test
 * also saves a capture of the screen under the form as signal-templates.png in the temp folder.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BraneRix.UI.Forms.Settings;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The signal-templates settings page (on BaseListViewSettingsPage) shown under Xvfb through its own class.
    public class SignalTemplatesPageTests
    {
        /// <summary>
        /// Each child is followed by its own descendants; the root page is not included.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        [Fact]
        public void Signal_templates_page_lists_the_templates_sorted_and_enables_edit_and_remove_on_selection()
        {
            var templates = new SettingsProperties("SignalTemplate", "tester");
            templates.Name = "Pulse";
            templates.SetValue("Label", "Pulse rate");
            templates.SetValue("Unit", "bpm");
            templates.SetValue("AxisLow", 40.0);
            templates.SetValue("AxisHigh", 180.0);
            templates.Name = "EEG";
            templates.SetValue("Label", "EEG C3-A2");
            templates.SetValue("Unit", "uV");
            // The signal type store stays empty; only the templates are listed.
            var types = new SettingsProperties("SignalType", "tester");

            using (var form = new Form { Size = new Size(720, 360), Text = "Signal templates" })
            using (var page = new SignalTemplateEditor(null, types, templates) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(page);
                form.Show();
                Application.DoEvents();

                var list = All(page).OfType<ListView>().Single();
                // The rows are sorted by label, so "EEG C3-A2" comes first although it was added
                // second.
                Assert.Equal(new[] { "EEG C3-A2", "Pulse rate" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                // The second row's columns in order: label, name, unit, axis low, axis high; the
                // stored doubles 40.0 and 180.0 are shown as "40" and "180".
                Assert.Equal(new[] { "Pulse rate", "Pulse", "bpm", "40", "180" }, list.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                // no axis bound stored: an empty cell
                Assert.Equal("", list.Items[0].SubItems[3].Text);

                var buttons = All(page).OfType<Button>().Where(b => b.Visible).ToList();
                // Only visible buttons are counted, and three are expected.
                Assert.Equal(3, buttons.Count);
                // With no row selected, every button after the first is disabled.
                Assert.All(buttons.Skip(1), b => Assert.False(b.Enabled));
                list.Items[1].Selected = true;
                Application.DoEvents();
                // Selecting a row enables all three buttons.
                Assert.All(buttons, b => Assert.True(b.Enabled));

                // A picture of the screen under the form (Mono's DrawToBitmap leaves the child controls out).
                form.Refresh();
                // Pumps the message loop for about 400 ms so the painted form is on screen before
                // it is copied.
                for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                using (var bmp = new Bitmap(form.Width, form.Height))
                {
                    // Copies a form-sized area starting at the form's screen location into the
                    // bitmap's top-left corner.
                    using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                    bmp.Save(Path.Combine(Path.GetTempPath(), "signal-templates.png"), ImageFormat.Png);
                }
                form.Close();
            }
        }

        [Fact]
        public void Signal_templates_page_shows_the_template_main_signal_type_in_its_column()
        {
            var templates = new SettingsProperties("SignalTemplate", "tester");
            templates.Name = "Nasal flow";
            templates.SetValue("Type", "Flow");
            using (var form = new Form())
            using (var page = new SignalTemplateEditor(null, new SettingsProperties("SignalType", "tester"), templates) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(page);
                form.Show();
                Application.DoEvents();

                // Single fails unless the one template gives exactly one row.
                var item = All(page).OfType<ListView>().Single().Items.Cast<ListViewItem>().Single();
                // The second column shows the stored "Type" value.
                Assert.Equal(new[] { "Nasal flow", "Flow" }, new[] { item.Text, item.SubItems[1].Text });
                form.Close();
            }
        }
    }
}
