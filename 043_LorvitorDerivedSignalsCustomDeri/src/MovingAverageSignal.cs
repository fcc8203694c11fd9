/*
 * Defines a derived signal that smooths one source with a moving average over a window given in
 * seconds. When a session is created, the window becomes an FIR filter of equal weights sized by
 * the source sampling rate, wrapped in a MovingAverageSession. The window size is also kept in the
 * property bag and in XML.
 */
using System.ComponentModel;
using System.Xml;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;

#pragma warning disable CS0108

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    public class MovingAverageSignal : CustomDerivedSignal
    {
        // member variables
        private double _windowSize = 10;

        protected override void OnInitialize()
        {
            // Exactly one source is required; zero or several both throw.
            if (Sources.Length != 1)
                throw new System.ArgumentOutOfRangeException(Exceptions.TooManyInputDataSources);
            SetSourceType(SourceType.IndependentBlock);
            // The label appends the window with G2 formatting, e.g. 10 gives " [MA: 10s]".
            this.Info.Label = Sources[0].Info.Label + string.Format(" [MA: {0:G2}s]", _windowSize);
        }

        private static class Schema
        {
            /// <summary>
            /// Schema holds the key and element names shared by the bag and XML paths.
            /// </summary>
            internal const string WindowSize = "WindowSize";
            internal const string SignalID = SignalType;
        }

        protected override ISession OnCreateSession(ISession session)
        {
            // The tap count rounds up: 2.5 s at 3 Hz gives 7.5, so 8 taps each weighted 1/8, and
            // each output averages 8 consecutive samples.
            int N = (int)System.Math.Ceiling(_windowSize * session.SamplingRate);
            double A = 1.0 / N;
            IFilter filter = new FIRFilter(new DoubleVector(N, A));
            return new MovingAverageSession(session, filter);
        }

        #region IBlockSignal Members

        protected override void PopulateProperties(PropertyBag properties)
        {
            properties[Schema.WindowSize] = _windowSize;
        }

        protected override void ApplyProperties(PropertyBag properties)
        {
            if (properties.ValueExists(Schema.WindowSize, typeof(double)))
                _windowSize = (double)properties[Schema.WindowSize];
            // Loaded is set even when the bag has no window size.
            _isLoaded = true;
        }

        /// <summary>
        /// Gets whether the attributes of this filter have been loaded. The
        /// attributes are loaded either from the form's dataset or from the
        /// redirector.
        /// </summary>
        [Browsable(false)]
        public bool IsLoaded
        {
            get { return _isLoaded; }
        }

        /// <summary>
        /// Gets and sets the filter window size, in seconds.
        /// </summary>
        [Browsable(false)]
        public double WindowSize
        {
            get { return _windowSize; }
            set { _windowSize = value; }
        }

        protected override void LoadSignalProperties(XmlNode node)
        {
            base.LoadSignalProperties(node);
            // A missing element keeps the current window size.
            if (node[Schema.WindowSize] != null)
                _windowSize = DoubleUtils.DoubleStringToValue(node[Schema.WindowSize].InnerText);
        }

        protected override void SaveSignalProperties(XmlWriter writer)
        {
            base.SaveSignalProperties(writer);
            writer.WriteElementString(Schema.WindowSize, DoubleUtils.DoubleValueToString(_windowSize));
        }
        #endregion

        /// <summary>
        /// Returns plugin identifier.
        /// </summary>
        /// <returns>String.</returns>
        public override string GetSignalID()
        {
            // Schema.SignalID is the same constant as SignalType.
            return Schema.SignalID;
        }

        // state members
        private bool _isLoaded;
        /// <summary>
        /// Signal Type
        /// </summary>
        public const string SignalType = "BraneRix.MovingAverageSignal";
    }
}
