/*
 * Shows a plugin overview tab and a plugin security tab for the workspace, creating both when the
 * form loads.
 */
using System;
using BraneRix.UI.Forms.Settings;
using Lorvitor.ApplicationModel;

namespace BraneRix.UI.Forms.Dialogs
{
    /// <summary>
    /// Dialog used to install/uninstall plug-ins.
    /// </summary>
    public class ToolsPluginsDialog : SettingsDialog
    {
        private IWorkspace _workspace;

        /// <summary>
        /// Creates new ToolsPluginsDialog instance.
        /// </summary>
        /// <param name="workspace">IWorkspace instance.</param>
        public ToolsPluginsDialog(IWorkspace workspace)
        {
            this.Text = BraneRix.CommonStrings.Strings.Plugins;
            _workspace = workspace;
            // Set in the constructor, before the form loads and its pages are added.
            this.CloseOnly = false;
            this.Load += new EventHandler(ToolsPluginsDialog_Load);
        }

        private void ToolsPluginsDialog_Load(object sender, EventArgs e)
        {
            // The overview is added first, so SetActiveTab(0) opens on it.
            AddPage(new PluginsOverviewPage(_workspace));
            AddPage(new PluginSecurityPage(_workspace));
            SetActiveTab(0);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolsPluginsDialog));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "ToolsPluginsDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
