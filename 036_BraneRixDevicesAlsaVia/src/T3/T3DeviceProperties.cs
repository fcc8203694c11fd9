/*
 * Shows which sensors of a device are in use by painting a body illustration with overlay images
 * and listing the active channels in a label. Each public property stores one flag, label or
 * signal type and calls Refresh, which repaints the control at once. OnPaint then reads all the
 * fields, draws the matching overlays and rebuilds the label text through PopulateChannelLabel, so
 * the picture depends only on the fields' final values, not on the order they were set. ResetAll
 * returns the flags and labels to their starting values.
 */
namespace BraneRix.Devices.AlsaVia.T3
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Text;
    using System.Windows.Forms;

    using Properties = BraneRix.Devices.AlsaVia.Properties;
    using Strings = BraneRix.CommonStrings.Strings;
    using SignalTypes = BraneRix.ComponentModel.SignalTypes;
    using SignalType = BraneRix.ComponentModel.SignalType;

    public class T3DeviceProperties : UserControl
    {

        #region Member variables

        private bool _leftLegtDevice;
        private bool _rightLegDevice;
        /// <summary>
        /// Respiratory channels are shown from the start, and ResetAll restores this true value
        /// rather than false.
        /// </summary>
        private bool _respiratoryDevice = true;
        private bool _oximeterDevice;
        private bool _snoreSoundChannel;
        private bool _nasalPressureChannel;
        private bool _maskPressureChannel;
        private bool _exg1Channel;
        /// <summary>
        /// Each label follows its prefix, "1: " or "2: ", in the channel list; setting one repaints
        /// only when the string differs.
        /// </summary>
        private string _exg1Label = string.Empty;
        private bool _exg2Channel;
        private string _exg2Label = string.Empty;
        private bool _etco2Device;
        /// <summary>
        /// Null until a non-null type is assigned; while null, that channel's electrodes are not
        /// drawn even when its channel flag is on.
        /// </summary>
        private SignalType _exg1Type;
        private SignalType _exg2Type;

        #endregion

        #region Form constructors

        public T3DeviceProperties()
        {
            InitializeComponent();
        }
        #endregion

        #region Override methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Populates the channel label based on what is being displayed above, as might be useful.
        /// </summary>
        private void PopulateChannelLabel()
        {
            // A header line comes first, then one line per enabled channel. For example,
            // respiratory on plus EXG1 labelled "EMG" gives the header, five respiratory lines and
            // "1: EMG". The oximeter and leg flags add no line here; they show only in the
            // picture.
            System.Text.StringBuilder sb = new StringBuilder();

            sb.AppendLine(Strings.Channels);

            if (_respiratoryDevice)
            {
                sb.AppendLine(Strings.Activity);
                sb.AppendLine(Strings.Position);
                sb.AppendLine(Strings.ThoraxRIP);
                sb.AppendLine(Strings.AbdomenRIP);
                sb.AppendLine(Strings.AudioVolume);
            }
            if (_snoreSoundChannel)
            {
                sb.AppendLine(Strings.RealAudio);
            }
            if (_nasalPressureChannel)
            {
                sb.AppendLine(Strings.NasalCannula);
            }
            if (_maskPressureChannel)
            {
                sb.AppendLine(Strings.MaskPressure);
            }
            if (_exg1Channel)
            {
                sb.AppendLine("1: " + _exg1Label);
            }
            if (_exg2Channel)
            {
                sb.AppendLine("2: " + _exg2Label);
            }
            this._channelsLabel.Text = sb.ToString();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // An exception thrown while drawing or building the label stops the remaining layers
            // and is discarded; base.OnPaint still runs afterwards.
            try
            {
                // Clearing any transform makes the fixed offsets below plain pixel positions
                // within the control.
                e.Graphics.ResetTransform();

                Image bodyImage = Properties.Resources.body_illustration;

                // Every overlay is drawn unscaled at this same offset as the body image, so each
                // overlay resource has to line up with the body illustration at its own size;
                // changing the offset for one layer alone would misalign it.
                int xOffset = 70;
                int yOffset = 10;

                e.Graphics.InterpolationMode = InterpolationMode.High;

                e.Graphics.DrawImageUnscaled(bodyImage, xOffset, yOffset);

                // Layers are drawn in this order, so a later image covers an earlier one wherever
                // they overlap.
                if (_leftLegtDevice)
                {
                    e.Graphics.DrawImageUnscaled(
                            Properties.Resources.electrodes_red_leftleg,
                            xOffset,
                            yOffset);
                }
                if (_rightLegDevice)
                {
                    e.Graphics.DrawImageUnscaled(
                            Properties.Resources.electrodes_blue_rightleg,
                            xOffset,
                            yOffset);
                }
                if (_oximeterDevice)
                {
                    e.Graphics.DrawImageUnscaled(
                            Properties.Resources.elratro,
                            xOffset,
                            yOffset);
                }
                if (_snoreSoundChannel)
                {
                    e.Graphics.DrawImageUnscaled(
                            Properties.Resources.sound,
                            xOffset,
                            yOffset);
                }
                // Mask and cannula exclude each other in the picture: with both flags on, only the
                // mask is drawn, though the label still lists both channels.
                if (_maskPressureChannel)
                {
                    e.Graphics.DrawImageUnscaled(
                            Properties.Resources.mask,
                            xOffset,
                            yOffset);
                }
                else if (_nasalPressureChannel)
                {
                    e.Graphics.DrawImageUnscaled(
                            Properties.Resources.cannula,
                            xOffset,
                            yOffset);
                }

                bool drawElectrodeGround = false;
                if ((_exg1Channel) && (_exg1Type != null))
                {
                    Image electrodesImage = null;

                    // GetSensorImage is the left operand of the || so it runs even when the ground
                    // flag is already true; with the operands swapped, short-circuiting would skip
                    // the call for the second channel and leave its image null. Every branch of
                    // GetSensorImage returns true, so the ground image appears whenever either EXG
                    // channel is on with a type set.
                    drawElectrodeGround = (GetSensorImage(0, _exg1Type, out electrodesImage) || drawElectrodeGround);

                    if (electrodesImage != null)
                    {
                        e.Graphics.DrawImageUnscaled(
                            electrodesImage,
                            xOffset,
                            yOffset);
                    }
                }

                if ((_exg2Channel) && (_exg2Type != null))
                {
                    Image electrodesImage = null;

                    drawElectrodeGround = (GetSensorImage(1, _exg2Type, out electrodesImage) || drawElectrodeGround);

                    if (electrodesImage != null)
                    {
                        e.Graphics.DrawImageUnscaled(
                            electrodesImage,
                            xOffset,
                            yOffset);
                    }
                }

                // The ground image is drawn last, above both electrode overlays.
                if (drawElectrodeGround)
                {
                    e.Graphics.DrawImageUnscaled(
                        Properties.Resources.electrodes_green_ground,
                        xOffset,
                        yOffset);
                }

                // The label text is rebuilt on each paint, so it follows every property change
                // that triggered a Refresh.
                this.PopulateChannelLabel();
            }
            catch
            {
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Left and right limb movement types reuse the same red left-leg and blue right-leg images
        /// as LeftLegDevice and RightLegDevice, so a channel of that type looks the same as the
        /// matching leg flag. Any other type gets a generic red image for index 0 and blue for
        /// index 1; any other index leaves image null but still returns true.
        /// </summary>
        private bool GetSensorImage(int channelIndex, SignalType type, out Image image)
        {
            bool found = false;
            image = null;
            if (type.Equals(SignalTypes.LimbMovementLeft))
            {
                image = Properties.Resources.electrodes_red_leftleg;
                found = true;
            }
            else if (type.Equals(SignalTypes.LimbMovementRight))
            {
                image = Properties.Resources.electrodes_blue_rightleg;
                found = true;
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
                found = true;
            }

            return found;
        }
        #endregion

        #region Public properties

        public void ResetAll()
        {
            // The labels are written straight to the fields, so they cause no Refresh of their
            // own; the setters below repaint only on a change, except NasalPressure and
            // MaskPressure, which repaint every time. Exg1Type and Exg2Type keep their current
            // values.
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
            get { return _leftLegtDevice; }
            set
            {
                // An unchanged value skips Refresh, so repeated sets with the same value cost no
                // repaint; the other boolean setters except NasalPressure and MaskPressure follow
                // the same pattern.
                if (value != _leftLegtDevice)
                {
                    _leftLegtDevice = value;
                    this.Refresh();
                }
            }
        }

        public bool RightLegDevice
        {
            get { return _rightLegDevice; }
            set
            {
                if (value != _rightLegDevice)
                {
                    _rightLegDevice = value;
                    this.Refresh();
                }
            }
        }

        public bool RespiratoryDevice
        {
            get { return _respiratoryDevice; }
            set
            {
                if (value != _respiratoryDevice)
                {
                    _respiratoryDevice = value;
                    this.Refresh();
                }
            }
        }

        public bool OximeterDevice
        {
            get { return _oximeterDevice; }
            set
            {
                if (value != _oximeterDevice)
                {
                    _oximeterDevice = value;
                    this.Refresh();
                }
            }
        }

        public bool SnoreSoundChannel
        {
            get { return _snoreSoundChannel; }
            set
            {
                if (value != _snoreSoundChannel)
                {
                    _snoreSoundChannel = value;
                    this.Refresh();
                }
            }
        }

        public bool NasalPressure
        {
            get { return _nasalPressureChannel; }
            set
            {
                if (value != _nasalPressureChannel)
                {
                    _nasalPressureChannel = value;
                }
                // Refresh sits outside the check, so setting this property always repaints, even
                // with the current value.
                this.Refresh();
            }
        }

        public bool MaskPressure
        {
            get { return _maskPressureChannel; }
            set
            {
                if (value != _maskPressureChannel)
                {
                    _maskPressureChannel = value;
                }
                // As with NasalPressure, every set repaints whether or not the value changed.
                this.Refresh();
            }
        }

        public bool Exg1Channel
        {
            get { return _exg1Channel; }
            set
            {
                if (value != _exg1Channel)
                {
                    _exg1Channel = value;
                    this.Refresh();
                }
            }
        }

        public string Exg1Label
        {
            get { return _exg1Label; }
            set
            {
                // String inequality compares contents, so assigning an equal string does not
                // repaint.
                if (value != _exg1Label)
                {
                    _exg1Label = value;
                    this.Refresh();
                }
            }
        }

        public SignalType Exg1Type
        {
            get { return _exg1Type; }
            set
            {
                // Null is ignored rather than stored, so once a type is set this setter cannot
                // clear it; SignalType's Equals decides what counts as a change.
                if ((value != null) && (!value.Equals(_exg1Type)))
                {
                    _exg1Type = value;
                    this.Refresh();
                }
            }
        }

        public bool Exg2Channel
        {
            get { return _exg2Channel; }
            set
            {
                if (value != _exg2Channel)
                {
                    _exg2Channel = value;
                    this.Refresh();
                }
            }
        }

        public string Exg2Label
        {
            get { return _exg2Label; }
            set
            {
                if (value != _exg2Label)
                {
                    _exg2Label = value;
                    this.Refresh();
                }
            }
        }

        public SignalType Exg2Type
        {

            get { return _exg2Type; }
            set
            {
                // Same rule as Exg1Type: a null value is ignored, and only a type that is not
                // Equal to the current one repaints.
                if ((value != null) && (!value.Equals(_exg2Type)))
                {
                    _exg2Type = value;
                    this.Refresh();
                }
            }
        }

        public bool ETCO2Device
        {
            get { return _etco2Device; }
            set
            {
                if (value != _etco2Device)
                {
                    _etco2Device = value;
                    this.Refresh();
                }
            }
        }



        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(
                    typeof(T3DeviceProperties));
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
            // T3DeviceProperties
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._channelsLabel);
            this.DoubleBuffered = true;
            this.Name = "T3DeviceProperties";
            this.ResumeLayout(false);
        }
        #endregion

        #region Windows form components

        /// <summary>
        /// Disposed by Dispose when disposing; the designer code shown never assigns it, so it
        /// stays null unless components are added elsewhere.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Its text is replaced by PopulateChannelLabel on every paint; the designer gives it a
        /// transparent background and gray text over the drawn image.
        /// </summary>
        private Label _channelsLabel;

        #endregion
    }
}
