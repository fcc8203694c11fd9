/*
 * Implements the open-recording command. It checks that Settings.BasePath names an existing
 * directory, then asks the context to open the recording unless the workspace already holds a
 * loaded one, in which case it succeeds without reopening. The result of OpenRecording is returned
 * as is, and any exception is caught, its message printed and false returned.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.Status;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    public class LorvitorOpenRecordingTask : LorvitorCommandLineTask
    {
        public override string Name { get { return "Open Recording"; } }
        public override string Description { get { return "Opens up a recording"; } }
        public override string[] Usages
        {
            get
            {
                return new string[] { ComponentModel.ArgumentStrings.OpenRecording };
            }
        }

        public override string[] UsageExamples
        {
            get
            {
                return new string[] { ComponentModel.ExampleStrings.OpenRecording };
            }
        }

        protected async override Task<bool> Execute(ILorvitorCommandContext context)
        {
            if (!Directory.Exists(context.Settings.BasePath))
            {
                context.WriteToConsole("Recording path is not set or does not exist.");
                return false;
            }

            try
            {
                // A null workspace counts as not loaded, so either case triggers an open.
                if (context.Workspace == null || 
                    !context.Workspace.IsLoaded)
                {
                    return await context.OpenRecording();
                }

                return true;
            }
            catch (Exception e)
            {
                context.WriteToConsole($"Error when opening recording: {e.Message}");
            }
            return false;
        }
    }
}
