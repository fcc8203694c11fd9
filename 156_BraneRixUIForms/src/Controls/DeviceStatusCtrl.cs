/*
 * Shows one device's online status as an icon, the device name and a message on a single flowing
 * row. The full constructor stores the id and status, builds the child controls, then calls
 * SetStatus, which swaps the icon for the status and shortens the message when name plus message
 * would be wider than the control. The parameterless constructor only builds the controls, so
 * DeviceId stays 0 and the labels keep their placeholder texts.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.UI.Forms.Controls
{
    public partial class DeviceStatusCtrl : UserControl
    {
        public int DeviceId { get; private set; }
        public OnlineStatus DeviceStatus { get; private set; }
        public DeviceStatusCtrl()
        {
            InitializeComponent();
        }

        public DeviceStatusCtrl(int deviceId, string deviceName, OnlineStatus deviceStatus, string message)
        {
            DeviceId = deviceId;
            DeviceStatus = deviceStatus;

            // The labels exist only after InitializeComponent, so the name and SetStatus have to
            // come after it.
            InitializeComponent();
            _deviceNameLbl.Text = deviceName;
            SetStatus(deviceStatus, message);
        }

        public void SetStatus(OnlineStatus status, string message)
        {
            // The private overload clears the message and sets the icon, and the new text is
            // assigned right after.
            SetStatus(status);
            _messageLbl.Text = message;

            // Space is counted from the name label's left edge. With Width 360 and the name at X
            // 25 this is 335. If the message measures 200 and the name plus "..." measures 150,
            // then 335 < 350, so Trim gets 335 - 150 = 185.
            var strWidth = Width - _deviceNameLbl.Location.X;
            var msgWidth = TextRenderer.MeasureText(message, _messageLbl.Font).Width;
            var devWidth = TextRenderer.MeasureText(_deviceNameLbl.Text + "...", _deviceNameLbl.Font).Width;
            if (strWidth < (msgWidth + devWidth))
            {
                _messageLbl.Trim(strWidth - devWidth);
            }
        }

        void SetStatus(OnlineStatus status)
        {
            _messageLbl.Text = "";
            DeviceStatus = status;
            UpdateStatusImage();
        }

        void UpdateStatusImage()
        {
            // Busy and Warning share the warning icon. Any other value, including ones not listed,
            // gets a still image from the moving spinner.
            switch (DeviceStatus)
            {
                case OnlineStatus.OK:
                    _statusImage.Image = Images.Ok;
                    break;
                case OnlineStatus.Error:
                    _statusImage.Image = Images.Red_Delete_16;
                    break;
                case OnlineStatus.Busy:
                case OnlineStatus.Warning:
                    _statusImage.Image = Images.Warning;
                    break;
                default:
                    _statusImage.Image = Images.MovingSpinner.ToImage();
                    break;
            }
        }

    }
}
