/*
 * Derives a recording's days and overall period from its data, and tells whether it has an audio
 * signal.
 */
namespace Lorvitor.ComponentModel.Extensions
{
    public static class RecordingExtensions
    {
        public static Days Days(this IRecording recording)
        {
            return ComponentModel.Days.From(recording.Signals.ToPeriods());
        }

        public static Period GetPeriod(this IRecording recording)
        {
            var info = recording.Info;
            // Start and stop from the recording info are preferred, with the recording's own
            // StartTime and StopTime used when they are null.
            var recordingStart = info.RecordingStart != null ? recording.Info.RecordingStart.Value : recording.StartTime;
            var recordingStop = info.RecordingStop != null ? recording.Info.RecordingStop.Value : recording.StopTime;

            return new Period(recordingStart, recordingStop);
        }

        public static bool HasAudio(this IRecording recording)
        {
            // A null recording or signal collection counts as having no audio.
            return recording?.Signals?[SignalTypes.Audio] != null;
        }
    }
}
