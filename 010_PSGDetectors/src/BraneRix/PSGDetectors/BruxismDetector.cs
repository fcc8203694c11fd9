/*
 * Builds the bruxism detector's phases from its settings, and both phases share one
 * PeriodCollector.
 */
using BraneRix.ComponentModel;

namespace BraneRix.PSGDetectors
{
    public class BruxismDetector : DetectorBase<BruxismSettings>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public BruxismDetector()
        {
        }

        protected override void Initialize()
        {
            PeriodCollector chunk = new PeriodCollector();

            this.FailCondition = FailCondition.Error;

            // The band threshold phase comes first and is added only when movement is excluded.
            if(Settings.ExcludeMovement)
                AddPhase(new BandThresholdPhase(chunk));
            AddPhase(new BruxismPhase(Settings, chunk));
        }
    }
}
