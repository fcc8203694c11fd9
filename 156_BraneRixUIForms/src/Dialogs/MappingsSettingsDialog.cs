using System;
using System.Collections.Generic;
using ComponentModel = BraneRix.ComponentModel;
using BraneRix.UI.Forms.Settings;

namespace BraneRix.UI.Forms.Dialogs
{
    using CommonStrings = BraneRix.CommonStrings.Strings;
    /// <summary>
    /// ConfigurationDialog for Aliases.
    /// </summary>
    public class MappingsSettingsDialog : SettingsDialog
    {
        private ComponentModel.IWorkspace _workspace;
        private List<BraneRix.UI.Forms.Settings.AliasingInfo> _aliases = new List<AliasingInfo>();

        /// <summary>
        /// Creates new MappingsSettingsDialog instance.
        /// </summary>
        public MappingsSettingsDialog(ComponentModel.IWorkspace workspace)
        {
            _workspace = workspace;
            // Pages are built on Load, not in the constructor.
            this.Load += new System.EventHandler(AliasingSettingsDialog_Load);
        }

        private void AliasingSettingsDialog_Load(object sender, EventArgs e)
        {
            Text = CommonStrings.EditAliasesCaption;
            AddPage(new MappingEditor(_workspace));
            SetActiveTab(0);
        }

        /// <summary>
        /// Press "OK" button.
        /// </summary>
        protected override void PersistData()
        {
            // Recording aliases are saved only while a recording is open. Any failure there is
            // swallowed, so the application aliases below are still saved.
            if (_workspace.Recording != null)
            {
                try
                {
                    // The recording's alias list is rebuilt from its signals before saving, so the
                    // file matches the current signal aliases.
                    _workspace.Recording.Info.Aliases = ComponentModel.SignalUtility.AliasesFromRecording(_workspace.Recording);
                    _workspace.Recording.Info.Save(_workspace.Data);
                }
                catch { }
            }
            // This runs with or without a recording.
            _workspace.Application.Aliases.Save(_workspace.Application.LocalData, _workspace.Application.GlobalData);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MappingsSettingsDialog));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "MappingsSettingsDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
