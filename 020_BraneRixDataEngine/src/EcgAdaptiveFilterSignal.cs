using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.SignalProcessing.Filter;
using System;

namespace BraneRix.DataEngine
{
    /*
    Copied from ONE08.325: 

    The Mu variable are taken from ONE08.144. The base is that the mu for the EMG should be small;
    and the mu for the EEG and EOG (ONE) very similar. However in the current versions of the adaptive
    filter it may be necessary/beneficial to have a multiplier for the EEG and EOG's mu.
    This implementation may change in the future…
    */
    public class EcgAdaptiveFilterSignal : MultipleInputSignal
    {
        #region >>> Private Members >>>

        private readonly ISignal _sourceSignal;
        private readonly ISignal _ecgSignal;

        #endregion

        #region >>> Constants >>>

        private const double StepSize = 0.001;
        private const double EmgStepSizeModifier = 1e-8;           // 1e-9 - 1e-8
        private const double OtherExGStepSizeModifier = 2.5e-8;    // 1e-9 - 1e-8 Agreed that 1e-9 seems to be to small for EEG etc.
        #endregion

        /// <summary>
        /// Both inputs are required; the derived channel takes the source's type and label.
        /// </summary>
        public EcgAdaptiveFilterSignal(ISignal sourceSignal, ISignal ecgSignal)
        {
            if (sourceSignal == null || ecgSignal == null)
            {
                throw new ArgumentException();
            }

            _sourceSignal = sourceSignal;
            _ecgSignal = ecgSignal;
            OnInitialize();

            Add(_sourceSignal);
            Add(_ecgSignal);
            UpdateSessions();
        }

        protected override bool OnInitialize()
        {
            ((ChannelTemplate)Info).Type = _sourceSignal.Info.Type;
            Info.Label = _sourceSignal.Info.Label;
            return true;
        }

        protected override bool OnSetSignals(ISignals signals)
        {
            return true;
        }

        /// <summary>
        /// sessions[0] is the source and sessions[1] the ECG, matching the order the signals are
        /// added in the constructor.
        /// </summary>
        protected override ISession CreateSession(ISession[] sessions)
        {
            // Type matching is case-insensitive; eeg and eog share settings, and any type other
            // than emg.tibialis uses the non-EMG step modifier and high-pass path.
            var mode = FindExGType(_sourceSignal.Info.Type.MainType);

            var sourceSesson = sessions[0];
            var ecgSession = sessions[1];

            var mu = (mode == ExGType.EMG) ? EmgStepSizeModifier : OtherExGStepSizeModifier;
            var size = (int)Math.Round(0.2 * sourceSesson.SamplingRate);  // delta = 0.2 seconds, gives size 100 for 500 Hz sampling rate.

            // The last argument is 0.05 s expressed per sample, e.g. 0.0001 at 500 Hz.
            var filter = new ENLMSAdaptiveFilter(size, StepSize, mu, 0.05 / sourceSesson.SamplingRate);
            return new EcgAdaptiveFilterSession(filter, sourceSesson, ecgSession, mode);
        }

        private static ExGType FindExGType(string signalMainType)
        {
            // ToLower throws on a null main type.
            switch (signalMainType.ToLower())
            {
                case "eeg":
                case "eog":
                    return ExGType.EEGorEOG;
                case "emg.tibialis":
                    return ExGType.EMG;
                default:
                    return ExGType.Unknown;
            }
        }
    }
}
