using Lorvitor.ComponentModel;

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
    }
}
