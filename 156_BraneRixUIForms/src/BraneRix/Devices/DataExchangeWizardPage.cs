using System.Linq;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.Devices
{
    // The data-exchange page of the online-recording wizard, written from StartOnlineRecordingDeviceWizard,
    // which shows it first when the application's data exchange has subjects scheduled, or always with
    // the "StrictDataExchange" setting (default true) outside cloud mode: the scheduled subjects, of which the chosen one
    // becomes the recording's subject. With the strict setting a subject must be chosen; otherwise the page may be passed.
    // In Core (namespace BraneRix.Devices, which both callers are in): the A1/T3 configuration wizards show it too
    // (their DeviceUIContext is a RecordingConfig).
    public class DataExchangeWizardPage : WizardPage
    {
        private readonly RecordingConfig _config;
        private readonly bool _strict;
        private readonly ListBox _subjects = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public DataExchangeWizardPage(IAppSettings settings, ICustomPatientFields customFields, RecordingConfig config)
        {
            _config = config;
            _strict = settings?.GetBoolValue("StrictDataExchange", true) ?? true;
            Title = Strings.DataExchange;
            _subjects.Format += (s, e) => e.Value = e.ListItem is IScheduledSubject subject
                ? $"{subject.Subject?.ID}  {subject.Subject?.DisplayName}  {subject.ScheduleDate:d}" : e.Value;
            _subjects.SelectedIndexChanged += (s, e) => RaiseStatusChanged();
            foreach (var subject in config.DataExchange?.ScheduledSubjects ?? new IScheduledSubject[0])
                _subjects.Items.Add(subject);
            Controls.Add(_subjects);
        }

        public IScheduledSubject SelectedSubject => _subjects.SelectedItem as IScheduledSubject;

        public override bool IsValid => !_strict || SelectedSubject != null;

        public override void OnApply()
        {
            if (SelectedSubject?.Subject != null)
                _config.SubjectInfo = SelectedSubject.Subject;
        }
    }
}
