using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using BraneRix.UI.Forms.Dialogs;
using BraneRix.UI.Forms.Settings;

namespace BraneRix.UI.Forms.Controls
{
    // Show(DialogID, object) of IDialogs: each id opens the dialog that Core has for it,
    // owned by the main form (ShowDialog in Dialogs.cs). Ids without a dialog in Core give DialogResult.None, as ShowDialog
    // does without a dialog: Aliasing, RereferencedSignal, RecordingProperties, Properties, Periods,
    // Powerbands; DerivedSignal, SelectInputSignal: left out. RecordingExport opens the export wizard on the
    // caller's ExportBridge; MarkerTypes (Events, AddScoringEditor) the event types and groups page.
    public partial class Dialogs
    {
        public DialogResult Show(DialogID id, object data)
        {
            Form dialog = null;
            switch (id)
            {
                case DialogID.MarkerNotes:
                    dialog = new MarkerNotesEditDialog(_workspace, data as Marker);
                    break;
                case DialogID.UploadRecording:
                    if (data is UploadRecordingArgs args)
                        dialog = new LorvitorCloudUploadRecordingDialog(args);
                    break;
                case DialogID.SignalDownload:
                    if (data is ILorvitorCloudProgressBarArgs progressArgs)
                        dialog = new LorvitorCloudDownloadSignalsDialog(progressArgs);
                    break;
                case DialogID.SheetProperties:
                case DialogID.SignalSheetPropertiesDialog:
                case DialogID.SignalProperties:
                case DialogID.ColumnProperties:
                    dialog = new FormattingEditorsDialog(_workspace, data);
                    break;
                case DialogID.RecordingExport:
                    dialog = new ExportRecordingWizard(_workspace, data);
                    break;
                case DialogID.MarkerTypes:
                    var settings = new SettingsDialog();
                    settings.AddPage(new EventManagerPage(_workspace.Application));
                    dialog = settings;
                    break;
            }

            using (dialog)
            {
                return ShowDialog(dialog);
            }
        }
    }
}
