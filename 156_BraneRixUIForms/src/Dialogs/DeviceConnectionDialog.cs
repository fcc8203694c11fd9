/*
 * Device status dialog used while a recording starts. It closes by itself once every device is
 * recording, and its button panel is shown so the user can cancel or stop.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Dialogs
{
    public partial class DeviceConnectionDialog : DeviceConnectionStatusDialog
    {

        public DeviceConnectionDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base constructor builds the status rows and hides the button panel. The panel is
        /// shown again here, and canCancel picks which label the abort button gets.
        /// </summary>
        public DeviceConnectionDialog(IRootDevice rootDevice, bool canCancel) :
            base(rootDevice)
        {
            InitializeComponent();
            this.CloseWhenDevicesReady = true;
            this.ShowButtons();
            if (canCancel)
            {
                base.button1.Text = Strings.CancelRecording;
            }
            else
            {
                base.button1.Text = Strings.StopRecording;
            }
        }
        private void ShowButtons()
        {
            // show the button panel so the user can cancel or stop the recording
            this.SuspendLayout();
            this._buttonPanel.Visible = true;
            this.ResumeLayout();
        }
    }
}
