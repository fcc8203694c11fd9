using System;
using BraneRix.ComponentModel;

namespace BraneRix.SignalSheets.Model
{
    /// <summary>
    /// Adds Z-axis range, unit, colour map and grid settings for 3D views.
    /// </summary>
    [Serializable]
    public class Signal3DView : SignalView
    {
        public Signal3DView()
        {
        }

        public Signal3DView(ISignal3DView source)
            : base(source)
        {
            _zAxisUnit = source.ZAxisUnit;
            _zAxisHigh = source.ZAxisHigh;
            _zAxisLow = source.ZAxisLow;
            _colorMapIndex = source.Colormap;
            _showmajorGridLines = source.ShowMajorGridLines;
        }

        /// <summary>
        /// The view passed in must implement ISignal3DView, otherwise the cast throws.
        /// </summary>
        protected override void Restore(ISignalView view)
        {
            base.Restore(view);
            ISignal3DView view3d = (ISignal3DView)view;
            view3d.SetZAxisLowHigh(_zAxisLow, _zAxisHigh);
            view3d.ZAxisUnit = _zAxisUnit;

            view3d.Colormap = _colorMapIndex;
            view3d.ShowMajorGridLines = _showmajorGridLines;

        }

        /// <summary>
        /// Only looks the signal up, never creates it, so a missing 3D signal gives null and
        /// Restore falls back to the group search.
        /// </summary>
        protected override ISignal CreateSignal(IWorkspace workspace,bool useStrictTyping)
        {
            ISignal signal;
            signal = workspace.Recording.Signals[SignalType];
            return signal;
        }

        private double _zAxisLow;
        /// <summary>
        /// Defaults give a Z range of 0 to 25 with major grid lines shown.
        /// </summary>
        private double _zAxisHigh = 25.0;
        private string _zAxisUnit = string.Empty;
        private int _colorMapIndex = 0;



        private bool _showmajorGridLines = true;


        /// <summary>
        /// The low value of the range for the signal view
        /// </summary>
        public double ZAxisLow
        {
            get { return _zAxisLow; }
            set { _zAxisLow = value; }
        }

        /// <summary>
        /// The high value of the range for the signal view
        /// </summary>
        public double ZAxisHigh
        {
            get { return _zAxisHigh; }
            set { _zAxisHigh = value; }
        }

        /// <summary>
        /// The magnitude of the Z axis
        /// </summary>
        public string ZAxisUnit
        {
            get { return _zAxisUnit; }
            set { _zAxisUnit = value; }
        }

        /// <summary>
        /// Flag for the color mapping
        /// </summary>
        public int ColorMapIndex
        {
            get { return _colorMapIndex; }
            set { _colorMapIndex = value; }
        }

        /// <summary>
        /// Flag for show major grid lines
        /// </summary>
        public bool ShowMajorGridLines
        {
            get { return _showmajorGridLines; }
            set { _showmajorGridLines = value; }
        }
    }
}
