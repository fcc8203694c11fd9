/*
 * Lets the user pick seconds, minutes or hours for the active column's duration format. On load
 * the combo box gets one entry per enum value and the current format is selected; ApplyChanges
 * later writes the chosen value back through the editor's DurationFormat and raises a change
 * notice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Lorvitor.CommonStrings;

namespace BraneRix.MarkerGridSheet.Formats
{
    public partial class MarkerDurationFormatUI : UserControl
    {
        private readonly MarkerDurationFormatEditor _editor;

        public MarkerDurationFormatUI( MarkerDurationFormatEditor editor)
        {
            InitializeComponent();

            _editor = editor;
        }

        /// <summary>
        /// Stays false until the load handler has filled the combo box, so ApplyChanges does
        /// nothing before then and an empty, unselected list never overwrites the format.
        /// </summary>
        private bool _hasLoaded = false;

        internal void ApplyChanges()
        {
            if (_hasLoaded)
            {
                if (_durationFormatComboBox.SelectedIndex >= 0)
                {
                    DurationEntry entry = _durationFormatComboBox.SelectedItem as DurationEntry;
                    if (entry != null)
                    {
                        // Going through the Format setter recomputes scaling, unit and format
                        // string, but only when the value differs.
                        _editor.DurationFormat.Format = entry.DurationFormat;
                    }
                }

                // Raised even when the selection is unchanged or missing, so listeners refresh
                // after every apply.
                _editor.DurationFormat.RaisePropertyChanged();
            }
        }

        void UpdateProperties()
        {
            DurationEntry entry = _durationFormatComboBox.Items.OfType<DurationEntry>().FirstOrDefault(x => x.DurationFormat == _editor.DurationFormat.Format);
            if (entry == null)
            {
                // Falls back to the first entry, which is Seconds after sorting, when no entry
                // matches the current format.
                _durationFormatComboBox.SelectedIndex = 0;
            }
            else
            {
                _durationFormatComboBox.SelectedItem = entry;
            }
        }

        /// <summary>
        ///     DurationEntry - For data binding.
        /// </summary>
        private class DurationEntry
        {
            public MarkerDurationFormat.DurationFormat DurationFormat { get; set; }
            public string Label { get; set; }

            public override string ToString()
            {
                return Label;
            }
        }

        private void MarkerIdentityFormatUI_Load(object sender, EventArgs e)
        {
            Array values = System.Enum.GetValues(typeof(MarkerDurationFormat.DurationFormat));
            SortedList<int, object> sortedValues = new SortedList<int, object>();

            _durationFormatComboBox.SuspendLayout();

            foreach (var value in values)
            {
                // Keying by the numeric value sorts the entries: Seconds 0, Minutes 1 and Hours 2
                // come out in that order; two enum members sharing one value would make Add throw.
                sortedValues.Add((int)value, value);
            }

            foreach (var value in sortedValues.Values)
            {
                if (value is MarkerDurationFormat.DurationFormat)
                {
                    string label = GetLabel((MarkerDurationFormat.DurationFormat)value);
                    _durationFormatComboBox.Items.Add(new DurationEntry() { Label = label, DurationFormat = (MarkerDurationFormat.DurationFormat)value });
                }
            }

            _durationFormatComboBox.ResumeLayout();

            // Selection is set only after all entries exist, since UpdateProperties searches the
            // items.
            UpdateProperties();

            _hasLoaded = true;
        }

        private string GetLabel( MarkerDurationFormat.DurationFormat durationFormat)
        {
            switch (durationFormat)
            {
                case MarkerDurationFormat.DurationFormat.Hours:
                    return Strings.FormatLabelHours;
                case MarkerDurationFormat.DurationFormat.Minutes:
                    return Strings.FormatLabelMinutes;
                case MarkerDurationFormat.DurationFormat.Seconds:
                    return Strings.seconds;
                default:
                    // A value without a case here shows as an empty combo entry.
                    return string.Empty;
            }
        }
    }
}
