using Lorvitor.ComponentModel;

namespace Lorvitor.ParameterLibrary.Core
{
    /// <summary>
    /// Represents a container of filters with signal based statistics support.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class provides filter methods that give access to marker signal statistics.
    /// </para>
    /// </remarks>
    public class SignalBased 
    {
        private SignalBasedFilter _signal;
        private EpochBased _epochs;

        internal SignalBased()
        {
            SetSignal(new SignalBasedFilter());
            // Filter is assigned in the previous line, so this line must run after SetSignal or
            // EpochBased would receive null.
            SetTime(new EpochBased(Filter));
        }

        /// <summary>
        /// Recognises only "Average", "Min" and "Max"; any other name, or a null signal, returns
        /// null.
        /// </summary>
        internal static object EvaluateComputedStatistics(string name, ISignalStatistics signal)
        {
            if (signal == null)
            {
                return null;
            }
            if (name == "Average")
            {
                return signal.Average;
            }
            if (name == "Min")
            {
                return signal.Min.Value;
            }
            if (name == "Max")
            {
                return signal.Max.Value;
            }
            return null;
        }

        /// <summary>
        /// Represents a filter for evaluation of signal based values.
        /// </summary>
        public SignalBasedFilter Filter
        {
            get { return this._signal; }
        }

        private void SetSignal(SignalBasedFilter filter)
        {
            this._signal = filter;
        }

        /// <summary>
        /// Reprsents a container of filters for epoch based statistics
        /// </summary>
        public EpochBased Epoch
        {
            get { return this._epochs; }
        }
        
        private void SetTime(EpochBased filter)
        {
            this._epochs = filter;
        }

        /// <summary>
        /// Creates an new histogram object that can be used to bin signal values.
        /// </summary>
        public HistogramSignalBased Histogram(double min, double max, double increment)
        {
            return new HistogramSignalBased(Filter, min, max, increment);
        }

        private string Element(string method)
        {
            // Example: Filter.GetPath() returning "P" and the method "Min.Value" gives
            // ".PMin.Value".
            return string.Format(@".{0}{1}", Filter.GetPath(), method);
        }

        public string Average
        {
            get
            {
                return Element("Average");
            }
        }

        public string Min
        {
            get
            {
                return Element("Min.Value");
            }
        }

        public string Max
        {
            get
            {
                return Element("Max.Value");
            }
        }
    }
}
