/*
 * Describes the overview sheet as a template. CreateSheet asks the application's sheet plugins for
 * "BraneRix.OverviewSheet" and returns null when that plugin is absent. Apply then ties a sheet to
 * this template's ID, restores any stored SheetModel, fits the time axis to the workspace's active
 * period, names the sheet and ends loading.
 */
using System;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;

namespace BraneRix.UI.Core
{
    public class SignalOverviewSheetTemplate : SignalSheetTemplate {
		///<summary>Default constructor</summary>
		public SignalOverviewSheetTemplate() : base() {
			// The ID stays Guid.Empty until a caller assigns one.
			ID = Guid.Empty;
		}

		#region -- public virtual properties --

		public override string Name { get; set; }

		public override Guid ID { get; set; }
		public override bool IsSystem { get; set; }
		public override bool IsOverviewSheet {
			get { return true;  }
		}

		#endregion

		#region -- public methods --

		public override ISheet CreateSheet(IWorkspace workspace) {
			var nSheetPlugin = workspace.Application.SheetPlugins.FindSheet("BraneRix.OverviewSheet");
			return nSheetPlugin != null ? nSheetPlugin.CreateSheet(workspace) : null;
		}

		public override void Apply(ISheet inSheet) {
			var sheet = (ISignalSheet)inSheet;
			// The cast above throws for a sheet that is not an ISignalSheet, so this check only
			// returns early on null input.
			if (sheet == null) return;

			((ITemplateSheet)sheet).BasedOnSheet = ID;

			if (SheetModel != null) {
				SheetModel.RestoreSheet(inSheet, true, false, false);
			}
			
			var period = sheet.Workspace.Periods.Active;
			// Notifications are off only while the axis limits change, so setting Low and
			// WindowSpan afterwards still notifies listeners.
			sheet.TimeAxis.NotifyChanges = false;
			sheet.TimeAxis.SetMinMax(sheet.Workspace.ConstraintToEpochSize(period.From), period.To);
			sheet.TimeAxis.NotifyChanges = true;
			sheet.TimeAxis.Low = period.From;
			sheet.TimeAxis.WindowSpan = period.Duration;
			sheet.Name = Strings.UntitledTrend;

			// EndLoad runs only after the model is restored and the axis is set.
			sheet.EndLoad();
		}
		#endregion
	}
}
