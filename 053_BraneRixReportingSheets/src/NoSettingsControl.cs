/*
 * Placeholder editor that shows one light-gray label, used by the report editor when a report part
 * supplies no editor control of its own.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.ReportingSheets
{
    public partial class NoSettingsControl : UserControl
    {
        public NoSettingsControl()
        {
            InitializeComponent();
            this.label1.ForeColor = Color.LightGray;
        }
    }
}
