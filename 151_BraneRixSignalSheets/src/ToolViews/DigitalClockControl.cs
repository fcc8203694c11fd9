using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace BraneRix.SignalSheets.ToolViews
{
    /// <summary>
    /// Displays the current time.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class DigitalClockControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DigitalClockControl"/> class.
        /// </summary>
        /// <param name="signalSheet">The signal sheet.</param>
        public DigitalClockControl(ISignalSheet signalSheet)
        {
            this.InitializeComponent();            
        }

        /// <summary>
        /// Runs on the UI thread through the Windows Forms timer, so the label can be set directly.
        /// </summary>
        private void _clockUpdateTimer_Tick(object sender, EventArgs e)
        {
            DateTime currentTime = DateTime.Now;
            // The "f" specifier shows tenths of a second, e.g. 14:03:27.4.
            _clockLabel.Text = currentTime.ToString("HH:mm:ss.f");
        }

        private void DigitalClockControl_Load(object sender, EventArgs e)
        {
            // The timer starts only once the control loads, so no tick touches the label before it
            // has a handle.
            this._clockUpdateTimer.Start();
        }
    }
}
