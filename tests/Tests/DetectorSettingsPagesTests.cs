/*
 * Each test builds a detector's settings object, shows that detector's settings page bound to it
 * in a real form, edits the page's text boxes, saves a screen picture to the temp folder and
 * checks what the page's Apply left in the settings. ShowPage drives the whole cycle. It binds
 * DataSource, shows and paints the form, hands every text box to the test's callback, copies the
 * screen, calls Apply and returns the DataSource read afterwards. A box whose new text does not
 * parse must leave its stored value unchanged, while valid edits in other boxes still land. Boxes
 * are mostly found by the text they show, so the tests depend on the defaults that CreateSettings
 * gives.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.Detectors.BradyTachiCardia;
using Lorvitor.Detectors.Position;
using Xunit;

namespace Tests
{
    /// <summary>The detectors' settings pages, handed out by their detector plugins and shown under Xvfb.</summary>
    public class DetectorSettingsPagesTests
    {
        /// <summary>
        /// Walks the control tree depth first, yielding each child before its own children, in
        /// Controls order. Text boxes nested at any depth are found this way, and that order is the
        /// one tests rely on when they index boxes by position.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>Shows the plugin's page bound to the settings, lets the test edit it, saves a picture of it and gives back its settings.</summary>
        private static object ShowPage(IAppDetectorPlugin plugin, object settings, string picture, System.Action<TextBox[]> edit) =>
            ShowPage(plugin.CreateUI(), plugin.Name, settings, picture, edit);

        /// <summary>
        /// Overload for pages built directly rather than through a plugin's CreateUI, where the
        /// title only labels the form. The page must implement ITaskControl or the casts throw.
        /// Both the form and the page are disposed when the method returns.
        /// </summary>
        private static object ShowPage(Control created, string title, object settings, string picture, System.Action<TextBox[]> edit)
        {
            using (var form = new Form { Size = new Size(720, 320), Text = title })
            using (var page = created)
            {
                // Filling the form makes the page lay out over the whole client area, which is
                // what the screen copy captures.
                page.Dock = DockStyle.Fill;
                form.Controls.Add(page);
                ((ITaskControl)page).DataSource = settings;
                // Binding DataSource before showing means the boxes already hold the settings'
                // values when the form is first painted.
                form.Show();
                form.Refresh();
                // Pumps the message loop twenty times with 20 ms pauses, about 400 ms in all, so
                // pending layout and paint messages are handled before the boxes are read and the
                // screen is copied.
                for (var i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                // The callback gets the boxes in the order All yields them. It may assert on them,
                // change their Text or even rebind the page. It runs before the screen copy, so
                // the picture shows the edited values.
                edit(All(page).OfType<TextBox>().ToArray());

                // A picture of the screen under the form (Mono's DrawToBitmap leaves the child controls out).
                using (var bmp = new Bitmap(form.Width, form.Height))
                {
                    // CopyFromScreen takes whatever is on the display at the form's location, so
                    // the form has to be visible there, and not covered, for the picture to show
                    // the page.
                    using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                    bmp.Save(Path.Combine(Path.GetTempPath(), picture), ImageFormat.Png);
                }
                ((ITaskControl)page).Apply();
                // Apply writes the boxes back into the bound settings. DataSource is read
                // afterwards, so a test sees the object the page holds at that point; several
                // tests compare it with Assert.Same.
                var applied = ((ITaskControl)page).DataSource;
                form.Close();
                return applied;
            }
        }

        /// <summary>
        /// The six boxes are sorted by length and then by text, so the check holds whatever order
        /// the page lays them out in. 45 is the value set just above. Only the box showing 90 is
        /// changed, to 110, and Apply must store that as TachyCardiaThreshold while
        /// BradyCardiaThreshold stays 45.
        /// </summary>
        [Fact]
        public void Brady_tachycardia_page_shows_the_detectors_settings_and_applies_an_edit()
        {
            var plugin = new Lorvitor.DetectorUI.BradyTachyCardia.BradyTachyCardiaAppDetectorPlugin();
            var settings = (BradyTachyCardiaSettings)plugin.CreateSettings();
            settings.BradyCardiaThreshold = 45;

            var applied = (BradyTachyCardiaSettings)ShowPage(plugin, settings, "brady-tachycardia-page.png", boxes =>
            {
                Assert.Equal(new[] { "1", "1", "30", "30", "45", "90" }, boxes.Select(b => b.Text).OrderBy(t => t.Length).ThenBy(t => t));
                boxes.Single(b => b.Text == "90").Text = "110";
            });

            Assert.Same(settings, applied);
            Assert.Equal(110, applied.TachyCardiaThreshold);
            Assert.Equal(45, applied.BradyCardiaThreshold);
        }

        /// <summary>
        /// Clearing the box that shows 45 must leave BradyCardiaThreshold alone, while the edit of
        /// the 90 box in the same Apply still goes through.
        /// </summary>
        [Fact]
        public void Brady_tachycardia_page_keeps_a_value_that_does_not_parse()
        {
            var plugin = new Lorvitor.DetectorUI.BradyTachyCardia.BradyTachyCardiaAppDetectorPlugin();
            var settings = (BradyTachyCardiaSettings)plugin.CreateSettings();
            settings.BradyCardiaThreshold = 45;

            var applied = (BradyTachyCardiaSettings)ShowPage(plugin, settings, "brady-tachycardia-page-cleared.png", boxes =>
            {
                boxes.Single(b => b.Text == "45").Text = "";
                boxes.Single(b => b.Text == "90").Text = "110";
            });

            Assert.Equal(45, applied.BradyCardiaThreshold);
            Assert.Equal(110, applied.TachyCardiaThreshold);
        }

        /// <summary>
        /// Works on the plugin's default settings. Changing 2400 to 2350 must land in LeftLowValue,
        /// and replacing 1700 with letters must leave RightHighValue at 1700.
        /// </summary>
        [Fact]
        public void Manual_position_page_shows_the_position_ranges_and_keeps_a_limit_that_does_not_parse()
        {
            var plugin = new Lorvitor.DetectorUI.Position.ManualPositionAppDetectorPlugin();
            var settings = (ManualPositionDetectorSettings)plugin.CreateSettings();

            var applied = (ManualPositionDetectorSettings)ShowPage(plugin, settings, "manual-position-page.png", boxes =>
            {
                Assert.Contains(boxes, b => b.Text == "3200");
                boxes.Single(b => b.Text == "2400").Text = "2350";
                boxes.Single(b => b.Text == "1700").Text = "abc";
            });

            Assert.Equal(2350, applied.LeftLowValue);
            Assert.Equal(1700, applied.RightHighValue);
        }
    
        [Fact]
        public void Snoring_limb_movement_and_bruxism_pages_show_their_detectors_settings_and_apply_edits()
        {
            var snoring = new Lorvitor.DetectorUI.Snoring.AdvancedSnoringAppDetectorPlugin();
            var snore = (Lorvitor.Detectors.Snoring.AdvancedSnoringDetectorSettings)ShowPage(snoring, snoring.CreateSettings(), "snoring-page.png", boxes =>
            {
                // Compared in control order without sorting, so reordering the page's boxes breaks
                // this line and the boxes[0] edit below, which backs ShortestDuration.
                Assert.Equal(new[] { "0.2", "5", "2", "65", "3" }, boxes.Select(b => b.Text));
                boxes[0].Text = "0.3";
            });
            Assert.Equal(0.3, snore.ShortestDuration);

            // The limb-movement page shows the largest amplitude in µV and stores it in volts.
            var limbs = new Lorvitor.DetectorUI.LimbMovement.LimbMovementAppDetectorPlugin();
            var lm = (Lorvitor.Detectors.LimbMovement.LimbMovementSettings)ShowPage(limbs, limbs.CreateSettings(), "limb-movement-page.png", boxes =>
            {
                Assert.Contains(boxes, b => b.Text == "90");
                boxes.Single(b => b.Text == "300").Text = "250";
            });
            // 250 µV is 2.5e-4 V. The precision argument of 10 keeps floating-point rounding from
            // failing the comparison.
            Assert.Equal(2.5e-4, lm.MaximumAllowedAmplitude, 10);

            // The bruxism page is the PSG detectors', handed out by the wrapper over the settings.
            var bruxism = new Lorvitor.DetectorUI.Bruxism.BruxismAppDetectorPlugin();
            var brux = (Lorvitor.Detectors.Bruxism.BruxismSettings)ShowPage(bruxism, bruxism.CreateSettings(), "bruxism-page.png",
                // the longest tonic episode, in seconds
                boxes => boxes.Single(b => b.Text == "60").Text = "45");
            Assert.Equal(45, brux.TonicMaximumDuration);
        }

        [Fact]
        public void Bruxism_page_keeps_a_value_that_does_not_parse()
        {
            var bruxism = new Lorvitor.DetectorUI.Bruxism.BruxismAppDetectorPlugin();
            var brux = (Lorvitor.Detectors.Bruxism.BruxismSettings)ShowPage(bruxism, bruxism.CreateSettings(), "bruxism-page-cleared.png",
                boxes => boxes.Single(b => b.Text == "60").Text = "");
            // Clearing the box that shows 60 must leave TonicMaximumDuration at its default of 60.
            Assert.Equal(60, brux.TonicMaximumDuration);
        }

        /// <summary>
        /// Boxes are found by control Name here. A fractional count such as 2.5 must not be taken
        /// as MinimumNumberOfLMs, so the default read before showing is kept. The interval box
        /// handled after it still gets 100.
        /// </summary>
        [Fact]
        public void Limb_movement_page_keeps_a_count_that_does_not_parse_and_writes_the_boxes_after_it()
        {
            var limbs = new Lorvitor.DetectorUI.LimbMovement.LimbMovementAppDetectorPlugin();
            var settings = (Lorvitor.Detectors.LimbMovement.LimbMovementSettings)limbs.CreateSettings();
            var count = settings.MinimumNumberOfLMs;
            var lm = (Lorvitor.Detectors.LimbMovement.LimbMovementSettings)ShowPage(limbs, settings, "limb-movement-page-fraction.png", boxes =>
            {
                boxes.Single(b => b.Name == "textBoxMinLMs").Text = "2.5";
                boxes.Single(b => b.Name == "textBoxMaxPLMInterval").Text = "100";
            });
            Assert.Equal(count, lm.MinimumNumberOfLMs);
            Assert.Equal(100, lm.MaximumPLMInterval);
        }

        /// <summary>
        /// The callback rebinds the page, reached as the form's first control because ShowPage adds
        /// nothing else, to a second settings object. That object's thresholds are first moved off
        /// the defaults by doubling them and adding a small offset. The assertions therefore show
        /// that the page displayed and applied the rebound object's values rather than the first
        /// object's.
        /// </summary>
        [Fact]
        public void Limb_movement_page_given_other_settings_of_the_same_threshold_type_shows_and_keeps_their_thresholds()
        {
            var limbs = new Lorvitor.DetectorUI.LimbMovement.LimbMovementAppDetectorPlugin();
            var other = (Lorvitor.Detectors.LimbMovement.LimbMovementSettings)limbs.CreateSettings();
            other.ManualOnsetThreshold = 2 * other.ManualOnsetThreshold + 1e-5;
            other.AutomaticOnsetThreshold = 2 * other.AutomaticOnsetThreshold + 1;
            var (manual, automatic) = (other.ManualOnsetThreshold, other.AutomaticOnsetThreshold);

            var lm = (Lorvitor.Detectors.LimbMovement.LimbMovementSettings)ShowPage(limbs, limbs.CreateSettings(), "limb-movement-page-rebound.png",
                boxes => ((ITaskControl)boxes[0].FindForm().Controls[0]).DataSource = other);

            Assert.Same(other, lm);
            Assert.Equal(manual, lm.ManualOnsetThreshold, 10);
            Assert.Equal(automatic, lm.AutomaticOnsetThreshold, 10);
        }

        [Fact]
        public void Desaturation_page_keeps_the_stored_drop_when_its_box_is_cleared()
        {
            var desaturation = new Lorvitor.Detectors.Desaturation.DesaturationDetectorPlugin();
            // The page is constructed directly and takes the detector plugin's Name as its title.
            // First picks the first box showing 3 in tree order, and clearing it must leave
            // MinimumDrop at 3.
            var drop = (Lorvitor.Detectors.Desaturation.DesaturationDetectorSettings)ShowPage(new Lorvitor.DetectorUI.Desaturation.DesaturationDetectorPropertyPage(),
                desaturation.Name, desaturation.CreateSettings(), "desaturation-page-cleared.png", boxes => boxes.First(b => b.Text == "3").Text = "");
            Assert.Equal(3, drop.Values.MinimumDrop);
        }

        /// <summary>
        /// Only the defaults on show are checked. Apply runs with no edits, so MinimumDrop must
        /// come back as 3; the apnea page's result is not inspected.
        /// </summary>
        [Fact]
        public void Desaturation_and_apnea_pages_that_no_plugin_hands_out_show_their_detectors_settings()
        {
            var desaturation = new Lorvitor.Detectors.Desaturation.DesaturationDetectorPlugin();
            var drop = (Lorvitor.Detectors.Desaturation.DesaturationDetectorSettings)ShowPage(new Lorvitor.DetectorUI.Desaturation.DesaturationDetectorPropertyPage(),
                desaturation.Name, desaturation.CreateSettings(), "desaturation-page.png", boxes => Assert.Contains(boxes, b => b.Text == "3"));
            Assert.Equal(3, drop.Values.MinimumDrop);

            var apnea = new Lorvitor.Detectors.ApneaHypopnea.XpneaDetectorPlugin();
            ShowPage(new Lorvitor.DetectorUI.ApneaHypopnea.XpneaDetectorPropertyPage(), apnea.Name, apnea.CreateSettings(), "apnea-page.png",
                // the longest apnea, in seconds
                boxes => Assert.Contains(boxes, b => b.Text == "120"));
        }
    }
}
