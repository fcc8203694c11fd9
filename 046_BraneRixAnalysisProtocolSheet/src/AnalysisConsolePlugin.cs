/*
 * Registers the console as a bottom task window that is not shown by default, with the console
 * icon and name; each CreateControl call builds a new AnalysisConsole bound to the given
 * workspace.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.AnalysisProtocolSheet.Resources;

namespace BraneRix.AnalysisProtocolSheet
{
    public class AnalysisConsolePlugin : TaskWindowPlugin
    {
        public override Control CreateControl(IWorkspace workspace)
        {
            return new AnalysisConsole(workspace);
        }

        public override System.Drawing.Image Image => Lorvitor.CommonImages.Images.Console;

        public override TaskWindowPosition Position => TaskWindowPosition.Bottom;

        public override bool Default => false;

        /// <summary>
        /// Same value as the console's Schema.AnalysisConsoleID, which the console uses to show its
        /// own window.
        /// </summary>
        public override string ID => "BraneRix.AnalysisConsole";

        public override string Name => Strings.Console;

        public override int TaskWindowOrder => 0;
    }
}
