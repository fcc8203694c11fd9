/*
 * Event data that carries a marker and a low and a high value. Both values start as NaN, which
 * means unset, until a handler assigns them.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Controls
{
    public class MarkerValueEventArgs : EventArgs
    {
        private double _highValue;
        private double _lowValue;
        private Marker _marker;

        public MarkerValueEventArgs(Marker marker)
        {
            _marker = marker;
            _highValue = double.NaN;
            _lowValue = double.NaN;
        }

        public Marker Marker
        {
            get { return _marker; }
        }

        public double LowValue
        {
            get { return _lowValue; }
            set { _lowValue = value; }
        }

        public double HighValue
        {
            get { return _highValue; }
            set { _highValue = value; }
        }
    }
}
