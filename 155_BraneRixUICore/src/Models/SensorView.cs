/*
 * Holds the display state of one sensor: its impedance, drawing bounds, label, transparency,
 * border, and its place in the head view. Setters raise change events for a drawing layer. A new
 * impedance raises ImpetanceChanged, and a changed border width or any transparency assignment
 * raises UpdateNeeded. A different impedance signal instance raises ImpedanceSignalset. The
 * colored state comes from the impedance and the unipolar flag, and SensorStateToColor turns that
 * state into a color.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Core.Models
{
    public class SensorView
    {
        private double _transparency;
        private double _impedance;
        private float _borderWidth;
        private ISignal _impedanceSignal;
        private bool _animationRunning;
        private string _label;
        private Rectangle _listViewBounds;
        private AnchorStyles _textAnchor = AnchorStyles.Bottom;
        private bool _mouseHover;
        /// <summary>
        /// Starts at 1000 and is replaced by the source signal's channel number in
        /// SetImpedanceSignal.
        /// </summary>
        private int _channelNo = 1000;

        public event EventHandler UpdateNeeded;
        public event EventHandler ImpetanceChanged;
        public event EventHandler ImpedanceSignalset;
        public bool DrawSensorText { get; set; } = true;

        /// <summary>
        /// Transparency starts at 1, border width at 2 and impedance at 0; fields set here raise no
        /// events.
        /// </summary>
        public SensorView()
        {
            _transparency = 1;
            _borderWidth = 2;
            _impedance = 0;
        }

        public SignalType SignalType { get; set; }

        public SignalType AltSignalType { get; set; }

        public bool AltSignalTypeUesd { get; set; }

        public PointF Offset { get; set; }

        public bool Visible { get; set; }

        public bool IsUnipolar { get; set; }

        public bool MouseHover
        {
            get { return _mouseHover; }
            set { _mouseHover = value; }
        }

        /// <summary>
        /// An Offset of (0,0) means the sensor is not placed in the head box.
        /// </summary>
        public bool ShowInHeadBox
        {
            get { return Offset != PointF.Empty; }
        }

        public int ChannelNo
        {
            get { return _channelNo; }
            set { _channelNo = value; }
        }

        public Rectangle ListViewBounds
        {
            get { return _listViewBounds; }
            set { _listViewBounds = value; }
        }

        public bool AnimationRunning
        {
            get
            {
                // Locks on the instance, so any other code locking this object also blocks these
                // accessors.
                lock (this)
                {
                    return _animationRunning;
                }
            }
            set
            {
                lock (this)
                {
                    if (_animationRunning != value)
                    {
                        _animationRunning = value;
                    }
                }
            }
        }

        public string Label
        {
            get
            {
                // An explicit label wins. With none, the subtype of whichever signal type
                // AltSignalTypeUesd selects is shown; for example, a null label with the flag
                // false gives SignalType.SubType.
                if (string.IsNullOrEmpty(_label))
                {
                    if(AltSignalTypeUesd)
                        return AltSignalType.SubType;
                    else
                        return SignalType.SubType;

                }
                return _label;
            }
            set { _label = value; }
        }

        public RectangleF Bounds { get; set; }

        public AnchorStyles TextAnchor
        {
            get { return _textAnchor; }
            set { _textAnchor = value; }
        }

        public float BorderWidth
        {
            get { return _borderWidth; }
            set
            {
                if (_borderWidth != value)
                {
                    _borderWidth = value;
                    // Raised only when a handler is attached.
                    UpdateNeeded?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public ISignal ImpedanceSignal
        {
            get { return _impedanceSignal; }
        }

        /// <summary>
        /// Unipolarity and channel are refreshed on every call, but the event fires only for a
        /// different signal instance. Passing the same impedance signal with a new source therefore
        /// changes Sensorstate without any event.
        /// </summary>
        public void SetImpedanceSignal(ISignal sourceSignal, ISignal impedanceSignal)
        {
            IsUnipolar = sourceSignal.Info.SourceType == SourceType.UniPolarRaw;
            _channelNo = sourceSignal.Info.ChannelNumber;
            if (!ReferenceEquals(_impedanceSignal, impedanceSignal))
            {
                _impedanceSignal = impedanceSignal;
                if (ImpedanceSignalset != null)
                {
                    ImpedanceSignalset(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Computed on each read, so changing IsUnipolar alone changes the state without raising
        /// any event.
        /// </summary>
        public SensorState Sensorstate
        {
            get
            {
                return ImpedancePeriods.ValueToSensorState(_impedance, IsUnipolar);
            }
        }

        public double Impedance
        {
            get { return _impedance; }
            set
            {
                if (_impedance != value)
                {
                    _impedance = value;
                    // Raised only when a handler is attached.
                    ImpetanceChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Unlike BorderWidth, every assignment raises UpdateNeeded, even when the value is
        /// unchanged.
        /// </summary>
        public double Transparency
        {
            get { return _transparency; }
            set
            {
                _transparency = value;
                UpdateNeeded?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises both events in order, impedance first, without checking whether anything changed.
        /// </summary>
        public void RaiseUpdateNeeded()
        {
            ImpetanceChanged(this, EventArgs.Empty);
            UpdateNeeded(this, EventArgs.Empty);
        }

        public static Color SensorStateToColor(SensorState sensorState)
        {
            switch (sensorState)
            {
                case SensorState.Off:
                {
                    return Color.Black;
                }
                case SensorState.Green:
                {
                    return Color.Green;
                }
                case SensorState.Yellow:
                {
                    // The Yellow state is drawn in orange.
                    return Color.Orange;
                }
                case SensorState.Red:
                {
                    return Color.Red;
                }
                // Any state not listed above is drawn gray.
                default:
                {
                    return Color.Gray;
                }
            }
        }
    }
}
