/*
 * Edits the DurationFormat of the editor's active column through a drop-down. On Load the combo
 * box is filled with one entry per DurationFormats value, ordered by numeric value, and the entry
 * matching the current format is selected; ApplyChanges later writes the chosen value back.
 * _hasLoaded links the two: until Load has filled the list, ApplyChanges does nothing.
 */
using Lorvitor.CommonStrings;
using Lorvitor.SystemUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.DataSpreadSheet
{
    /// <summary>
    /// Control for editing the duration format.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class SignalGridDurationFormatUI : UserControl
    {
        #region Private Fields

        /// <summary>
        /// Supplies the DurationFormat that is read to preselect an entry and written when changes
        /// are applied.
        /// </summary>
        private SignalGridDurationFormatEditor _editor;
        private bool _hasLoaded;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalGridDurationFormatUI"/> class.
        /// </summary>
        public SignalGridDurationFormatUI(SignalGridDurationFormatEditor editor)
        {
            InitializeComponent();

            _editor = editor;
        }

        #endregion Public Constructors

        #region Internal Methods

        internal void ApplyChanges()
        {
            if (_hasLoaded)
            {
                // commit duration format
                if (_durationFormatComboBox.SelectedIndex >= 0)
                {
                    var selection = _durationFormatComboBox.SelectedItem as DurationEntry;
                    if (selection != null)
                    {
                        // The Format setter recomputes scaling, unit and format string only when
                        // the value actually changes.
                        _editor.DurationFormat.Format = selection.DurationFormat;
                    }
                }

               // Raised even when the selection is unchanged, so every apply notifies listeners.
               _editor.DurationFormat.RaisePropertyChanged();
            }
        }

        #endregion Internal Methods

        #region Private Methods

        private void UpdateProperties()
        {
            var selection = _durationFormatComboBox.Items.OfType<DurationEntry>()
                                                  .FirstOrDefault(x => x.DurationFormat == _editor.DurationFormat.Format);
            if (selection == null)
            {
                // With no matching entry the first item is chosen, which is Seconds because the
                // list is ordered by value starting at 0.
                _durationFormatComboBox.SelectedIndex = 0;
                return;
            }

            _durationFormatComboBox.SelectedItem = selection;
        }

        private void MarkerIdentityFormatUI_Load(object sender, EventArgs e)
        {
            Array values = Enum.GetValues(typeof(DurationFormat.DurationFormats));

            // Keyed by the enum's integer value, so items come out as Seconds (0), Minutes (1),
            // Hours (2).
            var sortedLabels = new SortedList<int, object>();

            _durationFormatComboBox.SuspendLayout();

            foreach (Object x in values)
            {
                sortedLabels.Add((int)x, x);
            }
            foreach (object obj in sortedLabels.Values)
            {
                if (obj is DurationFormat.DurationFormats)
                {
                    var durationLabel = GetLabel((DurationFormat.DurationFormats)obj);
                    _durationFormatComboBox.Items.Add(new DurationEntry() { Label = durationLabel, DurationFormat = (DurationFormat.DurationFormats)obj });
                }
            }

            _durationFormatComboBox.ResumeLayout();
            UpdateProperties();

            // Set last, so ApplyChanges cannot commit before the list is filled and the current
            // format is selected.
            _hasLoaded = true;
        }

        private string GetLabel(DurationFormat.DurationFormats durationFormat)
        {
            switch (durationFormat)
            {
                case DurationFormat.DurationFormats.Hours:
                    {
                        return Strings.FormatLabelHours;
                    }
                case DurationFormat.DurationFormats.Minutes:
                    {
                        return Strings.FormatLabelMinutes;
                    }
                case DurationFormat.DurationFormats.Seconds:
                    {
                        return Strings.seconds;
                    }
                default:
                    // Any value without a case gets an empty label.
                    return string.Empty;
            }
        }

        #endregion Private Methods

        /// <summary>
        /// Pairs a format value with its display text; ToString returns the label so the combo box
        /// shows the text while SelectedItem still carries the value.
        /// </summary>
        class DurationEntry
        {
            public DurationFormat.DurationFormats DurationFormat
            {
                get; set;
            }

            public string Label
            {
                get; set;
            }

            public override string ToString()
            {
                return Label;
            }
        }
    }
}
