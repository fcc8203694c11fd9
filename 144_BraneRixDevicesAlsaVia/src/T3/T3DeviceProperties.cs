/*
 * User control that draws a body illustration with sensor overlays and a text list of channels,
 * both chosen by boolean flags, labels and signal types. Each property setter stores its value and
 * calls Refresh, which repaints at once. OnPaint stacks every enabled overlay at the same origin
 * and then rebuilds the channel label, so the label text changes only when the control paints.
 * ResetAll returns the flags to their defaults, with only the respiratory flag on.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.Devices.AlsaVia.T3
{
    public class T3DeviceProperties : UserControl
    {
        private bool _leftLegtDevice;
        private bool _rightLegDevice;
        private bool _oximeterDevice;
        private bool _snoreSoundChannel;
        private bool _nasalPressureChannel;
        private bool _maskPressureChannel;
        private bool _exg1Channel;
        private bool _exg2Channel;
        private bool _etco2Device;
        /// <summary>
        /// The only flag on by default; it adds the five respiratory lines to the channel list.
        /// </summary>
        private bool _respiratoryDevice = true;
        private string _exg1Label = string.Empty;
        private string _exg2Label = string.Empty;
        /// <summary>
        /// Null until set; the setters ignore null, so once a type is set it can only be replaced
        /// by another type.
        /// </summary>
        private SignalType _exg1Type;
        private SignalType _exg2Type;
        private System.ComponentModel.IContainer components = null;
        private Label _channelsLabel;

        public T3DeviceProperties()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the text line by line in a fixed order: the Channels heading, the five
        /// respiratory lines, then snore sound, nasal pressure, mask pressure and the two EXG
        /// lines, each prefixed with its number. With respiratory and EXG 1 on and Exg1Label "X",
        /// the label holds seven lines, the last being "1: X".
        /// </summary>
        private void PopulateChannelLabel()
        {
            StringBuilder channels = new StringBuilder();
            channels.AppendLine(Strings.Channels);
            if (_respiratoryDevice)
            {
                channels.AppendLine(Strings.Activity);
                channels.AppendLine(Strings.Position);
                channels.AppendLine(Strings.ThoraxRIP);
                channels.AppendLine(Strings.AbdomenRIP);
                channels.AppendLine(Strings.Label_AudioVolume);
            }
            if (_snoreSoundChannel)
            {
                channels.AppendLine(Strings.RealAudio);
            }
            if (_nasalPressureChannel)
            {
                channels.AppendLine(Strings.NasalCannula);
            }
            if (_maskPressureChannel)
            {
                channels.AppendLine(Strings.Label_MaskPressure);
            }
            if (_exg1Channel)
            {
                channels.AppendLine("1: " + _exg1Label);
            }
            if (_exg2Channel)
            {
                channels.AppendLine("2: " + _exg2Label);
            }
            _channelsLabel.Text = channels.ToString();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                e.Graphics.ResetTransform();
                Image img = Properties.Resources.body_illustration;

                // Every overlay is drawn unscaled at the same (70, 10) origin as the body picture,
                // so each one is placed by its own pixels relative to that picture.
                int x = 70;
                int y = 10;

                e.Graphics.InterpolationMode = InterpolationMode.High;
                e.Graphics.DrawImageUnscaled(img, x, y);

                if (_leftLegtDevice)
                {
                    e.Graphics.DrawImageUnscaled(Properties.Resources.electrodes_red_leftleg, x, y);
                }

                if (_rightLegDevice)
                {
                    e.Graphics.DrawImageUnscaled(Properties.Resources.electrodes_blue_rightleg, x, y);
                }

                if (_oximeterDevice)
                {
                    e.Graphics.DrawImageUnscaled(Properties.Resources.elratro, x, y);
                }

                if (_snoreSoundChannel)
                {
                    e.Graphics.DrawImageUnscaled(Properties.Resources.sound, x, y);
                }

                // Mask pressure takes precedence: the cannula is drawn only when nasal pressure is
                // on and mask pressure is off.
                if (_maskPressureChannel)
                {
                    e.Graphics.DrawImageUnscaled(Properties.Resources.mask, x, y);
                }
                else if (_nasalPressureChannel)
                {
                    e.Graphics.DrawImageUnscaled(Properties.Resources.cannula, x, y);
                }

                // Becomes true when either EXG channel is on with a type set, because
                // GetSensorImage returns true in every branch.
                bool showGroundElectrode = false;
                if (_exg1Channel)
                {
                    Image image;
                    // An EXG channel with no type yet draws nothing and leaves the ground
                    // electrode off.
                    if (_exg1Type!=null)
                    {
                        showGroundElectrode = GetSensorImage(0, _exg1Type, out image) || showGroundElectrode;
                        if (image!=null)
                        {
                            e.Graphics.DrawImageUnscaled(image, x, y);
                        }
                    }
                }

                if (_exg2Channel)
                {
                    Image image;
                    if (_exg2Type!=null)
                    {
                        showGroundElectrode = GetSensorImage(1, _exg2Type, out image) || showGroundElectrode;
                        if (image!=null)
                        {
                            e.Graphics.DrawImageUnscaled(image, x, y);
                        }
                    }
                }

                if (showGroundElectrode)
                {
                    e.Graphics.DrawImageUnscaled(Properties.Resources.electrodes_green_ground, x, y);
                }

                // The label text is rebuilt on every paint from the same flags as the drawing.
                PopulateChannelLabel();
            }
            catch
            {
            }
            // Any exception while drawing is swallowed, so the base paint still runs.
            base.OnPaint(e);
        }

        /// <summary>
        /// Left and right limb-movement types map to the leg electrode images. Any other type gets
        /// the generic red image for channel 0, the generic blue image for channel 1, and no image
        /// for other indices. Every branch returns true.
        /// </summary>
        private bool GetSensorImage(int channelIndex, SignalType type, out Image image)
        {
            bool show = false;
            image = null;

            if (type.Equals(SignalTypes.LimbMovementLeft))
            {
                image = Properties.Resources.electrodes_red_leftleg;
                show = true;
            }
            else if (type.Equals(SignalTypes.LimbMovementRight))
            {
                image = Properties.Resources.electrodes_blue_rightleg;
                show = true;
            }
            else
            {
                if (channelIndex == 0)
                {
                    image = Properties.Resources.electrodes_red_generic;
                }
                else if (channelIndex == 1)
                {
                    image = Properties.Resources.electrodes_blue_generic;
                }
                show = true;
            }
            return show;
        }

        /// <summary>
        /// The labels are cleared through the fields, so they trigger no repaint of their own, and
        /// each flag setter repaints only if its value changes. The EXG types keep their current
        /// values.
        /// </summary>
        public void ResetAll()
        {
            _exg1Label = string.Empty;
            _exg2Label = string.Empty;
            LeftLegDevice = false;
            RightLegDevice = false;
            RespiratoryDevice = true;
            OximeterDevice = false;
            SnoreSoundChannel = false;
            NasalPressure = false;
            MaskPressure = false;
            Exg1Channel = false;
            Exg2Channel = false;
            ETCO2Device = false;
        }

        public bool LeftLegDevice
        {
            get => _leftLegtDevice;
            set
            {
                if (value != _leftLegtDevice)
                {
                    _leftLegtDevice = value;
                    Refresh();
                }
            }
        }

        public bool RightLegDevice
        {
            get => _rightLegDevice;
            set
            {
                if (value != _rightLegDevice)
                {
                    _rightLegDevice = value;
                    Refresh();
                }
            }
        }

        public bool RespiratoryDevice
        {
            get => _respiratoryDevice;
            set
            {
                if (value != _respiratoryDevice)
                {
                    _respiratoryDevice = value;
                    Refresh();
                }
            }
        }

        public bool OximeterDevice
        {
            get => _oximeterDevice;
            set
            {
                if (value != _oximeterDevice)
                {
                    _oximeterDevice = value;
                    Refresh();
                }
            }
        }

        public bool SnoreSoundChannel
        {
            get => _snoreSoundChannel;
            set
            {
                if (value != _snoreSoundChannel)
                {
                    _snoreSoundChannel = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Unlike most setters here, this one calls Refresh even when the value is unchanged.
        /// </summary>
        public bool NasalPressure
        {
            get => _nasalPressureChannel;
            set
            {
                if (value != _nasalPressureChannel)
                {
                    _nasalPressureChannel = value;
                }
                Refresh();
            }
        }

        /// <summary>
        /// Also refreshes on every assignment, changed or not.
        /// </summary>
        public bool MaskPressure
        {
            get => _maskPressureChannel;
            set
            {
                if (value != _maskPressureChannel)
                {
                    _maskPressureChannel = value;
                }
                Refresh();
            }
        }

        public bool Exg1Channel
        {
            get => _exg1Channel;
            set
            {
                if (value != _exg1Channel)
                {
                    _exg1Channel = value;
                    Refresh();
                }
            }
        }

        public string Exg1Label
        {
            get => _exg1Label;
            set
            {
                if (value != _exg1Label)
                {
                    _exg1Label = value;
                    Refresh();
                }
            }
        }

        public SignalType Exg1Type
        {
            get => _exg1Type;
            set
            {
                // Null is ignored, and comparison goes through SignalType.Equals, so assigning an
                // equal instance causes no repaint.
                if (value != null && !value.Equals(_exg1Type))
                {
                    _exg1Type = value;
                    Refresh();
                }
            }
        }

        public bool Exg2Channel
        {
            get => _exg2Channel;
            set
            {
                if (value != _exg2Channel)
                {
                    _exg2Channel = value;
                    Refresh();
                }
            }
        }

        public string Exg2Label
        {
            get => _exg2Label;
            set
            {
                if (value != _exg2Label)
                {
                    _exg2Label = value;
                    Refresh();
                }
            }
        }

        public SignalType Exg2Type
        {
            get => _exg2Type;
            set
            {
                // Same rule as Exg1Type: null is ignored and an equal type causes no repaint.
                if (value != null && !value.Equals(_exg2Type))
                {
                    _exg2Type = value;
                    Refresh();
                }
            }
        }

        public bool ETCO2Device
        {
            get => _etco2Device;
            set
            {
                if (value != _etco2Device)
                {
                    _etco2Device = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Double buffering is turned on here, so the stacked images are composed off-screen before
        /// each repaint is shown.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(T3DeviceProperties));
            _channelsLabel = new Label();
            SuspendLayout();
            // 
            // _channelsLabel
            // 
            resources.ApplyResources(_channelsLabel, "_channelsLabel");
            _channelsLabel.BackColor = Color.Transparent;
            _channelsLabel.ForeColor = SystemColors.GrayText;
            _channelsLabel.Name = "_channelsLabel";
            // 
            // T3DeviceProperties
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_channelsLabel);
            DoubleBuffered = true;
            Name = "T3DeviceProperties";
            ResumeLayout(false);
        }
    }
}
