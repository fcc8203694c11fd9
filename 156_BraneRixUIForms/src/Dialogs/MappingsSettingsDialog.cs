using System;
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Settings;

namespace BraneRix.UI.Forms.Dialogs
{
    using CommonStrings = BraneRix.CommonStrings.Strings;
    /// <summary>
    /// ConfigurationDialog for Aliases.
    /// </summary>
    public class MappingsSettingsDialog : SettingsDialog
    {
        private IWorkspace _workspace;
        private SettingsProperties _applicationSettingsProperties;
        private List<BraneRix.UI.Forms.Settings.AliasingInfo> _aliases = new List<AliasingInfo>();

        /// <summary>
        /// Creates new MappingsSettingsDialog instance.
        /// </summary>
        public MappingsSettingsDialog(IWorkspace workspace)
        {
            _workspace = workspace;
            // Pages are built on Load, not in the constructor.
            this.Load += new System.EventHandler(AliasingSettingsDialog_Load);
        }

        private void AliasingSettingsDialog_Load(object sender, EventArgs e)
        {
            Text = CommonStrings.EditAliasesCaption;
            // the settings the page reads and writes, loaded as the settings sheet loads them
            _applicationSettingsProperties = SettingsPropertiesManager.Load("Settings", Lorvitor.ComponentModel.Constants.Settings.UserName);
            AddPage(new MappingEditor(_workspace, _applicationSettingsProperties));
            SetActiveTab(0);
        }

        /// <summary>
        /// Press "OK" button.
        /// </summary>
        protected override void PersistData()
        {
            // Mended toward the new API: the mappings (the new model's aliases) are saved by the
            // MappingEditor page's own OnApply (Mappings.Save), which has no per-recording alias
            // list to rebuild; what is left here is the page's automatic-aliasing setting.
            SettingsPropertiesManager.Save(_applicationSettingsProperties);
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
