/*
 * Shows a group editor and a type editor as tabs, both built on Load and sharing one
 * SignalTypeInfo list. On OK it saves the application's signal types.
 */
using System;
using System.Collections.Generic;
using ComponentModel = BraneRix.ComponentModel;
using BraneRix.UI.Forms.Settings;

namespace BraneRix.UI.Forms.Dialogs
{
    using CommonStrings = BraneRix.CommonStrings.Strings;
	/// <summary>
	/// ConfigurationDialog for Signal Types.
	/// </summary>
	public class SignalTypeSettingsDialog : SettingsDialog
	{
        private ComponentModel.IWorkspace _workspace;
        private List<BraneRix.UI.Forms.Settings.SignalTypeInfo> _types = new List<SignalTypeInfo>();
        private string _selectedGroup = string.Empty;

        /// <summary>
        /// Creates new <see cref="SignalTypeSettingsDialog"/> instance.
        /// </summary>
        /// <param name="workspace"></param>
        public SignalTypeSettingsDialog(ComponentModel.IWorkspace workspace, string selectedGroup)
		{
			_workspace = workspace;
            // Passed only to the group editor; the type editor gets no selection.
            _selectedGroup = selectedGroup;
			this.Load += new System.EventHandler(MarkerTypeSettingsDialog_Load);
		}

		private void MarkerTypeSettingsDialog_Load(object sender, EventArgs e)
		{
			Text = CommonStrings.EditSignalTypesCaption;
			// Both pages get the same _types list instance; the group editor is added first, so
			// SetActiveTab(0) opens on it.
			AddPage(new SignalGroupEditor2(_workspace, _types, _selectedGroup));
			AddPage(new SignalTypeEditor2(_workspace, _types));
			SetActiveTab(0);		
		}

		/// <summary>
		/// Press "OK" button.
		/// </summary>
		protected override void PersistData()
		{
			// Without a workspace nothing is saved; otherwise the signal types are written to both
			// the local and the global data store.
			if (_workspace != null)
			{
                _workspace.Application.SignalTypes.Save(_workspace.Application.LocalData, _workspace.Application.GlobalData);
			}     
		}

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalTypeSettingsDialog));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "SignalTypeSettingsDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
