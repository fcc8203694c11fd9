/*
 * Holds recording device controls and video device controls in one flow panel, ordering them by
 * device category and passing their changes on as one event. Each AddControl call stores the
 * control in its list, subscribes to its include/exclude and template-change events, and lays out
 * all stored controls again. The two getters read the panel's children back by type.
 */
#region namespace imports

using Lorvitor.ComponentModel;
using BraneRix.DataEngine;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace BraneRix.Devices
{
    public partial class RecordingDevicesControl : BraneRix.UI.Forms.Controls.RoundedCornerControl
    {
        #region Events

        /// <summary>
        ///     Occurs when the devices are updated.
        /// </summary>
        public event EventHandler DevicesUpdated;

        #endregion

        #region public fields

        /// <summary>
        /// Every control passed to AddControl is kept here in insertion order, and each layout pass
        /// walks the whole of both lists, not just the newest control.
        /// </summary>
        public readonly List<RecordingDeviceControl> _deviceControls = new List<RecordingDeviceControl>();
        public readonly List<RecordingVideoDeviceControl> _deviceVideoControls = new List<RecordingVideoDeviceControl>();

        #endregion

        #region constructors

        public RecordingDevicesControl()
        {
            InitializeComponent();
        }

        #endregion

        #region public methods

        /// <summary>
        ///     Adds the control.
        /// </summary>
        /// <param name="ctrl">The control.</param>
        public void AddControl(RecordingDeviceControl ctrl)
        {
            _deviceControls.Add(ctrl);
            // Both events go to the same handler, so a DevicesUpdated subscriber cannot tell which
            // kind of change happened or which control raised it.
            ctrl.DeviceIncludedExcluded += DeviceUpdated;
            ctrl.DeviceTemplateChanged += DeviceUpdated;
            // The panel order is main and main-kit devices, then PAP, then every other category,
            // then all video controls, with insertion order kept inside each group. For example,
            // adding a PAP device, then a main device, then a video device gives main, PAP, video.
            DisplayControls();
        }

        /// <summary>
        ///     Adds the control.
        /// </summary>
        /// <param name="ctrl">The control.</param>
        public void AddControl(RecordingVideoDeviceControl ctrl)
        {
            _deviceVideoControls.Add(ctrl);
            ctrl.DeviceIncludedExcluded += DeviceUpdated;
            ctrl.DeviceTemplateChanged += DeviceUpdated;
            DisplayControls();
        }

        #endregion

        #region private methods

        /// <summary>
        ///     Displays the controls.
        /// </summary>
        private void DisplayControls()
        {
            // Display PSG controls first
            _deviceControls
                .Where(dc => dc.DeviceInformation.Category == DeviceCategory.Main || dc.DeviceInformation.Category == DeviceCategory.Mainkit)
                .ToList()
                .ForEach(control => flowLayoutPanel1.Controls.Add(control));

            // Display PAP controls next
            _deviceControls
                .Where(dc => dc.DeviceInformation.Category == DeviceCategory.PAP)
                .ToList()
                .ForEach(control => flowLayoutPanel1.Controls.Add(control));

            // Display remaining controls
            _deviceControls
                .Where(dc => dc.DeviceInformation.Category != DeviceCategory.PAP && dc.DeviceInformation.Category != DeviceCategory.Main && dc.DeviceInformation.Category != DeviceCategory.Mainkit)
                .ToList()
                .ForEach(control => flowLayoutPanel1.Controls.Add(control));

            // Add all video controls
            _deviceVideoControls.ForEach(control => flowLayoutPanel1.Controls.Add(control));
        }

        /// <summary>
        ///     Raises the <see cref="DevicesUpdated" /> event.
        /// </summary>
        private void DeviceUpdated(object sender, EventArgs eventArgs)
        {
            // The container raises DevicesUpdated with itself as sender and empty arguments,
            // dropping the child's sender and arguments.
            if (DevicesUpdated != null)
                DevicesUpdated(this, EventArgs.Empty);
        }

        /// <summary>
        ///     Gets the device controls.
        /// </summary>
        /// <returns></returns>
        public List<RecordingDeviceControl> GetDeviceControls()
        {
            // Reads the panel's children filtered by type rather than _deviceControls, so the
            // result follows the panel's child order and holds only controls currently in the
            // panel.
            return flowLayoutPanel1.Controls.OfType<RecordingDeviceControl>().ToList();
        }

        /// <summary>
        ///     Gets the video device controls.
        /// </summary>
        /// <returns></returns>
        public List<RecordingVideoDeviceControl> GetVideoDeviceControls()
        {
            return flowLayoutPanel1.Controls.OfType<RecordingVideoDeviceControl>().ToList();
        }

        #endregion
    }
}
