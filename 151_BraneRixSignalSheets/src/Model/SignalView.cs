using System;
using System.Drawing;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;

namespace BraneRix.SignalSheets.Model
{
    /// <summary>
    /// Serializable snapshot of one signal's display settings on a sheet, which can be rebuilt onto
    /// a live view.
    /// </summary>
    [Serializable]
    public class SignalView : SheetViewModel
    {
        public SignalView()
        {
            HFF = 0.0;
            LFF = 0.0;
            PowerlineFilter = false;
            Inverted = false;
        }

        /// <summary>
        /// Captures state from a live view; the signal type is stored as its XML description so it
        /// can be resolved again in another recording.
        /// </summary>
        public SignalView(ISignalView source)
        {

            ClipTrace = source.ClipTrace;
            YPosition = source.YPosition;
            Height = source.Height;

            // Yes, a super hack
            SignalType = ((ISheetView)source).Signal.GetXMLDescription();
            SignalColor = ColorTranslator.ToHtml(source.SignalColor);
            Label = source.Label;
            RoundingPlaces = source.ValueAxis.DecimalPlaces;
            AutoDecimals = source.ValueAxis.AutoDecimals;
            LockAxis = source.ValueAxis.LockAxis;
            AutoPrefixValues = source.ValueAxis.AutoMagnitude;

            AxisScaleUnit = source.ValueAxis.Magnitude;
                

            ShowValues = source.ShowValues;
            AxisLines = source.AxisLines;
            AxisHigh = source.ValueAxis.High;
            AxisLow = source.ValueAxis.Low;
            // Overwrites the ValueAxis LockAxis read a few lines up, so the view-level flag is
            // what gets saved.
            LockAxis = source.LockAxis;
            DrawValueAxis = source.DrawAxisGrid;
            DrawValueAxisBordered = source.DrawAxisGridBordered;

            ID = source.ID;
            PowerlineFilter = source.PowerlineFilter;
            Inverted = source.Inverted;
            HFF = source.HFF;
            LFF = source.LFF;
            Label = source.Label;
            FillSignal = source.FillPlot;

            // A view with no signal group keeps GroupID as Guid.Empty.
            if (source.SignalGroup != null)
            _groupID = source.SignalGroup.ID;
        }

        /// <summary>
        /// Adds the stored signal to the sheet and applies the saved settings, returning null when
        /// no view could be produced.
        /// </summary>
        public override ISheetView Restore(ISignalSheet sheet, bool useStrictTyping)
        {
            ISignal signal = CreateSignal(sheet.Workspace, useStrictTyping);


            // If the exact signal already exists on the sheet, or could not be created, falls back
            // to another signal from the same group.
            if (signal != null && !sheet.Contains(signal))
            {
                sheet.Add(signal);
                // The signal stays added to the sheet even when null is returned because there is
                // no canvas.
                if (sheet.SignalCanvas == null)
                    return null;
                ISignalView view = sheet.SignalCanvas.GetView(signal);
                Restore(view);
                return view;
            }
            else
            {
                // Searches the application's signal groups for the one holding the stored type,
                // then takes the first other member present in the recording.
                foreach (var group in sheet.Workspace.Application.SignalTypes.Groups)
                {
                        var signalType = BraneRix.ComponentModel.SignalType.FromXmlDescription(SignalType);
                        if (signalType != null && group.Contains(signalType))
                        {
                            foreach (var equipSignalType in group)
                            {
                                // Skips the stored type itself, since it was either missing or
                                // already shown.
                                if (!equipSignalType.IsMatch(signalType))
                                {
                                    signal = sheet.Workspace.Recording.Signals[equipSignalType];
                                    if (signal != null) break;
                                }
                            }
                            if (signal != null) break;
                        }
                }

                if (signal != null && !sheet.Contains(signal))
                {
                    sheet.Add(signal);
                    if (sheet.SignalCanvas == null)
                        return null;
                    ISignalView view = sheet.SignalCanvas.GetView(signal);
                    Restore(view);
                    // The substitute signal keeps its own label rather than the saved one.
                    view.Label = signal.Label;
                    return view;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Applies every stored setting to the view; CreateFilter follows the filter properties so
        /// it sees the new powerline, HFF and LFF values.
        /// </summary>
        protected virtual void Restore(ISignalView view)
        {
            // Position and height are truncated to whole pixels, e.g. 12.9 becomes 12.
            view.SetPositionHeight((int)YPosition, (int)Height);
            view.ClipTrace = ClipTrace;
            view.Label = Label;
            view.ValueAxis.DecimalPlaces = RoundingPlaces;
            view.ValueAxis.LockAxis = LockAxis;
            view.ValueAxis.AutoMagnitude = AutoPrefixValues;
            view.ValueAxis.AutoDecimals = AutoDecimals;
            view.ValueAxis.Magnitude = AxisScaleUnit;
            view.ShowValues = ShowValues;
            view.AxisLines = AxisLines;

            // Low and high are set together so no intermediate range is applied.
            view.SetAxisLowHigh(AxisLow, AxisHigh);
            view.LockAxis = LockAxis;
            view.DrawAxisGrid = DrawValueAxis;
            view.DrawAxisGridBordered = DrawValueAxisBordered;
            view.ValueAxis.Height = Height;
            view.PowerlineFilter = PowerlineFilter;
            view.Inverted = Inverted;
            view.HFF = HFF;
            view.LFF = LFF;
            view.FillPlot = FillSignal;
            view.CreateFilter();

            // An empty ID is replaced and kept on this model, so repeated restores give the view
            // the same ID.
            if (ID == Guid.Empty)
                ID = Guid.NewGuid();

            view.ID = ID;

            if (!string.IsNullOrEmpty(Label) && string.Compare(view.Label, Label, true) != 0)
            {
                view.Label = Label;
            }

            // An unreadable or null colour string leaves the view's current colour unchanged.
            try
            {
                view.SignalColor = ColorTranslator.FromHtml(SignalColor);
            }
            catch (Exception) { }
        }

        

        /// <summary>
        /// Creates the signal even if it is missing from the recording; strict typing controls how
        /// the type string is matched.
        /// </summary>
        protected virtual ISignal CreateSignal(IWorkspace workspace, bool useStrictTyping)
        {
            ISignal signal;

                signal =
                    workspace.Recording.Signals.Create(SignalType, createIfSignalMissing: true,
                                                       useStrictFormatting: useStrictTyping);
            
            return signal;
        }

        #region Fields

        private string _signalColor;
        private double _axisLow;
        private double _axisHigh;
        private bool _lockAxis;
        private int _roundingPlaces;
        private string _signalType;
        private string[] _signalGroup;
        /// <summary>
        /// Readonly and only set in the copy constructor, so deserialized instances get it from
        /// serialization or stay empty.
        /// </summary>
        private readonly Guid _groupID = Guid.Empty;
        private Guid _id = Guid.Empty;
        private Magnitude _scaleUnit;
        private float _height;
        private float _yPosition;
        private bool _clipTrace;
        private string _label;
        /// <summary>
        /// Defaults to true, so a fresh model lets the axis pick its magnitude.
        /// </summary>
        private bool _autoPrefixValues = true;
        private bool _showValues;
        private double[] _axisLines;
        private bool _fillSignal;
        private bool _drawValueAxis;
        private bool _drawValueAxisBordered;
        private bool _autoDecimals;
        private bool _powerLineFilter;
        private bool _inverted;
        private double _hff;
        private double _lff;
        #endregion
        /// <summary>
        /// The upper and lower axis lines
        /// </summary>
        public double[] AxisLines
        {
            get { return _axisLines; }
            set { _axisLines = value; }
        }

        /// <summary>
        /// Flag to fill under the signal to the axis low mark
        /// </summary>
        public bool FillSignal
        {
            get { return _fillSignal; }
            set { _fillSignal = value; }
        }

        /// <summary>
        /// Flag to use a powerline filter on the signal
        /// </summary>
        public bool PowerlineFilter
        {
            get { return _powerLineFilter; }
            set { _powerLineFilter = value; }
        }

        /// <summary>
        /// Flag to display the signal by inverting the signal before drawing
        /// </summary>
        public bool Inverted
        {
            get { return _inverted; }
            set { _inverted = value; }
        }

        /// <summary>
        /// Low frequency filter value
        /// </summary>
        public double LFF
        {
            get { return _lff; }
            set { _lff = value; }
        }

        /// <summary>
        /// High frequency filter value
        /// </summary>
        public double HFF
        {
            get { return _hff; }
            set { _hff = value; }
        }

        /// <summary>
        /// Color of the signal
        /// </summary>
        public string SignalColor
        {
            get { return _signalColor; }
            set { _signalColor = value; }
        }


        /// <summary>
        /// Flag to let the value axis choose its magnitude automatically
        /// </summary>
        public bool AutoPrefixValues
        {
            get { return _autoPrefixValues; }
            set { _autoPrefixValues = value; }
        }

        /// <summary>
        /// The low value of the range for the signal view
        /// </summary>
        public double AxisLow
        {
            get { return _axisLow; }
            set { _axisLow = value; }
        }

        /// <summary>
        /// The high value of the range for the signal view
        /// </summary>
        public double AxisHigh
        {
            get { return _axisHigh; }
            set { _axisHigh = value; }
        }

        /// <summary>
        /// Flag to specify that the axis limits should be shown on the left edge of the signal view
        /// </summary>
        public bool ShowValues
        {
            get { return _showValues; }
            set
            {
                _showValues = value;
                }
        }

        /// <summary>
        /// The number of decimal places to show when displaying the signal axis scale
        /// </summary>
        public int RoundingPlaces
        {
            get { return _roundingPlaces; }
            set { _roundingPlaces = value; }
        }

        /// <summary>
        /// True to lock the axis range for the signal view
        /// </summary>
        public bool LockAxis
        {
            get { return _lockAxis; }
            set { _lockAxis = value; }
        }

        /// <summary>
        /// The magnitude used for the value axis scale
        /// </summary>
        public Magnitude AxisScaleUnit
        {
            get { return _scaleUnit; }
            set { _scaleUnit = value; }
        }

        /// <summary>
        /// The string describing the signal type, which is converted into a SignalType object
        /// </summary>
        public string SignalType
        {
            get { return _signalType; }
            set { _signalType = value; }
        }

        /// <summary>
        /// The group ID as a string array, which does not get deserialized into an actual Group ID
        /// </summary>
        public string[] SignalGroup
        {
            get { return _signalGroup; }
            set { _signalGroup = value; }
        }

        /// <summary>
        /// The group ID which the signal view belongs
        /// </summary>
        public override Guid GroupID
        {
            get { return _groupID; }
        }

        /// <summary>
        /// Y Position of the view, in pixels
        /// </summary>
        public float YPosition
        {
            get { return _yPosition; }
            set { _yPosition = value; }
        }

        /// <summary>
        /// Flag to clip the signal trace
        /// </summary>
        public bool ClipTrace
        {
            get { return _clipTrace; }
            set { _clipTrace = value; }
        }

        /// <summary>
        /// Height of the view, in pixels
        /// </summary>
        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// The label to display on the signal view
        /// </summary>
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        /// <summary>
        /// The unique ID to the signal view
        /// </summary>
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }


        public bool DrawValueAxis
        {
            get { return _drawValueAxis; }
            set { _drawValueAxis = value; }
        }


        public bool DrawValueAxisBordered
        {
            // Stored inverted, so an unset field (false) reads as true.
            get { return !_drawValueAxisBordered; }
            set { _drawValueAxisBordered = !value; }
        }

        public bool AutoDecimals
        {
            get { return _autoDecimals; }
            set { _autoDecimals = value; }
        }

        public override SignalType GetSignalType()
        {
            return BraneRix.ComponentModel.SignalType.FromXmlDescription(this.SignalType);
        }
    }
}
