/*
 * Wizard page that shows a device image, type name, summary and info text around a hosted
 * DeviceConnectionControl. The page's IsValid and OnApply go straight to that control's DataValid
 * and Save.
 */
using System.Drawing;

namespace BraneRix.UI.Forms.Controls.DeviceManager
{
    public partial class DeviceConnectionPage : WizardPage
    {
        private readonly DeviceConnectionControl _connectionControl;
        public DeviceConnectionPage( DeviceConnectionControl connectionControl, Image largeDeviceImage, string deviceTypeName,
                                     string deviceSummary, string info = "" )
        {
            _connectionControl = connectionControl;
            InitializeComponent();
            pictureBox1.Image             = largeDeviceImage;
            _deviceDescriptionLabel.Text = deviceSummary;
            Description                   = deviceTypeName;

            // Each DataChanged from the hosted control is passed on as this page's status change.
            connectionControl.DataChanged += (sender, args) => RaiseStatusChanged();
            _connectionControlPanel.Controls.Add(connectionControl);
            // Null and empty info both give an empty label.
            _infoLabel.Text = string.IsNullOrEmpty( info ) ? string.Empty : info;

        }

        public override void OnApply()
        {
            _connectionControl.Save();
        }

        public override bool IsValid => _connectionControl.DataValid();
    }
}
