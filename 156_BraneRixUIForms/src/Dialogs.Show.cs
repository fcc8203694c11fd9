using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.UI.Forms.Controls
{
    // Show(DialogID, object) of IDialogs: each id opens the dialog that Core has for it,
    // owned by the main form (ShowDialog in Dialogs.cs). Ids without a dialog in Core give DialogResult.None, as ShowDialog
    // does without a dialog: Aliasing, MarkerTypes, RereferencedSignal, RecordingProperties, Properties, Periods,
    // Powerbands; DerivedSignal, SelectInputSignal,
    // RecordingExport: left out.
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
            }

            using (dialog)
            {
                return ShowDialog(dialog);
            }
        }
    }
}
