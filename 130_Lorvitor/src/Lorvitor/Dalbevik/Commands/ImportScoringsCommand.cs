/*
 * Command that copies scorings from other recordings into the open recording. The user picks one
 * file, but only its folder is used: the application scans it. For each scan result, the markers
 * are loaded into throwaway containers, and their scorings are imported into the recording through
 * the workspace's scoring writer. The summed import count decides one closing message, and the
 * first failure stops the loop with an error message.
 */
using System;
using Mode = Lorvitor.ComponentModel.Mode;
using Constants = Lorvitor.ComponentModel.Constants;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using Lorvitor.ScoringEngine;
using Lorvitor.SystemUI;
using BraneRix.DataEngine;
using BraneRix.UI.Forms.Dialogs;

namespace Lorvitor.Dalbevik.Commands
{
    public class ImportScoringsCommand : MenuCommand
    {
        //=============================
        // Constructor
        //=============================

        public ImportScoringsCommand(ToolStripMenuItem item) : base(item)
        {
        }

        //=============================
        // Overriden methods
        //=============================

        protected override Task Execute(IWorkspace workspace)
        {
            IWin32Window window = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

            OpenScoringDialog dlg = new OpenScoringDialog();
            dlg.StartPosition = FormStartPosition.CenterParent;

            dlg.Initialize(new OpenScoringDialog.FilePattern[] {
                new OpenScoringDialog.FilePattern(Strings.LorvitorDatabase , "ndb"),
                new OpenScoringDialog.FilePattern(Strings.BrarovanWorkspace , "ewp") });

            if (dlg.ShowDialog(window) != DialogResult.OK) return Task.CompletedTask;

            // Scan is given the chosen file's folder, so every result Scan reports for that folder
            // is processed, not only the selected file.
            IScanResult[] scan = workspace.Application.Scan(Path.GetDirectoryName(dlg.ScoringFileName));
            if (scan.Length == 0) return Task.CompletedTask;

            int count = 0;
            foreach(IScanResult result in scan)
            {
                ISignals signals = new Signals();
                // Fresh containers per result keep one source's data out of the next; only the
                // scorings are used afterwards.
                TemporaryScorings scorings = new TemporaryScorings(new Scorings((IDeviceEvents)null , (IStickyNotes)null , ""));
                IMediaChannels mediaChannels = new MediaChannels();
                IDeviceEvents deviceEvents = new WritableDeviceEvents();

                result.LoadData(LoadOptions.Markers, signals, scorings, mediaChannels, deviceEvents, System.Threading.CancellationToken.None);

                try
                {
                    Scorings target = workspace.Recording.Scorings as Scorings;
                    count += target.Import(scorings.Source, workspace.ScoringWriter);
                }
                catch(Exception)
                {
                    // Imports done for earlier results are not undone, and the count reached so
                    // far is not reported.
                    MessageBoxEx.Show(window, Strings.CouldNotImportScorings, Strings.ScoringImport, MessageBoxButtons.OK);
                    return Task.CompletedTask;
                }
            }

            if(count == 0)
            {
                MessageBoxEx.Show(window, Strings.NoScoringsFoundToImport, Strings.ScoringImport , MessageBoxButtons.OK);
            }
            else
            {
                // Picks the singular format when exactly one scoring came in, the plural one
                // otherwise.
                string message = (count == 1 ? string.Format(Strings.ImportedNScoringFormat, count) : string.Format(Strings.ImportedNScoringsFormat, count));
                MessageBoxEx.Show(window, message, Strings.ScoringImport, MessageBoxButtons.OK);
            }
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // Import is offered only for a loaded workspace with an active sheet and with cloud
            // mode set to None.
            if (!workspace.IsLoaded || workspace.ActiveSheet == null || Constants.Settings.CloudMode != Mode.CloudMode.None)
            {
                Enabled = false;
                return;
            }
            Enabled = true;
        }
    }
}
