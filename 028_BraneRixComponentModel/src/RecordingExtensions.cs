/*
 * Adds helpers to IRecording that derive its days from its signal periods, its overall period, and
 * whether it has an audio signal.
 */
using System;

namespace BraneRix.ComponentModel {
    public static class RecordingExtensions {
        public static Days Days(this IRecording recording) {
            return ComponentModel.Days.From(recording.Signals.ToPeriods());
        }

        public static Period GetPeriod(this IRecording recording) {
            // Each bound falls back on its own, so the period can pair the info start with the
            // recording's stop time.
            DateTime start = recording.Info.RecordingStart != null
                ? recording.Info.RecordingStart.Value
                : recording.StartTime;

            DateTime stop = recording.Info.RecordingStop != null
                ? recording.Info.RecordingStop.Value
                : recording.StopTime;

            return new Period(start, stop);
        }

        public static bool HasAudio(this IRecording recording)
        {
            return recording.Signals[SignalTypes.Audio] != null;
        }
    }
}
