/*
 * Holds low and high bounds for a graph's X and Y axes plus a lock flag per axis, and copies them
 * to and from a PropertyBag. Assigning either bound of an axis, through a setter or through Load,
 * marks that axis as set. The lock flags never change the set flags.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets.Model
{
    /// <summary>
    /// Both type parameters are value types, so a bound that was never assigned holds default(T),
    /// such as 0 for double.
    /// </summary>
    public class GraphAxes<XType, YType> where XType : struct where YType : struct
    {
        private XType _xAxisLow;
        private XType _xAxisHigh;
        private YType _yAxisLow;
        private YType _yAxisHigh;
        private bool _xAxisLock;
        private bool _yAxisLock;
        private bool _xAxisSet;
        private bool _yAxisSet;

        public XType XAxisLow
        {
            get { return _xAxisLow;}
            set
            {
                _xAxisLow = value;
                _xAxisSet = true;
            }
        }

        public XType XAxisHigh
        {
            get { return _xAxisHigh;}
            set
            {
                _xAxisHigh = value;
                _xAxisSet = true;
            }
        }
        public bool XAxisLock
        {
            get { return _xAxisLock; }
            set { _xAxisLock = value; }
        }
        public YType YAxisLow
        {
            get { return _yAxisLow;}
            set
            {
                _yAxisLow = value;
                _yAxisSet=true;
            }
        }

        public YType YAxisHigh
        {
            get { return _yAxisHigh;}
            set
            {
                _yAxisHigh = value;
                _yAxisSet = true;
            }
        }
        public bool YAxisLock
        {
            get { return _yAxisLock; }
            set { _yAxisLock = value; }
        }
        public bool XAxisSet {get { return _xAxisSet; }}
        public bool YAxisSet {get { return _yAxisSet; }}

        public void Load(PropertyBag bag)
        {
	        // Only keys present in the bag are applied, and missing ones keep their current
	        // values. Each value is unboxed, so it must be stored as exactly XType or YType, or
	        // the cast throws InvalidCastException.
	        if (bag.ValueExists("XAxisLow"))
	        {
		        _xAxisSet = true;

		        _xAxisLow = (XType)bag["XAxisLow"];
	        }
	        if (bag.ValueExists("XAxisHigh"))
	        {
		        _xAxisSet = true;

		        _xAxisHigh = (XType)bag["XAxisHigh"];
	        }
	        if (bag.ValueExists("YAxisLow"))
	        {
		        _yAxisSet = true;

		        _yAxisLow = (YType)bag["YAxisLow"];
	        }
	        if (bag.ValueExists("YAxisHigh"))
	        {
		        _yAxisSet = true;

		        _yAxisHigh = (YType)bag["YAxisHigh"];
	        }
	        if (bag.ValueExists("XAxisLock"))
	        {
		        _xAxisLock = (bool) bag["XAxisLock"];
	        }
	        if (bag.ValueExists("YAxisLock"))
	        {
		        _yAxisLock = (bool) bag["YAxisLock"];
	        }
        }

        /// <summary>
        /// All six keys are written even for axes never set. Loading such a bag marks both axes as
        /// set: an untouched double axis comes back set, with low and high both 0.
        /// </summary>
        public void Save(PropertyBag bag)
        {
	        bag["XAxisLow"] = _xAxisLow;
	        bag["XAxisHigh"] = _xAxisHigh;
	        bag["YAxisLow"] = _yAxisLow;
	        bag["YAxisHigh"] = _yAxisHigh;
	        bag["XAxisLock"] = _xAxisLock;
	        bag["YAxisLock"] = _yAxisLock;
        }
    }
}
