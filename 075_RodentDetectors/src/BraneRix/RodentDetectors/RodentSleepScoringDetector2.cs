using System;
using System.ComponentModel;
using Lorvitor.ComponentModel;
using BraneRix.Licensing;

namespace BraneRix.RodentDetectors
{
    /// <summary>
    /// Written from its callers, as the part's other detectors stand and from the phases its plugin's
    /// settings serve: the rule-based scoring (v2). It logs the recording's epochs (EpochLogPhase), classifies each
    /// (ActivityClassificationPhase) and scores them in the settings' epochs by their share of each state, the rules
    /// applied (SleepScorer), over one shared log. Its licence is checked when it is made, as its siblings' are. The tuning
    /// sheet hands in the log it keeps between retunes: a log that already holds the epochs is classified and scored again,
    /// not logged twice.
    /// </summary>
    [PluginComponent(typeof(RodentScoring2DetectorPlugin))]
    [LicenseProvider(typeof(BasicLicenseProvider))]
    internal sealed class RodentSleepScoringDetector2 : DetectorBase<SleepDetectorSettings>, IDisposable
    {
        private License license;
        private readonly EpochLog log;

        public RodentSleepScoringDetector2() : this(new EpochLog()) { }

        public RodentSleepScoringDetector2(EpochLog log)
        {
            this.log = log;
            license = LicenseManager.Validate(typeof(RodentSleepScoringDetector2), this);
        }

        public void Dispose()
        {
            license?.Dispose();
            license = null;
        }

        protected override void Initialize()
        {
            if (log.GetExpectedEpochCount() == 0)
                AddPhase(new EpochLogPhase(Settings, log));
            AddPhase(new ActivityClassificationPhase(Settings, log));
            AddPhase(new SleepScorer(Settings, log));
        }
    }
}
