/*
 * Opens the recording at the configured base path unless a workspace is already loaded. A missing
 * directory returns false, while an open failure prints its message and still returns true.
 */
using System;
using System.IO;

namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
	internal class LorvitorOpenRecordingTask : LorvitorCommandLineTask
	{
		public override string Name
		{
			get { return "Open Recording"; }
		}

		protected override bool Execute(LorvitorCommandContext context)
		{
			if (!Directory.Exists(context.Settings.BasePath))
			{
				context.WriteToConsole("Recording path is not set or does not exist.");
				return false;
			}

			try
			{
				if (context.Workspace == null || !context.Workspace.IsLoaded)
				{
					context.OpenRecording();
				}

				return true;
			}
			catch (Exception e)
			{
				context.WriteToConsole("Error when opening recording: " + e.Message);
			}

			return true;
		}
	}
}
