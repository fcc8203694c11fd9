/*
 * Runs the chosen analysis protocol over the whole loaded recording and saves the workspace. It
 * checks for a loaded workspace, then a protocol name, then a matching protocol. The first check
 * that fails writes error 1, 200 or 201 and returns false, which ends the task run in
 * LorvitorCommands.
 */
using BraneRix.ComponentModel;


namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
    internal class LorvitorAnalysisTask : LorvitorCommandLineTask
    {
        public override string Name
        {
            get { return "Analysis"; }
        }


        protected override bool Execute(LorvitorCommandContext context)
        {
            if (context.Workspace == null || !context.Workspace.IsLoaded)
            {
                context.WriteError(1, "Recording not loaded for analysis.");
                return false;
            }

            if (string.IsNullOrEmpty(context.Settings.AnalysisProtocol))
            {
                context.WriteError(200, "No Analysis protocol selected.");
                return false;
            }
            
            IAnalysisProtocol protocol = context.Application.AnalysisProtocolManager.Protocols.Find(context.Settings.AnalysisProtocol);

            if (protocol == null)
            {
                context.WriteError(201, string.Format("Analysis protocol, {0}, was not found.", context.Settings.AnalysisProtocol));
                return false;
            }

			// The current active period is kept here and restored after the analysis, so the saved
			// workspace keeps the period the user had selected.
			RecordingPeriod activePeriod = context.Workspace.Periods.Active;

			// must analyze on the entire recording regardless of active period
			context.Workspace.Periods.SetWholeRecordingPeriod();

			context.Workspace.Analysis.Start(protocol, context.Workspace.EpochSize, context.Workspace.Periods.Active, true);

			context.Workspace.Periods.SetActivePeriod(activePeriod);

            // The save happens before the status check. A failed analysis is still saved and is
            // then reported as error 202.
            context.Workspace.Save();

            if(context.Workspace.Analysis.Status == AnalysisEngineStatus.Failed)
            {
                context.WriteError(202, "Analysis protocol failed!");
            }
            return true;
        }
    }
}
