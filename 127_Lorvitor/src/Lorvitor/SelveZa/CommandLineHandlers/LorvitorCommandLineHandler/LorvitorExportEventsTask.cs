/*
 * Exports every event marker of one named scoring in the loaded recording to a CSV file. Execute
 * runs Validate, resolves the destination with GetOutputFilePath, makes the named scoring the
 * active one if it is not already, queries the markers, and hands them to TryWriteOutEvents. Each
 * failure is reported through context.WriteError with its own code, 550 to 555 or the workspace
 * code, and ends the task with false.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    internal class LorvitorExportEventsTask : LorvitorCommandLineTask
    {
        private const string DefaultFileExtension = ".csv";
        public override string Name { get { return "Export Events"; } }

        public override string Description { get { return "Exports all events from a scoring"; } }

        public override string[] Usages
        {
            get
            {
                return new string[] { ArgumentStrings.OpenRecording + " /exportevents <scoring_name> /output <output_path>" };
            }
        }

        protected override Task<bool> Execute(ILorvitorCommandContext context)
        {
            if (!Validate(context))
            {
                return Task.FromResult(false);
            }

            string destinationPath;
            try
            {
                destinationPath = GetOutputFilePath(context);
            }
            catch (Exception e)
            {
                context.WriteError(554, "Output path is not valid: " + e.Message,"");
                return Task.FromResult(false);
            }


            IScorings scorings = context.Workspace.Recording.Scorings;

            // Switching the group changes the workspace's active scoring as a side effect. The
            // query below always reads from the active scoring, so this step decides which events
            // are exported.
            if (context.Settings.ExportEventsScoring != scorings.Active.Group.Name)
            {
                scorings.Active.Group = scorings.Groups.Open(context.Settings.ExportEventsScoring);
            }

            Marker[] allEvents = ((IFinder)scorings.Active).Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers();
            bool success = TryWriteOutEvents(allEvents, destinationPath, out string errorMessage);
            if (!success)
            {
                context.WriteError(555, errorMessage, "");
            }
            return Task.FromResult(success);
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: a loaded workspace, a scoring
        /// name, at least one scoring, the name present among the group names (exact match), and an
        /// output setting that is both enabled and non-empty.
        /// </summary>
        private bool Validate(ILorvitorCommandContext context)
        {
            if (context.Workspace == null || !context.Workspace.IsLoaded)
            {
                context.WriteError(LorvitorCommandLineErrorCodes.WorkspaceNotLoaded, "Recording not loaded for scoring event export.","");
                return false;
            }

            if (string.IsNullOrEmpty(context.Settings.ExportEventsScoring))
            {
                context.WriteError(550, "Scoring name not set.","");
                return false;
            }

            if (context.Workspace.Recording.Scorings.Count < 1)
            {
                context.WriteError(551, "No scorings found in recording.","");
                return false;
            }

            if (!context.Workspace.Recording.Scorings.Groups.Names.Contains(context.Settings.ExportEventsScoring))
            {
                context.WriteError(552, $"Scoring with name '{context.Settings.ExportEventsScoring}' not found in recording.", "");
                return false;
            }

            if (!context.Settings.UseOutputFolder || string.IsNullOrEmpty(context.Settings.OutputFolder))
            {
                context.WriteError(553, "Output directory not set.","");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Handles two cases. If the output setting names an existing directory, the file goes
        /// inside it, named after the scoring with every invalid file-name character replaced by an
        /// underscore: scoring "A/B" gives "A_B_events.csv". Otherwise the setting is taken as a
        /// file path and gets ".csv" only when it has no extension, so "C:\out\events" becomes
        /// "C:\out\events.csv" while "C:\out\events.txt" is kept.
        /// </summary>
        private string GetOutputFilePath(ILorvitorCommandContext context)
        {
            if (Directory.Exists(context.Settings.GetOutputDirectory()))
            {
                string segmentName = context.Settings.ExportEventsScoring;
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    segmentName = segmentName.Replace(c, '_');
                }

                return Path.Combine(context.Settings.GetOutputDirectory(), $"{segmentName}_events.csv");
            }

            string desiredOutputPath = context.Settings.GetOutputDirectory();
            if (!Path.HasExtension(desiredOutputPath))
            {
                desiredOutputPath += DefaultFileExtension;
            }

            // Any exception Path.GetFullPath raises for a malformed path reaches the catch in
            // Execute, which reports error 554.
            Path.GetFullPath(desiredOutputPath);
            return desiredOutputPath;
        }

        /// <summary>
        /// Writes a header plus one line per marker. On any failure, including opening the file, it
        /// returns false with the exception text in errorMessage. An existing file at the path is
        /// overwritten.
        /// </summary>
        private bool TryWriteOutEvents(Marker[] allEvents, string outputFilePath, out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                using (StreamWriter writer = new StreamWriter(outputFilePath))
                {
                    writer.WriteLine("StartTime,EndTime,Duration,EventType,SourceSignal,Properties");
                    foreach (var marker in allEvents)
                    {
                        string eventType = marker.Key.Type.ToString();
                        // A marker without a location, or without a full type, leaves the
                        // SourceSignal column empty instead of failing.
                        string sourceSignal = marker.Key.Location?.FullType?.ToString() ?? string.Empty;
                        // Invariant formatting keeps number output independent of the machine
                        // culture, so a decimal separator cannot appear as a comma and shift the
                        // six columns.
                        string line = FormattableString.Invariant($"{marker.Period.From},{marker.Period.To},{marker.Period.Duration},{eventType},{sourceSignal},{marker.Properties.ToString()}");
                        writer.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                errorMessage = "Failed to write events to file: " + ex.Message;

                return false;
            }

            return true;
        }
    }
}
