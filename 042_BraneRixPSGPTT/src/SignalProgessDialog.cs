// Written from its caller PTTToolDialog: shows a derived signal's computation, which its
// Initialize has started, and closes with OK when the signal is done, or with Cancel after stopping it.
using System;
using System.Linq;
using System.Windows.Forms;
using BraneRix.DataEngine.DerivedSignals;

namespace BraneRix.PSGPTT
{
    internal class SignalProgessDialog : Form
    {
        private readonly CachedFileDerivedSignal _signal;
        private readonly TimeSpan _duration;
        private readonly ProgressBar _progress = new ProgressBar { Dock = DockStyle.Top, Maximum = 1000 };
        private readonly Timer _timer = new Timer { Interval = 100 };

        /// <param name="duration">the source data the signal is computed over, which the progress is measured against</param>
        public SignalProgessDialog(CachedFileDerivedSignal signal, TimeSpan duration)
        {
            _signal = signal;
            _duration = duration;
            var cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
            cancel.Click += (s, e) => { _signal.Cancel = true; _signal.WaitForSignal(); DialogResult = DialogResult.Cancel; };
            Controls.AddRange(new Control[] { _progress, cancel });
            Height = 100;
            _timer.Tick += OnTick;
            Shown += (s, e) => _timer.Start();
        }

        private void OnTick(object sender, EventArgs e)
        {
            if (!_signal.IsProcessing)
            {
                _timer.Stop();
                DialogResult = DialogResult.OK;
                return;
            }
            double done = _signal.Sessions.Items.Sum(s => (s.StopTime - s.StartTime).TotalSeconds);
            _progress.Value = _duration.TotalSeconds > 0 ? (int)Math.Min(1000, 1000 * done / _duration.TotalSeconds) : 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
