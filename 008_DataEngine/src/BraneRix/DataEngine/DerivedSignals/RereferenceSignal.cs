/*
 * Defines a two-input derived signal whose samples are the difference between the first and the
 * second input, taken sample by sample. RereferenceSignal accepts exactly two signals through
 * OnSetSignals and derives its type and label from them on initialization. It wraps each matched
 * pair of input sessions in a RereferenceSession. It can be written to XML together with its
 * source signals, and it exposes the StrictSignalTypes flag through the property bag.
 */
using System;
using System.Xml;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using Newtonsoft.Json.Linq;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Provides access to a virtual signal by rereferencing between input signals.
    /// </summary>
    public class RereferenceSession : MultipleInputSession
    {
        public RereferenceSession(ISession[] sessions)
            : base(sessions)
        {
        }

        /// <summary>
        /// Read samples from a certain position in a signal. The returned array will have a maximum size of the requested length but can
        /// also be smaller if length is not reached by the end of the signal.
        /// </summary>
        /// <param name="index">The start sample position.</param>
        /// <param name="length">The maximum number of samples to read.</param>
        /// <returns>An array of samples.</returns>
        public override unsafe double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // Both inputs are read over the same index range, and the result is only as long as
            // the shorter read.
            DoubleVector vector16 = (DoubleVector)GetSessionSamples(0, index, length, options);

            DoubleVector vector162 = (DoubleVector)GetSessionSamples(1, index, length, options);

            int samplesLength = Math.Min(vector16.Length, vector162.Length);
            if (samplesLength == 0)
                return new double[0];

            double[] samples1 = vector16.Vector;
            double[] samples2 = vector162.Vector;

            fixed (double* ptr1 = samples1, ptr2 = samples2)
            {
                double* result = ptr1;
                double* sample1 = ptr1;
                double* sample2 = ptr2;

                // Differences are written in place into the shorter input array, or into the first
                // one when lengths are equal, and that array is returned. For example, with 5 and
                // 3 samples the 3 differences overwrite the second array.
                double* output = samples1.Length > samples2.Length ? sample2 : result;
                int i = samplesLength;
                while (i-- != 0)
                {
                    *output++ = *sample1++ - *sample2++;
                }
            }

            return samples1.Length <= samples2.Length ? samples1 : samples2;
        }
    }

    public class RereferenceSignal : MultipleInputSignal, IPersistsXML
    {
        private string _label = string.Empty;
        private SignalType _type;
        private bool _strictSignalTypes = false;

        public RereferenceSignal()
            : this(string.Empty)
        {
        }

        public RereferenceSignal(string label)
        {
            _label = label;
        }

        public RereferenceSignal(string label, SignalType type)
            : this(label)
        {
            _type = type;
        }

        public bool StrictSignalTypes
        {
            get { return _strictSignalTypes; }
            set { _strictSignalTypes = value; }
        }

        /// <summary>
        /// Persists only the strict-types flag. ApplyProperties reads it back only when it is
        /// present and otherwise keeps the current value.
        /// </summary>
        protected override void PopulateProperties(PropertyBag properties)
        {
            properties["StrictSignalTypes"] = _strictSignalTypes;
        }

        protected override void ApplyProperties(PropertyBag properties)
        {
            if (properties.ValueExists("StrictSignalTypes"))
                _strictSignalTypes = (bool)properties["StrictSignalTypes"];
        }

        private void CreateLabelFromType()
        {
            // Fills in a label only when a type exists and no label was given. It uses the full
            // type name, or the subtype and reference joined by a dash when both are present.
            if (_type != null && string.IsNullOrEmpty(_label))
            {
                if (string.IsNullOrEmpty(_type.SubType) || string.IsNullOrEmpty(_type.Reference))
                    _label = _type.FullType;
                else
                    _label = _type.SubType + '-' + _type.Reference;
            }
        }

        private void CreateTypeFromSources()
        {
            if (_type == null)
            {
                // With strict types on, both inputs must share main type and reference, compared
                // case-insensitively, or initialization throws.
                if (_strictSignalTypes)
                {
                    if (string.Compare(Sources[0].Type.MainType, Sources[1].Type.MainType, true) != 0)
                        throw new ArgumentException(ResourceStrings.LocalizedString11());

                    if (string.Compare(Sources[0].Type.Reference, Sources[1].Type.Reference, true) != 0)
                        throw new ArgumentException(ResourceStrings.LocalizedString10());
                }

                // Reads the first two sources. The subtype falls back to the first input's main
                // type, and the second input's subtype, or "Generic" if it is empty, is passed as
                // the third part.
                _type = SignalType.Parse(Sources[0].Type.MainType, string.IsNullOrEmpty(Sources[0].Type.SubType) ? Sources[0].Type.MainType : Sources[0].Type.SubType, string.IsNullOrEmpty(Sources[1].Type.SubType) ? "Generic" : Sources[1].Type.SubType);
            }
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
            // Fixed identifier that Save writes as the Type attribute.
            return "43BC5C27-9B6F-43ce-8DE4-4F3767134B73";
        }

        protected override bool OnInitialize()
        {
            SetSourceType(SourceType.Derived);
            // The type must be set before the label, because CreateLabelFromType builds the label
            // from it.
            CreateTypeFromSources();
            CreateLabelFromType();

            return true;
        }

        protected override bool OnSetSignals(ISignals signals)
        {
            // Any count other than two is rejected without adding a signal.
            if (signals.Count != 2)
                return false;

            foreach (ISignal signal in signals)
                Add(signal);

            return true;
        }

        protected override ISession CreateSession(ISession[] sessions)
        {
            // Fewer than two input sessions produce no session (null).
            if (sessions.Length > 1)
                return new RereferenceSession(sessions);

            return null;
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

        /// <summary>
        /// Always reports unsaved changes.
        /// </summary>
        public bool IsDirty
        {
            get { return true; }
        }
    }
}
