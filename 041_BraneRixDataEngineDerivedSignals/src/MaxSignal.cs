/*
 * Provides the maximum statistic. MaxSignalPlugin lists it in the statistical category with the
 * general epoch editor. MaxSignal wraps each input session in a StatisticalEpochSession whose
 * delegate reduces one epoch's samples to the value of DoubleVector.Max(). SIGNAL_ID links the
 * serialization attribute to GetSignalID.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using Constants = BraneRix.DataEngine.DerivedSignals.Constants;
using BraneRix.DataEngine.DerivedSignals.Properties;

using Strings = BraneRix.DataEngine.DerivedSignals.Resources.Strings;

using UI=BraneRix.DataEngine.DerivedSignals.UI;

namespace BraneRix.DataEngine.DerivedSignals
{
    public sealed class MaxSignalPlugin : DerivedSignalPlugin
    {
        #region ISignalPlugin Members

        public override System.Version Version
        {
            get { return new System.Version(2, 0, 0); }
        }

        public override string ID
        {
            get { return "BraneRix.MaxSignal"; }
        }

        public override string Name
        {
            get { return Strings.MaxName; }
        }

        public override DeriveType DerivedType { get { return DeriveType.StatisticalEpoch; } }

        public override ISignal CreateSignal()
        {
            return new MaxSignal();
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

    [SignalSerialization(MaxSignal.SIGNAL_ID)]
    public sealed class MaxSignal : DerivedEpochSignal
    {
        #region DerivedEpochSignal implementation

        /// <summary>
        /// Validation comes first and base.Initialize last, so the base sees the type, label, name
        /// and source type set here; its result is returned.
        /// </summary>
        public override bool Initialize()
        {
            //validate input source
            ValidateInputSource();

            //set signal type and descriptive label of the source
            CreateSignalType("Maximum");
            CreateLabel(Strings.MaxLabel);

            //set default name based (short description)
            _name = Strings.MaxDefaultName;

            //set source
            SetSourceType(SourceType.StatisticalEpoch);

            //initialize base class
            return base.Initialize();
        }

        /// <summary>
        /// The delegate gets the samples of one epoch and returns that epoch's single output value.
        /// _epochDuration and HasInvalidSamples are read when the session is built.
        /// </summary>
        protected override ISession InitializeSession(ISession session)
        {
            return new StatisticalEpochSession(session, _epochDuration, delegate(double[] samples)
            {
                DoubleVector vector = new DoubleVector(samples);
                return vector.Max();
            }, HasInvalidSamples);
        }

        #endregion

        /// <summary>
        /// Same text as MaxSignalPlugin.ID, which is written there as a separate literal.
        /// </summary>
        public const string SIGNAL_ID = "BraneRix.MaxSignal";

        public override string GetSignalID()
        {
            return SIGNAL_ID;
        }
    }
}
