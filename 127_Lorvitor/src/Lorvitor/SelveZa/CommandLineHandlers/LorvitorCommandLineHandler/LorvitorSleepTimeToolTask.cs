/*
 * Runs the total sleep time tool plugin on the loaded workspace with its UI suppressed, then saves
 * the workspace. The plugin is looked up by a fixed id and must implement IToolPlugin. If it is
 * absent or of another kind, the task fails with error 641 before touching the workspace.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System.Threading.Tasks;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    public class LorvitorSleepTimeToolTask : LorvitorCommandLineTask
    {
        public override string Name { get { return "Total Sleep Time Tool"; } }

        public override string Description { get { return "Runs the Sleep time tool"; } }

        public override string[] Usages
        {
            get
            {
                return new string[] { ArgumentStrings.OpenRecording + " /sleeptool" };
            }
        }

        protected override async Task<bool> Execute(ILorvitorCommandContext context)
        {
            IToolPlugin sleepPlugin = context.Application.Plugins.Find("8a2af449-5de2-43d1-822f-9042dddf9e03") as IToolPlugin;
            if (sleepPlugin == null)
            {
                context.WriteError(641, "Total sleep time is not supported on this version", "");
                return false;
            }

            sleepPlugin.RunTool(context.Workspace, supressUI: true);

            await context.Workspace.Save();
            return true;
        }
    }
}
