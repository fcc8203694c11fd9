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
    // does without a dialog: Aliasing, RecordingProperties, Properties, Periods, Powerbands, SelectInputSignal. The others:
    // the reference and derived signal wizards, the properties dialog of the formatting editors (sheet, signal, column),
    // the export wizard on the caller's ExportBridge, the event types and groups page (MarkerTypes, Events, AddScoringEditor), the subject's pages
    // (OnlineSubjectInfo).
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
                case DialogID.RereferencedSignal:
                case DialogID.ReferencedSignal:
                {
                    var reference = new RereferencedSignalBridge();
                    dialog = new NewSignalWizard(_workspace, Lorvitor.CommonStrings.Strings.NewRereferencedSignal, () => new[] { reference.RereferencedSignal },
                        id == DialogID.ReferencedSignal, new ReferenceSignalsPage(_workspace.Recording, reference),
                        new ReferencePropertiesPage(reference, _workspace.Application.SignalTypes));
                    break;
                }
                case DialogID.DerivedSignal:
                {
                    // a signal handed in (the signal list's selected one) is the input, its page left out; without one the new
                    // signals go on the active sheet too
                    var derived = new CustomDerivedSignalBridge { EpochSize = _workspace.EpochSize };
                    var input = data as ISignal;
                    if (input != null)
                        derived.InputSignals = new[] { input };
                    dialog = new NewSignalWizard(_workspace, Lorvitor.CommonStrings.Strings.NewDerivedSignal, () => derived.CustomDerivedSignals, input == null,
                        input == null ? new CustomDerivedSignalInputPage(_workspace.Recording, derived) : null,
                        new CustomDerivedSignalPage(_workspace.Application.Settings, _workspace.CustomDerivedSignals, derived));
                    break;
                }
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
                case DialogID.OnlineSubjectInfo:
                    // the subject's pages, as the recording-information sheet pairs them; OK applies them to the subject
                    if (data is ISubjectInfo subject)
                    {
                        var subjectDialog = new SettingsDialog();
                        subjectDialog.AddPage(new SubjectInfoPage1(_workspace, subject));
                        subjectDialog.AddPage(new SubjectInfoAddressPage(_workspace, subject));
                        subjectDialog.SetActiveTab(0);
                        dialog = subjectDialog;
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
