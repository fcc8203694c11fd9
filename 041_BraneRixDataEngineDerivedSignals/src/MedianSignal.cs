/*
 * Provides the median statistic. MedianSignalPlugin lists it in the statistical category with the
 * general epoch editor. MedianSignal wraps each input session in a StatisticalEpochSession whose
 * delegate reduces one epoch's samples to the value of DoubleVector.Median(). Unlike the other
 * statistics, this signal class is not sealed. SIGNAL_ID links the serialization attribute to
 * GetSignalID.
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
    public sealed class MedianSignalPlugin : DerivedSignalPlugin
    {
        #region ISignalPlugin Members

        public override System.Version Version
        {
            get { return new System.Version(2, 0, 0); }
        }

        public override string ID
        {
            get { return "BraneRix.MedianSignal"; }
        }

        public override string Name
        {
            get { return Strings.MedianName; }
        }

        public override DeriveType DerivedType { get { return DeriveType.StatisticalEpoch; } }

        public override ISignal CreateSignal()
        {
            return new MedianSignal();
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

    [SignalSerialization(MedianSignal.SIGNAL_ID)]
    public class MedianSignal : DerivedEpochSignal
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
            CreateSignalType("Median");
            CreateLabel(Strings.MedianLabel);

            //set default name based (short description)
            _name = Strings.MedianDefaultName;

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
                return vector.Median();
            }, HasInvalidSamples);
        }
        #endregion

        /// <summary>
        /// Same text as MedianSignalPlugin.ID, which is written there as a separate literal.
        /// </summary>
        public const string SIGNAL_ID = "BraneRix.MedianSignal";
        public override string GetSignalID()
        {
            return SIGNAL_ID;
        }
    }    
}
