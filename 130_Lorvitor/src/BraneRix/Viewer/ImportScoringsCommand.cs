/*
 * Imports scorings into the workspace's recording from every scan result found in the folder of a
 * file the user picks. UpdateUI enables the command while a workspace is loaded and has an active
 * sheet. Execute shows the open dialog, scans the chosen file's directory, loads scorings from
 * each result and adds them through the workspace's scoring writer. It then reports the total
 * count, or a failure, in a message box.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;

using BraneRix.CommonStrings;
using BraneRix.ScoringEngine;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.DataEngine;

namespace BraneRix.Viewer
{
    public class ImportScoringsCommand : MenuCommand
    {
        public ImportScoringsCommand(ToolStripMenuItem item) : base(item) 
        {
        }

        /// <summary>
        /// Enabled is set on every call, so the menu item follows the workspace state each time the
        /// base class refreshes the UI.
        /// </summary>
        protected override void UpdateUI(IWorkspace workspace)
        {
            if (!workspace.IsLoaded || workspace.ActiveSheet == null)
            {
                Enabled = false;
                return;
            }

            Enabled = true;
        }

        protected override void Execute(IWorkspace workspace)
        {
            // The as-cast yields null when the service is missing or of another type, and the
            // dialog and message boxes then get a null owner.
            IWin32Window owner = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

            OpenScoringDialog dlgScoring = new OpenScoringDialog() { StartPosition = FormStartPosition.CenterParent };
            dlgScoring.Initialize(new OpenScoringDialog.FilePattern[] { new OpenScoringDialog.FilePattern(Strings.LorvitorDatabase, "ndb"), new OpenScoringDialog.FilePattern(Strings.BrarovanWorkspace, "ewp") });
            DialogResult result = dlgScoring.ShowDialog(owner);
            if (result != DialogResult.OK)
                return;

            // Only the directory of the picked file is scanned, so every scan result in that
            // folder is processed, not just the chosen file. An empty result ends the command
            // without a message.
            IScanResult[] scanResults = workspace.Application.Scan(System.IO.Path.GetDirectoryName(dlgScoring.ScoringFileName));
            if (scanResults.Length == 0)
                return;

            int scoringsImported = 0;
            foreach (IScanResult scanResult in scanResults)
            {
                // Fresh holders are built for each result because LoadData takes them by ref and
                // can replace them. Only the scorings holder is read afterwards, matching
                // LoadOptions.Scorings.
                ISignals signalFormat = new DataEngine.Signals();
                ScoringsTemp scorings = new ScoringsTemp(new ScoringEngine.Scorings(null, null, ""));
                IMediaChannels mediaFormat = new MediaChannels(null);
                IDeviceEvents deviceEventFormat = new DataEngine.WritableDeviceEvents();
                scanResult.LoadData(LoadOptions.Scorings, ref signalFormat, ref scorings, ref mediaFormat, ref deviceEventFormat);
                
                try
                {
                    // Import's returned counts are summed over all results. The first exception
                    // shows an error and returns, so counts from results already imported are
                    // never reported.
                    scoringsImported += workspace.Recording.Scorings.Import(scorings.Source, workspace.ScoringWriter);
                }
                catch (Exception)
                {
                    MessageBox.Show(owner, Strings.CouldNotImportScorings, Strings.ScoringImport, MessageBoxButtons.OK);
                    return;
                }
            }

            if (scoringsImported == 0)
            {
                MessageBox.Show(owner, Strings.NoScoringsFoundToImport, Strings.ScoringImport, MessageBoxButtons.OK);
                return;
            }

            // A count of 1 picks the singular format string; 2 or more picks the plural one.
            string message = scoringsImported == 1 ? string.Format(Strings.ImportedNScoringFormat, scoringsImported) : string.Format(Strings.ImportedNScoringsFormat, scoringsImported);
            MessageBox.Show(owner, message, Strings.ScoringImport, MessageBoxButtons.OK);
        }
    }
}
