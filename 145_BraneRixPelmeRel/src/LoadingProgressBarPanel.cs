/*
 * Shows a centered waiting label until StartProgress gets progress arguments, then hides the label
 * and adds a progress bar control centered in the panel at 40% of its width. StopProgress removes
 * and disposes that bar, and size changes re-center it.
 */
using Lorvitor.ComponentModel.UI;
using Lorvitor.ComponentModel.Cloud;
using System;
using Lorvitor.CommonImages;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;
using System.Drawing;

namespace BraneRix.PelmeRel
{
    public partial class LoadingProgressBarPanel : System.Windows.Forms.UserControl, IProgressPanel
    {
        LorvitorCloudProgressBarControl _progressBarControl;

        public LoadingProgressBarPanel()
        {
            InitializeComponent();
        }

        public void StartProgress(EventArgs e)
        {
            // Arguments of any other type are ignored and the label stays shown.
            if (!(e is ILorvitorCloudProgressBarArgs args))
                return;
            
            _infoLabel.Visible = false;
            _progressBarControl = new LorvitorCloudProgressBarControl(args);
            SetLocationAndWidth();
            Controls.Add(_progressBarControl);
        }

        public void StopProgress()
        {
            Controls.Remove(this._progressBarControl);
            _progressBarControl?.Dispose();
        }

        public string Info { get; set; }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetLocationAndWidth();
        }

        private void SetLocationAndWidth()
        {
            // Resizing can happen before any bar exists, so there is nothing to place yet.
            if (_progressBarControl == null)
                return;

            // A 591-pixel-wide panel gives a bar 236 wide (236.4 truncated), placed at x = 295 -
            // 118 = 177.
            _progressBarControl.Width = (int)(Width * 0.4);
            _progressBarControl.Location = new System.Drawing.Point(Width / 2 - _progressBarControl.Width / 2, Height / 2 - _progressBarControl.Height / 2);
        }
    }
}
