/*
 * Builds definition strings for statistics over a signal. The Filter created in the constructor is
 * passed to the EpochBased helper and to every histogram, so filter settings made before a
 * definition is requested show up in it. Average, Min and Max render the filter definition
 * followed by the method name. InvokeMethod maps those bare method names back onto an
 * ISignalStatistics value.
 */
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.ParameterLibrary.Core
{
    public class SignalBased
    {
        internal SignalBased()
        {
            Filter = new SignalBasedFilter();
            // The same Filter instance is handed to Epoch, not a copy.
            Epoch = new EpochBased(Filter);
        }

        public SignalBasedFilter Filter { get; private set; }
        public EpochBased Epoch { get; private set; }

        /// <summary>
        /// Each call creates a new histogram that uses this same Filter instance.
        /// </summary>
        public HistogramSignalBased Histogram(double min, double max, double increment)
        {
            return new HistogramSignalBased(this.Filter, min, max, increment);
        }


        #region Methods

        private static class Methods
        {
            public const string Average = "Average";
            public const string Min = "Min";
            public const string Max = "Max";
        }

        /// <summary>
        /// Built again on every property read, so it reflects the filter's current state.
        /// </summary>
        private string CreateDefinition(string name)
        {
            return string.Format("{0}.{1}", Filter.ToDefinition(), name);
        }

        public string Average { get { return CreateDefinition(Methods.Average); } }
        public string Min { get { return CreateDefinition(Methods.Min); } }
        public string Max { get { return CreateDefinition(Methods.Max); } }

        /// <summary>
        /// Matches only the bare method name, not the full definition; a null statistics object or
        /// any other name returns null.
        /// </summary>
        internal static object InvokeMethod(string definition, ISignalStatistics signalStats)
        {
            if (signalStats == null)
                return null;

            if (definition == Methods.Average)
                return signalStats.Average;

            if (definition == Methods.Min)
                return signalStats.Min.Value;

            if (definition == Methods.Max)
                return signalStats.Max.Value;

            return null;
        }

        #endregion
    }
}
