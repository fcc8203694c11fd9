/*
 * Serializable snapshot of one signal trace on a sheet: its placement, colour, label, value-axis
 * scaling, display flags, filter settings and identifiers. The source constructor copies these
 * from a live ISignalView. Restore(sheet) later creates the signal, adds it to the sheet, fetches
 * its view from the canvas, and calls the protected Restore(view) to push the values back.
 * CreateSignal and Restore(view) are virtual, so derived views can change how the signal is found
 * and which extra settings are applied. GetSignalType parses the stored SignalType text and is
 * used by ToString and by the base class.
 */
using System;
using System.Drawing;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace Lorvitor.ApplicationModel.SheetModels.SignalViews
{
    [Serializable]
    public class SignalView : SheetViewModel
    {
        /// <summary>
        /// Stored as an HTML colour string so it serializes as text; Restore converts it back.
        /// </summary>
        private string _signalColor;
        private double _axisLow;
        private double _axisHigh;
        private bool _lockAxis;
        private int _roundingPlaces;
        private string _signalType;
        private Magnitude _scaleUnit;
        private float _height;
        private float _yPosition;
        private bool _clipTrace;
        private string _label;
        private bool _showValues;
        private int _signalValueFontSize;
        private double[] _axisLines;
        private bool _fillSignal;
        private bool _drawValueAxis;
        private bool _drawValueAxisBordered;
        private bool _autoDecimals;
        /// <summary>
        /// Starts true, unlike the other flags, so a new model uses automatic prefixes unless told
        /// otherwise.
        /// </summary>
        private bool _autoPrefixValues = true;
        private bool _powerLineFilter;
        private bool _ecgAdaptiveFilter;
        private bool _frontalSignalDisplayFilter;
        private bool _inverted;
        private double _hff;
        private double _lff;
        private Guid _groupID = Guid.Empty;
        private Guid _id = Guid.Empty;

        /// <summary>
        /// The filter settings start off, so a restored view gets no filtering unless the saved
        /// values turn it on.
        /// </summary>
        public SignalView()
        {
            HFF = 0;
            LFF = 0;
            PowerlineFilter = false;
            EcgAdaptiveFilter = false;
            FrontalSignalDisplayFilter = false;
            Inverted = false;
        }
        public SignalView(ISignalView source)
        {
            ClipTrace = source.ClipTrace;
            YPosition = source.YPosition;
            Height = source.Height;

            // The signal is stored by its XML type description, the same text that CreateSignal
            // and GetSignalType later parse.
            SignalType = source.Signal.GetXMLDescription();
            SignalColor = ColorTranslator.ToHtml(source.SignalColor);
            Label = source.Label;

            RoundingPlaces = source.ValueAxis.DecimalPlaces;
            AutoDecimals = source.ValueAxis.AutoDecimals;
            LockAxis = source.ValueAxis.LockAxis;
            AutoPrefixValues = source.ValueAxis.AutoMagnitude;
            AxisScaleUnit = source.ValueAxis.Magnitude;
            ShowValues = source.ShowValues;
            SignalValueFontSize = source.SignalValueFontSize;
            AxisLines = source.AxisLines;

            AxisHigh = source.ValueAxis.High;
            AxisLow = source.ValueAxis.Low;
            // This second assignment overwrites the LockAxis value read from the value axis, so
            // the view's own LockAxis is the one kept.
            LockAxis = source.LockAxis;
            DrawValueAxis = source.DrawAxisGrid;
            DrawValueAxisBordered = source.DrawAxisGridBordered;
            ID = source.ID;
            PowerlineFilter = source.PowerlineFilter;
            EcgAdaptiveFilter = source.EcgArtifactFilter;
            FrontalSignalDisplayFilter = source.FrontalSignalDisplayFilter;
            Inverted = source.Inverted;
            HFF = source.HFF;
            LFF = source.LFF;
            Label = source.Label;
            FillSignal = source.FillPlot;

            // GroupID stays Guid.Empty when the view has no signal group.
            if (source.SignalGroup != null)
            {
                _groupID = source.SignalGroup.ID;
            }
        }

        public override ISheetView Restore(ISignalSheet sheet, bool useStrictTyping)
        {
            // Returns null without touching the sheet when the signal cannot be created or the
            // sheet already holds it, which stops the same signal being added twice.
            ISignal signal = CreateSignal(sheet.Workspace, useStrictTyping);

            if (signal == null)
            {
                return null;
            }

            if (sheet.Contains(signal))
            {
                return null;
            }

            // The signal is added before the canvas is checked. With no canvas, the sheet gains
            // the signal but null is returned and no saved settings are applied.
            sheet.Add(signal);
            ISignalView retView = null;

            if (sheet.SignalCanvas != null)
            {
                retView = sheet.SignalCanvas.GetView(signal);
                Restore(retView);
            }

            return retView;
        }

        public double[] AxisLines
        {
            get { return _axisLines; }
            set { _axisLines = value; }
        }

        public bool FillSignal
        {
            get { return _fillSignal;}
            set { _fillSignal = value; }
        }

        public bool PowerlineFilter
        {
            get { return _powerLineFilter; }
            set { _powerLineFilter = value; }
        }

        public bool EcgAdaptiveFilter
        {
            get { return _ecgAdaptiveFilter; }
            set { _ecgAdaptiveFilter = value; }
        }

        public bool FrontalSignalDisplayFilter
        {
            get { return _frontalSignalDisplayFilter; }
            set { _frontalSignalDisplayFilter = value; }
        }

        public bool Inverted
        {
            get { return _inverted; }
            set { _inverted = value; }
        }

        public double LFF
        {
            get { return _lff; }
            set { _lff = value; }
        }

        public double HFF
        {
            get { return _hff; }
            set { _hff = value; }
        }

        public string SignalColor
        {
            get { return _signalColor; }
            set { _signalColor = value; }
        }

        public bool AutoPrefixValues
        {
            get { return _autoPrefixValues; }
            set { _autoPrefixValues = value; }
        }

        public double AxisLow
        {
            get { return _axisLow; }
            set { _axisLow = value; }
        }

        public double AxisHigh
        {
            get { return _axisHigh; }
            set { _axisHigh = value; }
        }

        public bool ShowValues
        {
            get { return _showValues;}
            set { _showValues = value; }
        }

        public int SignalValueFontSize
        {
            get { return _signalValueFontSize;}
            set { _signalValueFontSize = value; }
        }

        public int RoundingPlaces
        {
            get { return _roundingPlaces; }
            set { _roundingPlaces = value; }
        }

        public bool LockAxis
        {
            get { return _lockAxis; }
            set { _lockAxis = value; }
        }

        public Magnitude AxisScaleUnit
        {
            get { return _scaleUnit; }
            set { _scaleUnit = value; }
        }

        public string SignalType
        {
            get { return _signalType; }
            set { _signalType = value; }
        }

        public float YPosition
        {
            get { return _yPosition; }
            set { _yPosition = value; }
        }

        public bool ClipTrace
        {
            get { return _clipTrace; }
            set { _clipTrace = value; }
        }

        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public override Guid GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }

        public bool DrawValueAxis
        {
            get { return _drawValueAxis;}
            set { _drawValueAxis = value; }
        }

        /// <summary>
        /// The field stores the negation of this property, so a field left at false reads as true.
        /// For example, setting true stores false, and reading then gives back true.
        /// </summary>
        public bool DrawValueAxisBordered
        {
            get { return !_drawValueAxisBordered;}
            set { _drawValueAxisBordered = !value; }
        }

        public bool AutoDecimals
        {
            get { return _autoDecimals;}
            set { _autoDecimals = value; }
        }

        /// <summary>
        /// Pushes every saved setting onto the live view. The order matters for the filters, the id
        /// and the label.
        /// </summary>
        protected virtual void Restore(ISignalView view)
        {
            // The float position and height are truncated to int, so 12.7 becomes 12.
            view.SetPositionHeight((int) YPosition, (int) Height);
            view.ClipTrace = ClipTrace;
            view.Label = Label;
            view.ValueAxis.DecimalPlaces = RoundingPlaces;
            view.ValueAxis.LockAxis = LockAxis;
            view.ValueAxis.AutoMagnitude = AutoPrefixValues;
            view.ValueAxis.AutoDecimals = AutoDecimals;
            view.ValueAxis.Magnitude = AxisScaleUnit;
            view.ShowValues = ShowValues;
            view.SignalValueFontSize = SignalValueFontSize;
            view.AxisLines = AxisLines;
            view.SetAxisLowHigh(AxisLow, AxisHigh);
            // LockAxis is applied both to the value axis and to the view itself.
            view.LockAxis = LockAxis;
            view.DrawAxisGrid = DrawValueAxis;
            view.DrawAxisGridBordered = DrawValueAxisBordered;
            view.ValueAxis.Height = Height; //value axis fails to restore height
            view.PowerlineFilter = PowerlineFilter;
            view.EcgArtifactFilter = EcgAdaptiveFilter;
            view.FrontalSignalDisplayFilter = FrontalSignalDisplayFilter;
            view.Inverted = Inverted;
            view.HFF = HFF;
            view.LFF = LFF;
            view.FillPlot = FillSignal;
            // Called after all filter flags and HFF/LFF are set, so the filter is built from the
            // restored values.
            view.CreateFilter();
            // A model without an id gets a new one, and it is written back into this model so
            // later saves keep the same id.
            if (ID == Guid.Empty)
            {
                ID = Guid.NewGuid();
            }
            view.ID = ID;

            if (!string.IsNullOrEmpty(Label))
            {
                // Reassigns only when the labels differ by more than letter case. For example, a
                // view label "ecg" with a saved "ECG" leaves the view's text as it is.
                if (string.Compare(view.Label, Label, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    view.Label = Label;
                }
            }

            try
            {
                // An unparseable colour string leaves the view's current colour in place.
                view.SignalColor = ColorTranslator.FromHtml(SignalColor);
            }
            catch (Exception)
            {
                //use default color
            }
        }

        protected virtual ISignal CreateSignal(IWorkspace workspace, bool useStrictTyping)
        {
            // Creates the signal from its stored type description and passes useStrictTyping
            // through.
            return workspace.Recording.Signals.Create(SignalType, true, useStrictTyping);
        }

        public override SignalType GetSignalType()
        {
            return Lorvitor.ComponentModel.SignalType.FromXmlDescription(SignalType);
        }

        public override (double, double) GetAxis()
        {
            return (AxisLow, AxisHigh);
        }

        /// <summary>
        /// Formats the label followed by the signal type in brackets, using n/a when the type is
        /// missing or cannot be parsed, for example "Chest (n/a)".
        /// </summary>
        public override string ToString()
        {
            string signalTypeString;
            try
            {
                signalTypeString = GetSignalType() != null ? GetSignalType().FullType : "n/a";
            }
            catch (Exception)
            {
                signalTypeString = "n/a";
            }

            return $"{Label} ({signalTypeString})";
        }
    }
}
