/*
 * Runs the analysis protocol named on the command line against the recording already open in the
 * workspace. First it checks that a workspace is loaded and that a protocol name was given and
 * exists. When the protocol does not support the recording's device, it removes the body-sleep
 * detector, and then it requires at least one detector to remain. It then analyses the whole
 * recording, restores the user's active period, saves the workspace and reports any detectors that
 * failed. A false return at any check stops the remaining command-line tasks.
 */
using log4net;
using Lorvitor.ApplicationModel;
using System.Linq;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    class LorvitorAnalysisTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get { return "Analysis"; }
        }

        public override string Description
        {
            get { return "Runs an analysis"; }
        }

        public override string[] Usages
        {
            get
            {
                // One usage line, built by joining the open-recording argument text and "/analysis
                // <analysis_name>" with a space.
                return new[]
                       {
                           string.Join(" ", ComponentModel.ArgumentStrings.OpenRecording, "/analysis <analysis_name>")
                       };
            }
        }

        public override string[] UsageExamples
        {
            get
            {
                return new[]
                       {
                           string.Join(" ",
                                       ComponentModel.ExampleStrings.OpenRecording,
                                       "/analysis \"PSG and Respiratory Analysis\"")
                       };
            }
        }

        protected override async Task<bool> Execute(ILorvitorCommandContext context)
        {
            // Each early exit writes its own code (1 no workspace, 200 no protocol name, 201
            // unknown protocol, 202 no detectors) and returns false, which makes HandleCommandLine
            // skip every later task.
            if (context.Workspace == null || !context.Workspace.IsLoaded)
            {
                context.WriteError(1, "Recording not loaded for analysis.", string.Empty);
                return false;
            }

            if (string.IsNullOrEmpty(context.Settings.AnalysisProtocol))
            {
                context.WriteError(200, "No Analysis protocol selected.", string.Empty);
                return false;
            }

            // Looks the protocol up by the name given with /analysis; null means no protocol has
            // that name.
            var protocol =
                    context.Application.AnalysisProtocolManager.Protocols.Find(context.Settings.AnalysisProtocol);
            if (protocol == null)
            {
                context.WriteError(201,
                                   "Analysis protocol, " + context.Settings.AnalysisProtocol + ", was not found.",
                                   string.Empty);
                return false;
            }

            // Only the first item of the returned tuple is read. ToList collects every matching
            // body-sleep entry first, so RemoveDetector runs only after the filter has finished
            // reading DetectorEntries.
            if (!ComponentModel.DeviceUtilities.ProtocolSupportsThisDevice(protocol, context.Workspace.Recording)
                               .Item1)
            {
                context.WriteWarning(
                "Lorvitor BodySleep detector is only available for recordings made on A1, T3s and A1s devices");
                protocol.DetectorEntries
                        .Where(a => a.Name.Contains("Lorvitor.BodySleepDetector"))
                        .ToList()
                        .ForEach(a => protocol.RemoveDetector(a.Name));
            }

            // The removal above can leave nothing: a protocol whose only detector is the
            // body-sleep one reaches this check with zero entries and fails with 202.
            if (protocol.DetectorEntries.Length == 0)
            {
                context.WriteError(202, "Analysis protocol includes no valid detectors.", string.Empty);
                return false;
            }

            // The active period is kept so the analysis can cover the whole recording while the
            // user's own selection is put back afterwards.
            var originalPeriod = context.Workspace.Periods.Active;

            context.Workspace.Periods.SetWholeRecordingPeriod();
            context.Workspace.Analysis.Start(protocol,
                                              context.Workspace.EpochSize,
                                              context.Workspace.Periods.Active,
                                              true);

            context.Workspace.Periods.SetActivePeriod(originalPeriod);
            // Saving happens after the period is restored, so the stored workspace keeps the
            // original active period along with the analysis results.
            await context.Workspace.Save();
            // A failed analysis is reported: each detector in error gets code 202, then an
            // overall 202. Any other status only warns about detectors in error. Both branches
            // return true, so later tasks still run.
            if (context.Workspace.Analysis.Status == ComponentModel.AnalysisEngineStatus.Failed)
            {
                foreach (
                        var entry in
                                context.Workspace.Analysis.Entries.Where(
                                                                         ae =>
                                                                         ae.Status ==
                                                                         ComponentModel.DetectorStatus.Failed))
                {
                    context.WriteError(202,
                                       "Following detector failed to run: " + entry.Info.Name,
                                       "");
                }

                context.WriteError(202, "Analysis protocol failed!", string.Empty);
            }
            else
            {
                foreach (
                        var entry in
                                context.Workspace.Analysis.Entries.Where(
                                                                         ae =>
                                                                         ae.Status ==
                                                                         ComponentModel.DetectorStatus.Failed))
                {
                    context.WriteWarning("Following detector failed to run: " + entry.Info.Name);
                }
            }

            return true;
        }
    }
}
