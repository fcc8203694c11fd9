/*
 * Builds a bipolar derived signal from a base channel and a reference channel, both given as
 * signal types. OnSetSignals looks up both channels and adds them as sources, and CreateSession
 * turns their two sessions into a RereferenceSession. Output type, label and ID come from the
 * constructor, so one class serves both the left and the right plugin.
 */
namespace Lorvitor.DerivedSignals.StandardDerivedSignals
{
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using BraneRix.DataEngine.DerivedSignals;

    public class EmgTemporalisSignal : MultipleInputSignal, IHiddenReferenceSignal
    {
        /// <summary>
        /// Set by OnSetSignals from the incoming signal set and null until then; the same applies
        /// to referenceSignal.
        /// </summary>
        private ISignal baseSignal;

        private ISignal referenceSignal;

        private SignalType targetSignalType;

        private string label;

        private string id;

        private readonly SignalType baseSignalType;

        private readonly SignalType referenceSignalType;

        public EmgTemporalisSignal(
            SignalType baseSignalType,
            SignalType referenceSignalType,
            SignalType targetSignalType,
            string label,
            string id)
        {
            this.baseSignalType = baseSignalType;
            this.referenceSignalType = referenceSignalType;
            this.targetSignalType = targetSignalType;
            this.label = label;
            this.id = id;

            // OnInitialize runs only after the fields are assigned, because it copies
            // targetSignalType and label into Info.
            this.OnInitialize();
        }

        public override string GetSignalID()
        {
            return id;
        }

        protected override bool OnInitialize()
        {
            this.SetSourceType(SourceType.Block);
            this.Info.Type = targetSignalType;
            this.Info.IsBipolar = true;
            this.Info.Label = label;

            return true;
        }

        protected override bool OnSetSignals(ISignals signals)
        {
            if (signals == null)
            {
                return false;
            }

            this.baseSignal = signals[this.BaseSignalType];
            this.referenceSignal = signals[this.ReferenceSignalType];

            // Both lookups finish before any Add call, so if either channel is missing nothing is
            // attached and false is returned.
            if (this.baseSignal == null || this.referenceSignal == null)
            {
                return false;
            }

            this.Add(this.baseSignal);
            this.Add(this.referenceSignal);

            return true;
        }

        protected override ISession CreateSession(ISession[] sessions)
        {
            // Any count other than exactly two input sessions yields no session.
            if (sessions.Length != 2)
            {
                return null;
            }

            return new RereferenceSession(sessions);
        }

        /// <summary>
        /// These properties expose the constructor's channel types; OnSetSignals reads them for its
        /// lookups.
        /// </summary>
        public SignalType BaseSignalType => this.baseSignalType;

        public SignalType ReferenceSignalType => this.referenceSignalType;
    }
}
