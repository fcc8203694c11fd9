using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagementFW;
using Strings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.UI.Forms.Controls
{
    // The scheduling page of the A1/T3 configuration wizards: the
    // recording starts when the recorder is switched on, or at a chosen time. Applied to the context's template as its
    // first schedule's start (its duration kept); LorvitorDeviceUtilities.ConfigureDevice hands that start to the
    // device's alarm clock, and an immediate start (DateTime.MinValue) to none.
    public class ScheduleRecordingWizardPage : WizardPage
    {
        private readonly DeviceUIContext _context;
        private readonly RadioButton _immediately = new RadioButton { Text = "Start when the recorder is switched on", Checked = true, AutoSize = true, Top = 10, Left = 10 };
        private readonly RadioButton _scheduled = new RadioButton { Text = "Start at", AutoSize = true, Top = 40, Left = 10 };
        private readonly DateTimePicker _start = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "g", Top = 38, Left = 100, Width = 200, Enabled = false };

        public ScheduleRecordingWizardPage(DeviceUIContext context)
        {
            _context = context;
            Title = Strings.StartRecording;
            _start.Value = DateTime.Today.AddDays(1).AddHours(-2);
            _scheduled.CheckedChanged += (s, e) => { _start.Enabled = _scheduled.Checked; RaiseStatusChanged(); };
            Controls.AddRange(new Control[] { _immediately, _scheduled, _start });
        }

        /// <summary>The chosen start, or null for a start when switched on.</summary>
        public DateTime? ScheduledStart => _scheduled.Checked ? _start.Value : (DateTime?)null;

        public override bool IsValid => ScheduledStart == null || ScheduledStart > DateTime.Now;

        public override void OnApply()
        {
            var template = _context.RecordingTemplate;
            if (template == null)
                return;
            var duration = template.Schedules.FirstOrDefault()?.Duration ?? TimeSpan.Zero;
            template.Schedules.Clear();
            if (ScheduledStart != null || duration > TimeSpan.Zero)
                template.Schedules.Add(new ScheduleTemplate(ScheduledStart ?? DateTime.MinValue, duration));
        }
    }
}
