/*
 * A settings page that lists periods under the EditPeriods heading with a time-period icon; its
 * Add button opens a NewPeriodSettings dialog modally.
 */
using System.Windows.Forms;

using BraneRix.UI.Forms.Dialogs;

using CommonImages = Lorvitor.CommonImages.Images;

namespace BraneRix.UI.Forms.Settings
{
    using CommonStrings = Lorvitor.CommonStrings.Strings;
    public partial class EditPeriodsPage : SettingsPage
    {
        public EditPeriodsPage()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        public override string Heading
        {
            get { return CommonStrings.EditPeriods; }
        }

        public override System.Drawing.Image Image
        {
            get { return CommonImages.TimePeriod; }
        }

        private void _addBandButton_Click(object sender, System.EventArgs e)
        {
            // The dialog's result, and anything entered in it, is not read back on this page.
            var dialog = new NewPeriodSettings();

            dialog.ShowDialog();
        }
    }
}
