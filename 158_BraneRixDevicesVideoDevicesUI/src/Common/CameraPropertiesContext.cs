/*
 * Carries the settings a camera template wizard needs. Each device plugin's
 * CreateRecordingTemplate fills it and hands it to CameraTemplateWizard.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.VideoDevicesUI.Common
{
    internal class CameraPropertiesContext
    {
        public string DeviceType { get; set; }
        public string DeviceID { get; set; }
        public string WizardTitle { get; set; }
        public string CameraTitle { get; set; }
        public string CameraDescription { get; set; }
        public System.Drawing.Image CameraImage { get; set; }
        public bool SupportsAudio { get; set; }
        /// <summary>
        /// Takes two strings and returns a bool. The plugins pass their validateName argument
        /// through unchanged.
        /// </summary>
        public Func<string, string, bool> ValidNameCallback { get; set; }
        public RecordingTemplate Template { get; set; }
    }
}
