using System;
using System.Xml;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Provides access to a generated test impedance signal derived from an input signal.
    /// </summary>
    public class TestImpedanceSession : DerivedSession
    {
        /// <summary>
        /// Generates a synthetic ramp at one sample per second over the time span of its source
        /// session. The source's own samples are not read.
        /// </summary>
        public TestImpedanceSession(ISession session)
            : base(session)
        {
        }

        /// <summary>
        /// Get the sampling rate of the signal.
        /// </summary>
        public override double SamplingRate
        {
            get { return 1.0; }
        }

        public override long NumberOfSamples
        {
            // One sample per whole second of duration. For example, 90.7 s gives 90 samples.
            get { return (long)(Duration.TotalSeconds * SamplingRate); }
        }

        /// <summary>
        /// Read samples from a certain position in a signal. The returned array will have a maximum size of the requested length but can
        /// also be smaller if length is not reached by the end of the signal.
        /// </summary>
        /// <param name="index">The start sample position.</param>
        /// <param name="length">The maximum number of samples to read.</param>
        /// <returns>An array of samples.</returns>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // Clamps the request to the samples left after index, and never below zero. For
            // example, index 85 and length 10 with 90 samples gives 5.
            length = Math.Max(0L, Math.Min(length, NumberOfSamples - index));
            double[] samples = new double[length];
            for (int i = 0; i < length; i++)
            {
                // Sawtooth with a 60-sample period: rises from 0 toward 20000 in steps of about
                // 333.3, then resets. It is based on the absolute index, so reads at any offset
                // line up.
                samples[i] = 20000.0 * ((i + index) % 60) / 60.0;
            }

            return samples;
        }

        /// <summary>
        /// Convert a datetime object to the nearest index in the parent signal. The time parameter is assumed to be utc.
        /// </summary>
        /// <param name="time">The datetime (utc) to convert.</param>
        /// <returns>The closest index to the provided datetime.</returns>
        public override long DateToIndex(DateTime time)
        {
            // Rounding to 7 decimals before the cast to long keeps values like 4.9999999999 from
            // truncating to 4.
            return (long)Math.Round((time - StartTime).TotalSeconds * SamplingRate, 7);
        }

        public override DateTime IndexToDate(long index)
        {
            return StartTime.AddSeconds(((double)index) / SamplingRate);
        }
    }

    public class TestImpedanceSignal : DerivedSignal, IPersistsXML
    {
        private string _label = string.Empty;
        private SignalType _type;

        public TestImpedanceSignal()
            : this(string.Empty)
        {
        }

        public TestImpedanceSignal(string label)
        {
            _label = label;
        }

        /// <summary>
        /// Gets sampling rate of signal.
        /// </summary>
        public override double SamplingRate
        {
            get { return 1.0; }
        }

        private void CreateLabelFromSources()
        {
            _label = Sources[0].Label + " (Test Imp.)";
        }

        private void CreateTypeFromSources()
        {
            // The type is prefixed with "TestImpedance/" so it stays apart from the source's own
            // type.
            _type = SignalType.Parse("TestImpedance/" + Sources[0].Type.MainType, string.IsNullOrEmpty(Sources[0].Type.SubType) ? Sources[0].Type.MainType : Sources[0].Type.SubType);
        }

        public override SignalType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public override string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }

        public override string GetSignalID()
        {
            return "59DC527A-619C-40e1-AEE7-1D2565FAAC5E";
        }

        protected override void OnInitialize()
        {
            // Marks the signal as an impedance source before the type and label are built from
            // input 0.
            SetSourceType(SourceType.Impedance);
            CreateTypeFromSources();
            CreateLabelFromSources();
        }

        protected override ISession OnCreateSession(ISession session)
        {
            return new TestImpedanceSession(session);
        }

        public void Save(XmlWriter writer)
        {
            writer.WriteStartElement("Signal");
            writer.WriteAttributeString("Type", GetSignalID());
            DerivedSignal.SaveSourceSignals(writer, Sources);
            writer.WriteEndElement();
        }

        public void Load(XmlNode node)
        {
        }

        public bool IsDirty
        {
            get { return true; }
        }

        protected override void PopulateProperties(PropertyBag properties)
        {
        }

        protected override void ApplyProperties(PropertyBag properties)
        {
        }
    }
}
