using System;
using System.Windows.Forms;

namespace Lorvitor.Upgrader.UI
{
    /// <summary>
    /// One row of the upgrade dialog: what is upgraded (title and details), where (the path), and
    /// the job's progress. The upgrade thread reports progress through SetProgressBar.
    /// </summary>
    public class UpgradeJob : UserControl
    {
        readonly ProgressBar _progressBar = new ProgressBar { Dock = DockStyle.Bottom, Minimum = 0, Maximum = 100 };

        public UpgradeJob(string title, string details, string path)
        {
            Width = 500;
            Height = 60;
            Controls.Add(new Label { Text = details + " " + path, Dock = DockStyle.Top, AutoEllipsis = true });
            Controls.Add(new Label { Text = title, Dock = DockStyle.Top, Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold) });
            Controls.Add(_progressBar);
        }

        /// <summary>Percent done, 0 to 100; callable from any thread.</summary>
        public void SetProgressBar(int percent)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => SetProgressBar(percent)));
                return;
            }
            _progressBar.Value = Math.Max(0, Math.Min(100, percent));
        }
    }
}
