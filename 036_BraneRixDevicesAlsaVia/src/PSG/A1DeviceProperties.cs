/*
 * Shows a WinForms panel that pictures which recording sensors sit on a body figure and lists the
 * active channels as text. Each public property stores one flag, label or signal type and calls
 * Refresh when it changes. OnPaint then redraws everything from those fields: first the body
 * image, then one overlay per enabled sensor, then the channel text. GetSensorImage picks the
 * electrode overlay for each ExG channel and tells OnPaint whether the ground electrode overlay is
 * needed. ResetAll puts every flag back to its default, with the respiratory device on and all
 * others off.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.Devices.AlsaVia.Properties;

namespace BraneRix.Devices.AlsaVia.PSG
{
    public class A1DeviceProperties : UserControl
    {
        /// <summary>
        /// Sensor flags read by OnPaint and PopulateChannelLabel. The respiratory device starts on,
        /// so a fresh control already lists its five respiratory channels.
        /// </summary>
        private bool _leftLegtDevice;
        private bool _rightLegDevice;
        private bool _respiratoryDevice = true;
        private bool _oximeterDevice;
        private bool _snoreSoundChannel;
        private bool _nasalPressureChannel;
        private bool _maskPressureChannel;
        private bool _exg1Channel;
        private bool _exg2Channel;
        private bool _etco2Device;

        /// <summary>
        /// Text shown after the "1: " and "2: " prefixes in the channel list. An empty label gives
        /// a line with only the prefix.
        /// </summary>
        private string _exg1Label = string.Empty;
        private string _exg2Label = string.Empty;

        /// <summary>
        /// Signal types that choose the electrode image for each ExG channel. The setters ignore
        /// null, so once set they can only be replaced, not cleared.
        /// </summary>
        private SignalType _exg1Type;
        private SignalType _exg2Type;

        private IContainer components;
        private Label _channelsLabel;

        public A1DeviceProperties()
        {
            InitializeComponent();
            // Double buffering stops the stacked overlay draws in OnPaint from flickering on each
            // Refresh.
            this.DoubleBuffered = true;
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
        /// Rebuilds the channel list from the flags in a fixed order: the header, the five
        /// respiratory lines, real audio, nasal cannula, mask pressure, then the two ExG lines.
        /// Unlike the drawing, the nasal and mask lines can both appear. For example, respiratory
        /// on and ExG1 on with label "C3" gives the header, five lines, then "1: C3".
        /// </summary>
        private void PopulateChannelLabel()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Strings.Channels);
            if (_respiratoryDevice == true)
            {
                sb.AppendLine(Strings.Activity);
                sb.AppendLine(Strings.Position);
                sb.AppendLine(Strings.ThoraxRIP);
                sb.AppendLine(Strings.AbdomenRIP);
                sb.AppendLine(Strings.AudioVolume);
            }
            if (_snoreSoundChannel == true)
            {
                sb.AppendLine(Strings.RealAudio);
            }
            if (_nasalPressureChannel == true)
            {
                sb.AppendLine(Strings.NasalCannula);
            }
            if (_maskPressureChannel == true)
            {
                sb.AppendLine(Strings.MaskPressure);
            }
            if (_exg1Channel == true)
            {
                sb.AppendLine("1: " + _exg1Label);
            }
            if (_exg2Channel == true)
            {
                sb.AppendLine("2: " + _exg2Label);
            }

            _channelsLabel.Text = sb.ToString();
        }
        /// <summary>
        /// Runs after each Refresh. It redraws the figure from the current fields and also rebuilds
        /// the channel text, so every property change reaches both.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
                   try
            {
                e.Graphics.ResetTransform();

                Image bi = Resources.body_illustration;

                // Every overlay uses this same origin (70, 10), so each one is layered over the
                // body image, and later draws land on top of earlier ones.
                int iconX = 70;
                int iconY = 10;

                e.Graphics.InterpolationMode = InterpolationMode.High;
                e.Graphics.DrawImageUnscaled(bi, iconX, iconY);

                if (_leftLegtDevice == true)
                {
                    e.Graphics.DrawImageUnscaled(Resources.electrodes_red_leftleg, iconX, iconY);
                }
                if (_rightLegDevice == true)
                {
                    e.Graphics.DrawImageUnscaled(Resources.electrodes_blue_rightleg, iconX, iconY);
                }
                if (_oximeterDevice == true)
                {
                    e.Graphics.DrawImageUnscaled(Resources.elratro, iconX, iconY);
                }
                if (_snoreSoundChannel == true)
                {
                    e.Graphics.DrawImageUnscaled(Resources.sound, iconX, iconY);
                }
                // Mask and cannula are exclusive here. With both flags on, only the mask is drawn,
                // though both still appear in the channel list.
                if (_maskPressureChannel == true)
                {
                    e.Graphics.DrawImageUnscaled(Resources.mask, iconX, iconY);
                }
                else if (_nasalPressureChannel == true)
                {
                    e.Graphics.DrawImageUnscaled(Resources.cannula, iconX, iconY);
                }


                // Either ExG channel can set this. The green ground electrodes are drawn once,
                // after both channel overlays, however many channels ask for them.
                bool showGroundElectrodes = false;
                if (_exg1Channel == true)
                {
                    if(_exg1Type != null)
                    {
                        Image image = null;
                        showGroundElectrodes |= GetSensorImage(0, _exg1Type, out image);
                        if(image != null)
                        {
                            e.Graphics.DrawImageUnscaled(image, iconX, iconY);
                        }
                    }
                }
                if (_exg2Channel == true)
                {
                    if (_exg2Type != null)
                    {
                        Image image = null;
                        showGroundElectrodes |= GetSensorImage(1, _exg2Type, out image);
                        if (image != null)
                        {
                            e.Graphics.DrawImageUnscaled(image, iconX, iconY);
                        }
                    }
                }
                if(showGroundElectrodes == true)
                {
                     e.Graphics.DrawImageUnscaled(Resources.electrodes_green_ground, iconX, iconY);
                }
                
                // This runs inside the try, so if a draw step throws, the label keeps its previous
                // text.
                this.PopulateChannelLabel();
            }
            catch
            {
            }
            // This sits outside the try, so the base paint and the Paint event still run when
            // drawing fails.
            base.OnPaint(e);
        }

        /// <summary>
        /// Picks the overlay for one ExG channel and returns whether ground electrodes are needed;
        /// every branch returns true. Limb-movement types choose the image by side whatever the
        /// index, so channel 1 with LimbMovementLeft draws the red left-leg image. Other types get
        /// red for index 0 and blue for index 1, and any other index leaves the image null.
        /// </summary>
        private bool GetSensorImage(int channelIndex, SignalType type, out Image image)
        {
            bool addGround = false;
            image = null;

            if (type.Equals(SignalTypes.LimbMovementLeft))
            {
                image = Resources.electrodes_red_leftleg;
                addGround = true;
            }
            else if (type.Equals(SignalTypes.LimbMovementRight))
            {
                image = Resources.electrodes_blue_rightleg;
                addGround = true;
            }
            else
            {
                if (channelIndex == 0)
                {
                    image = Resources.electrodes_red_generic;
                }
                else if (channelIndex == 1)
                {
                    image = Resources.electrodes_blue_generic;
                }
                addGround = true;
            }

            return addGround;
        }

        /// <summary>
        /// The labels are cleared through the fields without their own Refresh. The NasalPressure
        /// and MaskPressure setters always call Refresh, though, so every reset repaints and shows
        /// the empty labels. The two ExG signal types are not reset.
        /// </summary>
        public void ResetAll()
        {
            _exg1Label = string.Empty;
            _exg2Label = string.Empty;

            this.LeftLegDevice = false;
            this.RightLegDevice = false;
            this.RespiratoryDevice = true;
            this.OximeterDevice = false;
            this.SnoreSoundChannel = false;
            this.NasalPressure = false;
            this.MaskPressure = false;
            this.Exg1Channel = false;
            this.Exg2Channel = false;
            this.ETCO2Device = false;
        }
        // poper accessor functions

        public bool LeftLegDevice
        {
            get
            {
                return _leftLegtDevice;
            }
            // Setters repaint only when the value changes, so assigning the current value causes
            // no redraw.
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
            get
            {
                return _rightLegDevice;
            }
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
            get
            {
                return _respiratoryDevice;
            }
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
            get
            {
                return _oximeterDevice;
            }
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
            get
            {
                return _snoreSoundChannel;
            }
            set
            {
                if (value != _snoreSoundChannel)
                {
                    _snoreSoundChannel = value;
                    Refresh();
                }
            }
        }
        public bool NasalPressure
        {
            get
            {
                return _nasalPressureChannel;
            }
            // Unlike most setters, this one calls Refresh even when the value is unchanged.
            set
            {
                if (value != _nasalPressureChannel)
                {
                    _nasalPressureChannel = value;
                }
                Refresh();
            }
        }
        public bool MaskPressure
        {
            get
            {
                return _maskPressureChannel;
            }
            // Calls Refresh on every assignment, as NasalPressure does.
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
            get
            {
                return _exg1Channel;
            }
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
            get
            {
                return _exg1Label;
            }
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
            get
            {
                return _exg1Type;
            }
            set
            {
                // A null value is ignored and keeps the previous type, and an equal type causes no
                // redraw.
                if(value != null && !value.Equals(_exg1Type))
                {
                    _exg1Type = value;
                    Refresh();
                }
            }
        }
        public bool Exg2Channel
        {
            get
            {
                return _exg2Channel;
            }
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
            get
            {
                return _exg2Label;
            }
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
            get
            {
                return _exg2Type;
            }
            set
            {
                // Same rule as Exg1Type: null is ignored and an equal type causes no redraw.
                if (value != null && !value.Equals(_exg2Type))
                {
                    _exg2Type = value;
                    Refresh();
                }
            }
        }
        public bool ETCO2Device
        {
            get
            {
                return _etco2Device;
            }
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
        /// The label's layout comes from the resource file. Its transparent background and gray
        /// text let the body figure painted in OnPaint show behind it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(A1DeviceProperties));
            this._channelsLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _channelsLabel
            // 
            resources.ApplyResources(this._channelsLabel, "_channelsLabel");
            this._channelsLabel.BackColor = System.Drawing.Color.Transparent;
            this._channelsLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._channelsLabel.Name = "_channelsLabel";
            // 
            // A1DeviceProperties
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._channelsLabel);
            this.DoubleBuffered = true;
            this.Name = "ChildDeviceProperties";
            this.ResumeLayout(false);
        }
    }
}
