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
                case DialogID.OnlineSubjectInfo:
                    // the subject's pages, as the recording-information sheet pairs them; OK applies them to the subject
                    if (data is ISubjectInfo subject)
                    {
                        var settings = new Settings.SettingsDialog();
                        settings.AddPage(new Settings.SubjectInfoPage1(_workspace, subject));
                        settings.AddPage(new Settings.SubjectInfoAddressPage(_workspace, subject));
                        settings.SetActiveTab(0);
                        dialog = settings;
                    }
                    break;
            }

            using (dialog)
            {
                return ShowDialog(dialog);
            }
        }
    }
}
