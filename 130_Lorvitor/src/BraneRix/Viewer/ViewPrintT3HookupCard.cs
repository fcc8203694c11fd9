/*
 * Menu command that launches the hookup document through AppUtilities. It is always enabled. The
 * menu-item constructor first passes the item's text through Utilities.FixTranslationText with an
 * empty second argument.
 */
using System;
using BraneRix.Viewer;
using BraneRix.ComponentModel;
using System.Windows.Forms;
using BraneRix.UI.Core;

namespace BraneRix.Viewer
{
    public class ViewPrintT3HookupCard : MenuCommand
    {
        public ViewPrintT3HookupCard(ToolStripMenuItem item)
            : base(item)
        {
            
            item.Text = Utilities.FixTranslationText(item.Text, string.Empty);
        }

        /// <summary>
        /// Binds no menu item: null is passed to the base MenuCommand.
        /// </summary>
        public ViewPrintT3HookupCard(String recordingPath)
            : base(null)
        {
        }


        protected override void UpdateUI(IWorkspace workspace)
        {
            Enabled = true;            
        }  

        protected override void Execute(IWorkspace workspace)
        {
            AppUtilities.LaunchHookupDocument();
        }
    }
}
