/*
 * Settings-style dialog that creates three template pages for a workspace when it loads. On
 * request it merges the templates that each page marked as deleted into one array.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using BraneRix.UI.Forms.Settings;

namespace BraneRix.UI.Forms.Dialogs
{
	public partial class SheetTemplatesDialog : SettingsDialog
	{
		private IWorkspace _workspace;
        private SignalTemplatesPage _signalTemplatePages;
        private OverviewTemplatesPage _overviewTemplatesPages;
        private GridTemplatesPage _gridTemplatesPage;



		public SheetTemplatesDialog(IWorkspace workspace)
		{
			_workspace = workspace;
		}

		protected override void PersistData()
		{
		}

		/// <summary>
		/// The page fields are assigned in OnLoad, so read this only after the dialog has loaded.
		/// Results follow page order: signal, overview, grid.
		/// </summary>
		public ISheetTemplate[] DeletedTemplates
        {
            get
            {
                List<ISheetTemplate> results = new List<ISheetTemplate>();
                results.AddRange(_signalTemplatePages.DeletedTemplates);
                results.AddRange(_overviewTemplatesPages.DeletedTemplates);
                results.AddRange(_gridTemplatesPage.DeletedTemplates);
                return results.ToArray();
            }
        }
        
        protected override void OnLoad(EventArgs e)
        {
            _signalTemplatePages = new SignalTemplatesPage(_workspace);
            _overviewTemplatesPages = new OverviewTemplatesPage(_workspace);
            _gridTemplatesPage = new GridTemplatesPage(_workspace);

            AddPage(_signalTemplatePages);
            AddPage(_overviewTemplatesPages);
            AddPage(_gridTemplatesPage);

            // The pages are added before the base OnLoad runs, and the first tab is activated
            // after it.
            base.OnLoad(e);

            SetActiveTab(0);
        }
	}
}
