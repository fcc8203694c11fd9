/*
 * Sets up a signal sheet that shows every signal of the workspace and makes the last one in the
 * list active. ApplyOnlyLayout clears the sheet and adds the signals again. Apply also sets the
 * name, auto-arrange and a time axis built from the active recording period. Both finish with
 * ArrangeSignals and then EndLoad.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using BraneRix.UI.Core;
using System;
using System.Windows.Forms;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.SignalSheets.Core {
    public class AllSignalsTemplate : SignalSheetTemplate {
        public override Guid ID
        {
            get { return Constants.Sheets.AllSignalsTemplateID; }
            set { }
        }

        public override string Name
        {
            get
            {
                return Strings.AllSignals;
            }
        }

        public override bool IsSystem
        {
            get { return true; }
        }

        #region Implementation

        public override void ApplyOnlyLayout(ISheet inSheet) {
            ISignalSheet sheet = (ISignalSheet)inSheet;

            // Clears the sheet so that afterwards it holds only what AddAllSignals adds.
            sheet.RemoveAll();
            sheet.AddAllSignals();
            if(sheet.Signals.Length > 0)
                sheet.ActiveSignal = sheet.Signals[sheet.Signals.Length - 1];

            sheet.SignalCanvas.ArrangeSignals();
            sheet.EndLoad();
        }

        public override void Apply(ISheet inSheet) {
            ISignalSheet sheet = (ISignalSheet)inSheet;
            sheet.AutoArrangeSignals = true;
            sheet.Name = Strings.AllSignals;

            Period period = sheet.Workspace.Periods.Active;
            // The range is made at least 30 s long by extending its end: a 12 s period gets 18 s
            // added, while one of 30 s or more is kept as is.
            if(period.Duration.TotalSeconds < 30) {
                double d = 30 - period.Duration.TotalSeconds;
                period = new Period(period.From, period.To.AddSeconds(d));
            }
            // Change notification is switched off while min and max are set, then turned back on.
            sheet.TimeAxis.NotifyChanges = false;
            sheet.TimeAxis.SetMinMax(period.From, period.To);
            sheet.TimeAxis.NotifyChanges = true;
            // DateTime.MinValue marks that no sync time is set, so the sheet's sync time is left
            // alone.
            if(sheet.Workspace.SyncTime != DateTime.MinValue)
                ((ITimeSyncSheet)sheet).SetSyncTime(sheet.Workspace.SyncTime);
            sheet.TimeAxis.WindowSpan = TimeSpan.FromSeconds(30);
            sheet.TimeAxis.Center = sheet.Workspace.SyncTime;
            sheet.AddAllSignals();
            if(sheet.Signals.Length > 0)
                sheet.ActiveSignal = sheet.Signals[sheet.Signals.Length - 1];

            sheet.SignalCanvas.ArrangeSignals();
            sheet.EndLoad();
        }

        #endregion
    }
}
