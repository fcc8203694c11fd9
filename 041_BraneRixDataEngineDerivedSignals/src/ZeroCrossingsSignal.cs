/*
 * Counts sign changes of the input within each epoch, optionally as a rate per second.
 * ZeroCrossingsSignalPlugin offers the signal with the general epoch editor. ZeroCrossingsSignal
 * holds the PerSecond option. InitializeSession passes that option, with the epoch duration and
 * invalid-sample flag, into a ZeroCrossingsSession. The session reads each epoch, compares every
 * pair of neighbouring samples and emits one count or rate per epoch. PerSecond is copied when a
 * session is built, so changing it later does not alter an existing session.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using Constants = BraneRix.DataEngine.DerivedSignals.Constants;
using BraneRix.DataEngine.DerivedSignals.Properties;
using Strings = BraneRix.DataEngine.DerivedSignals.Resources.Strings;
using XmlHelper = BraneRix.DataEngine.DerivedSignals.XmlHelper;
using UI=BraneRix.DataEngine.DerivedSignals.UI;

namespace BraneRix.DataEngine.DerivedSignals
{
    class ZeroCrossingsSession : DerivedEpochSession
    {
        /// <summary>
        /// Copied from the signal at construction. It chooses between a raw count and a count
        /// divided by the epoch length in seconds.
        /// </summary>
        private bool _perSecond;

        /// <summary>
        /// Session class constructor
        /// </summary>
        /// <param name="session">input session</param>
        /// <param name="epochSize">epoch size</param>
        public ZeroCrossingsSession(ISession session, TimeSpan epochSize, bool perSecond, bool hasInvalidValues)
            : base(session, epochSize, hasInvalidValues)
        {
            _perSecond = perSecond;
        }

        /// <summary>
        /// Index and length count epochs. An epoch whose read yields no samples adds no output
        /// value, so the result can be shorter than length.
        /// </summary>
        public override double[] ReadSamples(long index, long length, ReadOptions options)
        {
            List<double> samples = new List<double>();
            for (long i = index; i < index + length; i++)
            {
                double[] source = ReadEpochSamples(i, options, 0, 1);
                if (source.Length > 0)
                {
                    double sum = 0;

                    // For this,from this epoch
                    for (int j = 0; j < source.Length - 1; j++)
                    {
                        double current = source[j];
                        double next = source[j + 1];

                        // A NaN in either sample makes the sum NaN, so that pair is skipped.
                        if (!Double.IsNaN(current + next))
                        {
                            // Zero counts as positive, so only a change between a negative and a
                            // non-negative value is a crossing.
                            int sign1 = current >= 0 ? 1 : -1;
                            int sign2 = next >= 0 ? 1 : -1;

                            // Opposite signs sum to zero. For 1, −2, 0, 3 the pairs (1, −2) and
                            // (−2, 0) cross and (0, 3) does not, giving 2.
                            if (Math.Abs(sign1 + sign2) == 0)
                                sum++;
                        }
                    }

                    // For example, 2 crossings in a 0.5 s epoch become 4 per second.
                    if (_perSecond)
                        sum /= _epochSize.TotalSeconds;

                    samples.Add(sum);
                }
            }

            double[] result = new double[samples.Count];
            samples.CopyTo(result);
            return result;
        }
   }

    public sealed class ZeroCrossingsSignalPlugin : DerivedSignalPlugin
    {
        #region ISignalPlugin Members

        public override Version Version
        {
            get { return new Version(2, 0, 0); }
        }

        public override string ID
        {
            get { return "BraneRix.ZeroCrossingsSignal"; }
        }

        public override string Name
        {
            get { return Strings.ZeroCrossingsName; }
        }

        public override DeriveType DerivedType { get { return DeriveType.StatisticalEpoch; } }

        public override ISignal CreateSignal()
        {
            return new ZeroCrossingsSignal();
        }

        #endregion

        public override string Category
        {
            get { return Strings.CategoryStatistical; }
        }

        public override Control CreateEditControl(IWorkspace workspace)
        {
            return new UI.GeneralEpochSignalEditor();
        }
    }

    public class ZeroCrossingsSignal : DerivedEpochSignal
    {
        private bool _perSecond;

        public override bool Initialize()
        {
            //validate input source
            ValidateInputSource();

            //set signal type and descriptive label of the source
            CreateSignalType("Zero Crossings");
            CreateLabel(Strings.ZeroCrossingsLabel);

            //set default name based (short description)
            _name = "ZeroCrossings - Derived Signal";

            //set source
            SetSourceType(SourceType.StatisticalEpoch);

            //initialize base class
            return base.Initialize();
        }

        /// <summary>
        /// Determines whether the signal is exression per second or just one value per epoch
        /// </summary>
        [Category("General")]
        [DefaultValue(false)]
        [Browsable(true)]
        [Description("Determines if the zero crossings are represented as crossings per second or just as number of crossings")]
        public bool PerSecond
        {
            get { return _perSecond; }
            set { _perSecond = value; }
        }
        
        public override string Units
        {
            get
            {
                // Units are a bare count marker, with Strings.PerSecond appended when PerSecond is
                // set.
                string units = "#";
                if (_perSecond)
                    units += Strings.PerSecond;
                return units;
            }
        }

        #region DerivedEpochSignal impementation
        protected override ISession InitializeSession(ISession session)
        {
            // _perSecond is a bool passed by value, so the session keeps its own copy from this
            // moment.
            return new ZeroCrossingsSession(session, EpochDuration, _perSecond, HasInvalidSamples);
        }

        #endregion

        public override string GetSignalID()
        {
            // Same text as ZeroCrossingsSignalPlugin.ID, which is written there as a separate
            // literal.
            return "BraneRix.ZeroCrossingsSignal";
        }
    }
}
