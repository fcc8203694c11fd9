/*
 * Workspace tool that runs the spectrum export. It restores the last saved ExportParameters from
 * application settings and lets the user edit them in the export wizard. On OK it checks the
 * output folder, saves the parameters back to settings and runs the export progress dialog with
 * them. One parameters object is passed to both the wizard and the progress dialog, and its
 * OutputPath is read after the wizard closes.
 */
using System;
using System.IO;
using System.Windows.Forms;

using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.UI.Forms;

namespace BraneRix.SpectrumExport
{
    public class SRIExportPlugin : ToolPlugin
    {
        public SRIExportPlugin()
        {
        }

        public override bool IsWorkspacePlugin
        {
            get { return true; }
        }

        public override void RunTool(IWorkspace workspace, bool supressUI = false)
        {
            // With a null workspace nothing happens.
            if (workspace != null)
            {
                ExportParameters parameters = new ExportParameters();

                // The empty default means that on a first run the freshly constructed defaults
                // stay in place.
                string xml = workspace.Application.Settings.GetStringValue(Strings.SRIExportParametersKey, string.Empty);
                if (!string.IsNullOrEmpty(xml))
                {
                    parameters.FromXml(xml);
                }

                SleepSignExportWizard wizard = new SleepSignExportWizard(workspace, parameters);
                try
                {
                    // The owner window comes from the workspace service lookup; if the service is
                    // not an IWin32Window, owner is null.
                    IWin32Window owner = ((IServiceProvider)workspace).GetService(typeof(IWin32Window)) as IWin32Window;
                    if (wizard.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
                    {
                        // This check runs before settings are saved, so a blank or nonexistent
                        // folder returns without saving the edits or exporting.
                        if (string.IsNullOrEmpty(parameters.OutputPath) || !Directory.Exists(parameters.OutputPath))
                        {
                            MessageBox.Show(owner, Strings.SpecifyOutputFolder,
                                            Strings.ExportSRIFilesWizard,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                            return;
                        }

                        workspace.Application.Settings.SetStringValue(Strings.SRIExportParametersKey, parameters.ToXml());
                        workspace.Application.Settings.SaveSettings();

                        ExportProgressDialog dialog = new ExportProgressDialog(workspace, parameters);
                        try
                        {
                            dialog.ShowDialog(owner);
                        }
                        finally
                        {
                            dialog.Dispose();
                        }
                    }
                }
                finally
                {
                    // The wizard is disposed in finally, whether it was cancelled, the folder
                    // check returned early, or the export ran.
                    wizard.Dispose();
                }
            }
        }

        public override string ID
        {
            get { return PluginIDs.SpectrumExport; }
        }

        public override string Name
        {
            get { return Strings.ExportSRI; }
        }
    }
}
