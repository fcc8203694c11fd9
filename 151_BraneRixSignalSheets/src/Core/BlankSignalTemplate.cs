/*
 * A system template for an empty signal sheet, bound to Ctrl+T. ApplyOnlyLayout only removes the
 * canvas views. Apply sets the time axis to the active recording period with a 30 s window centred
 * on the workspace sync time and turns on auto-arrange, without adding any signals. Both end with
 * EndLoad.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel.UI;
using BraneRix.UI.Core;

namespace BraneRix.SignalSheets.Core {
    public class BlankSignalTemplate : SignalSheetTemplate {
        public BlankSignalTemplate() {}

        public override string Name
        {
            get
            {
                return Strings.Empty;
            }
            set
            {}
        }
        
        public override Guid ID {
            get { return Constants.Sheets.BlankTemplateID; }
            set { }
        }

        public override bool IsSystem {
            get { return true; }
        }

        public override void ApplyOnlyLayout(ISheet sheet) {
            ISignalSheet signalSheet = (ISignalSheet)sheet;
            signalSheet.SignalCanvas.RemoveViews();
            signalSheet.EndLoad();
        }

        public override void Apply(ISheet sheet) {
            ISignalSheet signalSheet = (ISignalSheet)sheet;
            RecordingPeriod period = sheet.Workspace.Periods.Active;
            signalSheet.TimeAxis.NotifyChanges = false;
            // The period is used as is, with no minimum length; notification stays off until both
            // ends are set.
            signalSheet.TimeAxis.SetMinMax(period.From, period.To);
            signalSheet.TimeAxis.NotifyChanges = true;
            // A sync time of DateTime.MinValue means none is set, so it isn't passed to the sheet.
            if(sheet.Workspace.SyncTime != DateTime.MinValue)
                ((ITimeSyncSheet)signalSheet).SetSyncTime(sheet.Workspace.SyncTime);
            signalSheet.TimeAxis.WindowSpan = TimeSpan.FromSeconds(30);
            signalSheet.TimeAxis.Center = sheet.Workspace.SyncTime;
            signalSheet.AutoArrangeSignals = true;
            signalSheet.EndLoad();
        }

        public override Keys ShortcutKeys {
            get {
                return Keys.Control | Keys.T;
            }
        }
    }
}
