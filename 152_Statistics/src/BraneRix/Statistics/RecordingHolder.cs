using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.Statistics
{
    internal sealed class RecordingHolder
    {
        /// <summary>
        /// Set once in the constructor and never reassigned afterwards.
        /// </summary>
        private readonly IRecording Recording;
        private bool Done;
        public RecordingHolder(IRecording rec)
        {
            this.Recording = rec;
        }

        // Written from PeriodsManager's calls: online, the analysis timeline is the recording so far
        // (the period handler is not initialised then); offline, the handler's analysis periods.
        public void SetIsOnline(bool isOnline) => Done = !isOnline;

        public Lorvitor.ComponentModel.Periods GetTimeline() => Done ? Recording.PeriodHandler.AnalysisPeriods : new Lorvitor.ComponentModel.Periods { Recording.GetPeriod() };
    }
}
