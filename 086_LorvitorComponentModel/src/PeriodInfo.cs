/*
 * Small types for passing periods and markers around. PeriodInfo keeps an enclosing period and a
 * named period and raises Updated each time Update replaces them. PeriodEventArgs carries one
 * period through an event. PeriodMarker adds a time to a label and marker type and can turn itself
 * into a Marker.
 */
using System;

namespace Lorvitor.ComponentModel
{
    public class PeriodEventArgs : EventArgs
    {
        private Period _period;
        public PeriodEventArgs(Period period)
        {
            _period = period;
        }
        public Period Period
        {
            get { return _period; }
        }
    }

    public class PeriodInfo
    {
        public PeriodInfo(Period period, NamedPeriod named)
        {
            SetValues(period, named);
        }

        /// <summary>
        /// Starts with both Enclosing and Named set to null.
        /// </summary>
        public PeriodInfo() : this(null, null) { }

        public event EventHandler Updated;
        
        public void Update(Period period, NamedPeriod named = null)
        {
            SetValues(period, named);
            // Raised only after both values are set, so handlers see the new state. With no
            // subscribers nothing is raised.
            Updated?.Invoke(this, EventArgs.Empty);
        }

        private void SetValues(Period period, NamedPeriod named)
        {
            // Stores a new Period built from the argument rather than the argument itself, and
            // null stays null. Named keeps the caller's reference.
            Enclosing = period != null ? new Period(period) : null;
            Named = named;
        }

        public NamedPeriod Named { get; private set; }

        public Period Enclosing { get; private set; }
    }

    public class PeriodMarker : PeriodMarkerInfo
    {
        public PeriodMarker(string label, MarkerType type, DateTime time) : base(label, type)
        {
            Time = time;
        }

        public DateTime Time { get; set; }

        public Marker ToMarker()
        {
            // Builds the Period from Time and a zero TimeSpan. The label is not passed on to the
            // Marker.
            return new Marker(new Period(Time, TimeSpan.Zero), MarkerType);
        }
    }

    public class PeriodMarkerInfo
    {
        public PeriodMarkerInfo(string label, MarkerType markerType)
        {
            Label = label;
            MarkerType = markerType;
        }

        public MarkerType MarkerType { get; private set; }

        public string Label { get; private set; }
    }
}
