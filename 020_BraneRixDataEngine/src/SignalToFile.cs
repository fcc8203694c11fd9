/*
 * Copies a signal's samples into signal files in two ways. WriteSignalToFile creates a new file
 * through the injected IWriteableFileFormat, based on the signal's channel template, and copies
 * only the sessions and samples that fall inside a period. AppendToExitingSignal adds every
 * non-empty session of one signal to a signal that is already writable. Both methods read samples
 * in chunks of at most 100000 and write them into the target's active session. Both end by setting
 * IsOnline to false.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine
{
    public class SignalToFile
    {
        /// <summary>
        /// The format may be null; WriteSignalToFile then does nothing.
        /// </summary>
        private readonly IWriteableFileFormat _fileFormat;

        public SignalToFile(IWriteableFileFormat fileFormat)
        {
            _fileFormat = fileFormat;
        }

        public void WriteSignalToFile(Lorvitor.ComponentModel.ISignal signal, Period period, string path)
        {
            // With no signal or no file format, the method returns without creating a file or
            // raising an error.
            if (signal == null || _fileFormat == null)
                return;
            var template = ChannelTemplate.FromSignal(signal);
            // Marks the exported channel as automatically derived. The template is built from the
            // source signal, so units and similar settings follow the source.
            template.CustomProperties["AutomaticDerivedSignal"] = true;
            using (var exportSignal = _fileFormat.CreateSignal(path, template, true, false))
            {
                exportSignal.Initialize();
                // The time-range query narrows the sessions, but each one is still checked and
                // clipped below. A returned session may only partly overlap the period.
                var sessions = signal.Sessions.FromTimeRange(period.From, period.To);
                foreach (var session in sessions)
                {
                    if (session.NumberOfSamples <= 0)
                        continue;
                    if (session.StartTime > period.To)
                        continue;
                    if (session.StopTime < period.From)
                        continue;
                    // Clips the session to the period. For example, a period of 10:00–10:30 and a
                    // session of 9:50–10:10 give an exported session of 10:00–10:10, which starts
                    // a new session in the file at 10:00.
                    var sessionStart = (session.StartTime < period.From) ? period.From : session.StartTime;
                    var sessionEnd = (session.StopTime > period.To) ? period.To : session.StopTime;
                    if ((sessionEnd - sessionStart).TotalSeconds < 0)
                        continue;
                    exportSignal.CreateSession(sessionStart);
                    var firstIndex = session.DateToIndex(sessionStart);
                    var lastIndex = session.DateToIndex(sessionEnd);
                    if (lastIndex - firstIndex == 0)
                        continue;
                    for (var i = firstIndex; i <= lastIndex;)
                    {
                        // Reads at most 100000 samples per call, so long sessions never need one
                        // huge buffer. An empty read ends the copy of that session, which stops
                        // the loop even when fewer samples come back than the range suggests.
                        var samples = session.ReadSamples(i, Math.Min(100000, lastIndex - i), ReadOptions.None);
                        if (samples.Length == 0)
                            break;
                        exportSignal.ActiveSession.Write(samples);
                        i += samples.Length;
                    }
                    exportSignal.ActiveSession?.Close();
                }
                // Runs after all sessions are written and before the using block disposes the
                // export signal.
                exportSignal.IsOnline = false;
            }
        }

        public void WriteSignalToFile(ISignal signal, string path)
        {
            WriteSignalToFile(signal, Period.Any, path);
        }

        public void AppendToExitingSignal(ISignal signal, ISignal existingSignal)
        {
            // Only an IWritableSignal can take new sessions; any other target throws before
            // anything is written.
            if (!(existingSignal is IWritableSignal))
                throw new ApplicationException("Import signal is not a valid LORVITOR file format");

            var signalFile = existingSignal as IWritableSignal;

            // Sessions are copied whole and in order. Each one starts a new session in the target
            // at the source start time. Sessions without samples are skipped.
            foreach (var s in signal.Sessions.Items)
            {
                if (s.NumberOfSamples <= 0)
                    continue;
                signalFile.CreateSession(s.StartTime);
                for (var i = 0; i < s.NumberOfSamples;)
                {
                    var samples = s.ReadSamples(i, Math.Min(100000, s.NumberOfSamples - i), ReadOptions.None);
                    if (samples.Length == 0)
                        break;
                    signalFile.ActiveSession.Write(samples);
                    i += samples.Length;
                }
            }
            if (signalFile.ActiveSession != null) signalFile.ActiveSession.Close();

            signal.IsOnline = false;
        }
    }
}
