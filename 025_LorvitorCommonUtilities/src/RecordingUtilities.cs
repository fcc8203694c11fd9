/*
 * Exports recording data as files into an existing output directory. One method writes
 * details.json from the RecordingDetailsDto tree. The other writes one text file per requested
 * signal type, with one sample per line. Signal export first resolves every requested name and
 * writes nothing unless all of them resolve; otherwise it logs and prints each problem and returns
 * false. File I/O exceptions are not caught and reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Lorvitor.CommonUtilities.Model;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.PriraRa;
using Newtonsoft.Json;
using log4net;

namespace Lorvitor.CommonUtilities
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public static class RecordingUtilities
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(RecordingUtilities));

        public static void ExportRecordingInfoAsJson(IRecording recording, string outputDirectory)
        {
            var details = RecordingDetailsDto.Create(recording);
            // Ignoring reference loops drops properties that point back to an object already being
            // serialized, so cyclic references under Info do not throw.
            var json = JsonConvert.SerializeObject(details, Formatting.Indented, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore} );
            // Overwrites any existing details.json in that directory.
            File.WriteAllText(Path.Combine(outputDirectory, "details.json"), json);
        }

        public static bool ExportSignals(IRecording recording, string signalsToExportString, string outputDirectory, bool onlyExportSignalsWithASingleSession = false)
        {
            // For example, "A;B" becomes two names. A trailing ';' adds an empty name, which is
            // handled like any other entry.
            var signals = signalsToExportString.Split(';').ToList();
            return ExportSignals(recording, signals, outputDirectory, onlyExportSignalsWithASingleSession);
        }


        /// <summary>
        /// Returns false without writing any file if a name fails to parse or has no matching
        /// signal. Returns true once every requested file has been written.
        /// </summary>
        public static bool ExportSignals(IRecording recording, List<string> signals, string outputDirectory, bool onlyExportSignalsWithASingleSession = false)
        {
            var signalsToExport = new List<ISignal>();

            // We want to export to outputdir
            var problems = new List<string>();
            foreach (var signalType in signals)
            {
                var signalTypeToExport = SignalType.Parse(signalType);
                // A name that parses to SignalType.Empty is treated as unrecognised.
                if (signalTypeToExport.Equals(SignalType.Empty))
                {
                    problems.Add($"Unable to process {signalType}");
                    continue;
                }

                var targetSignal = recording.Signals[signalTypeToExport];
                if (targetSignal == null)
                {
                    problems.Add($"No signal found for type {signalTypeToExport}");
                    continue;
                }

                signalsToExport.Add(targetSignal);
            }

            // Validation finishes for all names before any file is opened, so one bad name means
            // no partial export.
            if (problems.Any())
            {
                foreach (var problem in problems)
                {
                    Logger.Error(problem);
                    Console.WriteLine(problem);
                }
                return false;
            }

            foreach (var signal in signalsToExport)
            {
                // The file is named after the signal type, so requesting the same type twice
                // rewrites the same file.
                string filename = Path.Combine(outputDirectory, $"{signal.Info.Type}.txt");
                Logger.Debug($"Writing {signal} to {filename}");
                // Without the flag, samples are read over the recording's whole span, from
                // recording.StartTime for recording.Duration.
                var samples = onlyExportSignalsWithASingleSession ? signal.ReadSingleSessionSamples() : signal.ReadSamples(recording.StartTime, recording.Duration);
                int counter = 0;
                using (StreamWriter sw = new StreamWriter(filename))
                {
                    foreach (var sample in samples)
                    {
                        // Invariant culture keeps '.' as the decimal separator on every machine,
                        // for example 0.5 rather than 0,5.
                        sw.WriteLine(sample.ToString(CultureInfo.InvariantCulture));
                        counter++;
                    }

                    // Throwing here leaves this file partly written, and files already written for
                    // earlier signals stay in place.
                    if (counter != samples.Length)
                    {
                        throw new Exception("Mismatch between read and written samples");
                    }
                    Logger.Debug($"Finished writing {signal}");
                }
            }

            return true;
        }
    }
}
